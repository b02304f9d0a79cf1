/*
 * ServiceIsInstalled scans the installed services. Install and Uninstall run sc.exe through
 * RunServiceControl, which throws on a non-zero exit. Uninstall first stops a running service
 * through ServiceController, which here is the ServiceControlManager type named by the alias.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using ServiceController = ServiceControlManager.ServiceController;

namespace VeldeBex
{
    /// <summary>
    /// Installs and removes Windows services through the service control tool (sc.exe).
    /// </summary>
    public static class ServiceInstaller
    {
        public static bool ServiceIsInstalled(string serviceName)
        {
            return ServiceController.GetServices().Any(s => s.ServiceName == serviceName);
        }

        /// <summary>
        /// Creates an automatic-start service for the program at fileName; startService also starts it.
        /// </summary>
        public static void Install(string serviceName, string displayName, string fileName, bool startService)
        {
            // sc.exe needs a space after each "name=". For example, Install("Svc", "My Svc",
            // @"C:\a.exe", true) runs create "Svc" binPath= "C:\a.exe" DisplayName= "My Svc"
            // start= auto, and then start "Svc".
            RunServiceControl(string.Format("create \"{0}\" binPath= \"{1}\" DisplayName= \"{2}\" start= auto", serviceName, fileName, displayName));
            if (startService)
                RunServiceControl(string.Format("start \"{0}\"", serviceName));
        }

        /// <summary>
        /// Stops the service if it runs, then removes it.
        /// </summary>
        public static void Uninstall(string serviceName)
        {
            using (ServiceController controller = new ServiceController(serviceName))
            {
                if (controller.Status != ServiceControllerStatus.Stopped)
                {
                    controller.Stop();
                    // The stop gets up to 30 seconds before delete is run.
                    controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            }
            RunServiceControl(string.Format("delete \"{0}\"", serviceName));
        }

        private static void RunServiceControl(string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("sc.exe", arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;

            using (Process process = Process.Start(startInfo))
            {
                // Output is read fully before WaitForExit, so a full output pipe can't block
                // sc.exe. The text becomes the exception message on failure.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new Exception(output.Trim());
            }
        }
    }
}
