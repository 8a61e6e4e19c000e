/*
 * Starts the Windows Forms application, allowing only one running instance through a named mutex.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using Torvomex.Library;

namespace AllBenchEUI
{
    static class Program
    {
        static Mutex m_Mutex;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool allowAccess = false;

            //check if the app is already running
            m_Mutex = new Mutex(true, "AllBenchEUIMutex", out allowAccess);

            // A second launch finds the mutex held and exits without showing a window.
            if (allowAccess == true)
                Application.Run(new MainForm());
        }
    }
}
