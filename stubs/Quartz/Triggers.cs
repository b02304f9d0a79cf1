// Stand-in for Quartz.NET 1.x: triggers (simple and cron) and their misfire instructions.
using System;

namespace Quartz
{
    /// <summary>What a trigger does when the scheduler missed its fire time.</summary>
    public struct MisfireInstruction
    {
        /// <summary>Let the trigger type choose.</summary>
        public const int SmartPolicy = 0;

        /// <summary>Instructions of a SimpleTrigger.</summary>
        public struct SimpleTrigger
        {
            public const int FireNow = 1;
            public const int RescheduleNowWithExistingRepeatCount = 2;
            public const int RescheduleNowWithRemainingRepeatCount = 3;
            public const int RescheduleNextWithRemainingCount = 4;
            public const int RescheduleNextWithExistingCount = 5;
        }

        /// <summary>Instructions of a CronTrigger.</summary>
        public struct CronTrigger
        {
            public const int FireOnceNow = 1;
            public const int DoNothing = 2;
        }
    }

    /// <summary>
    /// Says when a job fires. Times are UTC. The scheduler asks for the first fire time when the
    /// trigger is scheduled, then moves it on after each firing or missed firing.
    /// </summary>
    [Serializable]
    public abstract class Trigger
    {
        private string name;
        private string group = SchedulerConstants.DefaultGroup;
        private string jobName;
        private string jobGroup = SchedulerConstants.DefaultGroup;
        private DateTime startTimeUtc;
        private DateTime? endTimeUtc;

        protected Trigger(string name, string group)
        {
            Name = name;
            Group = group;
            startTimeUtc = DateTime.UtcNow;
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (value == null || value.Trim().Length == 0)
                    throw new ArgumentException("Trigger name cannot be null or empty.");
                name = value;
            }
        }

        public string Group
        {
            get { return group; }
            set
            {
                if (value != null && value.Trim().Length == 0)
                    throw new ArgumentException("Group name cannot be an empty string.");
                group = value ?? SchedulerConstants.DefaultGroup;
            }
        }

        /// <summary>
        /// Any value is kept here, null or blank included, while Quartz.NET rejects a null or blank
        /// job name with an ArgumentException.
        /// </summary>
        public string JobName
        {
            get { return jobName; }
            set { jobName = value; }
        }

        /// <summary>
        /// A blank job group is kept here, while Quartz.NET throws for it; null still becomes the
        /// default group, as in Quartz.NET.
        /// </summary>
        public string JobGroup
        {
            get { return jobGroup; }
            set { jobGroup = value ?? SchedulerConstants.DefaultGroup; }
        }

        public string FullName
        {
            get { return group + "." + name; }
        }

        public string FullJobName
        {
            get { return jobGroup + "." + jobName; }
        }

        /// <summary>The trigger fires at this time or later.</summary>
        public virtual DateTime StartTimeUtc
        {
            get { return startTimeUtc; }
            set
            {
                DateTime utc = ToUtc(value);
                if (endTimeUtc.HasValue && endTimeUtc.Value < utc)
                    throw new ArgumentException("End time cannot be before start time");
                startTimeUtc = utc;
            }
        }

        /// <summary>The trigger does not fire after this time; null for no end.</summary>
        public virtual DateTime? EndTimeUtc
        {
            get { return endTimeUtc; }
            set
            {
                DateTime? utc = value.HasValue ? ToUtc(value.Value) : (DateTime?)null;
                if (utc.HasValue && utc.Value < startTimeUtc)
                    throw new ArgumentException("End time cannot be before start time");
                endTimeUtc = utc;
            }
        }

        /// <summary>One of the MisfireInstruction constants of this trigger type.</summary>
        public int MisfireInstruction { get; set; }

        public abstract DateTime? GetNextFireTimeUtc();

        public abstract DateTime? GetPreviousFireTimeUtc();

        /// <summary>The first fire time strictly after the given time (UTC; null means now), or null.</summary>
        public abstract DateTime? GetFireTimeAfter(DateTime? afterTimeUtc);

        /// <summary>Sets the first fire time when the trigger is scheduled and returns it.</summary>
        public abstract DateTime? ComputeFirstFireTimeUtc();

        /// <summary>Moves on after a firing.</summary>
        public abstract void Triggered();

        /// <summary>Moves on after a missed fire time, as MisfireInstruction says.</summary>
        public abstract void UpdateAfterMisfire();

        protected static DateTime ToUtc(DateTime time)
        {
            if (time.Kind == DateTimeKind.Local)
                return time.ToUniversalTime();
            return DateTime.SpecifyKind(time, DateTimeKind.Utc);
        }

        public override string ToString()
        {
            return "Trigger '" + FullName + "':  triggerClass: '" + GetType().FullName + "', job: '" + FullJobName + "'";
        }
    }

    /// <summary>Fires at a start time, then repeats at a fixed interval a number of times (-1: forever).</summary>
    [Serializable]
    public class SimpleTrigger : Trigger
    {
        public const int RepeatIndefinitely = -1;

        private int repeatCount;
        private TimeSpan repeatInterval;
        private int timesTriggered;
        private DateTime? nextFireTimeUtc;
        private DateTime? previousFireTimeUtc;

        public SimpleTrigger(string name, string group, DateTime startTimeUtc, DateTime? endTimeUtc, int repeatCount, TimeSpan repeatInterval)
            : base(name, group)
        {
            StartTimeUtc = startTimeUtc;
            EndTimeUtc = endTimeUtc;
            RepeatCount = repeatCount;
            RepeatInterval = repeatInterval;
        }

        public int RepeatCount
        {
            get { return repeatCount; }
            set
            {
                if (value < 0 && value != RepeatIndefinitely)
                    throw new ArgumentException("Repeat count must be >= 0, use the constant RepeatIndefinitely for infinite.");
                repeatCount = value;
            }
        }

        public TimeSpan RepeatInterval
        {
            get { return repeatInterval; }
            set
            {
                if (value < TimeSpan.Zero)
                    throw new ArgumentException("Repeat interval must be >= 0");
                repeatInterval = value;
            }
        }

        public int TimesTriggered
        {
            get { return timesTriggered; }
        }

        public override DateTime? GetNextFireTimeUtc()
        {
            return nextFireTimeUtc;
        }

        public override DateTime? GetPreviousFireTimeUtc()
        {
            return previousFireTimeUtc;
        }

        public override DateTime? GetFireTimeAfter(DateTime? afterTimeUtc)
        {
            if (timesTriggered > repeatCount && repeatCount != RepeatIndefinitely)
                return null;

            DateTime after = afterTimeUtc.HasValue ? ToUtc(afterTimeUtc.Value) : DateTime.UtcNow;
            if (repeatCount == 0 && after >= StartTimeUtc)
                return null;
            if (after < StartTimeUtc)
                return StartTimeUtc;
            if (EndTimeUtc.HasValue && after >= EndTimeUtc.Value)
                return null;
            if (repeatInterval <= TimeSpan.Zero)
                return null;

            long timesExecuted = (after - StartTimeUtc).Ticks / repeatInterval.Ticks + 1;
            if (timesExecuted > repeatCount && repeatCount != RepeatIndefinitely)
                return null;

            DateTime time = StartTimeUtc.AddTicks(repeatInterval.Ticks * timesExecuted);
            if (EndTimeUtc.HasValue && EndTimeUtc.Value <= time)
                return null;
            return time;
        }

        /// <summary>
        /// No calendar is taken, so no time is skipped. Quartz.NET's ComputeFirstFireTimeUtc takes
        /// an ICalendar and moves past the times it excludes.
        /// </summary>
        public override DateTime? ComputeFirstFireTimeUtc()
        {
            nextFireTimeUtc = StartTimeUtc;
            return nextFireTimeUtc;
        }

        public override void Triggered()
        {
            timesTriggered++;
            previousFireTimeUtc = nextFireTimeUtc;
            nextFireTimeUtc = GetFireTimeAfter(nextFireTimeUtc);
        }

        public override void UpdateAfterMisfire()
        {
            int instruction = MisfireInstruction;
            if (instruction == Quartz.MisfireInstruction.SmartPolicy)
            {
                if (repeatCount == 0)
                    instruction = Quartz.MisfireInstruction.SimpleTrigger.FireNow;
                else if (repeatCount == RepeatIndefinitely)
                    instruction = Quartz.MisfireInstruction.SimpleTrigger.RescheduleNextWithRemainingCount;
                else
                    instruction = Quartz.MisfireInstruction.SimpleTrigger.RescheduleNowWithExistingRepeatCount;
            }

            DateTime now = DateTime.UtcNow;
            // Unlike Quartz.NET, this only sets the next fire time. Both reschedule-next
            // instructions act alike, and TimesTriggered is not raised by the missed firings. The
            // reschedule-now cases keep StartTimeUtc, RepeatCount and TimesTriggered, where
            // Quartz.NET moves the start to now and recounts the repeats, so later fire times here
            // are still counted from the old start.
            switch (instruction)
            {
                case Quartz.MisfireInstruction.SimpleTrigger.RescheduleNextWithExistingCount:
                case Quartz.MisfireInstruction.SimpleTrigger.RescheduleNextWithRemainingCount:
                    nextFireTimeUtc = GetFireTimeAfter(now);
                    break;
                default:
                    // Fire now; the series goes on from this time.
                    nextFireTimeUtc = EndTimeUtc.HasValue && EndTimeUtc.Value < now ? (DateTime?)null : now;
                    break;
            }
        }
    }

    /// <summary>Fires at the times a cron expression names, in the trigger's time zone.</summary>
    [Serializable]
    public class CronTrigger : Trigger
    {
        private CronExpression cronExpression;
        private DateTime? nextFireTimeUtc;
        private DateTime? previousFireTimeUtc;

        public CronTrigger(string name, string group, string jobName, string jobGroup, string cronExpression)
            : base(name, group)
        {
            JobName = jobName;
            JobGroup = jobGroup;
            CronExpressionString = cronExpression;
        }

        public string CronExpressionString
        {
            get { return cronExpression == null ? null : cronExpression.CronExpressionString; }
            set
            {
                TimeZoneInfo zone = TimeZone;
                cronExpression = new CronExpression(value);
                cronExpression.TimeZone = zone;
            }
        }

        /// <summary>The time zone the cron expression is read in (the local zone by default).</summary>
        public TimeZoneInfo TimeZone
        {
            get { return cronExpression == null ? TimeZoneInfo.Local : cronExpression.TimeZone; }
            set { cronExpression.TimeZone = value; }
        }

        public override DateTime? GetNextFireTimeUtc()
        {
            return nextFireTimeUtc;
        }

        public override DateTime? GetPreviousFireTimeUtc()
        {
            return previousFireTimeUtc;
        }

        /// <summary>Sets the next fire time (UTC).</summary>
        public void SetNextFireTime(DateTime? fireTimeUtc)
        {
            nextFireTimeUtc = fireTimeUtc.HasValue ? ToUtc(fireTimeUtc.Value) : (DateTime?)null;
        }

        public override DateTime? GetFireTimeAfter(DateTime? afterTimeUtc)
        {
            DateTime after = afterTimeUtc.HasValue ? ToUtc(afterTimeUtc.Value) : DateTime.UtcNow;
            if (StartTimeUtc > after)
                after = StartTimeUtc.AddSeconds(-1);
            if (EndTimeUtc.HasValue && after >= EndTimeUtc.Value)
                return null;

            DateTime? time = cronExpression.GetTimeAfter(after);
            if (time.HasValue && EndTimeUtc.HasValue && time.Value > EndTimeUtc.Value)
                return null;
            return time;
        }

        public override DateTime? ComputeFirstFireTimeUtc()
        {
            nextFireTimeUtc = GetFireTimeAfter(StartTimeUtc.AddSeconds(-1));
            return nextFireTimeUtc;
        }

        public override void Triggered()
        {
            previousFireTimeUtc = nextFireTimeUtc;
            if (nextFireTimeUtc.HasValue)
                nextFireTimeUtc = GetFireTimeAfter(nextFireTimeUtc);
        }

        public override void UpdateAfterMisfire()
        {
            if (MisfireInstruction == Quartz.MisfireInstruction.CronTrigger.DoNothing)
                nextFireTimeUtc = GetFireTimeAfter(DateTime.UtcNow);
            else
                nextFireTimeUtc = DateTime.UtcNow;
        }
    }
}
