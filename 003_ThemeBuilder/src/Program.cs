/*
 * Runs the FoxyVSD form as the main window, on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace ThemeBuilder
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FoxyVSD());
        }
    }
}
