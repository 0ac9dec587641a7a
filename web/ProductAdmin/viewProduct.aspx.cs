/*
 * Shows one product whose pID comes from the query string and lets the logged-in account apply for
 * it. The ID is kept in the hidden field HD_pID so the apply button can read it on postback.
 * loadData binds the product grid and the account-info grid. loadConfig builds an HTML table of
 * hardware parts, two categories per row. loadInfo binds one of three detail grids chosen by
 * product type and returns an empty string.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using cylatro;//操作类
using ASP;
public partial class ProductAdmin_viewProduct : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx'</script>");
                return;
            }

            string pID = Request.Params["pID"];
            if (pID == "" || pID == null)
            {
   
                Response.Write("<script>alert('未找到产品！');window.location='productList.aspx'</script>");
                return;
            }
            else
            {
                // The hidden field carries the ID to Button1_Click, which reads it instead of the
                // query string.
                this.HD_pID.Value = pID;
            }

            this.loadData(pID);
        }

    }


    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="pID"></param>
    protected void loadData(string pID)
    {
        // Errors in either binding are caught. Only a missing session produces an alert; any other
        // error leaves the grids unbound without a message.
        try
        {
            ////绑定GRIDVIEW
            GridView1.DataSource = op.selectProductsByID(pID);
            GridView1.DataBind();

            //获取用户信息
            GridViewUserInfo.DataSource = op.selectUserInfo(Session["aID"].ToString());
            GridViewUserInfo.DataBind();
        }
        catch (Exception)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            }
        }
    }


    /// <summary>
    /// 获取config的信息
    /// </summary>
    protected string loadConfig(int configID)
    {
        DataSet ds = op.loadConfigByID(configID);
        // param and Chinese_param are parallel arrays: index i pairs a column name with its
        // fieldset caption.
        string[] param = new string[] { "pBox", "pPower", "pHD", "pCPU", "pCPUFan", "pMemory", "pMainboard" };
        string[] Chinese_param = new string[] { "机箱", "电源", "硬盘", "CPU", "散热风扇", "内存", "主板" };
        string replace_template = "<table width='100%'>";
        if (ds.Tables[0].Rows.Count > 0)
        {
            DataRow dr = ds.Tables[0].Rows[0];
            for (int i = 0; i < param.Length; i++)
            {
                // A row opens at an even i and closes after an odd i or at the last index. The
                // seven categories therefore give four table rows: i 0 and 1 share the first, and
                // i 6, pMainboard, is alone in the last.
                if (i % 2 == 0)
                {
                    replace_template += "<tr>";
                }
                // Each column holds comma-separated part IDs, and empty pieces, such as one left
                // by a trailing comma, are skipped. Every other ID becomes its own cell, so a
                // category listing two IDs adds two cells to the current row. A non-numeric piece
                // makes Convert.ToInt32 throw.
                string[] itemPID = dr[param[i]].ToString().Split(',');
                for (int j = 0; j < itemPID.Length; j++)
                {
                    if (itemPID[j] == "")
                    { continue; }

                    replace_template += "<td style=\"width:50%;\">";

                    DataSet dsParts = op.selectPartsByID(Convert.ToInt32(itemPID[j]));
                    // An ID with no matching part record still produces an empty cell.
                    if (dsParts.Tables[0].Rows.Count > 0)
                    {
                        DataRow drParts = dsParts.Tables[0].Rows[0];
                        replace_template += "<fieldset title=\"" + Chinese_param[i] + "\">";
                        replace_template += "<legend>";
                        replace_template += Chinese_param[i];
                        replace_template += "</legend>";
                        replace_template += "<div>" + drParts["configType"].ToString() + "--"
                            + drParts["configParam"].ToString() + "</div>";

                        replace_template += "</fieldset>";
                    }

                    replace_template += "</td>";


                }
                    if ((i + 1) % 2 == 0 || (i == param.Length - 1))
                {
                    replace_template += "</tr>";
                }
            }
        }
        replace_template += "</table>";
        return replace_template;
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="pType"></param>
    /// <param name="pID"></param>
    protected string loadInfo(string pType, string pID)
    {

        // pType is compared exactly, so a type matching none of the three strings binds nothing.
        // All three branches bind the same loadProductInfo result, each into a different grid.
        if (pType == "租赁")
        {
            GridViewRent.DataSource = op.loadProductInfo(Convert.ToInt32(pID));
            GridViewRent.DataBind();

        }

        if (pType == "IP")
        {
            GridViewIP.DataSource = op.loadProductInfo(Convert.ToInt32(pID));
            GridViewIP.DataBind();
        }

        if (pType == "托管")
        {
            GridViewT.DataSource = op.loadProductInfo(Convert.ToInt32(pID));
            GridViewT.DataBind();
        }
        // Always returns an empty string; the method's effect is the grid binding.
        return "";
    }
    /// <summary>
    /// 返回product列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("productList.aspx");
    }
    /// <summary>
    /// 申请产品
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('您还未登录,请先登录!');", true);
            return;
        }
        // HD_pID is empty when the first load found no pID, because the field is set only after
        // that check passes.
        if (this.HD_pID.Value == "")
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('产品未找到!');", true);
            return;
        }
        // res[0] is a status code and res[1] the message. Both switch branches show res[1] in the
        // same way.
        string[] res = op.buyProduct(Session["aID"].ToString(), Convert.ToInt32(this.HD_pID.Value));
        switch (res[0])
        {
            case "0":
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert(\"" + res[1] + "\");", true);
                break;
            default:
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert(\"" + res[1] + "\");", true);
                break;
        }

    }
}
