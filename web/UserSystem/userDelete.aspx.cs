/*
 * Deletes an admin user on the first request, then shows a message box pointing back to
 * SearchUser.aspx. It needs Session["aID"] and permission code 5. It reads aID, aLimitBelong and
 * aName from the query string and looks up the admin's ID by that name before calling
 * DeleteAdminPeople.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class UserSystem_userDelete : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!IsPostBack)
            {
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                }
                else
                {
                    if (op.CheckLimit(Session["aID"].ToString(), 5))
                    {
                        // A missing query parameter makes ToString throw, which lands in the catch
                        // and shows the failure message.
                        string aID = Request.QueryString["aID"].ToString();
                        // uDetails is aID with aLimitBelong appended directly, with no separator.
                        string uDetails = aID + Request.QueryString["aLimitBelong"].ToString();
                        string UserName = Request.QueryString["aName"].ToString();
                        // Takes the aID of the first admin matching the name; if no admin matches,
                        // Rows[0] throws and the handler ends in the failure message.
                        string adminID = op.SearchAPeopleByName(UserName).Tables[0].Rows[0]["aID"].ToString().Trim();
                        int i = op.DeleteAdminPeople(aID, uDetails, adminID, UserName);

                        // Only a return value of exactly 1 counts as success.
                        if (i == 1)
                        {
                            cylatro.WebMessageBox.Show("此用户已被成功删除！", "SearchUser.aspx");
                        }
                        else
                        {
                            cylatro.WebMessageBox.Show("注意：此用户删除失败！", "SearchUser.aspx");
                        }
                    }
                    else
                    {
                        Response.Write("<script>alert('您没有用户管理权限！');parent.mainFrame.history.go(-1);</script>");
                    }
                }
            }
        }
        catch (Exception)
        {
            // Any exception in the whole handler gets this same failure message.
            cylatro.WebMessageBox.Show("注意：此用户删除失败!!!", "SearchUser.aspx");
        }
    }
}
