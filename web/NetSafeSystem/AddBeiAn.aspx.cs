/*
 * An ASP.NET admin page that imports record data into the store behind Operation, in two steps
 * that share the page and the session. The upload button saves a plain-text file into the upload
 * folder and decodes it as GB2312 into TextBox1. The import button then reads TextBox1, so the
 * text can be edited between the steps. The drop-down picks one of three layouts: eight
 * space-separated fields, eight tab-separated fields, or one domain per line. Every handler first
 * requires Session["aID"] and permission 11 through op.CheckLimit. A timer re-reads the aID, aName
 * and aLimit session keys.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.IO;
using cylatro;

public partial class upload : System.Web.UI.Page
{
    /// <summary>
    /// A new Operation is built for each page instance, so each request has its own; every lookup,
    /// log entry and write in this page goes through it.
    /// </summary>
    Operation op = new Operation();
    /// <summary>
    /// The login and permission checks run only on the first GET, and the postback handlers repeat
    /// them. Script written with Response.Write sends the user away, while return stops the rest of
    /// the method.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing aID means no login or an expired session, so the script sends the parent
            // frame back to the login page.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                if (!op.CheckLimit(Session["aID"].ToString(), 11))
                {
                    Response.Write("<script>alert('您没有网安添加权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
            }
            // lbl_aID gets the login name, not the ID; btn_upload later uses its text as a
            // file-name prefix. This line assumes aName is set whenever aID is.
            lbl_aID.Text = Session["aName"].ToString();
            Session["uploadState"] = "";
        }
    }
    protected void btn_upload_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 11))
            {
                Response.Write("<script>alert('您没有网安添加权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
        }
        if (FileUpload1.FileName == "")
        {
            cylatro.WebMessageBox.Show("未选中文件！");
        }
        // Both the browser-sent content type and the extension must pass. The extension check
        // ignores case, so "A.TXT" is accepted, but a ".txt" sent with any other content type is
        // refused.
        if (FileUpload1.PostedFile.ContentType != "text/plain" || !string.Equals(Path.GetExtension(FileUpload1.FileName), ".txt", StringComparison.OrdinalIgnoreCase))
        {
            Response.Write("<script>alert('只能上传TXT格式文件！');location='AddBeiAn.aspx';</script>");
            return;
        }
        else
        {
            try
            {
                // Path.GetFileName drops any folder part the browser sends. With login name
                // "admin" and file "list.txt", the file is saved as upload/adminlist.txt, and a
                // later upload with the same name overwrites it.
                FileUpload1.PostedFile.SaveAs(Path.Combine(Server.MapPath("upload"), lbl_aID.Text.Trim() + Path.GetFileName(FileUpload1.FileName)));
                // Only the bare file name is kept in the session. The read below rebuilds the full
                // path from it and the label, so both must match the save above.
                Session["fujian"] = Path.GetFileName(FileUpload1.FileName);
                lbl_uState.Text = "附件上传成功!";
            }
            catch (Exception ex)
            {
                lbl_uState.Text = ex.Message;
                return;
            }
        }
        // This line is reached only after a successful save. A save error returns early and leaves
        // its message in lbl_uState.
        StreamReader myFile = new StreamReader(Path.Combine(MapPath("upload"), lbl_aID.Text.Trim() + Session["fujian"].ToString()), System.Text.Encoding.GetEncoding("GB2312"));
        String myString = myFile.ReadToEnd();
        myFile.Close();
        TextBox1.Text = myString;
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("BeiAnAdmin.aspx");
    }

    /// <summary>
    /// Imports the lines in TextBox1 in the layout chosen by ddl_insertWay. Both eight-field
    /// layouts check every line first and write only after the whole text passes. An existing
    /// domain is updated with a change log, and a new domain is inserted with an add log.
    /// </summary>
    protected void btn_daoru_Click(object sender, EventArgs e)
    {
        // Trim removes trailing blank lines and surrounding whitespace, so a final newline does
        // not make an empty last record in the eight-field layouts.
        string str = TextBox1.Text.Trim();
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 11))
            {
                Response.Write("<script>alert('您没有网安添加权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
        }
        // The three branch tests use the same literal texts as ddl_insertWay_SelectedIndexChanged,
        // so renaming a list item means editing both methods.
        if (ddl_insertWay.Text == "指定格式导入")
        {
            try
            {
                // Records are split on '\r' only. With CRLF text the '\n' stays at the start of
                // the next record and goes with field 0, which is trimmed wherever it is used.
                // Field order is 0 IP, 1 domain, 2 source domain(s), 3 home page, 4 sponsor, 5
                // result, 6 state, 7 site status.
                for (int i = 0; i < str.Split('\r').Length; i++)
                {
                    if (str.Split('\r')[i].Split(' ')[1].Trim() == "")
                    {
                        cylatro.WebMessageBox.Show("请注意间隔字符个数！");
                        return;
                    }
                    // A dot in field 4 only shows a reminder message. The loop keeps going, so
                    // that record is still checked and imported.
                    if ((str.Split('\r')[i].Split(' ')[4]).Split('.').Length > 1)
                    {
                        cylatro.WebMessageBox.Show("您所在页面是：备案信息数据导入页面！");
                    }
                    if ((str.Split('\r')[i].Split(' ')[2]).Split(',').Length > 1)
                    {
                        for (int j = 0; j < (str.Split('\r')[i].Split(' ')[2]).Split(',').Length; j++)
                        {
                            // JudgeYuming returns 1 for a match, 0 for a mismatch and -1 for a
                            // disallowed character. The call is repeated so the else branch can
                            // tell 0 from -1.
                            if (JudgeYuming((str.Split('\r')[i].Split(' ')[2]).Split(',')[j].Trim(), str.Split('\r')[i].Split(' ')[1].Trim()) == 1)
                            {
                                continue;
                            }
                            else
                            {
                                if (JudgeYuming((str.Split('\r')[i].Split(' ')[2]).Split(',')[j].Trim(), str.Split('\r')[i].Split(' ')[1].Trim()) == 0)
                                {
                                    cylatro.WebMessageBox.Show("域名" + (str.Split('\r')[i].Split(' ')[1].Trim()) + "与来源域名" + (str.Split('\r')[i].Split(' ')[2]).Split(',')[j].Trim() + "不匹配！");
                                    return;
                                }
                                else
                                {
                                    cylatro.WebMessageBox.Show("域名" + (str.Split('\r')[i].Split(' ')[1].Trim()) + "或者来源域名" + (str.Split('\r')[i].Split(' ')[2]).Split(',')[j].Trim() + "非法！");
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With a single source domain the same three-way check runs on the whole
                        // trimmed field 2.
                        if (JudgeYuming(str.Split('\r')[i].Split(' ')[2].Trim(), str.Split('\r')[i].Split(' ')[1].Trim()) == 1)
                        {
                            continue;
                        }
                        else
                        {
                            if (JudgeYuming(str.Split('\r')[i].Split(' ')[2].Trim(), str.Split('\r')[i].Split(' ')[1].Trim()) == 0)
                            {
                                cylatro.WebMessageBox.Show("域名" + (str.Split('\r')[i].Split(' ')[1].Trim()) + "与来源域名" + (str.Split('\r')[i].Split(' ')[2]).Split(',')[0].Trim() + "不匹配！");
                                return;
                            }
                            else
                            {
                                cylatro.WebMessageBox.Show("域名" + (str.Split('\r')[i].Split(' ')[1].Trim()) + "或者来源域名" + (str.Split('\r')[i].Split(' ')[2]).Split(',')[0].Trim() + "非法！");
                                return;
                            }
                        }
                    }
                }
                // oldYM collects a note for each domain that was updated instead of added, and the
                // final message shows it.
                string oldYM = "";
                for (int i = 0; i < str.Split('\r').Length; i++)
                {
                    // SearchIPYM on the domain field decides the path. Any matching row means
                    // update, and no row means insert.
                    if (op.SearchIPYM(str.Split('\r')[i].Split(' ')[1].Trim()).Tables[0].Rows.Count > 0)
                    {
                        // The change log is built before UpdateIP runs, because updateMessage
                        // reads the stored values and must see them before they are overwritten.
                        // Its arguments follow file field order 1,0,2,3,4,5,6,7.
                        op.InsertOperate("修改", "备案信息", updateMessage(str.Split('\r')[i].Split(' ')[1].Trim(), str.Split('\r')[i].Split(' ')[0].Trim(), str.Split('\r')[i].Split(' ')[2].Trim(), str.Split('\r')[i].Split(' ')[3].Trim(), str.Split('\r')[i].Split(' ')[4].Trim(), str.Split('\r')[i].Split(' ')[5].Trim(), str.Split('\r')[i].Split(' ')[6].Trim(), str.Split('\r')[i].Split(' ')[7].Trim()), Session["aID"].ToString(), Session["aName"].ToString());
                        // The argument that follows field 7 in UpdateIP gets the first source
                        // domain when field 2 holds a comma list, and the whole field otherwise.
                        // Fields 4 and 5 are passed in swapped order, and this holds for every
                        // UpdateIP and InsertIP call in this method.
                        if (str.Split('\r')[i].Split(' ')[2].Trim().Split(',').Length > 1)
                        {
                            op.UpdateIP(str.Split('\r')[i].Split(' ')[0].Trim(), str.Split('\r')[i].Split(' ')[1].Trim(), str.Split('\r')[i].Split(' ')[2].Trim(), str.Split('\r')[i].Split(' ')[3], str.Split('\r')[i].Split(' ')[5], str.Split('\r')[i].Split(' ')[4], str.Split('\r')[i].Split(' ')[6], str.Split('\r')[i].Split(' ')[7], str.Split('\r')[i].Split(' ')[2].Trim().Split(',')[0].Trim(), Session["aName"].ToString().Trim(), System.DateTime.Now);
                            oldYM = oldYM + "域名：" + str.Split('\r')[i].Split(' ')[1].Trim() + "已更新！ ";
                        }
                        else
                        {
                            op.UpdateIP(str.Split('\r')[i].Split(' ')[0].Trim(), str.Split('\r')[i].Split(' ')[1].Trim(), str.Split('\r')[i].Split(' ')[2].Trim(), str.Split('\r')[i].Split(' ')[3], str.Split('\r')[i].Split(' ')[5], str.Split('\r')[i].Split(' ')[4], str.Split('\r')[i].Split(' ')[6], str.Split('\r')[i].Split(' ')[7], str.Split('\r')[i].Split(' ')[2].Trim(), Session["aName"].ToString().Trim(), System.DateTime.Now);
                            oldYM = oldYM + "域名：" + str.Split('\r')[i].Split(' ')[1].Trim() + "已更新！ ";
                        }
                    }
                    else
                    {
                        op.InsertOperate("添加", "备案信息", str.Split('\r')[i].Split(' ')[1].Trim() + "-" + str.Split('\r')[i].Split(' ')[0].Trim() + "-" + str.Split('\r')[i].Split(' ')[4].Trim() + "-" + str.Split('\r')[i].Split(' ')[6].Trim() + "-" + str.Split('\r')[i].Split(' ')[7].Trim(), Session["aID"].ToString(), Session["aName"].ToString());
                        if (str.Split('\r')[i].Split(' ')[2].Trim().Split(',').Length > 1)
                        {
                            op.InsertIP(str.Split('\r')[i].Split(' ')[0].Trim(), str.Split('\r')[i].Split(' ')[1].Trim(), str.Split('\r')[i].Split(' ')[2].Trim(), str.Split('\r')[i].Split(' ')[3], str.Split('\r')[i].Split(' ')[5].Trim(), str.Split('\r')[i].Split(' ')[4], str.Split('\r')[i].Split(' ')[6], str.Split('\r')[i].Split(' ')[7], str.Split('\r')[i].Split(' ')[2].Trim().Split(',')[0].Trim(), Session["aName"].ToString().Trim());
                        }
                        else
                        {
                            op.InsertIP(str.Split('\r')[i].Split(' ')[0].Trim(), str.Split('\r')[i].Split(' ')[1].Trim(), str.Split('\r')[i].Split(' ')[2].Trim(), str.Split('\r')[i].Split(' ')[3], str.Split('\r')[i].Split(' ')[5].Trim(), str.Split('\r')[i].Split(' ')[4], str.Split('\r')[i].Split(' ')[6], str.Split('\r')[i].Split(' ')[7], str.Split('\r')[i].Split(' ')[2].Trim(), Session["aName"].ToString().Trim());
                        }
                    }
                }
                // Both success messages pass AddBeiAn.aspx to WebMessageBox.Show along with the
                // text. Records written before an exception stay written, because the catch only
                // shows a message.
                if (oldYM != "")
                {
                    cylatro.WebMessageBox.Show("备案信息数据导入成功！其中：" + oldYM, "AddBeiAn.aspx");
                    return;
                }
                else
                {
                    cylatro.WebMessageBox.Show("备案信息数据导入成功！", "AddBeiAn.aspx");
                    return;
                }
            }
            catch
            {
                // Any exception lands here. A lost session gets the login redirect script, and
                // anything else gets the generic failure message.
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                }
                else
                {
                    cylatro.WebMessageBox.Show("备案信息数据导入失败！");
                    return;
                }
            }
        }
        else if (ddl_insertWay.Text == "非指定格式导入")
        {
            // The tab layout, which suits text copied from a spreadsheet, runs the same checks and
            // writes as the space layout. It has no empty-field check, so an empty field 1 only
            // fails through JudgeYuming.
            try
            {
                for (int i = 0; i < str.Split('\r').Length; i++)
                {
                    // As in the space layout, a dot in field 4 only shows a message and the record
                    // is still processed.
                    if ((str.Split('\r')[i].Split('\t')[4]).Split('.').Length > 1)
                    {
                        cylatro.WebMessageBox.Show("您所在页面是：备案信息数据导入页面！");
                    }
                    if ((str.Split('\r')[i].Split('\t')[2]).Split(',').Length > 1)
                    {
                        for (int j = 0; j < (str.Split('\r')[i].Split('\t')[2]).Split(',').Length; j++)
                        {
                            if (JudgeYuming((str.Split('\r')[i].Split('\t')[2]).Split(',')[j].Trim(), str.Split('\r')[i].Split('\t')[1].Trim()) == 1)
                            {
                                continue;
                            }
                            else
                            {
                                if (JudgeYuming((str.Split('\r')[i].Split('\t')[2]).Split(',')[j].Trim(), str.Split('\r')[i].Split('\t')[1].Trim()) == 0)
                                {
                                    cylatro.WebMessageBox.Show("域名" + (str.Split('\r')[i].Split('\t')[1].Trim()) + "与来源域名" + (str.Split('\r')[i].Split('\t')[2]).Split(',')[j].Trim() + "不匹配！");
                                    return;
                                }
                                else
                                {
                                    cylatro.WebMessageBox.Show("域名" + (str.Split('\r')[i].Split('\t')[1].Trim()) + "或者来源域名" + (str.Split('\r')[i].Split('\t')[2]).Split(',')[j].Trim() + "非法！");
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (JudgeYuming(str.Split('\r')[i].Split('\t')[2].Trim(), str.Split('\r')[i].Split('\t')[1].Trim()) == 1)
                        {
                            continue;
                        }
                        else
                        {
                            if (JudgeYuming(str.Split('\r')[i].Split('\t')[2].Trim(), str.Split('\r')[i].Split('\t')[1].Trim()) == 0)
                            {
                                cylatro.WebMessageBox.Show("域名" + (str.Split('\r')[i].Split('\t')[1].Trim()) + "与来源域名" + str.Split('\r')[i].Split('\t')[2].Trim() + "不匹配！");
                                return;
                            }
                            else
                            {
                                cylatro.WebMessageBox.Show("域名" + (str.Split('\r')[i].Split('\t')[1].Trim()) + "或者来源域名" + str.Split('\r')[i].Split('\t')[2].Trim() + "非法！");
                                return;
                            }
                        }
                    }
                }
                string oldYM = "";
                for (int i = 0; i < str.Split('\r').Length; i++)
                {
                    if (op.SearchIPYM(str.Split('\r')[i].Split('\t')[1].Trim()).Tables[0].Rows.Count > 0)
                    {
                        op.InsertOperate("修改", "备案信息", updateMessage(str.Split('\r')[i].Split('\t')[1].Trim(), str.Split('\r')[i].Split('\t')[0].Trim(), str.Split('\r')[i].Split('\t')[2].Trim(), str.Split('\r')[i].Split('\t')[3].Trim(), str.Split('\r')[i].Split('\t')[4].Trim(), str.Split('\r')[i].Split('\t')[5].Trim(), str.Split('\r')[i].Split('\t')[6].Trim(), str.Split('\r')[i].Split('\t')[7].Trim()), Session["aID"].ToString(), Session["aName"].ToString());
                        // Here field 2 is tested for commas before trimming. Only the value passed
                        // after field 7 is trimmed after splitting.
                        if (str.Split('\r')[i].Split('\t')[2].Split(',').Length > 1)
                        {
                            op.UpdateIP(str.Split('\r')[i].Split('\t')[0].Trim(), str.Split('\r')[i].Split('\t')[1].Trim(), str.Split('\r')[i].Split('\t')[2].Trim(), str.Split('\r')[i].Split('\t')[3].Trim(), str.Split('\r')[i].Split('\t')[5].Trim(), str.Split('\r')[i].Split('\t')[4], str.Split('\r')[i].Split('\t')[6], str.Split('\r')[i].Split('\t')[7], str.Split('\r')[i].Split('\t')[2].Split(',')[0].Trim(), Session["aName"].ToString().Trim(), System.DateTime.Now);
                            oldYM = oldYM + "域名：" + str.Split('\r')[i].Split('\t')[1].Trim() + "已更新！ ";
                        }
                        else
                        {
                            op.UpdateIP(str.Split('\r')[i].Split('\t')[0].Trim(), str.Split('\r')[i].Split('\t')[1].Trim(), str.Split('\r')[i].Split('\t')[2].Trim(), str.Split('\r')[i].Split('\t')[3].Trim(), str.Split('\r')[i].Split('\t')[5].Trim(), str.Split('\r')[i].Split('\t')[4], str.Split('\r')[i].Split('\t')[6], str.Split('\r')[i].Split('\t')[7], str.Split('\r')[i].Split('\t')[2].Trim(), Session["aName"].ToString().Trim(), System.DateTime.Now);
                            oldYM = oldYM + "域名：" + str.Split('\r')[i].Split('\t')[1].Trim() + "已更新！ ";
                        }
                    }
                    else
                    {
                        op.InsertOperate("添加", "备案信息", str.Split('\r')[i].Split('\t')[1].Trim() + "-" + str.Split('\r')[i].Split('\t')[0].Trim() + "-" + str.Split('\r')[i].Split('\t')[4].Trim() + "-" + str.Split('\r')[i].Split('\t')[6].Trim() + "-" + str.Split('\r')[i].Split('\t')[7].Trim(), Session["aID"].ToString(), Session["aName"].ToString());
                        if (str.Split('\r')[i].Split('\t')[2].Split(',').Length > 1)
                        {
                            op.InsertIP(str.Split('\r')[i].Split('\t')[0].Trim(), str.Split('\r')[i].Split('\t')[1].Trim(), str.Split('\r')[i].Split('\t')[2].Trim(), str.Split('\r')[i].Split('\t')[3].Trim(), str.Split('\r')[i].Split('\t')[5].Trim(), str.Split('\r')[i].Split('\t')[4], str.Split('\r')[i].Split('\t')[6], str.Split('\r')[i].Split('\t')[7], str.Split('\r')[i].Split('\t')[2].Split(',')[0].Trim(), Session["aName"].ToString().Trim());
                        }
                        else
                        {
                            op.InsertIP(str.Split('\r')[i].Split('\t')[0].Trim(), str.Split('\r')[i].Split('\t')[1].Trim(), str.Split('\r')[i].Split('\t')[2].Trim(), str.Split('\r')[i].Split('\t')[3].Trim(), str.Split('\r')[i].Split('\t')[5].Trim(), str.Split('\r')[i].Split('\t')[4], str.Split('\r')[i].Split('\t')[6], str.Split('\r')[i].Split('\t')[7], str.Split('\r')[i].Split('\t')[2].Trim(), Session["aName"].ToString().Trim());
                        }
                    }
                }
                if (oldYM != "")
                {
                    cylatro.WebMessageBox.Show("备案信息数据导入成功！其中：" + oldYM, "AddBeiAn.aspx");
                    return;
                }
                else
                {
                    cylatro.WebMessageBox.Show("备案信息数据导入成功！", "AddBeiAn.aspx");
                    return;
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
                    cylatro.WebMessageBox.Show("备案信息数据导入失败！");
                }
            }
        }
        else
        {
            // Any other choice takes one bare domain per line. There are no field checks, and
            // existing domains are skipped instead of updated.
            try
            {
                string oldYM = "";
                for (int i = 0; i < str.Split('\r').Length; i++)
                {
                    // Blank lines, including the "\n" left between CR and LF, are skipped after
                    // trimming. A line holding only "\n" trims to empty.
                    if (str.Split('\r')[i].Trim() == "")
                    {
                        continue;
                    }
                    // A domain already stored is listed as existing and left unchanged, and no log
                    // entry is written for it.
                    if (op.SearchIPYM(str.Split('\r')[i].Trim()).Tables[0].Rows.Count > 0)
                    {
                        oldYM = oldYM + "域名：" + str.Split('\r')[i].Trim() + "已存在！ ";
                    }
                    else
                    {
                        // New domains are logged and then inserted through the two-argument
                        // InsertIP, with only the domain and the login name.
                        op.InsertOperate("添加", "备案信息", "添加域名" + str.Split('\r')[i].Trim(), Session["aID"].ToString(), Session["aName"].ToString());
                        op.InsertIP(str.Split('\r')[i].Trim(), Session["aName"].ToString().Trim());
                    }
                }
                // Both branches report success. Existing domains appear only as a list in the
                // message, not as failures.
                if (oldYM == "")
                {
                    cylatro.WebMessageBox.Show("备案信息数据导入成功！", "AddBeiAn.aspx");
                    return;
                }
                else
                {
                    cylatro.WebMessageBox.Show("备案信息数据导入成功！其中：" + oldYM, "AddBeiAn.aspx");
                    return;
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
                    cylatro.WebMessageBox.Show("备案信息数据导入失败！");
                }
            }
        }
    }
    private string updateMessage(string iYuming, string ip, string lyYM, string wsSY, string company, string bah, string baStateS, string webState)
    {
        string message = "域名" + iYuming + "修改信息如下：";
        // Each column is read through a fresh SearchIPYM call on the first row. The parameter bah
        // is compared with column baState and baStateS with column bState.
        string ipOld = op.SearchIPYM(iYuming).Tables[0].Rows[0]["iIP"].ToString();
        string bahOld = op.SearchIPYM(iYuming).Tables[0].Rows[0]["baState"].ToString();
        string companyOld = op.SearchIPYM(iYuming).Tables[0].Rows[0]["iCompany"].ToString();
        string baStateSOld = op.SearchIPYM(iYuming).Tables[0].Rows[0]["bState"].ToString();
        string webStateOld = op.SearchIPYM(iYuming).Tables[0].Rows[0]["wsState"].ToString();
        string lyYMOld = op.SearchIPYM(iYuming).Tables[0].Rows[0]["iLYuming"].ToString();
        string wsSYOld = op.SearchIPYM(iYuming).Tables[0].Rows[0]["wsShouye"].ToString();
        // String comparison is exact and case-sensitive, so a change in case only, or stored
        // spaces, is reported as a change. If nothing differs, only the heading is returned.
        if (ipOld != ip)
        {
            message = message + "IP由" + ipOld + "改为" + ip;
        }
        if (lyYMOld != lyYM)
        {
            message = message + "来源域名由" + lyYMOld + "改为" + lyYM;
        }
        if (wsSYOld != wsSY)
        {
            message = message + "网站首页由" + wsSYOld + "改为" + wsSY;
        }
        if (companyOld != company)
        {
            message = message + "主办单位由" + companyOld + "改为" + company;
        }
        if (bahOld != bah)
        {
            message = message + "备案号由" + bahOld + "改为" + bah;
        }
        if (baStateSOld != baStateS)
        {
            message = message + "备案状态由" + baStateSOld + "改为" + baStateS;
        }
        if (webStateOld != webState)
        {
            message = message + "网站状态由" + webStateOld + "改为" + webState;
        }
        return message;
    }
    protected void btn_goto_Click(object sender, EventArgs e)
    {
        Response.Redirect("SearchBeiAnExt.aspx");
    }
    /// <summary>
    /// Each tick reads the three login keys. A missing key throws on ToString and an empty one
    /// fails the test, and either way the user is sent to the login page. Otherwise each key is
    /// written back with its own string value.
    /// </summary>
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        try
        {
            if (Session["aID"].ToString() == "" || Session["aName"].ToString() == "" || Session["aLimit"].ToString() == "")
            {
                Response.Redirect("../Default.aspx");
            }
            else
            {
                Session["aID"] = Session["aID"].ToString();
                Session["aName"] = Session["aName"].ToString();
                Session["aLimit"] = Session["aLimit"].ToString();
            }
        }
        catch
        {
            Response.Redirect("../Default.aspx");
        }
    }
    private int JudgeYuming(string iLYuming, string iYuming)
    {
        string newYuming = "";
        bool isYu = false;
        for (int i = 0; i < iLYuming.Length; i++)
        {
            if ((iLYuming[i] >= '0' && iLYuming[i] <= '9') || (iLYuming[i] >= 'A' && iLYuming[i] <= 'Z') || (iLYuming[i] >= 'a' && iLYuming[i] <= 'z') || (iLYuming[i] == '.') || (iLYuming[i] == '-'))
            {
                if (isYu == true)
                {
                    newYuming = newYuming + iLYuming[i];
                }
                // The first dot is not copied because isYu is still false when it is tested above.
                // Later dots are copied. "x.y.a.com" gives "y.a.com", so a two-level prefix never
                // matches "a.com".
                if (iLYuming[i] == '.')
                {
                    isYu = true;
                }
                continue;
            }
            else
            {
                return -1;
            }
        }
        // The match is case-sensitive with no trimming of iYuming here, since callers trim both.
        // An empty or dot-free source gives "", which matches only an empty domain.
        if (newYuming.Trim() == iYuming)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Shows the expected line layout for the chosen import mode. The texts tested here must stay
    /// the same as the branch tests in btn_daoru_Click.
    /// </summary>
    protected void ddl_insertWay_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddl_insertWay.Text == "指定格式导入")
        {
            Label1.Text = "数据导入格式为：IP 域名 来源域名 网站首页 主办单位 备案结果 备案状态 网站状况<font color=red>(中间用空格间隔)</font>";
        }
        else if (ddl_insertWay.Text == "非指定格式导入")
        {
            Label1.Text = "数据导入格式为：IP 域名 来源域名 网站首页 主办单位 备案结果 备案状态 网站状况<font color=red>(表格格式)</font>";
        }
        else
        {
            Label1.Text = "数据导入格式为：域名";
        }
    }
}
