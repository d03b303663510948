/*
 * Holds one set of filter settings: a date range, two id filters reset to -1, a list of checked
 * indexes, a factory Guid and a flag. Methods reset every field, refresh only the dates, or copy
 * another instance field by field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Nagrada3Filter
{
    public class фильтр_параметры
    {
        public DateTime? _from;
        public DateTime? _to;
        public int M_NagrID = -1;
        public int M_NagrVidID = -1;
        public List<int> orgpower_checked_indexes = new List<int>();
        public Guid O_FactoryID;
        public bool показать_500;

        public void init()
        {
            // The range starts at midnight on the first day of the current month and ends at the
            // current moment, time of day included.
            _from = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
            _to = DateTime.Now;
            orgpower_checked_indexes.Clear();
            M_NagrID = -1;
            M_NagrVidID = -1;
            O_FactoryID = Guid.Empty;
            показать_500 = false;
        }

        /// <summary>
        /// Only the date range is refreshed; ids, indexes and the flag keep their values.
        /// </summary>
        public void update_dt()
        {
            _from = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
            _to = DateTime.Now;
        }

        /// <summary>
        /// This object's own list is cleared and refilled with the source's indexes; the list
        /// reference is not shared with the source.
        /// </summary>
        public void CopyFrom(фильтр_параметры параметры)
        {
            _from = параметры._from;
            _to = параметры._to;
            orgpower_checked_indexes.Clear();
            foreach (int index in параметры.orgpower_checked_indexes)
            {
                orgpower_checked_indexes.Add(index);
            }
            M_NagrID = параметры.M_NagrID;
            M_NagrVidID = параметры.M_NagrVidID;
            O_FactoryID = параметры.O_FactoryID;
            показать_500 = параметры.показать_500;
        }
    }
}
