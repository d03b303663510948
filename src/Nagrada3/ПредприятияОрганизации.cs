/*
 * Edits an enterprise's name and sphere of activity in a modal dialog. The caller sets mode,
 * context and the factory entity, and checks параметры.result after ShowDialog. Load copies the
 * entity into the controls, and OK writes the name and the selected sphere object back into the
 * same entity, leaving saving to the caller.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using nagrada3_vs2010net4cs.Universal_Tables;

namespace Nagrada3
{
    public class ПредприятияОрганизацииПараметры : baseSprClass
    {
        public ContextIdentity context;
        public O_FactoryIdentity factory = new O_FactoryIdentity();
    }

    /// <summary>
    /// Предприятие (организация): наименование и сфера деятельности.
    /// </summary>
    public class ПредприятияОрганизации : Form
    {
        public ПредприятияОрганизацииПараметры параметры = new ПредприятияОрганизацииПараметры();

        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private ComboBox comboBox1;
        private Button button1;
        private Button button2;

        public ПредприятияОрганизации()
        {
            InitializeComponent();
        }

        private void ПредприятияОрганизации_Load(object sender, EventArgs e)
        {
            Text = параметры.mode == 0 ? "Добавить предприятие (организацию)" : "Изменить предприятие (организацию)";
            textBox1.Text = параметры.factory.Name;
            comboBox1.DisplayMember = "Name";
            comboBox1.DataSource = параметры.context.M_SferaDeyat.OrderBy(s => s.Name).ToList();
            // Selecting by object works because the list comes from the same context, so the
            // factory's sphere is the same instance as one of the items.
            comboBox1.SelectedItem = параметры.factory.M_SferaDeyat;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            параметры.factory.Name = textBox1.Text;
            // Assigns the navigation object rather than an ID, so the context links the factory to
            // the chosen sphere row.
            параметры.factory.M_SferaDeyat = (M_SferaDeyatIdentity)comboBox1.SelectedItem;
            параметры.result = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.comboBox1 = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Наименование";
            this.textBox1.Location = new System.Drawing.Point(140, 12);
            this.textBox1.Size = new System.Drawing.Size(350, 20);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Text = "Сфера деятельности";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(140, 38);
            this.comboBox1.Size = new System.Drawing.Size(350, 21);
            this.button1.Location = new System.Drawing.Point(334, 74);
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.Text = "OK";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(415, 74);
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.Text = "Отмена";
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(502, 109);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2, this.comboBox1, this.button1, this.button2 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.ПредприятияОрганизации_Load);
        }
    }
}
