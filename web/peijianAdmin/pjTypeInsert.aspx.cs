/*
 * Adds a part model under a type name. The first load checks login and permission 6, shows aName
 * and fills the type list with names as values. The add button repeats those checks, then rejects
 * long models and models with parentheses or a hyphen, and skips ones that already exist. It then
 * calls InsertPJxhPro and, on success, goes to pjTypeAdmin.aspx. Changing the type shows the size
 * input only for memory and disks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class KuCunAdmin_pjTypeInsert : System.Web.UI.Page
{
    private cylatro.Operation op = new cylatro.Operation();

    //------------初始化-------------------------
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                if (!op.CheckLimit(Session["aID"].ToString(), 6))
                {
                    Response.Write("<script>alert('您没有库存添加权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
            }
            lbl_aName2.Text = Session["aName"].ToString().Trim();
            databind_ddlPType0();
        }
    }

    //------------绑定方法------------
    protected void databind_ddlPType0()
    {
        ddl_pType0.DataSource = op.SelectPjType().Tables[0].DefaultView;
        ddl_pType0.DataTextField = "pTypeName";
        // The values are type names, so ddl_pType0.Text gives the name passed to SelectPJxh00 and
        // InsertPJxhPro and compared with 内存 and 硬盘.
        ddl_pType0.DataValueField = "pTypeName";
        ddl_pType0.DataBind();
    }
    //--------------调用方法-------------
    protected void btn_add_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 6))
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('您没有库存添加权限！');parent.mainFrame.history.go(-1);", true);
            return;
        }
        if (txt_pXinghao.Text.Trim().Length > 40)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：配件型号过长！请确保在20个汉字或40个字符之内！');", true);
            return;
        }
        // Every character of the trimmed model is tested: a(b fails at index 1, while inner spaces
        // pass.
        for (int i = 0; i < txt_pXinghao.Text.Trim().Length; i++)
        {
            if (txt_pXinghao.Text.Trim()[i].ToString().Trim() == "(" || txt_pXinghao.Text.Trim()[i].ToString().Trim() == ")" || txt_pXinghao.Text.Trim()[i].ToString().Trim() == "-")
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：配件型号中不能包含字符(或)或-');", true);
                return;
            }
        }
        // Any row returned for this type name and model means it already exists, and nothing is
        // inserted.
        if (op.SelectPJxh00(ddl_pType0.Text.Trim(), txt_pXinghao.Text.Trim()).Tables[0].Rows.Count > 0)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：此配件型号已存在！');", true);
            return;
        }
        try
        {
            // Only memory and disks send a size, and txtDaxiao must hold a plain integer such as
            // 16. Text like 16G makes Convert.ToInt32 throw into the catch below, which shows the
            // failure alert.
            if (ddl_pType0.Text == "内存" || ddl_pType0.Text == "硬盘")
            {
                if (op.InsertPJxhPro(ddl_pType0.Text.Trim(), txt_pXinghao.Text.Trim(), Convert.ToInt32(txtDaxiao.Text.Trim()), Session["aID"].ToString(), Session["aName"].ToString()) > 0)
                {
                    // A result above 0 counts as inserted, and the browser then moves to the model
                    // list.
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('配件型号添加成功！');location='pjTypeAdmin.aspx';", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：配件型号添加失败！');", true);
                }
            }
            else
            {
                // Other types pass 0 as the size, whatever txtDaxiao holds.
                if (op.InsertPJxhPro(ddl_pType0.Text.Trim(), txt_pXinghao.Text.Trim(), 0, Session["aID"].ToString(), Session["aName"].ToString()) > 0)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('配件型号添加成功！');location='pjTypeAdmin.aspx';", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：配件型号添加失败！');", true);
                }
            }
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：配件型号添加失败！');", true);
        }
    }
    protected void ddl_pType0_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddl_pType0.Text == "内存" || ddl_pType0.Text == "硬盘")
        {
            // Shows daxiao only for the two types whose insert sends a size.
            daxiao.Visible = true;
        }
        else
        {
            daxiao.Visible = false;
        }
    }
}
