/*
 * Works through the episode queue one row at a time. BeginLoad checks connectivity, sets the item
 * runner's busy flag, picks the highest-ranked pending item and hands it to a page walker chosen
 * by its link. It then starts the walker, and the walker's Finish runs BeginLoad again for the
 * next item. The busy flag is cleared only when no pending item remains, so CanStart blocks a
 * second chain. Next forwards browser progress to the current walker.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace WebCastHelper.Classes
{
	public class WebCastItemLoader: Loader
	{
		protected WebBrowser webBrowser;
		WebCastItem webitem1;

        public WebCastItemLoader(WebBrowser webBrowser, NotifyIcon notifyIcon)
            : base(notifyIcon)
        {
            this.webBrowser = webBrowser;
            this.notifyIcon = notifyIcon;
        }
        #region CanStart
        //装入开始函数的指定
        protected override bool CanStart
        {
            get
            {
                return !DataCenter.IsItemUpdaterRun; //判断线程是否在运行
            }
        }
        #endregion

        #region getLoadItem
        //得到需要的itme，也就是需要的对应的WebCastItem线程
        private WebCastItem getLoadItem()
        {
            // An item is pending when it is not downloaded, not failed and has a Rank above zero;
            // the highest Rank comes first.
            System.Data.DataRow[] dr = DataCenter.DataSet.item.Select("downloaded=false and isError=false and Rank>0", "Rank DESC");
            if (dr != null && dr.Length > 0)
            {
                brinoraDataSet.itemRow itemRow = (brinoraDataSet.itemRow)dr[0];
                DataCenter.CurrentItem = itemRow;

                itemRow.RowError = "正在下载链接...{ " + System.DateTime.Now.ToString() + " }";

                //根据不同的网址起不用的称
                if (itemRow.link.StartsWith("http://www.microsoft.com/china/msdn/events/webcasts/shared/webcast/episode.aspx"))
                {
                    return new WebCastItem1(webBrowser, itemRow, notifyIcon);
                }
                else if (itemRow.link.StartsWith("http://www.mswebcast.com.cn"))
                {
                    return new WebCastItem2(webBrowser, itemRow, notifyIcon);
                }
                else
                {
                    // An unrecognised link is marked failed so the next Select excludes it, and
                    // the recursion moves on until one link matches or no candidate is left.
                    itemRow.isError = true;
                    return this.getLoadItem();
                }
            }
            return null;
        }
        #endregion

        #region Next
        //线程中切换到下一个webpage
        public void Next()
        {
            // Requires that BeginLoad has already set webitem1.
            webitem1.Next();
        }
        #endregion

        //装入开始函数的指定
        #region BeginLoad
        protected override void BeginLoad()
        {
            if (!Helper.IsOnline())  //判断是否有可使用的网络连接
            {
                // Going offline returns before the busy flag is set, so a later Start can try
                // again.
                return;
            }

            DataCenter.IsItemUpdaterRun = true;
            webitem1 = getLoadItem(); //得到WebCastItem线程

            if (webitem1 != null)
            {
                OnBegining(new WebCastEventArgs(webitem1.item)); //被下载的文件是支持事件

                webitem1.Finish += delegate(object senderFinish, WebCastEventArgs eFinish)  //用于control的支持
                {
                    OnFinish(new WebCastEventArgs(webitem1.item));//被下载的文件是支持事件
                    // The next item is chained from the finish handler, and the recursion ends
                    // when getLoadItem returns null.
                    this.BeginLoad();
                };                                          

                webitem1.GoFirst();
            }
            else
            {
                DataCenter.IsItemUpdaterRun = false;  //得到WebCastItem线程完了的话，线程循环结束
            }
        }
        #endregion 
    }
}
