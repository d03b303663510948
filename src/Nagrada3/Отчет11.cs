/*
 * Counts award records for each chosen executive authority and each chosen award, then writes the
 * counts to an .xlsx sheet. build loads the records and keeps those that pass Отчет10.учитывать.
 * For each op_id and each nagr_id it then counts managers and employees separately. save hands the
 * names and counts to save_xlsx, which Отчет10 also uses for its district report. build must run
 * before save, because save reads the оив list that build fills.
 */
using System;
using System.Data.Entity;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ent;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Windows.Forms;
using NPOI.HSSF.Util;

namespace Nagrada3
{
    /// <summary>
    /// Report 11: award records of the period by the petitioning authority (ОИВ), written to .xlsx.
    /// </summary>
    public class Отчет11
    {
        public Отчет11параметры параметры = new Отчет11параметры();
        internal List<Отчет11ОИВ> оив = new List<Отчет11ОИВ>();

        public Отчет11()
        {
        }

        /// <summary>
        /// Counts the records of each chosen award for each chosen authority.
        /// </summary>
        public void build()
        {
            Model1 context = utils.get_context();
            // AsEnumerable pulls the whole table into memory, because учитывать is a C# method
            // that the query provider cannot translate, so the filter runs on the client.
            List<O_Uchkarta> cards = context.O_Uchkarta.AsEnumerable()
                .Where(u => Отчет10.учитывать(u, параметры.с, параметры.по, параметры.печатать_отказано)).ToList();
            // Cleared so that a second build replaces the earlier results instead of appending to
            // them.
            оив.Clear();
            foreach (int op_id in параметры.op_id)
            {
                Отчет11ОИВ орган = new Отчет11ОИВ();
                орган.op_id = op_id;
                орган.op_name = context.M_OrgPower.Find(op_id).Name;
                foreach (int nagr_id in параметры.nagr_id)
                {
                    // Each pair rescans the filtered list, so 3 authorities and 4 awards make 12
                    // passes; every chosen pair gets an entry even when its count is zero.
                    List<O_Uchkarta> q = cards.Where(u => u.M_OrgPowerID == op_id && u.M_NagrID == nagr_id).ToList();
                    Отчет11Награда награда = new Отчет11Награда();
                    награда.nagr_id = nagr_id;
                    награда.nagr_name = context.M_Nagr.Find(nagr_id).Name;
                    // Each record in q lands in exactly one of the two counts, so their sum equals
                    // q.Count.
                    награда.Руководители = q.Count(u => u.IsRuk);
                    награда.Сотрудники = q.Count(u => !u.IsRuk);
                    орган.награды.Add(награда);
                }
                оив.Add(орган);
            }
        }

        public void save(string file_name)
        {
            save_xlsx(file_name, "Отчет 11. Награды по ходатайствующим органам (ОИВ)", параметры.с, параметры.по, параметры.разделять_категории,
                оив.Select(o => (o.op_name, o.награды.Select(n => (n.nagr_name, n.Руководители, n.Сотрудники)))));
        }

        /// <summary>
        /// The sheet: a title with the period, then each group's name and a row for each award,
        /// with managers and employees apart or their sum.
        /// </summary>
        internal static void save_xlsx(string file_name, string title, DateTime с, DateTime по, bool разделять_категории,
            IEnumerable<(string name, IEnumerable<(string nagr_name, int Руководители, int Сотрудники)> награды)> groups)
        {
            XSSFWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Отчет");
            // Row 0 holds the title with both dates in dd.MM.yyyy form; row 1 stays empty as a
            // spacer.
            sheet.CreateRow(0).CreateCell(0).SetCellValue(title + " за период с " + с.ToString("dd.MM.yyyy") + " по " + по.ToString("dd.MM.yyyy"));
            IRow header = sheet.CreateRow(2);
            header.CreateCell(0).SetCellValue("Наименование награды");
            if (разделять_категории)
            {
                header.CreateCell(1).SetCellValue("Руководители");
                header.CreateCell(2).SetCellValue("Сотрудники");
            }
            else
            {
                header.CreateCell(1).SetCellValue("Всего");
            }
            // Data starts right under the header, and each group takes one name row plus one row
            // per award: two groups of three awards fill rows 3 to 10.
            int row_index = 3;
            foreach (var group in groups)
            {
                sheet.CreateRow(row_index++).CreateCell(0).SetCellValue(group.name);
                foreach (var награда in group.награды)
                {
                    IRow row = sheet.CreateRow(row_index++);
                    row.CreateCell(0).SetCellValue(награда.nagr_name);
                    if (разделять_категории)
                    {
                        row.CreateCell(1).SetCellValue(награда.Руководители);
                        row.CreateCell(2).SetCellValue(награда.Сотрудники);
                    }
                    else
                    {
                        // When categories are not split, the single "Всего" column holds managers
                        // plus employees.
                        row.CreateCell(1).SetCellValue(награда.Руководители + награда.Сотрудники);
                    }
                }
            }
            // NPOI measures column width in 1/256 of a character, so this makes the name column
            // about 60 characters wide.
            sheet.SetColumnWidth(0, 60 * 256);
            // FileMode.Create overwrites any existing file of that name.
            using (FileStream stream = new FileStream(file_name, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }
    }

    /// <summary>
    /// Same options as Отчет10параметры, but selects executive authorities by int op_id.
    /// </summary>
    public class Отчет11параметры
    {
        public DateTime с;
        public DateTime по;
        /// <summary>
        /// Authorities to include, matched against Отчет11ОИВ.op_id.
        /// </summary>
        public List<int> op_id = new List<int>();
        public List<int> nagr_id = new List<int>();
        public bool разделять_категории;
        public bool печатать_отказано;
    }

    class Отчет11ОИВ
    {
        public int op_id;
        public string op_name;
        public List<Отчет11Награда> награды = new List<Отчет11Награда>();
    }

    class Отчет11Награда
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
