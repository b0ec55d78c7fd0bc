/*
 * Starts the Windows Forms message loop with fMain as the main window.
 */
using System;
using System.Windows.Forms;

namespace PocketCalnorix
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new fMain());
        }
    }
}
