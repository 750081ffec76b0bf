/*
 * Downloads the file for one link row into the configured local folder. The file name is the text
 * after the last slash of the link. An existing file is kept when its size equals the remote size.
 * Otherwise the link is fetched into a temporary file with a GUID name and then moved into place.
 * A local file of another size is replaced, and a failed transfer marks the link isError.
 * Afterwards the parent item's progress is rewritten as downloaded links over total links, and
 * Begining and Finish bracket the whole run.
 */
using System;
using System.Data;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace WebCastHelper.Classes
{
	public class FileDownloader1 : FileDownloader
	{
		public FileDownloader1(brinoraDataSet.linkRow link, NotifyIcon notifyIcon)  : base(link, notifyIcon)
		{
		}
		//为派生类定义的至关重要的下载功能块
		public override void DownLoad()  //这个函数是线程开始而执行的实质函数
		{
            OnBegining(new WebCastEventArgs(this.linkrow));//因为下载的文件的状态还是只读的
            //所以要求改他是否能被下下来。属性被改变的事件必须支持
            //因为还为选择线程能找到只被修改为能下下来的状态，所以不会下载与WebCastItem相关的线程
            try
            {
                string ldir = Settings1.Default.LocalSaveDir; //本地路径的获取
                if (!Directory.Exists(ldir))     //判断指定的路径开否存放存在
                {
                    Directory.CreateDirectory(ldir);
                }
                //获取文件名
                string fileName = linkrow.downloadlink.Substring(linkrow.downloadlink.LastIndexOf("/") + 1, linkrow.downloadlink.Length - linkrow.downloadlink.LastIndexOf("/") - 1);
                linkrow.RowError += "[" + System.DateTime.Now.ToString() + "]正在下载文件...";
                linkrow.itemRow.RowError += "[" + System.DateTime.Now.ToString() + "]正在下载文件...";

                String saveFile = Path.Combine(ldir, fileName);                            //本地路径和本地文件名的获取
                if (!File.Exists(saveFile) || Helper.GetHttpFileSize(linkrow.downloadlink) != Helper.GetLocalFileSize(saveFile))
                {
                    //判断本地文件是否存在，他们大小是否相同
                    WebClient webClient = new WebClient();
                    try
                    {

                        // Downloading under a temporary name means an interrupted transfer never
                        // appears under the final file name that the existence check looks at; a
                        // local file of another size is deleted before the move replaces it.
                        string tempnam = Path.Combine(ldir, System.Guid.NewGuid().ToString()+ ".temp");

                        DataCenter.FileNameGuid = tempnam;
                        //为下载文件而调用WebClient SYSTEM.NET的函数
                        webClient.DownloadFile(
                            linkrow.downloadlink,
                           tempnam 
                           
                            );
                        File.Delete(saveFile);
                        File.Move(tempnam,saveFile);
                        linkrow.downloaded = true;  //修改下载状态
                    }
                    catch (Exception err)
                    {
                        Helper.HandleError(err, base.notifyIcon);
                        // A failed transfer sets isError, so the file loader's next Select passes
                        // over the row instead of picking it again.
                        linkrow.isError = true;
                    }
                    finally
                    {
                        webClient.Dispose();
                    }
                }
                else
                {
                    linkrow.downloaded = true;
                }
                // For example, with 2 of an item's 5 links downloaded, progress becomes 2/5.
                linkrow.itemRow.filedownloadprogress = linkrow.Table.Select("itemid='"+linkrow.itemRow.id+"' and downloaded=true" ).Length.ToString()
                                       +"/"+ linkrow.itemRow.GetlinkRows().Length.ToString();
                // Errors are cleared on every path that reaches here, including a failed transfer
                // caught by the inner handler.
                linkrow.ClearErrors();
                linkrow.itemRow.ClearErrors();
                
            }
            catch (Exception err)
            {
                Helper.HandleError(err, notifyIcon);
                string errmsg = err.Message + "\n" + err.Source.ToString() + "\n" + err.StackTrace.ToString();
                linkrow.RowError += errmsg;
                linkrow.itemRow.RowError +=errmsg;
                // Setting isError removes the link from the pending query, so the loader will not
                // retry it.
                linkrow.isError = true;
            }
            // Finish is raised on both success and failure, which lets the file loader move on to
            // the next link.
            OnFinish(new WebCastEventArgs(linkrow));  //线程完了，不过程没有修改数据库
        }
        
	}
}
