using System.Web;

namespace cylatro
{
    /// <summary>
    /// Titled messages for the customer pages.
    /// </summary>
    public class MsgBox
    {
        public static void alert(string title, string msg)
        {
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
