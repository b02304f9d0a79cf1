// Stand-in for Quartz.NET 1.x: the cron expression of CronTrigger.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quartz
{
    /// <summary>
    /// A Quartz cron expression: seconds, minutes, hours, day-of-month, month, day-of-week and an
    /// optional year, separated by spaces. A field holds "*", a value, a range "a-b" (wrapping
    /// round when a &gt; b), a step "a/n", "*/n" or "a-b/n", or a list of these separated by
    /// commas. Months may be JAN-DEC and days SUN-SAT (1 = Sunday). One of day-of-month and
    /// day-of-week is "?". A day-of-week item "d#n" is the n-th such weekday of the month.
    /// </summary>
    public class CronExpression
    {
        private const int Second = 0, Minute = 1, Hour = 2, DayOfMonth = 3, Month = 4, DayOfWeek = 5, Year = 6;
        private const int MaxYear = 2099;

        private static readonly int[] minValues = { 0, 0, 0, 1, 1, 1, 1970 };
        private static readonly int[] maxValues = { 59, 59, 23, 31, 12, 7, MaxYear };
        private static readonly string[] monthNames = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };
        private static readonly string[] dayNames = { "SUN", "MON", "TUE", "WED", "THU", "FRI", "SAT" };

        private readonly string cronExpressionString;
        private readonly bool[][] allowed = new bool[7][];
        private readonly bool dayOfMonthUnspecified;
        private readonly bool dayOfWeekUnspecified;
        /// <summary>Day-of-week items "d#n": weekday d (1 = Sunday) in week n of the month.</summary>
        private readonly List<KeyValuePair<int, int>> nthWeekdays = new List<KeyValuePair<int, int>>();
        private TimeZoneInfo timeZone = TimeZoneInfo.Local;

        public CronExpression(string cronExpression)
        {
            if (cronExpression == null)
                throw new ArgumentException("cronExpression cannot be null");
            cronExpressionString = cronExpression.ToUpperInvariant();

            string[] fields = cronExpressionString.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 6 || fields.Length > 7)
                throw new FormatException("Unexpected end of expression: a cron expression has 6 or 7 fields.");

            for (int field = Second; field <= Year; field++)
            {
                allowed[field] = new bool[maxValues[field] + 1];
                string text = field < fields.Length ? fields[field] : "*";
                if (text == "?")
                {
                    if (field != DayOfMonth && field != DayOfWeek)
                        throw new FormatException("'?' can only be specified for Day-of-Month or Day-of-Week.");
                    if (field == DayOfMonth) dayOfMonthUnspecified = true;
                    else dayOfWeekUnspecified = true;
                    continue;
                }
                foreach (string item in text.Split(','))
                    ParseItem(field, item);
            }

            if (dayOfMonthUnspecified == dayOfWeekUnspecified)
                throw new FormatException("Support for specifying both a day-of-week AND a day-of-month parameter is not implemented; one of them must be '?'.");
        }

        public string CronExpressionString
        {
            get { return cronExpressionString; }
        }

        /// <summary>The time zone the expression's times are read in (the local zone by default).</summary>
        public TimeZoneInfo TimeZone
        {
            get { return timeZone; }
            set { timeZone = value ?? TimeZoneInfo.Local; }
        }

        private void ParseItem(int field, string item)
        {
            if (item.Length == 0)
                throw new FormatException("Empty item in cron field.");

            int hash = item.IndexOf('#');
            if (hash >= 0)
            {
                if (field != DayOfWeek)
                    throw new FormatException("'#' can only be used in the Day-of-Week field.");
                int weekday = ParseValue(field, item.Substring(0, hash));
                int nth = ParseNumber(item.Substring(hash + 1));
                if (nth < 1 || nth > 5)
                    throw new FormatException("A numeric value between 1 and 5 must follow the '#' option.");
                nthWeekdays.Add(new KeyValuePair<int, int>(weekday, nth));
                return;
            }

            string range = item;
            int step = 1;
            bool stepped = false;
            int slash = item.IndexOf('/');
            if (slash >= 0)
            {
                range = item.Substring(0, slash);
                step = ParseNumber(item.Substring(slash + 1));
                stepped = true;
                if (step <= 0 || step > maxValues[field])
                    throw new FormatException("Increment is out of range: " + item);
            }

            int start, end;
            if (range == "*")
            {
                start = minValues[field];
                end = maxValues[field];
            }
            else
            {
                int dash = range.IndexOf('-', 1);
                if (dash > 0)
                {
                    start = ParseValue(field, range.Substring(0, dash));
                    end = ParseValue(field, range.Substring(dash + 1));
                }
                else
                {
                    start = ParseValue(field, range);
                    end = stepped ? maxValues[field] : start;
                }
            }

            // A range whose end is below its start wraps round past the field's maximum.
            int span = maxValues[field] - minValues[field] + 1;
            int count = end >= start ? end - start : end + span - start;
            for (int offset = 0; offset <= count; offset += step)
            {
                int value = start + offset;
                if (value > maxValues[field])
                    value -= span;
                allowed[field][value] = true;
            }
        }

        private static int ParseValue(int field, string text)
        {
            int value;
            if (field == Month && TryParseName(text, monthNames, out value))
                return value + 1;
            if (field == DayOfWeek && TryParseName(text, dayNames, out value))
                return value + 1;
            value = ParseNumber(text);
            if (value < minValues[field] || value > maxValues[field])
                throw new FormatException("Value " + text + " is out of range for its cron field.");
            return value;
        }

        private static bool TryParseName(string text, string[] names, out int index)
        {
            index = Array.IndexOf(names, text);
            return index >= 0;
        }

        private static int ParseNumber(string text)
        {
            int value;
            // Only plain digits get through here, so the day-field characters L and W fail in this
            // stub with a FormatException about illegal characters. Quartz accepts them, and reads
            // "L" in day-of-month as the last day of the month.
            if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value))
                throw new FormatException("Illegal characters in cron expression: " + text);
            return value;
        }

        /// <summary>The first time strictly after the given UTC time that the expression matches (UTC), or null.</summary>
        public DateTime? GetTimeAfter(DateTime afterTimeUtc)
        {
            if (afterTimeUtc.Kind == DateTimeKind.Local)
                afterTimeUtc = afterTimeUtc.ToUniversalTime();
            DateTime local = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(afterTimeUtc, DateTimeKind.Utc), timeZone);
            // Whole seconds only; the search starts one second later.
            DateTime t = new DateTime(local.Ticks - local.Ticks % TimeSpan.TicksPerSecond).AddSeconds(1);

            while (t.Year <= MaxYear)
            {
                if (!allowed[Year][t.Year])
                {
                    t = new DateTime(t.Year + 1, 1, 1);
                    continue;
                }
                if (!allowed[Month][t.Month])
                {
                    t = new DateTime(t.Year, t.Month, 1).AddMonths(1);
                    continue;
                }
                if (!DayMatches(t))
                {
                    t = t.Date.AddDays(1);
                    continue;
                }
                if (!allowed[Hour][t.Hour])
                {
                    t = t.Date.AddHours(t.Hour + 1);
                    continue;
                }
                if (!allowed[Minute][t.Minute])
                {
                    t = t.Date.AddHours(t.Hour).AddMinutes(t.Minute + 1);
                    continue;
                }
                if (!allowed[Second][t.Second])
                {
                    t = t.AddSeconds(1);
                    continue;
                }
                if (timeZone.IsInvalidTime(t))
                {
                    // A local time skipped by a daylight-saving change.
                    t = t.AddSeconds(1);
                    continue;
                }
                return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(t, DateTimeKind.Unspecified), timeZone);
            }
            return null;
        }

        private bool DayMatches(DateTime t)
        {
            if (dayOfWeekUnspecified)
                return allowed[DayOfMonth][t.Day];

            int weekday = (int)t.DayOfWeek + 1;
            if (allowed[DayOfWeek][weekday])
                return true;
            int week = (t.Day - 1) / 7 + 1;
            foreach (KeyValuePair<int, int> nth in nthWeekdays)
            {
                if (nth.Key == weekday && nth.Value == week)
                    return true;
            }
            return false;
        }

        public override string ToString()
        {
            return cronExpressionString;
        }
    }
}
