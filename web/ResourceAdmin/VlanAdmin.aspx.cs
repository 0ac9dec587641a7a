/*
 * Lists, adds and deletes VLAN numbers. The first load needs only a session user and fills the
 * list box. Adding needs permission 17 and a non-empty number not already present; deleting needs
 * permission 19. Each change is written to the operation log through InsertOperate. Picking a list
 * item copies its value into the text box, which the delete button acts on.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ResourceAdmin_VlanAdmin : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();

    //页面初始化
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Unlike the buttons, the first load checks no permission.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            databind_ddlVLAN();
            lbl_oName.Text = Session["aName"].ToString().Trim();
        }
    }

    //绑定VLAN编号下拉列表
    protected void databind_ddlVLAN()
    {
        lBoxVlan.DataSource = op.SearchVlan().Tables[0].DefaultView;
        lBoxVlan.DataTextField = "vlan";
        lBoxVlan.DataValueField = "vlan";
        lBoxVlan.DataBind();
    }


    //点击“添加”按钮
    protected void btn_insertVlan_Click(object sender, EventArgs e)
    {
        //添加用户为空，重新登录
        if (Session["aID"] == null)
        {
            // This alert sends the current frame, not the parent, to the login page.
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        //添加用户没有添加权限
        if (op.CheckLimit(Session["aID"].ToString(), 17) == false)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('您没有资源添加权限！');parent.mainFrame.history.go(-1);", true);
            return;
        }
        //VLAN编号不可以为空
        if (txt_vlan.Text=="")
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('注意：VLAN不能为空！')", true);
            return;
        }

        //VLAN已存在
        DataSet dsCheck = op.SearchVlan(txt_vlan.Text.Trim());
        if (dsCheck.Tables[0].Rows.Count > 0)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('注意：此VLAN已存在！')", true);
            return;
        }
        
        try
        {
            // The insert runs before the log entry and one catch covers both, so a failure in
            // either shows the failure alert, even when the insert already took effect.
            op.InsertVlan(txt_vlan.Text.Trim(),Session["aID"].ToString(), Session["aName"].ToString());
            op.InsertOperate("添加", "VLAN", txt_vlan.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());
            // JavaScriptStringEncode escapes the typed number so it stays inside the alert's
            // string literal.
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('VLAN" + HttpUtility.JavaScriptStringEncode(txt_vlan.Text.Trim()) + "添加成功！');", true);
            // Rebinding shows the new VLAN in the list without a page reload.
            databind_ddlVLAN();
           
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('注意：VLAN" + HttpUtility.JavaScriptStringEncode(txt_vlan.Text.Trim()) + "添加失败！')", true);
        }
    }

    //选择VLAN，做删除使用
    protected void lBoxVlan_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The text box is the only input for deletion, so it may hold a selected value or a typed
        // one.
        txt_vlan.Text = lBoxVlan.SelectedValue;
    }

    //点击“删除”按钮
    protected void btn_deleteVlan_Click(object sender, EventArgs e)
    {
          //用户为空，重新登录
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        //用户没有删除权限
        if (op.CheckLimit(Session["aID"].ToString(), 19) == false)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('您没有资源删除权限！');parent.mainFrame.history.go(-1);", true);
            return;
        }
        
        try
        {
            op.DeleteVlan(txt_vlan.Text.Trim());
            op.InsertOperate("删除", "VLAN", txt_vlan.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString()); 
            // Reloading the page rebinds the list and clears the text box.
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('VLAN" + HttpUtility.JavaScriptStringEncode(txt_vlan.Text.Trim()) + "删除成功！');location='VlanAdmin.aspx'", true);
           
           
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('注意：VLAN" + HttpUtility.JavaScriptStringEncode(txt_vlan.Text.Trim()) + "删除失败！')", true);
        }

    }

}
