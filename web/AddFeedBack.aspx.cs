/*
 * Accepts a feedback submission from request parameters and always answers with a brace-delimited
 * success/message text. The session value aID must be present. The four parameters are each
 * compared with the empty string, and the client address is checked for null, before
 * op.InsertFeedBack stores the entry under the session's aID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class AddFeedBack : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        string title = Request.Params["feedBack_title"];
        string info = Request.Params["feedBack_info"];
        string type = Request.Params["feedBack_type"];
        string sID=Request.Params["sID"];
        string ip = Request.UserHostAddress;
        if(Session["aID"]==null)
        {
            Response.Write("{success:false,msg:'您还未登陆,请先登陆'}");
            return;
        }
        // Session["aID"] is already known to be set here, so only the empty-string tests and the
        // address check choose between inserting and the incomplete-data reply.
        if(title!="" && info!="" && type != "" && Session["aID"]!=null && ip!=null&&sID!="")
        {
            try
            {
                op.InsertFeedBack(title,info,type,Session["aID"].ToString(),ip, sID);
                Response.Write("{success:true,title:'操作成功',msg:'问题已经成功提交'}");
            }
            catch (Exception ex)
            {
                // Any exception from the insert goes back to the caller as the reply's msg text,
                // placed unescaped between the quotes.
                Response.Write("{success:false,msg:'"+ex.Message+"'}");
            }
        }
        else
        {
            Response.Write("{success:false,msg:'您填的数据不完整'}");
        }
    }
}
