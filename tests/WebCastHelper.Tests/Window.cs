/*
 * Test helper: the program's main window, shown in a new working folder with an empty DataSet and
 * a new LocalSaveDir, whose toolbar commands are clicked as a user clicks them.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WebCastHelper.Classes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebCastHelper.Tests
{
    public class Window : IDisposable
    {
        public MainForm Form;
        public string SaveDir = NewFolder();

        public Window()
        {
            Environment.CurrentDirectory = NewFolder();
            Settings1.Default["LocalSaveDir"] = SaveDir;
            DataCenter.DataSet.Clear();
            DataCenter.IsItemUpdaterRun = DataCenter.IsFileUpdaterRun = false;
            Form = new MainForm();
            Form.Show();
        }

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        // Clicks a toolbar command, then runs the message loop until done() holds, for 30 seconds at most.
        public void Click(string command, Func<bool> done)
        {
            Form.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(item => item.Text == command).PerformClick();
            for (DateTime end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
            }
            Assert.True(done(), command + " did not finish");
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }
}
