/*
 * Event data of the Begining and Finish events: the item or link row the work is about.
 */
using System;
using System.Data;

namespace WebCastHelper.Classes
{
    public class WebCastEventArgs : EventArgs
    {
        private DataRow item;

        public WebCastEventArgs(DataRow item)
        {
            this.item = item;
        }

        public DataRow Item
        {
            get { return item; }
        }
    }
}
