/*
 * Adds a cabinet record. The first load checks for a session user with permission 17, then shows
 * the user name and fills the room and VLAN lists. The add button repeats both checks and requires
 * a room and a VLAN. It rejects a room and cabinet pair that already exists, then calls
 * InsertCabinetPro with the session user. Button messages are registered with ScriptManager
 * against UpdatePanel1 so they also run after partial postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class cabinetAdmin_InsertCabinet : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();

    //页面初始化
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                // Response.Write sends the alert script ahead of the page markup, and the parent
                // frame is sent to the login page.
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                    return;
                }
                else if (op.CheckLimit(Session["aID"].ToString(), 17) == false)
                {
                    Response.Write("<script>alert('您没有资源添加权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }

                // Any exception in the checks or the binding, such as a missing aName, falls to
                // the catch below and is treated as a lost login.
                lbl_aName.Text = Session["aName"].ToString();
                databind_ddlJF();//绑定机房下拉列表
                databind_ddlVLAN();//绑定VLAN下拉列表
              
            }
            catch
            {
                Response.Write(@"<script>alert('未登录或超时,请登录！')</script>");
                Response.Write(@"<script>parent.location='../Default.aspx'</script>");
                return;
            }
        }

    }

    //绑定VLAN编号下拉列表
    protected void databind_ddlVLAN()
    {
        ddl_vlan.DataSource = op.SearchVlan().Tables[0].DefaultView;
        ddl_vlan.DataTextField = "vlan";
        ddl_vlan.DataValueField = "vlan";
        ddl_vlan.DataBind();
    }
    //绑定机房下拉列表
    protected void databind_ddlJF()
    {  
        ddl_cRoom.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
    }


    //点击“添加”按钮
    protected void btn_InsertOrUpdate_Click(object sender, EventArgs e)
    {
        //添加用户为空，重新登录
        if (Session["aID"] == null )
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
            return; 
        }
        //添加用户没有添加权限
        if (op.CheckLimit(Session["aID"].ToString(), 17) == false)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('您没有资源添加权限！');parent.mainFrame.history.go(-1);", true);
            return; 
        }
        //机房和VLAN编号不可以为空

        if (ddl_cRoom.Text.Trim() == ""||ddl_vlan.Text.Trim()=="")
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('注意：机房或者VLAN不能为空！');", true);
            return;
        }

        //机柜已存在
        DataSet dsCheck = op.SelectCabinet(ddl_cRoom.Text.Trim(), txt_cID.Text.Trim());
        // A cabinet counts as existing when SelectCabinet returns any row for the trimmed room and
        // cabinet ID; the page then reloads, clearing the form.
        if (dsCheck.Tables[0].Rows.Count >0)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('注意：此机柜已存在！');location='InsertCabinet.aspx';", true);
            return;
        }
        try
        {
              // txt_mNum is parsed for both count arguments. A non-numeric or empty value throws
              // FormatException, which the catch below reports as a failed add. A return above
              // zero counts as success.
              if (op.InsertCabinetPro(ddl_cRoom.Text.Trim(), txt_cID.Text.Trim(), Convert.ToInt32(txt_mNum.Text.Trim()),
                  Convert.ToInt32(txt_mNum.Text.Trim()),ddl_vlan.Text.Trim(),Session["aID"].ToString(),Session["aName"].ToString()) > 0)//插入一条记录到信息表中
             {
               // Reloading the page clears the form for the next entry.
               ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('机柜信息添加成功！');location='InsertCabinet.aspx';", true);
             }
              else
              {
                  ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('注意：机柜信息添加失败！');", true);
              }
           
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('注意：机柜信息添加失败！');", true);
        }
    }


    protected void btn_InsertJifang_Click(object sender, EventArgs e)
    {

        Response.Redirect("InsertJF.aspx");
    }
}
