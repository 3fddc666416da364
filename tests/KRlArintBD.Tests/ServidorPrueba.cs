namespace KRlArintBD.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// Starts the stand-in server (stubs/KRlArintServer) with mono on a free port and keeps what it
    /// prints, one line a call.
    /// </summary>
    public sealed class ServidorPrueba : IDisposable
    {
        public readonly int Puerto = PuertoLibre();
        public readonly ConcurrentQueue<string> Lineas = new ConcurrentQueue<string>();
        private Process proceso;

        public ServidorPrueba()
        {
            this.Iniciar();
        }

        public static int PuertoLibre()
        {
            // Port 0 lets the system pick an unused loopback port; the listener is stopped at once
            // so the server process can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int puerto = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return puerto;
        }

        public void Iniciar()
        {
            // tests/KRlArintBD.Tests/bin/<Configuration>/net10.0/
            DirectoryInfo salida = new DirectoryInfo(AppContext.BaseDirectory);
            // Five ".." steps climb from net10.0 to the repository root, and salida.Parent.Name is
            // the configuration folder, so the server must be built in the same configuration as
            // the tests.
            string exe = Path.Combine(salida.FullName, "../../../../../stubs/KRlArintServer/bin", salida.Parent.Name, "net48/KRlArintServer.exe");
            ManualResetEventSlim escuchando = new ManualResetEventSlim();
            this.proceso = new Process();
            this.proceso.StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\" " + this.Puerto) { RedirectStandardOutput = true };
            this.proceso.OutputDataReceived += (s, e) =>
            {
                // A null line marks the end of the output stream, once the process has exited.
                if (e.Data == null)
                {
                    return;
                }
                this.Lineas.Enqueue(e.Data);
                if (e.Data.StartsWith("Escuchando"))
                {
                    escuchando.Set();
                }
            };
            this.proceso.Start();
            this.proceso.BeginOutputReadLine();
            // The stub prints "Escuchando" only after its host has opened, so waiting for that
            // line keeps the first calls from reaching a port nobody listens on.
            if (!escuchando.Wait(TimeSpan.FromSeconds(30)))
            {
                throw new InvalidOperationException("El servidor no inicio: " + exe);
            }
        }

        /// <summary>Waits a little for the server's output to hold the line, at least that many times.</summary>
        public bool Imprimio(string linea, int veces = 1)
        {
            return SpinWait.SpinUntil(() => this.Lineas.Count(l => l == linea) >= veces, 5000);
        }

        public void Detener()
        {
            this.proceso.Kill();
            this.proceso.WaitForExit();
        }

        /// <summary>A client as a COM caller makes it: created, pointed at the server, logged in.</summary>
        public KRlArint Cliente(string usuario = "ana")
        {
            KRlArint cliente = new KRlArint();
            cliente.Set_Appserver("localhost", this.Puerto.ToString());
            object datos;
            string error;
            if (usuario != null)
            {
                // The login's code and error text are ignored here; a failed login shows only in
                // later calls.
                cliente.ProgramLogin(new object[] { usuario, "clave" }, out datos, out error);
            }
            return cliente;
        }

        public void Dispose()
        {
            this.Detener();
        }
    }
}
