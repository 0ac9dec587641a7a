/*
 * Lets a logged-in user with permission 11 upload a .txt file, shows its text in TextBox1, and
 * imports that text as records through cylatro.Operation. The upload handler saves the file under
 * the upload folder, prefixed with the login name, and reads it back into the text box as GB2312.
 * The import handler reads only what is in TextBox1 at postback. It splits the text into lines on
 * carriage returns, then into six fields on spaces or on tabs, depending on rbtn_yes. A line whose
 * third field already has a stored row is logged with a change summary and updated; any other line
 * is logged and inserted.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class uploadCL : System.Web.UI.Page
{
    /// <summary>
    /// Helper used for permission checks, lookups, inserts, updates and the operation log; ASP.NET
    /// builds a new page object, and so a new helper, for each request.
    /// </summary>
    cylatro.Operation op=new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // These checks run only on the first load; postbacks rely on each button handler repeating
        // its own session and permission checks.
        if (!IsPostBack)
        {
            // A missing session key returns null, and calling ToString on it throws, so the catch
            // treats an absent key the same as not logged in.
            try
            {
                if (this.Session["aID"].ToString() == "" || this.Session["aName"].ToString() == "")
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                }
                else if (!op.CheckLimit(this.Session["aID"].ToString(), 11))
                {
                    Response.Write("<script>alert('您没有网安添加权限！');parent.mainFrame.history.go(-1);</script>");
                }
                else
                {
                    // The label text persists across postbacks in view state and is reused by
                    // btn_upload_Click as the stored file name prefix, so it must be filled here.
                    lbl_aID.Text = this.Session["aName"].ToString();
                    this.Session["uploadState"] = "";
                }
            }
            catch
            {
                Response.Write("<script>alert('请先登录！');parent.location='../Default.aspx'</script>");
            }
        }

    }


    protected void btn_upload_Click(object sender, EventArgs e)
    {

        // Checked again because a postback can arrive after the session has expired.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(this.Session["aID"].ToString(), 11))
        {
            Response.Write("<script>alert('您没有网安添加权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }
        // An empty FileName means no file was chosen in the control.
        if (FileUpload1.FileName == "")
        {
            cylatro.WebMessageBox.Show("未选中文件！");
            return;
        }
        // Both the browser-reported content type and the extension must match. The extension test
        // ignores case, so a.TXT passes, but a .txt file sent with another content type is
        // refused.
        if (FileUpload1.PostedFile.ContentType != "text/plain"
            || !string.Equals(Path.GetExtension(FileUpload1.FileName), ".txt", StringComparison.OrdinalIgnoreCase))
        {
            Response.Write("<script>alert('只能上传TXT格式文件！');location='AddFeiFa.aspx';</script>");
            return;
        }

        try
        {
            //上传 
            string fileName = Path.GetFileName(FileUpload1.FileName);
            // The file is stored as upload/ plus the logged-in name plus the file name, e.g.
            // "admin" and "a.txt" give "upload/admina.txt". The read below rebuilds the same path,
            // so both must use the same prefix.
            FileUpload1.PostedFile.SaveAs(Path.Combine(Server.MapPath("upload"), lbl_aID.Text.Trim() + fileName));
            // Only the bare name is kept in session; the prefix is taken from lbl_aID each time
            // the path is built.
            this.Session["fujian"] = fileName;
            lbl_uState.Text = "附件上传成功!";
        }
        catch (Exception ex)
        {
            // If saving fails, the exception text is shown and the method returns before reading,
            // since the file may not exist.
            lbl_uState.Text = ex.Message;
            return;
        }



        // The file is decoded as GB2312 whatever its actual encoding, and its whole text replaces
        // the contents of TextBox1.
        StreamReader sr = new StreamReader(Path.Combine(MapPath("upload"), lbl_aID.Text.Trim() + this.Session["fujian"].ToString()),
                          System.Text.Encoding.GetEncoding("GB2312"));
        string fileText = sr.ReadToEnd();
        sr.Close();
        TextBox1.Text = fileText;

    }
    /// <summary>
    /// Navigates to FeiFaAdmin.aspx without saving anything.
    /// </summary>
    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("FeiFaAdmin.aspx");
    }
    /// <summary>
    /// Lines are split on '\r' only, so every line after the first begins with '\n'; the Trim on
    /// fields 0 to 2 removes it. Fields 3 to 5 are trimmed in the log text but reach UpdateYMCL and
    /// InsertYMCL untrimmed.
    /// </summary>
    protected void btn_daoru_Click(object sender, EventArgs e)
    {
        // After Trim, an empty box still gives one empty line; its Split(' ')[2] throws, and the
        // catch shows the failure message.
        string strText = this.TextBox1.Text.Trim();
        //添加登录验证
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(this.Session["aID"].ToString(), 11))
        {
            Response.Write("<script>alert('您没有网安添加权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }
        // Checked means fields are separated by single spaces; otherwise the else branch splits on
        // tabs.
        if (rbtn_yes.Checked)
        {
            try
            {
                // Index 2, the third token, is the URL. A line with fewer than three tokens throws
                // here and lands in the catch, also before any write.
                for (int i = 0; i <= strText.Split('\r').Length - 1; i++)
                {
                    // Each message stops the import before anything is written.
                    if (strText.Split('\r')[i].Split(' ')[2].Trim() == "")
                    {
                        // Two spaces in a row produce an empty token, so the separators must be
                        // single spaces. For example, "x  a.com" puts "" at index 2 and lands
                        // here.
                        cylatro.WebMessageBox.Show("请注意间隔字符个数！");
                        return;
                    }
                    //验证文本性质 剔除掉非备案数据导入备案库问题
                    if (strText.Split('\r')[i].Split(' ')[2].Split('.').Length < 2)
                    {
                        // Reached when the URL has no dot: "abc" splits into one piece and is
                        // refused, while "a.com" gives two pieces and passes.
                        cylatro.WebMessageBox.Show("您所在页面是：非法信息数据导入页面！");
                        return;
                    }
                }




                //验证本次导入文本中的网址是否已存在此表中 如存在 则更新 否则直接insert

                string strR="";
                // A line with only three to five tokens passes the checks above. It then throws at
                // index 3, 4 or 5 in this loop, after the earlier lines have already been written.
                for (int i = 0; i <= strText.Split('\r').Length - 1; i++)
                {

                    // An existing row for the URL means update. The log is written before
                    // UpdateYMCL so that updateMessage still compares against the old stored
                    // values. Field 0 is passed as the IP and field 1 as the domain.
                    if (op.searchYMCLbyYM(strText.Split('\r')[i].Split(' ')[2].Trim()).Tables[0].Rows.Count > 0)
                    {
                        op.InsertOperate("修改", "非法信息", updateMessage(strText.Split('\r')[i].Split(' ')[2].Trim(), strText.Split('\r')[i].Split(' ')[0].Trim(), strText.Split('\r')[i].Split(' ')[1].Trim(), strText.Split('\r')[i].Split(' ')[3].Trim(), strText.Split('\r')[i].Split(' ')[4].Trim(), strText.Split('\r')[i].Split(' ')[5].Trim()), this.Session["aID"].ToString(), this.Session["aName"].ToString());
                        op.UpdateYMCL(strText.Split('\r')[i].Split(' ')[0].Trim(), strText.Split('\r')[i].Split(' ')[1].Trim(), strText.Split('\r')[i].Split(' ')[2].Trim(), strText.Split('\r')[i].Split(' ')[3], strText.Split('\r')[i].Split(' ')[4], strText.Split('\r')[i].Split(' ')[5], this.Session["aName"].ToString().Trim(),DateTime.Now);
                        // strR collects only updated URLs, so an empty strR at the end means every
                        // line was inserted as new.
                        strR += "Url：" + strText.Split('\r')[i].Split(' ')[2].Trim() + "已更新！ ";
                    }
                    else
                    {
                        // The log entry joins all six fields with '-'.
                        op.InsertOperate("添加", "非法信息", strText.Split('\r')[i].Split(' ')[0].Trim() + "-" + strText.Split('\r')[i].Split(' ')[1].Trim()
                            + "-" + strText.Split('\r')[i].Split(' ')[2].Trim() + "-" + strText.Split('\r')[i].Split(' ')[3].Trim()
                            + "-" + strText.Split('\r')[i].Split(' ')[4].Trim() + "-" + strText.Split('\r')[i].Split(' ')[5].Trim()
                            , this.Session["aID"].ToString(), this.Session["aName"].ToString());
                        op.InsertYMCL(strText.Split('\r')[i].Split(' ')[0].Trim(), strText.Split('\r')[i].Split(' ')[1].Trim(), strText.Split('\r')[i].Split(' ')[2].Trim(), strText.Split('\r')[i].Split(' ')[3], strText.Split('\r')[i].Split(' ')[4], strText.Split('\r')[i].Split(' ')[5], this.Session["aName"].ToString().Trim());

                    }
                    
                }
                if (strR != "")
                {
                    cylatro.WebMessageBox.Show("非法信息数据导入成功！其中："+strR, "AddFeiFa.aspx");
                }
                else
                {
                    cylatro.WebMessageBox.Show("非法信息数据导入成功！", "AddFeiFa.aspx");
                }
            }
            catch
            {
                // Any exception from parsing or from an Operation call ends here, and rows written
                // before the failure stay written.
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                }
                else
                {
                    cylatro.WebMessageBox.Show("非法信息数据导入失败！");
                }

            }

        }
        else
        {
            // Tab-separated branch. It runs the same update-or-insert loop but has no separate
            // validation pass, so a malformed line fails only when it is reached.
            try//exl
            {
                string strR = "";
                for (int i = 0; i <= strText.Split('\r').Length - 1; i++)
                {
                    if (op.searchYMCLbyYM(strText.Split('\r')[i].Split('\t')[2].Trim()).Tables[0].Rows.Count > 0)
                    {
                        op.InsertOperate("修改", "非法信息", updateMessage(strText.Split('\r')[i].Split('\t')[2].Trim(), strText.Split('\r')[i].Split('\t')[0].Trim(), strText.Split('\r')[i].Split('\t')[1].Trim(), strText.Split('\r')[i].Split('\t')[3].Trim(), strText.Split('\r')[i].Split('\t')[4].Trim(), strText.Split('\r')[i].Split('\t')[5].Trim()), this.Session["aID"].ToString(), this.Session["aName"].ToString());
                        op.UpdateYMCL(strText.Split('\r')[i].Split('\t')[0].Trim(), strText.Split('\r')[i].Split('\t')[1].Trim(), strText.Split('\r')[i].Split('\t')[2].Trim(), strText.Split('\r')[i].Split('\t')[3], strText.Split('\r')[i].Split('\t')[4], strText.Split('\r')[i].Split('\t')[5], this.Session["aName"].ToString().Trim(), DateTime.Now);
                        strR += "Url：" + strText.Split('\r')[i].Split('\t')[2].Trim() + "已更新！ ";
                    }
                    else
                    {
                        op.InsertOperate("添加", "非法信息", strText.Split('\r')[i].Split('\t')[0].Trim() + "-" + strText.Split('\r')[i].Split('\t')[1].Trim()
                            + "-" + strText.Split('\r')[i].Split('\t')[2].Trim() + "-" + strText.Split('\r')[i].Split('\t')[3].Trim()
                            + "-" + strText.Split('\r')[i].Split('\t')[4].Trim() + "-" + strText.Split('\r')[i].Split('\t')[5].Trim()
                            , this.Session["aID"].ToString(), this.Session["aName"].ToString());
                        op.InsertYMCL(strText.Split('\r')[i].Split('\t')[0].Trim(), strText.Split('\r')[i].Split('\t')[1].Trim(), strText.Split('\r')[i].Split('\t')[2].Trim(), strText.Split('\r')[i].Split('\t')[3], strText.Split('\r')[i].Split('\t')[4], strText.Split('\r')[i].Split('\t')[5], this.Session["aName"].ToString().Trim());

                    }

                }

                if (strR != "")
                {
                    cylatro.WebMessageBox.Show("非法信息数据导入成功！其中："+strR, "AddFeiFa.aspx");
                }
                else
                {
                    cylatro.WebMessageBox.Show("非法信息数据导入成功！", "AddFeiFa.aspx");
                }
            }
            catch
            {
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                }
                else
                {
                    cylatro.WebMessageBox.Show("非法信息数据导入失败！");
                }

            }

        }



    }
    /// <summary>
    /// 生成非法信息修改记录说明
    /// </summary>
    /// <param name="url">网址</param>
    /// <param name="cIP">IP</param>
    /// <param name="cYuming">域名</param>
    /// <param name="cKeywords">关键词</param>
    /// <param name="cRequest">处理要求</param>
    /// <param name="cResult">处理结果</param>
    /// <returns>修改记录说明</returns>
    string updateMessage(string url, string cIP, string cYuming, string cKeywords, string cRequest, string cResult)
    {
        // The stored row is fetched once per field, five lookups of the same URL. Rows[0] throws
        // if no row exists; the caller calls this only after finding a match.
        string strIP = op.searchYMCLbyYM(url).Tables[0].Rows[0]["cIP"].ToString();
        string strYuming = op.searchYMCLbyYM(url).Tables[0].Rows[0]["cYuming"].ToString();
        string strKeywords = op.searchYMCLbyYM(url).Tables[0].Rows[0]["cKeywords"].ToString();
        string strRequest = op.searchYMCLbyYM(url).Tables[0].Rows[0]["cRequest"].ToString();
        string strResult = op.searchYMCLbyYM(url).Tables[0].Rows[0]["cResult"].ToString();
        // Only changed fields are appended. For example, if only the stored keywords differ from
        // the new ones, the result is this header plus one keywords clause; if nothing differs,
        // only the header is returned.
        string strSR = "非法信息"+url+"修改如下：";
        if (strIP != cIP)
        {
            strSR += "IP由" + strIP + "修改为" + cIP + " ";
        }
        if (strYuming != cYuming)
        {
            strSR += "域名由" + strYuming + "修改为" + cYuming + " ";
        }
        if (strKeywords != cKeywords)
        {
            strSR += "关键词由" + strKeywords + "修改为" + cKeywords + " ";
        }
        if (strRequest != cRequest)
        {
            strSR += "处理要求由" + strRequest + "修改为" + cRequest + " ";
        }
        if (strResult != cResult)
        {
            strSR += "处理结果由" + strResult + "修改为" + cResult + " ";
        }
        return strSR;

    }
    protected void btn_goto_Click(object sender, EventArgs e)
    {
        Response.Redirect("SearchFeiFa.aspx");
    }
    /// <summary>
    /// A missing key throws on ToString and an empty one fails the test; either way the user is
    /// sent to the login page. Otherwise each value is written back unchanged.
    /// </summary>
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        try
        {
            if (this.Session["aID"].ToString() == "" || this.Session["aName"].ToString() == "" || this.Session["aLimit"].ToString() == "")
            {
                Response.Redirect("../Default.aspx");
            }
            else
            {
                this.Session["aID"] = this.Session["aID"].ToString();
                this.Session["aName"] = this.Session["aName"].ToString();
                this.Session["aLimit"] = this.Session["aLimit"].ToString();
            }
        }
        catch
        {
            Response.Redirect("../Default.aspx");
        }
    }
}
