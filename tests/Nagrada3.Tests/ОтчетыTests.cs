/*
 * Builds both award reports over a small seeded database and saves each one to an .xlsx file. It
 * then compares the sheet's data rows as text, checking which records fall in the period and how
 * districts, authorities, categories and refusals are counted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Nagrada3.Tests
{
    public class ОтчетыTests
    {
        private Guid central;
        private Guid north;

        /// <summary>
        /// Two districts, two authorities, two awards; a manager, a refused record and a record
        /// outside the period among them.
        /// </summary>
        private void Seed()
        {
            // Each seeding starts from a fresh database, so both tests see the same rows.
            Ui.NewDatabase();
            Data.Nagr(1, "Орден Почета");
            Data.Nagr(2, "Медаль за труд");
            central = Data.Territory("Центральный район");
            north = Data.Territory("Северный район");
            Guid a = Data.Person("Петров", central);
            Guid b = Data.Person("Сидоров", central);
            Guid c = Data.Person("Козлов", north);
            Data.Card(a, 1, new DateTime(2020, 3, 1, 15, 0, 0), 1, ruk: true);
            Data.Card(b, 1, new DateTime(2020, 1, 1), 1);
            Data.Card(b, 2, new DateTime(2020, 12, 31), 2, otkaz: true);
            Data.Card(c, 2, new DateTime(2020, 6, 1), 2);
            // Dated 2021, this record lies outside every period the tests ask for.
            Data.Card(c, 1, new DateTime(2021, 1, 1), 2);
        }

        private static List<string> Sheet(string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                ISheet sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                List<string> rows = new List<string>();
                // Rows before index 3 are skipped. Each later row becomes its cells joined by "|".
                for (int i = 3; i <= sheet.LastRowNum; i++)
                {
                    rows.Add(string.Join("|", sheet.GetRow(i).Cells.Select(cell => cell.ToString())));
                }
                return rows;
            }
        }

        [Fact]
        public void Report10_counts_records_of_the_period_by_district()
        {
            Seed();
            Отчет10 отчет = new Отчет10();
            // Times of day on the bounds are ignored. Records at 2020-01-01 00:00 and 2020-12-31
            // 00:00 still count, although the bounds are set at 12:00 and 08:00.
            отчет.параметры.с = new DateTime(2020, 1, 1, 12, 0, 0);
            отчет.параметры.по = new DateTime(2020, 12, 31, 8, 0, 0);
            отчет.параметры.terr_id.AddRange(new[] { central, north });
            отчет.параметры.nagr_id.AddRange(new[] { 1, 2 });
            отчет.параметры.разделять_категории = true;
            отчет.build();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            отчет.save(file);
            // With categories split, the first number counts managers and the second counts the
            // rest. Петров (ruk) and Сидоров give 1|1, Козлов's medal gives 0|1, and the refused
            // medal is left out.
            Assert.Equal(new[] { "Центральный район", "Орден Почета|1|1", "Медаль за труд|0|0",
                                 "Северный район", "Орден Почета|0|0", "Медаль за труд|0|1" }, Sheet(file));

            отчет.параметры.разделять_категории = false;
            отчет.параметры.печатать_отказано = true;
            отчет.build();
            отчет.save(file);
            // With categories merged and refusals printed, the central district's medal count
            // becomes 1 because of the refused record.
            Assert.Equal(new[] { "Центральный район", "Орден Почета|2", "Медаль за труд|1",
                                 "Северный район", "Орден Почета|0", "Медаль за труд|1" }, Sheet(file));
        }

        [Fact]
        public void Report11_counts_records_of_the_period_by_petitioning_authority()
        {
            Seed();
            Отчет11 отчет = new Отчет11();
            отчет.параметры.с = new DateTime(2020, 1, 1);
            отчет.параметры.по = new DateTime(2020, 12, 31);
            отчет.параметры.op_id.AddRange(new[] { 1, 2 });
            отчет.параметры.nagr_id.AddRange(new[] { 1, 2 });
            отчет.параметры.печатать_отказано = true;
            отчет.build();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            отчет.save(file);
            // Rows follow the fourth argument of Data.Card. Authority 1 holds the two orders, and
            // authority 2 holds the two medals, one of them refused but printed here. The 2021
            // record again falls outside the period.
            Assert.Equal(new[] { "Министерство образования", "Орден Почета|2", "Медаль за труд|0",
                                 "Министерство здравоохранения", "Орден Почета|0", "Медаль за труд|2" }, Sheet(file));
        }
    }
}
