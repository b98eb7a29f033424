using System;
using System.Windows.Forms;

namespace SM_GPS_Konverter
{
    static class Program
    {
        /// <summary>
        /// Starts the main window and returns when its message loop ends.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
