/*
 * Toggles an account's state on a plain GET. The uState query value decides the new state: "已锁定"
 * becomes "正常" and anything else becomes "已锁定". The change is logged with InsertOperate, then the
 * result is shown and the user is sent back to SearchUser.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class UserSystem_updateUState : System.Web.UI.Page
{
    Operation op = new Operation();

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
                    if (!op.CheckLimit(Session["aID"].ToString(), 5))
                    {
                        Response.Write("<script>alert('您没有用户管理权限！');parent.mainFrame.history.go(-1);</script>");

                    }
                    else
                    {
                        // All four query values are required; a missing one throws on ToString and
                        // the outer catch reports a failed change.
                        string aID = Request.QueryString["aID"].ToString();
                        // For example, aID "u01" and aLimitBelong "x" give "u01&&x,对该用户状态的修改!".
                        string uDetails = aID + "&&" + Request.QueryString["aLimitBelong"].ToString() + ",对该用户状态的修改!";
                        string aName = Request.QueryString["aName"].ToString();
                        string uState = Request.QueryString["uState"].ToString();
                        int resultNum = 0;
                        // Neither branch changes uState, so exactly one of the two runs; success
                        // is judged only by upDateUserState returning 1.
                        if (uState.Trim() == "已锁定")
                        {
                            resultNum = op.upDateUserState(aID, "正常");
                            // The log row is written whatever upDateUserState returned, with the
                            // operator ID resolved from aName through SearchAPeopleByName.
                            op.InsertOperate("修改", "用户信息", uDetails, op.SearchAPeopleByName(aName).Tables[0].Rows[0]["aID"].ToString().Trim(), aName);
                        }
                        if (uState.Trim() != "已锁定")
                        {
                            resultNum = op.upDateUserState(aID, "已锁定");
                            op.InsertOperate("修改", "用户信息", uDetails, op.SearchAPeopleByName(aName).Tables[0].Rows[0]["aID"].ToString().Trim(), aName);
                        }

                        if (resultNum == 1)
                        {
                            WebMessageBox.Show("此用户状态修改成功！", "SearchUser.aspx");
                        }
                        else
                        {
                            WebMessageBox.Show("注意：此用户状态修改失败！", "SearchUser.aspx");
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
            WebMessageBox.Show("注意：状态修改失败!!!", "SearchUser.aspx"); 
        }
       
    }


}
