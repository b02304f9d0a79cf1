using System;
using System.ServiceProcess;
using System.Threading;

namespace IXLEDEX.LicenseService
{
    static class Program
    {
        /// <summary>
        /// Runs as a Windows service; started from a console (argument "console", or an
        /// interactive session) the same service runs until Enter or end of input.
        /// </summary>
        static void Main(string[] args)
        {
            bool console = Environment.UserInteractive
                || (args.Length > 0 && string.Equals(args[0], "console", StringComparison.OrdinalIgnoreCase));
            if (!console)
            {
                ServiceBase.Run(new ServiceBase[] { new POSLicenseScheduler() });
                return;
            }

            ConsoleStart service = new ConsoleStart();
            service.Start(args);
            Console.WriteLine("License service started. Press Enter to stop.");
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            service.Stop();
        }

        /// <summary>
        /// Opens the service's start and stop to the console start.
        /// </summary>
        private class ConsoleStart : POSLicenseScheduler
        {
            public void Start(string[] args)
            {
                OnStart(args);
            }
        }
    }
}
