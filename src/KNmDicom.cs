using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using KactusDiscovery;

namespace KNmDicomBD
{
    /// <summary>
    /// COM clients create this class by its ProgId and Guid; changing either breaks every client
    /// registered against them. AutoDual exposes the class members in member order, so reordering
    /// or inserting public members shifts the dispatch layout that early-bound clients expect.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual),
    Guid("4791856B-52E8-4694-8CAA-12184032C657"),
    ProgId("KNmDicomBD.KNmDicom")]
    public class KNmDicom : IKNmDicom, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// Holds the current service channel. It stays null until Set_Appserver runs, so every
        /// forwarding method needs Set_Appserver called first or it fails with a null reference
        /// that reaches the client as a COM error.
        /// </summary>
        private KNmDicomBD.ServiceReference.IKNmDicomWCF com;
        /// <summary>
        /// The login data of the last ProgramLogin call, kept so InicializaServer can log in again
        /// with the same input after a reconnect.
        /// </summary>
        private object g_data_in;
        private object g_data_out;
        private string g_Txterror;
        /// <summary>
        /// The pStComponente and pStAplicacion of the last Set_Appserver call, kept so
        /// InicializaServer can rebuild the channel with the same arguments.
        /// </summary>
        private string g_StComponente;
        private string g_StAplicacion;
        /// <summary>
        /// Client-facing text used in place of the exception message for timeouts and for the
        /// methods that do not retry a lost connection.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Constructor de la clase que nos permite acceder a los método de la clase DAO, Objeto de Acceso a Datos
        /// </summary>
        public KNmDicom()
        {
        }
            /// <summary>
            /// Rebuilds the channel and logs in again with the saved values. It must run before any
            /// retry, because a channel that threw CommunicationException or TimeoutException is no
            /// longer usable and the service session needs a new login. If Set_Appserver or
            /// ProgramLogin was never called, the saved values are null.
            /// </summary>
            private void InicializaServer()
        {
            Set_Appserver(g_StComponente, g_StAplicacion);
            // ProgramLogin reports a lost connection or timeout as return 0, not as an exception,
            // so in that case this step raises nothing and the retry that follows meets the
            // failure itself.
            int p_return = ProgramLogin(g_data_in, out g_data_out, out g_Txterror);
            if (p_return == 1)
            {
                // Only a return value of 1 counts as a failed login here; any other value lets the
                // retry go ahead.
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }

        /// <summary>
        /// Asignación de referencia a la DLL del Objeto de Acceso a Datos ó Negocio
        /// </summary>
        /// <param name="pStComponente">Nombre que se le asigna al componente que va ha hacer referenciado (Ej. 'KGsVacaBD', 'KGsVacaBO', 'KNmDicom')</param>
        /// <param name="pStAplicacion">Nombre de la aplicacion cliente de servicios (Ej. 'Windows', 'Web')</param>
        public void Set_Appserver(string pStComponente , string pStAplicacion)
        {
            g_StComponente = pStComponente;
            g_StAplicacion = pStAplicacion;
            // Each call aborts the previous channel before replacing it, so no channel is left open.
            if (com != null)
                ((IClientChannel)com).Abort();
            com = new ServiceWrapper<KNmDicomBD.ServiceReference.IKNmDicomWCF>(pStComponente, pStAplicacion).Channel;
        }

        /// <summary>
        /// Función que maneja la Comunicación con el Servicio
        /// </summary>
        /// <param name="sender">Objeto de Conexión al Servidor</param>
        /// <param name="e">Eventos ocurridos en el Servidor (EVENTO, CASO)</param>
        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Liberación de Memoria
        /// </summary>
        public void Dispose()
        {
            // Abort is used on a faulted channel because Close on a faulted channel throws; Close
            // is used otherwise so the session ends normally.
            if (com != null)
            {
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                    ((IClientChannel)com).Abort();
                else
                    ((IClientChannel)com).Close();
            }
        }

        
        #region Midas.IAppServer Members

        /// <summary>
        /// Envía un paquete de datos delta al proveedor para lograr su almacenamiento en la base de datos..
        /// </summary>
        /// <param name="ProviderName">Una cadena que representa el nombre del componente que envía el servidor.</param>
        /// <param name="Delta">La columna de datos de diferencias en la que se almacenan en forma persistente los cambios.</param>
        /// <param name="MaxErrors">El número máximo de errores que deben producirse cuando se envían cambios al proveedor cuyos errores se incluirán en el parámetro OwnerData. El valor predeterminado de cero provoca la generación de una excepción no recuperable (y ningún error de acceso a los datos) la primera vez que se produzca un error.</param>
        /// <param name="ErrorCount">Número de registros de datos que se han almacenado durante un intento de aplicación de actualizaciones, pero que no se han almacenado debido a un error</param>
        /// <param name="OwnerData">Parámetro pasado por referencia. Información que las aplicaciones deben pasar de cliente a servidor.</param>
        /// <returns>Para los proveedores creados en Delphi, se trata de un valor OleVariant (variante en OLE). Para otros proveedores, se trata del tipo de datos nativo más parecido.  Devuelve el delta resultante de los cambios y lo pone a disposición de ClientDataSet.ProviderFlags.Los proveedores de OLE DB no admiten el valor devuelto, debido a notificaciones en técnicas por lotes.El tipo devuelto real es Object.</returns>
        public object AS_ApplyUpdates(string ProviderName, object Delta,
          int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            // CommunicationException gets exactly one reconnect, login and retry; TimeoutException
            // gets the reconnect and login but no retry. If the retry fails, the exception leaves
            // the method without being turned into a COM error. FaultException must be caught
            // before CommunicationException because it derives from it; otherwise service faults
            // would trigger a retry.
            try
            {
                Object p_Result = com.AS_ApplyUpdates(ProviderName, Delta,
                    MaxErrors, out ErrorCount, ref OwnerData);

                // A null result is returned as DBNull so the COM client receives a null variant,
                // not an empty one.
                return (p_Result == null) ? DBNull.Value : p_Result;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The retry sends the same Delta again. OwnerData and ErrorCount carry whatever
                // the failed first call left in them.
                InicializaServer();
                Object p_Result = com.AS_ApplyUpdates(ProviderName, Delta,
                    MaxErrors, out ErrorCount, ref OwnerData);

                return (p_Result == null) ? DBNull.Value : p_Result;
            }
            catch (TimeoutException ex)
            {
                // The server may already have applied the Delta, so it is not sent again: the
                // channel is rebuilt and the client gets the timeout text.
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Recupera data de la B.D
        /// </summary>
        /// <param name="ProviderName">Una cadena que representa el nombre del componente que envía el servidor.</param>
        /// <param name="Count">Entero que especifica la cantidad máxima de registros que se devuelven al cliente después de la llamada. 0 se utiliza para indicar que todos los registros requeridos deben devolverse.</param>
        /// <param name="RecsOut">Entero en el que el componente IAppServer coloca la cantidad real de filas que se pasan en el paquete. Para su uso por parte de un cliente, la localización de RecsOut debe asignarse antes de la llamada.</param>
        /// <param name="Options">Una de la combinación de las acciones permitidas del cliente permitidas por este proveedor:GetRecords es considerado como consulta de solo-lectura si rkReset es excluido de sus opciones.rkReset: Se borra el conjunto de datos en poder del cliente antes de recuperar nuevos registros.rkAppend: Los registros recuperados se anexan a los registros actuales en el cliente.rkUpdate: Se actualizan los registros existentes en vez de agregar nuevos registros al cliente.rkDelete: Se eliminan los registros recuperados de la copia del cliente.rkNext: Se avanza a la página siguiente del conjunto de datos del cliente. Si se utiliza junto con rkReset, la primera página es recuperada metiante una llamada AS_GetRecords. Las llamadas sucesivas con la opción rkNext pero sin la opción rkReset se colocan en cache localmente antes de obtenerse cuando se necesita la página. La página que se devuelve es de tamaño fijo y puede ser controlada por un el IProviderRefresh del componente.rkPrior: Recupera la página previa del conjunto de datos del cliente. Utilizada con rkReset, la primera página es obtenida usando una llamada a AS_GetRecords. Llamadas consecutivas con rkPrior pero no con rkReset son colocadas en cache local antes de ser buscadas cuando la página es necesitada. La página devuelta es de tamaño fijo y puede ser controlada por el IProviderRefresh del componente.rkRefresh: Recupera un subconjunto distribuido de registros en la tabla o query del proveedor. Cada uno de los registros recuperados después de un rkRefresh representa una página que incluye el registro. La página devuelta es de tamaño fijo y puede ser controlada por el IProviderRefresh del componente.rkClear: Borra cualquier registro del dataset cliente.
        /// </param>
        /// <param name="CommandText">Una cadena que representa el nombre de la tabla o query cuyos registros serán devueltos. Puede estar vacía si la aplicación utiliza la propiedad ProviderName o CommandText del componente del cliente.</param>
        /// <param name="Params">Un array de valores de los parámetros utilizados en la query. Puede estar vacío si no se utilizan parámetros. Si el valor de CommandText de la query devolvió un valor OleVariant (variante en OLE), Params se puede utilizar para encapsular el cursor de OleVariant (variante en OLE) como una localización OleVariant (variante en OLE). Si desean pasar o recibir un cursor de OleVariant (variante en OLE), la aplicación cliente debe pasar el cursor al componente IAppServer de la capa de negocio, de forma que dicho componente pueda extraer el cursor del parámetro y pasarlo al proveedor. Si el proveedor es escrito en Delphi, extrae el cursor a través de un tipo TParams en la propiedad Params de un componente TDataSetTableProducer.</param>
        /// <param name="OwnerData">Parámetro pasado por referencia. Información que las aplicaciones deben pasar de cliente a servidor.</param>
        /// <returns>Para los proveedores creados en Delphi, se trata de un valor OleVariant (variante en OLE) que representa el conjunto de datos. Para otros proveedores, se trata del tipo de datos nativo más parecido. El tipo de datos real es un DataSet.</returns>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut,
          int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // Empty values are used because null and DBNull cannot stand in for the string and
            // object[] parameters of the service contract.
            if (CommandText == null) CommandText = "";
            if (Params is DBNull) Params = "";
            object[] p_data = new object[1];
            // The service takes Params as object[]. A non-array value, or a DBNull already turned
            // into "", is wrapped as the only element, so DBNull becomes { "" } and 5 becomes { 5
            // }.
            if (Params is object[] && !(Params is DBNull))
                p_data = (object[])Params;
            else
                p_data[0] = Params;

            try
            {
                Object p_Result = com.AS_GetRecords(ProviderName, Count, out RecsOut,
                    Options, CommandText, ref p_data, ref OwnerData);

                // Params is not copied back from p_data; the client always gets "" in Params after
                // a successful call.
                Params = "";
                return p_Result;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The retry reuses p_data as the first call left it, because it is passed by ref.
                InicializaServer();
                Object p_Result = com.AS_GetRecords(ProviderName, Count, out RecsOut,
                    Options, CommandText, ref p_data, ref OwnerData);

                Params = "";
                return p_Result;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                Object p_Result = com.AS_GetRecords(ProviderName, Count, out RecsOut,
                    Options, CommandText, ref p_data, ref OwnerData);

                Params = "";
                return p_Result;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Sirve para pasar y recibir información en general.
        /// </summary>
        /// <param name="ProviderName">Una cadena que representa el nombre del componente que envía el servidor.</param>
        /// <param name="Data">Data a pasar hacia el servidor, que actúa como el Parámetro de Entrada Generico. Puede ser un array de valores. Si se pasan valores de array, el proveedor debe ser capaz de interpretar su contenido. </param>
        /// <returns>Otros datos en general. Para los proveedores creados en Delphi, se trata de un valor OleVariant (variante en OLE) que representa los datos. Para otros proveedores, se trata del tipo de datos nativo más parecido.</returns>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            // Unlike AS_GetRecords, any value that is not DBNull must already be an object array.
            // A scalar throws InvalidCastException outside the try block, so it is not turned into
            // a COM error.
            object[] p_data;
            if (!(Data is DBNull))
                p_data = (object[])Data;
            else
            {
                p_data = new object[1];
                p_data[0] = "";
            }
            
            try
            {
                return com.AS_DataRequest(ProviderName, p_data);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Only a lost connection is retried here; a timeout is reported to the client with
                // the fixed Message text.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, p_data);
            }
            catch (TimeoutException ex)
            {
                // The timeout text replaces the exception message with Message, so the client sees
                // the exception type name followed directly by that text.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Returns the provider names exposed by the service, with the same single retry on a lost
        /// connection as the other reads.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The retried call is outside any handler, so a second failure reaches the client
                // as the raw exception.
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Recupera los parámetros de entrada que el usuario debe proporcionar antes de recuperar un recordset desde el proveedor.
        /// </summary>
        /// <param name="ProviderName">Una cadena que representa el nombre del componente que envía el servidor.</param>
        /// <param name="OwnerData">Parámetro pasado por referencia. Información que las aplicaciones deben pasar de cliente a servidor.</param>
        /// <returns>Para los proveedores creados en Delphi, se trata de un valor OleVariant (variante en OLE). Para otros proveedores, se trata del tipo de datos nativo más parecido. El tipo de datos real es Object.</returns>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The retry passes OwnerData as the failed first call left it.
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Regresa al cliente un registro de datos especificado o recupera datos adicionales relativos a un registro de datos especificado.
        /// </summary>
        /// <param name="ProviderName">Una cadena que representa el nombre del componente que envía el servidor.</param>
        /// <param name="Row">Datos de fila enviados dentro de un OleVariant(variante en OLE). Normalmente el parámetro de la fila se pasa como un array de valores de campo que corresponden a la fila de datos que el proveedor ha devuelto en la operación de recuperación.</param>
        /// <param name="RequestType">Una de las solicitudes de la fila cuyo argumento de valores (usado por IProvider.GetRecords) es una combinación de:rrSameEste espera que el parámetro Row contenga un registro o array de valores (campos) que describen un registro de un conjunto de datos anteriormente devuelto por el proveedor. El proveedor actualiza el registro de datos y lo devuelve al cliente.rrIsNot espera que el parámetro Row contenga un registro o array de valores (campos) que describen un registro de un conjunto de datos anteriormente devuelto por el proveedor. El proveedor ejecuta su propia comparación interna y elimina el registro descrito en el parámetro Row. Si el registro que será eliminado tiene campos secundarios dependientes, usted también puede establecer rrCascade.rrCascade espera que el parámetro Row contenga un registro o un array de valores (campos) que describan un registro de un conjunto de datos regresado previamente por el proveedor. El proveedor elimina los registros secundarios que contengan los campos de vínculo maestro/detallado, para este registro. Debe combinarse con rrIsNot.rrAmbÍguous espera que el parámetro Row contenga un registro antiguo y un registro nuevo, separados por un valor vacÍo (Unassigned).
        /// </param>
        /// <param name="OwnerData">Parámetro pasado por referencia para pasar información de cliente a servidor. Se pasa parámetro OwnerData desde ClientDataSet.DataRequest, sin cambios.</param>
        /// <returns>Para los proveedores creados en Delphi, se trata de un valor OleVariant (variante en OLE). Para otros proveedores, se trata del tipo de datos nativo más parecido. El tipo real devuelto es un Payload.</returns>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The same Row and RequestType are resent once after a reconnect.
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Ejecuta una consulta SQL o procedimiento almacenado que no devuelve ningún registro de datos. Puede utilizarse también para ejecutar consultas SQL que no son de recuperación que no incluyen parámetros de la consulta. 
        /// </summary>
        /// <param name="ProviderName">Una cadena que representa el nombre del componente que envía el servidor.</param>
        /// <param name="CommandText">Una cadena que representa el nombre de la consulta o tabla a ejecutar. Puede estar vacía (y utilizar un componente cliente y de informe).</param>
        /// <param name="Params">Un array de valores de los parámetros utilizados en la consulta. Puede estar vacío si no se utilizan parámetros.</param>
        /// <param name="OwnerData">Parámetro pasado por referencia. Información que las aplicaciones deben pasar de cliente a servidor.</param>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                 // No retry is done here: a lost connection goes straight back to the client as a
                 // COM error.
                 com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
           
        }
        #endregion
        #region IKNmDicom Members
        /// <summary>
        /// Método para Logearse en el Programa
        /// </summary>
        /// <param name="p_data_in">Data de entrada para efectuar el proceso</param>
        /// <param name="p_data_out">Data de respuesta de la consulta</param>
        /// <param name="p_txtError">Error en la ejecución del método sin entrar en msgbox</param>
        /// <returns>System.Int32</returns>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            // ProgramLogin is also called from InicializaServer, where it returns 0 instead of
            // throwing on a lost connection or timeout. That keeps reconnect logic from nesting
            // inside a login.
            try
            {
                // The input is saved before the cast and the call, so a later reconnect reuses it
                // even if this attempt fails.
                g_data_in = p_data_in;
                // The input must be an object array; anything else throws InvalidCastException,
                // which is reported as a COM error.
                object[] p_data_tmp = (object[])p_data_in;
                object[] p_data_out_tmp;
                int p_return_generico = com.ProgramLogin(p_data_tmp, out p_data_out_tmp, out p_txtError);
                p_data_out = p_data_out_tmp;
                return p_return_generico;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // For a lost connection or timeout, the outputs are 0 and the exception text, and
                // the return value is 0, not 1. Callers that check only for 1 treat this as
                // success.
                p_data_out =0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {
                p_data_out =0 ;
                p_txtError = ex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
           
        }

        /// <summary>
        /// Método que sirve para ejecutar cualquier tipo de proceso
        /// </summary>
        /// <param name="pDataIN">Variable de entrada</param>
        /// <param name="pDataOUT">Retorno de valores</param>
        /// <returns>System.Int32</returns>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] p_tmp;
            // DBNull is sent as { "" }; any other value must be an object array.
            if (pDataIN is DBNull)
            {
                p_tmp = new object[1];
                p_tmp[0] = "";
            }
            else
                p_tmp = (object[])pDataIN;
            
            try
            {
                object[] p_dataOut;
                int p_return_generico = com.Generic(p_tmp, out p_dataOut);
                pDataOUT = p_dataOut;
                return p_return_generico;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // A lost connection is not retried here; the caller gets the type name followed by
                // Message.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
           
        }

        /// <summary>
        /// Método para encontrar la Fecha del Servidor
        /// </summary>
        /// <returns>System.DateTime</returns>
        public DateTime BuscarFechaServidor()
        {
            
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // These messages put two spaces between the type name and the text, unlike the AS_
                // methods.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
           
        }

        /// <summary>
        /// Método para Actualizar Salidas
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }

        }

        /// <summary>
        /// Método para obtener la Ruta, versión y ejecutable de un programa o menu
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The casts inside the try block mean a wrong input type reaches the client as a
                // COM error that names InvalidCastException.
                object[] p_tmp = (object[])pArrPrograma;
                object[] p_dataOut;
                com.BuscarPathProgramaArreglo(p_tmp, pStParams, pStTipUsua, pStCodUsua, out p_dataOut);
                pDataOUT = p_dataOut;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }

        }

        /// <summary>
        /// Método para Generar RMT
        /// </summary>
        /// <returns>System.Int32</returns>
        public int GenerarRMT(object pDataIN)
        {
       
            try
            {
                // The input must be an object array; the service return value is passed through
                // unchanged.
                object[] p_tmp = (object[])pDataIN;
                return com.GenerarRMT(p_tmp);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }

        }

        /// <summary>
        /// Método para Asignar Empresa
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] p_tmp = (object[])pDataIN;
                com.AsignaEmpresa(p_tmp);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Método para EjecutarSQL
        /// </summary>
        /// <returns>System.Int32</returns>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {

            try
            {
                object[] p_tmp = (object[])pDataIN;
                object[] p_dataOut;
                int p_return_generico = com.EjecutarSQL(p_tmp, out p_dataOut, out pStError);
                pDataOUT = p_dataOut;
                return p_return_generico;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // This is the only IKNmDicom method besides the AS_ methods that reconnects and
                // retries. The retry casts the input again and resends the same SQL data once.
                InicializaServer();
                object[] p_tmp = (object[])pDataIN;
                object[] p_dataOut;
                int p_return_generico = com.EjecutarSQL(p_tmp, out p_dataOut, out pStError);
                pDataOUT = p_dataOut;
                return p_return_generico;
            }
            catch (TimeoutException ex)
            {
                // The server may already have run the SQL, so it is not sent again: the channel
                // is rebuilt and the client gets the timeout text.
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }

        }
 
        #endregion
    }
}
