using System;
using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Crea el canal WCF hacia el servidor de aplicaciones para el contrato T.
    /// </summary>
    /// <typeparam name="T">Contrato del servicio</typeparam>
    public class ServiceWrapper<T>
    {
        /// <summary>
        /// Canal que devuelve ChannelFactory&lt;T&gt;.CreateChannel; implementa IClientChannel.
        /// </summary>
        public T Channel { get; private set; }

        /// <summary>
        /// Abre el canal hacia &lt;APPSERVER_URL&gt;/pStComponente con NetTcpBinding sin seguridad.
        /// APPSERVER_URL es net.tcp://localhost:8523 cuando no está definida.
        /// </summary>
        /// <param name="pStComponente">Nombre del componente (Ej. 'KNmDicom'); última parte de la dirección</param>
        /// <param name="pStAplicacion">Nombre de la aplicacion cliente de servicios (Ej. 'Windows', 'Web'); no forma parte de la dirección</param>
        public ServiceWrapper(string pStComponente, string pStAplicacion)
        {
            string p_url = Environment.GetEnvironmentVariable("APPSERVER_URL");
            if (string.IsNullOrEmpty(p_url))
                p_url = "net.tcp://localhost:8523";
            ChannelFactory<T> p_factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress(p_url.TrimEnd('/') + "/" + pStComponente));
            Channel = p_factory.CreateChannel();
        }
    }
}
