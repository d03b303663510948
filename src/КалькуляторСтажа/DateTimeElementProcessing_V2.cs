/*
 * Collects dated periods, each weighted by coeff, and turns them into a total length in years,
 * months and days. Each add method fills the per-period year, month and day fields its own way:
 * NodaTime, fixed average day lengths, or Itenso. Each add also assigns a fresh Tag that del uses
 * to remove that period, while the constructor stores the signed day count. The recalc methods
 * combine either the summed day counts or the summed per-period fields into text, and return an
 * empty string when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace КалькуляторСтажа
{
    public class DateTimeElement
    {
        public DateTime from;
        public DateTime to;
        public int coeff = 1;                     // +1 - стаж, -1 - пропуск
        public int days;
        public Guid Tag;                          // внутренняя связь
        public int diff_years;
        public int diff_month;
        public int diff_days;

        /// <summary>
        /// days is taken from the Itenso span between the day after `to` and `from`, so both end
        /// days count, multiplied by coeff. The diff_* fields stay zero until an add method sets
        /// them.
        /// </summary>
        public DateTimeElement(DateTime dt1, DateTime dt2, int c)
        {
            from = dt1;
            to = dt2;
            coeff = c;
            days = calc_days_between(0, 1);
        }

        private int calc_days_between(int from_delta = 0, int to_delta = 0)
        {
            return new Itenso.TimePeriod.DateDiff(to.AddDays(1), from).Days * coeff;
        }
    }

    public class DateTimeElementProcessing
    {
        public List<DateTimeElement> dt_elements = new List<DateTimeElement>();

        public void del_all()
        {
            dt_elements.Clear();
        }

        /// <summary>
        /// Only the first element with a matching Tag is removed. Returning right after Remove
        /// stops the foreach before it would step on the changed list.
        /// </summary>
        public void del(Guid de_tag)
        {
            foreach (DateTimeElement rec in dt_elements)
            {
                if (rec.Tag == de_tag)
                {
                    dt_elements.Remove(rec);
                    return;
                }
            }
        }

        /// <summary>
        /// The end is shifted one day past `to`, and time of day is dropped, so the end day is
        /// counted. For example, from Jan 1 to Dec 31 of one year gives 1 year, 0 months, 0 days.
        /// coeff does not affect these fields.
        /// </summary>
        public void add_noda(DateTimeElement dt_el)
        {
            dt_el.to = dt_el.to.AddDays(0);
            var nd1 = new DateTime(dt_el.to.Year, dt_el.to.Month, dt_el.to.Day);
            var nd2 = nd1.AddDays(1);
            var fx1 = new NodaTime.LocalDate(dt_el.from.Year, dt_el.from.Month, dt_el.from.Day);
            var fx2 = new NodaTime.LocalDate(nd2.Year, nd2.Month, nd2.Day);

            var period = NodaTime.Period.Between(fx1, fx2, NodaTime.PeriodUnits.YearMonthDay);
            dt_el.diff_years = period.Years;
            dt_el.diff_month = period.Months;
            dt_el.diff_days = period.Days;

            dt_el.Tag = Guid.NewGuid();
            dt_elements.Add(dt_el);
        }

        /// <summary>
        /// Uses 365.25-day years and 30.4375-day months, both ends counted. For example, 400 days
        /// gives 1 year, leaving 400 - 365 = 35, then 1 month, leaving 35 - 30 = 5 days.
        /// </summary>
        public void add(DateTimeElement dt_el)
        {
            var _days = (dt_el.to.Date - dt_el.from.Date).Days + 1;
            var _y = (int)(_days / 365.25);
            _days = _days - (int)(_y * 365.25);
            var _m = (int)(_days / 30.4375);
            _days = _days - (int)(_m * 30.4375);

            dt_el.diff_years = _y;
            dt_el.diff_month = _m;
            dt_el.diff_days = _days;

            dt_el.Tag = Guid.NewGuid();
            dt_elements.Add(dt_el);
        }

        /// <summary>
        /// The Itenso elapsed values are stored with their signs flipped. If the call throws, all
        /// three fields are zero.
        /// </summary>
        public void add_itenso(DateTimeElement dt_el)
        {
            int _y = 0;
            int _m = 0;
            int _d = 0;
            try
            {
                calc_days_between(dt_el.from, dt_el.to, dt_el.coeff, out _y, out _m, out _d, 1);
            }
            catch
            {
                _y = 0;
                _m = 0;
                _d = 0;
            }

            dt_el.diff_years = -_y;
            dt_el.diff_month = -_m;
            dt_el.diff_days = -_d;
            
            dt_el.Tag = Guid.NewGuid();
            dt_elements.Add(dt_el);
        }

        public string recalc_elapsedtime()
        {
            if (dt_elements.Count == 0)
            {
                return string.Empty;
            }
            int _days = 0;
            foreach (DateTimeElement rec in dt_elements)
            {
                _days += rec.days;
            }

            try
            {

                int y = 0;
                int m = 0;
                int d = 0;

                // Each call measures a span of _days days (both ends counted) that ends on the last
                // period's end. The first call only reads d. Any leftover days are taken off the
                // total before the second call.
                calc_days_between(dt_elements.Last().to.AddDays(_days + 1), dt_elements.Last().to, 1, out y, out m, out d, _days, 0);
                // Only a positive leftover shortens the span; zero or negative d leaves _days as
                // it is.
                if (d > 0)
                {
                    _days += -d;
                }
                calc_days_between(dt_elements.Last().to.AddDays(_days + 1), dt_elements.Last().to, 1, out y, out m, out d, _days);

                // All three parts are negated for display. Any exception from the date calls
                // yields an empty string instead.
                return string.Format("{0} года, {1} месяцы, {2} дни", (-y).ToString(), (-m).ToString(), (-d).ToString());
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses 360-day years and 30-day months. For example, 400 summed days gives 1 year, leaving
        /// 40, then 1 month, leaving 10 days, each shown negated.
        /// </summary>
        public string recalc_elapsedtime2()
        {
            if (dt_elements.Count == 0)
            {
                return string.Empty;
            }
            int _days = 0;
            foreach (DateTimeElement rec in dt_elements)
            {
                _days += rec.days;
            }

            int _y = 0;
            int _m = 0;
            int _d = 0;

            _y = _days / (30 * 12);
            _days = _days - _y * (30 * 12);

            _m = _days / 30;
            _days = _days - _m * 30;
            _d = _days;

            return string.Format("{0} года, {1} месяцы, {2} дни", (-_y).ToString(), (-_m).ToString(), (-_d).ToString());
        }

        /// <summary>
        /// Sums the per-period fields and carries 30 days into a month and 12 months into a year.
        /// The result is given unnegated as "y;m;d".
        /// </summary>
        public string recalc_elapsedtime3()
        {
            if (dt_elements.Count == 0)
            {
                return string.Empty;
            }
            int _y = 0;
            int _m = 0;
            int _d = 0;

            foreach (DateTimeElement rec in dt_elements)
            {
                _y += rec.diff_years;
                _m += rec.diff_month;
                _d += rec.diff_days;
            }

            int _m_lost = _d / 30;
            _d += - 30 * _m_lost;
            // _y_lost is taken before the carried month is added, so the loop catches a second
            // carry. For example, 1y 11m 45d gives d 15, m 11 + 1 = 12, and then the loop makes m
            // 0 and y 2.
            int _y_lost = _m / 12;
            _m = _m - 12 * _y_lost + _m_lost;
            int _y_lost2 = 0;
            while ( _m > 11 )
            {
                _y_lost2 = _m / 12;
                _m = _m - 12 * _y_lost2;
            }
            _y = _y + _y_lost + _y_lost2;

            return String.Format("{0};{1};{2}",_y.ToString(), _m.ToString(), _d.ToString()) ;
        }

        /// <summary>
        /// Passing the day after `to` first makes the end day count. The elapsed years, months and
        /// days come from Itenso, and the returned day count is scaled by coeff.
        /// </summary>
        private int calc_days_between(DateTime from, DateTime to, int coeff, out int y, out int m, out int d, int from_delta = 0, int to_delta = 0)
        {
            var diff = new Itenso.TimePeriod.DateDiff(to.Date.AddDays(1), from.Date);
            y = diff.ElapsedYears;
            m = diff.ElapsedMonths;
            d = diff.ElapsedDays;
            return diff.Days * coeff;
        }

        /// <summary>
        /// The returned text is built by GetAgeText from the summed day counts alone.
        /// </summary>
        public string recalc_elapsedtime_approximate()
        {
            int _days = 0;

            if (dt_elements.Count == 0)
            {
                return string.Empty;
            }
            foreach (DateTimeElement rec in dt_elements)
            {
                _days += rec.days;
            }

            int y, m, d;
            y = 0;
            m = 0;
            d = 0;
            calc_days_between(dt_elements.Last().to, dt_elements.Last().to, 1, out y, out m, out d, _days);

            return GetAgeText(_days);
        }

        /// <summary>
        /// Uses the same 365.25 and 30.4375 day lengths as add and negates each part. For example,
        /// -400 gives _y = -1, leaving -35, then _m = -1, leaving -5, so the text reads 1 year, 1
        /// month, 5 days.
        /// </summary>
        public string GetAgeText(int days)
        {
            var _days = days;

            var _y = (int)(_days / 365.25);
            _days = _days - (int)(_y * 365.25);
            var _m = (int)(_days / 30.4375);
            _days = _days - (int)(_m * 30.4375);

            return string.Format("{0} лет, {1} мес, {2} дн", (-_y), (-_m), (-_days));
        }
    }
}
