// Stand-in for Quartz.NET 1.x: the standard scheduler factory and its in-memory scheduler.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Quartz.Impl
{
    /// <summary>Gives out the process's default scheduler ("DefaultQuartzScheduler").</summary>
    public class StdSchedulerFactory : ISchedulerFactory
    {
        public const string DefaultSchedulerName = "DefaultQuartzScheduler";

        private static readonly object sync = new object();
        private static StdScheduler defaultScheduler;

        /// <summary>The default scheduler; a new one once the previous one was shut down.</summary>
        public IScheduler GetScheduler()
        {
            lock (sync)
            {
                // Configuration is ignored in this stub: it always builds one scheduler under the
                // fixed name, unlike Quartz.NET, whose factory reads its quartz settings
                // (scheduler name, thread pool, job store) when it creates a scheduler.
                if (defaultScheduler == null || defaultScheduler.IsShutdown)
                    defaultScheduler = new StdScheduler(DefaultSchedulerName);
                return defaultScheduler;
            }
        }
    }

    /// <summary>
    /// An in-memory scheduler. One background thread waits for the earliest fire time and starts
    /// each due job on a pool thread. A fire time missed by more than a minute is a misfire and
    /// the trigger's misfire instruction decides what happens. Runs of one stateful job never
    /// overlap.
    /// </summary>
    internal sealed class StdScheduler : IScheduler
    {
        /// <summary>
        /// The misfire threshold is fixed at one minute in this stub, unlike Quartz.NET, where the
        /// job store takes it from its misfireThreshold setting.
        /// </summary>
        private static readonly TimeSpan MisfireThreshold = TimeSpan.FromSeconds(60);

        private readonly string name;
        private readonly object sync = new object();
        private readonly Dictionary<string, JobDetail> jobs = new Dictionary<string, JobDetail>();
        private readonly Dictionary<string, Trigger> triggers = new Dictionary<string, Trigger>();
        private readonly HashSet<string> runningStatefulJobs = new HashSet<string>();
        private int runningJobs;
        private bool started;
        private bool shutdown;
        private Thread schedulerThread;

        public StdScheduler(string name)
        {
            this.name = name;
        }

        public string SchedulerName
        {
            get { return name; }
        }

        public bool IsStarted
        {
            get { lock (sync) return started; }
        }

        public bool IsShutdown
        {
            get { lock (sync) return shutdown; }
        }

        public void Start()
        {
            lock (sync)
            {
                if (shutdown)
                    throw new SchedulerException("The Scheduler cannot be restarted after Shutdown() has been called.");
                if (started)
                    return;
                started = true;
                schedulerThread = new Thread(Run);
                schedulerThread.IsBackground = true;
                schedulerThread.Name = name + "_SchedulerThread";
                schedulerThread.Start();
            }
        }

        public void Shutdown(bool waitForJobsToComplete)
        {
            Thread thread;
            lock (sync)
            {
                if (shutdown)
                    return;
                shutdown = true;
                thread = schedulerThread;
                Monitor.PulseAll(sync);
            }
            if (thread != null)
                thread.Join();
            if (waitForJobsToComplete)
            {
                lock (sync)
                {
                    while (runningJobs > 0)
                        Monitor.Wait(sync);
                }
            }
        }

        public DateTime ScheduleJob(JobDetail jobDetail, Trigger trigger)
        {
            if (jobDetail == null) throw new SchedulerException("JobDetail cannot be null");
            if (trigger == null) throw new SchedulerException("Trigger cannot be null");

            trigger.JobName = jobDetail.Name;
            trigger.JobGroup = jobDetail.Group;
            return Store(jobDetail, trigger);
        }

        public DateTime ScheduleJob(Trigger trigger)
        {
            if (trigger == null) throw new SchedulerException("Trigger cannot be null");
            return Store(null, trigger);
        }

        /// <summary>Stores the trigger, with its job when one is given (else the stored job it names).</summary>
        private DateTime Store(JobDetail jobDetail, Trigger trigger)
        {
            DateTime? firstFireTime = trigger.ComputeFirstFireTimeUtc();
            if (!firstFireTime.HasValue)
                throw new SchedulerException("Based on configured schedule, the given trigger will never fire.");

            lock (sync)
            {
                if (shutdown)
                    throw new SchedulerException("The Scheduler has been shutdown.");
                if (jobDetail != null && jobs.ContainsKey(jobDetail.FullName))
                    throw new SchedulerException("Unable to store Job with name: '" + jobDetail.Name + "' and group: '" + jobDetail.Group + "', because one already exists with this identification.");
                if (jobDetail == null && !jobs.ContainsKey(trigger.FullJobName))
                    throw new SchedulerException("The job (" + trigger.FullJobName + ") referenced by the trigger does not exist.");
                if (triggers.ContainsKey(trigger.FullName))
                    throw new SchedulerException("Unable to store Trigger with name: '" + trigger.Name + "' and group: '" + trigger.Group + "', because one already exists with this identification.");
                if (jobDetail != null)
                    jobs.Add(jobDetail.FullName, jobDetail);
                triggers.Add(trigger.FullName, trigger);
                Monitor.PulseAll(sync);
            }
            return firstFireTime.Value;
        }

        /// <summary>The scheduler thread: fires due triggers, then sleeps until the next one is due.</summary>
        private void Run()
        {
            lock (sync)
            {
                while (!shutdown)
                {
                    DateTime now = DateTime.UtcNow;
                    DateTime? earliest = null;
                    foreach (Trigger trigger in new List<Trigger>(triggers.Values))
                    {
                        DateTime? next;
                        try
                        {
                            next = ProcessTrigger(trigger, now);
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError("Trigger " + trigger.FullName + " failed and is removed: " + ex);
                            RemoveTrigger(trigger);
                            continue;
                        }
                        if (!next.HasValue)
                        {
                            RemoveTrigger(trigger);
                            continue;
                        }
                        if (runningStatefulJobs.Contains(trigger.FullJobName) && next.Value <= now)
                            continue;
                        if (!earliest.HasValue || next.Value < earliest.Value)
                            earliest = next;
                    }

                    TimeSpan wait = earliest.HasValue ? earliest.Value - DateTime.UtcNow : TimeSpan.FromMinutes(1);
                    if (wait > TimeSpan.FromMinutes(1))
                        wait = TimeSpan.FromMinutes(1);
                    if (wait > TimeSpan.Zero)
                        Monitor.Wait(sync, wait);
                }
            }
        }

        /// <summary>
        /// Fires the trigger when it is due (after its misfire handling when it is late) and
        /// returns its next fire time. Called under the lock.
        /// </summary>
        private DateTime? ProcessTrigger(Trigger trigger, DateTime now)
        {
            DateTime? next = trigger.GetNextFireTimeUtc();
            if (next.HasValue && next.Value <= now && !runningStatefulJobs.Contains(trigger.FullJobName))
            {
                if (now - next.Value > MisfireThreshold)
                {
                    trigger.UpdateAfterMisfire();
                    next = trigger.GetNextFireTimeUtc();
                }
                if (next.HasValue && next.Value <= now)
                {
                    Fire(trigger, next.Value, now);
                    next = trigger.GetNextFireTimeUtc();
                }
            }
            return next;
        }

        /// <summary>Starts the trigger's job on a pool thread and moves the trigger on. Called under the lock.</summary>
        private void Fire(Trigger trigger, DateTime scheduledFireTime, DateTime fireTime)
        {
            JobDetail jobDetail;
            if (!jobs.TryGetValue(trigger.FullJobName, out jobDetail))
            {
                RemoveTrigger(trigger);
                return;
            }
            trigger.Triggered();

            bool stateful = jobDetail.Stateful;
            // A stateful job works on the stored data map; others get a copy.
            JobDetail detailForRun = stateful ? jobDetail : (JobDetail)jobDetail.Clone();
            JobExecutionContext context = new JobExecutionContext(this, detailForRun, trigger, fireTime, scheduledFireTime);
            if (stateful)
                runningStatefulJobs.Add(jobDetail.FullName);
            runningJobs++;
            // Jobs run on the .NET thread pool in this stub, with no cap on how many run at once,
            // unlike Quartz.NET, which runs them on its own pool of a configured number of
            // threads, so that due jobs wait for a free thread.
            ThreadPool.QueueUserWorkItem(delegate { RunJob(context, stateful); });
        }

        private void RunJob(JobExecutionContext context, bool stateful)
        {
            try
            {
                IJob job = (IJob)Activator.CreateInstance(context.JobDetail.JobType);
                job.Execute(context);
            }
            catch (Exception ex)
            {
                Trace.TraceError("Job " + context.JobDetail.FullName + " threw an unhandled exception: " + ex);
            }
            finally
            {
                lock (sync)
                {
                    runningJobs--;
                    if (stateful)
                        runningStatefulJobs.Remove(context.JobDetail.FullName);
                    Monitor.PulseAll(sync);
                }
            }
        }

        /// <summary>Drops a trigger that will not fire again, and its job when no other trigger uses it.</summary>
        private void RemoveTrigger(Trigger trigger)
        {
            triggers.Remove(trigger.FullName);
            foreach (Trigger other in triggers.Values)
            {
                if (other.FullJobName == trigger.FullJobName)
                    return;
            }
            jobs.Remove(trigger.FullJobName);
        }
    }
}
