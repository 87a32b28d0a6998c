// Stand-in for the application server that KNmDicom calls, which is another program and can't be
// had here. It serves the contract of src/ServiceReference over NetTcpBinding from an in-memory
// SQLite database; it is not the real server.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using KNmDicomBD.ServiceReference;
using Mono.Data.Sqlite;

namespace KNmDicomWCF
{
    /// <summary>
    /// Servidor de aplicaciones de prueba: una instancia del servicio por sesión.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class ServidorKNmDicom : IKNmDicomWCF
    {
        /// <summary>
        /// Base de datos en memoria de todo el proceso; se usa bajo lock.
        /// </summary>
        private static readonly SqliteConnection g_conexion = AbrirConexion();
        /// <summary>
        /// Usuario de la sesión; null hasta que ProgramLogin lo asigna.
        /// </summary>
        private string g_usuario;

        /// <summary>
        /// Abre el ServiceHost en &lt;APPSERVER_URL&gt;/KNmDicom (net.tcp://localhost:8523 por defecto).
        /// </summary>
        public static ServiceHost Abrir()
        {
            string p_url = Environment.GetEnvironmentVariable("APPSERVER_URL");
            if (string.IsNullOrEmpty(p_url))
                p_url = "net.tcp://localhost:8523";
            ServiceHost p_host = new ServiceHost(typeof(ServidorKNmDicom));
            p_host.AddServiceEndpoint(typeof(IKNmDicomWCF), new NetTcpBinding(SecurityMode.None), p_url.TrimEnd('/') + "/KNmDicom");
            ServiceDebugBehavior p_debug = p_host.Description.Behaviors.Find<ServiceDebugBehavior>();
            if (p_debug == null)
                p_host.Description.Behaviors.Add(p_debug = new ServiceDebugBehavior());
            p_debug.IncludeExceptionDetailInFaults = true;
            p_host.Open();
            return p_host;
        }

        public static void Main()
        {
            ServiceHost p_host = Abrir();
            Console.WriteLine("Servidor de aplicaciones (stand-in) en " + p_host.Description.Endpoints[0].Address);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        private static SqliteConnection AbrirConexion()
        {
            SqliteConnection p_conexion = new SqliteConnection("Data Source=:memory:");
            p_conexion.Open();
            return p_conexion;
        }

        /// <summary>
        /// Ejecuta p_sql con p_valores como sus parámetros ? y devuelve las filas.
        /// </summary>
        private static DataTable Ejecutar(string p_sql, object[] p_valores)
        {
            lock (g_conexion)
            {
                using (SqliteCommand p_comando = g_conexion.CreateCommand())
                {
                    p_comando.CommandText = p_sql;
                    foreach (object p_valor in p_valores)
                        p_comando.Parameters.Add(new SqliteParameter { Value = p_valor });
                    DataTable p_tabla = new DataTable("Datos");
                    using (SqliteDataReader p_lector = p_comando.ExecuteReader())
                        p_tabla.Load(p_lector);
                    return p_tabla;
                }
            }
        }

        /// <summary>
        /// Los elementos de Params que no son "" (un valor que no es arreglo cuenta como un elemento).
        /// </summary>
        private static object[] Parametros(object p_params)
        {
            object[] p_arreglo = p_params as object[] ?? new object[] { p_params };
            return p_arreglo.Where(p_valor => !"".Equals(p_valor)).ToArray();
        }

        private void ValidarSesion()
        {
            if (g_usuario == null)
                throw new System.ServiceModel.FaultException("Se requiere iniciar sesión (ProgramLogin) en esta sesión");
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string p_usuario = (pDataIN != null && pDataIN.Length > 0) ? pDataIN[0] as string : null;
            pDataOUT = new object[0];
            if (string.IsNullOrEmpty(p_usuario))
            {
                pStError = "Falta el usuario";
                return 1;
            }
            g_usuario = p_usuario;
            pDataOUT = new object[] { g_usuario, DateTime.Now };
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            ValidarSesion();
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            ValidarSesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            ValidarSesion();
            Console.WriteLine("ActualizarSalidas " + pStCodProg + " " + g_usuario);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            ValidarSesion();
            pDataOUT = pArrPrograma;
        }

        public int GenerarRMT(object[] pDataIN)
        {
            ValidarSesion();
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            ValidarSesion();
            Console.WriteLine("AsignaEmpresa " + pDataIN[0] + " " + g_usuario);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            ValidarSesion();
            pDataOUT = new object[0];
            pStError = "";
            try
            {
                DataTable p_tabla = Ejecutar((string)pDataIN[0], pDataIN.Skip(1).ToArray());
                pDataOUT = p_tabla.Rows.Cast<DataRow>()
                    .Select(p_fila => (object)p_fila.ItemArray.Select(p_valor => p_valor is DBNull ? null : p_valor).ToArray())
                    .ToArray();
                return 0;
            }
            catch (SqliteException ex)
            {
                pStError = ex.Message;
                return 1;
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            ValidarSesion();
            DataTable p_tabla = Ejecutar(!string.IsNullOrEmpty(CommandText) ? CommandText : "SELECT * FROM " + ProviderName, Parametros(Params));
            while (Count > 0 && p_tabla.Rows.Count > Count)
                p_tabla.Rows.RemoveAt(Count);
            RecsOut = p_tabla.Rows.Count;
            StringWriter p_xml = new StringWriter();
            p_tabla.WriteXml(p_xml);
            return p_xml.ToString();
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            ValidarSesion();
            Ejecutar(CommandText, Parametros(Params));
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            ValidarSesion();
            ErrorCount = 0;
            try
            {
                Ejecutar((string)Delta, new object[0]);
                return null;
            }
            catch (SqliteException ex)
            {
                ErrorCount = 1;
                return ex.Message;
            }
        }

        public object AS_GetProviderNames()
        {
            ValidarSesion();
            return string.Join(",", Ejecutar("SELECT name FROM sqlite_master WHERE type = 'table'", new object[0])
                .Rows.Cast<DataRow>().Select(p_fila => p_fila[0]));
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            ValidarSesion();
            return string.Join(",", Data);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            ValidarSesion();
            return OwnerData;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            ValidarSesion();
            return Row;
        }
    }
}
