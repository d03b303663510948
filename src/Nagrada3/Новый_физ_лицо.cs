/*
 * Collects a new recipient's surname, name, patronymic, birth date and district in a modal dialog,
 * and writes them into параметры.client only when OK is pressed. The form adds no database row
 * itself: it assigns a fresh Client_RID and leaves adding and saving to the caller, which checks
 * параметры.result.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ent;

namespace Nagrada3
{
    public class Новый_физ_лицоПараметры : baseSprClass
    {
        public O_Client client = new O_Client();
    }

    /// <summary>
    /// Новый награждаемый: фамилия, имя, отчество, дата рождения и район проживания.
    /// </summary>
    public class Новый_физ_лицо : Form
    {
        public Новый_физ_лицоПараметры параметры = new Новый_физ_лицоПараметры();

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        private DateTimePicker dateTimePicker1;
        private ComboBox comboBox1;
        private Button button1;
        private Button button2;

        public Новый_физ_лицо()
        {
            InitializeComponent();
        }

        private void Новый_физ_лицо_Load(object sender, EventArgs e)
        {
            comboBox1.DisplayMember = "Name_Ip";
            comboBox1.DataSource = utils.get_context().M_Territory.OrderBy(t => t.Name_Ip).ToList();
            // Districts are bound without a ValueMember, so the items stay M_Territory objects.
            // Index -1 leaves the district empty until the user picks one.
            comboBox1.SelectedIndex = -1;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            параметры.client.Client_RID = Guid.NewGuid();
            параметры.client.FstName = textBox1.Text.Trim();
            параметры.client.Name = textBox2.Text.Trim();
            параметры.client.SecName = textBox3.Text.Trim();
            // The picker shows a check box and starts unchecked, so an untouched date is stored as
            // null. Date drops the time part.
            параметры.client.Birthday = dateTimePicker1.Checked ? dateTimePicker1.Value.Date : (DateTime?)null;
            // No selection gives a null M_TerritoryID; otherwise the ID is read from the selected
            // M_Territory object.
            параметры.client.M_TerritoryID = comboBox1.SelectedItem == null ? (Guid?)null : ((M_Territory)comboBox1.SelectedItem).M_TerritoryID;
            параметры.result = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.textBox3 = new TextBox();
            this.dateTimePicker1 = new DateTimePicker();
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Фамилия";
            this.textBox1.Location = new System.Drawing.Point(120, 12);
            this.textBox1.Size = new System.Drawing.Size(300, 20);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Text = "Имя";
            this.textBox2.Location = new System.Drawing.Point(120, 38);
            this.textBox2.Size = new System.Drawing.Size(300, 20);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Text = "Отчество";
            this.textBox3.Location = new System.Drawing.Point(120, 64);
            this.textBox3.Size = new System.Drawing.Size(300, 20);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 93);
            this.label4.Text = "Дата рождения";
            this.dateTimePicker1.Checked = false;
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(120, 90);
            this.dateTimePicker1.ShowCheckBox = true;
            this.dateTimePicker1.Size = new System.Drawing.Size(130, 20);
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 119);
            this.label5.Text = "Р-н проживания";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(120, 116);
            this.comboBox1.Size = new System.Drawing.Size(300, 21);
            this.button1.Location = new System.Drawing.Point(264, 152);
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.Text = "OK";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(345, 152);
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.Text = "Отмена";
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(432, 187);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2, this.textBox2, this.label3, this.textBox3, this.label4, this.dateTimePicker1, this.label5, this.comboBox1, this.button1, this.button2 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Новая карточка награждаемого";
            this.Load += new EventHandler(this.Новый_физ_лицо_Load);
        }
    }
}
