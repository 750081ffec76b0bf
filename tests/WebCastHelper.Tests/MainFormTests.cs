/*
 * Tests of the start: the main window shows the items of the brinora.xml it finds and writes the
 * file back when it closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WebCastHelper;
using WebCastHelper.Classes;
using Xunit;

namespace WebCastHelper.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void ShowsTheSavedItemsAndWritesThemBackOnClose()
        {
            // In a new working folder, the relative brinora.xml is read from and written to this
            // test's own folder.
            Environment.CurrentDirectory = Window.NewFolder();
            // Clearing the static DataSet drops rows left by earlier tests, which would otherwise
            // show in the grid and be written back.
            DataCenter.DataSet.Clear();
            brinoraDataSet saved = new brinoraDataSet();
            saved.item.AdditemRow("http://www.mswebcast.com.cn/episode/1", 3, false, false, null);
            saved.WriteXml("brinora.xml");

            using (MainForm form = new MainForm())
            {
                form.Show();
                // Running the message loop once lets the grid build its rows before they are
                // counted.
                Application.DoEvents();
                Assert.Equal(1, form.Controls.OfType<DataGridView>().Single().Rows.Count);
                // The edit is made after loading, so the check proves the close writes the current
                // DataSet rather than the file as it was read.
                DataCenter.DataSet.item[0].Rank = 5;
                form.Close();
            }

            brinoraDataSet written = new brinoraDataSet();
            written.ReadXml("brinora.xml");
            Assert.Equal(1, written.item.Count);
            Assert.Equal(5, written.item[0].Rank);
        }
    }
}
