/*
 * A window lists people together with their award records in a read-only grid, bound through
 * bindingSource1 to a list of filter_class rows, and lets the user add, edit and delete people and
 * open the reports and reference-book dialogs. update_filter rebuilds that list from the database
 * through utils.get_context(). It filters the rows in memory by the settings in параметры and by
 * optional name text, sorts them by full name and shows the count. The first activation sets the
 * title and default date range and does the first load. Adding, deleting, a search by name,
 * clearing the name box and an edit that isn't cancelled all reload the list, and menu items reuse
 * the toolbar handlers.
 */
namespace Nagrada3
{
    using Ent;
    using Nagrada3.Properties;
    using Nagrada3Filter;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Data.Entity;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class Main2 : Form
    {
        /// <summary>
        /// Limits the setup in фильтр_Activated to the first activation, because Activated is
        /// raised again each time the window regains focus, for example after a modal dialog
        /// closes.
        /// </summary>
        private bool activated;
        private bool b_init_controls;
        private IContainer components;
        private DataGridView dataGridView1;
        private BindingSource bindingSource1;
        private Label label6;
        /// <summary>
        /// Filter settings read by update_filter: -1 in M_NagrID or M_NagrVidID, Guid.Empty in
        /// O_FactoryID, an empty orgpower_checked_indexes or a null date bound each turn that
        /// filter off.
        /// </summary>
        public фильтр_параметры параметры = new фильтр_параметры();
        private CheckBox checkBox1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton2;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator3;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem наградыToolStripMenuItem;
        private ToolStripMenuItem выходToolStripMenuItem;
        private ToolStripMenuItem картотекаToolStripMenuItem;
        private ToolStripMenuItem добавитьToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem удалитьToolStripMenuItem;
        private ToolStripMenuItem сервисToolStripMenuItem;
        private ToolStripMenuItem отчетностьToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem справочникиToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem оПрограммеToolStripMenuItem;
        private ToolStripMenuItem оПрограммеToolStripMenuItem1;
        private Button button4;
        private TextBox textBox1;
        private Label label1;
        /// <summary>
        /// Keeps the report period between openings of the reports dialog, so the dialog reopens
        /// with the range last chosen.
        /// </summary>
        private Отчетыпараметры отчеты_параметры = new Отчетыпараметры();

        public Main2()
        {
            this.InitializeComponent();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// True only when value is null and the checked list holds 0, so a 0 in that list selects
        /// records with no ordering body; with {0, 3}, null gives true and 3 gives false here,
        /// leaving 3 to the Contains check in update_filter.
        /// </summary>
        private bool check_pr(int? value)
        {
            foreach (int num in this.параметры.orgpower_checked_indexes)
            {
                if (!value.HasValue && (num == 0))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the checkbox state in the settings and reloads, keeping whatever is typed in the
        /// name box.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.параметры.показать_500 = this.checkBox1.Checked;
            this.update_itogo_filter();
        }

        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the card of the person in the selected row and reloads the list only if the card
        /// was not cancelled.
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.bindingSource1.Current != null)
            {
                object current = this.bindingSource1.Current;
                // Reads Client_RID by reflection; if the property is absent, the call on the null
                // PropertyInfo throws, the catch returns, and the double-click does nothing.
                PropertyInfo property = current.GetType().GetProperty("Client_RID");
                object g_id;
                try
                {
                    g_id = property.GetValue(current, null);
                }
                catch
                {
                    return;
                }
                // A client deleted since the list was read gives null, and the double-click has no
                // effect.
                O_Client _client = utils.get_context().O_Client.Where(c => c.Client_RID == (Guid)g_id).FirstOrDefault();
                if (_client != null)
                {
                    Карточка карточка = new Карточка();
                    // Hands the freshly loaded client to the card with mode 1.
                    карточка.Параметры.mode = 1;
                    карточка.Параметры.o_client = _client;
                    карточка.ShowDialog();
                    if (карточка.Параметры.result != DialogResult.Cancel)
                    {
                        this.update_itogo_filter();
                    }
                }
            }
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
        }

        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        private void button5_Click(object sender, EventArgs e)
        {
        }

        private void button7_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Сбросить данные фильтра в значения по умолчанию ?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.Cancel)
            {
                this.параметры.init();
                this.b_init_controls = false;
                this.b_init_controls = true;
                this.update_filter("");
            }
        }

        private void button9_Click(object sender, EventArgs e)
        {
            this.update_filter("");
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the controls and binds the handlers for the grid double-click, the toolbar
        /// buttons, the menu items, the name box and its clear button, and the form's Activated and
        /// FormClosing. With AutoGenerateColumns off, only the seven columns shown appear, each
        /// bound by DataPropertyName to a filter_class property, so renaming those properties
        /// blanks a column.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            DataGridViewCellStyle style5 = new DataGridViewCellStyle();
            DataGridViewCellStyle style6 = new DataGridViewCellStyle();
            DataGridViewCellStyle style7 = new DataGridViewCellStyle();
            DataGridViewCellStyle style8 = new DataGridViewCellStyle();
            DataGridViewCellStyle style9 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Main2));
            this.dataGridView1 = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.bindingSource1 = new BindingSource(this.components);
            this.label6 = new Label();
            this.checkBox1 = new CheckBox();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.menuStrip1 = new MenuStrip();
            this.наградыToolStripMenuItem = new ToolStripMenuItem();
            this.выходToolStripMenuItem = new ToolStripMenuItem();
            this.картотекаToolStripMenuItem = new ToolStripMenuItem();
            this.добавитьToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripSeparator();
            this.удалитьToolStripMenuItem = new ToolStripMenuItem();
            this.сервисToolStripMenuItem = new ToolStripMenuItem();
            this.отчетностьToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.справочникиToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.оПрограммеToolStripMenuItem = new ToolStripMenuItem();
            this.оПрограммеToolStripMenuItem1 = new ToolStripMenuItem();
            this.button4 = new Button();
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            ((ISupportInitialize) this.dataGridView1).BeginInit();
            ((ISupportInitialize) this.bindingSource1).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            base.SuspendLayout();
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            style.BackColor = Color.FromArgb(0xea, 0xea, 0xea);
            style.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = style;
            this.dataGridView1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2, this.Column3, this.Column4, this.Column5, this.Column6, this.Column7 });
            this.dataGridView1.DataSource = this.bindingSource1;
            this.bindingSource1.DataSource = typeof(filter_class);
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.BackColor = SystemColors.Window;
            style2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
            style2.ForeColor = SystemColors.ControlText;
            style2.SelectionBackColor = SystemColors.Highlight;
            style2.SelectionForeColor = SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = style2;
            this.dataGridView1.Location = new Point(15, 0x7a);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(0x3af, 0x1ad);
            this.dataGridView1.TabIndex = 12;
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.DataPropertyName = "FIO";
            style3.WrapMode = DataGridViewTriState.True;
            this.Column1.DefaultCellStyle = style3;
            this.Column1.FillWeight = 14f;
            this.Column1.HeaderText = "ФИО";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.DataPropertyName = "terr";
            style4.WrapMode = DataGridViewTriState.True;
            this.Column2.DefaultCellStyle = style4;
            this.Column2.FillWeight = 14f;
            this.Column2.HeaderText = "Р-н проживания";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.DataPropertyName = "nagr_name";
            style5.WrapMode = DataGridViewTriState.True;
            this.Column3.DefaultCellStyle = style5;
            this.Column3.FillWeight = 14f;
            this.Column3.HeaderText = "Наименование награды";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column4.DataPropertyName = "DateUkaz";
            style6.WrapMode = DataGridViewTriState.True;
            this.Column4.DefaultCellStyle = style6;
            this.Column4.FillWeight = 14f;
            this.Column4.HeaderText = "Дата указа/постановления";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column5.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column5.DataPropertyName = "NumUkaz";
            style7.WrapMode = DataGridViewTriState.True;
            this.Column5.DefaultCellStyle = style7;
            this.Column5.FillWeight = 14f;
            this.Column5.HeaderText = "N указа/постановления";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column6.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column6.DataPropertyName = "factory_name";
            style8.WrapMode = DataGridViewTriState.True;
            this.Column6.DefaultCellStyle = style8;
            this.Column6.FillWeight = 14f;
            this.Column6.HeaderText = "Предприятие/организация";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column7.DataPropertyName = "orgpower_name";
            style9.WrapMode = DataGridViewTriState.True;
            this.Column7.DefaultCellStyle = style9;
            this.Column7.FillWeight = 14f;
            this.Column7.HeaderText = "Ходатайствующий орган";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.label6.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.Blue;
            this.label6.Location = new Point(13, 0x231);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x58, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Итого : ######";
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(970, 0x5d);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(0x89, 0x11);
            this.checkBox1.TabIndex = 0x13;
            this.checkBox1.Text = "Показать первые 500";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButton1, this.toolStripSeparator1, this.toolStripButton2, this.toolStripSeparator2, this.toolStripButton3, this.toolStripSeparator3 });
            this.toolStrip1.Location = new Point(0, 0x18);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(0x3c1, 0x3f);
            this.toolStrip1.TabIndex = 0x18;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStripButton1.AutoSize = false;
            this.toolStripButton1.BackColor = SystemColors.Control;
            this.toolStripButton1.Image = Resources.Add_32x32;
            this.toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(0x76, 60);
            this.toolStripButton1.Text = "Добавить";
            this.toolStripButton1.TextAlign = ContentAlignment.BottomCenter;
            this.toolStripButton1.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 0x3f);
            this.toolStripButton2.AutoSize = false;
            this.toolStripButton2.BackColor = SystemColors.Control;
            this.toolStripButton2.Image = Resources.Cancel_32x32;
            this.toolStripButton2.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new Size(0x76, 60);
            this.toolStripButton2.Text = "Удалить";
            this.toolStripButton2.TextAlign = ContentAlignment.BottomCenter;
            this.toolStripButton2.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButton2.Click += new EventHandler(this.toolStripButton2_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 0x3f);
            this.toolStripButton3.AutoSize = false;
            this.toolStripButton3.Image = Resources.Report_32x32;
            this.toolStripButton3.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new Size(0x76, 60);
            this.toolStripButton3.Text = "Отчеты";
            this.toolStripButton3.TextAlign = ContentAlignment.BottomCenter;
            this.toolStripButton3.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButton3.Click += new EventHandler(this.toolStripButton3_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 0x3f);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.наградыToolStripMenuItem, this.картотекаToolStripMenuItem, this.сервисToolStripMenuItem, this.оПрограммеToolStripMenuItem });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(0x3c1, 0x18);
            this.menuStrip1.TabIndex = 0x17;
            this.menuStrip1.Text = "menuStrip1";
            this.наградыToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.выходToolStripMenuItem });
            this.наградыToolStripMenuItem.Name = "наградыToolStripMenuItem";
            this.наградыToolStripMenuItem.Size = new Size(0x43, 20);
            this.наградыToolStripMenuItem.Text = "Награды";
            this.выходToolStripMenuItem.Name = "выходToolStripMenuItem";
            this.выходToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.выходToolStripMenuItem.Text = "Закрыть";
            this.выходToolStripMenuItem.Click += new EventHandler(this.выходToolStripMenuItem_Click_1);
            this.картотекаToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.добавитьToolStripMenuItem, this.toolStripMenuItem5, this.удалитьToolStripMenuItem });
            this.картотекаToolStripMenuItem.Name = "картотекаToolStripMenuItem";
            this.картотекаToolStripMenuItem.Size = new Size(0x4a, 20);
            this.картотекаToolStripMenuItem.Text = "Картотека";
            this.добавитьToolStripMenuItem.Name = "добавитьToolStripMenuItem";
            this.добавитьToolStripMenuItem.ShortcutKeys = Keys.Insert | Keys.Control;
            this.добавитьToolStripMenuItem.Size = new Size(0xaf, 0x16);
            this.добавитьToolStripMenuItem.Text = "Добавить";
            this.добавитьToolStripMenuItem.Click += new EventHandler(this.добавитьToolStripMenuItem_Click);
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new Size(0xac, 6);
            this.удалитьToolStripMenuItem.Name = "удалитьToolStripMenuItem";
            this.удалитьToolStripMenuItem.ShortcutKeys = Keys.Delete | Keys.Control;
            this.удалитьToolStripMenuItem.Size = new Size(0xaf, 0x16);
            this.удалитьToolStripMenuItem.Text = "Удалить";
            this.удалитьToolStripMenuItem.Click += new EventHandler(this.удалитьToolStripMenuItem_Click);
            this.сервисToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.отчетностьToolStripMenuItem, this.toolStripMenuItem2, this.справочникиToolStripMenuItem, this.toolStripMenuItem1, this.toolStripMenuItem3 });
            this.сервисToolStripMenuItem.Name = "сервисToolStripMenuItem";
            this.сервисToolStripMenuItem.Size = new Size(0x6b, 20);
            this.сервисToolStripMenuItem.Text = "Дополнительно";
            this.отчетностьToolStripMenuItem.Name = "отчетностьToolStripMenuItem";
            this.отчетностьToolStripMenuItem.ShortcutKeys = Keys.R | Keys.Control;
            this.отчетностьToolStripMenuItem.Size = new Size(0xbd, 0x16);
            this.отчетностьToolStripMenuItem.Text = "Отчеты";
            this.отчетностьToolStripMenuItem.Click += new EventHandler(this.отчетностьToolStripMenuItem_Click);
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(0xba, 6);
            this.справочникиToolStripMenuItem.Name = "справочникиToolStripMenuItem";
            this.справочникиToolStripMenuItem.ShortcutKeys = Keys.S | Keys.Control;
            this.справочникиToolStripMenuItem.Size = new Size(0xbd, 0x16);
            this.справочникиToolStripMenuItem.Text = "Справочники";
            this.справочникиToolStripMenuItem.Click += new EventHandler(this.справочникиToolStripMenuItem_Click);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(0xba, 6);
            this.toolStripMenuItem1.Visible = false;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(0xba, 6);
            this.оПрограммеToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.оПрограммеToolStripMenuItem1 });
            this.оПрограммеToolStripMenuItem.Name = "оПрограммеToolStripMenuItem";
            this.оПрограммеToolStripMenuItem.Size = new Size(0x5e, 20);
            this.оПрограммеToolStripMenuItem.Text = "О программе";
            this.оПрограммеToolStripMenuItem.Click += new EventHandler(this.оПрограммеToolStripMenuItem_Click);
            this.оПрограммеToolStripMenuItem1.Name = "оПрограммеToolStripMenuItem1";
            this.оПрограммеToolStripMenuItem1.ShortcutKeys = Keys.F1;
            this.оПрограммеToolStripMenuItem1.Size = new Size(0xa8, 0x16);
            this.оПрограммеToolStripMenuItem1.Text = "О программе";
            this.оПрограммеToolStripMenuItem1.Click += new EventHandler(this.оПрограммеToolStripMenuItem1_Click);
            this.button4.Image = Resources.Close_16x16;
            this.button4.Location = new Point(0x1da, 0x5d);
            this.button4.Name = "button4";
            this.button4.Size = new Size(0x20, 0x17);
            this.button4.TabIndex = 0x1b;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click_1);
            this.textBox1.Location = new Point(0x40, 90);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0x194, 20);
            this.textBox1.TabIndex = 0x1a;
            this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0xcc);
            this.label1.Location = new Point(13, 0x5d);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x2d, 13);
            this.label1.TabIndex = 0x1c;
            this.label1.Text = "ФИО :";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x3c1, 0x247);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.button4);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.toolStrip1);
            base.Controls.Add(this.menuStrip1);
            base.Controls.Add(this.checkBox1);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.dataGridView1);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MinimizeBox = false;
            base.Name = "Main2";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Main2";
            base.Activated += new EventHandler(this.фильтр_Activated);
            base.FormClosing += new FormClosingEventHandler(this.фильтр_FormClosing);
            ((ISupportInitialize) this.dataGridView1).EndInit();
            ((ISupportInitialize) this.bindingSource1).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Shows the new-person dialog, saves the person unless it was cancelled, then lists people
        /// whose name contains the new surname and selects the new person's row.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Model1 context = utils.get_context();
            Guid client_rid = Guid.Empty;
            Новый_физ_лицо новый_физ_лицо = new Новый_физ_лицо();
            новый_физ_лицо.ShowDialog();
            if (новый_физ_лицо.параметры.result != DialogResult.Cancel)
            {
                try
                {
                    // Closing first keeps Open from throwing when the connection is already open.
                    context.Database.Connection.Close();
                    context.Database.Connection.Open();
                    context.O_Client.Add(новый_физ_лицо.параметры.client);
                    // The id is taken before SaveChanges, so the row search below uses the value
                    // the entity carries at that point.
                    client_rid = новый_физ_лицо.параметры.client.Client_RID;
                    context.SaveChanges();
                }
                catch (Exception exception)
                {
                    // On any failure the message is shown and the list is left as it was.
                    MessageBox.Show(exception.Message, "Ошибка !");
                    return;
                }
                // The name box is not changed, so a later reload that reads the box drops this
                // surname filter.
                this.update_filter(новый_физ_лицо.параметры.client.FstName);
                // Counts rows up to the first with the new id; with rows A, B, new the position is
                // 2, and if no row matches the index ends equal to the row count.
                int index = 0;
                if (this.bindingSource1.DataSource != null)
                {
                    foreach (filter_class row in (IEnumerable<filter_class>) this.bindingSource1.DataSource)
                    {
                        if (row.Client_RID == client_rid)
                        {
                            break;
                        }
                        index++;
                    }
                    this.bindingSource1.Position = index;
                }
            }
        }

        /// <summary>
        /// Deletes the selected person and everything attached, after confirmation, then reloads
        /// the list unfiltered by name.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            O_Client client = null;
            Guid o_ClientRid = Guid.Empty;
            if (this.bindingSource1.Current != null)
            {
                o_ClientRid = (this.bindingSource1.Current as filter_class).Client_RID;
                if (MessageBox.Show("Подтверждаете удаление карточки из базы данных ?\r\n\r\nВсе данные, привязанные к карточке награждаемого будут удалены.", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.Cancel)
                {
                    Model1 context = utils.get_context();
                    // First throws if the person no longer exists in the database.
                    client = context.O_Client.Where(c => c.Client_RID == o_ClientRid).First();
                    // Deferred query: it is run each time it is enumerated, not held as a list.
                    IQueryable<O_Representation> representations = context.O_Representation.Where(r => r.Client_Rid == client.Client_RID);
                    foreach (O_Representation representation in representations)
                    {
                        foreach (O_RepresentationPoint point in context.O_RepresentationPoint.Where(rp => rp.O_RepresentationID == representation.O_RepresentationID))
                        {
                            context.O_RepresentationPoint.Remove(point);
                        }
                    }
                    // Points are saved as removed before their representations are removed, then
                    // representations, award cards and finally the person, so no row is deleted
                    // while rows under it remain.
                    context.SaveChanges();
                    // The query is run again here rather than reused from memory. It still
                    // returns the client's representations, because only their points have been
                    // removed so far.
                    foreach (O_Representation representation in representations)
                    {
                        context.O_Representation.Remove(representation);
                    }
                    context.SaveChanges();
                    foreach (O_Uchkarta uchkarta in context.O_Uchkarta.Where(uc => uc.Client_Rid == client.Client_RID))
                    {
                        context.O_Uchkarta.Remove(uchkarta);
                    }
                    context.SaveChanges();
                    context.O_Client.Remove(client);
                    context.SaveChanges();
                    this.update_filter("");
                }
            }
        }

        /// <summary>
        /// Passes the stored period into the reports dialog and copies it back after the dialog
        /// closes, whatever the result.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            Отчеты отчеты = new Отчеты();
            отчеты.отчет_параметры.from = this.отчеты_параметры.from;
            отчеты.отчет_параметры.to = this.отчеты_параметры.to;
            отчеты.ShowDialog();
            this.отчеты_параметры.from = отчеты.отчет_параметры.from;
            this.отчеты_параметры.to = отчеты.отчет_параметры.to;
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reloads with the current name box text, unlike update_filter(""), which drops the name
        /// filter.
        /// </summary>
        private void update_itogo_filter()
        {
            this.update_filter(this.textBox1.Text);
        }

        /// <summary>
        /// Fills the list with a row for each award record of a person, and a row for a person
        /// with none, through the filter settings; text, when given, is a part of the full name.
        /// </summary>
        private void update_filter(string text)
        {
            Model1 context = utils.get_context();
            // Left joins via DefaultIfEmpty give one row per award card and one row for a person
            // with no card; a person with two cards yields two rows. The casts to nullable keys
            // let the joins match the nullable foreign keys.
            var query = from c in context.O_Client
                        join u in context.O_Uchkarta on c.Client_RID equals u.Client_Rid into cards
                        from u in cards.DefaultIfEmpty()
                        join n in context.M_Nagr on u.M_NagrID equals n.M_NagrID into nagrs
                        from n in nagrs.DefaultIfEmpty()
                        join f in context.O_Factory on u.O_FactoryID equals (Guid?) f.O_FactoryID into factories
                        from f in factories.DefaultIfEmpty()
                        join p in context.M_OrgPower on u.M_OrgPowerID equals (int?) p.M_OrgPowerID into powers
                        from p in powers.DefaultIfEmpty()
                        join t in context.M_Territory on c.M_TerritoryID equals (Guid?) t.M_TerritoryID into territories
                        from t in territories.DefaultIfEmpty()
                        select new { c, u, nagr_name = n.Name, M_NagrVid = (int?) n.M_NagrVidID, factory_name = f.Name, orgpower_name = p.Name, terr = t.Name_Ip };
            // AsEnumerable makes every step after this run in memory, so all joined rows are read
            // and then filtered here. The null checks on r.u handle the card-less rows, which get
            // 0 for M_NagrID and M_NagrVid. Trim removes the edge spaces left when a name part is
            // empty or null: "A", "B", null gives "A B ".Trim(), which is "A B".
            IEnumerable<filter_class> rows = query.AsEnumerable().Select(r => new filter_class {
                Client_RID = r.c.Client_RID,
                FIO = (r.c.FstName + " " + r.c.Name + " " + r.c.SecName).Trim(),
                birthday = r.c.Birthday,
                terr = r.terr,
                O_UchKartaID = r.u == null ? (Guid?) null : r.u.O_UchKartaID,
                M_NagrID = r.u == null ? 0 : r.u.M_NagrID,
                M_NagrVid = r.M_NagrVid ?? 0,
                nagr_name = r.nagr_name,
                DateUkaz = r.u == null ? null : r.u.DateUkaz,
                NumUkaz = r.u == null ? null : r.u.NumUkaz,
                O_FactoryID = r.u == null ? null : r.u.O_FactoryID,
                factory_name = r.factory_name,
                M_OrgPowerID = r.u == null ? null : r.u.M_OrgPowerID,
                orgpower_name = r.orgpower_name
            });
            // Rows with no decree date, card-less people among them, always pass; otherwise both
            // bounds are inclusive and a null bound is open, so a card dated one day before _from
            // is dropped.
            rows = rows.Where(r => !r.DateUkaz.HasValue || ((!this.параметры._from.HasValue || r.DateUkaz >= this.параметры._from) && (!this.параметры._to.HasValue || r.DateUkaz <= this.параметры._to)));
            // With a specific award chosen, card-less rows (M_NagrID 0) drop out unless the chosen
            // id is 0; the kind filter below works the same way.
            if (this.параметры.M_NagrID != -1)
            {
                rows = rows.Where(r => r.M_NagrID == this.параметры.M_NagrID);
            }
            if (this.параметры.M_NagrVidID != -1)
            {
                rows = rows.Where(r => r.M_NagrVid == this.параметры.M_NagrVidID);
            }
            // Rows with no factory never equal a non-empty id, so they drop out.
            if (this.параметры.O_FactoryID != Guid.Empty)
            {
                rows = rows.Where(r => r.O_FactoryID == this.параметры.O_FactoryID);
            }
            // With list {0, 5}, a row with no ordering body passes through check_pr, 5 passes
            // through Contains and 7 is dropped.
            if (this.параметры.orgpower_checked_indexes.Count > 0)
            {
                rows = rows.Where(r => this.check_pr(r.M_OrgPowerID) || (r.M_OrgPowerID.HasValue && this.параметры.orgpower_checked_indexes.Contains(r.M_OrgPowerID.Value)));
            }
            // Matches the trimmed text anywhere in the full name, ignoring case under the current
            // culture; text of only spaces trims to empty, which IndexOf finds at 0, so every row
            // passes.
            if (!string.IsNullOrEmpty(text))
            {
                rows = rows.Where(r => r.FIO.IndexOf(text.Trim(), StringComparison.CurrentCultureIgnoreCase) >= 0);
            }
            // Sorting comes before Take, so the 500 kept are the first by name.
            rows = rows.OrderBy(r => r.FIO);
            if (this.параметры.показать_500)
            {
                rows = rows.Take(500);
            }
            // ToList runs the database query and all the filters above.
            List<filter_class> list = rows.ToList();
            this.bindingSource1.Position = 0;
            this.bindingSource1.DataSource = list;
            // The total counts the rows shown, so it is at most 500 when показать_500 is set.
            this.label6.Text = "Итого : " + list.Count;
        }

        private void выгрузкаToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void выходToolStripMenuItem_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Bound to the Закрыть item of the first menu.
        /// </summary>
        private void выходToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Ctrl+Insert runs the toolbar add; the toolbar handlers do not use their arguments, so
        /// passing nulls is enough.
        /// </summary>
        private void добавитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButton1_Click(null, null);
        }

        /// <summary>
        /// Ctrl+Delete runs the toolbar delete with its confirmation.
        /// </summary>
        private void удалитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButton2_Click(null, null);
        }

        private void фильтрToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButton4_Click(null, null);
        }

        private void загрузкаToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void настройкиToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Ctrl+R opens the reports dialog with the stored period.
        /// </summary>
        private void отчетностьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButton3_Click(null, null);
        }

        private void оПрограммеToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// F1 shows the about box modally.
        /// </summary>
        private void оПрограммеToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            new AboutBox1().ShowDialog();
        }

        private void импортИзXLSToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On first activation sets the title from the OBJECT_NAME app setting and the assembly
        /// version, replaces the date range with a fixed start date and the current time, maximizes
        /// the window and loads the list without a name filter.
        /// </summary>
        private void фильтр_Activated(object sender, EventArgs e)
        {
            if (!this.activated)
            {
                this.activated = true;
                this.Text = "ПК ''Награды'' - " + ConfigurationSettings.AppSettings["OBJECT_NAME"] + " - v." + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                this.b_init_controls = false;
                this.параметры._from = new DateTime(2017, 1, 1);
                this.параметры._to = DateTime.Now;
                base.WindowState = FormWindowState.Maximized;
                this.update_filter("");
            }
        }

        private void фильтр_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.checkedListBox1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// The list is not reloaded afterwards, so changed reference names show only after the next
        /// reload.
        /// </summary>
        private void справочникиToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Справочники().ShowDialog();
        }

        /// <summary>
        /// Enter, seen here as '\r', runs the name search; other keys just edit the text.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.update_filter(this.textBox1.Text);
            }
        }

        /// <summary>
        /// The clear button next to the name box empties it and reloads the list without a name
        /// filter.
        /// </summary>
        private void button4_Click_1(object sender, EventArgs e)
        {
            this.textBox1.Text = string.Empty;
            this.update_filter(this.textBox1.Text);
        }
    }
}
