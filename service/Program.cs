using System;
using System.ServiceModel;
using System.Threading;

namespace framework_service
{
    /// <summary>
    /// Self-host of the central data service; its address, binding and connection strings come
    /// from framework_service.exe.config.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ServiceHost host = new ServiceHost(typeof(dataService));
            host.Open();
            foreach (var endpoint in host.Description.Endpoints)
                Console.WriteLine("framework_service listening on " + endpoint.Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
