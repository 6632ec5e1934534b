using System.ServiceProcess;

namespace ServerZeroService
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the service.
        /// </summary>
        private static void Main()
        {
            ServiceBase[] servicesToRun = new ServiceBase[]
            {
                new ServerZero()
            };
            // Blocks until all services stop, and works only when the Service Control Manager
            // starts the process.
            ServiceBase.Run(servicesToRun);
        }
    }
}
