/*
 * Lets a signed-in visitor filter by machine room (type), bandwidth and user name. Each ticked box
 * requires its text box to be filled. The ticked values are put in session under bpType, bpDk and
 * bpName, and the page reloads itself. A cancel button clears those session keys.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Question_BuyProductExt : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End stops the page here, so no event handler runs for a visitor without a
        // session.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            Response.End();
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        string uName = txtName.Text.Trim();// 用户名
        string dk = txtDk.Text.Trim();// 带宽
        string type = txtType.Text.Trim();// 机房
        bool bType = cbox_type.Checked;// 机房是否选中
        bool bDk = cbox_dk.Checked;// 带宽是否选中
        bool bName = cbox_name.Checked;// 用户名是否选中
        // Nothing happens when no box is ticked. The branches run from three boxes down to one,
        // and Response.Redirect ends the request, so only the first branch that matches runs.
        // Example: with type and name ticked but not bandwidth, if2 passes and if3 fails, if6
        // fails, and if7 checks type and name, then redirects.
        if (bType == true || bDk == true || bName == true)//if1
        {
            if (bType == true)//if2
            {
                if (bDk == true)//if3
                {
                    if (bName == true)//if4
                    {
                        // Only ticked boxes are tested. An unticked box may hold any text, since
                        // setSession also skips it.
                        if (type == null || type == "" || dk == null || dk == "" || uName == null || uName == "")
                        {
                            cylatro.WebMessageBox.Show("您填写的信息不能为空!");
                            return;
                        }
                        setSession();
                        // Redirecting to the same page starts a fresh request, so the page reloads
                        // with the new session values.
                        Response.Redirect("BuyProduct.aspx");
                    }
                }
            }
            if (bType == true)//if5
            {
                if (bDk == true)//if6
                {
                    if (type == null || type == "" || dk == null || dk == "")
                    {
                        cylatro.WebMessageBox.Show("您填写的信息不能为空!");
                        return;
                    }
                    setSession();
                    Response.Redirect("BuyProduct.aspx");
                }
            }
            if (bType == true)//if7
            {
                if (bName == true)//if8
                {
                    if (type == null || type == "" || uName == null || uName == "")
                    {
                        cylatro.WebMessageBox.Show("您填写的信息不能为空!");
                        return;
                    }
                    setSession();
                    Response.Redirect("BuyProduct.aspx");
                }
            }
            if (bName == true)//if9
            {
                if (bDk == true)//if10
                {
                    if (dk == null || dk == "" || uName == null || uName == "")
                    {
                        cylatro.WebMessageBox.Show("您填写的信息不能为空!");
                        return;
                    }
                    setSession();
                    Response.Redirect("BuyProduct.aspx");
                }
            }
            // The single-box branches are reached only when no pair matched, for example when one
            // box is ticked alone.
            if (bType == true)//if11
            {
                if (type == null || type == "")
                {
                    cylatro.WebMessageBox.Show("您填写的信息不能为空!");
                    return;
                }
                setSession();
                Response.Redirect("BuyProduct.aspx");
            }
            if (bDk == true)//if12
            {
                if (dk == null || dk == "")
                {
                    cylatro.WebMessageBox.Show("您填写的信息不能为空!");
                    return;
                }
                setSession();
                Response.Redirect("BuyProduct.aspx");
            }
            if (bName == true)//if13
            {
                if (uName == null || uName == "")
                {
                    cylatro.WebMessageBox.Show("您填写的信息不能为空!");
                    return;
                }
                setSession();
                Response.Redirect("BuyProduct.aspx");
            }
        }
    }
    /// <summary>
    /// Rereads the controls rather than taking arguments. The net effect is that each ticked box's
    /// trimmed text is stored under its key. Keys for unticked boxes are not cleared here, so a
    /// value from an earlier search stays in session until btnQx_Click runs.
    /// </summary>
    private void setSession()
    {
        string uName = txtName.Text.Trim();// 用户名
        string dk = txtDk.Text.Trim();// 带宽
        string type = txtType.Text.Trim();// 机房
        bool bType = cbox_type.Checked;// 机房是否选中
        bool bDk = cbox_dk.Checked;// 带宽是否选中
        bool bName = cbox_name.Checked;// 用户名是否选中
        if (bType == true)
        {
            Session["bpType"] = type;
        }
        if (bDk == true)
        {
            Session["bpDk"] = dk;
        }
        if (bName == true)
        {
            Session["bpName"] = uName;
        }
        if (bType == true)
        {
            if (bDk == true)
            {
                Session["bpType"] = type;
                Session["bpDk"] = dk;
            }
        }
        if (bType == true)
        {
            if (bName == true)
            {
                Session["bpType"] = type;
                Session["bpName"] = uName;
            }
        }
        if (bName == true)
        {
            if (bDk == true)
            {
                Session["bpName"] = uName;
                Session["bpDk"] = dk;
            }
        }
        if (bType == true)
        {
            if (bDk == true)
            {
                if (bName == true)
                {
                    Session["bpType"] = type;
                    Session["bpDk"] = dk;
                    Session["bpName"] = uName;
                }
            }
        }
    }
    /// <summary>
    /// Sets all three filter keys to null, so a later search holds only what is ticked at that
    /// time.
    /// </summary>
    protected void btnQx_Click(object sender, EventArgs e)
    {
        Session["bpType"] = null;
        Session["bpDk"] = null;
        Session["bpName"] = null;
    }
}
