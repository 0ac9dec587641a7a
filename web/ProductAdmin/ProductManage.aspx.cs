using System;
using System.Web.UI.WebControls;
using cylatro;//操作类
using ASP;
using System.Web;
public partial class ProductAdmin_ProductManage : System.Web.UI.Page
{
    /// <summary>
    /// 操作类
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Access gate only: requires a login and query permission 32 on every request. Nothing
        // else runs here either way.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            Response.End();
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 32))
        {
            Response.Write("<script>alert('您没有产品查询权限！');parent.mainFrame.history.go(-1)</script>");
            Response.End();
        }
    }


}
