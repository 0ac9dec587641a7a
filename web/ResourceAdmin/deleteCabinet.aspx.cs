/*
 * On first load, removes the entry keyed by the cID, mID and cRoom query-string values and sends
 * the browser back to Cabinet.aspx for that cRoom and cID. A session aID and a true CheckLimit
 * result for code 19 are required; otherwise an alert is written and nothing else runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using cylatro;

public partial class ResourceAdmin_deleteCabinet : System.Web.UI.Page //IRequiresSessionState//
{    
    Operation op = new Operation();
    
    protected void Page_Load(object sender, EventArgs e)
    {
           if (!IsPostBack)
        {
            if (Session["aID"] == null)//管理员登陆 禁止从后台直接登陆服务器管理页面
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");	//提示登陆
                return;
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 19))
            {
                Response.Write("<script>alert('您没有资源删除权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }

        

            // If any of the three parameters is absent, nothing changes and no redirect is
            // written.
            if (Request.QueryString["cID"] != null && Request.QueryString["mID"] != null && Request.QueryString["cRoom"] != null)
            {

                string cabli_cID = Request.QueryString["cID"].ToString();
                string cabli_mID = Request.QueryString["mID"].ToString();
                string cabli_cRoom = Request.QueryString["cRoom"].ToString();
                // The three Operation calls run in this order without error handling, so an
                // exception stops the later calls and the redirect.
                op.DeleteDectBycIDmID(cabli_cRoom, cabli_cID, cabli_mID);
                op.UpdateCabinetMNotUse(cabli_cRoom, cabli_cID);

                //机柜RUsNumberUse
                op.UpdateCabinetMNumUseDel(cabli_cRoom, cabli_cID);
               
                Response.Write("<script>location='Cabinet.aspx?cRoom=" + Server.UrlEncode(cabli_cRoom) + "&&cID=" + Server.UrlEncode(cabli_cID) + "'</script>");
            }

        }
    }
}
