/*
 * Creates a WCF client proxy for contract T over net.tcp without security, and exposes it through
 * the Channel property.
 */
namespace KactusDiscovery
{
    using System.ServiceModel;

    public class ServiceWrapper<T>
    {
        public ServiceWrapper(string host, string port)
        {
            var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + host + ":" + port + "/KNmNctcpWCF"));
            Channel = factory.CreateChannel();
        }

        public T Channel { get; private set; }
    }
}
