using System.Web;

namespace cylatro
{
    /// <summary>
    /// Writes a browser alert, and the page change where a url is given, into the answer.
    /// </summary>
    public class WebMessageBox
    {
        public static void Show(string msg)
        {
            HttpContext.Current.Response.Write("<script>alert('" + Escape(msg) + "');</script>");
        }

        public static void Show(string msg, string url)
        {
            HttpContext.Current.Response.Write("<script>alert('" + Escape(msg) + "');location='" + url + "';</script>");
        }

        internal static string Escape(string msg)
        {
            return msg.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n");
        }
    }
}
