// Stand-in for the Windows service control manager as System.ServiceProcess.ServiceController
// reads it (Mono has none: its ServiceController throws NotImplementedException). The installed
// services are files <name>.service under $NPOS_RUNDIR/services (default /tmp/npos-standins);
// a service runs under mono-service, whose lock file <name>.lock holds its process id. On
// Windows every member hands on to the real ServiceController.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace ServiceControlManager
{
    public class ServiceController : IDisposable
    {
        static readonly bool onMono = Type.GetType("Mono.Runtime") != null;
        readonly System.ServiceProcess.ServiceController real;
        string serviceName;

        public ServiceController()
        {
            if (!onMono) real = new System.ServiceProcess.ServiceController();
        }

        public ServiceController(string name)
        {
            if (!onMono) real = new System.ServiceProcess.ServiceController(name);
            serviceName = name;
        }

        public static string Folder
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("NPOS_RUNDIR") ?? "/tmp/npos-standins", "services"); }
        }

        public static ServiceController[] GetServices()
        {
            if (!onMono)
                return System.ServiceProcess.ServiceController.GetServices().Select(s => new ServiceController(s.ServiceName)).ToArray();
            // On Mono, only services written by the stub's create are listed, sorted by file name,
            // unlike the real GetServices, which lists every installed service.
            if (!Directory.Exists(Folder)) return new ServiceController[0];
            return Directory.GetFiles(Folder, "*.service").OrderBy(f => f)
                .Select(f => new ServiceController(Path.GetFileNameWithoutExtension(f))).ToArray();
        }

        public string ServiceName
        {
            get { return real != null ? real.ServiceName : serviceName; }
            set { if (real != null) real.ServiceName = value; serviceName = value; }
        }

        public string DisplayName
        {
            get { return real != null ? real.DisplayName : Setting("DisplayName") ?? serviceName; }
        }

        public ServiceControllerStatus Status
        {
            // On Mono the status is only ever Running or Stopped, never StartPending, StopPending
            // or Paused as the real controller can report.
            get { return real != null ? real.Status : (ProcessId() > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped); }
        }

        public void Start()
        {
            if (real != null) { real.Start(); return; }
            string binPath = Setting("BinPath");
            if (Status == ServiceControllerStatus.Running) throw new InvalidOperationException("An instance of the service is already running.");
            // mono-service sends the service to the background and returns. A program holds one
            // service, which runs whatever its own ServiceName.
            ProcessStartInfo start = new ProcessStartInfo("mono-service", string.Format("-l:\"{0}\" -d:\"{1}\" \"{2}\"",
                FilePath(".lock"), Path.GetDirectoryName(binPath), binPath));
            start.UseShellExecute = false;
            // The Windows event log that services write to: Mono keeps it in files there.
            if (Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE") == null)
                start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(Folder, "eventlog");
            using (Process process = Process.Start(start)) process.WaitForExit();
        }

        public void Stop()
        {
            if (real != null) { real.Stop(); return; }
            int pid = ProcessId();
            if (pid == 0) throw new InvalidOperationException("The service has not been started.");
            using (Process process = Process.Start(new ProcessStartInfo("kill", "-TERM " + pid) { UseShellExecute = false })) process.WaitForExit();
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            if (real != null) { real.WaitForStatus(desiredStatus, timeout); return; }
            DateTime end = DateTime.Now + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.Now > end) throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Does nothing on Mono, where Status is read anew from the lock file on each get; the real
        /// controller keeps its status until Refresh is called.
        /// </summary>
        public void Refresh()
        {
            if (real != null) real.Refresh();
        }

        public void Dispose()
        {
            if (real != null) real.Dispose();
        }

        string FilePath(string extension)
        {
            return Path.Combine(Folder, serviceName + extension);
        }

        /// <summary>A service not in the list is unknown, as the real controller says.</summary>
        string Setting(string key)
        {
            if (!File.Exists(FilePath(".service")))
                throw new InvalidOperationException(string.Format("Service {0} was not found on computer '.'.", serviceName));
            return File.ReadAllLines(FilePath(".service")).Where(l => l.StartsWith(key + "="))
                .Select(l => l.Substring(key.Length + 1)).FirstOrDefault();
        }

        /// <summary>The id of the running mono-service process, 0 when the service is stopped.</summary>
        int ProcessId()
        {
            Setting("BinPath");
            int pid;
            if (!File.Exists(FilePath(".lock"))) return 0;
            string text;
            try { text = File.ReadAllText(FilePath(".lock")).Trim(); } catch (IOException) { return 0; }
            if (!int.TryParse(text, out pid) || !Directory.Exists("/proc/" + pid)) return 0;
            return pid;
        }

        internal static void Create(string name, string displayName, string binPath, string start)
        {
            Directory.CreateDirectory(Folder);
            string file = Path.Combine(Folder, name + ".service");
            if (File.Exists(file)) throw new InvalidOperationException("[SC] CreateService FAILED 1073: The specified service already exists.");
            File.WriteAllLines(file, new[] { "DisplayName=" + (displayName ?? name), "BinPath=" + binPath, "Start=" + (start ?? "demand") });
        }

        internal static void Delete(string name)
        {
            string file = Path.Combine(Folder, name + ".service");
            if (!File.Exists(file)) throw new InvalidOperationException("[SC] OpenService FAILED 1060: The specified service does not exist as an installed service.");
            File.Delete(file);
        }
    }
}
