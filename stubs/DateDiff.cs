// Stand-in for Itenso.TimePeriod.DateDiff of TimePeriodLibrary.NET, which is not served here.
// Only the members that КалькуляторСтажа calls; the calendar arithmetic is NodaTime's.
using System;
using NodaTime;

namespace Itenso.TimePeriod
{
    /// <summary>
    /// The difference from date1 to date2, with its sign: negative when date2 is the earlier.
    /// </summary>
    public class DateDiff
    {
        private readonly TimeSpan difference;
        private readonly Period period;

        public DateDiff(DateTime date1, DateTime date2)
        {
            difference = date2 - date1;
            period = Period.Between(LocalDateTime.FromDateTime(date1), LocalDateTime.FromDateTime(date2), PeriodUnits.YearMonthDay);
        }

        /// <summary>Whole days between the two dates.</summary>
        public int Days { get { return difference.Days; } }

        /// <summary>Calendar years, then months, then days between the two dates.</summary>
        public int ElapsedYears { get { return (int)period.Years; } }
        public int ElapsedMonths { get { return (int)period.Months; } }
        public int ElapsedDays { get { return (int)period.Days; } }
    }
}
