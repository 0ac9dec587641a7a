/*
 * Builds a personal registration link for the logged-in user from the site's root address and the
 * registration page, passing the session ID as the oID query value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class LimitDaohang_Isale_myKehu : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] != null)
            {
                txt_registerUrl.Value = GetRootURI() + "/UserSystem/UserRg.aspx?oID=" + Session["aID"].ToString().Trim();
            }
            else
            {
                cylatro.WebMessageBox.Show("未登录或者超时！请重新登录！", "../../Default.aspx");
            }

        }
    }

    public static string GetRootURI()
    {
        string AppPath = "";
        HttpContext HttpCurrent = HttpContext.Current;
        if (HttpCurrent != null)
        {
            HttpRequest Req = HttpCurrent.Request;

            string UrlAuthority = Req.Url.GetLeftPart(UriPartial.Authority);
            if (Req.ApplicationPath == null || Req.ApplicationPath == "/")
                //直接安装在   Web   站点   
                AppPath = UrlAuthority;
            else
                //安装在虚拟子目录下   
                AppPath = UrlAuthority + Req.ApplicationPath;
        }
        // With no current request, the empty AppPath is returned.
        return AppPath;
    }

}
