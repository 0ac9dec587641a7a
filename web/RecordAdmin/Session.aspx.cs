/*
 * Answers a login-state poll with a brace-delimited text literal: success is false with a fixed
 * message when the session holds no aID, and true when it does.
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

public partial class Session : Page
{
    #region

    /// <summary>
        /// 返回当前登录状态
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try {
                if (Session["aID"] == null) {
                    Response.Write("{success:false,msg:'你还未登录'}");
                } else {
                    // The aID is placed in msg between single quotes, so the caller reads the
                    // logged-in id from that field.
                    Response.Write("{success:true,msg:'" + Session["aID"] + "'}");
                }
            } catch(Exception ex) {
                Response.Write("{success:false,msg:'" + ex.Message + "'}");
            }
        }

    #endregion
}
