/*
 * Adds or edits add-on product rows for a logged-in session. On first load, the product dropdown
 * is bound from op.getAllApendPro(); an apID query value switches the page into edit mode and
 * fills it from that row. The confirm button works out the product name and time limit from either
 * typed or selected inputs, depending on two hidden fields, and rejects clashes with existing rows
 * of the same name. It then updates or inserts, tagging the row with the session's aID and aName.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class Question_ApendProduct : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            BDProduct();
            if (Request.QueryString["apID"] != null)
            {
                BDProductManage();
            }
        }

    }

    /// <summary>
    /// When hd_Np is not "新添产品", the name comes from the text box and is checked first; otherwise
    /// it comes from the label in edit mode or from the dropdown.
    /// </summary>
    protected void btn_sure_Click(object sender, EventArgs e)
    {
        string s_Product = null;
        string s_apPrice = null;
        string s_apPrimePrice = null;
        string s_tlimit = null;
        System.Data.DataTable dt = null;
        
        /*判断此新产品是选择的还是自己填写的*/
        if (hd_Np.Value.Trim() != "新添产品")
        {
            if (txt_product.Text.Trim() != "")
            {
                s_Product = txt_product.Text.Trim();
                // Rows already stored under the typed name decide whether a new entry is allowed
                // at all.
                dt = op.getAllApendPro(s_Product).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    /*所有的ip的权限满足所有的时限*/
                    if (s_Product == "IP")
                    {
                        cylatro.WebMessageBox.Show("IP价格已存在，您可以选择修改！");
                        return;
                    }
                    else if (dt.Rows.Count == 4 && Request.QueryString["apID"] == null)
                    {
                        cylatro.WebMessageBox.Show("当前产品已存在，您可以选择修改！");
                        return;
                    }
                }
                
            }
            else
            {
                cylatro.WebMessageBox.Show("新产品的名称不能为空！");
                return;
            }


        }
        else
        {
            // In edit mode lbl_product holds the name that BDProductManage read from the stored
            // row.
            s_Product = Request.QueryString["apID"] != null ? lbl_product.Text : ddl_product.SelectedItem.Text.Trim();
        }

        /*判断时限是否由下拉框选择*/
        if (hd_Tl.Value.Trim() != "设置时限")
        {
            // The dropdown text "1年" is stored as "12个月" and "半年" as "6个月"; other text is kept
            // trimmed. If hd_Tl equals "设置时限", s_tlimit stays null.
            if (ddl_Time.Text == "1年")
            {
                s_tlimit = "12个月";
            }
            else if (ddl_Time.Text == "半年")
            {
                s_tlimit = "6个月";
            }
            else
            {
                s_tlimit = ddl_Time.Text.Trim();
            }
        }

        /*获取价格和成本*/
        s_apPrice = txt_bPrice.Text.Trim();
        s_apPrimePrice = txt_cPrice.Text.Trim();

        /*先获取当前产品所有的，看看是否有重复的*/
        DataTable dtApend = op.getAllApendPro(s_Product).Tables[0];
        if (dtApend.Rows.Count > 0)
        {
            for (int i = 0; i < dtApend.Rows.Count; i++)
            {
                // The row being edited is skipped, so saving it unchanged does not clash with
                // itself.
                if (dtApend.Rows[i]["id"].ToString() == Request.QueryString["apID"])
                {
                    continue;
                }
                // The match is textual: a row clashes when both its price and prime-price strings
                // equal the entered ones. Only when they don't is its time limit compared, and
                // either match stops the save.
                if ((dtApend.Rows[i]["proApPrice"].ToString() == s_apPrice) && (dtApend.Rows[i]["proApPrimePrice"].ToString() == s_apPrimePrice))
                {
                    cylatro.WebMessageBox.Show("不能重复添加同一名称，并且价格相同的产品！");
                    return;
                }
                else if (dtApend.Rows[i]["proTlimit"].ToString() == s_tlimit)
                {
                    cylatro.WebMessageBox.Show("不能重复添加同一名称，并且期限相同的产品！");
                    return;
                }
            }
        }

        try
        {
            // An apID in the query string makes this an update of that row, and the product name
            // is not passed; otherwise a new row is inserted under s_Product.
            if (Request.QueryString["apID"] != null)
                op.updateApendPro(Request.QueryString["apID"], s_apPrice, s_apPrimePrice, s_tlimit, Session["aID"].ToString(), Session["aName"].ToString());
            else
                op.insertApendPro(s_Product, s_apPrice, s_apPrimePrice, s_tlimit, Session["aID"].ToString(),Session["aName"].ToString());
            cylatro.WebMessageBox.Show("添加成功！");
            // Rebinding after a successful save refreshes the dropdown with the current rows.
            BDProduct();
        }
        catch (Exception)
        {
            // Both update and insert failures show the same message, and nothing is rebound.
            cylatro.WebMessageBox.Show("添加失败！");
            return;
        }
    }

    /// <summary>
    /// Binds every add-on row to ddl_product and selects the first. When no rows exist, a single
    /// placeholder item is added instead.
    /// </summary>
    private void BDProduct()
    {
        DataTable dt = op.getAllApendPro().Tables[0];
        if (dt.Rows.Count > 0)
        {
            this.ddl_product.DataSource = dt.DefaultView;
            ddl_product.DataBind();
            ddl_product.SelectedIndex = 0;
        }
        else
        {
            this.ddl_product.Items.Add("暂无附加产品！");
        }
    }

    /// <summary>
    /// 修改状态下绑定产品
    /// </summary>
    private void BDProductManage()
    {
        // Edit mode reads row 0 of the apID lookup, swaps the dropdown for the read-only label,
        // and hides the links for new products and time limits.
        string id = Request.QueryString["apID"].ToString();
        DataTable dt = op.getAllApendProByID(id).Tables[0];

        ddl_product.Visible = false;
        lbl_product.Visible = true;
        a_Newpro.Visible = false;
        a_Tlimit.Visible = false;  
        // The stored time limit is shown only for rows whose name is not "IP".
        if (dt.Rows[0]["proApName"].ToString() != "IP")
        {
            tr_dqTime.Visible = true;
            lbl_dqTime.Text = dt.Rows[0]["proTlimit"].ToString();
        }
        lbl_product.Text = dt.Rows[0]["proApName"].ToString();
        txt_bPrice.Text = dt.Rows[0]["proApPrice"].ToString();
        txt_cPrice.Text = dt.Rows[0]["proApPrimePrice"].ToString();
    }

   
}
