/*
 * Edits the name and group number of the M_PointMarshrutIdentity held in параметры, which also
 * carries a ContextIdentity. The caller fills параметры before showing the form. Load copies the
 * point into the controls, and OK writes them back into the same object and sets параметры.result
 * to OK. The form itself does not call SaveChanges.
 */
using System;
using System.Windows.Forms;
using nagrada3_vs2010net4cs.Universal_Tables;

namespace Nagrada3
{
    public class МаршрутыСогласованияПараметры : baseSprClass
    {
        public ContextIdentity context;
        /// <summary>
        /// A new empty point by default, so adding starts with a blank name and group 0, and its
        /// key is left to the database.
        /// </summary>
        public M_PointMarshrutIdentity point_marshrut = new M_PointMarshrutIdentity();
    }

    /// <summary>
    /// Пункт маршрута согласования: наименование и номер группы.
    /// </summary>
    public class МаршрутыСогласования : Form
    {
        public МаршрутыСогласованияПараметры параметры = new МаршрутыСогласованияПараметры();

        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private NumericUpDown numericUpDown1;
        private Button button1;
        private Button button2;

        public МаршрутыСогласования()
        {
            InitializeComponent();
        }

        private void МаршрутыСогласования_Load(object sender, EventArgs e)
        {
            // 0 selects the add caption; any other mode selects the change caption.
            Text = параметры.mode == 0 ? "Добавить пункт маршрута" : "Изменить пункт маршрута";
            textBox1.Text = параметры.point_marshrut.Name;
            // A stored PointGroupNumber above 999 or below 0 throws here, because it lies outside
            // the control's range.
            numericUpDown1.Value = параметры.point_marshrut.PointGroupNumber;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            параметры.point_marshrut.Name = textBox1.Text;
            // The decimal from the control always fits an int, since the control limits it to 0 to
            // 999.
            параметры.point_marshrut.PointGroupNumber = (int)numericUpDown1.Value;
            параметры.result = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.numericUpDown1 = new NumericUpDown();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Наименование";
            this.textBox1.Location = new System.Drawing.Point(120, 12);
            this.textBox1.Size = new System.Drawing.Size(320, 20);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Text = "Номер группы";
            this.numericUpDown1.Location = new System.Drawing.Point(120, 38);
            this.numericUpDown1.Maximum = 999;
            this.numericUpDown1.Size = new System.Drawing.Size(80, 20);
            this.button1.Location = new System.Drawing.Point(284, 74);
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.Text = "OK";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(365, 74);
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.Text = "Отмена";
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(452, 109);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2, this.numericUpDown1, this.button1, this.button2 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.МаршрутыСогласования_Load);
        }
    }
}
