/*
 * Base class for downloading a single file bound to one link row, which it also stores as dataRow.
 * Subclasses implement DownLoad, and their events log to FileLog.txt.
 */
using System.Windows.Forms;

namespace WebCastHelper.Classes
{
	public abstract class FileDownloader : DoWork
	{
        public brinoraDataSet.linkRow linkrow; //链接子表
		private string url = "";

		public FileDownloader(brinoraDataSet.linkRow linkrow, NotifyIcon notifyIcon):base(notifyIcon)
		{
			dataRow = linkrow;
			this.linkrow = linkrow;
		}

		public virtual string URL
		{
			set { url = value;  }
			get { return url; }
		}

		//为派生类定义的至关重要的下载功能块
		public abstract void DownLoad();

		protected override string logFileName
		{
			get { return "FileLog.txt"; }
		}
	}
}
