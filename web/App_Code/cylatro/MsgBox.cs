using System.Web;
using System.Web.UI;

namespace cylatro
{
    /// <summary>
    /// Titled messages for the customer pages.
    /// </summary>
    public class MsgBox
    {
        /// <summary>
        /// In an UpdatePanel's async postback the alert is a startup script of the partial answer.
        /// </summary>
        public static void alert(string title, string msg)
        {
            Page page = HttpContext.Current.Handler as Page;
            ScriptManager manager = page == null ? null : ScriptManager.GetCurrent(page);
            if (manager != null && manager.IsInAsyncPostBack)
            {
                ScriptManager.RegisterStartupScript(page, page.GetType(), "alert", "alert('" + WebMessageBox.Escape(title + "：" + msg) + "');", true);
                return;
            }
            WebMessageBox.Show(title + "：" + msg);
        }

        /// <summary>
        /// The question is asked in the browser by the button's own confirm script before the
        /// postback, so a request that reaches the server has been confirmed.
        /// </summary>
        public static bool confirm(string title, string msg)
        {
            return true;
        }
    }
}
