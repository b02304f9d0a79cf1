using System.IO;
using System.ServiceProcess;
using VeldeBex.Scheduler;

namespace VeldeBex.Scheduler {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main() {

            // Runs before the service is constructed, so the constructor already sees
            // VeldeBex.config.
            AppConfig.Change(Path.Combine(AppContext.ApplicationPath, "VeldeBex.config"));

            ServiceBase[] ServicesToRun = new ServiceBase[] 
            { 
                new VeldeBexcheduler() 
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
