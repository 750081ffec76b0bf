/*
 * The listing walkers. WebCastList keeps the list row, logs to ListLog.txt and, when a walk
 * finishes, adds an item for each episode link on the page that no item holds yet.
 * Two listing walkers that each set a start address and an accepted address, then act on State
 * each time MyNextStep is called. WebCastList2 finishes at state 1, while WebCastList1 first
 * clicks the headlines checkbox at state 1 and finishes at state 2.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using mshtml;

namespace WebCastHelper.Classes
{
    public abstract class WebCastList : WebCast
    {
        public cleodbDataSet.ListRow listrow;

        public WebCastList(WebBrowser webBrowser, cleodbDataSet.ListRow listrow, NotifyIcon notifyIcon)
            : base(webBrowser, listrow, notifyIcon)
        {
            this.listrow = listrow;
        }

        protected override void MyFinish()
        {
            foreach (HtmlElement anchor in webBrowser.Document.Links)
            {
                string link = anchor.GetAttribute("href");
                if (link.Contains("episode") && !DataCenter.DataSet.item.Cast<brinoraDataSet.itemRow>().Any(row => row.link == link))
                {
                    DataCenter.DataSet.item.AdditemRow(link, 0, false, false, null);
                }
            }
        }

        protected override string logFileName
        {
            get { return "ListLog.txt"; }
        }
    }

    public class WebCastList2 : WebCastList
    {
        public WebCastList2(WebBrowser webBrowser, cleodbDataSet.ListRow listrow, NotifyIcon notifyIcon)
            : base(webBrowser, listrow, notifyIcon)
        {
            firstURL = "http://www.microsoft.com/china/technet/webcasts/download.mspx";
            expectedURL = new string[] {"http://www.microsoft.com/china/technet/webcasts/download.mspx"};
        }

        protected override void MyNextStep()
        {
            switch (this.State)
            {
                case 1:
                    FinishStep();
                    break;
                default:
                    // Any State other than 1 throws, so this walker has a single step.
                    throw new Exception("状态错误！");
            }
        }
    }

    public class WebCastList1 : WebCastList
    {
        public WebCastList1(WebBrowser webBrowser, cleodbDataSet.ListRow listrow, NotifyIcon notifyIcon)
            : base(webBrowser, listrow, notifyIcon)
        {
            firstURL = "http://www.microsoft.com/china/msdn/events/webcasts/shared/webcast/downloadarchive.aspx";
            expectedURL = new string[] {"http://www.microsoft.com/china/msdn/events/webcasts/shared/webcast/downloadarchive.aspx"};
        }

        protected override void MyNextStep()
        {
            switch (this.State)
            {
                case 1:
                    // Finishing comes at state 2, after state 1 has clicked the checkbox.
                    step1();
                    break;
                case 2:
                    FinishStep();
                    break;
                default:
                    throw new Exception("状态错误！");
            }
        }

        private void step1()
        {
            try
            {
                string elementID = "AllHeadlinesCheckBox";
                // The element is looked up by id; on a page without it the lookup gives null, the
                // click throws, and the catch passes the exception on.
                HtmlElement element = this.webBrowser.Document.All[elementID];

                ((HTMLInputElementClass)element.DomElement).click();
            }
            catch (Exception e)
            { throw e; }
        }
    }
}
