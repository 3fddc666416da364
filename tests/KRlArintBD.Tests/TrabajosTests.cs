namespace KRlArintBD.Tests
{
    using System;
    using System.Runtime.InteropServices;
    using Xunit;

    /// <summary>One test a job of KRlArint, used as a COM caller does, against the stand-in server.</summary>
    public class TrabajosTests : IClassFixture<ServidorPrueba>
    {
        private readonly ServidorPrueba servidor;
        private object owner = null;

        public TrabajosTests(ServidorPrueba servidor)
        {
            this.servidor = servidor;
        }

        [Fact]
        public void ProgramLogin_DevuelveCeroYLosDatosDelServidor()
        {
            // No login at creation, so the login under test is the session's first.
            KRlArint cliente = this.servidor.Cliente(null);
            object datos;
            string error;
            Assert.Equal(0, cliente.ProgramLogin(new object[] { "ana", "clave" }, out datos, out error));
            // The stub answers a successful login with the user name as its only output and an
            // empty error text.
            Assert.Equal(new object[] { "ana" }, datos);
            Assert.Equal("", error);
        }

        [Fact]
        public void BuscarFechaServidor_DevuelveLaFechaDelServidor()
        {
            Assert.InRange(this.servidor.Cliente().BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void Generic_EnviaYRecibeLosDatos()
        {
            object datos;
            // The stub echoes the array and returns its length, hence 2 and the same two values.
            Assert.Equal(2, this.servidor.Cliente().Generic(new object[] { "a", 7 }, out datos));
            Assert.Equal(new object[] { "a", 7 }, datos);
        }

        [Fact]
        public void AsignaEmpresaYActualizarSalidas_LleganALaSesion()
        {
            KRlArint cliente = this.servidor.Cliente("luis");
            cliente.AsignaEmpresa(new object[] { "E01" });
            cliente.ActualizarSalidas("P07");
            // Matches the stub's log line "operation usuario=user data"; the user "luis" keeps
            // these lines apart from the other tests' "ana" calls.
            Assert.True(this.servidor.Imprimio("AsignaEmpresa usuario=luis empresa=E01"));
            Assert.True(this.servidor.Imprimio("ActualizarSalidas usuario=luis programa=P07"));
        }

        [Fact]
        public void BuscarPathProgramaArreglo_DevuelveUnaRutaPorPrograma()
        {
            object rutas;
            this.servidor.Cliente().BuscarPathProgramaArreglo(new object[] { "nomina", "rmt" }, "", "A", "ana", out rutas);
            // The stub appends ".exe" to each program name and ignores the other arguments.
            Assert.Equal(new object[] { "nomina.exe", "rmt.exe" }, rutas);
        }

        [Fact]
        public void GenerarRMT_DevuelveLaRespuestaDelServidor()
        {
            Assert.Equal(3, this.servidor.Cliente().GenerarRMT(new object[] { 1, 2, 3 }));
        }

        [Fact]
        public void EjecutarSQL_DevuelveCeroYLaSentencia()
        {
            object datos;
            string error;
            Assert.Equal(0, this.servidor.Cliente().EjecutarSQL(new object[] { "SELECT 1" }, out datos, out error));
            Assert.Equal(new object[] { "SELECT 1" }, datos);
            Assert.Equal("", error);
        }

        [Fact]
        public void AS_ApplyUpdatesLuegoAS_GetRecordsYAS_GetProviderNames()
        {
            KRlArint cliente = this.servidor.Cliente();
            int errores;
            // The stub stores the three values and returns null, which the test expects to reach
            // the caller as DBNull.Value.
            Assert.Equal(DBNull.Value, cliente.AS_ApplyUpdates("clientes", new object[] { "uno", "dos", "tres" }, 0, out errores, ref this.owner));
            Assert.Equal(0, errores);
            // A scalar Params is sent wrapped in an array and left as "" after the call.
            object parametros = 5;
            int cuantos;
            // Count 2 takes the first two records stored under "clientes"; this holds only while
            // no earlier test in this class adds records to that provider on the same server.
            Assert.Equal(new object[] { "uno", "dos" }, cliente.AS_GetRecords("clientes", 2, out cuantos, 0, null, ref parametros, ref this.owner));
            Assert.Equal(2, cuantos);
            Assert.Equal("", parametros);
            Assert.Contains("clientes", ((string) cliente.AS_GetProviderNames()).Split(','));
        }

        [Fact]
        public void AS_DataRequest_DevuelveLosDatos()
        {
            Assert.Equal(new object[] { "x", 1 }, this.servidor.Cliente().AS_DataRequest("clientes", new object[] { "x", 1 }));
        }

        [Fact]
        public void AS_ExecuteLuegoAS_GetParams()
        {
            KRlArint cliente = this.servidor.Cliente();
            object parametros = new object[] { "desde", 10 };
            cliente.AS_Execute("pedidos", "", ref parametros, ref this.owner);
            // AS_Execute stores Params per provider on the server, and AS_GetParams reads them
            // back unchanged.
            Assert.Equal(new object[] { "desde", 10 }, cliente.AS_GetParams("pedidos", ref this.owner));
        }

        [Fact]
        public void AS_RowRequest_DevuelveLaFila()
        {
            Assert.Equal("fila", this.servidor.Cliente().AS_RowRequest("clientes", "fila", 1, ref this.owner));
        }

        [Fact]
        public void Dispose_CierraElCanal()
        {
            KRlArint cliente = this.servidor.Cliente();
            cliente.Dispose();
            // After Dispose the call fails, and the message is expected to name
            // ObjectDisposedException.
            Assert.Contains("ObjectDisposedException", Assert.Throws<COMException>(() => cliente.BuscarFechaServidor()).Message);
        }
    }
}
