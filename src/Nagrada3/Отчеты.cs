/*
 * Lets the user pick a period, one of two report kinds and filter lists, then writes the chosen
 * report to an .xlsx file. Load fills the pickers from отчет_параметры, caches territories and
 * petitioning authorities, and fills the award list. The radio handler swaps the left list between
 * the two cached sets. On Сформировать the dates, flags and checked IDs are copied into a new
 * Отчет10 or Отчет11, which is built and then saved to the path chosen in a save dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ent;

namespace Nagrada3
{
    /// <summary>
    /// Отчеты: период, отчет 10 (по районам) или 11 (по ОИВ), награды и запись в .xlsx.
    /// </summary>
    public class Отчеты : Form
    {
        /// <summary>
        /// Carries the period in and out of the form: Load reads from and to, and each picker
        /// change writes its value back, so the caller can preset or read the dates.
        /// </summary>
        public Отчетыпараметры отчет_параметры = new Отчетыпараметры();
        /// <summary>
        /// Both lists are loaded once in Load and reused on every switch of report kind, so
        /// switching does not query the database again.
        /// </summary>
        private List<M_Territory> territories;
        private List<M_OrgPower> orgpowers;

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private DateTimePicker dateTimePicker1;
        private DateTimePicker dateTimePicker2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private CheckedListBox checkedListBox1;
        private CheckedListBox checkedListBox2;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private Button button1;
        private Button button2;

        public Отчеты()
        {
            InitializeComponent();
        }

        private void Отчеты_Load(object sender, EventArgs e)
        {
            // Setting Value may raise ValueChanged, which only writes the same value back into
            // отчет_параметры.
            dateTimePicker1.Value = отчет_параметры.from;
            dateTimePicker2.Value = отчет_параметры.to;
            Model1 context = utils.get_context();
            territories = context.M_Territory.OrderBy(t => t.Name_Ip).ToList();
            orgpowers = context.M_OrgPower.OrderBy(p => p.Name).ToList();
            checkedListBox2.DisplayMember = "Name";
            checkedListBox2.Items.AddRange(context.M_Nagr.OrderBy(n => n.Name).ToArray());
            // Called directly because radioButton1 starts checked, so no CheckedChanged fires at
            // load. The call fills the left list for report 10.
            radioButton1_CheckedChanged(null, null);
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            отчет_параметры.from = dateTimePicker1.Value;
        }

        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
            отчет_параметры.to = dateTimePicker2.Value;
        }

        /// <summary>
        /// Report 10 lists the districts, report 11 the petitioning authorities.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // The handler runs both when radioButton1 becomes checked and when choosing
            // radioButton2 unchecks it. Clearing first means the list only ever holds one kind of
            // item, and button1_Click relies on that when it casts CheckedItems.
            checkedListBox1.Items.Clear();
            if (radioButton1.Checked)
            {
                label3.Text = "Районы";
                checkedListBox1.DisplayMember = "Name_Ip";
                checkedListBox1.Items.AddRange(territories.ToArray());
            }
            else
            {
                label3.Text = "Ходатайствующие органы (ОИВ)";
                checkedListBox1.DisplayMember = "Name";
                checkedListBox1.Items.AddRange(orgpowers.ToArray());
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Книга Excel (*.xlsx)|*.xlsx";
            // The suggested file name follows the selected report. Cancelling the save dialog
            // builds nothing.
            dialog.FileName = radioButton1.Checked ? "Отчет10.xlsx" : "Отчет11.xlsx";
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // Items are the M_Nagr objects added in Load. Checking none gives an empty list, which
            // is passed on as it is.
            List<int> nagr_id = checkedListBox2.CheckedItems.Cast<M_Nagr>().Select(n => n.M_NagrID).ToList();
            try
            {
                if (radioButton1.Checked)
                {
                    Отчет10 отчет = new Отчет10();
                    отчет.параметры.с = отчет_параметры.from;
                    отчет.параметры.по = отчет_параметры.to;
                    // The cast matches the list contents, because checkedListBox1 holds only
                    // M_Territory items while radioButton1 is checked.
                    отчет.параметры.terr_id = checkedListBox1.CheckedItems.Cast<M_Territory>().Select(t => t.M_TerritoryID).ToList();
                    отчет.параметры.nagr_id = nagr_id;
                    отчет.параметры.разделять_категории = checkBox1.Checked;
                    отчет.параметры.печатать_отказано = checkBox2.Checked;
                    отчет.build();
                    отчет.save(dialog.FileName);
                }
                else
                {
                    Отчет11 отчет = new Отчет11();
                    отчет.параметры.с = отчет_параметры.from;
                    отчет.параметры.по = отчет_параметры.to;
                    // Likewise, the list holds only M_OrgPower items when report 11 is chosen.
                    отчет.параметры.op_id = checkedListBox1.CheckedItems.Cast<M_OrgPower>().Select(p => p.M_OrgPowerID).ToList();
                    отчет.параметры.nagr_id = nagr_id;
                    отчет.параметры.разделять_категории = checkBox1.Checked;
                    отчет.параметры.печатать_отказано = checkBox2.Checked;
                    отчет.build();
                    отчет.save(dialog.FileName);
                }
            }
            catch (Exception exception)
            {
                // Errors from building or saving are shown here, and the method returns before the
                // success message.
                work_with_oledb.show_err_exception(exception);
                return;
            }
            MessageBox.Show("Отчет сохранен: " + dialog.FileName, this.Text);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.dateTimePicker1 = new DateTimePicker();
            this.dateTimePicker2 = new DateTimePicker();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.checkedListBox1 = new CheckedListBox();
            this.checkedListBox2 = new CheckedListBox();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Период с";
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(80, 12);
            this.dateTimePicker1.Size = new System.Drawing.Size(110, 20);
            this.dateTimePicker1.ValueChanged += new EventHandler(this.dateTimePicker1_ValueChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(200, 15);
            this.label2.Text = "по";
            this.dateTimePicker2.Format = DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new System.Drawing.Point(230, 12);
            this.dateTimePicker2.Size = new System.Drawing.Size(110, 20);
            this.dateTimePicker2.ValueChanged += new EventHandler(this.dateTimePicker2_ValueChanged);
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(12, 44);
            this.radioButton1.Text = "Отчет 10 (по районам)";
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(230, 44);
            this.radioButton2.Text = "Отчет 11 (по ОИВ)";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 72);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(352, 72);
            this.label4.Text = "Награды";
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Location = new System.Drawing.Point(12, 90);
            this.checkedListBox1.Size = new System.Drawing.Size(330, 244);
            this.checkedListBox2.CheckOnClick = true;
            this.checkedListBox2.Location = new System.Drawing.Point(352, 90);
            this.checkedListBox2.Size = new System.Drawing.Size(330, 244);
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(12, 344);
            this.checkBox1.Text = "Разделять категории (руководители, сотрудники)";
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(12, 367);
            this.checkBox2.Text = "Печатать отказано";
            this.button1.Location = new System.Drawing.Point(476, 395);
            this.button1.Size = new System.Drawing.Size(110, 23);
            this.button1.Text = "Сформировать";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(592, 395);
            this.button2.Size = new System.Drawing.Size(90, 23);
            this.button2.Text = "Закрыть";
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(694, 430);
            this.Controls.AddRange(new Control[] { this.label1, this.dateTimePicker1, this.label2, this.dateTimePicker2, this.radioButton1, this.radioButton2, this.label3, this.label4, this.checkedListBox1, this.checkedListBox2, this.checkBox1, this.checkBox2, this.button1, this.button2 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Отчеты";
            this.Load += new EventHandler(this.Отчеты_Load);
        }
    }
}
