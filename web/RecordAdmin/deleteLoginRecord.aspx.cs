/*
 * Deletes one operation record on the first, non-postback load. The session must hold an aID and
 * CheckLimit must accept it for right 15. Then the oID query value goes to deleteOperate, and a
 * message is shown with SearchOperate.aspx as its second argument.
 */
#region

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

#endregion

public partial class RecordAdmin_deleteLoginRecord : Page
{
    #region

    private cylatro.Operation op = new cylatro.Operation();

    #endregion

    #region

    protected void Page_Load(object sender, EventArgs e)
    {
        if (! IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 15)) //查询服务器权限 
            {
                Response.Write("<script>alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
            deleteLoginRecord();
        }
    }

    private void deleteLoginRecord()
    {
        if (Request.QueryString["oID"] != null)
        {
            // A non-numeric or out-of-range oID makes Convert.ToInt32 throw before deleteOperate
            // is reached.
            int oID = Convert.ToInt32(Request.QueryString["oID"].ToString());
            op.deleteOperate(oID);
            cylatro.WebMessageBox.Show("删除成功!", "SearchOperate.aspx");
        }
        else
        {
            cylatro.WebMessageBox.Show("删除失败!");
        }
    }

    #endregion
}
