/*
 * Shows a fixed-size About dialog. Its constructor fills the caption, the title and version labels
 * and the read-only description from the running assembly's title, version and description
 * attributes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Nagrada3
{
    /// <summary>
    /// О программе: название, версия и описание из атрибутов сборки.
    /// </summary>
    public class AboutBox1 : Form
    {
        private Label labelProductName;
        private Label labelVersion;
        private TextBox textBoxDescription;
        private Button okButton;

        public AboutBox1()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The assembly must carry a title attribute: without one, GetCustomAttribute returns
            // null and reading Title throws.
            string title = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute))).Title;
            this.Text = "О программе " + title;
            this.labelProductName.Text = title;
            this.labelVersion.Text = "Версия " + assembly.GetName().Version.ToString();
            this.textBoxDescription.Text = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute))).Description;
        }

        /// <summary>
        /// The OK button carries DialogResult.Cancel and is both the accept and the cancel button,
        /// so Enter and Escape both close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelProductName = new Label();
            this.labelVersion = new Label();
            this.textBoxDescription = new TextBox();
            this.okButton = new Button();
            this.labelProductName.Location = new System.Drawing.Point(12, 12);
            this.labelProductName.Size = new System.Drawing.Size(360, 17);
            this.labelVersion.Location = new System.Drawing.Point(12, 35);
            this.labelVersion.Size = new System.Drawing.Size(360, 17);
            this.textBoxDescription.Location = new System.Drawing.Point(12, 60);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.Size = new System.Drawing.Size(360, 80);
            this.okButton.DialogResult = DialogResult.Cancel;
            this.okButton.Location = new System.Drawing.Point(297, 150);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(384, 185);
            this.Controls.AddRange(new Control[] { this.labelProductName, this.labelVersion, this.textBoxDescription, this.okButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
