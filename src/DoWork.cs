/*
 * Base class for every unit of work in the queue. It holds the data row being processed and the
 * tray icon used for notifications. Callers subscribe to Begining and Finish, and subclasses raise
 * those events through OnBegining and OnFinish around their work. Each subclass supplies its own
 * log file name.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace WebCastHelper.Classes
{
	#region DoWork
	public abstract class DoWork
	{
		//以下是一个任务其实处的地方，如线程开始的地方和线程开始的时间点
		public System.Data.DataRow dataRow;
		protected System.Windows.Forms.NotifyIcon notifyIcon;

		public DoWork(NotifyIcon notifyIcon)
		{
			this.notifyIcon = notifyIcon;
		}

		#region EventArgs

		//定义任务完成时是否出现事件.如果要处理多文件时，要好好处理这些事件
		//为描述的方法是委托了多个方法。
		//以下是一个任务完结时的地方，如线程结束的地方和线程结束的时间点
		public delegate void FinishEventHandler(object senderFinish, WebCastEventArgs eFinish);
		public event FinishEventHandler Finish;
		/// <summary>
		/// The event is raised only when at least one handler is attached, and handlers run
		/// synchronously on the calling thread.
		/// </summary>
		protected void OnFinish(WebCastEventArgs eFinish)
		{
			if (Finish != null)
			{
				Finish(this, eFinish);
			}
		}
        public delegate void BeginingEventHandler(object senderBegining, WebCastEventArgs eBegining);
        public event BeginingEventHandler Begining;
        protected void OnBegining(WebCastEventArgs eBegining)
        {
            if (Begining != null)
            {
                Begining(this, eBegining);
            }
        }
        #endregion

        protected abstract string logFileName
        {
            get;
        }
    }
    #endregion
}
