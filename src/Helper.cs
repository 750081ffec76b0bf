/*
 * Static helpers shared by the loaders and downloaders. IsOnline tests a TCP connection to a fixed
 * host on port 80, and the size helpers read remote and local file lengths. HandleError writes
 * exceptions to the Windows event log under the source WebCastV3, and can also show them as a
 * balloon tip. LogEvents appends timestamped lines to a text file. Each of these checks can be
 * switched off by a Settings1 flag.
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Sockets;

namespace WebCastHelper.Classes
{
	public class Helper
	{
		public static bool IsOnline()
		{
			// When the check is disabled, callers always treat the machine as online.
			if (!Settings1.Default.CheckOnline)
			{
				return true;
			}
            bool isOnline = false;
            System.Net.Sockets.TcpClient conn = new TcpClient();
            try
            {
                conn.Connect("www.microsoft.com", 80);
                isOnline = conn.Connected;
            }
            catch
            {
                // A failed connect shows a modal message box before the method returns false.
                System.Windows.Forms.MessageBox.Show("不能连接网络。");
                isOnline = false;
            }
            finally
            {
                conn.Close();
            }
            return isOnline;
        }

        public static long GetHttpFileSize(string URL)
        {
            // When size checks are off, both size helpers return 0, so remote and local sizes
            // always compare equal.
            if (!Settings1.Default.GetFileSize)
            {
                return 0;
            }
            try
            {
                WebRequest webReq = WebRequest.Create(URL);
                webReq.Proxy = System.Net.WebRequest.GetSystemWebProxy();

                // The response is closed, or it keeps one of the host's few connections.
                using (WebResponse webResponse = webReq.GetResponse())
                {
                    return webResponse.ContentLength;
                }
            }
            catch (Exception err)
            {
                // A failed request is logged to the event log and reported as size 0.
                HandleError(err);
                return 0;
            }
        }

        public static long GetLocalFileSize(string URN)
        {
            if (!Settings1.Default.GetFileSize)
            {
                return 0;
            }
            if (File.Exists(URN))
            {
                return new FileInfo(URN).Length;
            }
            return 0;
        }

        public static void HandleError(Exception ex)
        {
            EventLog.WriteEntry("WebCastV3", ex.ToString(), EventLogEntryType.Error);
        }
        public static void HandleError(Exception ex, NotifyIcon notifyIcon)
        {
            notifyIcon.ShowBalloonTip(5, "WebCastHelp错误", ex.ToString(), ToolTipIcon.Error);
            EventLog.WriteEntry("WebCastV3", ex.ToString(), EventLogEntryType.Error);

        }

        public static void LogEvents(String fileName, String msg)
        {
            if (!Settings1.Default.Loged)
            {
                return;
            }
            // The file is opened in append mode, so each call adds one line and closes the file
            // again.
            StreamWriter logFile = new StreamWriter(fileName, true);

            logFile.WriteLine(System.DateTime.Now + ":" + msg);
            logFile.Close();
        }
    }
}
