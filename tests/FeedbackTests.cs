/*
 * Exercises feedback pages through Browser and Db. Feedback seeds a question directly with a
 * unique title so tests can find it in shared lists, and Stat reads its handled flag ('0' open,
 * '1' handled). MailServer runs a one-connection SMTP listener, so a mail reply can fail against a
 * closed port or succeed against a port the test controls. Tests check the JSON-like answers,
 * alerts, redirects and rows left in the database.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

/// <summary>Customer feedback, its handling by staff, messages between users and the image upload.</summary>
public class FeedbackTests
{
    static Browser Admin()
    {
        var b = new Browser();
        b.SignIn("admin");
        return b;
    }

    /// <summary>A feedback row of customer aID with a unique title; its id.</summary>
    static string Feedback(string aID, out string title)
    {
        title = "题" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The text contains '&', so pages that echo it can be checked for HTML encoding.
        Db.Execute("insert into tb_feedBack(feedBack_title,feedBack_info,feedBack_type,aID,ip,sID) values(@t,'服务器无法访问 & 丢包','网络',@a,'127.0.0.1','S1')", ("@t", title), ("@a", aID));
        // max(id) returns the row just inserted, even if the same title existed before.
        return Db.Scalar("select max(id) from tb_feedBack where feedBack_title=@t", ("@t", title)).ToString();
    }

    static object Stat(string id) => Db.Scalar("select stat from tb_feedBack where id=@i", ("@i", id));

    [Fact]
    public void CustomerSubmitsQuestionsAboutAServerAndIncompleteOrSignedOutIsRefused()
    {
        string customer = Browser.Account("客户", "客户");
        var b = new Browser();
        b.SignIn(customer);
        string sID = "S" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The customer needs a server in use, linked through tb_userServer, for the Servers page
        // to offer a question form.
        Db.Execute("insert into tb_server(sID,sState) values(@s,'使用'); insert into tb_userServer(sID,aID) values(@s,@a)", ("@s", sID), ("@a", customer));
        b.Get("Question/Servers.aspx");
        b.Follow("提交问题");
        Assert.Contains("action=\"../AddFeedBack.aspx\"", b.Html);
        Assert.Contains("name=\"sID\" value=\"" + sID + "\"", b.Html);

        foreach (string title in new[] { "无法远程", "带宽不足" })
        {
            // The handler accepts its fields as query parameters, so plain GETs submit the
            // questions.
            Assert.Equal("{success:true,title:'操作成功',msg:'问题已经成功提交'}", b.Get("AddFeedBack.aspx?sID=" + sID + "&feedBack_type=网络&feedBack_info=内容&feedBack_title=" + title));
        }
        Assert.Equal(2L, Db.Scalar("select count(*) from tb_feedBack where aID=@a and sID=@s and stat='0' and feedBack_title in ('无法远程','带宽不足')", ("@a", customer), ("@s", sID)));

        Assert.Equal("{success:false,msg:'您填的数据不完整'}", b.Get("AddFeedBack.aspx?sID=" + sID + "&feedBack_type=网络&feedBack_info=内容&feedBack_title="));
        // A fresh Browser has no session, so the request is refused as signed out.
        Assert.Equal("{success:false,msg:'您还未登陆,请先登陆'}", new Browser().Get("AddFeedBack.aspx?sID=" + sID + "&feedBack_type=网络&feedBack_info=内容&feedBack_title=x"));
        // The count is still 2, so neither refused request stored a row.
        Assert.Equal(2L, Db.Scalar("select count(*) from tb_feedBack where aID=@a", ("@a", customer)));
    }

    [Fact]
    public void StaffListViewMarkHandledAndDeleteQuestions()
    {
        string customer = Browser.Account("客户", "客户");
        string first = Feedback(customer, out string title1), second = Feedback(customer, out string title2);
        var b = Admin();

        b.Get("Question/ShowFeedBack.aspx?id=" + first);
        Assert.Contains(title1, b.Html);
        Assert.Contains("<td>未处理</td>", b.Html);
        // The button's full name carries a container prefix, so it is taken from the HTML rather
        // than hard-coded.
        b.Post((Regex.Match(b.Html, "name=\"([^\"]*btn_stat)\"").Groups[1].Value, "标记已处理"));
        Assert.Equal("1", Stat(first));
        Assert.Contains("<td>已处理</td>", b.Html);

        b.Get("Question/OnlineServer.aspx");
        Assert.Matches("ShowFeedBack.aspx\\?id=" + first + "'>" + title1 + "</a>.*?已处理", b.Html);
        Assert.Matches("ShowFeedBack.aspx\\?id=" + second + "'>" + title2 + "</a>.*?未处理", b.Html);
        // Singleline lets .*? span lines. It stops at the first Delete$n after the question's
        // link, which is the delete command of that question's row.
        string row = Regex.Match(b.Html, "id=" + first + "'>.*?Delete\\$(\\d+)", RegexOptions.Singleline).Groups[1].Value;
        b.Post(("__EVENTTARGET", "dataList"), ("__EVENTARGUMENT", "Delete$" + row));
        Assert.Equal(new[] { "删除成功" }, b.Alerts);
        Assert.DoesNotContain(title1, b.Html);
        Assert.Contains(title2, b.Html);

        b.Get("Question/ShowFeedBack.aspx?id=" + second);
        b.Post((Regex.Match(b.Html, "name=\"([^\"]*btn_del)\"").Groups[1].Value, "删除"));
        // Deleting from the detail page redirects back to the staff list.
        Assert.EndsWith("/Question/OnlineServer.aspx", b.Url);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_feedBack where aID=@a", ("@a", customer)));
    }

    [Fact]
    public void CustomerViewsOneQuestionWithItsReplyCountButNotTheStaffPage()
    {
        string customer = Browser.Account("客户", "客户");
        string id = Feedback(customer, out string title);
        Db.Execute("insert into tb_reFeedBack(feedBackID,reInfo,aID) values(@i,'已重启','admin'),(@i,'已恢复','admin')", ("@i", id));
        var b = new Browser();
        b.SignIn(customer);
        Assert.Matches(title + "</td>.*<td>2</td>", b.Get("Question/ClientView.aspx?id=" + id));
        b.Get("Question/ClientView.aspx");
        // Without an id, the page redirects to Client.aspx.
        Assert.EndsWith("/Question/Client.aspx", b.Url);

        b.Get("Question/ShowFeedBack.aspx?id=" + id);
        Assert.Equal(new[] { "你的权限不够" }, b.Alerts);
        Assert.DoesNotContain(title, b.Html);
        var visitor = new Browser();
        visitor.Get("Question/ShowFeedBack.aspx?id=" + id);
        Assert.Equal(new[] { "你还未登陆" }, visitor.Alerts);
        // A visitor and another customer both fail to see the question, so only its owner can view
        // it.
        Assert.DoesNotContain(title, visitor.Get("Question/ClientView.aspx?id=" + id));
        var other = new Browser();
        other.SignIn(Browser.Account("客户", "客户"));
        Assert.DoesNotContain(title, other.Get("Question/ClientView.aspx?id=" + id));

        // The staff page left open after its session ended deletes nothing.
        var staff = Admin();
        staff.Get("Question/ShowFeedBack.aspx?id=" + id);
        // Copies the staff page into the visitor's browser, so the next post sends the staff form
        // without the staff session.
        visitor.Html = staff.Html;
        visitor.Url = staff.Url;
        visitor.Post((Regex.Match(visitor.Html, "name=\"([^\"]*btn_del)\"").Groups[1].Value, "删除"));
        Assert.Equal(new[] { "你还未登陆" }, visitor.Alerts);
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_feedBack where id=@i", ("@i", id)));
    }

    [Fact]
    public void StaffDeletesAQuestionByLinkWithItsRepliesAndTheOperationRecord()
    {
        string id = Feedback(Browser.Account("客户", "客户"), out _);
        Db.Execute("insert into tb_reFeedBack(feedBackID,reInfo,aID) values(@i,'已处理','admin')", ("@i", id));
        var b = Admin();
        b.Get("Question/deleteFk.aspx?id=" + id);
        Assert.Equal(new[] { "删除成功!" }, b.Alerts);
        Assert.Contains("location='ServerList.aspx'", b.Html);
        // Both counts must be zero, so the question's replies are deleted along with it.
        Assert.Equal(0L, Db.Scalar("select (select count(*) from tb_feedBack where id=@i)+(select count(*) from tb_reFeedBack where feedBackID=@i)", ("@i", id)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where oType='删除' and cType='反馈信息' and oContent=@i and aID='admin'", ("@i", id)));
    }

    /// <summary>A one-mail SMTP server on 127.0.0.1: its port, and the dialogue it received.</summary>
    static (int port, Task<string> dialogue) MailServer()
    {
        // Port 0 lets the OS choose a free port, which is read back below.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var dialogue = Task.Run(() =>
        {
            // Only one client is accepted, after which the listener stops, so a second connection
            // is refused.
            using var client = listener.AcceptTcpClient();
            listener.Stop();
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.ASCII);
            var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
            var text = new StringBuilder();
            writer.WriteLine("220 localhost");
            bool data = false;
            // Each command line gets a 250 reply, except DATA (354) and QUIT (221, which ends the
            // loop). Message lines are only recorded until the lone "." line. The dialogue also
            // ends when the client closes.
            for (string line; (line = reader.ReadLine()) != null;)
            {
                text.AppendLine(line);
                if (data) { if (line == ".") { data = false; writer.WriteLine("250 queued"); } continue; }
                string verb = line.Split(' ')[0].ToUpperInvariant();
                if (verb == "DATA") { data = true; writer.WriteLine("354 go on"); }
                else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                else writer.WriteLine("250 ok");
            }
            return text.ToString();
        });
        return (((IPEndPoint)listener.LocalEndpoint).Port, dialogue);
    }

    [Fact]
    public void StaffRepliesByMailThroughTheKeptAccountAndAFailedSendChangesNothing()
    {
        string customer = Browser.Account("客户", "客户");
        Db.Execute("insert into tb_userDetails(aID,uEmail) values(@a,@e)", ("@a", customer), ("@e", customer + "@example.com"));
        string id = Feedback(customer, out string title);
        var (port, dialogue) = MailServer();
        var b = Admin();

        // Port 1 is used with no listener of the test behind it, so the first send is expected to
        // fail.
        Db.Execute("update tb_email set eHost='127.0.0.1:1',eAccount='site@localhost',ePwd='pw',eFrom='site@localhost'");
        b.Get("Question/upDateFk.aspx?id=" + id + "&title=" + title + "&type=网络&content=" + WebUtility.UrlEncode("服务器无法访问 & 丢包") + "&users=" + customer);
        string second = Browser.Account("客户", "客户");
        // Another staff session opens a different question for another customer. The RCPT check
        // later shows the first page still mails its own customer.
        Admin().Get("Question/upDateFk.aspx?id=" + Feedback(second, out _) + "&title=t&type=网络&content=c&users=" + second);
        Assert.Contains("服务器无法访问 &amp; 丢包", b.Html);
        b.Post(("btnEmail", "邮件回复"));
        b.Post(("txtYjTitile", "答复"), ("txtYjContent", "已为您重启服务器"), ("btnFs", "发送"));
        Assert.Equal(new[] { "发送失败!" }, b.Alerts);
        // A failed send leaves the question unhandled.
        Assert.Equal("0", Stat(id));

        Db.Execute("update tb_email set eHost=@h", ("@h", "127.0.0.1:" + port));
        b.Post(("txtYjTitile", "答复"), ("txtYjContent", "已为您重启服务器"), ("btnFs", "发送"));
        Assert.Equal(new[] { "邮件发送成功!" }, b.Alerts);
        // The send happens on the server side, so the listener task gets up to 10 seconds to
        // finish.
        Assert.True(dialogue.Wait(10000));
        Assert.Contains("RCPT TO:<" + customer + "@example.com>", dialogue.Result);
        Assert.Contains("MAIL FROM:<site@localhost>", dialogue.Result);
        Assert.Equal("1", Stat(id));
        // The operation record is stored under the customer's aID, with the mail text as its
        // content.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where cType='反馈信息处理' and oContent='邮件内容:已为您重启服务器' and aID=@a", ("@a", customer)));
    }

    [Fact]
    public void SignedInUserSendsMessagesAndBadRequestsAreRefused()
    {
        string user = Browser.Account("客户", "客户");
        var b = new Browser();
        b.SignIn(user);
        // Each post sends p as sender;receiver;message. The answer's first three fields come
        // before the page HTML, hence the "<" after them.
        b.Get("Question/Blank.aspx");
        (string p, string answer)[] cases =
        {
            (user + ";admin;你好", "true;true;'已发送!'"),
            (user + ";admin;再见", "true;true;'已发送!'"),
            ("admin;" + user + ";你好", "false;false;'非法登录!'"),
            (user + ";;你好", "false;false;'接收者为空!'"),
            (user + ";admin;", "false;false;'消息为空!'"),
            (user + ";admin", "false;false;'请求参数不正确!'"),
        };
        foreach (var c in cases)
        {
            Assert.StartsWith(c.answer + "<", b.Post(("p", c.p)));
        }
        var visitor = new Browser();
        visitor.Get("Question/Blank.aspx");
        // A visitor with no session gets the timeout answer, whatever sender the text names.
        Assert.StartsWith("false;false;'登录超时!'", visitor.Post(("p", user + ";admin;你好")));
    }

    static string Upload(string name, int size)
    {
        // The file is all zero bytes, with the given size and name, sent as form field "file".
        var content = new MultipartFormDataContent { { new ByteArrayContent(new byte[size]), "file", name } };
        // Posted without any session, so the upload needs no sign-in.
        return new HttpClient().PostAsync(Browser.Site + "ext-3.0.0/plugin/Index.aspx", content).Result.Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void ImagesAreUploadedIntoTheDateFolderAndWrongTypeOrSizeIsRefused()
    {
        foreach (string name in new[] { "a.gif", "b.JPG", "c.png", "d.bmp" })
        {
            string answer = Upload(name, 100000);
            // The returned URL lies in today's yyyyMMdd folder, with digits and dashes as the name
            // and the extension lowercased (b.JPG gives .jpg).
            var m = Regex.Match(answer, "^\\{success:'true',fileURL:'(ext-3.0.0/plugin/upload/" + DateTime.Now.ToString("yyyyMMdd") + "/[-0-9]+" + Path.GetExtension(name).ToLower() + ")'\\}$");
            Assert.True(m.Success, answer);
            // Downloading the file back gives exactly the bytes sent.
            Assert.Equal(100000, new HttpClient().GetByteArrayAsync(Browser.Site + m.Groups[1].Value).Result.Length);
        }
        // 100000 bytes pass above and 100001 fail, so the size limit falls between the two.
        Assert.Equal("{success:'false',fileURL:'上传文件大小超过限制.'}", Upload("big.png", 100001));
        Assert.Equal("{success:'false',fileURL:'上传文件扩展名是不允许的扩展名.'}", Upload("page.aspx", 10));
    }
}
