/*
 * The main window: a toolbar with the four commands, the grid of items, the WebBrowser that the
 * walkers share and the tray icon. The browser's progress goes to the item loader while it runs,
 * else to the last list walker started. brinora.xml is read at start when it is there and
 * written back when the window closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using WebCastHelper.Classes;

namespace WebCastHelper
{
    public class MainForm : Form
    {
        private const string dataFile = "brinora.xml";
        private WebBrowser webBrowser = new WebBrowser();
        private NotifyIcon notifyIcon = new NotifyIcon();
        /// <summary>
        /// Each list command adds a new List row here and gives it to the walker it creates.
        /// OnFormClosed writes only DataCenter.DataSet, so these rows are not saved to brinora.xml.
        /// </summary>
        private cleodbDataSet cleodb = new cleodbDataSet();
        private WebCastItemLoader itemLoader;
        private FileLoader fileLoader;
        /// <summary>
        /// This is the walker that the last list command started, and it stays null until the first
        /// such command. Starting another walker replaces this one, and the old walker gets no
        /// further pages.
        /// </summary>
        private WebCastList list;

        public MainForm()
        {
            Text = "WebCastHelper";
            Size = new Size(900, 650);
            notifyIcon.Icon = SystemIcons.Application;
            notifyIcon.Text = Text;
            notifyIcon.Visible = true;
            itemLoader = new WebCastItemLoader(webBrowser, notifyIcon);
            fileLoader = new FileLoader(notifyIcon);
            // DataCenter.DataSet is static, so the rows read here are added to whatever it already
            // holds in this process. The tests clear it before they build a form.
            if (File.Exists(dataFile))
            {
                DataCenter.DataSet.ReadXml(dataFile);
            }

            DataGridView grid = new DataGridView();
            // Without the blank new-row line, Rows.Count equals the number of items. For example,
            // one saved item gives exactly one grid row, as MainFormTests checks.
            grid.AllowUserToAddRows = false;
            grid.DataSource = DataCenter.DataSet.item;
            grid.Dock = DockStyle.Top;
            grid.Height = 300;
            webBrowser.Dock = DockStyle.Fill;
            // One handler serves both the list walkers and the item loader. The handler chooses
            // between them on each completed page.
            webBrowser.DocumentCompleted += webBrowser_DocumentCompleted;

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add("MSDN列表", null, delegate { StartList(new WebCastList1(webBrowser, cleodb.List.AddListRow(), notifyIcon)); });
            toolStrip.Items.Add("TechNet列表", null, delegate { StartList(new WebCastList2(webBrowser, cleodb.List.AddListRow(), notifyIcon)); });
            toolStrip.Items.Add("获取链接", null, delegate { StartLoader(itemLoader); });
            toolStrip.Items.Add("下载文件", null, delegate { StartLoader(fileLoader); });

            // The controls are added in this order so that the toolbar docks at the very top and
            // the grid docks below it. The Fill-docked browser, added first, takes only the space
            // that is left.
            Controls.Add(webBrowser);
            Controls.Add(grid);
            Controls.Add(toolStrip);
        }

        private void StartList(WebCastList webCastList)
        {
            list = webCastList;
            list.GoFirst();
        }

        private void StartLoader(Loader loader)
        {
            // With MultiThread on, Start runs on its own thread. With it off, Start runs inside
            // the click on the UI thread, and the window handles no other messages until Start
            // returns.
            if (Settings1.Default.MultiThread)
            {
                new Thread(loader.Start).Start();
            }
            else
            {
                loader.Start();
            }
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // The item loader's flag wins. While it is set, every completed page goes to the
                // item loader, even if a list walker was started.
                if (DataCenter.IsItemUpdaterRun)
                {
                    itemLoader.Next();
                }
                else if (list != null)
                {
                    list.Next();
                }
            }
            catch (Exception err)
            {
                // An exception thrown by Next is passed to Helper.HandleError with the tray icon
                // instead of leaving the event handler.
                Helper.HandleError(err, notifyIcon);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The whole DataSet is written, including edits made after it was loaded.
            // MainFormTests relies on this when it changes a Rank from 3 to 5.
            DataCenter.DataSet.WriteXml(dataFile);
            notifyIcon.Visible = false;
            base.OnFormClosed(e);
        }
    }
}
