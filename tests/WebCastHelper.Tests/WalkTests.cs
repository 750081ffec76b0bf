/*
 * Tests of walking pages in the main window's WebBrowser, through the stand-in engine
 * and sites: TechNet列表 (WebCastList2) and 获取链接 (WebCastItemLoader with WebCastItem1/2).
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WebCastHelper.Classes;
using Xunit;

namespace WebCastHelper.Tests
{
    public class WalkTests
    {
        [Fact]
        public void TechNetListAddsTheListingsEpisodesOnce()
        {
            using (Window window = new Window())
            {
                int pages = 0;
                // This handler is added after MainForm's own, so by the time pages reaches 1, the
                // walker has already handled that page.
                window.Form.Controls.OfType<WebBrowser>().Single().DocumentCompleted += delegate { pages++; };
                // The first page walked is enough to add the three episodes in the order they
                // appear on the listing.
                window.Click("TechNet列表", () => pages == 1);
                string[] episodes = DataCenter.DataSet.item.Rows.Cast<DataRow>().Select(row => (string)row["link"]).ToArray();
                Assert.Equal(new[] {
                    "http://www.microsoft.com/china/msdn/events/webcasts/shared/webcast/episode.aspx?newsid=1001",
                    "http://www.mswebcast.com.cn/transfer/episode.aspx?id=2002",
                    "http://www.webcasts.example/episode/3003" }, episodes);

                // The second click starts a new walker on the same listing. The count stays 3, so
                // episodes already present are not added again.
                window.Click("TechNet列表", () => pages == 2);
                Assert.Equal(3, DataCenter.DataSet.item.Count);
            }
        }

        [Fact]
        public void CollectingLinksWalksTheRankedItemsHighestFirst()
        {
            using (Window window = new Window())
            {
                // The items are added out of rank order: 5, 2, 0 and 3. The rank 5 item on the
                // unknown host is marked as an error and gets no links. The rank 0 item is passed
                // over and left not downloaded.
                brinoraDataSet.itemRow unknown = DataCenter.DataSet.item.AdditemRow("http://www.webcasts.example/episode/3003", 5, false, false, null);
                brinoraDataSet.itemRow msdn = DataCenter.DataSet.item.AdditemRow("http://www.microsoft.com/china/msdn/events/webcasts/shared/webcast/episode.aspx?newsid=1001", 2, false, false, null);
                brinoraDataSet.itemRow unranked = DataCenter.DataSet.item.AdditemRow("http://www.microsoft.com/china/msdn/events/webcasts/shared/webcast/episode.aspx?newsid=1002", 0, false, false, null);
                brinoraDataSet.itemRow mswebcast = DataCenter.DataSet.item.AdditemRow("http://www.mswebcast.com.cn/transfer/episode.aspx?id=2002", 3, false, false, null);
                // The walk counts as finished once the item loader clears
                // DataCenter.IsItemUpdaterRun.
                window.Click("获取链接", () => !DataCenter.IsItemUpdaterRun);

                Assert.True(unknown.isError);
                Assert.Empty(unknown.GetlinkRows());
                Assert.Empty(unranked.GetlinkRows());
                Assert.False(unranked.downloaded);
                Assert.True(mswebcast.downloaded && msdn.downloaded);
                // Each link row carries its item's rank, and the rows come out rank 3 first, then
                // rank 2. The rank 3 item gives three links, including one on another host, which
                // DownloadTests shows cannot be downloaded.
                Assert.Equal(new[] {
                    "3 http://download.microsoft.com/download/webcast/2002.wmv",
                    "3 http://download.microsoft.com/download/webcast/missing.wmv",
                    "3 http://download.mswebcast.com.cn/2002.zip",
                    "2 http://download.microsoft.com/download/webcast/1001a.wmv",
                    "2 http://download.microsoft.com/download/webcast/1001b.zip" },
                    DataCenter.DataSet.link.Rows.Cast<DataRow>().Select(row => row["Rank"] + " " + row["downloadlink"]).ToArray());
            }
        }
    }
}
