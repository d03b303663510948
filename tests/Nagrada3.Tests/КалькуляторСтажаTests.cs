/*
 * Checks the length-of-service calculator. Periods are added either by the calendar or by average
 * year and month lengths. Each period keeps its own years, months and days plus a negative day
 * count, and the totals come in several text formats built from the same list.
 */
using System;
using КалькуляторСтажа;
using Xunit;

namespace Nagrada3.Tests
{
    public class КалькуляторСтажаTests
    {
        private static DateTimeElement Period(int y1, int m1, int d1, int y2, int m2, int d2)
        {
            // Both dates fall at midnight, and every test passes 1 as the third argument.
            return new DateTimeElement(new DateTime(y1, m1, d1), new DateTime(y2, m2, d2), 1);
        }

        [Fact]
        public void Two_periods_added_are_totalled()
        {
            DateTimeElementProcessing stazh = new DateTimeElementProcessing();
            stazh.add_itenso(Period(2001, 1, 1, 2002, 6, 30));
            stazh.add_itenso(Period(2005, 3, 15, 2005, 4, 14));
            Assert.Equal(new[] { 1, 6, 0 }, new[] { stazh.dt_elements[0].diff_years, stazh.dt_elements[0].diff_month, stazh.dt_elements[0].diff_days });
            Assert.Equal(new[] { 0, 1, 0 }, new[] { stazh.dt_elements[1].diff_years, stazh.dt_elements[1].diff_month, stazh.dt_elements[1].diff_days });
            // Day counts include both ends and are stored negative. 2001-01-01 to 2002-06-30 gives
            // 546 days, and 2005-03-15 to 2005-04-14 gives 31.
            Assert.Equal(-(546 + 31), stazh.dt_elements[0].days + stazh.dt_elements[1].days);
            // The semicolon total adds the fields: 1+0 years, 6+1 months and 0+0 days.
            Assert.Equal("1;7;0", stazh.recalc_elapsedtime3());
            Assert.Equal("1 года, 7 месяцы, 7 дни", stazh.recalc_elapsedtime2());
            // For the same two periods, the approximate and the plain worded totals are expected
            // to differ from each other and from the total above.
            Assert.Equal("1 лет, 6 мес, 30 дн", stazh.recalc_elapsedtime_approximate());
            Assert.Equal("1 года, 6 месяцы, 29 дни", stazh.recalc_elapsedtime());
        }

        [Fact]
        public void Add_noda_splits_by_calendar_and_add_by_average_year_and_month()
        {
            DateTimeElementProcessing stazh = new DateTimeElementProcessing();
            stazh.add_noda(Period(2020, 1, 1, 2020, 12, 31));
            stazh.add_noda(Period(2020, 1, 31, 2020, 3, 1));
            stazh.add(Period(2020, 1, 1, 2021, 2, 3));
            // A whole calendar year, from the first day to the last, counts as exactly 1 year. 31
            // January to 1 March counts as 1 month and 2 days.
            Assert.Equal(new[] { 1, 0, 0 }, new[] { stazh.dt_elements[0].diff_years, stazh.dt_elements[0].diff_month, stazh.dt_elements[0].diff_days });
            Assert.Equal(new[] { 0, 1, 2 }, new[] { stazh.dt_elements[1].diff_years, stazh.dt_elements[1].diff_month, stazh.dt_elements[1].diff_days });
            Assert.Equal(new[] { 1, 1, 5 }, new[] { stazh.dt_elements[2].diff_years, stazh.dt_elements[2].diff_month, stazh.dt_elements[2].diff_days });
            // GetAgeText turns a positive day count into negative parts.
            Assert.Equal("-1 лет, -1 мес, -5 дн", stazh.GetAgeText(400));
        }

        [Fact]
        public void Totals_carry_days_into_months_and_months_into_years()
        {
            DateTimeElementProcessing stazh = new DateTimeElementProcessing();
            // With no periods, both totals are empty strings rather than zeros.
            Assert.Equal(string.Empty, stazh.recalc_elapsedtime3());
            Assert.Equal(string.Empty, stazh.recalc_elapsedtime2());
            DateTimeElement a = Period(2020, 1, 1, 2020, 1, 1);
            a.diff_years = 1; a.diff_month = 11; a.diff_days = 25;
            DateTimeElement b = Period(2020, 1, 1, 2020, 1, 1);
            b.diff_years = 0; b.diff_month = 0; b.diff_days = 20;
            // AddRange skips the add methods, so the fields set by hand are used as they stand.
            stazh.dt_elements.AddRange(new[] { a, b });
            // Days carry at 30: 25+20 = 45 days gives 1 month and 15 days. Then 11+1 = 12 months
            // gives 1 year, so the total is 1+1 = 2 years.
            Assert.Equal("2;0;15", stazh.recalc_elapsedtime3());
            a.days = -400; b.days = 0;
            // Only the day counts changed, and the worded total now differs from 2;0;15. So
            // recalc_elapsedtime2 works from the summed days (here 400) rather than from the
            // fields.
            Assert.Equal("1 года, 1 месяцы, 10 дни", stazh.recalc_elapsedtime2());
        }

        [Fact]
        public void Del_removes_only_the_first_period_with_the_tag_and_del_all_every_one()
        {
            DateTimeElementProcessing stazh = new DateTimeElementProcessing();
            stazh.add(Period(2020, 1, 1, 2020, 1, 31));
            stazh.add(Period(2021, 1, 1, 2021, 1, 31));
            DateTimeElement twin = Period(2022, 1, 1, 2022, 1, 31);
            stazh.dt_elements.Add(twin);
            // The third period takes the first one's Tag, so two periods share it, and del must
            // remove just the earlier one.
            twin.Tag = stazh.dt_elements[0].Tag;
            DateTimeElement second = stazh.dt_elements[1];
            stazh.del(twin.Tag);
            Assert.Equal(new[] { second, twin }, stazh.dt_elements);
            stazh.del_all();
            Assert.Empty(stazh.dt_elements);
        }
    }
}
