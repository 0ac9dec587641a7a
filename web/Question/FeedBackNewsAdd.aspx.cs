/*
 * Sends a fixed JSON-style success reply on every postback, while the first request writes
 * nothing; other methods return the request's "sID" value and write a success or failure reply.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using cylatro;

public partial class _Default : System.Web.UI.Page
{

	
    Operation op = new Operation();
   protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            Response.Write("{success:true,title:'成功',msg:'反馈问题提交成功'}");
        }
    }
    ///<summary>
///获取sID
///</summary>
///<return>string</return>
public string getSID(){
// Request.Params looks through the query string, form, cookies and server variables, and gives
// null when no collection has the key.
return Request.Params["sID"];
}
public void AddFeedBack(string feedTitle,string feedInfo,string feedType,string userID,string ip)
{
try{
Response.Write("{success:true,title:'成功',msg:'反馈问题提交成功'}");
}catch(Exception ex){
Response.Write("{success:false,msg:'"+ex.Message+"'}");
}
}
}
