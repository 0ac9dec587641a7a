/*
 * Deletes one record, named by the cID and cUrl query parameters, when the page is first
 * requested, and reports the outcome through WebMessageBox.Show with SearchFeiFa.aspx as its
 * second argument.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;



public partial class NetSafeSystem_deleteFeiFa : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../'</script>");
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 14))
            {
                Response.Write("<script>alert('您没有网安删除权限！');parent.mainFrame.history.go(-1);</script>");
            }
            // deleteFeiFa repeats the session check and applies permission level 13, and only its
            // checks gate the delete call.
            deleteFeiFa();
        }
    }
    private void deleteFeiFa()
    {



        try
        {
            if (Request.QueryString["cID"] == null || Request.QueryString["cID"] == "" || Request.QueryString["cUrl"] == null || Request.QueryString["cUrl"] == "")
            {
                cylatro.WebMessageBox.Show("删除失败!", "SearchFeiFa.aspx");
            }
            else if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../'</script>");
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 13))
            {
                Response.Write("<script>alert('您没有网安删除权限！');parent.mainFrame.history.go(-1);</script>");
            }
            else
            {
                // A non-numeric cID throws FormatException, which is caught below and reported as
                // a failure. The admin name comes from the first SearchName row for the session
                // aID, the log text embeds cUrl, and a positive result counts as success.
                int cID = Convert.ToInt32(Request.QueryString["cID"].ToString());
                string cUrl = Request.QueryString["cUrl"].ToString();
                if (op.DeleteFeiFaPro(cID, Session["aID"].ToString(), op.SearchName(Session["aID"].ToString()).Tables[0].Rows[0]["aName"].ToString(), "非法信息：" + cUrl + "被删除！") > 0)
                {
                    cylatro.WebMessageBox.Show("删除成功!", "SearchFeiFa.aspx");
                }
                else
                {
                    cylatro.WebMessageBox.Show("删除失败!", "SearchFeiFa.aspx");
                }
            }
        }
        catch (Exception)
        {
            cylatro.WebMessageBox.Show("删除失败!", "SearchFeiFa.aspx");
        }

    }
}
