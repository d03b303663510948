/*
 * Edits one O_Client and its O_Uchkarta rows through a single Model1 context obtained from
 * utils.get_context. On load the form re-reads the client by the key in Параметры.o_client and
 * fills the name boxes, the birthday and the territory list. It also loads the lookup lists for
 * the grid's combo columns, and the client's card rows into the context's Local collection, which
 * the grid edits through bindingSource1. The add and remove buttons change that collection, so the
 * context tracks them as inserts and deletes. Nothing reaches the database until OK calls
 * SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using Ent;

namespace Nagrada3
{
    /// <summary>
    /// Карточка награждаемого: его данные и его награды. OK сохраняет их в базе, Отмена - ничего.
    /// </summary>
    public class Карточка : Form
    {
        /// <summary>
        /// The caller must set o_client to an existing client before showing the form; result
        /// becomes OK only after a successful save.
        /// </summary>
        public КарточкаПараметры Параметры = new КарточкаПараметры();
        /// <summary>
        /// One context for the form's lifetime, so the client and the card rows stay tracked from
        /// load until SaveChanges.
        /// </summary>
        private Model1 context;
        private O_Client client;
        private List<M_Nagr> nagrs;

        private IContainer components;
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
        private DataGridView dataGridView1;
        private DataGridViewComboBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewComboBoxColumn Column4;
        private DataGridViewComboBoxColumn Column5;
        private DataGridViewCheckBoxColumn Column6;
        private DataGridViewCheckBoxColumn Column7;
        private BindingSource bindingSource1;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;

        public Карточка()
        {
            InitializeComponent();
        }

        private void Карточка_Load(object sender, EventArgs e)
        {
            context = utils.get_context();
            // Find returns an already tracked entity or queries for it; a key with no row gives
            // null, and the next line then throws.
            client = context.O_Client.Find(Параметры.o_client.Client_RID);
            textBox1.Text = client.FstName;
            textBox2.Text = client.Name;
            textBox3.Text = client.SecName;
            // The picker's check box mirrors whether a birthday is stored; left unchecked, the
            // birthday is saved back as null.
            dateTimePicker1.Checked = client.Birthday.HasValue;
            if (client.Birthday.HasValue)
            {
                dateTimePicker1.Value = client.Birthday.Value;
            }
            comboBox1.DisplayMember = "Name_Ip";
            comboBox1.ValueMember = "M_TerritoryID";
            comboBox1.DataSource = context.M_Territory.OrderBy(t => t.Name_Ip).ToList();
            // Setting DataSource selects the first item; -1 clears that, so a client with no
            // territory shows an empty choice.
            comboBox1.SelectedIndex = -1;
            if (client.M_TerritoryID.HasValue)
            {
                comboBox1.SelectedValue = client.M_TerritoryID.Value;
            }
            // Kept for button1_Click, which uses the first award as the default of a new row.
            nagrs = context.M_Nagr.OrderBy(n => n.Name).ToList();
            Column1.DataSource = nagrs;
            Column4.DataSource = context.O_Factory.OrderBy(f => f.Name).ToList();
            Column5.DataSource = context.M_OrgPower.OrderBy(p => p.Name).ToList();
            // Load fills the context without returning the rows; Local holds every tracked
            // O_Uchkarta, and its binding list adds rows to the context or removes them from it.
            context.O_Uchkarta.Where(u => u.Client_Rid == client.Client_RID).Load();
            bindingSource1.DataSource = context.O_Uchkarta.Local.ToBindingList();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            O_Uchkarta uchkarta = new O_Uchkarta();
            // The Guid key is set here on the client side, and Client_Rid ties the new row to this
            // client.
            uchkarta.O_UchKartaID = Guid.NewGuid();
            uchkarta.Client_Rid = client.Client_RID;
            // With an empty award list M_NagrID stays 0.
            if (nagrs.Count > 0)
            {
                uchkarta.M_NagrID = nagrs[0].M_NagrID;
            }
            // Adding through the binding source puts the row into Local, where the context marks
            // it Added.
            bindingSource1.Add(uchkarta);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (bindingSource1.Current != null)
            {
                // Removing from Local marks a loaded row Deleted; a row added in this session is
                // detached instead.
                bindingSource1.RemoveCurrent();
            }
        }

        /// <summary>
        /// Shows the name that the value of an award, organisation or authority cell stands for.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only combo columns are looked up; other cells format normally.
            DataGridViewComboBoxColumn column = dataGridView1.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
            if (column == null || e.Value == null || column.DataSource == null)
            {
                return;
            }
            // Linear search: the cell value is compared with each item's ValueMember and replaced
            // by its DisplayMember, e.g. a cell holding M_NagrID 5 shows the Name of the M_Nagr
            // whose M_NagrID is 5; a nullable Guid cell boxes to Guid and so matches the Guid key.
            foreach (object item in (System.Collections.IList)column.DataSource)
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                if (e.Value.Equals(properties[column.ValueMember].GetValue(item)))
                {
                    e.Value = properties[column.DisplayMember].GetValue(item);
                    e.FormattingApplied = true;
                }
            }
        }

        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox combo = e.Control as ComboBox;
            if (combo != null)
            {
                // The grid reuses one editing ComboBox across cells, so the handler is removed
                // before it is added to keep it attached only once.
                combo.SelectionChangeCommitted -= new EventHandler(this.combo_SelectionChangeCommitted);
                combo.SelectionChangeCommitted += new EventHandler(this.combo_SelectionChangeCommitted);
            }
        }

        /// <summary>
        /// The chosen award, organisation or authority goes to the record at once.
        /// </summary>
        private void combo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // CurrentCell is the cell being edited, since the event comes from its editing
            // control.
            dataGridView1.CurrentCell.Value = ((ComboBox)sender).SelectedValue;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Both EndEdit calls commit a pending cell edit into its O_Uchkarta row before
            // SaveChanges reads it.
            dataGridView1.EndEdit();
            bindingSource1.EndEdit();
            client.FstName = textBox1.Text.Trim();
            client.Name = textBox2.Text.Trim();
            client.SecName = textBox3.Text.Trim();
            // Only the date part is kept, e.g. 12:30 on a day becomes midnight of that day.
            client.Birthday = dateTimePicker1.Checked ? dateTimePicker1.Value.Date : (DateTime?)null;
            // SelectedValue is null when nothing is chosen, which gives a null territory.
            client.M_TerritoryID = (Guid?)comboBox1.SelectedValue;
            try
            {
                // Writes the client and all card changes together; on failure the message is shown
                // and the form stays open with the changes still pending.
                context.SaveChanges();
            }
            catch (Exception exception)
            {
                work_with_oledb.show_err_exception(exception);
                return;
            }
            Параметры.result = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Users can neither add nor delete grid rows directly; rows change only through the two
        /// buttons, and AutoGenerateColumns false keeps only the seven declared columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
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
            this.dataGridView1 = new DataGridView();
            this.Column1 = new DataGridViewComboBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewComboBoxColumn();
            this.Column5 = new DataGridViewComboBoxColumn();
            this.Column6 = new DataGridViewCheckBoxColumn();
            this.Column7 = new DataGridViewCheckBoxColumn();
            this.bindingSource1 = new BindingSource(this.components);
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            ((ISupportInitialize) this.dataGridView1).BeginInit();
            ((ISupportInitialize) this.bindingSource1).BeginInit();
            base.SuspendLayout();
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
            this.label4.Location = new System.Drawing.Point(440, 15);
            this.label4.Text = "Дата рождения";
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(550, 12);
            this.dateTimePicker1.ShowCheckBox = true;
            this.dateTimePicker1.Size = new System.Drawing.Size(130, 20);
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(440, 41);
            this.label5.Text = "Р-н проживания";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(550, 38);
            this.comboBox1.Size = new System.Drawing.Size(300, 21);
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2, this.Column3, this.Column4, this.Column5, this.Column6, this.Column7 });
            this.dataGridView1.DataSource = this.bindingSource1;
            this.dataGridView1.Location = new System.Drawing.Point(12, 124);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(838, 280);
            this.dataGridView1.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            this.bindingSource1.DataSource = typeof(O_Uchkarta);
            this.Column1.DataPropertyName = "M_NagrID";
            this.Column1.DisplayMember = "Name";
            this.Column1.HeaderText = "Наименование награды";
            this.Column1.ValueMember = "M_NagrID";
            this.Column1.Width = 220;
            this.Column2.DataPropertyName = "DateUkaz";
            this.Column2.HeaderText = "Дата указа/постановления";
            this.Column3.DataPropertyName = "NumUkaz";
            this.Column3.HeaderText = "N указа/постановления";
            this.Column4.DataPropertyName = "O_FactoryID";
            this.Column4.DisplayMember = "Name";
            this.Column4.HeaderText = "Предприятие/организация";
            this.Column4.ValueMember = "O_FactoryID";
            this.Column4.Width = 180;
            this.Column5.DataPropertyName = "M_OrgPowerID";
            this.Column5.DisplayMember = "Name";
            this.Column5.HeaderText = "Ходатайствующий орган";
            this.Column5.ValueMember = "M_OrgPowerID";
            this.Column5.Width = 160;
            this.Column6.DataPropertyName = "IsRuk";
            this.Column6.HeaderText = "Руководитель";
            this.Column6.Width = 80;
            this.Column7.DataPropertyName = "Otkaz";
            this.Column7.HeaderText = "Отказано";
            this.Column7.Width = 70;
            this.button1.Location = new System.Drawing.Point(12, 94);
            this.button1.Size = new System.Drawing.Size(130, 23);
            this.button1.Text = "Добавить награду";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new System.Drawing.Point(148, 94);
            this.button2.Size = new System.Drawing.Size(130, 23);
            this.button2.Text = "Удалить награду";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button3.Location = new System.Drawing.Point(694, 414);
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.Text = "OK";
            this.button3.Click += new EventHandler(this.button3_Click);
            this.button4.DialogResult = DialogResult.Cancel;
            this.button4.Location = new System.Drawing.Point(775, 414);
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.Text = "Отмена";
            this.CancelButton = this.button4;
            this.ClientSize = new System.Drawing.Size(862, 449);
            this.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2, this.textBox2, this.label3, this.textBox3, this.label4, this.dateTimePicker1, this.label5, this.comboBox1, this.button1, this.button2, this.dataGridView1, this.button3, this.button4 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Карточка награждаемого";
            this.Load += new EventHandler(this.Карточка_Load);
            ((ISupportInitialize) this.dataGridView1).EndInit();
            ((ISupportInitialize) this.bindingSource1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
