using System;
using System.Data.Entity;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Nagrada3
{
    /// <summary>
    /// Holds no state or behaviour; the report's data lives in the parameter, district and award
    /// types below.
    /// </summary>
    public class Отчет10
    {
        public Отчет10()
        {
        }
    }

    public class Отчет10параметры
    {
        public DateTime с;
        public DateTime по;
        /// <summary>
        /// Districts to include, matched against Отчет10Район.terr_id.
        /// </summary>
        public List<Guid> terr_id = new List<Guid>();
        public List<int> nagr_id = new List<int>();
        public bool разделять_категории;
        public bool печатать_отказано;
    }

    class Отчет10Район
    {
        public Guid terr_id;
        public string terr_name;
        /// <summary>
        /// Per-award counts for this district.
        /// </summary>
        public List<Отчет10Награда> награды = new List<Отчет10Награда>();
    }

    class Отчет10Награда
    {
        public int nagr_id;
        public string nagr_name;
        /// <summary>
        /// Managers and employees are counted in separate fields.
        /// </summary>
        public int Руководители;
        public int Сотрудники;
    }
}
