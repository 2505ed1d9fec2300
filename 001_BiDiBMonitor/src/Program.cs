/*
 * Starts the Windows Forms application: sets visual styles and GDI text rendering, then runs
 * MainForm's message loop until it closes.
 */
using System;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
