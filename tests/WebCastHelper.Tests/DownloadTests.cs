/*
 * Tests of downloading files: 下载文件 in the main window runs FileLoader with FileDownloader1
 * against the stand-in sites.
 */
using System.IO;
using WebCastHelper.Classes;
using Xunit;

namespace WebCastHelper.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// The tests expect links under this base to give fixed contents, such as "video of episode
        /// 1001\n" for 1001a.wmv. They expect missing.wmv to fail.
        /// </summary>
        const string Files = "http://download.microsoft.com/download/webcast/";

        static brinoraDataSet.itemRow Item(int rank, params string[] links)
        {
            brinoraDataSet.itemRow item = DataCenter.DataSet.item.AdditemRow("http://www.mswebcast.com.cn/transfer/episode.aspx?id=" + rank, rank, true, false, null);
            foreach (string link in links)
            {
                // Each link row takes the item's rank, as the rows the item loader writes do in
                // WalkTests.
                DataCenter.DataSet.link.AddlinkRow(item, link, rank, false, false);
            }
            return item;
        }

        static void Download(Window window)
        {
            // The download counts as finished once DataCenter.IsFileUpdaterRun is false again.
            window.Click("下载文件", () => !DataCenter.IsFileUpdaterRun);
        }

        [Fact]
        public void SavesTheLinksOfARankedItemAndShowsItsProgress()
        {
            using (Window window = new Window())
            {
                brinoraDataSet.itemRow item = Item(1, Files + "1001a.wmv", Files + "1001b.zip");
                Download(window);
                Assert.Equal("video of episode 1001\n", File.ReadAllText(Path.Combine(window.SaveDir, "1001a.wmv")));
                Assert.Equal("slides of episode 1001\n", File.ReadAllText(Path.Combine(window.SaveDir, "1001b.zip")));
                // Exactly two files must be present, so nothing else, such as a partly written
                // file, may be left in the save folder.
                Assert.Equal(2, Directory.GetFiles(window.SaveDir).Length);
                // The progress reads as finished links over all links of the item. Here both links
                // are saved, which gives "2/2".
                Assert.Equal("2/2", item.filedownloadprogress);
            }
        }

        [Fact]
        public void MarksLinksItCannotFetchAndGoesOn()
        {
            using (Window window = new Window())
            {
                // The items are added with ranks 3, 2 and 1. The item on the other host and the
                // one whose file is missing both fail, yet the rank 1 item is still downloaded
                // afterwards.
                brinoraDataSet.itemRow otherHost = Item(3, "http://download.mswebcast.com.cn/2002.zip");
                brinoraDataSet.itemRow missing = Item(2, Files + "missing.wmv");
                brinoraDataSet.itemRow good = Item(1, Files + "2002.wmv");
                Download(window);
                Assert.True(otherHost.GetlinkRows()[0].isError);
                Assert.Equal("目前不能下载这种格式的文件。", otherHost.RowError);
                Assert.True(missing.GetlinkRows()[0].isError);
                Assert.False(missing.GetlinkRows()[0].downloaded);
                Assert.True(good.GetlinkRows()[0].downloaded);
                Assert.True(File.Exists(Path.Combine(window.SaveDir, "2002.wmv")));
            }
        }

        [Fact]
        public void KeepsALocalFileOfTheRemoteSizeAndReplacesOneOfAnotherSize()
        {
            using (Window window = new Window())
            {
                // This file has the remote file's length, so it is kept as it is, which fits
                // GetFileSize defaulting to true. "old" has 3 bytes, so that file is replaced. The
                // kept file still counts toward "2/2".
                string sameSize = new string('x', "video of episode 1001\n".Length);
                File.WriteAllText(Path.Combine(window.SaveDir, "1001a.wmv"), sameSize);
                File.WriteAllText(Path.Combine(window.SaveDir, "1001b.zip"), "old");
                brinoraDataSet.itemRow item = Item(1, Files + "1001a.wmv", Files + "1001b.zip");
                Download(window);
                Assert.Equal(sameSize, File.ReadAllText(Path.Combine(window.SaveDir, "1001a.wmv")));
                Assert.Equal("slides of episode 1001\n", File.ReadAllText(Path.Combine(window.SaveDir, "1001b.zip")));
                Assert.Equal("2/2", item.filedownloadprogress);
            }
        }
    }
}
