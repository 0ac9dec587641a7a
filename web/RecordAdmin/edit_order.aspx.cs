/*
 * Cancels the order named by the sID and orderID query values on the first request, after checking
 * the session login and permission 38. It passes both ids and the session's aID and aName to
 * op.newOrder_d. A script alert reports the outcome, then the browser goes to orderRecord.aspx on
 * success or back otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using cylatro;

public partial class RecordAdmin_edit_order : System.Web.UI.Page
{
    Operation op = new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // With no login only the redirect script is written; all remaining work sits in the
            // else branch, so no return is needed.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx';</script>");
            }
            else
            {
                if (!op.CheckLimit(Session["aID"].ToString(), 38))
                {
                    Response.Write("<script>alert('您没有订单管理权限！');parent.mainFrame.history.go(-1);</script>");
                    return ;
                }
                else
                {
                    // Both ids must be present; if either is missing, the generic error alert is
                    // shown instead.
                    if (Request.QueryString["sID"] != null && Request.QueryString["orderID"] != null)
                    {//订单号                        
                        string orderID = Request.QueryString["orderID"].ToString();
                        string sID = Request.QueryString["sID"].ToString();
                        // Session aName is read with ToString, so it must be set whenever aID is;
                        // a result of 0 means the cancellation succeeded, and any other value is
                        // reported as failure.
                        int result = op.newOrder_d(orderID, sID, Session["aID"].ToString(), Session["aName"].ToString());
                        if (result == 0)
                        {
                            Response.Write("<script>alert('订单取消成功！');location='orderRecord.aspx';</script>");
                            return;
                        }
                        else
                        {
                            Response.Write("<script>alert('注意：订单取消失败！');history.go(-1);</script>");
                            return;
                        }
                    }
                    else
                    {
                        Response.Write("<script>alert('注意：出现错误！');history.go(-1);</script>");
                        return;
                    }
                }
            }
        }
    }
}
