// Stand-in for the Midas type library's IAppServer interface, whose interop assembly no
// registry serves. It declares only the members that KNmDicom implements, with the same
// signatures; it is compiled into the library by src/KNmDicomBD.csproj.
namespace Midas
{
    /// <summary>
    /// Interfaz de proveedor de datos que implementa KNmDicom (stand-in de la librería Midas).
    /// </summary>
    public interface IAppServer
    {
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData);
        object AS_DataRequest(string ProviderName, object Data);
        object AS_GetProviderNames();
        object AS_GetParams(string ProviderName, ref object OwnerData);
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
    }
}
