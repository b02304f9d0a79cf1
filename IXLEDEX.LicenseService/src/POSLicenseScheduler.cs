/*
 * Runs as a Windows service that waits for the license database and then hosts the license WCF
 * service over TCP. The constructor prepares folders, a fallback event log and a 30-second timer.
 * OnStart builds the data access object and starts the timer. Each tick calls StartService, which
 * keeps retrying until the database answers and a machine name is configured, then stops the timer
 * and opens the ServiceHost. OnStop and OnShutdown close the host through StopService, and
 * diagnostic text goes through Logger.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceProcess;
using System.Timers;
using Quartz;
using System.ServiceModel.Channels;
using LicenseManager.Types;
using IXLEDEX.LicenseService.DataAccess;

namespace IXLEDEX.LicenseService
{
    public class POSLicenseScheduler : ServiceBase
    {
        #region Fields

        private ISchedulerFactory _schedulerFactory;
        private IScheduler _scheduler;
        private EventLog _eventLogger;
        private Timer _ticker;

        POSLicenseServiceDataAccess _DAL;

        /// <summary>
        /// Shared by WriteEventLog and WriteEventLogError so that writes from timer threads and
        /// from service control calls do not interleave.
        /// </summary>
        private object _lockObject = new object();

        private delegate void SetNextExecutionTimeForOccurenceJobsCallback(DateTime time);
        private delegate void SetNextExecutionTimeForRecurrenceJobsCallback(int jobCode, DateTime time);

        /// <summary>
        /// Counts failed database checks across ticks and is never reset, so the limit in
        /// StartService covers all failures since the service started.
        /// </summary>
        private int databaseCheckCount = 0;

        /// <summary>
        /// Holds the WCF host once StartService creates it; it is null until then and is set back
        /// to null by OnStop.
        /// </summary>
        public ServiceHost _serviceHost = null;
        string baseAddress = "";
        #endregion
        string applicationLogPath = string.Empty;
        string applicationTempPath = string.Empty;
        string applicationName = string.Empty;
        string applicationLogFileName = string.Empty;
        string applicationPath = string.Empty;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructors and Destructors

        public POSLicenseScheduler()
        {
            
            InitializeComponent();

            //Setting application log path to store POSClient Log files
            string posClientLog = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            applicationLogPath = Path.Combine(posClientLog, Path.Combine("TORDARIX", "Logs", "License Service", Environment.MachineName));
            // Both folders are created up front if they are absent; CreateDirectory also builds
            // any missing parent folders such as TORDARIX.
            if (!Directory.Exists(applicationLogPath)) Directory.CreateDirectory(applicationLogPath);
            //Setting application temp folder path
            applicationTempPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TORDARIX\\License");
            if (!Directory.Exists(applicationTempPath)) Directory.CreateDirectory(applicationTempPath);

            //Setting application log file name
            applicationName = "License Scheduler";
            applicationLogFileName = "LicenseSCHEDULER";
            // Captured here so OnStart can make the assembly folder the current directory, because
            // Windows services otherwise start in the system directory.
            applicationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Create default event logger
            _eventLogger = new EventLog();
            _eventLogger.Source = "POSLicenseService";
            // This logger is used only as a fallback, when Logger.LogToFile throws inside
            // WriteEventLog or WriteEventLogError.
            _eventLogger.Log = string.Empty;

            // Create internal clock
            _ticker = new Timer(30000);
            // Once started, each Elapsed event runs StartService on a thread-pool thread every
            // 30,000 ms, so the first hosting attempt comes one full interval after OnStart rather
            // than at once.
            _ticker.Elapsed += _ticker_Elapsed;
            WriteEventLog("Internal timer created.");

            //set attributes
            CanPauseAndContinue = false;
            // Pause is disabled, so only start, stop and shutdown requests reach the service.
            CanShutdown = true;
            CanStop = true;
            WriteEventLog("Service attributes set.");
            WriteEventLog(new string('-', 75));
            WriteEventLog("New License service instance created.");
            WriteEventLog(new string('-', 75));
        }
        #endregion

        protected override void OnStart(string[] args)
        {
            // Called when the service is started. Put startup code here, to initialize or open resources.
            // Notes: When this method returns, the service is considered running--use a separate thread 
            // if you're going to start a long-running operation here.

            try
            {
                WriteEventLog("OnStart fired, setting current directory...");
                // Makes relative paths used later resolve against the folder that holds the
                // service assembly.
                Directory.SetCurrentDirectory(applicationPath);
                _DAL = new POSLicenseServiceDataAccess();

                // Start timer now
                WriteEventLog("About to start timer...");
                // The timer starts only after _DAL exists, because every tick calls StartService,
                // which uses _DAL at once.
                _ticker.Start();
                WriteEventLog("Timer started successfully.");
            }
            catch (Exception exception)
            {
                WriteEventLog(exception.Message, EventLogEntryType.Error);
                // Rethrowing makes the start fail, so the service control manager reports that the
                // service did not start.
                throw exception;
            }
        }

        /// <summary>
        /// Reached at system shutdown because CanShutdown is true.
        /// </summary>
        protected override void OnShutdown()
        {
            StopService();
            base.OnShutdown();
            ExitCode = 0;
        }

        protected override void OnStop()
        {
            // Called when the service is instructed to stop. Stop all service activity here.
            StopService();
            base.OnStop();
            // StopService has already closed the host; this closes it again and clears the field.
            if (_serviceHost != null)
            {
                _serviceHost.Close();
                _serviceHost = null;
            }
        }

        private void _ticker_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Scheduler trigger tick
            WriteEventLog("Timer elapsed, about to schedule jobs...");
            StartService();
        }

        public void StopService()
        {
            try
            {
                // Service host shutdown
                WriteEventLog("Shutting down service host...");
                if (_serviceHost != null) _serviceHost.Close();
                WriteEventLog("Service host has been shutdown.");
            }
            catch (Exception exception)
            {
                WriteEventLog("Error occured while shutting down service host." + exception.Message + "\n\n" + exception.StackTrace, EventLogEntryType.Error);
                // Second attempt at Close after the first one threw; if it also fails, the log
                // entry repeats the first exception's details.
                try
                {
                    // Service host shutdown
                    WriteEventLog("Shutting down service host forcibly...");
                    _serviceHost.Close();
                    WriteEventLog("Service host has been shutdown.");
                }
                catch (Exception)
                {
                    WriteEventLog("Error occured while shutting down service host." + exception.Message + "\n\n" + exception.StackTrace, EventLogEntryType.Error);
                }
            }
        }

        private void WriteEventLog(string message)
        {
            WriteEventLog(message, EventLogEntryType.Information);
        }

        private void WriteEventLog(string message, EventLogEntryType entryType)
        {
            // Serializes writers. If Logger.LogToFile throws, the message goes to the Windows
            // event log with the exception text appended and the requested entry type, which the
            // file log does not record.
            lock (_lockObject)
            {
                try
                {
                    Logger.LogToFile("Scheduler: " + message);
                }
                catch (Exception ex)
                {
                    _eventLogger.WriteEntry(message + "\n\n" + ex.Message + "\n\n" + ex.StackTrace, entryType);
                }
               
            }
           
        }


        private void WriteEventLogError(Exception ex)
        {
            lock (_lockObject)
            {
                try
                {
                    Logger.LogToFile("Scheduler Error...");
                    // Writes a marker line, then Logger's framed error block; on failure, both the
                    // original exception and the logging exception go to the event log as errors.
                    Logger.LogError(ex);
                }
                catch(Exception exs)
                {
                    _eventLogger.WriteEntry("Scheduler Error:\n\n" + ex.Message + "\n\n" + ex.StackTrace, EventLogEntryType.Error);
                    _eventLogger.WriteEntry("Scheduler Write Log Error:\n\n" + exs.Message + "\n\n" + exs.StackTrace, EventLogEntryType.Error);
                }
            }
        }

        public void StartService()
        {
            string errorMessage = null;
            WriteEventLog("About to check if database is present...");
            // errorMessage is filled by the data access layer when the check fails and is echoed
            // in the log below.
            if (!_DAL.IsDatabaseAvailable(ref errorMessage))
            {
                WriteEventLog("The database is not available. " + "\n" + "Reason" + "\n" + errorMessage, EventLogEntryType.Error);
                // The post-increment compares the old count: failures 1 to 121 keep retrying, and
                // the 122nd stops the timer, about an hour at 30 s per tick. The service then
                // keeps running but never retries until it is restarted.
                if (databaseCheckCount++ > 120)
                {
                    WriteEventLog("The database is still not available. Shutting down timers. Please start the service manually when Database is available.");
                    _ticker.Stop(); // Shutdown the timers
                }
            }
            else
            {
                WriteEventLog("Database available at " + _DAL.DBConnection);

                string machineName = string.Empty;
                string port = string.Empty;

                // Read service host settings
                DataSet dsLICSSettings = _DAL.GetLICSSettings();                
                WriteEventLog("1");
                // Only the first row of the first table is read; with no rows, both values stay
                // empty and the missing machine name branch below is taken.
                if (dsLICSSettings.Tables[0].Rows.Count > 0)
                {
                    WriteEventLog("2");
                    machineName = Convert.ToString(dsLICSSettings.Tables[0].Rows[0]["MACHINENAME"]);
                    WriteEventLog("3");
                    port = Convert.ToString(dsLICSSettings.Tables[0].Rows[0]["PORT"]);
                    WriteEventLog("4");
                }

                WriteEventLog("Machine name: " + machineName + " Port : " + port);

                // The timer is still running in this branch, so the next tick reads the settings
                // again.
                if (string.IsNullOrEmpty(machineName))
                {
                    WriteEventLog("Machine name for License service is not available. " + "\n" + "Reason" + "\n" + errorMessage, EventLogEntryType.Error);
                }
                else
                {
                    if (string.IsNullOrEmpty(port)) port = "9000";
                    string baseAddress = "net.tcp://" + machineName + ":" + port + "/POSLicenseManagerWCF";

                    // Shutdown the timers
                    _ticker.Stop();

                    // The timer was stopped just above so that later ticks do not build a second
                    // host; from here on no retry happens, even if hosting fails.
                    try
                    {
                        _serviceHost = new ServiceHost(typeof(POSLicenseService));
                    }
                    catch (Exception ex)
                    {
                        WriteEventLog("Error." + ex.Message);
                    }    
                    WriteEventLog("Service host created."); 

                    // Add service endpoint(s)
                    NetTcpBinding tcp = new NetTcpBinding();
                    WriteEventLog("TCP binding done.");
                    // The endpoint gets a default NetTcpBinding and the full address built above,
                    // since the host was created without base addresses.
                    _serviceHost.AddServiceEndpoint(typeof(IPOSLService), tcp, baseAddress);
                    WriteEventLog("Service end point added.");
                    // Open makes the host listen on the TCP address; exceptions from it are not
                    // caught in this method.
                    WriteEventLog("Opening service host...", EventLogEntryType.Information);
                    // Open the ServiceHost to start listening for messages.
                    _serviceHost.Open();
                    WriteEventLog("Service host is open now.", EventLogEntryType.Information);
                }
            }
        }

        private void Trace(string text)
        {
            // Locks on the instance rather than _lockObject and prefixes each line with "License:
            // ".
            lock (this)
            {
                Logger.LogToFile("License: " + text);
            }
        }
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "TordarixPOSLicensingService";
        }
        #endregion
    }
}
