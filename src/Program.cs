/*
 * Starts the program: the main window on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace WebCastHelper
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
