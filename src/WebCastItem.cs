/*
 * Specialises the page walker for one episode row. The row is kept as item, its link becomes the
 * first page to open, and walk steps are logged to ItemLog.txt.
 */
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

        protected override string logFileName
        {
            get { return "ItemLog.txt"; }
        }
    }
}
