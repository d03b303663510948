/*
 * Edits the name, population and order of the M_MunObr in munobr, which the caller must set before
 * showing the form. Load copies its values into the controls, treating null numbers as 0. OK
 * writes them back into the same object and sets result to true. The form never saves to a
 * database; Отмена leaves the object untouched and result false.
 */
using System;
using System.Windows.Forms;
using Ent;

namespace Nagrada3
{
    /// <summary>
    /// Муниципальное образование: наименование, численность населения и порядок.
    /// </summary>
    public class МОДобавить : Form
    {
        public M_MunObr munobr;
        /// <summary>
        /// 0 selects the add caption; any other value selects the change caption.
        /// </summary>
        public int mode = 0;
        public bool result;

        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox textBox1;
        private NumericUpDown numericUpDown1;
        private NumericUpDown numericUpDown2;
        private Button button1;
        private Button button2;

        public МОДобавить()
        {
            InitializeComponent();
        }

        private void МОДобавить_Load(object sender, EventArgs e)
        {
            Text = mode == 0 ? "Добавить МО" : "Изменить МО";
            textBox1.Text = munobr.Name;
            numericUpDown1.Value = munobr.CountPeople ?? 0;
            // Assigning a value above the control's Maximum (100000000 and 10000) or below 0
            // throws.
            numericUpDown2.Value = munobr.Order ?? 0;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            munobr.Name = textBox1.Text;
            munobr.CountPeople = (int)numericUpDown1.Value;
            munobr.Order = (int)numericUpDown2.Value;
            result = true;
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textBox1 = new TextBox();
            this.numericUpDown1 = new NumericUpDown();
            this.numericUpDown2 = new NumericUpDown();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Наименование";
            this.textBox1.Location = new System.Drawing.Point(140, 12);
            this.textBox1.Size = new System.Drawing.Size(300, 20);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Text = "Численность населения";
            this.numericUpDown1.Location = new System.Drawing.Point(140, 38);
            this.numericUpDown1.Maximum = 100000000;
            this.numericUpDown1.Size = new System.Drawing.Size(120, 20);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Text = "Порядок";
            this.numericUpDown2.Location = new System.Drawing.Point(140, 64);
            this.numericUpDown2.Maximum = 10000;
            this.numericUpDown2.Size = new System.Drawing.Size(120, 20);
            this.button1.Location = new System.Drawing.Point(284, 100);
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.Text = "OK";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(365, 100);
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.Text = "Отмена";
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(452, 135);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2, this.numericUpDown1, this.label3, this.numericUpDown2, this.button1, this.button2 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.МОДобавить_Load);
        }
    }
}
