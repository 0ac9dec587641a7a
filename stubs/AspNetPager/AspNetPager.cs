// Stand-in for the third-party pager control Wuqi.Webdiyer.AspNetPager, which no package registry
// serves: only the members the pages call. It renders first/previous/numbered/next/last page links
// and raises PageChanged when one is clicked.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    /// <summary>
    /// Keeps paging settings in ViewState and derives the page count and record bounds from them.
    /// Render writes a div of postback links (first, previous, each page, next, last), with every
    /// target clamped to 1..PageCount. A postback parses its argument into CurrentPageIndex and
    /// then raises PageChanged.
    /// </summary>
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        int Get(string key, int value)
        {
            object o = ViewState[key];
            return o == null ? value : (int)o;
        }

        string Text(string key, string value)
        {
            return (string)ViewState[key] ?? value;
        }

        /// <summary>The page shown, counted from 1.</summary>
        public int CurrentPageIndex
        {
            get { return Get("CurrentPageIndex", 1); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int PageSize
        {
            get { return Get("PageSize", 10); }
            set { ViewState["PageSize"] = value; }
        }

        public int RecordCount
        {
            get { return Get("RecordCount", 0); }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        /// <summary>The first record of the current page, counted from 1.</summary>
        public int StartRecordIndex
        {
            get { return (CurrentPageIndex - 1) * PageSize + 1; }
        }

        public int EndRecordIndex
        {
            get { return Math.Min(CurrentPageIndex * PageSize, RecordCount); }
        }

        public string FirstPageText { get { return Text("FirstPageText", "&lt;&lt;"); } set { ViewState["FirstPageText"] = value; } }
        public string PrevPageText { get { return Text("PrevPageText", "&lt;"); } set { ViewState["PrevPageText"] = value; } }
        public string NextPageText { get { return Text("NextPageText", "&gt;"); } set { ViewState["NextPageText"] = value; } }
        public string LastPageText { get { return Text("LastPageText", "&gt;&gt;"); } set { ViewState["LastPageText"] = value; } }

        public void RaisePostBackEvent(string eventArgument)
        {
            CurrentPageIndex = int.Parse(eventArgument);
            if (PageChanged != null)
            {
                PageChanged(this, EventArgs.Empty);
            }
        }

        void Link(HtmlTextWriter writer, int page, string text)
        {
            page = Math.Max(1, Math.Min(page, PageCount));
            writer.Write("<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, page.ToString()).Replace("\"", "&quot;") + "\">" + text + "</a> ");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"" + ClientID + "\">");
            Link(writer, 1, FirstPageText);
            Link(writer, CurrentPageIndex - 1, PrevPageText);
            for (int i = 1; i <= PageCount; i++)
            {
                Link(writer, i, i == CurrentPageIndex ? "<b>" + i + "</b>" : i.ToString());
            }
            Link(writer, CurrentPageIndex + 1, NextPageText);
            Link(writer, PageCount, LastPageText);
            writer.Write("</div>");
        }
    }
}
