/*
 * Maintains standard server configurations. On the first request it checks the session and
 * permission 25, then fills the configuration list and one model list per part category. Insert
 * adds a new configuration through InsertBZPeizhiPro and then InsertServerConfig. Query copies a
 * stored configuration into the form. Save works out the new memory and disk totals, restates the
 * servers that use the configuration through setServer, and then updates the configuration. Delete
 * removes it. The check in Page_Load only runs on the first request, so every write handler
 * repeats the session and permission checks before touching data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class ServerAdmin_InsertPeizhi2 : System.Web.UI.Page
{
    /// <summary>
    /// One Operation instance is created per page request and is shared by every handler and binder
    /// below for all database calls.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The lists are bound only on the first request. Rebinding on postback would reset each
        // list to its first item before the click handlers read the operator's selections.
        if (!IsPostBack)//第一次进入页面时执行
        {
            if (Session["aID"] == null)
            {
                // With no aID in the session, nothing is bound and the parent frame is sent to the
                // login page, so the lists stay empty.
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 25))
            {
                // The user is logged in but fails permission check 25, so the main frame goes back
                // one history step without binding anything.
                Response.Write("<script>alert('您没有配置管理权限！');parent.mainFrame.history.go(-1);</script>");
            }
            else
            {
                // The configuration list and the seven model lists are independent of each other,
                // so the order of these binder calls does not matter.
                this.databind_ddlBZpeizhi();

                this.databind_ddlJXxh();
                this.databind_ddlDYxh();
                this.databind_ddlZBxh();
                this.databind_ddlCPUxh();
                this.databind_ddlFSxh();
                this.databind_ddlNCxh();
                this.databind_ddlYPxh();
            }

        }
    }

    private static string JsText(string s)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in s ?? "")
        {
            if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                sb.AppendFormat("\\u{0:x4}", (int)c);
            else
                sb.Append(c);
        }
        return sb.ToString();
    }

    protected void databind_ddlBZpeizhi()
    {
        // Text and value are both bPeizhi. The selected Text is therefore the configuration name,
        // which save, delete, query and setServer use as the lookup key.
        ddl_sPeizhi.DataSource = op.SearchBZpeizhi().Tables[0].DefaultView;
        ddl_sPeizhi.DataTextField = "bPeizhi";
        ddl_sPeizhi.DataValueField = "bPeizhi";
        ddl_sPeizhi.DataBind();
    }

    protected void databind_ddlJXxh()
    {
        // Every category binder follows this pattern with pXinghao as both text and value, so the
        // Text that insert and save read is the model name itself.
        ddl_JXxh.DataSource = op.SearchPeijian("机箱").Tables[0].DefaultView;
        ddl_JXxh.DataTextField = "pXinghao";
        ddl_JXxh.DataValueField = "pXinghao";
        ddl_JXxh.DataBind();
    }

    protected void databind_ddlDYxh()
    {
        ddl_DYxh.DataSource = op.SearchPeijian("电源").Tables[0].DefaultView;
        ddl_DYxh.DataTextField = "pXinghao";
        ddl_DYxh.DataValueField = "pXinghao";
        ddl_DYxh.DataBind();
    }

    protected void databind_ddlZBxh()
    {
        ddl_ZBxh.DataSource = op.SearchPeijian("主板").Tables[0].DefaultView;
        ddl_ZBxh.DataTextField = "pXinghao";
        ddl_ZBxh.DataValueField = "pXinghao";
        ddl_ZBxh.DataBind();
    }

    protected void databind_ddlCPUxh()
    {
        ddl_CPUxh.DataSource = op.SearchPeijian("CPU").Tables[0].DefaultView;
        ddl_CPUxh.DataTextField = "pXinghao";
        ddl_CPUxh.DataValueField = "pXinghao";
        ddl_CPUxh.DataBind();
    }

    protected void databind_ddlFSxh()
    {
        // The category string is passed exactly as written. "CPU散热风扇" is a separate category from
        // "CPU", so each one fills its own list.
        ddl_FSxh.DataSource = op.SearchPeijian("CPU散热风扇").Tables[0].DefaultView;
        ddl_FSxh.DataTextField = "pXinghao";
        ddl_FSxh.DataValueField = "pXinghao";
        ddl_FSxh.DataBind();
    }

    protected void databind_ddlNCxh()
    {
        ddl_NCxh.DataSource = op.SearchPeijian("内存").Tables[0].DefaultView;
        ddl_NCxh.DataTextField = "pXinghao";
        ddl_NCxh.DataValueField = "pXinghao";
        ddl_NCxh.DataBind();
    }

    protected void databind_ddlYPxh()
    {
        ddl_YPxh.DataSource = op.SearchPeijian("硬盘").Tables[0].DefaultView;
        ddl_YPxh.DataTextField = "pXinghao";
        ddl_YPxh.DataValueField = "pXinghao";
        ddl_YPxh.DataBind();
    }

    /// <summary>
    /// Checks run in this order: session, permission, all seven model lists non-empty, then the
    /// name not already present. The first check that fails sends its alert, and nothing is
    /// inserted.
    /// </summary>
    protected void btn_insertPeizhi_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);

        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 25))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有配置管理权限！');parent.mainFrame.history.go(-1);", true);
        }
        else if (ddl_JXxh.Text.Trim() == "" ||ddl_ZBxh.Text.Trim() == "" || ddl_DYxh.Text.Trim() == "" || ddl_CPUxh.Text.Trim() == "" || ddl_FSxh.Text.Trim() == "" || ddl_NCxh.Text.Trim() == "" || ddl_YPxh.Text.Trim()=="")
        {
            // An empty model list means that category has no models in stock records, so the
            // browser is sent to the part stock page.
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：库存中的配件型号未初始化完毕！');location='../peijianAdmin/PeijianIO.aspx';", true);

        }
        else if (op.SearchBZpeizhi(txt_bPeizhi.Text.Trim()).Tables[0].Rows.Count > 0)
        {
            // The new name from txt_bPeizhi is looked up with SearchBZpeizhi, and any row found
            // blocks the insert.
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：此配置标准已存在！');", true);

        }
        else
        {

            try
            {
                // Each quantity text is parsed with Convert.ToInt32. Text that is not a number
                // throws and ends in the catch below with the failure alert.
                if (op.InsertBZPeizhiPro(txt_bPeizhi.Text.Trim(), ddl_JXxh.Text.Trim(), Convert.ToInt32(ddl_JXsl.Text.Trim()), ddl_ZBxh.Text.Trim(), Convert.ToInt32(ddl_ZBsl.Text.Trim()), ddl_DYxh.Text.Trim(), Convert.ToInt32(ddl_DYsl.Text.Trim()), ddl_CPUxh.Text.Trim(), Convert.ToInt32(ddl_CPUsl.Text.Trim()), ddl_FSxh.Text.Trim(), Convert.ToInt32(ddl_FSsl.Text.Trim()), ddl_NCxh.Text.Trim(), Convert.ToInt32(ddl_NCsl.Text.Trim()), ddl_YPxh.Text.Trim(), Convert.ToInt32(ddl_YPsl.Text.Trim()), Session["aID"].ToString(), Session["aName"].ToString()) > 0)
                {
                    // This second insert runs only when the first reports more than zero rows. It
                    // takes the quantities as strings and also passes the configuration currently
                    // selected in ddl_sPeizhi.
                    if (op.InsertServerConfig(txt_bPeizhi.Text.Trim(), ddl_sPeizhi.Text.Trim(), ddl_JXxh.Text.Trim(), ddl_JXsl.Text.Trim(), ddl_DYxh.Text.Trim(), ddl_DYsl.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_ZBsl.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_CPUsl.Text.Trim(), ddl_FSxh.Text.Trim(), ddl_FSsl.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()) > 0)
                    {
                        // On success the page reloads, so the rebind adds the new configuration to
                        // ddl_sPeizhi. The name is free text typed by the user, so it goes through
                        // JsText first.
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('配置标准" + JsText(txt_bPeizhi.Text.Trim()) + "成功！');location='InsertPeizhi.aspx';", true);

                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('配置标准" + JsText(txt_bPeizhi.Text.Trim()) + "失败！');", true);

                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('配置标准" + JsText(txt_bPeizhi.Text.Trim()) + "失败！');", true);

                }
            }
            catch
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('配置标准" + JsText(txt_bPeizhi.Text.Trim()) + "失败！');", true);

            }
        }
    }

    protected void btn_chaxun_Click(object sender, EventArgs e)
    {
        // If no row exists, Rows[0] throws and the empty catch leaves the form unchanged.
        DataSet ds = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim());
        try
        {
            // Columns 2–15 hold model and quantity pairs in this order: chassis, motherboard,
            // power supply, CPU, fan, memory, disk. The motherboard is at 4/5, before the power
            // supply at 6/7. Any exception stops the copying at that field, and the fields after
            // it keep their old values.
            ddl_JXxh.Text = ds.Tables[0].Rows[0][2].ToString();
            ddl_JXsl.Text = ds.Tables[0].Rows[0][3].ToString();
            ddl_ZBxh.Text = ds.Tables[0].Rows[0][4].ToString();
            ddl_ZBsl.Text = ds.Tables[0].Rows[0][5].ToString();
            ddl_DYxh.Text = ds.Tables[0].Rows[0][6].ToString();
            ddl_DYsl.Text = ds.Tables[0].Rows[0][7].ToString();
            ddl_CPUxh.Text = ds.Tables[0].Rows[0][8].ToString();
            ddl_CPUsl.Text = ds.Tables[0].Rows[0][9].ToString();
            ddl_FSxh.Text = ds.Tables[0].Rows[0][10].ToString();
            ddl_FSsl.Text = ds.Tables[0].Rows[0][11].ToString();
            ddl_NCxh.Text = ds.Tables[0].Rows[0][12].ToString();
            ddl_NCsl.Text = ds.Tables[0].Rows[0][13].ToString();
            ddl_YPxh.Text = ds.Tables[0].Rows[0][14].ToString();
            ddl_YPsl.Text = ds.Tables[0].Rows[0][15].ToString();
        }
        catch { }
    }

    /// <summary>
    /// The save handler uses the same session and permission checks as insert and requires a
    /// configuration to be selected.
    /// </summary>
    protected void btn_baocun_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);

        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 25))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有配置管理权限！');parent.mainFrame.history.go(-1);", true);
        }
        else if (ddl_sPeizhi.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('请先添加标准配置！');", true);
        }
        else
        {
            try
            {
                // The new memory total is column 6 of the chosen model's row times the chosen
                // quantity. For example, 16 × 4 gives 64. The disk total below is worked out the
                // same way.
                DataSet dsNC = op.SelectPJxh("内存", ddl_NCxh.Text.Trim());
                string strNC = dsNC.Tables[0].Rows[0][6].ToString();
                int NC = Convert.ToInt32(strNC) * Convert.ToInt32(ddl_NCsl.Text.Trim());

                DataSet dsYP = op.SelectPJxh("硬盘", ddl_YPxh.Text.Trim());
                string strYP = dsYP.Tables[0].Rows[0][6].ToString();
                int YP = Convert.ToInt32(strYP) * Convert.ToInt32(ddl_YPsl.Text.Trim());

                // setServer must run before updateBZpeizhiPro. It compares these new totals with
                // totals computed from the stored configuration row, and that row is still
                // unchanged at this point.
                setServer(NC,YP);
             

                // The new totals go in first, followed by the same name, model and quantity list
                // that insert uses.
                if (op.updateBZpeizhiPro(NC,YP,ddl_sPeizhi.Text.Trim(), ddl_JXxh.Text.Trim(), Convert.ToInt32(ddl_JXsl.Text.Trim()), ddl_ZBxh.Text.Trim(), Convert.ToInt32(ddl_ZBsl.Text.Trim()), ddl_DYxh.Text.Trim(), Convert.ToInt32(ddl_DYsl.Text.Trim()), ddl_CPUxh.Text.Trim(), Convert.ToInt32(ddl_CPUsl.Text.Trim()), ddl_FSxh.Text.Trim(), Convert.ToInt32(ddl_FSsl.Text.Trim()), ddl_NCxh.Text.Trim(), Convert.ToInt32(ddl_NCsl.Text.Trim()), ddl_YPxh.Text.Trim(), Convert.ToInt32(ddl_YPsl.Text.Trim()), Session["aID"].ToString(), Session["aName"].ToString()) > 0)
                {
                    
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('标准配置" + JsText(ddl_sPeizhi.Text.Trim()) + "修改成功！');location='InsertPeizhi.aspx';", true);

                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('标准配置" + JsText(ddl_sPeizhi.Text.Trim()) + "修改失败！');", true);

                }
            }
            catch
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('标准配置" + JsText(ddl_sPeizhi.Text.Trim()) + "修改失败！');", true);

            }
        }
    }

    /// <summary>
    /// The delete handler uses the same checks as save. The configuration name and the operator's
    /// id and name go to DeleteBZpeizhiPro.
    /// </summary>
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);

        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 25))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有配置管理权限！');parent.mainFrame.history.go(-1);", true);
        }
        else if (ddl_sPeizhi.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('请先添加标准配置！');", true);
        }
        else
        {
            try
            {
                // On success the page reloads, which rebinds the configuration list without the
                // deleted name.
                if (op.DeleteBZpeizhiPro(ddl_sPeizhi.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString()) > 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('标准配置" + JsText(ddl_sPeizhi.Text.Trim()) + "删除成功！');location='InsertPeizhi.aspx';", true);

                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：标准配置" + JsText(ddl_sPeizhi.Text.Trim()) + "删除失败！');", true);

                }
            }
            catch
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：标准配置" + JsText(ddl_sPeizhi.Text.Trim()) + "删除失败！');", true);

            }
        }
    }



    /// <summary>
    /// 根据标准配置设置服务器状态
    /// </summary>
    /// <param name="nc">新的内存总量</param>
    /// <param name="yp">新的硬盘总量</param>
    private void setServer(int nc,int yp)
    {
        // This reads the stored configuration, which holds the previous memory and disk models and
        // quantities.
        DataRow dr = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0];
        string ncxh = dr["NCxh"].ToString();
        int ncsl = Convert.ToInt32(dr["NCsl"].ToString());

        string ypxh = dr["YPxh"].ToString();
        int ypsl = Convert.ToInt32(dr["YPsl"].ToString());
                 

        // The old totals are pDaxiao × quantity. For example, an old memory model of 8 with
        // quantity 4 gives NumNC 32. These are compared with the new nc and yp passed in.
        int NumNC = Convert.ToInt32(op.SelectPJxh00("内存", ncxh).Tables[0].Rows[0]["pDaxiao"].ToString()) * ncsl;
        int NumYP = Convert.ToInt32(op.SelectPJxh00("硬盘", ypxh).Tables[0].Rows[0]["pDaxiao"].ToString()) * ypsl;

        // Every server recorded with this configuration is visited, and each one gets exactly one
        // UpdateServer call, which also records the operator and the current time.
        DataTable dt = op.SelectServerSPeizhi(ddl_sPeizhi.Text.Trim()).Tables[0];
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Neither total changed, so every server is set to "标准".
            if (NumNC == nc && NumYP == yp)
            {
                op.UpdateServer(dt.Rows[i]["sID"].ToString(), "标准", Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now);
            }
            else if (NumNC != nc  && NumYP == yp)
            {
                // Only memory changed. Take old 32 and new 64. A server whose state already reads
                // "64G" now matches the new standard and becomes "标准". A server in "标准" no longer
                // matches, so it gets "32G", the old total. Any other state is left as it is.
                string ncState = nc + "G";
                if (ncState == dt.Rows[i]["spState"].ToString())
                {
                    op.UpdateServer(dt.Rows[i]["sID"].ToString(), "标准", Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now);
                }
                else
                {
                    if (dt.Rows[i]["spState"].ToString() == "标准") //防止内存改变时，之前处于普通和缺陷状态的服务器状态值改变
                    {
                        op.UpdateServer(dt.Rows[i]["sID"].ToString(), NumNC + "G", Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now);
                    }

                }
            }
            else if (NumNC == nc && NumYP != yp)
            {
                // Only the disk total changed. The same three-way rule is applied using the disk
                // totals.
                string ypState = yp + "G";
                if (ypState == dt.Rows[i]["spState"].ToString())
                {
                    op.UpdateServer(dt.Rows[i]["sID"].ToString(), "标准", Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now);
                }
                else
                {
                    if (dt.Rows[i]["spState"].ToString() == "标准") //防止硬盘改变时，之前处于普通和缺陷状态的服务器状态值改变
                    {
                        op.UpdateServer(dt.Rows[i]["sID"].ToString(), NumYP + "G", Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now);
                    }
                }
            }
            else
            {
                // Both totals changed. Each server's current state is written back unchanged, so
                // only the operator and time fields change.
                op.UpdateServer(dt.Rows[i]["sID"].ToString(), dt.Rows[i]["spState"].ToString(), Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now); //服务器之前的状态
            }

        }


    }
}
