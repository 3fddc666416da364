/*
 * Drives a KRlArint client the way a COM caller does. It points the client at the host and port in
 * the first two arguments and logs in with the last two. Only on code 0 with an empty error text
 * does it read the server date, set company "01", send two records to "clientes" and read them
 * back. A COMException from any call is printed and gives exit code 1.
 */
namespace KRlArintBD.Ejemplo
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Does what a COM caller does: creates KRlArint, points it at the server, logs in and asks for
    /// data. Arguments: host port user password.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            KRlArint cliente = new KRlArint();
            try
            {
                cliente.Set_Appserver(args[0], args[1]);
                object datos;
                string error;
                // Without a server ProgramLogin returns 0 too, with the error text.
                if (cliente.ProgramLogin(new object[] { args[2], args[3] }, out datos, out error) != 0 || !string.IsNullOrEmpty(error))
                {
                    Console.WriteLine("Ingreso rechazado: " + error);
                    return 1;
                }
                Console.WriteLine("Ingreso: " + string.Join(", ", (object[]) datos));
                Console.WriteLine("Fecha del servidor: " + cliente.BuscarFechaServidor());
                cliente.AsignaEmpresa(new object[] { "01" });
                Console.WriteLine("Empresa asignada: 01");
                object owner = null;
                int errores;
                cliente.AS_ApplyUpdates("clientes", new object[] { "Ana", "Luis" }, 0, out errores, ref owner);
                Console.WriteLine("Registros enviados a clientes, errores: " + errores);
                object parametros = DBNull.Value;
                int cuantos;
                object registros = cliente.AS_GetRecords("clientes", -1, out cuantos, 0, "", ref parametros, ref owner);
                Console.WriteLine("Registros de clientes (" + cuantos + "): " + string.Join(", ", (object[]) registros));
                cliente.Dispose();
                return 0;
            }
            catch (COMException exception)
            {
                Console.WriteLine(exception.Message);
                return 1;
            }
        }
    }
}
