/*
 * Collects search filters for operation records into session keys and deletes records by date.
 * Every request first passes yzCS, which ends the response unless a session aID holds permission
 * 15. Page_Load can also seed filters from the query string. The search button clears all filter
 * keys, then stores only the fields that differ from their unselected values; it writes nothing
 * but session keys. The reset button restores the controls and clears the keys, while the delete
 * button re-checks login and permission before calling deleteOperate.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using cylatro;



public partial class RecordAdmin_SearchOperateExt : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs first, so an unauthorised request never reaches the session writes below or a click
        // handler.
        yzCS();
        try
        {
            // A link carrying aID and lDate seeds both the admin-name and operatelDate filters,
            // while aID alone seeds only the name. Postbacks with the same query string rewrite
            // these before any click handler runs.
            if (Request.QueryString["lDate"] != null && Request.QueryString["aID"]!=null)
            {
                Session["operateAName"] = Request.QueryString["aID"].ToString();
                Session["operatelDate"]=Request.QueryString["lDate"].ToString();
            }
            else
            {
                if (Request.QueryString["aID"] != null)
                {
                    Session["operateAName"] = Request.QueryString["aID"].ToString();
                }
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    protected void btn_shanchu_Click(object sender, EventArgs e)
    {
        try
        {
            // A missing session aID makes ToString throw, and the catch gives the same timeout
            // script as an empty one.
            if (this.Session["aID"].ToString() == "")
            {
                Response.Write("<script>alert('超时！请重新登录！')</script>");
                Response.Write("<script>parent.location='../Default.aspx'</script>");
                return;
            }
        }
        catch
        {
            Response.Write("<script>alert('超时！请重新登录！')</script>");
            Response.Write("<script>parent.location='../Default.aspx'</script>");  
            return;
        }
        // Permission 15 is the same right yzCS checks.
        if (!op.CheckLimit(this.Session["aID"].ToString(), 15))
        {
            Response.Write("<script>alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }
        try
        {
            
            // Deletes by whatever date text the dropdown holds; any exception from the delete or
            // the message box is reported as failure.
            op.deleteOperate(ddl_operateDate.Text.Trim());
            cylatro.WebMessageBox.Show(ddl_operateDate.Text.Trim() + "的操作记录删除成功！", "SearchOperate.aspx");
        }
        catch
        {
            cylatro.WebMessageBox.Show("注意：操作记录删除失败！");
        }
       
    }
    protected void btn_chaxun_Click(object sender, EventArgs e)
    {
        yzCS();//验证操作是否合法
        // Runs before the chain, so keys from an earlier search don't survive once their field is
        // unset.
        sessionNull();
        string operateType = ddl_oType.Text.Trim();
        string ctype = ddl_cType.Text.Trim();
        string adminName = txt_aName.Text.Trim();
        string operateDate = ddl_oDate.Text.Trim();
        string conten = txt_content.Text.Trim();

        // '操作类型', '内容类型' and '不限' are the dropdowns' unselected texts, and a text box counts when
        // non-empty. The chain lists every combination of the five filters, from all five down to
        // one, larger sets first, so the first branch that matches stores exactly the fields that
        // are set. Example: choosing only a type and a date fails every larger branch and lands on
        // the one storing operateOType and operateODate; the other keys stay null.
        if(operateType!="操作类型" && ctype !="内容类型" && adminName !="" && adminName!=null && operateDate!="不限" && conten!=null && conten!="")
        {
            Session["operateOType"] = operateType;
            Session["operateCtype"] = ctype;
            Session["operateAName"] = adminName;
            Session["operateODate"] = operateDate;
            Session["operateContent"] = conten;
        }
        else if (ctype != "内容类型" && adminName != "" && adminName != null && operateDate != "不限" && conten != null && conten != "")
        {
            Session["operateCtype"] = ctype;
            Session["operateAName"] = adminName;
            Session["operateODate"] = operateDate;
            Session["operateContent"] = conten;
        }
        else if (operateType != "操作类型" && adminName != "" && adminName != null && operateDate != "不限" && conten != null && conten != "")
        {
            Session["operateOType"] = operateType;
            Session["operateAName"] = adminName;
            Session["operateODate"] = operateDate;
            Session["operateContent"] = conten;
        }
        else if (operateType != "操作类型" && ctype != "内容类型" && operateDate != "不限" && conten != null && conten != "")
        {
            Session["operateOType"] = operateType;
            Session["operateCtype"] = ctype;
            Session["operateODate"] = operateDate;
            Session["operateContent"] = conten;
        }
        else if (operateType != "操作类型" && ctype != "内容类型" && adminName != "" && adminName != null  && conten != null && conten != "")
        {
            Session["operateOType"] = operateType;
            Session["operateCtype"] = ctype;
            Session["operateAName"] = adminName;
            Session["operateContent"] = conten;
        }
        else if (operateType != "操作类型" && ctype != "内容类型" && adminName != "" && adminName != null && operateDate != "不限") 
        {
            Session["operateOType"] = operateType;
            Session["operateCtype"] = ctype;
            Session["operateAName"] = adminName;
            Session["operateODate"] = operateDate;
        }
        else if (operateType != "操作类型" && ctype != "内容类型" && adminName != "" && adminName != null)
        {
            Session["operateOType"] = operateType;
            Session["operateCtype"] = ctype;
            Session["operateAName"] = adminName;
        }
        else if (operateType != "操作类型" && ctype != "内容类型" && conten != null && conten != "")
        {
            Session["operateOType"] = operateType;
            Session["operateCtype"] = ctype;
            Session["operateContent"] = conten;
        }
        else if (operateType != "操作类型" &&  operateDate != "不限" && conten != null && conten != "")
        {
            Session["operateOType"] = operateType;
            Session["operateODate"] = operateDate;
            Session["operateContent"] = conten;
        }
        else if (adminName != "" && adminName != null && operateDate != "不限" && conten != null && conten != "")
        {
            Session["operateAName"] = adminName;
            Session["operateODate"] = operateDate;
            Session["operateContent"] = conten;
        }
        else if (ctype != "内容类型" && adminName != "" && adminName != null && operateDate != "不限")
        {
            Session["operateCtype"] = ctype;
            Session["operateAName"] = adminName;
            Session["operateODate"] = operateDate;
        }
        else if (ctype != "内容类型" && adminName != "" && adminName != null && conten != null && conten != "")
        {
            Session["operateCtype"] = ctype;
            Session["operateAName"] = adminName;
            Session["operateContent"] = conten;
        }
        else if (operateType != "操作类型" && ctype != "内容类型" && operateDate != "不限")
        {
            Session["operateOType"] = operateType;
            Session["operateCtype"] = ctype;
            Session["operateODate"] = operateDate;
        }
        else if (operateType != "操作类型" && adminName != "" && adminName != null && conten != null && conten != "")
        {
            Session["operateOType"] = operateType;
            Session["operateAName"] = adminName;
            Session["operateContent"] = conten;
        }
        else if (operateType != "操作类型" && adminName != "" && adminName != null && operateDate != "不限")
        {
            Session["operateOType"] = operateType;
            Session["operateAName"] = adminName;
            Session["operateODate"] = operateDate;
        }
        else if (ctype != "内容类型" && operateDate != "不限" && conten != null && conten != "")
        {
            Session["operateCtype"] = ctype;
            Session["operateODate"] = operateDate;
            Session["operateContent"] = conten;
        }
        else if (operateType != "操作类型" && ctype != "内容类型")
        {
            Session["operateOType"] = operateType;
            Session["operateCtype"] = ctype;
        }
        else if (ctype != "内容类型" && adminName != "" && adminName != null )
        {
            Session["operateCtype"] = ctype;
            Session["operateAName"] = adminName;
        }
        else if (adminName != "" && adminName != null && operateDate != "不限" )
        {
            Session["operateAName"] = adminName;
            Session["operateODate"] = operateDate;
        }
        else if (operateDate != "不限" && conten != null && conten != "" )
        {
            Session["operateODate"] = operateDate;
            Session["operateContent"] = conten;
        }
        else if (operateType != "操作类型" && adminName != "" && adminName != null )
        {
            Session["operateOType"] = operateType;
            Session["operateAName"] = adminName;
        }
        else if (operateType != "操作类型" && operateDate != "不限" )
        {
            Session["operateOType"] = operateType;
            Session["operateODate"] = operateDate;
        }
        else if (operateType != "操作类型" && conten != null && conten != "" )
        {
            Session["operateOType"] = operateType;
            Session["operateContent"] = conten;
        }
        else if (ctype != "内容类型" && operateDate != "不限" )
        {
            Session["operateCtype"] = ctype;
            Session["operateODate"] = operateDate;
        }
        else if (ctype != "内容类型" && conten != null && conten != "" )
        {
            Session["operateCtype"] = ctype;
            Session["operateContent"] = conten;
        }
        else if (adminName != "" && adminName != null && conten != null && conten != "" )
        {
            Session["operateAName"] = adminName;
            Session["operateContent"] = conten;
        }
        else if (operateType != "操作类型" )
        {
            Session["operateOType"] = operateType;
        }
        else if (ctype != "内容类型")
        {
            Session["operateCtype"] = ctype;
        }
       else if (adminName != "" && adminName != null)
        {
            Session["operateAName"] = adminName;
        }
       else if(operateDate != "不限")
        {
            Session["operateODate"] = operateDate;
        }
      else if(conten!=null && conten !="")
        {
            Session["operateContent"] = conten;
        }

        else
        {
            cylatro.WebMessageBox.Show("请填写或者选择你要查询的内容!");
            return;
        }
    }
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        yzCS();
        // Restores the exact unselected texts the search chain compares against.
        ddl_oType.Text = "操作类型";
        ddl_cType.Text = "内容类型";
        txt_aName.Text="";
        ddl_oDate.Text="不限";
        txt_content.Text="";
        sessionNull();
    }
    private void sessionNull()
    {
        Session["operateOType"] = null;
        Session["operateCtype"] = null;
        Session["operateAName"] = null;
        Session["operateODate"] = null;
        Session["operateContent"] = null;
        // operatelDate is cleared too, although only Page_Load sets it, from the query string.
        Session["operatelDate"] = null;
    }
    private void yzCS()//验证参数 
    {//用户登录合法
        // Response.End stops the request right after the script; the permission check below needs
        // a non-null aID.
        if (this.Session["aID"]==null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            Response.End();
            return;
        }
        if (!op.CheckLimit(this.Session["aID"].ToString(), 15))
        {
            Response.Write("<script>alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
        }
    }
}
