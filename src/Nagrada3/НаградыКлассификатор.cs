/*
 * Edits one award record in a modal dialog. The caller sets mode, context and the award entity in
 * параметры, shows the form, then reads параметры.result. Load copies the entity into the
 * controls, and OK writes them back into the same object, so in edit mode the caller only has to
 * save the context.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using nagrada3_vs2010net4cs.Universal_Tables;

namespace Nagrada3
{
    public class НаградыКлассификаторПараметры : baseSprClass
    {
        public ContextIdentity context;
        public M_NagrIdentity nagr = new M_NagrIdentity();
    }

    /// <summary>
    /// Награда классификатора: наименование, код и категория.
    /// </summary>
    public class НаградыКлассификатор : Form
    {
        public НаградыКлассификаторПараметры параметры = new НаградыКлассификаторПараметры();

        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox textBox1;
        private TextBox textBox2;
        private ComboBox comboBox1;
        private Button button1;
        private Button button2;

        public НаградыКлассификатор()
        {
            InitializeComponent();
        }

        private void НаградыКлассификатор_Load(object sender, EventArgs e)
        {
            Text = параметры.mode == 0 ? "Добавить награду" : "Изменить награду";
            textBox1.Text = параметры.nagr.Name;
            textBox2.Text = параметры.nagr.Cod;
            comboBox1.DisplayMember = "Name";
            comboBox1.ValueMember = "M_NagrKatID";
            // Categories are ordered by ID and bound by M_NagrKatID, so SelectedValue maps
            // straight onto the award's category key. context must be set before the form loads.
            comboBox1.DataSource = параметры.context.M_NagrKat.OrderBy(k => k.M_NagrKatID).ToList();
            if (параметры.mode == 1)
            {
                // Only edit mode selects the stored category; add mode keeps whatever item the
                // binding selects.
                comboBox1.SelectedValue = параметры.nagr.M_NagrKatID;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            параметры.nagr.Name = textBox1.Text;
            параметры.nagr.Cod = textBox2.Text;
            // Only this button sets result to OK. Closing with Отмена leaves параметры unchanged.
            параметры.nagr.M_NagrKatID = (int)comboBox1.SelectedValue;
            параметры.result = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Наименование";
            this.textBox1.Location = new System.Drawing.Point(110, 12);
            this.textBox1.Size = new System.Drawing.Size(330, 20);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Text = "Код";
            this.textBox2.Location = new System.Drawing.Point(110, 38);
            this.textBox2.Size = new System.Drawing.Size(120, 20);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Text = "Категория";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(110, 64);
            this.comboBox1.Size = new System.Drawing.Size(330, 21);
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
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2, this.textBox2, this.label3, this.comboBox1, this.button1, this.button2 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.НаградыКлассификатор_Load);
        }
    }
}
