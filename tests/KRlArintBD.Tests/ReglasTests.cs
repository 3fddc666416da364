namespace KRlArintBD.Tests
{
    using System;
    using System.Runtime.InteropServices;
    using Xunit;

    /// <summary>The rules the jobs rest on: faults, the server's own codes, DBNull, reconnects.</summary>
    public class ReglasTests : IClassFixture<ServidorPrueba>
    {
        private readonly ServidorPrueba servidor;
        /// <summary>
        /// Passed by ref as OwnerData; xUnit builds a new instance for each test, so it starts as
        /// null every time.
        /// </summary>
        private object owner = null;

        public ReglasTests(ServidorPrueba servidor)
        {
            this.servidor = servidor;
        }

        [Fact]
        public void FallaDelServidor_LlegaComoCOMExceptionConSuMensaje()
        {
            // Cliente(null) skips the login, so the stub's session check raises this fault; no
            // test ever writes provider "nadie", so the second call reaches the unknown-provider
            // fault.
            Assert.Equal("La sesion no ha iniciado: ejecute ProgramLogin", Assert.Throws<COMException>(() => this.servidor.Cliente(null).BuscarFechaServidor()).Message);
            object parametros = DBNull.Value;
            int cuantos;
            Assert.Equal("Proveedor desconocido: nadie", Assert.Throws<COMException>(() => this.servidor.Cliente().AS_GetRecords("nadie", -1, out cuantos, 0, "", ref parametros, ref this.owner)).Message);
        }

        [Fact]
        public void CodigoYTextoDeFallaDelServidor_LleganComoSon()
        {
            KRlArint cliente = this.servidor.Cliente(null);
            object datos;
            string error;
            Assert.Equal(1, cliente.ProgramLogin(new object[] { "", "clave" }, out datos, out error));
            Assert.Equal("Usuario no informado", error);
            cliente = this.servidor.Cliente();
            Assert.Equal(1, cliente.EjecutarSQL(new object[] { "" }, out datos, out error));
            Assert.Equal("La sentencia esta vacia", error);
        }

        [Fact]
        public void DBNull_SeEnviaComoUnTextoVacio()
        {
            KRlArint cliente = this.servidor.Cliente();
            object datos;
            // DBNull goes out as { "" }, and the stub's Generic echoes its input and returns its
            // length, hence 1 and { "" }; AS_DataRequest below is echoed the same way.
            Assert.Equal(1, cliente.Generic(DBNull.Value, out datos));
            Assert.Equal(new object[] { "" }, datos);
            Assert.Equal(new object[] { "" }, cliente.AS_DataRequest("clientes", DBNull.Value));
        }

        [Fact]
        public void ProgramLoginSinServidor_DevuelveCeroYElTextoDelError()
        {
            KRlArint cliente = new KRlArint();
            cliente.Set_Appserver("localhost", ServidorPrueba.PuertoLibre().ToString());
            object datos;
            string error;
            Assert.Equal(0, cliente.ProgramLogin(new object[] { "ana", "clave" }, out datos, out error));
            Assert.NotEmpty(error);
            // Nothing listens on a port just found free, so the failure comes back as code 0, a
            // non-empty error text and the integer 0 as output data.
            Assert.Equal(0, datos);
        }

        [Fact]
        public void ServidorReiniciado_ReconectaSoloDondeHayCamino()
        {
            using (ServidorPrueba propio = new ServidorPrueba())
            {
                // No other client here logs in as "rosa", and Lineas keeps the lines of both
                // server processes, so the two "rosa" logins counted below come only from this
                // client, before and after the restart.
                KRlArint conReconexion = propio.Cliente("rosa");
                KRlArint sinReconexion = propio.Cliente();
                KRlArint fallido = propio.Cliente();
                propio.Detener();
                propio.Iniciar();
                // Logs in again with the saved input; the new server has no providers yet.
                Assert.Equal("", conReconexion.AS_GetProviderNames());
                Assert.True(propio.Imprimio("ProgramLogin usuario=rosa", 2));
                Assert.Contains("El tiempo de inactividad ha sido superado", Assert.Throws<COMException>(() => sinReconexion.AsignaEmpresa(new object[] { "E01" })).Message);
                // The first failed call leaves the channel open, the second faults it; Dispose aborts it.
                Assert.Throws<COMException>(() => fallido.BuscarFechaServidor());
                Assert.Throws<COMException>(() => fallido.BuscarFechaServidor());
                fallido.Dispose();
            }
        }
    }
}
