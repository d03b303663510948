using System;
using System.Data.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ent;

namespace Nagrada3
{
    /// <summary>
    /// Report 10: award records of the period by the district where the people live, written
    /// to .xlsx. Its data lives in the parameter, district and award types below.
    /// </summary>
    public class Отчет10
    {
        public Отчет10параметры параметры = new Отчет10параметры();
        internal List<Отчет10Район> районы = new List<Отчет10Район>();

        public Отчет10()
        {
        }

        /// <summary>
        /// Counts the records of each chosen award for each chosen district.
        /// </summary>
        public void build()
        {
            Model1 context = utils.get_context();
            var cards = (from u in context.O_Uchkarta
                         join c in context.O_Client on u.Client_Rid equals c.Client_RID
                         select new { u, c.M_TerritoryID }).AsEnumerable()
                        .Where(x => учитывать(x.u, параметры.с, параметры.по, параметры.печатать_отказано)).ToList();
            районы.Clear();
            foreach (Guid terr_id in параметры.terr_id)
            {
                Отчет10Район район = new Отчет10Район();
                район.terr_id = terr_id;
                район.terr_name = context.M_Territory.Find(terr_id).Name_Ip;
                foreach (int nagr_id in параметры.nagr_id)
                {
                    var q = cards.Where(x => x.M_TerritoryID == terr_id && x.u.M_NagrID == nagr_id).ToList();
                    Отчет10Награда награда = new Отчет10Награда();
                    награда.nagr_id = nagr_id;
                    награда.nagr_name = context.M_Nagr.Find(nagr_id).Name;
                    награда.Руководители = q.Count(x => x.u.IsRuk);
                    награда.Сотрудники = q.Count(x => !x.u.IsRuk);
                    район.награды.Add(награда);
                }
                районы.Add(район);
            }
        }

        public void save(string file_name)
        {
            Отчет11.save_xlsx(file_name, "Отчет 10. Награды по районам проживания", параметры.с, параметры.по, параметры.разделять_категории,
                районы.Select(r => (r.terr_name, r.награды.Select(n => (n.nagr_name, n.Руководители, n.Сотрудники)))));
        }

        /// <summary>
        /// A record counts when its decree falls within the period (whole days), and a refused one
        /// only when refusals are printed.
        /// </summary>
        internal static bool учитывать(O_Uchkarta u, DateTime с, DateTime по, bool печатать_отказано)
        {
            return u.DateUkaz.HasValue && u.DateUkaz.Value.Date >= с.Date && u.DateUkaz.Value.Date <= по.Date && (печатать_отказано || !u.Otkaz);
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
