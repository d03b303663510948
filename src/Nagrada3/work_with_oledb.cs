/*
 * Shows an exception's message to the user in a modal error box with one OK button.
 */
using System;
using System.Windows.Forms;

namespace Nagrada3
{
    public static class work_with_oledb
    {
        public static void show_err_exception(Exception exception)
        {
            MessageBox.Show(exception.Message, "Ошибка !", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
