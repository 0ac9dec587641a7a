/*
 * Collects the criteria for the user search. It applies the same session and CheckLimit(…, 5) gate
 * as the other user pages. btn_search_Click then stores the trimmed search text and the selected
 * type in the session under uName and uType, where later requests can read them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class SystemAdmin_SearchUser : System.Web.UI.Page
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
            else
            {
                if (!op.CheckLimit(Session["aID"].ToString(), 5))
                {
                    Response.Write("<script>alert('您没有用户管理权限！');parent.mainFrame.history.go(-1);</script>");
                }
            }


        }
    }
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        txt_value.Text = "";
    }

    protected void btn_search_Click(object sender, EventArgs e)
    {
        string uNameString = txt_value.Text.Trim();
        // An empty box leaves the earlier uName and uType in the session unchanged and only shows
        // a message.
        if (uNameString != null && uNameString != "")
        {
            Session["uName"] = uNameString;
            Session["uType"] = ddl_sType.Text.Trim();
        }
        else
        {
            cylatro.WebMessageBox.Show("查询内容不能为空!");
        }
    }
}
