using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Text;  
using System.Text.RegularExpressions;

public partial class NetSafeSystem_GetTitle : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // These checks sit outside the IsPostBack test, so they also guard every button handler;
        // Response.End stops the request before any event handler runs.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../'</script>");
            Response.End();
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 14))
        {
            Response.Write("<script>alert('您没有网安查询权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
        }
        if (!IsPostBack)
        {
            lblTitle.Visible = false;
            txtTitle.Visible = false;

        }
    }

    public string getUrl()
    {
        string st = null;
        try
        {
            if (txtUrl.Text.Trim() == null || txtUrl.Text.Trim() == "")
            {
                return null;
            }
            else if (txtUrl.Text.Trim().Length <= 7)
            {
                return "http://" + txtUrl.Text.Trim();
            }
            else
            {
                st = txtUrl.Text.Trim().Substring(0, 7);
                if (st == "http://")
                {
                    st = txtUrl.Text.Trim();
                }
                else
                {
                    st = "http://" + txtUrl.Text.Trim();
                }
            }
        }
        catch (Exception)
        {
            return st;
        }
        return st;

    }


    public string getUrl(string url)
    {
        try
        {
            if (url == null || url == "")
            {
                return null;
            }
            else if (url.Length <= 7)
            {
                return "http://" + url;
            }
            else
            {
                string st = url.Substring(0, 7);
                if (st == "http://")
                {
                    return url;
                }
                else
                {
                    return "http://" + url;
                }
            }
        }
        catch (Exception)
        {
            return url;
        }
    }

    public string getBgUrlTitile(string url)
    {
        string st = null;
        try
        {
            if (url == null || url == "")
            {
                return null;
            }
            else if (url.Length <= 7)
            {
                return GetTitle(GetHtml("http://" + url));
            }
            else
            {
                st = url.Substring(0, 7);
                if (st == "http://")
                {
                    return GetTitle(GetHtml(url));
                }
                else
                {
                    return GetTitle(GetHtml("http://" + url));
                }
            }
        }
        catch (Exception)
        {
            return null;
        }
    }  
    //--------------------------------    
    // 获取指定 URL 对应的网页文本内容   
    //--------------------------------    
    private static string GetHtml(string url)
    {   
        return GetHtml(url, null);
    } 
     
    private static string GetHtml(string url, Encoding encoding)
    { 
        try
        {
            // Any failure, such as a bad address, a network error or an HTTP error status, lands
            // in the catch and yields null.
            byte[] buffer = new WebClient().DownloadData(url);  
            if (encoding != null)    
            {
                return encoding.GetString(buffer);
            }
            
            // The bytes are decoded as UTF-8 first, only to find a charset declaration; if it
            // names another encoding, such as charset=gb2312, the same bytes are decoded again
            // with it.
            string content = Encoding.UTF8.GetString(buffer); 
            encoding = GetEncoding(content); 
            if (encoding == null || encoding == Encoding.UTF8)   
            {   
              return content;
            }
            
            return encoding.GetString(buffer);
        }
        catch (Exception)
        {
            return null;
        }

    }

    //---------------------------    
    // 从 html 中获取编码信息   
    //---------------------------    
    private static Encoding GetEncoding(string html)  
    {
        // Captures the first charset= token, case-insensitively; a missing or unknown name makes
        // Encoding.GetEncoding throw ArgumentException, returned as null so GetHtml keeps the
        // UTF-8 text.
        string pattern = @"(?i)\bcharset=(?<charset>[-a-zA-Z_0-9]+)";
        string charset = Regex.Match(html, pattern).Groups["charset"].Value;  
        try    
        {  
            return Encoding.GetEncoding(charset);
        }
        catch (ArgumentException)   
        {   
           return null;
        }
    } 

    //------------    
    // 获取标题   
    //------------    
    private static string GetTitle(string html)    
    {
      try
      {

          // Case-insensitive and single-line, so a title split across lines still matches, and
          // quoted attributes may appear in the opening tag; the lazy capture stops at the first
          // closing tag. No match gives an empty string, and a null html makes Regex.Match throw,
          // which becomes null.
          string pattern = @"(?si)<title(?:\s+(?:""[^""]*""|'[^']*'|[^""'>])*)?>(?<title>.*?)</title>";
          return Regex.Match(html, pattern).Groups["title"].Value.Trim();
      }
      catch (System.Exception)
      {
          return null;
      }
    }





    protected void btnGetUrl_Click(object sender, EventArgs e)
    {

        if (txtDgurl.Visible)
        {
            // Trim also strips the carriage return left by Windows line endings, and a blank line
            // produces the not-found message; each getBgUrlTitile call downloads the page again.
            string[] txt = txtDgurl.Text.Split('\n');
            txtTitle.Text = "";
            for (int i = 0; i < txt.Length; i++)
            {
                if (getBgUrlTitile(txt[i].Trim()) == null || getBgUrlTitile(txt[i].Trim()) == "")
                {
                    txtTitle.Text = txtTitle.Text + "未找到,请确认域名输入是否正确!" + "  ";
                }
                else
                {
                    lblTitle.Visible = true;
                    txtTitle.Visible = true;
                    txtTitle.Text = txtTitle.Text + getBgUrlTitile(txt[i].Trim()) + "  ";
                }
 
            }

        }
        else
        {

            // Both null (failed download) and an empty string (no title element) count as not
            // found.
            if (GetTitle(GetHtml(getUrl())) == null || GetTitle(GetHtml(getUrl())) == "")
            {
                txtTitle.Visible = true;
                txtTitle.Text = "未找到,请确认域名输入是否正确!";
                return;
            }

            lblTitle.Visible = true;
            txtTitle.Visible = true;

            txtTitle.Text = GetTitle(GetHtml(getUrl()));


            // A non-empty first table from getUrlTitle is taken to mean the address is already
            // stored, so the save button is relabelled for an update.
            if (op.getUrlTitle(getUrl()).Tables[0].Rows.Count > 0)
            {
                btnAddTitle.Text = "将数据库查询信息更新";
            }
        }
    }
    /// <summary>
    /// For each address, an existing row is updated and otherwise a row is inserted, tagged with
    /// the session aID; a result of zero or less counts as failure. The saved title is fetched from
    /// the web again, not read from txtTitle.
    /// </summary>
    protected void btnAddTitle_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtDgurl.Visible)
            {
                string[] txt = txtDgurl.Text.Split('\n');
                for (int i = 0; i < txt.Length; i++)
                {
                    if (getUrl(txt[i].Trim()) == null || getUrl(txt[i].Trim()) == "")
                    {
                        cylatro.WebMessageBox.Show("您输入的域名有错误!");
                    }
                    else if (op.getUrlTitle(getUrl(txt[i].Trim())).Tables[0].Rows.Count > 0)
                    {
                        if (op.upDateUrlTitle(getUrl(txt[i].Trim()), getBgUrlTitile(txt[i].Trim()), Session["aID"].ToString()) <= 0)
                        {
                            cylatro.WebMessageBox.Show("数据更新失败!");
                        }
                    }
                    else
                    {
                        if (op.InsertSearchTitle(getUrl(txt[i].Trim()), getBgUrlTitile(txt[i].Trim()), Session["aID"].ToString()) <= 0)
                        {
                            cylatro.WebMessageBox.Show("数据添加失败!");
                        }
                    }
                }
            }
            else if (txtTitle.Text.Trim() == null || txtTitle.Text.Trim() == "" || txtUrl.Text.Trim() == "" || txtUrl.Text.Trim() == null)
            {
                cylatro.WebMessageBox.Show("您输入的域名不能为空!");
            }
            else if (op.getUrlTitle(getUrl()).Tables[0].Rows.Count > 0)
            {
                if (op.upDateUrlTitle(getUrl(), GetTitle(GetHtml(getUrl())), Session["aID"].ToString()) > 0)
                {
                    cylatro.WebMessageBox.Show("数据更新成功!");
                }
                else
                {
                    cylatro.WebMessageBox.Show("数据更新失败!");
                }
            }
            else
            {
                if (op.InsertSearchTitle(getUrl(), GetTitle(GetHtml(getUrl())), Session["aID"].ToString()) > 0)
                {
                    cylatro.WebMessageBox.Show("数据添加成功!");
                }
                else
                {
                    cylatro.WebMessageBox.Show("数据添加失败!");
                }
            }

        }
        catch (Exception)
        {
            // If the session expired, Session["aID"].ToString() above throws
            // NullReferenceException, and the login prompt is written here; any other exception is
            // swallowed with no message.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../'</script>");
            }
        }
    }
    /// <summary>
    /// txtUrl.Visible serves as the mode flag, and control visibility persists across postbacks in
    /// view state; both branches hide the previous title output.
    /// </summary>
    protected void btn_dg_Click(object sender, EventArgs e)
    {
        if (!txtUrl.Visible)
        {

            btnGetUrl.Visible = true;
            txtUrl.Visible = true;
            txtDgurl.Visible = false;
            btn_dg.Text = "多个添加";

            lblTitle.Visible = false;
            txtTitle.Visible = false;

        }
        else
        {
            btnGetUrl.Visible = false;
            txtUrl.Visible = false;
            txtDgurl.Visible = true;
            btn_dg.Text = "单个添加";

            lblTitle.Visible = false;
            txtTitle.Visible = false;
        }
    
    }
    protected void lbtn_delAll_Click(object sender, EventArgs e)
    {
        // A positive count from delete_sTitle counts as success; the login and permission check is
        // left to Page_Load.
        if (op.delete_sTitle() > 0)
        {
            cylatro.WebMessageBox.Show("数据清空成功!");
        }
        else
        {
            cylatro.WebMessageBox.Show("数据清空失败!");
        }
    }
}
