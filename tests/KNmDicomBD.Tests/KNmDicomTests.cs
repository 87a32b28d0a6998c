using System;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KNmDicomBD;
using KNmDicomWCF;
using Xunit;

// The reconnect test restarts the stand-in server, so no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KNmDicomBD.Tests
{
    /// <summary>
    /// The stand-in server from stubs/KNmDicomWCF, opened in the test process on a port of its own.
    /// </summary>
    public class Servidor : IDisposable
    {
        /// <summary>
        /// Replaced by Reiniciar, so read it each time rather than keeping a copy.
        /// </summary>
        public ServiceHost Host;

        public Servidor()
        {
            // This must run before Abrir and before any client is built, since both read it only
            // at construction. Port 18523 keeps the tests off the default 8523.
            Environment.SetEnvironmentVariable("APPSERVER_URL", "net.tcp://localhost:18523");
            Host = ServidorKNmDicom.Abrir();
        }

        public void Reiniciar()
        {
            // Reopening on the same address drops every session the clients hold; the next client
            // call is what Reconexion_ReintentaTrasNuevoLogin checks.
            Host.Close();
            Host = ServidorKNmDicom.Abrir();
        }

        public void Dispose()
        {
            Host.Close();
        }
    }

    /// <summary>
    /// xUnit builds one Servidor for all tests in this class and disposes it after the last one.
    /// </summary>
    public class KNmDicomTests : IClassFixture<Servidor>
    {
        private readonly Servidor g_servidor;

        public KNmDicomTests(Servidor p_servidor)
        {
            g_servidor = p_servidor;
        }

        private static KNmDicom Conectar()
        {
            KNmDicom p_dicom = new KNmDicom();
            p_dicom.Set_Appserver("KNmDicom", "Windows");
            object p_out;
            string p_error;
            Assert.Equal(0, p_dicom.ProgramLogin(new object[] { "ana" }, out p_out, out p_error));
            return p_dicom;
        }

        [Fact]
        public void SinSetAppserver_FallaConNullReference()
        {
            // Without Set_Appserver there is no channel, and the NullReferenceException surfaces
            // only as text inside the COMException.
            COMException p_ex = Assert.Throws<COMException>(() => new KNmDicom().BuscarFechaServidor());
            Assert.Contains("NullReferenceException", p_ex.Message);
        }

        [Fact]
        public void ProgramLogin_DevuelveUsuarioORechazo()
        {
            KNmDicom p_dicom = new KNmDicom();
            p_dicom.Set_Appserver("KNmDicom", "Windows");
            object p_out;
            string p_error;
            // An empty user name is rejected with 1 and the server's reason; "ana" then succeeds,
            // and the user comes back as the first element of the output array.
            Assert.Equal(1, p_dicom.ProgramLogin(new object[] { "" }, out p_out, out p_error));
            Assert.Equal("Falta el usuario", p_error);
            Assert.Equal(0, p_dicom.ProgramLogin(new object[] { "ana" }, out p_out, out p_error));
            Assert.Equal("ana", ((object[])p_out)[0]);
        }

        [Fact]
        public void Generic_DevuelveArregloYEnviaDBNullComoVacio()
        {
            KNmDicom p_dicom = Conectar();
            object p_out;
            Assert.Equal(2, p_dicom.Generic(new object[] { "a", 5 }, out p_out));
            Assert.Equal(new object[] { "a", 5 }, (object[])p_out);
            // A DBNull argument reaches the server as a one-element array holding "", so the echo
            // has length 1.
            Assert.Equal(1, p_dicom.Generic(DBNull.Value, out p_out));
            Assert.Equal(new object[] { "" }, (object[])p_out);
        }

        [Fact]
        public void BuscarFechaServidor_DevuelveFechaDelServidor()
        {
            // The server runs on this machine, so its clock should match within the 10-second
            // margin.
            Assert.True(Math.Abs((Conectar().BuscarFechaServidor() - DateTime.Now).TotalSeconds) < 10);
        }

        [Fact]
        public void ActualizarSalidasYAsignaEmpresa_LleganAlServidor()
        {
            KNmDicom p_dicom = Conectar();
            // The server writes to Console inside this same process, so redirecting Console.Out
            // captures its lines. The finally restores it even if a call throws.
            TextWriter p_consola = Console.Out;
            StringWriter p_salida = new StringWriter();
            Console.SetOut(p_salida);
            try
            {
                p_dicom.ActualizarSalidas("NM001");
                p_dicom.AsignaEmpresa(new object[] { "EMP01" });
            }
            finally
            {
                Console.SetOut(p_consola);
            }
            Assert.Contains("ActualizarSalidas NM001 ana", p_salida.ToString());
            Assert.Contains("AsignaEmpresa EMP01 ana", p_salida.ToString());
        }

        [Fact]
        public void BuscarPathProgramaArregloYGenerarRMT_DevuelvenRespuestaDelServicio()
        {
            KNmDicom p_dicom = Conectar();
            object p_out;
            p_dicom.BuscarPathProgramaArreglo(new object[] { "NM001", "NM002" }, "", "A", "ana", out p_out);
            Assert.Equal(new object[] { "NM001", "NM002" }, (object[])p_out);
            Assert.Equal(3, p_dicom.GenerarRMT(new object[] { 1, 2, 3 }));
        }

        [Fact]
        public void EjecutarSQL_DevuelveFilasOError()
        {
            KNmDicom p_dicom = Conectar();
            object p_out;
            string p_error;
            // The ? is bound to 41, so SQLite returns 42 as a long. SQL NULL comes back as null
            // rather than DBNull. Each row arrives as its own object[].
            Assert.Equal(0, p_dicom.EjecutarSQL(new object[] { "SELECT ? + 1, NULL", 41 }, out p_out, out p_error));
            Assert.Equal(new object[] { 42L, null }, (object[])((object[])p_out)[0]);
            Assert.Equal(1, p_dicom.EjecutarSQL(new object[] { "SELEC 1" }, out p_out, out p_error));
            Assert.Contains("syntax error", p_error);
        }

        [Fact]
        public void MiembrosAppServer_LleganAlProveedor()
        {
            KNmDicom p_dicom = Conectar();
            object p_owner = "dueño";
            object p_params = DBNull.Value;
            int p_errores;
            int p_cantidad;
            // The Delta here is SQL text. The server's null result for success reaches the client
            // as DBNull.Value.
            Assert.Equal(DBNull.Value, p_dicom.AS_ApplyUpdates("cargos", "CREATE TABLE cargos (codigo INTEGER)", 0, out p_errores, ref p_owner));
            Assert.Equal(0, p_errores);
            p_params = 7;
            // The single parameter 7 fills the ?, so the table now holds 7, 8 and 9.
            p_dicom.AS_Execute("cargos", "INSERT INTO cargos VALUES (?), (8), (9)", ref p_params, ref p_owner);
            Assert.Contains("cargos", (string)p_dicom.AS_GetProviderNames());

            p_params = DBNull.Value;
            // Count 2 keeps the first two rows (7 and 8). The DBNull Params value comes back as
            // "".
            string p_xml = (string)p_dicom.AS_GetRecords("cargos", 2, out p_cantidad, 0, null, ref p_params, ref p_owner);
            Assert.Equal(2, p_cantidad);
            Assert.Contains("<codigo>8</codigo>", p_xml);
            Assert.Equal("", p_params);
            p_params = 8;
            // CommandText replaces the provider name; with 8 bound to the ?, only the row 9 is
            // left, so the count is 1.
            p_dicom.AS_GetRecords("", 0, out p_cantidad, 0, "SELECT * FROM cargos WHERE codigo > ?", ref p_params, ref p_owner);
            Assert.Equal(1, p_cantidad);
            Assert.Equal("", p_params);

            // A DBNull Data value joins to ""; an array is joined with commas.
            Assert.Equal("", p_dicom.AS_DataRequest("cargos", DBNull.Value));
            Assert.Equal("a,b", p_dicom.AS_DataRequest("cargos", new object[] { "a", "b" }));
            Assert.Equal("dueño", p_dicom.AS_GetParams("cargos", ref p_owner));
            Assert.Equal("fila", p_dicom.AS_RowRequest("cargos", "fila", 0, ref p_owner));
        }

        [Fact]
        public void Reconexion_ReintentaTrasNuevoLogin()
        {
            KNmDicom p_dicom = Conectar();
            object p_out;
            string p_error;
            object p_params = DBNull.Value;
            object p_owner = "";
            int p_cantidad;
            // Under Mono the first call after a restart throws TimeoutException: EjecutarSQL and
            // AS_ApplyUpdates reconnect but do not resend what the server may already have run.
            g_servidor.Reiniciar();
            // The first call after a restart times out. The message spacing differs by method, so
            // each assertion keeps the exact text that method produces.
            COMException p_ex = Assert.Throws<COMException>(() => p_dicom.EjecutarSQL(new object[] { "CREATE TABLE turnos (codigo INTEGER)" }, out p_out, out p_error));
            Assert.Contains("TimeoutException  El tiempo de inactividad ha sido superado", p_ex.Message);
            // Repeating the same CREATE succeeds, which shows the timed-out attempt never ran on
            // the server.
            Assert.Equal(0, p_dicom.EjecutarSQL(new object[] { "CREATE TABLE turnos (codigo INTEGER)" }, out p_out, out p_error));
            g_servidor.Reiniciar();
            p_ex = Assert.Throws<COMException>(() => p_dicom.AS_ApplyUpdates("turnos", "INSERT INTO turnos VALUES (1)", 0, out p_cantidad, ref p_owner));
            Assert.Contains("TimeoutExceptionEl tiempo de inactividad ha sido superado", p_ex.Message);
            g_servidor.Reiniciar();
            // No exception here, and 0 rows: the table survives the restart in the process-wide
            // database, but the INSERT from the failed call was not resent.
            p_dicom.AS_GetRecords("turnos", 0, out p_cantidad, 0, "", ref p_params, ref p_owner);
            Assert.Equal(0, p_cantidad);
            g_servidor.Reiniciar();
            // Only the text from "Exception" onward is asserted for this method.
            p_ex = Assert.Throws<COMException>(() => p_dicom.BuscarFechaServidor());
            Assert.Contains("Exception  El tiempo de inactividad ha sido superado", p_ex.Message);
        }

        [Fact]
        public void FallaDelServicio_LlegaComoCOMException()
        {
            // The channel is set but there is no login. The server rejects the call, and its fault
            // text arrives inside the COMException.
            KNmDicom p_dicom = new KNmDicom();
            p_dicom.Set_Appserver("KNmDicom", "Windows");
            COMException p_ex = Assert.Throws<COMException>(() => p_dicom.BuscarFechaServidor());
            Assert.Contains("Se requiere iniciar sesión", p_ex.Message);
        }

        [Fact]
        public void Dispose_CierraElCanal()
        {
            KNmDicom p_dicom = Conectar();
            p_dicom.Dispose();
            // Once Dispose has closed the channel, any further call fails as a COMException.
            Assert.Throws<COMException>(() => p_dicom.BuscarFechaServidor());
        }
    }
}
