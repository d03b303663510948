/*
 * Starts the Windows Forms application on an STA thread with visual styles and runs Main2 as its
 * main window.
 */
using System;
using System.Windows.Forms;

namespace Nagrada3
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main2());
        }
    }
}
