/*
 * Adds a machine room. On first load it checks the session and access code 17 and shows the admin
 * name. On Button1's click it repeats those checks and rejects a room name or ID prefix that
 * already exists, then calls InsertJFPro with the session's ID and name. Every click outcome is
 * reported through a startup script registered on UpdatePanel1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class cabinetAdmin_InsertJF : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Checks run only on first load; postbacks are checked again inside the click handler.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 17))
            {
                Response.Write("<script>alert('您没有资源添加权限！');parent.mainFrame.history.go(-1);</script>");
            }
            lbl_aName.Text = Session["aName"].ToString();
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {            
            // The reply is registered with ScriptManager against UpdatePanel1, so it goes back
            // with the panel's partial update rather than being written into the response stream.
            ScriptManager.RegisterStartupScript(
            UpdatePanel1,this.GetType(),"click", "alert('超时！请重新登录！');parent.location='../Default.aspx'",true );
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 17))
        {            
            ScriptManager.RegisterStartupScript(
            UpdatePanel1, this.GetType(), "click", "alert('您没有资源添加权限！');parent.mainFrame.history.go(-1);",true);
            return;
        }

        // Both duplicate lookups run before any insert, the room name first, so a clash on either
        // value stops the click with nothing written.
        if (op.SearchJF(txt_mRoom.Text.Trim()).Tables[0].Rows.Count > 0)
        {         
            ScriptManager.RegisterStartupScript(
            UpdatePanel1, this.GetType(), "click", "alert('注意：此机房信息已存在！');",true);
            return;
        }

        if (op.SearchJFbysIDhead(txt_sIDhead.Text.Trim()).Tables[0].Rows.Count > 0)
        {
            ScriptManager.RegisterStartupScript(
            UpdatePanel1, this.GetType(), "click", "alert('注意：此机房编码已存在！请用其他编码！');", true);
            return;
        }

        try
        {
            // Success is a positive return from InsertJFPro and moves the frame to
            // InsertCabinet.aspx; a zero return and an exception give the same failure alert.
            if (op.InsertJFPro(txt_mRoom.Text.Trim(), txt_sIDhead.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString()) > 0)
            {                
                ScriptManager.RegisterStartupScript(
             UpdatePanel1, this.GetType(), "click", "alert('机房信息添加成功！');location='InsertCabinet.aspx';",true);
            }
            else
            {              
                ScriptManager.RegisterStartupScript(
             UpdatePanel1, this.GetType(), "click", "alert('注意：机房信息添加失败！');",true);
            }
        }
        catch
        {            
            ScriptManager.RegisterStartupScript(
         UpdatePanel1, this.GetType(), "click", "alert('注意：机房信息添加失败！');",true);
        }
    }
}
