/*
 * UI tests for the main window, Main2, driven through its real controls. Open starts a new
 * database, seeds two people and two award records, and shows the window; Rows reads what the
 * binding source lists. Each test then acts through buttons, menus, key presses or grid events.
 * Dialogs the window opens are handled by callbacks registered with Ui.Answer before the action
 * that opens them. Afterwards the test checks both the database and the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ent;
using Nagrada3Filter;
using Xunit;

namespace Nagrada3.Tests
{
    public class Main2Tests
    {
        /// <summary>
        /// Keys of the seeded people, set only when Open seeds; tests that call Open(false) must
        /// not use them.
        /// </summary>
        private Guid petrov;
        private Guid sidorov;

        /// <summary>Two people: Петров with two award records, Сидоров with none.</summary>
        private Main2 Open(bool seed = true)
        {
            // Called before seeding so the counts checked later, such as "Итого : 3", come only
            // from the rows added here.
            Ui.NewDatabase();
            if (seed)
            {
                Data.Nagr(1, "Орден Почета");
                // The only award of kind 2, so filtering by M_NagrVidID = 2 leaves just this
                // award.
                Data.Nagr(2, "Медаль за труд", 2);
                // Only Петров gets a territory, which the opening test reads back as terr.
                petrov = Data.Person("Петров", Data.Territory("Центральный район"));
                sidorov = Data.Person("Сидоров");
                // Петров's first record has authority 1 and his second has none; the authority
                // filter checks depend on this difference.
                Data.Card(petrov, 1, new DateTime(2018, 3, 1), 1);
                Data.Card(petrov, 2, new DateTime(2019, 5, 1));
            }
            Main2 main = new Main2();
            main.Show();
            // The list and the total are checked straight after this call, so the activation
            // handler is what fills them.
            Ui.Call(main, "OnActivated", EventArgs.Empty);
            return main;
        }

        private static List<filter_class> Rows(Main2 main)
        {
            // Takes a snapshot of the rows bound now; call it again after every action to see the
            // new list.
            return ((IEnumerable<filter_class>)Ui.Get<BindingSource>(main, "bindingSource1").DataSource).ToList();
        }

        private static void Search(Main2 main, string text)
        {
            TextBox box = Ui.Get<TextBox>(main, "textBox1");
            box.Text = text;
            // An Enter key press in the search box runs the search; Search(main, "") reruns it
            // using only the filter settings.
            Ui.Call(box, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        /// <summary>
        /// BeginEdit(true) opens the cell's editing control, and EndEdit commits the text back into
        /// the cell, so the cell must be editable.
        /// </summary>
        private static void Type(DataGridView grid, DataGridViewCell cell, string text)
        {
            grid.CurrentCell = cell;
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        [Fact]
        public void Opening_shows_title_and_lists_a_row_per_award_record_and_per_person_without_one()
        {
            Main2 main = Open();
            Assert.Contains("Отдел наград", main.Text);
            Assert.Contains(" - v." + typeof(Main2).Assembly.GetName().Version, main.Text);
            // 3 = Петров's two records plus one row for Сидоров, who has none.
            Assert.Equal("Итого : 3", Ui.Get<Label>(main, "label6").Text);
            List<filter_class> rows = Rows(main);
            Assert.Equal(new[] { "Петров Иван Иванович", "Петров Иван Иванович", "Сидоров Иван Иванович" }, rows.Select(r => r.FIO));
            // Grid column 0 shows the full name, and row 2 is the person without records.
            Assert.Equal("Сидоров Иван Иванович", Ui.Get<DataGridView>(main, "dataGridView1").Rows[2].Cells[0].Value);
            filter_class first = rows.Single(r => r.M_NagrID == 1);
            Assert.Equal("Орден Почета", first.nagr_name);
            Assert.Equal("Центральный район", first.terr);
            // Authority 1 on the first record is shown by its name.
            Assert.Equal("Министерство образования", first.orgpower_name);
            // The row for a person without records carries no record key.
            Assert.Null(rows.Last().O_UchKartaID);
        }

        [Fact]
        public void Search_lists_matching_rows_and_clear_lists_all_again()
        {
            Main2 main = Open();
            // The position is moved first, so the search must still work when the current row is
            // not the first.
            Ui.Get<BindingSource>(main, "bindingSource1").Position = 1;
            Search(main, "сидор");
            Assert.Equal(new[] { sidorov }, Rows(main).Select(r => r.Client_RID));
            // button4 empties the search text and brings back all three rows.
            Ui.Get<Button>(main, "button4").PerformClick();
            Assert.Equal(3, Rows(main).Count);
            Assert.Equal("", Ui.Get<TextBox>(main, "textBox1").Text);
        }

        [Fact]
        public void Filter_settings_narrow_the_list()
        {
            Main2 main = Open();
            // This record is added after the window is open, so it only shows once the search
            // reruns.
            Data.Card(sidorov, 1, new DateTime(2010, 1, 1));
            Search(main, "");
            // Сидоров now has a 2010 record and drops out entirely, so the empty search leaves
            // only Петров's two records.
            Assert.Equal(new[] { petrov, petrov }, Rows(main).Select(r => r.Client_RID));
            // From 1 Jan 2019, only the record dated 1 May 2019 remains.
            main.параметры._from = new DateTime(2019, 1, 1);
            Search(main, "");
            Assert.Equal(new DateTime?[] { new DateTime(2019, 5, 1) }, Rows(main).Select(r => r.DateUkaz));
            main.параметры._from = null;
            // Checking authority index 1 keeps only the record with M_OrgPowerID 1.
            main.параметры.orgpower_checked_indexes.Add(1);
            Search(main, "");
            Assert.Equal(new int?[] { 1 }, Rows(main).Select(r => r.M_OrgPowerID));
            // With index 0 instead, both of Петров's records come back, award 2 first and then
            // award 1.
            main.параметры.orgpower_checked_indexes[0] = 0;
            Search(main, "");
            Assert.Equal(new[] { 2, 1 }, Rows(main).Select(r => r.M_NagrID));
            main.параметры.orgpower_checked_indexes.Clear();
            // -1 means no kind filter, as init sets it, so both kinds were listed before this.
            main.параметры.M_NagrVidID = 2;
            Search(main, "");
            Assert.Equal(new[] { 2 }, Rows(main).Select(r => r.M_NagrID));
            main.параметры.M_NagrVidID = -1;
            main.параметры.M_NagrID = 1;
            // With award 1 and показать_500 set, Сидоров's 2010 record is listed next to Петров's.
            main.параметры.показать_500 = true;
            Search(main, "");
            Assert.Equal(new[] { petrov, sidorov }, Rows(main).Select(r => r.Client_RID));
        }

        [Fact]
        public void Add_saves_the_person_and_stands_on_the_new_row()
        {
            Main2 main = Open();
            // The callback answers the next Новый_физ_лицо window, so it must be registered before
            // the button that opens it.
            Ui.Answer<Новый_физ_лицо>(f =>
            {
                Ui.Get<TextBox>(f, "textBox1").Text = "Рябов";
                Ui.Get<TextBox>(f, "textBox2").Text = "Олег";
                Ui.Get<Button>(f, "button1").PerformClick();
            });
            Ui.Get<ToolStripButton>(main, "toolStripButton1").PerformClick();
            O_Client added = utils.get_context().O_Client.Single(c => c.FstName == "Рябов");
            Assert.Equal("Олег", added.Name);
            // After saving, the list's current row is the new person.
            Assert.Equal(added.Client_RID, ((filter_class)Ui.Get<BindingSource>(main, "bindingSource1").Current).Client_RID);
        }

        [Fact]
        public void Double_click_opens_the_card_whose_ok_saves_person_and_award_records()
        {
            Main2 main = Open();
            // Row 2 is Сидоров, the person without records.
            Ui.Get<BindingSource>(main, "bindingSource1").Position = 2;
            string shown = null;
            Ui.Answer<Карточка>(f =>
            {
                shown = Ui.Get<TextBox>(f, "textBox1").Text;
                Ui.Get<TextBox>(f, "textBox2").Text = "Пётр";
                // After button1 the card's grid has a row 0, which the next steps fill in.
                Ui.Get<Button>(f, "button1").PerformClick();
                DataGridView grid = Ui.Get<DataGridView>(f, "dataGridView1");
                // The short date string of the current culture parses back to 3 Feb 2020.
                Type(grid, grid.Rows[0].Cells[1], new DateTime(2020, 2, 3).ToShortDateString());
                Type(grid, grid.Rows[0].Cells[2], "N 7");
                grid.CurrentCell = grid.Rows[0].Cells[4];
                grid.BeginEdit(true);
                ((ComboBox)grid.EditingControl).SelectedIndex = 1;
                // Setting SelectedIndex alone does not raise the commit event, so it is raised
                // here; index 1 is saved as M_OrgPowerID 1.
                Ui.Call(grid.EditingControl, "OnSelectionChangeCommitted", EventArgs.Empty);
                // Column 5 is saved as IsRuk.
                grid.Rows[0].Cells[5].Value = true;
                Ui.Get<Button>(f, "button3").PerformClick();
            });
            // A double click on row 2 opens the card for Сидоров.
            Ui.Call(Ui.Get<DataGridView>(main, "dataGridView1"), "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 2));
            Assert.Equal("Сидоров", shown);
            Model1 context = utils.get_context();
            Assert.Equal("Пётр", context.O_Client.Find(sidorov).Name);
            O_Uchkarta card = context.O_Uchkarta.Single(u => u.Client_Rid == sidorov);
            Assert.Equal(new DateTime(2020, 2, 3), card.DateUkaz);
            Assert.Equal("N 7", card.NumUkaz);
            Assert.Equal(2, card.M_NagrID);
            Assert.True(card.IsRuk);
            Assert.Equal(1, card.M_OrgPowerID);
            // The list shows the new given name without a manual refresh, and the total matches
            // the rows listed.
            Assert.Equal("Сидоров Пётр Иванович", Rows(main).Single(r => r.Client_RID == sidorov).FIO);
            Assert.Equal("Итого : " + Rows(main).Count, Ui.Get<Label>(main, "label6").Text);
        }

        [Fact]
        public void Card_removes_a_record_on_ok_and_cancel_saves_nothing()
        {
            Main2 main = Open();
            Ui.Answer<Карточка>(f =>
            {
                // button2 removes a record, the surname is changed, and button4 closes without
                // saving, so both records and the surname stay.
                Ui.Get<Button>(f, "button2").PerformClick();
                Ui.Get<TextBox>(f, "textBox1").Text = "Другой";
                Ui.Get<Button>(f, "button4").PerformClick();
            });
            Ui.Call(Ui.Get<DataGridView>(main, "dataGridView1"), "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
            Assert.Equal(2, utils.get_context().O_Uchkarta.Count());
            Ui.Answer<Карточка>(f =>
            {
                // The same removal confirmed with button3 deletes one of Петров's two records.
                Ui.Get<Button>(f, "button2").PerformClick();
                Ui.Get<Button>(f, "button3").PerformClick();
            });
            Ui.Call(Ui.Get<DataGridView>(main, "dataGridView1"), "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
            Assert.Equal(1, utils.get_context().O_Uchkarta.Count());
            Assert.Equal("Петров", utils.get_context().O_Client.Find(petrov).FstName);
        }

        [Fact]
        public void Delete_removes_the_person_with_everything_that_hangs_on_it()
        {
            Main2 main = Open();
            Model1 context = utils.get_context();
            Guid representation = Guid.NewGuid();
            // A representation of Петров with one point on it; deleting Петров must remove this
            // chain as well.
            context.O_Representation.Add(new O_Representation { O_RepresentationID = representation, Client_Rid = petrov });
            context.O_RepresentationPoint.Add(new O_RepresentationPoint { O_RepresentationPointID = Guid.NewGuid(), O_RepresentationID = representation });
            context.SaveChanges();
            // Answers the confirmation box so the deletion goes ahead.
            Ui.AnswerMessageBox(DialogResult.OK);
            Ui.Get<ToolStripMenuItem>(main, "удалитьToolStripMenuItem").PerformClick();
            context = utils.get_context();
            Assert.Equal(new[] { sidorov }, context.O_Client.Select(c => c.Client_RID));
            Assert.Empty(context.O_Uchkarta);
            Assert.Empty(context.O_Representation);
            Assert.Empty(context.O_RepresentationPoint);
            Assert.Equal("Итого : 1", Ui.Get<Label>(main, "label6").Text);
        }

        [Fact]
        public void Reports_window_gets_the_period_and_main_window_keeps_it()
        {
            Main2 main = Open(false);
            // The first Отчеты window sets a date and closes with button2; the second, opened from
            // the menu, must show the same date.
            Ui.Answer<Отчеты>(f =>
            {
                Ui.Get<DateTimePicker>(f, "dateTimePicker1").Value = new DateTime(2020, 1, 1);
                Ui.Get<Button>(f, "button2").PerformClick();
            });
            Ui.Get<ToolStripButton>(main, "toolStripButton3").PerformClick();
            DateTime shown = DateTime.MinValue;
            Ui.Answer<Отчеты>(f =>
            {
                shown = Ui.Get<DateTimePicker>(f, "dateTimePicker1").Value;
                f.Close();
            });
            Ui.Get<ToolStripMenuItem>(main, "отчетностьToolStripMenuItem").PerformClick();
            // Only the date part is compared, since the picker may carry a time of day.
            Assert.Equal(new DateTime(2020, 1, 1), shown.Date);
        }

        [Fact]
        public void Reference_books_open_with_their_trees_filled()
        {
            Main2 main = Open(false);
            string root = null;
            Ui.Answer<Справочники>(f =>
            {
                // The reference book window is answered as it opens, so its tree is already filled
                // at that point.
                root = Ui.Get<TreeView>(f, "treeView2").Nodes[0].Text;
                f.Close();
            });
            Ui.Get<ToolStripMenuItem>(main, "справочникиToolStripMenuItem").PerformClick();
            Assert.Equal("Область", root);
        }

        [Fact]
        public void About_shows_title_version_and_description()
        {
            Main2 main = Open(false);
            string text = null;
            Ui.Answer<AboutBox1>(f =>
            {
                // Texts of all the window's controls, joined so one search finds the version and
                // the description.
                text = string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text));
                Ui.Get<Button>(f, "okButton").PerformClick();
            });
            Ui.Get<ToolStripMenuItem>(main, "оПрограммеToolStripMenuItem1").PerformClick();
            Assert.Contains("Версия " + typeof(Main2).Assembly.GetName().Version, text);
            Assert.Contains("Картотека лиц", text);
        }

        [Fact]
        public void Close_menu_closes_the_main_window()
        {
            Main2 main = Open(false);
            Ui.Get<ToolStripMenuItem>(main, "выходToolStripMenuItem").PerformClick();
            // The exit menu item closes and disposes the main window.
            Assert.True(main.IsDisposed);
        }
    }
}
