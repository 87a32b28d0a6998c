// The library's example: uses KNmDicom as a COM client would, against the server at APPSERVER_URL.
using System;
using KNmDicomBD;

namespace Ejemplo
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Set_Appserver must come before any other call; the tests show that a call without it
            // fails with a COMException wrapping a NullReferenceException.
            KNmDicom p_dicom = new KNmDicom();
            p_dicom.Set_Appserver("KNmDicom", "Windows");
            try
            {
                object p_login;
                string p_error;
                // The server rejects calls made before a successful login. The user name comes
                // from the first argument; an empty one is rejected with 1 and a reason in
                // p_error.
                if (p_dicom.ProgramLogin(new object[] { args.Length > 0 ? args[0] : "" }, out p_login, out p_error) == 1)
                {
                    Console.WriteLine("Login rechazado: " + p_error);
                    return 1;
                }
                // On success p_login holds an object[] whose first element is the user name.
                Console.WriteLine("Login: " + string.Join(" ", (object[])p_login));
                Console.WriteLine("Fecha del servidor: " + p_dicom.BuscarFechaServidor());

                object p_filas;
                p_dicom.EjecutarSQL(new object[] { "CREATE TABLE empleados (codigo INTEGER, nombre TEXT)" }, out p_filas, out p_error);
                // Return codes are ignored. The ? placeholders are filled in order from the
                // remaining elements, so this inserts (1, Ana) and (2, Luis).
                p_dicom.EjecutarSQL(new object[] { "INSERT INTO empleados VALUES (?, ?), (?, ?)", 1, "Ana", 2, "Luis" }, out p_filas, out p_error);

                object p_params = DBNull.Value;
                object p_owner = "";
                int p_cantidad;
                // p_registros holds the rows as XML text and p_cantidad the row count; p_params
                // comes back as "" when DBNull is sent.
                object p_registros = p_dicom.AS_GetRecords("empleados", 0, out p_cantidad, 0, "", ref p_params, ref p_owner);
                Console.WriteLine("Registros (" + p_cantidad + "): " + p_registros);
                Console.WriteLine("Tablas: " + p_dicom.AS_GetProviderNames());
                return 0;
            }
            finally
            {
                // Closes the channel; any later call on p_dicom throws COMException.
                p_dicom.Dispose();
            }
        }
    }
}
