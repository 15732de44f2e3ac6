/*
 * Runs the Windows Forms message loop on the main window, FrmMain.
 */
using System;
using System.Windows.Forms;

namespace GenericHid
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FrmMain());
        }
    }
}
