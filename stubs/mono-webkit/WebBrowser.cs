/*
 * Stand-in for the browser engine that Mono's WebBrowser creates when MONO_BROWSER_ENGINE=webkit:
 * no drawing and no script. Go fetches the page with WebClient from the UI thread's message loop,
 * keeps its elements in a flat list and raises LoadFinished, which Mono's WebBrowser turns into
 * DocumentCompleted. Members that nothing calls are one line each.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private Document document;

        public bool Initialized { get { return true; } }
        public IDocument Document { get { return document; } }
        public INavigation Navigation { get { return this; } }

        public bool Load(IntPtr handle, int width, int height)
        {
            return true;
        }

        public void Go(string url)
        {
            // The load does not begin inside Go. Open is posted to the caller's
            // SynchronizationContext, so the page is fetched and LoadFinished is raised on a later
            // pass of the message loop.
            SynchronizationContext.Current.Post(delegate { Open(url); }, null);
        }

        // The page is the body of the answer, an error answer's too.
        private void Open(string url)
        {
            string html;
            try
            {
                using (WebClient client = new WebClient())
                {
                    html = client.DownloadString(url);
                }
            }
            catch (WebException e) when (e.Response != null)
            {
                html = new StreamReader(e.Response.GetResponseStream()).ReadToEnd();
            }
            document = new Document(url, html);
            // Only LoadFinished is raised. LoadStarted, ProgressChanged, StatusChanged and the
            // other events below never fire in this stub, unlike a real engine.
            LoadFinished?.Invoke(this, new LoadFinishedEventArgs(url));
        }

        public event LoadFinishedEventHandler LoadFinished;

        public IWindow Window { get; }
        public bool Offline { get; set; }
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void ExecuteScript(string script) { }
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        public bool CanGoBack { get; }
        public bool CanGoForward { get; }
        public int HistoryCount { get; }
        public bool Back() => throw new NotSupportedException();
        public bool Forward() => throw new NotSupportedException();
        public void Home() { }
        public void Reload() { }
        public void Reload(ReloadOption option) { }
        public void Stop() { }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public void Go(string url, LoadFlags flags) => Go(url);
    }
}
