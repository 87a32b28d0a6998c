/*
 * Declares the COM interface whose calls KNmDicom forwards over a WCF channel, with array
 * arguments passed as object.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;

namespace KNmDicomBD
{
    [ComVisible(true),
    Guid("B915E9B6-B969-48D9-8416-2794DCC1290D")]
    public interface IKNmDicom
    {
        /// <summary>
        /// Must precede the other calls, since it opens the channel they all use.
        /// </summary>
        void Set_Appserver(string pStComponente, string pStAplicacion);
        /// <summary>
        /// Its input is kept and sent again whenever the channel is rebuilt; a return of 1 then
        /// becomes a COM error.
        /// </summary>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
