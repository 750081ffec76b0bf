/*
 * Specialises the page walker for one episode row. The row is kept as item, its link becomes the
 * first page to open, and walk steps are logged to ItemLog.txt.
 * The walk finishes on that first page: each download address on it becomes a link row of the
 * item, with the item's Rank, and the item is marked downloaded. WebCastItem1 and WebCastItem2
 * accept the pages of the two sites.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;

namespace WebCastHelper.Classes
{
    public abstract class WebCastItem : WebCast
    {
        public brinoraDataSet.itemRow item;

        #region Constructor
        public WebCastItem(WebBrowser webBrowser, brinoraDataSet.itemRow item, NotifyIcon notifyIcon)
            : base(webBrowser, item, notifyIcon)
        {
            //WebCastItem是又WebCast派生过来的，所以这个继承的构造子WebCast以webBrowser, item, notifyIcon来运行。
            this.item = item;  //这个itemrow是本类WebCastItem的，所以是从调用类继承过来的
            firstURL = item.link; //WebCastItem自身的字段，从父类继承来的itemrow，也就是参数item
        }
        #endregion

        protected override void MyNextStep()
        {
            switch (this.State)
            {
                case 1:
                    FinishStep();
                    break;
                default:
                    throw new Exception("状态错误！");
            }
        }

        protected override void MyFinish()
        {
            foreach (HtmlElement anchor in webBrowser.Document.Links)
            {
                string link = anchor.GetAttribute("href");
                if (link.StartsWith("http://download."))
                {
                    DataCenter.DataSet.link.AddlinkRow(item, link, item.Rank, false, false);
                }
            }
            item.downloaded = true;
        }

        protected override string logFileName
        {
            get { return "ItemLog.txt"; }
        }
    }

    public class WebCastItem1 : WebCastItem
    {
        public WebCastItem1(WebBrowser webBrowser, brinoraDataSet.itemRow item, NotifyIcon notifyIcon)
            : base(webBrowser, item, notifyIcon)
        {
            expectedURL = new string[] {"http://www.microsoft.com/china/msdn/events/webcasts/shared/webcast/episode.aspx"};
        }
    }

    public class WebCastItem2 : WebCastItem
    {
        public WebCastItem2(WebBrowser webBrowser, brinoraDataSet.itemRow item, NotifyIcon notifyIcon)
            : base(webBrowser, item, notifyIcon)
        {
            expectedURL = new string[] {"http://www.mswebcast.com.cn"};
        }
    }
}
