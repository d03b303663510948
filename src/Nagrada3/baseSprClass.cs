using System.Windows.Forms;

namespace Nagrada3
{
    /// <summary>
    /// Базовый класс для форм справочников
    /// </summary>
    public class baseSprClass
    {
        /// <summary>
        /// Starts at zero; any other mode must be set before the form is shown.
        /// </summary>
        public int mode = 0;
        /// <summary>
        /// Defaults to Cancel, so a form closed without setting it reads as cancelled.
        /// </summary>
        public DialogResult result = DialogResult.Cancel;
    }
}
