/*
 * Windows service that waits until its database can be reached, then loads the enabled data-sync
 * jobs and their settings and schedules them with Quartz. OnStart only picks the Oracle or SQL
 * Server data access and starts a 30-second timer. Each tick calls StartService, which keeps
 * retrying until the database answers, then stops the timer, resolves the web database connection
 * string and schedules each job. Each job's pipe-separated schedule setting becomes either one
 * repeating simple trigger or a list of cron expressions built by GetCronString and
 * AddMinuteWindowCrons. Stopping or shutting down ends the Quartz scheduler, waiting for running
 * jobs first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.ServiceProcess;
using System.Timers;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Types.Scheduler;
using VeldeBex.Scheduler.DataAccess.SQL;
using VeldeBex.Scheduler.DataAccess.Oracle;
using Quartz;
using Quartz.Impl;
using Quartz.Util;
using System.Data.SqlClient;
namespace VeldeBex.Scheduler
{
    public class VeldeBexcheduler : ServiceBase
    {
        #region Variables
        /// <summary>
        /// Created in StartService, so they stay null until a timer tick finds the database
        /// available.
        /// </summary>
        ISchedulerFactory _schedulerFactory;
        IScheduler _scheduler;
        /// <summary>
        /// Assigned in OnStart; StartService and ScheduleJob depend on it being set before the
        /// timer first fires.
        /// </summary>
        IVeldeBexSchedulerDataAccess _DAL;
        /// <summary>
        /// Used as the fallback log sink and also handed to every job through its JobDataMap.
        /// </summary>
        EventLog _eventLogger;
        Timer _ticker;
        /// <summary>
        /// Serializes log writes, which come from both the service control thread and the timer's
        /// thread-pool thread.
        /// </summary>
        object _lockObject = new object();
        /// <summary>
        /// Counts failed database checks across ticks and is never reset.
        /// </summary>
        int databaseCheckCount = 0;
        /// <summary>
        /// Ends up either built from the newest database row or read from the WEBDB entry in the
        /// config file.
        /// </summary>
        private string _webDBConnectionString = "";
        #endregion

        public VeldeBexcheduler()
        {
            string serviceLogPath = "";
            InitializeComponent();
            string currentDirectory = "";
            // Either way the log folder ends up under the common application data folder, and it
            // is created if it is missing.
            currentDirectory = Path.Combine(AppContext.ApplicationPath, "NPOS.exe");
            if (File.Exists(currentDirectory) == false)
            {
                serviceLogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.Combine("TORDARIX", "Logs", "TORDARIXSchedulerService"));
            }
            else
            {
                serviceLogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.Combine("TORDARIX", "Logs", "TORDARIXSchedulerService"));
            }

            if (!Directory.Exists(serviceLogPath))
            {
                Directory.CreateDirectory(serviceLogPath);
            }

            AppContext.ApplicationName = "TORDARIX Scheduler";
            AppContext.ApplicationLogPath = serviceLogPath;
            AppContext.ApplicationLogFileName = "TORDARIXSchedulerService";

            _eventLogger = new EventLog();
            _eventLogger.Source = "TORDARIXSchedulerService";
            _eventLogger.Log = "";

            // A failure to set the overflow policy, for example without rights to the event log,
            // is logged and the constructor goes on.
            try
            {
                if (_eventLogger.OverflowAction != OverflowAction.OverwriteAsNeeded)
                    _eventLogger.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
            }
            catch (Exception ex)
            {
                WriteEventLogError(ex);
                WriteEventLog("Could not modify EVENT LOG overwrite policy for VeldeBex Scheduler.");
            }

            // 30000 ms gives a 30-second tick; the timer is only created here and is started in
            // OnStart.
            _ticker = new Timer(30000);
            _ticker.Elapsed += new ElapsedEventHandler(_ticker_Elapsed);

            WriteEventLog("Internal timer created.");

            this.CanPauseAndContinue = false;
            this.CanShutdown = true;
            this.CanStop = true;

            WriteEventLog("Service attributes set.");

            WriteEventLog(new string('-', 75));
            WriteEventLog("New VeldeBexScheduler service instance created.");
            WriteEventLog(new string('-', 75));
        }

        #region Service method handlers
        protected override void OnStart(string[] args)
        {
            try
            {
                WriteEventLog("OnStart fired, setting current directory...");
                // Services start in a system folder, so relative paths used later resolve against
                // the application folder only after this call.
                Directory.SetCurrentDirectory(AppContext.ApplicationPath);

                WriteEventLog("About to create Data Access Layer...");
                // Compared in upper case, so any casing of Oracle selects the Oracle layer; every
                // other value falls back to SQL Server.
                if (AppContext.AppDatabaseType.ToString().ToUpper() == "ORACLE")
                    _DAL = new VeldeBex.Scheduler.DataAccess.Oracle.VeldeBexSchedulerDataAccess();
                else
                    _DAL = new VeldeBex.Scheduler.DataAccess.SQL.VeldeBexSchedulerDataAccess();

                WriteEventLog("About to start timer...");
                // No job is scheduled here. The first attempt happens on the first tick, 30
                // seconds later, so OnStart returns quickly.
                _ticker.Start();
                WriteEventLog("Timer started successfully.");
            }
            catch (Exception ex)
            {
                // Logged and then rethrown, so the start fails instead of leaving a running
                // service with no data access.
                WriteEventLog(ex.Message, EventLogEntryType.Error);
                throw ex;
            }
        }

        protected override void OnShutdown()
        {
            StopService();
            base.OnShutdown();
            this.ExitCode = 0;
        }

        protected override void OnStop()
        {
            try
            {
                // Reapplies the same event log overflow policy as the constructor before shutting
                // down.
                if (_eventLogger.OverflowAction != OverflowAction.OverwriteAsNeeded) _eventLogger.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
            }
            catch (Exception ex)
            {
                WriteEventLogError(ex);
            }
            // StopService waits for running jobs before ExitCode is set to 0.
            StopService();
            base.OnStop();
            this.ExitCode = 0;
        }

        private void _ticker_Elapsed(object sender, ElapsedEventArgs e)
        {
            WriteEventLog("Timer elapsed, about to schedule jobs...");
            // Each tick repeats the whole start sequence until StartService stops the timer.
            StartService();
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Runs on the timer thread. It returns early and leaves the timer running while the
        /// database is down, and once the check passes it runs only once.
        /// </summary>
        private void StartService()
        {
            string dbError = null;
            WriteEventLog("About to check if database is present...");

            if (_DAL.IsDatabaseAvailable(ref dbError) == false)
            {
                WriteEventLog("The database is not available. \nReason\n" + dbError, EventLogEntryType.Error);

                // Post-increment compares the old count, so the timer stops on the 122nd failed
                // check, which at one check per 30 seconds is about an hour. After that only a
                // manual restart tries again.
                if (databaseCheckCount++ > 120) //check for 1 hour
                {
                    WriteEventLog("The database is still not available. Shutting down timers. Please start the service manually when Database is available.");
                    _ticker.Stop();
                }
                return;
            }

            // The connection string is logged with its password keys removed.
            WriteEventLog("Database available at " + RemovePassword(AppContext.ConnectionString));

            // Stopped before the slow setup so a second tick cannot start a parallel scheduling
            // pass.
            _ticker.Stop();

            VeldeBex.Types.TypeRegistrar.RegisterTypesFromDatabase("SchedulerService");

            try
            {

                WriteEventLog("About to get WebConnection string...");
                DataSet dsResult = _DAL.GetWEBConnFromDB();
                // Row 0 is the configuration with the latest effective date on or before today,
                // following the query's ordering.
                if (dsResult.Tables[0].Rows.Count > 0)
                {
                    WriteEventLog("WebConnection string found from database.");
                    DataRow row = dsResult.Tables[0].Rows[0];
                    // Only host, user, password and database are copied into the SQL Server
                    // connection string.
                    SqlConnectionStringBuilder myConSB = new SqlConnectionStringBuilder();
                    myConSB.DataSource = row["HostName"].ToString();
                    myConSB.UserID = row["UserName"].ToString();
                    myConSB.Password = row["Password"].ToString();
                    myConSB.InitialCatalog = row["Database"].ToString();
                    _webDBConnectionString = myConSB.ConnectionString;
                }
                else
                {
                    WriteEventLog("Reading WebConnection string from config file...");
                    _webDBConnectionString = AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["WEBDB"].ToString();
                }
                // Published as the application setting WEBDBConnectionString, where code outside
                // this class can read it.
                AppContext.AddSetting<string>("WEBDBConnectionString", _webDBConnectionString);
            }
            catch (Exception ex)
            {
                string msg = "Error occured while reading Web database connection string.\n\n" + ex.Message + "\n\n" + ex.StackTrace;

                WriteEventLog(msg, EventLogEntryType.Error);
                // The timer is already stopped, so this failure ends the start attempt for good:
                // no scheduler is created and no retry follows.
                throw new Exception(msg);
            }


            WriteEventLog("About to create scheduling engine...");
            _schedulerFactory = new StdSchedulerFactory();
            _scheduler = _schedulerFactory.GetScheduler();

            WriteEventLog("About to fetch service jobs...");
            // Only enabled rows with short code DATASYNCJOB are scheduled; other job rows are
            // ignored.
            DataSet dsSchedules = _DAL.GetServiceJobs(null, new FilterCriteria("ISENABLED = 1 AND SERVICEJOBSHORTCODE = 'DATASYNCJOB'"), null);

            if (dsSchedules.Tables[0].Rows.Count == 0)
            {
                WriteEventLog("No service jobs found in 'Active' state. Scheduler will start but no jobs will run.");
            }

            // Each job is tried on its own, so one bad row is logged and the loop goes on to the
            // next.
            foreach (DataRow schedule in dsSchedules.Tables[0].Rows)
            {
                try
                {
                    WriteEventLog("Scheduling job '" + DBValueToCLRConverter.ToString(schedule["ServiceJobName"], "") + "'");
                    ScheduleJob(schedule);
                }
                catch (Exception ex)
                {
                    WriteEventLog("The job '" + DBValueToCLRConverter.ToString(schedule["ServiceJobName"], "") + "' failed to initialize.\n\n" + ex.Message + "\n\n" + ex.StackTrace, EventLogEntryType.Error);
                }
            }
            WriteEventLog("Starting quartz scheduler...");

            try
            {
                WriteEventLog("VeldeBex Scheduler: Service started. Time :" + DateTime.Now.ToString("dd/MMM/yyyy hh:mm:ss tt"));
                // Triggers added before Start take effect only once the scheduler is running.
                _scheduler.Start();
                WriteEventLog("Quartz scheduler started.");
            }
            catch (Exception ex)
            {
                WriteEventLog("Error occured while starting quartz scheduler.\n\n" + ex.Message + "\n\n" + ex.StackTrace, EventLogEntryType.Error);
            }
            WriteEventLog("Scheduler started successfully.");
        }

        /// <summary>
        /// Connection string keys are matched without regard to case, so both Password and Pwd
        /// forms are stripped. If the string cannot be parsed, an empty string is logged instead.
        /// </summary>
        private static string RemovePassword(string connectionString)
        {
            try
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = connectionString;
                builder.Remove("Password");
                builder.Remove("Pwd");
                return builder.ConnectionString;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// First tries a shutdown that waits for running jobs, and falls back to an immediate
        /// shutdown if that throws.
        /// </summary>
        private void StopService()
        {
            try
            {
                WriteEventLog("Shutting down scheduler with wait for jobs to complete...");
                _scheduler.Shutdown(true);
                WriteEventLog("Scheduler has been shutdown.");
            }
            catch (Exception ex)
            {
                WriteEventLog("Error occured while shutting down scheduler with 'Wait For Jobs' = true.\n\n" + ex.Message + "\n\n" + ex.StackTrace, EventLogEntryType.Error);

                try
                {
                    WriteEventLog("Shutting down scheduler forcibly (waiting for jobs failed)...");
                    _scheduler.Shutdown(false);
                    WriteEventLog("Scheduler has been shutdown.");
                }
                catch (Exception)
                {
                    WriteEventLog("Error occured while shutting down scheduler with 'Wait For Jobs' = false.\n\n" + ex.Message + "\n\n" + ex.StackTrace, EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Builds a Quartz job from one job row. Its settings come from the category named in the
        /// row, and its schedule comes from the setting named after that category plus "Schedule".
        /// Errors before the try propagate to StartService's per-job catch, while scheduling errors
        /// are logged here.
        /// </summary>
        private void ScheduleJob(DataRow job)
        {
            string jobShortCode, jobName, jobCategoryName, scheduleSettingValue, jobTypeName, triggerName, fireTimeSettingName, jobSettingShortCode, jobSettingValue;
            List<string> cronStrings;
            Boolean canUseSimpleTrigger = true;
            jobShortCode = DBValueToCLRConverter.ToString(job["ServiceJobShortCode"], "");
            jobName = DBValueToCLRConverter.ToString(job["ServiceJobName"], "");
            jobTypeName = DBValueToCLRConverter.ToString(job["TypeName"], "");
            jobCategoryName = DBValueToCLRConverter.ToString(job["AppSettingCategory"], "");

            // For example, category Sync gives the setting name SyncSchedule, which is matched
            // without regard to case below.
            fireTimeSettingName = jobCategoryName + "Schedule";
            scheduleSettingValue = "";

            WriteEventLog("Getting job settings in category '" + jobCategoryName + "'.");

            // Single quotes are doubled so a category name with an apostrophe stays inside the SQL
            // string literal.
            DataSet jobSettings = _DAL.GetServiceJobSetting(null, new FilterCriteria("AppSettingCategory = '" + jobCategoryName.Replace("'", "''") + "'"), null);


            // The false argument makes an unknown type return null instead of throwing, and the
            // next check turns that into an error for the caller to log.
            Type jobType = Type.GetType(jobTypeName, false);

            if (jobType == null)
            {
                WriteEventLog("Type '" + jobTypeName + "' could not be created.");
                throw new Exception("Invalid job type name specified.");
            }

            JobDetail jobDetail = new JobDetail(jobShortCode, "group1", jobType);

            foreach (DataRow settingRow in jobSettings.Tables[0].Rows)
            {
                jobSettingShortCode = DBValueToCLRConverter.ToString(settingRow["AppSettingShortCode"], "");
                jobSettingValue = DBValueToCLRConverter.ToString(settingRow["Value"], "");

                // The schedule setting is kept out of the job data; every other setting in the
                // category is copied in, and a repeated short code keeps its last value.
                if (jobSettingShortCode.ToUpper() == fireTimeSettingName.ToUpper())
                    scheduleSettingValue = jobSettingValue;
                else
                    jobDetail.JobDataMap[jobSettingShortCode] = jobSettingValue;
            }

            // Written after the settings, so settings named EventLogger or Abort are overwritten.
            jobDetail.JobDataMap["EventLogger"] = _eventLogger;
            jobDetail.JobDataMap["Abort"] = 0;

            // These calls and GetIntervalTime all index the same split string outside the try.
            // Field 6 is read for every schedule type and parsed as an integer when not empty, so
            // a short schedule throws here and the caller logs the job as failed.
            DateTime startDate = GetScheduleStartDate(scheduleSettingValue);
            DateTime? endDate = GetScheduleEndDate(scheduleSettingValue);
            DateTime? nextFireTimeLocal = DateTime.Now;

            // GetIntervalTime also decides, through its out parameter, which trigger branch is
            // taken below.
            int counter = 0, interval = GetIntervalTime(scheduleSettingValue, out canUseSimpleTrigger);
            cronStrings = GetCronString(scheduleSettingValue);

            try
            {
                SimpleTrigger simpleTrigger = null;
                int interval1 = 0;

                // The simple trigger starts now in UTC, repeats indefinitely (-1) every interval
                // minutes, and has no end time.
                if (canUseSimpleTrigger == true)
                {
                    interval1 = interval;
                    simpleTrigger = new SimpleTrigger(jobShortCode + "Trigger", "group1", DateTime.Now.ToUniversalTime(), null, -1, new TimeSpan(0, interval1, 0));
                    // After a misfire the trigger waits for its next scheduled slot instead of
                    // firing at once.
                    simpleTrigger.MisfireInstruction = MisfireInstruction.SimpleTrigger.RescheduleNextWithExistingCount;

                    DateTime scheduleResult = _scheduler.ScheduleJob(jobDetail, simpleTrigger);
                    var nextFireTimeUTC = simpleTrigger.GetNextFireTimeUtc();
                    if (nextFireTimeUTC.HasValue)
                    {
                        WriteEventLog("Job '" + jobName + "' scheduled successfully and will fire next at " + nextFireTimeLocal.Value.ToLocalTime().ToString("dd/MM/yyyy hh:mm:ss tt"));
                    }
                    else
                    {
                        WriteEventLog("Job '" + jobName + "' scheduled successfully but will not fire.");
                    }
                }
                else
                {
                    // Each expression from GetCronString becomes one cron trigger, named e.g.
                    // "DATASYNCJOB1Trigger". An empty list schedules nothing.
                    foreach (string cron in cronStrings)
                    {
                        counter++;
                        WriteEventLog(string.Format("Cron expression {0}: {1}", counter, cron));
                        triggerName = jobShortCode + counter + "Trigger";

                        // Every cron trigger points at the same job by short code in group1.
                        CronTrigger cronTrigger = new CronTrigger(triggerName, "group1", jobShortCode, "group1", cron);
                        cronTrigger.StartTimeUtc = startDate.ToUniversalTime();

                        // For a start date in the past, the next fire time is taken as the first
                        // match after now, so the trigger starts from the current moment.
                        if (startDate < DateTime.Now)
                        {
                            nextFireTimeLocal = cronTrigger.GetFireTimeAfter(DateTime.UtcNow);
                            if (nextFireTimeLocal.HasValue)
                                cronTrigger.SetNextFireTime(nextFireTimeLocal.Value.ToUniversalTime());
                        }

                        // Missed firings, for example while the service was down, are skipped
                        // instead of being run late.
                        cronTrigger.MisfireInstruction = MisfireInstruction.CronTrigger.DoNothing;

                        if (!endDate.HasValue)
                            cronTrigger.EndTimeUtc = null;
                        else
                            cronTrigger.EndTimeUtc = endDate.Value.ToUniversalTime();

                        // The first trigger registers the job together with itself; later triggers
                        // refer to the already stored job by name, so this order must stay.
                        DateTime scheduleResult = counter == 1 ? _scheduler.ScheduleJob(jobDetail, cronTrigger) : _scheduler.ScheduleJob(cronTrigger);

                        if (nextFireTimeLocal.HasValue)
                        {
                            nextFireTimeLocal = TimeZoneInfo.ConvertTimeFromUtc(nextFireTimeLocal.Value, cronTrigger.TimeZone);
                            WriteEventLog("Job '" + jobName + "' scheduled successfully and will fire next at " + nextFireTimeLocal.Value.ToString());
                        }
                        else
                        {
                            WriteEventLog("Job '" + jobName + "' scheduled successfully but will not fire.");
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                WriteEventLog("Failed to schedule job. " + ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// For RECURRING schedules, field 10 is parsed as day/month/four-digit year at midnight
        /// with the invariant culture, and a malformed value throws. Every other schedule type
        /// starts now.
        /// </summary>
        private DateTime GetScheduleStartDate(String NPOSSchedule)
        {
            DateTime startdate;
            CultureInfo culture = CultureInfo.InvariantCulture;
            string[] ss = NPOSSchedule.Split(new char[] { '|' });

            if (ss[0].ToUpper() == "RECURRING")
                startdate = DateTime.ParseExact(ss[10], "dd/MM/yyyy", culture);
            else
                startdate = DateTime.Now;

            return startdate;
        }

        /// <summary>
        /// For RECURRING schedules, field 11 equal to NOEND (exact case) means no end, and
        /// otherwise field 12 is parsed like the start date. Other types end five minutes from now,
        /// which covers a STARTUP firing one minute ahead.
        /// </summary>
        private DateTime? GetScheduleEndDate(String NPOSSchedule)
        {
            DateTime? enddate;
            CultureInfo culture = CultureInfo.InvariantCulture;
            string[] ss = NPOSSchedule.Split(new char[] { '|' });

            if (ss[0].ToUpper() == "RECURRING")
            {
                if (ss[11] == "NOEND")
                    return null;
                else
                {
                    enddate = DateTime.ParseExact(ss[12], "dd/MM/yyyy", culture);
                    return enddate;
                }
            }
            else
            {
                enddate = DateTime.Now.AddMinutes(5);
                return enddate;
            }
        }

        /// <summary>
        /// The simple trigger is chosen only for RECURRING, DAILY and MINUTE in fields 0, 1 and 7.
        /// The &amp;&amp; stops early, so fields 1 and 7 are read only for RECURRING, while field 6
        /// is always read.
        /// </summary>
        private static int GetIntervalTime(String NPOSSchedule, out Boolean canUseSimpleTrigger)
        {
            int intervaltime;
            CultureInfo culture = CultureInfo.InvariantCulture;
            string[] ss = NPOSSchedule.Split(new char[] { '|' });

            canUseSimpleTrigger = ss[0].ToUpper() == "RECURRING" && ss[1].ToUpper() == "DAILY"
                                            && ss[7].ToUpper() == "MINUTE";
            intervaltime = ss[6] != "" ? int.Parse(ss[6]) : 0;

            return intervaltime;
        }

        /// <summary>
        /// Turns a schedule string into Quartz cron expressions (seconds, minutes, hours, then the
        /// three day fields held in weekdays). Fields 1 to 9 are read only for RECURRING, and empty
        /// time fields default to the current time.
        /// </summary>
        public List<string> GetCronString(String NPOSSchedule)
        {
            string type = string.Empty, fireType = string.Empty, dayType = string.Empty, recurringType = string.Empty, intervalUnit = string.Empty;
            string dailyCron = string.Empty;
            List<String> cronStrings = new List<string>();
            string cron = string.Empty;

            int recurringInterval = 0, dailyInterval = 0;
            DateTime dailyStartTime = DateTime.Now, recurringStartTime = DateTime.Now, recurringEndTime = DateTime.Now;

            string[] ss = NPOSSchedule.Split(new char[] { '|' });

            if (ss.Length == 0)
                return null;

            type = ss[0].ToUpper();

            if (type == "RECURRING")
            {
                recurringInterval = int.Parse(ss[2]);
                fireType = ss[1];
                dayType = ss[3];
                recurringType = ss[4];

                // Only the Hour and Minute of these parsed times are used, and they are parsed
                // with the current culture.
                if (ss[5] != "")
                    dailyStartTime = DateTime.Parse(ss[5]);

                if (ss[6] != "")
                    dailyInterval = int.Parse(ss[6]);

                intervalUnit = ss[7];

                if (ss[8] != "")
                    recurringStartTime = DateTime.Parse(ss[8]);

                if (ss[9] != "")
                    recurringEndTime = DateTime.Parse(ss[9]);
            }

            // STARTUP gives one cron that includes the year, fixed one minute from now. For
            // example, 14:58 gives "0 59 14 D M ? Y" filled in with today's date, and AddMinutes
            // carries the value over to the next day, month or year when needed.
            if (type == "STARTUP")
            {
                DateTime dateTime = DateTime.Now.AddMinutes(1);
                cron = "0 " + (dateTime.Minute).ToString() + " " + (dateTime.Hour).ToString() + " " + dateTime.Day.ToString() + " " + dateTime.Month.ToString() + " ? " + dateTime.Year.ToString();
                cronStrings.Add(cron);
                return cronStrings;
            }

            //Week days
            string weekdays = "* * ?";

            if (fireType == "DAILY")
            {
                if (recurringInterval == 1)
                    weekdays = "* * ?";

                // For example, interval 3 gives "1/3 * ?", every third day of the month counting
                // from day 1.
                if (recurringInterval > 1)
                    weekdays = "1/" + recurringInterval.ToString() + " * ?";
            }

            if (fireType == "WEEKLY")
            {
                if (recurringInterval == 1)
                    weekdays = "? * " + dayType;

                // Each listed day gets a "#" suffix; for example, days MON,FRI with interval 2
                // give "? * MON#2,FRI#2".
                if (recurringInterval > 1)
                {
                    weekdays = "";
                    string[] ss1 = dayType.Split(new char[] { ',' });
                    for (int i = 0; i < ss1.Length; i++)
                    {
                        weekdays += ss1[i] + "#" + recurringInterval.ToString() + ",";
                    }

                    weekdays = weekdays.TrimEnd(new char[] { ',' });
                    weekdays = "? * " + weekdays;
                }
            }

            if (recurringType == "DAILYONCE")
            {
                // For example, a start of 07:30 gives "0 30 7 * * ?" for a daily schedule.
                cron = "0 " + (dailyStartTime.Minute).ToString() + " " + (dailyStartTime.Hour).ToString() + " " + weekdays;
                cronStrings.Add(cron);
                return cronStrings;
            }

            if (recurringType == "DAILYRECURRING" && intervalUnit == "MINUTE")
            {
                if (recurringStartTime.Minute > 0 && recurringEndTime.Minute > 0)
                {
                    // Window 09:15–17:45 every 10 gives "0 15-59/10 9", "0 0/10 10-16" and
                    // "0 0-45/10 17", each followed by the weekday fields.
                    AddMinuteWindowCrons(cronStrings, recurringStartTime, recurringEndTime, dailyInterval, weekdays);
                }
                else if (recurringStartTime.Minute > 0 && recurringEndTime.Minute == 0)
                {
                    // For a window of 09:15 to 12:00 every 20, this gives "0 15-59/20 9" and "0
                    // 0/20 10-11"; with end minute 0 no final-hour entry is added.
                    AddMinuteWindowCrons(cronStrings, recurringStartTime, recurringEndTime, dailyInterval, weekdays);
                }
                else if (recurringStartTime.Minute == 0 && recurringEndTime.Minute > 0)
                {
                    // For a window of 09:00 to 10:30 every 15, this gives "0 0-59/15 9" and "0
                    // 0-30/15 10"; no middle entry is added because the hours differ by only one.
                    AddMinuteWindowCrons(cronStrings, recurringStartTime, recurringEndTime, dailyInterval, weekdays);
                }
                else if (recurringStartTime.Minute == 0 && recurringEndTime.Minute == 0)
                {
                    // Whole-hour window: the end hour is excluded, so 09:00 to 17:00 every 15
                    // gives "0 0/15 9-16", with the last firing at 16:45.
                    cron = "0 0" + "/" + dailyInterval.ToString() + " " + (recurringStartTime.Hour).ToString() + "-" + (recurringEndTime.Hour - 1).ToString() + " " + weekdays;
                    cronStrings.Add(cron);
                }
            }
            if (recurringType == "DAILYRECURRING" && intervalUnit == "HOUR")
            {
                if (recurringStartTime.Minute > 0)
                {
                    // When the end minute comes before the start minute, the end hour is dropped.
                    // For example, 09:30 to 17:15 every 2 hours gives "0 30 9-16/2", which fires
                    // at 09:30, 11:30, 13:30 and 15:30.
                    if (recurringEndTime.Minute < recurringStartTime.Minute)
                    {
                        cron = "0 " + (recurringStartTime.Minute).ToString() + " " + (recurringStartTime.Hour).ToString() + "-" + (recurringEndTime.Hour - 1).ToString() + "/" +
                               dailyInterval.ToString() + " " + weekdays;
                        cronStrings.Add(cron);
                    }
                    else
                    {
                        // Otherwise the end hour is kept: 09:15 to 17:45 every 2 gives "0 15
                        // 9-17/2", with the last firing at 17:15.
                        cron = "0 " + (recurringStartTime.Minute).ToString() + " " + (recurringStartTime.Hour).ToString() + "-" + (recurringEndTime.Hour).ToString() + "/" +
                               dailyInterval.ToString() + " " + weekdays;
                        cronStrings.Add(cron);
                    }
                }
                if (recurringStartTime.Minute == 0)
                {
                    // For example, 08:00 to 18:00 every 3 gives "0 0 8-18/3", which fires at
                    // 08:00, 11:00, 14:00 and 17:00.
                    cron = "0 0 " + (recurringStartTime.Hour).ToString() + "-" + (recurringEndTime.Hour).ToString() + "/" +
                           dailyInterval.ToString() + " " + weekdays;
                    cronStrings.Add(cron);
                }
            }
            return cronStrings;

        }

        /// <summary>
        /// Splits a minute-interval window across hours into up to three crons: the partial first
        /// hour, the full hours in between (only when the gap is more than one hour), and the
        /// partial last hour (only when its minute is above zero). Each step restarts at the top of
        /// its hour.
        /// </summary>
        private static void AddMinuteWindowCrons(List<string> cronStrings, DateTime startTime, DateTime endTime, int interval, string weekdays)
        {
            // A window inside a single hour needs only one expression, such as "0 10-50/5 14".
            if (startTime.Hour == endTime.Hour)
            {
                cronStrings.Add("0 " + startTime.Minute.ToString() + "-" + endTime.Minute.ToString() + "/" + interval.ToString() + " " + startTime.Hour.ToString() + " " + weekdays);
                return;
            }
            cronStrings.Add("0 " + startTime.Minute.ToString() + "-59/" + interval.ToString() + " " + startTime.Hour.ToString() + " " + weekdays);
            if (endTime.Hour - startTime.Hour > 1)
                cronStrings.Add("0 0/" + interval.ToString() + " " + (startTime.Hour + 1).ToString() + "-" + (endTime.Hour - 1).ToString() + " " + weekdays);
            if (endTime.Minute > 0)
                cronStrings.Add("0 0-" + endTime.Minute.ToString() + "/" + interval.ToString() + " " + endTime.Hour.ToString() + " " + weekdays);
        }

        private void WriteEventLog(string message)
        {
            WriteEventLog(message, EventLogEntryType.Information);
        }

        /// <summary>
        /// Writes to the log file and uses the Windows event log only when file logging throws;
        /// that fallback entry also carries the logging exception.
        /// </summary>
        private void WriteEventLog(string message, EventLogEntryType entryType)
        {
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

        /// <summary>
        /// Logs an exception the same way, and writes both the original error and the logging
        /// failure to the event log if file logging fails.
        /// </summary>
        private void WriteEventLogError(Exception ex)
        {
            lock (_lockObject)
            {
                try
                {
                    Logger.LogToFile("Scheduler Error...");
                    Logger.LogError(ex);
                }
                catch (Exception ex1)
                {
                    _eventLogger.WriteEntry("Scheduler Error:\n\n" + ex.Message + "\n\n" +
                    ex.StackTrace, EventLogEntryType.Error);
                    _eventLogger.WriteEntry("Scheduler Write Log Error:\n\n" + ex1.Message + "\n\n" +
                    ex1.StackTrace, EventLogEntryType.Error);
                }
            }
        }
        #endregion
        IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the name the service runs under, which is read by the service base class.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "TORDARIXSchedulerService";
        }
    }
}
