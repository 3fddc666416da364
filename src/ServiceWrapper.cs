namespace KactusDiscovery
{
    using System.ServiceModel;
    /// <summary>
    /// Builds the client channel of the contract T for the application server at valueA (host) and
    /// valueB (port): net.tcp, which gives the session the contract requires, with no security.
    /// </summary>
    public class ServiceWrapper<T>
    {
        private T channel;
        public ServiceWrapper(string valueA, string valueB)
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            EndpointAddress address = new EndpointAddress(string.Format("net.tcp://{0}:{1}/{2}", valueA, valueB, typeof(T).Name));
            this.channel = new ChannelFactory<T>(binding, address).CreateChannel();
        }
        public T Channel
        {
            get
            {
                return this.channel;
            }
        }
    }
}
