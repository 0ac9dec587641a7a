/*
 * Accepts a posted message request in parameter p and answers with a plain status string made of
 * two flags and a quoted text. newMsg checks the session login, splits p into sender, receiver and
 * message, and requires the sender to match the session's aID. It then stores a cylatro.Msg in
 * application state under the receiver's id, where every session can read it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Question_Blank : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            string p = Request.Params["p"];
            // The status string goes out before the page's markup renders.
            Response.Write(newMsg(p));
        }
    }

    #region 消息返回值
    /// <summary>
    /// 消息返回值
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public string newMsg(string p)
    {
        if (this.Session["aID"] == null)
        {
            return "false;false;'登录超时!'";
        }
        if (p == "" || p == null)
        {
            return "false;false;'请求参数不正确!'";
        }
        // For example, "5;7;hi" yields sender "5", receiver "7" and message "hi". Pieces after the
        // third are ignored, so a message containing ';' is cut at its first semicolon.
        string[] strs = p.Split(';');
        if (strs.Length < 3)
        {
            return "false;false;'请求参数不正确!'";
        }



        if (this.Session["aID"].ToString() != strs[0])
        {
            return "false;false;'非法登录!'";
        }
        if (strs[1] == "" || strs[1] == null)
        {
            return "false;false;'接收者为空!'";
        }
        if (strs[2] == "" || strs[2] == null)
        {
            return "false;false;'消息为空!'";
        }






        if (this.Session["send"] == null)
        {
            // The flag is set only once per session; later sends leave it unchanged.
            this.Session["send"] = true;
        }
        cylatro.Msg msg = new cylatro.Msg();


        msg.Fid = strs[0];
        msg.Tid = strs[1];
        msg.Msgs = strs[2];

        // Keyed by receiver id in application-wide state, not per session.
        Application.Add(strs[1], msg);







        return "true;true;'已发送!'";
    }
    #endregion
}
