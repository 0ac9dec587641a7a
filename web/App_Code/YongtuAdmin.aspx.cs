/*
 * Page for adding a server usage entry. On first load and again on save it requires a logged-in
 * session and a passing CheckLimit result, then rejects a usage name that already exists before
 * inserting the trimmed text with the drop-down's value and the session user.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class serverAdmin_YongtuAdmin : System.Web.UI.Page
{
    protected TextBox txt_yongtu;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected DropDownList ddl_jiankong;
    protected Button btn_baocun;
    protected HtmlForm form1;

    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The first-load checks are skipped on postbacks, which is why the save handler repeats
        // them.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 24))
            {
                Response.Write("<script>alert('您没有服务器查询权限！');parent.mainFrame.history.go(-1);</script>");

            }
        }
    }
    protected void btn_baocun_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 24))
        {
            Response.Write("<script>alert('您没有服务器查询权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }
        // The lookup uses the same trimmed text as the insert, so surrounding spaces cannot slip a
        // duplicate past it; any row in the first table counts as existing.
        if (op.SearchServerYT(txt_yongtu.Text.Trim()).Tables[0].Rows.Count > 0)
        {
            cylatro.WebMessageBox.Show("注意：该服务器用途已存在，不用添加！");
            return;
        }

        try
        {
            // Session["aName"] must be set as well; if it is null, ToString throws inside the try
            // and the failure message is shown.
            op.InsertServerYT(txt_yongtu.Text.Trim(), ddl_jiankong.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());

            cylatro.WebMessageBox.Show("服务器用途添加成功！", "serverTrustship.aspx");
        }
        catch
        {
            cylatro.WebMessageBox.Show("注意：服务器用途添加失败！");

        }
    }
}
