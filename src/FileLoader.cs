/*
 * Works through the file download queue one link at a time. BeginLoad checks connectivity, sets
 * the file runner's busy flag and picks the highest-ranked pending link. It wraps that link in a
 * downloader chosen by its prefix and calls DownLoad synchronously. The Finish handler starts the
 * next link before it forwards Finish for the current one. The busy flag is cleared only when no
 * pending link remains.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace WebCastHelper.Classes
{
	public class FileLoader: Loader
	{
        FileDownloader fileDown1; //声明一个线程

        public FileLoader(NotifyIcon notifyIcon)
            : base(notifyIcon)
        {
        }
        #region CanStart
        protected override bool CanStart
        {
            get
            {
                return !DataCenter.IsFileUpdaterRun; //判断线程是否在运行
            }
        }
        #endregion

        #region getFileDownloader
        private FileDownloader getFileDownloader()
        {
            DataRow[] dr = DataCenter.DataSet.link.Select("downloaded=false and isError=false and Rank>0", "Rank DESC");
            if (dr != null && dr.Length > 0)
            {
                brinoraDataSet.linkRow linkRow = (brinoraDataSet.linkRow)dr[0];
                DataCenter.CurrentLink = linkRow;
                linkRow.RowError = "正在文件。。。";
                linkRow.itemRow.RowError = "正在下载文件...{ " + System.DateTime.Now.ToString() + " }";

                // Only one link prefix is supported. Any other link is marked failed, its item
                // gets a message, and the search recurses to the next candidate.
                if (linkRow.downloadlink.StartsWith("http://download.microsoft.com"))
                {
                    return new FileDownloader1(linkRow, base.notifyIcon) { URL = linkRow.downloadlink };
                }
                else
                {
                    linkRow.isError = true;
                    linkRow.itemRow.RowError = "目前不能下载这种格式的文件。";
                    return this.getFileDownloader();
                }
            }
            return null;
        }
        #endregion

        protected override void BeginLoad()
        {
            if (!Helper.IsOnline())
            {
                return;
            }
            DataCenter.IsFileUpdaterRun = true;
            fileDown1 = this.getFileDownloader();
            if (fileDown1 != null)
            {
                OnBegining(new WebCastEventArgs(fileDown1.linkrow)); //被下载的文件状态是只读的
                //所以需要改变属性来选择线程。只被改变属性执行下面的循环时，因为他修改为能下载的状态
                //下面线程是完成下载操作

                fileDown1.Finish += delegate(object senderFinish, WebCastEventArgs eFinish)//用于control的支持
                {
                    // DownLoad runs on this same call stack, so each finished file nests another
                    // BeginLoad call. As a result, this loader's Finish events are raised in
                    // reverse order of completion.
                    this.BeginLoad();
                    OnFinish(new WebCastEventArgs(eFinish.Item));//被下载的文件是支持事件
                };
                fileDown1.DownLoad();
            }
            else
            {
                //得到FileDownloader线程完了的话，线程循环结束
                DataCenter.IsFileUpdaterRun = false;
            }
        }
    }
}
