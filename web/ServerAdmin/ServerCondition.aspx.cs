/*
 * Shows server monitoring rows in a paged GridView, 13 rows per page, and shows or hides the
 * bgSound control depending on whether SearchSRcondition returns any rows. Timer2_Tick starts six
 * worker threads. Each thread loops over the rows of one Search... table, probes the address in
 * each row by ping, HTTP request or TCP connect, and passes a changed 正常/不正常 value to
 * UpdateSRcondition. After 28 seconds Timer2_Tick aborts the threads and rebinds. Timer1_Tick, the
 * pager and the search button only rebind. Session["serverJiankong"] holds the query mode, which
 * btn_search_Click sets and pds reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading;
using Wuqi.Webdiyer;
using cylatro;

public partial class serverAdmin_ServerCondition : System.Web.UI.Page
{
    /// <summary>
    /// A single instance is created per page object and is used by every handler and by all six
    /// threads that Timer2_Tick starts during the same request.
    /// </summary>
    Operation op = new Operation();
    /// <summary>
    /// A value of 1 means the alarm sound was muted with btn_closeYY; any other value lets
    /// Timer1_Tick and Page_Load drive bgSound. It is kept in the page's ViewState, so each open
    /// page keeps its own value across its postbacks, as the button's text does.
    /// </summary>
    int yyState { get { return Convert.ToInt32(ViewState["yyState"]); } set { ViewState["yyState"] = value; } }
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login and permission checks run on every request, the postbacks of the timers and
        // buttons included; a denied request ends here, before any handler runs.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            // Response.End stops the request right after the alert script is written, so the
            // permission check below never runs with a null Session["aID"].
            Response.End();
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 10))
        {
            // When CheckLimit returns false for the session's aID, the written script shows an
            // alert and moves the mainFrame frame back one history entry before the response ends.
            Response.Write("<script>alert('您没有监控查询权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
        }
        // Postbacks from the timers, the pager and the buttons skip this block, so the mode chosen
        // by btn_search_Click survives in Session until Timer2_Tick clears it.
        if (!IsPostBack)
        {
            // An empty mode matches none of the named branches in pds, so the grid is filled from
            // SearchSRcondition through its final else branch.
            Session["serverJiankong"] = "";
            dataSource();
            // yyState is not consulted here because on a first load ViewState is empty, and
            // Convert.ToInt32 of a null object gives 0, which means not muted.
            if (op.SearchSRcondition().Tables[0].Rows.Count > 0)
            {
                bgSound.Visible = true;
            }
            else
            {
                bgSound.Visible = false;
            }
        }
    }

    //检测机房服务器状况;
    protected void updateRCstate()
     {
         // Checks every row of SearchSRcondition's first table by pinging the address in column
         // 18, falling back to a TCP connect on port 80. The resulting text is written back only
         // when it differs from column 15.
         string text = "";

         // SearchSRcondition is called again for the loop test and for every cell read below, so
         // each lookup works on a freshly returned DataSet.
         for (int i = 0; i < op.SearchSRcondition().Tables[0].Rows.Count; i++)
         {     
            // CmdPing returns 连接 only when the ping output contains "(0% loss)". Timeouts,
            // unreachable hosts, bad host strings and unrecognised output all fall to 不正常 here.
            if (CmdPing(op.SearchSRcondition().Tables[0].Rows[i][18].ToString())=="连接")
            {
                text = "正常";
            }
            else
            {
                text = "不正常";        
            }
            if (text =="不正常")
            {
                // An address that is not a literal IP leaves iP null, so the connect below fails
                // in its try and the row counts as 不正常.
                IPAddress iP; IPAddress.TryParse(op.SearchSRcondition().Tables[0].Rows[i][18].ToString(), out iP);
                try
                {
                    // A connect that completes without throwing is enough to mark the row 正常;
                    // nothing is sent, and the socket is disposed when the using block ends.
                    IPEndPoint endpoint = new IPEndPoint(iP, 80);
                    // The socket is created for IPv4 (InterNetwork), so an IPv6 address in the row
                    // makes Connect throw, and the row stays 不正常.
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text="正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
        
            // Column 0 of the same row is the key handed to UpdateSRcondition. An unchanged status
            // triggers no update call at all.
            if (text != op.SearchSRcondition().Tables[0].Rows[i][15].ToString())
            {
                op.UpdateSRcondition(op.SearchSRcondition().Tables[0].Rows[i][0].ToString(), text);
            }
        
        }

     }


    //***********************************
    //老防盗报警;
    protected void updateRCstateLaoJFBZ()
    {
        // Column 17 of each row selects the probe, and column 21 holds the address. The choices
        // are 全监控 (a chain of all probes), Ping, URL, FTP端 (port 21), 邮件端 (ports 25 then 110) and
        // Nulix (port 22); any other value is recorded as 正常.
        string text = "";

        for (int i = 0; i < op.SearchSRconditionLJFBZ().Tables[0].Rows.Count; i++)
        {
            // The 全监控 chain stops at the first success. For example, a host that answers only on
            // port 110 fails the ping, the HTTP request, port 21 and port 25, then connects on 110
            // and is recorded as 正常.
            if (op.SearchSRconditionLJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "全监控")
            {
                if (CmdPing(op.SearchSRconditionLJFBZ().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    string URL = "http://" + op.SearchSRconditionLJFBZ().Tables[0].Rows[i][21].ToString().Trim() + "/";
                    // getPageFromURL1 returns 正常 only when GetResponse returns. HttpWebRequest
                    // throws a WebException for error statuses such as 404 or 500 and for
                    // timeouts, and those become 不正常.
                    text = getPageFromURL1(URL);

                }            
                if (text == "不正常")
                {
                    // An address that is not a literal IP leaves iP null, so each connect below
                    // fails in its try and the row counts as 不正常.
                    IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                    try
                    {
                        // Port 21, the standard FTP port, is the first TCP fallback. Ports 25, 110
                        // and 22 (SMTP, POP3 and SSH) follow only while every earlier probe has
                        // failed.
                        IPEndPoint endpoint = new IPEndPoint(iP, 21);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                    if (text == "不正常")
                    {
                        try
                        {
                            // Reached only when port 21 refused or failed, so text is 不正常 on
                            // entry; iP is reused from the parse above.
                            IPEndPoint endpoint = new IPEndPoint(iP, 25);
                            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                socket.Connect(endpoint);
                            text = "正常";
                        }
                        catch
                        {
                            text = "不正常";
                        }
                        if (text == "不正常")
                        {
                            try
                            {
                                // Third TCP fallback, tried only after ports 21 and 25 both
                                // failed.
                                IPEndPoint endpoint = new IPEndPoint(iP, 110);
                                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                    socket.Connect(endpoint);
                                text = "正常";
                            }
                            catch
                            {
                                text = "不正常";
                            }
                            if (text == "不正常")
                            {
                                try
                                {
                                    // Last probe of the chain: if port 22 also fails, the row ends
                                    // as 不正常 and that value is compared with column 15 below.
                                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                        socket.Connect(endpoint);
                                    text = "正常";
                                }
                                catch
                                {
                                    text = "不正常";
                                }
                            }
                        }
                    }
                }             
            }
            else if (op.SearchSRconditionLJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "Ping")
            {
                // In Ping mode a single CmdPing call decides; no HTTP or TCP fallback is tried.
                if (CmdPing(op.SearchSRconditionLJFBZ().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionLJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "URL")
            {
                // URL mode relies on the HTTP request alone, so a host that drops pings can still
                // be recorded as 正常.
                string URL = "http://" + op.SearchSRconditionLJFBZ().Tables[0].Rows[i][21].ToString().Trim() + "/";
                text = getPageFromURL1(URL);
            }          
            else if (op.SearchSRconditionLJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "FTP端")
            {
                // Unlike the URL branch, this address string is parsed without Trim.
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    // FTP端 mode checks only whether port 21 accepts a TCP connection.
                    IPEndPoint endpoint = new IPEndPoint(iP, 21);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionLJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "邮件端")
            {
                // In 邮件端 mode, port 25 is tried first and port 110 only if 25 fails; either one
                // accepting gives 正常.
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 25);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    try
                    {
                        // Shares the iP parsed for port 25, so an unparsable address makes both
                        // attempts throw.
                        IPEndPoint endpoint = new IPEndPoint(iP, 110);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                }    
            }
            else if (op.SearchSRconditionLJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "Nulix")
            {
                // Nulix mode checks only whether port 22 accepts a TCP connection.
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else
            {
                // Any other column 17 value, including an empty one, is recorded as 正常 without
                // probing the host.
                text = "正常";
            }

            // As in the other checkers, UpdateSRcondition is called only when the new text differs
            // from the stored column 15 value.
            if (text != op.SearchSRconditionLJFBZ().Tables[0].Rows[i][15].ToString())
            {
                op.UpdateSRcondition(op.SearchSRconditionLJFBZ().Tables[0].Rows[i][0].ToString(), text);
            }
        }
    }
    //老防盗负载;
    protected void updateRCstateLaoJFFBZ()
    {
        // Same probe logic as updateRCstateLaoJFBZ, column for column, but it loops over
        // SearchSRconditionLJFFBZ and uses getPageFromURL2 for the HTTP step; Timer2_Tick runs it
        // on its own thread.
        string text = "";

        for (int i = 0; i < op.SearchSRconditionLJFFBZ().Tables[0].Rows.Count; i++)
        {
            // Trimming matters: a column 17 value stored with trailing spaces still matches 全监控.
            if (op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "全监控")
            {
                if (CmdPing(op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    string URL = "http://" + op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][21].ToString().Trim() + "/";
                    // getPageFromURL2 has the same body as getPageFromURL1, so the HTTP step
                    // behaves identically here.
                    text = getPageFromURL2(URL);

                }            
                if (text == "不正常")
                {
                    // A failed parse leaves iP null, so each IPEndPoint constructor in this chain
                    // throws inside its try and the row ends as 不正常.
                    IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                    try
                    {
                        IPEndPoint endpoint = new IPEndPoint(iP, 21);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                    if (text == "不正常")
                    {
                        try
                        {
                            IPEndPoint endpoint = new IPEndPoint(iP, 25);
                            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                socket.Connect(endpoint);
                            text = "正常";
                        }
                        catch
                        {
                            text = "不正常";
                        }
                        if (text == "不正常")
                        {
                            try
                            {
                                // Each fallback runs only while text is still 不正常, so at most one
                                // successful connect happens per row.
                                IPEndPoint endpoint = new IPEndPoint(iP, 110);
                                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                    socket.Connect(endpoint);
                                text = "正常";
                            }
                            catch
                            {
                                text = "不正常";
                            }
                            if (text == "不正常")
                            {
                                try
                                {
                                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                        socket.Connect(endpoint);
                                    text = "正常";
                                }
                                catch
                                {
                                    text = "不正常";
                                }
                            }
                        }
                    }
                }  
            }
            else if (op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "Ping")
            {
                if (CmdPing(op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "URL")
            {
                string URL = "http://" + op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][21].ToString().Trim() + "/";
                // The URL result is stored as returned: 正常 or 不正常.
                text = getPageFromURL2(URL);
            }

            else if (op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "FTP端")
            {
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 21);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "邮件端")
            {
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    // Port 25 is tried first; the port 110 attempt below runs only on failure.
                    IPEndPoint endpoint = new IPEndPoint(iP, 25);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    try
                    {
                        IPEndPoint endpoint = new IPEndPoint(iP, 110);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                }     
            }
            else if (op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "Nulix")
            {
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    // Nulix mode for this table: only port 22 is tried.
                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else
            {
                // Unknown modes are treated as healthy without any network traffic.
                text = "正常";
            }

            if (text != op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][15].ToString())
            {
                // The write goes through the same UpdateSRcondition used by every checker; only
                // the key in column 0 and the text are passed.
                op.UpdateSRcondition(op.SearchSRconditionLJFFBZ().Tables[0].Rows[i][0].ToString(), text);
            }
        }
    }
    //老机房迪赛克;
    protected void updateRCstateLaoJFDesc()
    {
        // Same probe logic as updateRCstateLaoJFBZ, applied to the rows of
        // SearchSRconditionLJFDesc, with getPageFromURL3 for the HTTP step.
        string text = "";

        for (int i = 0; i < op.SearchSRconditionLJFDesc().Tables[0].Rows.Count; i++)
        {
            // Column 17 is read from a fresh SearchSRconditionLJFDesc call for each mode
            // comparison in this if/else chain.
            if (op.SearchSRconditionLJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "全监控")
            {
                if (CmdPing(op.SearchSRconditionLJFDesc().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    string URL = "http://" + op.SearchSRconditionLJFDesc().Tables[0].Rows[i][21].ToString().Trim() + "/";
                    // The HTTP step runs only after the ping has failed.
                    text = getPageFromURL3(URL);

                }            
                if (text == "不正常")
                {
                    // The TCP fallbacks run only when both the ping and the HTTP request have
                    // failed.
                    IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFDesc().Tables[0].Rows[i][21].ToString(), out iP);
                    try
                    {
                        IPEndPoint endpoint = new IPEndPoint(iP, 21);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                    if (text == "不正常")
                    {
                        try
                        {
                            IPEndPoint endpoint = new IPEndPoint(iP, 25);
                            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                socket.Connect(endpoint);
                            text = "正常";
                        }
                        catch
                        {
                            text = "不正常";
                        }
                        if (text == "不正常")
                        {
                            try
                            {
                                IPEndPoint endpoint = new IPEndPoint(iP, 110);
                                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                    socket.Connect(endpoint);
                                text = "正常";
                            }
                            catch
                            {
                                text = "不正常";
                            }
                            if (text == "不正常")
                            {
                                try
                                {
                                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                        socket.Connect(endpoint);
                                    text = "正常";
                                }
                                catch
                                {
                                    text = "不正常";
                                }
                            }
                        }
                    }
                }
            }
            else if (op.SearchSRconditionLJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "Ping")
            {
                if (CmdPing(op.SearchSRconditionLJFDesc().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionLJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "URL")
            {
                string URL = "http://" + op.SearchSRconditionLJFDesc().Tables[0].Rows[i][21].ToString().Trim() + "/";
                // URL mode for this table: one HTTP request decides the status.
                text = getPageFromURL3(URL);
            }

            else if (op.SearchSRconditionLJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "FTP端")
            {
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFDesc().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 21);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionLJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "邮件端")
            {
                // Mail mode: port 25, then port 110 on failure.
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFDesc().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 25);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    try
                    {
                        IPEndPoint endpoint = new IPEndPoint(iP, 110);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                }    
            }
            else if (op.SearchSRconditionLJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "Nulix")
            {
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionLJFDesc().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else
            {
                // Any column 17 value not listed above is recorded as 正常.
                text = "正常";
            }

            if (text != op.SearchSRconditionLJFDesc().Tables[0].Rows[i][15].ToString())
            {
                // The status changes only when the value differs from column 15.
                op.UpdateSRcondition(op.SearchSRconditionLJFDesc().Tables[0].Rows[i][0].ToString(), text);
            }
        }
    }
    //***********************************

    //***********************************
    //新防盗报警;
    protected void updateRCstateXinJFBZ()
    {
        // Same probe logic as updateRCstateLaoJFBZ, applied to the rows of SearchSRconditionXJFBZ,
        // with getPageFromURL4 for the HTTP step.
        string text = "";

        for (int i = 0; i < op.SearchSRconditionXJFBZ().Tables[0].Rows.Count; i++)
        {
            // The 全监控 chain order is ping, HTTP, then ports 21, 25, 110 and 22, stopping at the
            // first success.
            if (op.SearchSRconditionXJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "全监控")
            {
                if (CmdPing(op.SearchSRconditionXJFBZ().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    string URL = "http://" + op.SearchSRconditionXJFBZ().Tables[0].Rows[i][21].ToString().Trim() + "/";
                    // getPageFromURL4 maps any exception to 不正常 and a returned response to 正常.
                    text = getPageFromURL4(URL);

                }            
                if (text == "不正常")
                {
                    // A parse failure leaves iP null, so each connect attempt in this chain throws
                    // and is caught.
                    IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                    try
                    {
                        IPEndPoint endpoint = new IPEndPoint(iP, 21);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                    if (text == "不正常")
                    {
                        try
                        {
                            IPEndPoint endpoint = new IPEndPoint(iP, 25);
                            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                socket.Connect(endpoint);
                            text = "正常";
                        }
                        catch
                        {
                            text = "不正常";
                        }
                        if (text == "不正常")
                        {
                            try
                            {
                                IPEndPoint endpoint = new IPEndPoint(iP, 110);
                                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                    socket.Connect(endpoint);
                                text = "正常";
                            }
                            catch
                            {
                                text = "不正常";
                            }
                            if (text == "不正常")
                            {
                                try
                                {
                                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                        socket.Connect(endpoint);
                                    text = "正常";
                                }
                                catch
                                {
                                    text = "不正常";
                                }
                            }
                        }
                    }
                }
            }
            else if (op.SearchSRconditionXJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "Ping")
            {
                if (CmdPing(op.SearchSRconditionXJFBZ().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionXJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "URL")
            {
                string URL = "http://" + op.SearchSRconditionXJFBZ().Tables[0].Rows[i][21].ToString().Trim() + "/";
                // In URL mode, only the HTTP result counts.
                text = getPageFromURL4(URL);
            }

            else if (op.SearchSRconditionXJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "FTP端")
            {
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 21);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionXJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "邮件端")
            {
                // In mail mode, a connect on either port 25 or port 110 gives 正常.
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 25);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    try
                    {
                        IPEndPoint endpoint = new IPEndPoint(iP, 110);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                
            
                }    
            }
            else if (op.SearchSRconditionXJFBZ().Tables[0].Rows[i][17].ToString().Trim() == "Nulix")
            {
                // Port 22 alone decides Nulix rows.
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else
            {
                // Rows with an unrecognised mode are counted as 正常.
                text = "正常";
            }

            if (text != op.SearchSRconditionXJFBZ().Tables[0].Rows[i][15].ToString())
            {
                // UpdateSRcondition is called only for rows whose status changed.
                op.UpdateSRcondition(op.SearchSRconditionXJFBZ().Tables[0].Rows[i][0].ToString(), text);
            }
        }
    }
    //新防盗负载;
    protected void updateRCstateXinJFFBZ()
    {
        // Same probe logic as updateRCstateLaoJFBZ, applied to the rows of
        // SearchSRconditionXJFFBZ, with getPageFromURL5 for the HTTP step.
        string text = "";

        for (int i = 0; i < op.SearchSRconditionXJFFBZ().Tables[0].Rows.Count; i++)
        {
            // The mode string in column 17 is trimmed before each comparison.
            if (op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "全监控")
            {
                if (CmdPing(op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    string URL = "http://" + op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][21].ToString().Trim() + "/";
                    // The ping failed, so an HTTP request to the root path is tried next.
                    text = getPageFromURL5(URL);

                }            
                if (text == "不正常")
                {
                    // The TCP fallbacks use the address from column 21, parsed without Trim.
                    IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                    try
                    {
                        IPEndPoint endpoint = new IPEndPoint(iP, 21);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                    if (text == "不正常")
                    {
                        try
                        {
                            IPEndPoint endpoint = new IPEndPoint(iP, 25);
                            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                socket.Connect(endpoint);
                            text = "正常";
                        }
                        catch
                        {
                            text = "不正常";
                        }
                        if (text == "不正常")
                        {
                            try
                            {
                                IPEndPoint endpoint = new IPEndPoint(iP, 110);
                                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                    socket.Connect(endpoint);
                                text = "正常";
                            }
                            catch
                            {
                                text = "不正常";
                            }
                            if (text == "不正常")
                            {
                                try
                                {
                                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                        socket.Connect(endpoint);
                                    text = "正常";
                                }
                                catch
                                {
                                    text = "不正常";
                                }
                            }
                        }
                    }
                }
            }
            else if (op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "Ping")
            {
                if (CmdPing(op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "URL")
            {
                string URL = "http://" + op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][21].ToString().Trim() + "/";
                // URL mode: the HTTP result alone sets the status.
                text = getPageFromURL5(URL);
            }
            else if (op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "FTP端")
            {
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 21);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "邮件端")
            {
                // Mail mode: port 25, then port 110.
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 25);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    try
                    {
                        IPEndPoint endpoint = new IPEndPoint(iP, 110);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                }    
            }
                      else if (op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][17].ToString().Trim() == "Nulix")
            {
                // Nulix mode: port 22 only.
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else
            {
                // Any other mode value counts as 正常 without a probe.
                text = "正常";
            }

            if (text != op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][15].ToString())
            {
                // The update runs only when the status changed.
                op.UpdateSRcondition(op.SearchSRconditionXJFFBZ().Tables[0].Rows[i][0].ToString(), text);
            }
        }
    }
    //新机房迪赛克;
    protected void updateRCstateXinJFDesc()
    {
        // Same probe logic as updateRCstateLaoJFBZ, applied to the rows of
        // SearchSRconditionXJFDesc, with getPageFromURL6 for the HTTP step; Timer2_Tick starts
        // this thread first.
        string text = "";

        for (int i = 0; i < op.SearchSRconditionXJFDesc().Tables[0].Rows.Count; i++)
        {
            // 全监控 rows go through every probe in turn until one succeeds.
            if (op.SearchSRconditionXJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "全监控")
            {
                if (CmdPing(op.SearchSRconditionXJFDesc().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    string URL = "http://" + op.SearchSRconditionXJFDesc().Tables[0].Rows[i][21].ToString().Trim() + "/";
                    // The HTTP step uses getPageFromURL6, which has the same body as the other
                    // getPageFromURL methods.
                    text = getPageFromURL6(URL);

                }            
                if (text == "不正常")
                {
                    // A failed parse leaves iP null; each connect then throws and the row stays
                    // 不正常.
                    IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFDesc().Tables[0].Rows[i][21].ToString(), out iP);
                    try
                    {
                        IPEndPoint endpoint = new IPEndPoint(iP, 21);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                    if (text == "不正常")
                    {
                        try
                        {
                            IPEndPoint endpoint = new IPEndPoint(iP, 25);
                            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                socket.Connect(endpoint);
                            text = "正常";
                        }
                        catch
                        {
                            text = "不正常";
                        }
                        if (text == "不正常")
                        {
                            try
                            {
                                IPEndPoint endpoint = new IPEndPoint(iP, 110);
                                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                    socket.Connect(endpoint);
                                text = "正常";
                            }
                            catch
                            {
                                text = "不正常";
                            }
                            if (text == "不正常")
                            {
                                try
                                {
                                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                                        socket.Connect(endpoint);
                                    text = "正常";
                                }
                                catch
                                {
                                    text = "不正常";
                                }
                            }
                        }
                    }
                }
            }
            else if (op.SearchSRconditionXJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "Ping")
            {
                if (CmdPing(op.SearchSRconditionXJFDesc().Tables[0].Rows[i][21].ToString()) == "连接")
                {
                    text = "正常";
                }
                else
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionXJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "URL")
            {
                string URL = "http://" + op.SearchSRconditionXJFDesc().Tables[0].Rows[i][21].ToString().Trim() + "/";
                // URL mode: one HTTP request sets the status.
                text = getPageFromURL6(URL);
            }

            else if (op.SearchSRconditionXJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "FTP端")
            {
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFDesc().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 21);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else if (op.SearchSRconditionXJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "邮件端")
            {
                // Mail mode: port 25 first, then port 110 on failure.
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFDesc().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 25);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
                if (text == "不正常")
                {
                    try
                    {
                        IPEndPoint endpoint = new IPEndPoint(iP, 110);
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                            socket.Connect(endpoint);
                        text = "正常";
                    }
                    catch
                    {
                        text = "不正常";
                    }
                }    
            }
            else if (op.SearchSRconditionXJFDesc().Tables[0].Rows[i][17].ToString().Trim() == "Nulix")
            {
                // Nulix mode: only port 22 is checked.
                IPAddress iP; IPAddress.TryParse(op.SearchSRconditionXJFDesc().Tables[0].Rows[i][21].ToString(), out iP);
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(iP, 22);
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        socket.Connect(endpoint);
                    text = "正常";
                }
                catch
                {
                    text = "不正常";
                }
            }
            else
            {
                // Rows with an unknown mode count as 正常.
                text = "正常";
            }

            if (text != op.SearchSRconditionXJFDesc().Tables[0].Rows[i][15].ToString())
            {
                // The write happens only on a status change.
                op.UpdateSRcondition(op.SearchSRconditionXJFDesc().Tables[0].Rows[i][0].ToString(), text);
            }
        }
    }
    //***********************************

    public static string CmdPing(string _strHost)
    {

        // Returns 连接 when one echo request got its reply, a fixed text for three recognised
        // failures, or the raw command output otherwise. Every caller in this page compares the
        // result only with 连接.
        String host = _strHost;

        // Host strings containing anything other than letters, digits, dots, hyphens and colons
        // are rejected before a process starts, because the host is inserted into a command line.
        // A null host, or an empty one (the pattern allows zero characters), passes this check.
        if (host != null && !Regex.IsMatch(host, @"^[A-Za-z0-9.\-:]*$"))
        {
            return "无法解析主机";
        }

        // cmd.exe runs without a window, with all three standard streams redirected so the command
        // can be typed in and its output read back.
        System.Diagnostics.Process p = new System.Diagnostics.Process();

        p.StartInfo.FileName = "cmd.exe";

        p.StartInfo.UseShellExecute = false;

        p.StartInfo.RedirectStandardInput = true;

        p.StartInfo.RedirectStandardOutput = true;

        p.StartInfo.RedirectStandardError = true;

        p.StartInfo.CreateNoWindow = true;



        string strRst = string.Empty;

        // The same ping command is also written to standard input below, and the output parsing
        // relies on that typed command.
        p.StartInfo.Arguments = "ping " + host + " -n 1";



        p.Start();

        // AutoFlush makes each WriteLine reach cmd.exe at once instead of waiting in the writer's
        // buffer.
        p.StandardInput.AutoFlush = true;



        string strping = "ping " + host + " -n 1";

        // "-n 1" makes Windows ping send a single echo request, so a success shows up as "(0%
        // loss)".
        p.StandardInput.WriteLine(strping);

        // "exit" ends cmd.exe after the ping, which closes its output. Without it, the ReadToEnd
        // below would wait indefinitely.
        p.StandardInput.WriteLine("exit");



        //Get program output

        string strOuput = p.StandardOutput.ReadToEnd();



        // The checks run in this order, and the first phrase found in the output wins. Only these
        // English phrases are recognised.
        if (strOuput.IndexOf("(0% loss)") != -1)
        {

            strRst = "连接";

        }

        else if (strOuput.IndexOf("Destination host unreachable.") != -1)
        {

            strRst = "无法到达目的主机";

        }

        else if (strOuput.IndexOf("Request timed out.") != -1)
        {

            strRst = "超时";

        }

        else if (strOuput.IndexOf("Unknown host") != -1)
        {

            strRst = "无法解析主机";

        }

        else
        {

            // For unrecognised output the whole text is returned; callers see it as not 连接.
            strRst = strOuput;

        }

        // Close releases the Process object's resources once cmd.exe has exited and its output has
        // been read.
        p.Close();

        return strRst;

    }

    /// <summary>
    /// Every branch does the same work: rebind through dataSource and, unless muted, set bgSound
    /// from SearchSRcondition. The Session mode therefore only affects which rows pds binds.
    /// </summary>
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        // ToString is called on the Session value, which Page_Load's first load set to an empty
        // string.
        if (Session["serverJiankong"].ToString() == "不正常")
        {
            dataSource();
            if (yyState != 1)
            {
                // The sound follows the row count of SearchSRcondition even when the grid shows a
                // different query. For example, in 监控查询 mode the grid may be filtered while the
                // alarm still plays because SearchSRcondition has rows.
                if (op.SearchSRcondition().Tables[0].Rows.Count > 0)
                {
                    bgSound.Visible = true;
                }
                else
                {
                    bgSound.Visible = false;
                }
            }
        }
        else if (Session["serverJiankong"].ToString() == "监控查询")
        {
            dataSource();
            if (yyState != 1)
            {
                if (op.SearchSRcondition().Tables[0].Rows.Count > 0)
                {
                    bgSound.Visible = true;
                }
                else
                {
                    bgSound.Visible = false;
                }
            }
        }
        else if (Session["serverJiankong"].ToString() == "状况查询")
        {
            dataSource();
            if (yyState != 1)
            {
                if (op.SearchSRcondition().Tables[0].Rows.Count > 0)
                {
                    bgSound.Visible = true;
                }
                else
                {
                    bgSound.Visible = false;
                }
            }
        }
        else if (Session["serverJiankong"].ToString() == "组合查询")
        {
            dataSource();
            if (yyState != 1)
            {
                if (op.SearchSRcondition().Tables[0].Rows.Count > 0)
                {
                    bgSound.Visible = true;
                }
                else
                {
                    bgSound.Visible = false;
                }
            }
        }
        else
        {
            dataSource();
            if (yyState != 1)
            {
                if (op.SearchSRcondition().Tables[0].Rows.Count > 0)
                {
                    bgSound.Visible = true;
                }
                else
                {
                    bgSound.Visible = false;
                }
            }
        }
    }

    /// <summary>
    /// Runs the six checkers concurrently and blocks this request for 28 seconds. It then aborts
    /// them all, clears the query mode and rebinds, so the grid returns to the default source after
    /// every tick.
    /// </summary>
    protected void Timer2_Tick(object sender, EventArgs e)
    {
        Thread thread1 = new Thread(new ThreadStart(updateRCstateLaoJFBZ));
        Thread thread2 = new Thread(new ThreadStart(updateRCstateXinJFBZ));
        Thread thread3 = new Thread(new ThreadStart(updateRCstateLaoJFFBZ));
        Thread thread4 = new Thread(new ThreadStart(updateRCstateXinJFFBZ));
        Thread thread5 = new Thread(new ThreadStart(updateRCstateLaoJFDesc));
        Thread thread6 = new Thread(new ThreadStart(updateRCstateXinJFDesc));
        // The names only label the threads, for example in a debugger; the code never reads them.
        thread6.Name = "thread6";
        thread4.Name = "thread4";
        thread1.Name = "thread1";
        thread2.Name = "thread2";
        thread3.Name = "thread3";
        thread5.Name = "thread5";
        // Start order has no effect on the result: the threads run at the same time and each loops
        // over its own table.
        thread6.Start();
        thread1.Start();
        thread2.Start();
        thread3.Start();
        thread4.Start();
        thread5.Start();
        // 28000 ms is 28 seconds. A checker still inside its loop at that point is stopped, and
        // its remaining rows keep their stored status until a later tick.
        Thread.Sleep(28000);
        // Abort raises ThreadAbortException inside a running thread; for threads that have already
        // finished it has no effect.
        thread1.Abort();
        thread2.Abort();
        thread3.Abort();
        thread4.Abort();
        thread5.Abort();
        thread6.Abort();
        // Resetting the mode to an empty string makes pds use the final else branch
        // (SearchSRcondition), replacing whatever search the user last chose.
        Session["serverJiankong"] = "";
        dataSource();
    }
    /// <summary>
    /// Adds client-side hover highlighting to each data row and a hover image to each header cell.
    /// </summary>
    protected void gv_serverCondition_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows also raise this event; only data rows are handled.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //当鼠标停留时更改背景色 
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            //当鼠标移开时还原背景色 
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
            // i holds the header cell count and j walks 0 to i-1. The same two attributes are set
            // on every header cell again for each data row bound.
            for (int i = gv_serverCondition.HeaderRow.Cells.Count, j = 0; j < i; j++)
            {
                // The old background image is kept in a global JavaScript variable named
                // background, and onMouseOut puts it back.
                gv_serverCondition.HeaderRow.Cells[j].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                gv_serverCondition.HeaderRow.Cells[j].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
        }
    }

    /// <summary>
    /// Returns 正常 when an HTTP request to urlString gets a response and 不正常 on any exception; the
    /// response is closed at once, and its body is never read.
    /// </summary>
    public static string getPageFromURL1(String urlString)
    {
        try
        {
            WebRequest webRequest = WebRequest.Create(urlString);
            // Closing the response releases its connection. Without Close, repeated calls could
            // hold connections open to the same host.
            webRequest.GetResponse().Close();
            return "正常";
        }
        catch (Exception ex)
        {
            // Any exception from Create or GetResponse maps to 不正常.
            return "不正常";
        }
    }

    /// <summary>
    /// Same body as getPageFromURL1; updateRCstateLaoJFFBZ calls this copy.
    /// </summary>
    public static string getPageFromURL2(String urlString)
    {
        try
        {
            WebRequest webRequest = WebRequest.Create(urlString);
            webRequest.GetResponse().Close();
            return "正常";
        }
        catch (Exception ex)
        {
            return "不正常";
        }
    }

    /// <summary>
    /// Same body as getPageFromURL1; updateRCstateLaoJFDesc calls this copy.
    /// </summary>
    public static string getPageFromURL3(String urlString)
    {
        try
        {
            WebRequest webRequest = WebRequest.Create(urlString);
            webRequest.GetResponse().Close();
            return "正常";
        }
        catch (Exception ex)
        {
            return "不正常";
        }
    }

    /// <summary>
    /// Same body as getPageFromURL1; updateRCstateXinJFBZ calls this copy.
    /// </summary>
    public static string getPageFromURL4(String urlString)
    {
        try
        {
            WebRequest webRequest = WebRequest.Create(urlString);
            webRequest.GetResponse().Close();
            return "正常";
        }
        catch (Exception ex)
        {
            return "不正常";
        }
    }

    /// <summary>
    /// Same body as getPageFromURL1; updateRCstateXinJFFBZ calls this copy.
    /// </summary>
    public static string getPageFromURL5(String urlString)
    {
        try
        {
            WebRequest webRequest = WebRequest.Create(urlString);
            webRequest.GetResponse().Close();
            return "正常";
        }
        catch (Exception ex)
        {
            return "不正常";
        }
    }

    /// <summary>
    /// Same body as getPageFromURL1; updateRCstateXinJFDesc calls this copy.
    /// </summary>
    public static string getPageFromURL6(String urlString)
    {
        try
        {
            WebRequest webRequest = WebRequest.Create(urlString);
            webRequest.GetResponse().Close();
            return "正常";
        }
        catch (Exception ex)
        {
            return "不正常";
        }
    }

    /// <summary>
    /// Maps the two checkboxes to a query mode: neither checked gives 不正常, only cBoxJiankong gives
    /// 监控查询, only cBoxRunState gives 状况查询, and both give 组合查询. The mode is stored in Session, where
    /// pds and Timer1_Tick read it.
    /// </summary>
    protected void btn_search_Click(object sender, EventArgs e)
    {
        // The pager goes back to page 1 before binding, so a new result set is never opened at a
        // page index left over from the previous one.
        AspNetPager1.CurrentPageIndex = 1;
        if (cBoxRunState.Checked == false && cBoxJiankong.Checked == false)
        {
            Session["serverJiankong"] = "不正常";
            dataSource();
        }
        else if (cBoxJiankong.Checked == true && cBoxRunState.Checked == false)
        {
            Session["serverJiankong"] = "监控查询";
            dataSource();
        }
        else if (cBoxRunState.Checked == true && cBoxJiankong.Checked == false)
        {
            Session["serverJiankong"] = "状况查询";
            dataSource();
        }
        else
        {
            Session["serverJiankong"] = "组合查询";
            dataSource();
        }
    }

    /// <summary>
    /// The button's own text serves as the toggle state; the control keeps it in ViewState across
    /// postbacks.
    /// </summary>
    protected void btn_closeYY_Click(object sender, EventArgs e)
    {
        if (btn_closeYY.Text == "关闭铃声")
        {
            btn_closeYY.Text = "开启铃声";
            yyState = 1;
            // Muting hides the sound at once, and the yyState check stops Timer1_Tick from showing
            // it again.
            bgSound.Visible = false;
        }
        else
        {
            btn_closeYY.Text = "关闭铃声";
            // Unmuting does not show the sound right away; the next Timer1_Tick sets bgSound from
            // the row count.
            yyState = 0;
        }
    }

    #region ----ASPNETPAGER 分页----
    /// <summary>
    /// 数据源
    /// </summary>
    private void dataSource()
    {
        // Any exception from building the page source or binding is rethrown unchanged; the bare
        // throw keeps the original stack trace.
        try
        {
            gv_serverCondition.DataSource = pds();
            // The grid keys its rows by the sID field, so every table pds can return must have
            // that column for binding to read the keys.
            gv_serverCondition.DataKeyNames = new string[] { "sID" };
            gv_serverCondition.DataBind();
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    /// <summary>
    /// 分页
    /// </summary>
    private PagedDataSource pds()
    {
        // The query mode in Session picks the data source. Each branch calls its query twice: once
        // for the view given to PagedDataSource and once for myDS, which is used only to count
        // rows.
        PagedDataSource objPds = new PagedDataSource();
        DataSet myDS=null;         
        // Both 不正常 and any unrecognised mode, including the empty string, read from
        // SearchSRcondition.
        if (Session["serverJiankong"].ToString() == "不正常")
        {
            objPds.DataSource = op.SearchSRcondition().Tables[0].DefaultView;
            myDS=op.SearchSRcondition();
        }
        else if (Session["serverJiankong"].ToString() == "监控查询")
        {
            // DropDownList.Text returns the selected item's value, which is trimmed before being
            // passed as the filter.
            objPds.DataSource =op.SearchSRbyJK(ddl_jiankong.Text.Trim()).Tables[0].DefaultView;
            myDS=op.SearchSRbyJK(ddl_jiankong.Text.Trim()); 
        }
        else if (Session["serverJiankong"].ToString() == "状况查询")
        {
            objPds.DataSource = op.SearchSRbyRS(ddl_runState.Text.Trim()).Tables[0].DefaultView;
            myDS = op.SearchSRbyRS(ddl_runState.Text.Trim()); 
        }
        else if (Session["serverJiankong"].ToString() == "组合查询")
        {
            objPds.DataSource = op.SearchSRbyJKRS(ddl_jiankong.Text.Trim(), ddl_runState.Text.Trim()).Tables[0].DefaultView;
            myDS = op.SearchSRbyJKRS(ddl_jiankong.Text.Trim(), ddl_runState.Text.Trim()); 
        }
        else
        {
            objPds.DataSource = op.SearchSRcondition().Tables[0].DefaultView;
            myDS = op.SearchSRcondition();
        }

        //框架默认
        aspPageFLCss(myDS.Tables[0].Rows.Count);

        // PagedDataSource shows 13 rows per page; the pager's PageSize is set to the same 13 so
        // both agree on page boundaries.
        objPds.AllowPaging = true;

        objPds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // The pager counts pages from 1 and PagedDataSource from 0, so pager page 1 maps to index
        // 0.
        objPds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;

        // RecordCount is set so that the pager's page count equals PageCount. For example, 30 rows
        // give PageCount 3 and RecordCount 39, which at 13 per page is 3 pages; 5 rows give
        // PageCount 1 and RecordCount 1, which is 1 page.
        if (myDS.Tables[0].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = objPds.PageCount * 13;
        }
        else
        {
            AspNetPager1.RecordCount = objPds.PageCount;
        }
        return objPds;
    }
    #endregion

    /// <summary>
    /// The pager has already updated CurrentPageIndex when this event fires, and pds reads it while
    /// rebinding.
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        dataSource();
    }

    /// <summary>
    /// 分页控件样式
    /// </summary>
    /// <param name="contentNumber"></param>
    private void aspPageFLCss(int contentNumber)
    {
        // Chooses enabled or disabled arrow images from the current page index. contentNumber is
        // the row count of the bound query.
        if (AspNetPager1.CurrentPageIndex == 1)
        {
            AspNetPager1.FirstPageText = "<img src=../images/page-first-disabled.gif style=border:none alt=首页 align=absmiddle />";
            AspNetPager1.PrevPageText = "<img src=../images/page-prev-disabled.gif style=border:none alt=上一页 align=absmiddle />";
        }
        else
        {
            AspNetPager1.FirstPageText = "<img src=../images/page-first.gif style=border:none alt=首页 align=absmiddle />";
            AspNetPager1.PrevPageText = "<img src=../images/page-prev.gif style=border:none alt=上一页 align=absmiddle />";
        }
        // The last page is computed as contentNumber / 13 + 1 with integer division. For example,
        // 30 rows give 30 / 13 = 2, so page 3 shows the disabled next and last images.
        if (AspNetPager1.CurrentPageIndex == contentNumber / 13 + 1)
        {
            AspNetPager1.LastPageText = "<img src=../images/page-last-disabled.gif style=border:none alt=末页 align=absmiddle />";
            AspNetPager1.NextPageText = "<img src=../images/page-next-disabled.gif style=border:none alt=下一页 align=absmiddle />";
        }
        else
        {
            AspNetPager1.LastPageText = "<img src=../images/page-last.gif style=border:none alt=末页 align=absmiddle />";
            AspNetPager1.NextPageText = "<img src=../images/page-next.gif style=border:none alt=下一页 align=absmiddle />";
        }
    }
}
