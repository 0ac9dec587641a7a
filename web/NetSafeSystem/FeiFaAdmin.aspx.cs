/*
 * Edits one record of illegal-content handling. On a first load, a numeric cID in the query string
 * fills the form from that record and switches to update mode; otherwise the form starts in insert
 * mode. Each action checks the signed-in session and a numbered right through op.CheckLimit before
 * touching data. An update builds a change log by comparing the form with the stored record, which
 * it finds by URL, so the URL box stays locked while editing. A timer sends the visitor to sign-in
 * once the session values are gone.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class ymclAdmin : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Checks and form filling run only on the first request; postbacks keep control state
        // through view state.
        if (!IsPostBack)
        {
            try
            {
                // Without a session the parent window is sent to sign-in; without right 14 the
                // main frame steps back one page. The return stops the rest of the load.
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                    return;
                }
                else if (!op.CheckLimit(Session["aID"].ToString(), 14))
                {
                    Response.Write("<script>alert('您没有网安查询权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
                lbl_oID.Text = Session["aName"].ToString();

              
                // Any failure here leaves the page in insert mode: no cID in the query string, a
                // value that is not a number, or no matching row.
                try
                {
                    //获取传送的参数ID
                    int cID = Convert.ToInt32(Request.QueryString["cID"].ToString());
                    txt_cIP.Text = op.searchYMCL(cID).Tables[0].Rows[0]["cIP"].ToString();
                    txt_cYuming.Text = op.searchYMCL(cID).Tables[0].Rows[0]["cYuming"].ToString();
                    txt_cUrl.Text = op.searchYMCL(cID).Tables[0].Rows[0]["cUrl"].ToString();
                    txt_cKeywords.Text = op.searchYMCL(cID).Tables[0].Rows[0]["cKeywords"].ToString();
                    txt_cRequest.Text = op.searchYMCL(cID).Tables[0].Rows[0]["cRequest"].ToString();
                    ddl_cResult.Text = op.searchYMCL(cID).Tables[0].Rows[0]["cResult"].ToString();

                    btn_insert.Enabled = false;
                    btn_update.Enabled = true;
                    // Locking the URL keeps the update's lookups by URL pointed at the record
                    // being edited.
                    txt_cUrl.Enabled = false;
                }

                catch
                {
                    btn_update.Enabled = false;
                    btn_insert.Enabled = true;
                }

            }
            catch (Exception)
            {
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                }
                else if (!op.CheckLimit(Session["aID"].ToString(), 14))
                {
                    Response.Write("<script>alert('您没有网安查询权限！');parent.mainFrame.history.go(-1);</script>");
                }
            }

        }	 	 
    }
    /// <summary>
    /// 网安添加
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_insert_Click(object sender, EventArgs e)
    {
        // Each handler checks the session again. Inserting needs right 11, while the load checks
        // 14 and updating checks 12.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 11))
        {
            Response.Write("<script>alert('您没有网安添加权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }
     
	    try
	    {
		    // A URL already on file is refused, so URLs stay unique among records added here.
		    if (op.searchYMCLbyYM(txt_cUrl.Text.Trim()).Tables[0].Rows.Count > 0)
		    {
			    cylatro.WebMessageBox.Show("该Url地址已经存在！", "FeiFaAdmin.aspx");
		    }
            else if (op.InsertFeiFaPro(txt_cIP.Text.Trim(), txt_cYuming.Text.Trim(), txt_cUrl.Text.Trim(), txt_cKeywords.Text.Trim(), txt_cRequest.Text.Trim(), ddl_cResult.Text.Trim(), Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
            {
                cylatro.WebMessageBox.Show("非法信息处理添加成功！", "FeiFaAdmin.aspx");
		    }
            else
            {
                cylatro.WebMessageBox.Show("非法信息处理添加失败！");
		    }
	    }
		catch
        {
            cylatro.WebMessageBox.Show("非法信息处理添加失败！");
	    }   
    }

    /// <summary>
    /// 网安更新
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_update_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 12))
        {
            Response.Write("<script>alert('您没有网安修改权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }
		try
		{
			// The arguments are evaluated before UpdateFeiFaPro runs, so updateMessage reads the
			// record as stored before this change. If updateMessage finds no row it throws, and
			// the catch shows the failure message.
			if (op.UpdateFeiFaPro(txt_cIP.Text.Trim(), txt_cYuming.Text.Trim(), txt_cUrl.Text.Trim(), txt_cKeywords.Text.Trim(), txt_cRequest.Text.Trim(), ddl_cResult.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString(), System.DateTime.Now, updateMessage(txt_cUrl.Text.Trim(), txt_cIP.Text.Trim(), txt_cYuming.Text.Trim(), txt_cKeywords.Text.Trim(), txt_cRequest.Text.Trim(), ddl_cResult.Text.Trim())) > 0)
			{
				cylatro.WebMessageBox.Show("非法信息处理修改成功！","SearchFeiFa.aspx");
			}
			else
			{
                cylatro.WebMessageBox.Show("非法信息处理修改失败！");
			}
        }
        catch
        {
            cylatro.WebMessageBox.Show("非法信息处理修改失败！");
        }
      
    }

    /// <summary>
    /// Builds a text listing only the fields that differ between the stored record and the form.
    /// Example: stored IP A and form IP B, with all else equal, gives "非法信息" + url + "修改如下：IP由A修改为B
    /// ". With no differences only the heading remains.
    /// </summary>
    private string updateMessage(string url, string cIP, string cYuming, string cKeywords, string cRequest, string cResult)
    {
        string ip = op.searchYMCLbyYM(url).Tables[0].Rows[0]["cIP"].ToString();
        string ym = op.searchYMCLbyYM(url).Tables[0].Rows[0]["cYuming"].ToString();
        string ky = op.searchYMCLbyYM(url).Tables[0].Rows[0]["cKeywords"].ToString();
        string rq = op.searchYMCLbyYM(url).Tables[0].Rows[0]["cRequest"].ToString();
        string rt = op.searchYMCLbyYM(url).Tables[0].Rows[0]["cResult"].ToString();
        string uptem = "非法信息" + url + "修改如下：";
        if (ip != cIP)
        {
            uptem = uptem + "IP由" + ip + "修改为" + cIP + " ";
        }
        if (ym != cYuming)
        {
            uptem = uptem + "域名由" + ym + "修改为" + cYuming + " ";
        }
        if (ky != cKeywords)
        {
            uptem = uptem + "关键词由" + ky + "修改为" + cKeywords + " ";
        }
        if (rq != cRequest)
        {
            uptem = uptem + "处理要求由" + rq + "修改为" + cRequest + " ";
        }
        if (rt != cResult)
        {
            uptem = uptem + "处理结果由" + rt + "修改为" + cResult + " ";
        }
        return uptem;
    }


    #region 页面重置
    /// <summary>
    /// Returns to insert mode and unlocks the URL box. The result drop-down keeps its current
    /// selection.
    /// </summary>
    protected void btn_reset_Click(object sender, EventArgs e)
    {
        btn_update.Enabled = false;
        btn_insert.Enabled = true;
        txt_cUrl.Enabled = true;

        txt_cIP.Text = "";
        txt_cYuming.Text = "";
        txt_cUrl.Text = "";
        txt_cKeywords.Text = "";
        txt_cRequest.Text = "";
    }
    #endregion

    protected void Timer1_Tick(object sender, EventArgs e)
    {
        
        try
        {
            // A null session value throws on ToString and reaches the catch. So both empty and
            // missing values end on the sign-in page.
            if (Session["aID"].ToString() == "" || Session["aName"].ToString() == "" || Session["aLimit"].ToString() == "" )
            {
                Response.Redirect("../Default.aspx");
            }
            else
            {
                Session["aLimit"] = Session["aLimit"].ToString();            
				Session["aID"] = Session["aID"].ToString();
                Session["aName"] = Session["aName"].ToString();
			}
		}
        catch
        {

            Response.Redirect("../Default.aspx");
        }
    }
}
