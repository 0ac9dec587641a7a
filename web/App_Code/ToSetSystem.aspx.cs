/*
 * Admin page for system settings: site name, two URLs, a record ID, a date-allotment value and a
 * yes/no flag for yType. On first load it checks the session and permission 36, then fills the
 * controls from op.searchSystemSet and op.getYanzhengT. Saving calls op.updateSystemSet and
 * op.updateYanzheng one after the other and succeeds only when both return 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class LimitDaohang_Admin_ToSetSystem : System.Web.UI.Page
{

    /// <summary>
    /// These static fields have one copy for the whole application, shared by all requests and
    /// users, and hold whatever the latest request set.
    /// </summary>
    static string aID;
    static string aName;
    cylatro.Operation op = new cylatro.Operation();
    /// <summary>
    /// yz holds the flag text, "是" or "否". It is read from the database on load and taken from the
    /// radio buttons on save.
    /// </summary>
    static string yz;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../../Default.aspx';</script>");
                return;
            }
            if (!op.CheckLimit(Session["aID"].ToString(), 36))
            {
                Response.Write("<script>alert('您没有系统设置权限！');parent.mainFrame.history.go(-1)</script>");
                return;
            }
            // aName is read with ToString, so a missing aName throws here.
            aID = Session["aID"].ToString().Trim();
            aName = Session["aName"].ToString().Trim();
            databind_systemSetInfo();
        }
    }
    private void databind_systemSetInfo()
    {
        // Any failure, such as an empty table making Rows[0] throw, is swallowed. The controls
        // then keep their markup defaults.
        try
        {
            DataSet ds = op.searchSystemSet();
            DataSet dsYZ = op.getYanzhengT();
            txt_sName.Text = ds.Tables[0].Rows[0]["sName"].ToString().Trim();
            txt_sUrl.Text = ds.Tables[0].Rows[0]["sUrl"].ToString().Trim();
            txt_cUrl.Text = ds.Tables[0].Rows[0]["cUrl"].ToString().Trim();
            txt_recordID.Text = ds.Tables[0].Rows[0]["recordID"].ToString().Trim();
            txtDateAllot.Text = ds.Tables[0].Rows[0]["sDateAllot"].ToString().Trim();
            // Only the exact values "是" and "否" check a radio button. Any other value leaves both
            // unchecked.
            yz = dsYZ.Tables[0].Rows[0]["yType"].ToString().Trim();
            if (yz == "是")
            {
                rbtn_yanzheng1.Checked = true;
            }
            if (yz == "否")
            {
                rbtn_yanzheng2.Checked = true;
            }


        }
        catch
        {
        }


    }
    protected void btn_baocun_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您还未登陆,请先登录!');window.location='../../../'", true);
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 36))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有系统设置权限！');", true);
            return;
        }
        string adminID = Session["aID"].ToString().Trim();
        // Convert.ToString turns a null aName into an empty string, unlike the ToString call used
        // for aID.
        string adminName = Convert.ToString(Session["aName"]).Trim();
        // The settings update runs first, and the flag update below runs whatever its result.
        int flag = op.updateSystemSet(txt_sName.Text.Trim(), txt_sUrl.Text.Trim(), txt_cUrl.Text.Trim(), txt_recordID.Text.Trim(), txtDateAllot.Text.Trim(), adminID, adminName);
        // If neither radio button is checked, yz keeps the value the static field last held from
        // any request.
        if (rbtn_yanzheng1.Checked == true)
        {
            yz = "是";
        }
        if (rbtn_yanzheng2.Checked == true)
        {
            yz = "否";
        }
        int flag1 = op.updateYanzheng(yz, adminID);

        // Here 1 means success for each update, unlike the 0 used by setEmail and setSMS. One
        // failed update shows the failure alert even though the other write has already gone
        // through.
        if (flag == 1 && flag1 == 1 )
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('系统设置成功！');location='ToSetSystem.aspx';", true);
            return;
        }
        else
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：系统设置失败！');", true);
            return;
        }

    }
}
