/*
 * Adds a part model of a chosen type after validating it. The first load checks login and
 * permission 6, shows the session's aName and fills the type list. Page_Load checks only the first
 * request, so the add button repeats the login and permission checks. It then checks the model
 * length, duplicates and, for memory and disks, the size text before calling AddPJ. Every outcome
 * comes back as an alert registered on UpdatePanel1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class KuCunAdmin_addParts : System.Web.UI.Page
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
        // The list values are pTypeID, so btn_add_Click can pass SelectedValue through
        // Convert.ToInt32 to selectPJExists and AddPJ.
        ddl_pType0.DataSource = op.SelectPjType().Tables[0].DefaultView;
        ddl_pType0.DataTextField = "pTypeName";
        ddl_pType0.DataValueField = "pTypeID";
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
        // Counts characters, not bytes, so 41 characters are rejected whatever script they are in.
        if (txt_pXinghao.Text.Trim().Length > 40)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：配件型号过长！请确保在20个汉字或40个字符之内！');", true);
            return;
        }
        // selectPJExists returning 0 is taken to mean this type, model and size already exist, and
        // adding stops.
        if (op.selectPJExists(Convert.ToInt32(ddl_pType0.SelectedValue), txt_pXinghao.Text.Trim(), txtDaxiao.Text.Trim()) == 0)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：此配件型号已存在！');", true);
            return;
        }
        try
        {
            //判断文本框是否合法
            if (ddl_pType0.SelectedItem.Text == "内存" || ddl_pType0.SelectedItem.Text == "硬盘")
            {
                // The size is upper-cased first, so 16g is accepted the same as 16G.
                string str = txtDaxiao.Text.Trim().ToUpper();
                // A G anywhere passes this test, but the parse below drops only the final
                // character: 16G leaves 16 and parses, while G16 leaves G1 and fails.
                if ((str.IndexOf('G') == -1) || (str.Length < 2))
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('参数不正确！');", true);
                    return;
                }
                try
                {
                    // The parsed number is discarded; an exception here is the only sign of a bad
                    // size.
                    Convert.ToInt32(str.Substring(0, str.Length - 1));
                }
                catch (Exception)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('参数不正确！');", true);
                    return;
                }
            }
            // AddPJ signals success with 0, and success reloads the page.
            if (op.AddPJ(Convert.ToInt32(ddl_pType0.SelectedValue.Trim()), txt_pXinghao.Text.Trim(), txtDaxiao.Text.Trim(), Session["aID"].ToString()) == 0)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('配件型号添加成功！');location.reload();", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：配件型号添加失败！');", true);
            }
        }
        catch
        {
            // Any exception, such as a failed conversion of SelectedValue or a throw from AddPJ,
            // ends in the same failure alert.
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：配件型号添加失败！');", true);
        }
    }
}
