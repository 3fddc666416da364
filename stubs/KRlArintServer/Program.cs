// Plain stand-in of the application server, in memory: it lets KRlArint's own code run on a
// machine with no real server. Not the real server; it answers from what it is sent.
namespace KRlArintServer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.Threading;
    using KRlArintBD.ServiceReference;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class Servidor : IKRlArintWCF
    {
        // Los proveedores y sus parametros son comunes a todas las sesiones.
        private static readonly Dictionary<string, List<object>> registros = new Dictionary<string, List<object>>();
        private static readonly Dictionary<string, object> parametros = new Dictionary<string, object>();
        private string usuario;
        private object empresa;
        private string programa;

        private void Validar(string operacion, object dato)
        {
            Console.WriteLine("{0} usuario={1} {2}", operacion, this.usuario, dato);
            if (this.usuario == null)
            {
                throw new FaultException("La sesion no ha iniciado: ejecute ProgramLogin");
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string usuario = pDataIN != null && pDataIN.Length > 0 ? pDataIN[0] as string : null;
            Console.WriteLine("ProgramLogin usuario={0}", usuario);
            pDataOUT = new object[0];
            if (string.IsNullOrEmpty(usuario))
            {
                pStError = "Usuario no informado";
                return 1;
            }
            this.usuario = usuario;
            pDataOUT = new object[] { usuario };
            pStError = "";
            return 0;
        }

        public DateTime BuscarFechaServidor()
        {
            this.Validar("BuscarFechaServidor", null);
            return DateTime.Now;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            this.Validar("Generic", pDataIN.Length);
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            this.Validar("AsignaEmpresa", "empresa=" + pDataIN[0]);
            this.empresa = pDataIN[0];
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            this.Validar("ActualizarSalidas", "programa=" + pStCodProg);
            this.programa = pStCodProg;
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            this.Validar("BuscarPathProgramaArreglo", pArrPrograma.Length);
            pDataOUT = pArrPrograma.Select(p => (object)(p + ".exe")).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            this.Validar("GenerarRMT", pDataIN.Length);
            return pDataIN.Length;
        }

        // No hay base de datos detras: la sentencia no se ejecuta.
        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string sentencia = pDataIN.Length > 0 ? pDataIN[0] as string : null;
            this.Validar("EjecutarSQL", sentencia);
            if (string.IsNullOrEmpty(sentencia))
            {
                pDataOUT = new object[0];
                pStError = "La sentencia esta vacia";
                return 1;
            }
            pDataOUT = new object[] { sentencia };
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            this.Validar("AS_ApplyUpdates", ProviderName);
            lock (registros)
            {
                if (!registros.ContainsKey(ProviderName))
                {
                    registros[ProviderName] = new List<object>();
                }
                object[] items = Delta as object[];
                registros[ProviderName].AddRange(items ?? new object[] { Delta });
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            this.Validar("AS_GetRecords", ProviderName);
            lock (registros)
            {
                if (!registros.ContainsKey(ProviderName))
                {
                    throw new FaultException("Proveedor desconocido: " + ProviderName);
                }
                List<object> lista = registros[ProviderName];
                object[] salida = (Count < 0 ? lista : lista.Take(Count)).ToArray();
                RecsOut = salida.Length;
                return salida;
            }
        }

        public object AS_GetProviderNames()
        {
            this.Validar("AS_GetProviderNames", null);
            lock (registros)
            {
                return string.Join(",", registros.Where(r => r.Value.Count > 0).Select(r => r.Key));
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            this.Validar("AS_Execute", ProviderName);
            lock (parametros)
            {
                parametros[ProviderName] = Params;
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            this.Validar("AS_GetParams", ProviderName);
            lock (parametros)
            {
                object valor;
                parametros.TryGetValue(ProviderName, out valor);
                return valor;
            }
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            this.Validar("AS_DataRequest", ProviderName);
            return Data;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            this.Validar("AS_RowRequest", ProviderName);
            return Row;
        }
    }

    // Mono ignora los tipos conocidos en las operaciones sincronas: se agrega object[] aqui.
    public class SerializadorConArreglos : DataContractSerializerOperationBehavior
    {
        public SerializadorConArreglos(OperationDescription operacion) : base(operacion)
        {
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return base.CreateSerializer(type, name, ns, knownTypes.Concat(new[] { typeof(object[]) }).ToList());
        }
    }

    // Mono envia la falla sin RelatesTo y el cliente no la asocia a su pedido: se arma aqui.
    public class ManejadorErrores : IErrorHandler, IServiceBehavior
    {
        public bool HandleError(Exception error)
        {
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            fault = Message.CreateMessage(version, MessageFault.CreateFault(new FaultCode("Sender"), error.Message), "http://www.w3.org/2005/08/addressing/soap/fault");
            fault.Headers.RelatesTo = OperationContext.Current.IncomingMessageHeaders.MessageId;
        }

        public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
        {
            foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
            {
                dispatcher.ErrorHandlers.Add(this);
            }
        }

        public void AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
        {
        }

        public void Validate(ServiceDescription description, ServiceHostBase host)
        {
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            ServiceHost host = new ServiceHost(typeof(Servidor), new Uri("net.tcp://localhost:" + args[0]));
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(IKRlArintWCF), new NetTcpBinding(SecurityMode.None), "IKRlArintWCF");
            foreach (OperationDescription operacion in endpoint.Contract.Operations)
            {
                operacion.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operacion.Behaviors.Add(new SerializadorConArreglos(operacion));
            }
            host.Description.Behaviors.Add(new ManejadorErrores());
            // Mono admite 10 sesiones por defecto; cada cliente COM abierto tiene la suya.
            host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentSessions = 1000 });
            host.Open();
            Console.WriteLine("Escuchando en {0}", endpoint.Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
