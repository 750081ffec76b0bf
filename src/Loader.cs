/*
 * Gives queue runners a guarded entry point: Start runs BeginLoad only when the subclass's
 * CanStart allows it, so a subclass can refuse to start while one of its runs is active.
 */
using System.Windows.Forms;

namespace WebCastHelper.Classes
{
    #region Loader
	//loader是一个为确定任务到下一个loder的不同方式而提供一个广义定义的类
	//带有滞后装入功能
	public abstract class Loader : DoWork 
	{
		public Loader(NotifyIcon notifyIcon):base(notifyIcon)
		{
		}

		//开始装入规则
		protected abstract bool CanStart
        {
            get;
        }

		//装入要调用的开始函数
		public void Start()
		{
			if (this.CanStart) //需要CanStart包括
			{
				this.BeginLoad();
			}
		}
		//装入开始函数的指定
        protected virtual void BeginLoad() { }

        protected override string logFileName
        {
            get { return "LoadLog.txt"; }
        }
    }
    #endregion
}
