using System.ServiceModel;
using System.Threading;
using Costura;
using UsbFlashDrivesControl.Proxy;

namespace UsbFlashDrivesControl
{
    static class Program
    {
        internal const string Address = "net.tcp://localhost:8731/UsbFlashDrivesControl";

        static void Main()
        {
            AssemblyLoader.Attach();
            OpenHost();
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Opens the IProxy service on its TCP endpoint; it serves until the process ends.
        /// </summary>
        internal static ServiceHost OpenHost()
        {
            var host = new ServiceHost(typeof(ProxyService));
            host.AddServiceEndpoint(typeof(IProxy), new NetTcpBinding(), Address);
            host.Open();
            return host;
        }
    }
}
