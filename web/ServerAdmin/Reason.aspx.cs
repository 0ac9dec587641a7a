using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class ServerAdmin_Reason : System.Web.UI.Page
{
    Operation op = new Operation();
    string sID { get { return (string)ViewState["sID"]; } set { ViewState["sID"] = value; } }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            if (!op.CheckLimit(Session["aID"].ToString(), 27))
            {
                Response.Write("<script>alert('您没有服务器托管配置权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }

            if (Request.QueryString["sID"] == null)
            {
                Response.Write("<script>alert('非法链接！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
            sID = Request.QueryString["sID"].ToString().Trim();
        }
    }
    protected void btn_queding_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            cylatro.WebMessageBox.Show("超时！请重新登录！", "../Default.aspx");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 27))
        {
            cylatro.WebMessageBox.Show("您没有服务器托管配置权限！", "TrustshipApply.aspx");
            return;
        }
        if (op.SelectServerApplyBySID(sID).Tables[0].Rows[0]["tState"].ToString().Trim() == "未处理")
        {
            if (op.RefuseServerTrustshipPro(sID, txt_reason.Text.Trim(), Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
            {
                cylatro.WebMessageBox.Show("拒绝申请成功！", "TrustshipApply.aspx");
            }
            else
            {
                cylatro.WebMessageBox.Show("注意：拒绝申请失败！", "TrustshipApply.aspx");
            }
        }
        else
        {
            cylatro.WebMessageBox.Show("该服务器已被处理过，不能进行二次操作！", "TrustshipApply.aspx");
            return;
        }
    }
}
