// Stand-in for Quartz.NET 1.x: the scheduler interfaces and the scheduler exception.
using System;

namespace Quartz
{
    /// <summary>Gives out schedulers.</summary>
    public interface ISchedulerFactory
    {
        IScheduler GetScheduler();
    }

    /// <summary>Holds jobs and triggers and runs each job when its trigger fires.</summary>
    public interface IScheduler
    {
        string SchedulerName { get; }

        bool IsStarted { get; }

        bool IsShutdown { get; }

        /// <summary>Starts firing triggers.</summary>
        void Start();

        /// <summary>Stops firing triggers; with waitForJobsToComplete, waits for running jobs.</summary>
        void Shutdown(bool waitForJobsToComplete);

        /// <summary>Adds the job and its trigger; returns the first fire time (UTC).</summary>
        DateTime ScheduleJob(JobDetail jobDetail, Trigger trigger);

        /// <summary>Adds a trigger for the stored job it names; returns its first fire time (UTC).</summary>
        DateTime ScheduleJob(Trigger trigger);
    }

    /// <summary>A scheduling error.</summary>
    [Serializable]
    public class SchedulerException : Exception
    {
        public SchedulerException(string message)
            : base(message)
        {
        }

        public SchedulerException(string message, Exception cause)
            : base(message, cause)
        {
        }
    }
}
