// Stand-in for Quartz.NET 1.x: jobs, job details and the context a job runs in.
using System;
using Quartz.Util;

namespace Quartz
{
    /// <summary>A unit of work the scheduler runs; a new instance is made for each firing.</summary>
    public interface IJob
    {
        void Execute(JobExecutionContext context);
    }

    /// <summary>
    /// A job whose runs never overlap and whose JobDataMap changes are kept between runs.
    /// </summary>
    public interface IStatefulJob : IJob
    {
    }

    /// <summary>The name, group, type and data of a job.</summary>
    [Serializable]
    public class JobDetail : ICloneable
    {
        private string name;
        private string group;
        private Type jobType;
        private JobDataMap jobDataMap = new JobDataMap();

        public JobDetail(string name, string group, Type jobType)
        {
            Name = name;
            Group = group;
            JobType = jobType;
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (value == null || value.Trim().Length == 0)
                    throw new ArgumentException("Job name cannot be empty.");
                name = value;
            }
        }

        /// <summary>The group; null means the default group.</summary>
        public string Group
        {
            get { return group; }
            set
            {
                if (value != null && value.Trim().Length == 0)
                    throw new ArgumentException("Group name cannot be empty.");
                group = value ?? SchedulerConstants.DefaultGroup;
            }
        }

        /// <summary>"group.name".</summary>
        public string FullName
        {
            get { return group + "." + name; }
        }

        public Type JobType
        {
            get { return jobType; }
            set
            {
                if (value == null)
                    throw new ArgumentException("Job class cannot be null.");
                if (!typeof(IJob).IsAssignableFrom(value))
                    throw new ArgumentException("Job class must implement the Job interface.");
                jobType = value;
            }
        }

        public JobDataMap JobDataMap
        {
            get { return jobDataMap; }
            set { jobDataMap = value ?? new JobDataMap(); }
        }

        /// <summary>True for a job type that implements IStatefulJob.</summary>
        public bool Stateful
        {
            get { return typeof(IStatefulJob).IsAssignableFrom(jobType); }
        }

        /// <summary>A copy with its own JobDataMap.</summary>
        public object Clone()
        {
            JobDetail copy = (JobDetail)MemberwiseClone();
            copy.jobDataMap = (JobDataMap)jobDataMap.Clone();
            return copy;
        }

        public override string ToString()
        {
            return "JobDetail '" + FullName + "':  jobClass: '" + jobType.FullName + "'";
        }
    }

    /// <summary>The data given to a job: string keys, any values.</summary>
    [Serializable]
    public class JobDataMap : StringKeyDirtyFlagMap
    {
        public JobDataMap()
        {
        }
    }

    /// <summary>What a running job sees: its detail, the trigger that fired it and the times.</summary>
    public class JobExecutionContext
    {
        private readonly IScheduler scheduler;
        private readonly JobDetail jobDetail;
        private readonly Trigger trigger;
        private readonly DateTime fireTimeUtc;
        private readonly DateTime? scheduledFireTimeUtc;

        internal JobExecutionContext(IScheduler scheduler, JobDetail jobDetail, Trigger trigger, DateTime fireTimeUtc, DateTime? scheduledFireTimeUtc)
        {
            this.scheduler = scheduler;
            this.jobDetail = jobDetail;
            this.trigger = trigger;
            this.fireTimeUtc = fireTimeUtc;
            this.scheduledFireTimeUtc = scheduledFireTimeUtc;
        }

        public IScheduler Scheduler
        {
            get { return scheduler; }
        }

        public JobDetail JobDetail
        {
            get { return jobDetail; }
        }

        public Trigger Trigger
        {
            get { return trigger; }
        }

        /// <summary>When the job actually fired (UTC).</summary>
        public DateTime FireTimeUtc
        {
            get { return fireTimeUtc; }
        }

        /// <summary>When the trigger was due (UTC).</summary>
        public DateTime? ScheduledFireTimeUtc
        {
            get { return scheduledFireTimeUtc; }
        }
    }

    /// <summary>Names shared by the scheduler's objects.</summary>
    public static class SchedulerConstants
    {
        public const string DefaultGroup = "DEFAULT";
    }
}
