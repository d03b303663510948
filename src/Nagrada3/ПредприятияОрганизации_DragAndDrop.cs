/*
 * Asks which of two enterprises to keep when one is dropped onto the other. The caller sets v1 and
 * v2 before showing the form and reads result afterwards. The form changes no data itself.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using nagrada3_vs2010net4cs.Universal_Tables;

namespace Nagrada3
{
    /// <summary>
    /// Объединение двух предприятий: v1 перетащено на v2. result 1 оставляет v2, result 2
    /// оставляет v1, 0 ничего не меняет.
    /// </summary>
    public class ПредприятияОрганизации_DragAndDrop : Form
    {
        public Guid v1;
        public Guid v2;
        public int result = 0;

        private Label label1;
        private Label label2;
        private Label label3;
        private Button button1;
        private Button button2;
        private Button button3;

        public ПредприятияОрганизации_DragAndDrop()
        {
            InitializeComponent();
        }

        private void ПредприятияОрганизации_DragAndDrop_Load(object sender, EventArgs e)
        {
            ContextIdentity context = new ContextIdentity();
            // A separate context is opened just to read the two names. First throws when no
            // O_Factory row matches an ID.
            label1.Text = "1) " + context.O_Factory.Where(f => f.O_FactoryID == v1).First().Name;
            label2.Text = "2) " + context.O_Factory.Where(f => f.O_FactoryID == v2).First().Name;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // «Оставить 2)» gives 1 and «Оставить 1)» gives 2; Отмена leaves 0.
            result = 1;
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            result = 2;
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Size = new System.Drawing.Size(480, 30);
            this.label3.Text = "Объединить предприятия. Карточки и представления удаляемого предприятия перейдут к оставленному.";
            this.label1.Location = new System.Drawing.Point(12, 45);
            this.label1.Size = new System.Drawing.Size(480, 20);
            this.label2.Location = new System.Drawing.Point(12, 70);
            this.label2.Size = new System.Drawing.Size(480, 20);
            this.button1.Location = new System.Drawing.Point(12, 100);
            this.button1.Size = new System.Drawing.Size(150, 23);
            this.button1.Text = "Оставить 2)";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new System.Drawing.Point(170, 100);
            this.button2.Size = new System.Drawing.Size(150, 23);
            this.button2.Text = "Оставить 1)";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button3.DialogResult = DialogResult.Cancel;
            this.button3.Location = new System.Drawing.Point(417, 100);
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.Text = "Отмена";
            this.CancelButton = this.button3;
            this.ClientSize = new System.Drawing.Size(504, 135);
            this.Controls.AddRange(new Control[] { this.label3, this.label1, this.label2, this.button1, this.button2, this.button3 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Объединение предприятий";
            this.Load += new EventHandler(this.ПредприятияОрганизации_DragAndDrop_Load);
        }
    }
}
