/*
 * Base class for page walkers that drive a shared WebBrowser through a sequence of pages. GoFirst
 * resets State to 0, navigates to firstURL and raises Begining. Each call to Next checks the
 * loaded document's URL against the expectedURL prefixes; on a match, State advances and the
 * subclass's MyNextStep handles the page. FinishStep runs MyFinish and then raises Finish. Each
 * step is logged to the subclass's log file.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Net.Sockets;

namespace WebCastHelper.Classes
{
    public abstract class WebCast : DoWork
    {
        protected string firstURL;	   //线程最初用于访问的网页的URL
        /// <summary>
        /// Entries are prefixes: a page matches when its address starts with any of them. The array
        /// must be set before Next runs, because the loop reads it.
        /// </summary>
        protected string[] expectedURL; //需要等待的URL列表
        /// <summary>
        /// Reset to 0 by GoFirst and raised by one for each matched page, so it holds 1 when
        /// MyNextStep runs for the first match.
        /// </summary>
        protected int State;        //成为当前状态
        protected WebBrowser webBrowser;     //定义一个WebBrowser called控件，以比锁定调用页面

        //线程的父类是WebCast，所以只在定义出声明的情况下引用的
        protected abstract void MyNextStep();   //实际的任务所在的地方,要由子类来MyNextStep()做第二次访问网页时实际的处理
        protected abstract void MyFinish();     //当所有的任务结束时，实际的任务所在的地方,要由子类来MyFinish()完了是的处理

        //下面隔一行开始写具体实现的代码
        //线程做为父类的构造子WebCast来运行
        public WebCast(WebBrowser webBrowser, System.Data.DataRow dataRow, NotifyIcon notifyIcon):base(notifyIcon)
        {
            this.webBrowser = webBrowser;
            this.dataRow = dataRow;
        }
 
        public delegate void NavDelegate(string url);
        /// <summary>
        /// Target of the NavDelegate that GoFirst uses to navigate on the thread that owns the
        /// form.
        /// </summary>
        public void Nav(string url)
        {
            webBrowser.Navigate(url);
        }
        //do节点被进展时，根据线程判断线程的进展的状态
        public void Next()
        {
            if (this.checkExpectedURL())  //检查到URL页面是否访问哪里需要预定线程
            {
                State++;                //下一个状态state要变成1
                this.NextStep();          //调用下一步函数
            }
        }
        //定义下一步是干什么
        private void NextStep()
        {
            Helper.LogEvents(logFileName, "[NextStep]:FirstURL=" + firstURL + ":webBrowser.Url=" + webBrowser.Url.ToString());
            MyNextStep(); //线程中此函数到底别派生类具体怎么实现由派生类决定
        }
        
        //处理当前页面完了后的事件
        //webBrowser控件文档在处理过程中被载入状态事件
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (checkExpectedURL())
            {
                State++;
                this.NextStep();
            }
        }

        //Begin.事件的内容
        //线程中一个网页处理结束时所进行的处理
        public virtual void GoFirst()
        {
            Helper.LogEvents(logFileName, "[GoFirst]:FirstURL=" + firstURL + ":");
            State = 0; //线程刚要开始时，其状态总是0
            if (!Settings1.Default.MultiThread)
            {
                webBrowser.Navigate(firstURL);
            }
            else
            {
                // With MultiThread enabled, navigation is marshalled to the form's UI thread
                // through Invoke, because the control must be used on the thread that created it.
                webBrowser.FindForm().Invoke(new NavDelegate(Nav), firstURL);
            }
            //访问一切到一起对之前的那个线程，开始下一个线程的操作
            //获得相关的文件
            OnBegining(new WebCastEventArgs(this.dataRow));
        }

        //实际的任务所在的地方,要由子类来MyFinish()完了是的处理
        protected void FinishStep()
        {
            Helper.LogEvents(logFileName, "[FinishStep]:FirstURL=" + firstURL + ":webBrowser.Url=" + webBrowser.Url.ToString());
            Helper.LogEvents(logFileName, "");
            MyFinish(); //将子类线程的结果写入数据库中。具体在线程中进行的写入数据库的操作是要在派生类中定义的
            //线程处理结束
            OnFinish(new WebCastEventArgs(this.dataRow));
        }

        //如果访问到预定的URL页面的话返回的状态值
        private bool checkExpectedURL()
        {
            foreach (string url in expectedURL)
            {
                if (webBrowser.Document.Url.ToString().StartsWith(url))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
