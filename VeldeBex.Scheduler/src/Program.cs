using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.ServiceProcess;
using VeldeBex.Scheduler;

namespace VeldeBex.Scheduler {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args) {

            // Runs before the service is constructed, so the constructor already sees
            // VeldeBex.config.
            AppConfig.Change(Path.Combine(AppContext.ApplicationPath, "VeldeBex.config"));

            // Mono has no service control manager: unless mono-service runs it (it sets
            // ServiceBase.RunService), the same service runs as a console program until the
            // process is ended.
            if (Type.GetType("Mono.Runtime") != null && typeof(ServiceBase).GetField("RunService", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) == null)
            {
                ServiceBase service = new VeldeBexcheduler();
                typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, new object[] { args });
                Thread.Sleep(Timeout.Infinite);
                return;
            }

            ServiceBase[] ServicesToRun = new ServiceBase[] 
            { 
                new VeldeBexcheduler() 
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
