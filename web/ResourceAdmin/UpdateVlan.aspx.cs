/*
 * Shows and changes the vlan value of one entry keyed by the cRoom, cID and mID query-string
 * values. First load checks the session aID and CheckLimit with code 18, stores the three keys in
 * labels, fills ddl_vlan and selects the stored value. The labels carry the keys across postbacks,
 * where btn_update_Click repeats both checks before calling updateMVlanPro and redirecting to
 * Cabinet.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using cylatro;

public partial class ResourceAdmin_UpdateVlan : System.Web.UI.Page  //IRequiresSessionState//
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
            else if (!op.CheckLimit(Session["aID"].ToString(), 18))
            {
                Response.Write("<script>alert('您没有资源修改权限！');parent.mainFrame.history.go(-1);</script>");	//提示登陆
                return;
            }
            // All three parameters must be present: a missing one is null and ToString throws.
            // Only cRoom is URL-decoded.
            string cRoom = Server.UrlDecode(Request.QueryString["cRoom"].ToString().Trim());
            lbl_cRoom.Text = cRoom;
            lbl_cID.Text = Request.QueryString["cID"].ToString().Trim();
            lbl_mID.Text = Request.QueryString["mID"].ToString().Trim();
            databind_ddlVLAN();
            // The list is bound first so that setting Text can pick the item whose value equals
            // the stored vlan; Rows[0] needs the lookup to return at least one row.
            ddl_vlan.Text = op.SelectCabinetJWNuse(lbl_cRoom.Text.Trim(), lbl_cID.Text.Trim(), lbl_mID.Text.Trim()).Tables[0].Rows[0]["vlan"].ToString();

        }
    }
    //绑定下拉菜单vlan
    protected void databind_ddlVLAN() {
        ddl_vlan.DataSource = op.SearchVlan().Tables[0].DefaultView;
        ddl_vlan.DataTextField = "vlan";
        ddl_vlan.DataValueField = "vlan";
        ddl_vlan.DataBind();
    }

 

    protected void btn_fanhui_Click(object sender, EventArgs e)
    {
        // Sends cRoom and cID back so Cabinet.aspx opens with the same values.
        Response.Redirect("Cabinet.aspx?cRoom=" + Server.UrlEncode(lbl_cRoom.Text.Trim()) + "&&cID=" + Server.UrlEncode(lbl_cID.Text.Trim()));
    }
    //修改vlan
    protected void btn_update_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)//管理员登陆 禁止从后台直接登陆服务器管理页面
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");	//提示登陆
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 18))
        {
            WebMessageBox.Show("您没有资源修改权限！", "Cabinet.aspx?cRoom=" + Server.UrlEncode(lbl_cRoom.Text.Trim()) + "&&cID=" + lbl_cID.Text.Trim());
        }
        else
        {
            try
            {
                // Success means a result above zero; zero or less and any exception both end in
                // the same failure message and redirect.
                if (op.updateMVlanPro(lbl_cRoom.Text.Trim(), lbl_cID.Text.Trim(), lbl_mID.Text.Trim(), ddl_vlan.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString()) > 0)
                {
                    WebMessageBox.Show("vlan已修改！", "Cabinet.aspx?cRoom=" + Server.UrlEncode(lbl_cRoom.Text.Trim()) + "&&cID=" + lbl_cID.Text.Trim());
                }
                else
                {
                    WebMessageBox.Show("注意:vlan修改失败！", "Cabinet.aspx?cRoom=" + Server.UrlEncode(lbl_cRoom.Text.Trim()) + "&&cID=" + lbl_cID.Text.Trim());
                }
            }
            catch
            {
                WebMessageBox.Show("注意:vlan修改失败！", "Cabinet.aspx?cRoom=" + Server.UrlEncode(lbl_cRoom.Text.Trim()) + "&&cID=" + lbl_cID.Text.Trim());
            }
        }
    }
}
