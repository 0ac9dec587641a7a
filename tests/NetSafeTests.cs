/*
 * End-to-end tests that drive the network-security pages through a signed-in Browser and check
 * both the alerts the pages raise and the rows they leave in the database through Db. Each test
 * makes its domains or URLs unique with NewID, so runs do not collide on the duplicate checks the
 * pages enforce. Data is created either through page posts or by direct inserts. It is then read
 * back through search, export, detail and delete pages, and tb_operate is checked for the log
 * entry each change writes. Permission tests build a throwaway role and account and remove them at
 * the end.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

/// <summary>ICP filings, illegal-content records, their imports and exports, and page titles.</summary>
public class NetSafeTests
{
    /// <summary>
    /// Returns a browser already signed in as the admin account, which the tests treat as holding
    /// every permission.
    /// </summary>
    static Browser Admin()
    {
        var b = new Browser();
        b.SignIn("admin");
        return b;
    }

    /// <summary>
    /// Ten hex characters from a fresh GUID are enough to keep domains and URLs from one run apart
    /// from those of earlier runs.
    /// </summary>
    static string NewID() => Guid.NewGuid().ToString("N").Substring(0, 10);

    /// <summary>
    /// Posts the bytes as the file control FileUpload1 together with the upload button, the way the
    /// page's upload postback expects.
    /// </summary>
    static void Upload(Browser b, string fileName, string text, string type)
    {
        b.Upload("FileUpload1", fileName, type, Encoding.ASCII.GetBytes(text), ("btn_upload", "上传"));
    }

    [Fact]
    public void FilingIsAddedRefusedWhenItsDomainExistsOrSourcesDoNotMatchAndChanged()
    {
        // One form array is posted twice, so the second post is refused as a duplicate domain and
        // adds no row.
        var b = Admin();
        string d = NewID() + ".cn";
        b.Get("NetSafeSystem/BeiAnAdmin.aspx");
        var form = new[] { ("txt_iIP", "10.1.1.1"), ("txt_iYuming", d), ("txt_iLYuming", "www." + d + ",bbs." + d), ("txt_wsShouye", "http://www." + d), ("txt_iCompany", "甲公司"), ("txt_baState", "京ICP1号"), ("ddl_bState", "已备案"), ("ddl_wsState", "正常"), ("btn_insert", "添加") };
        b.Post(form);
        Assert.Equal(new[] { "网站备案信息添加成功！" }, b.Alerts);
        b.Get("NetSafeSystem/BeiAnAdmin.aspx");
        b.Post(form);
        Assert.Equal(new[] { "该域名已经存在！" }, b.Alerts);
        b.Post(("txt_iYuming", "x" + d), ("txt_iLYuming", "www.other.cn"), ("btn_insert", "添加"));
        Assert.Equal(new[] { "域名与来源域名不匹配！" }, b.Alerts);

        // Filtering on aName picks the row this admin added, whose iID the edit page takes from
        // the query string.
        object iID = Db.Scalar("select iID from tb_IPYM where iYuming=@d and iLYuming=@l and aName='管理员'", ("@d", d), ("@l", "www." + d + ",bbs." + d));
        b.Get("NetSafeSystem/BeiAnAdmin.aspx?iID=" + iID);
        // An image button posts its click point as .x and .y fields; this appends m.d to the
        // source-domain list held on the page before the update.
        b.Post(("txt_lym", "m." + d), ("iBtn_ymInsert.x", "1"), ("iBtn_ymInsert.y", "1"));
        b.Post(("txt_iCompany", "乙公司"), ("btn_update", "修改"));
        Assert.Equal(new[] { "网站备案信息修改成功！" }, b.Alerts);
        // After an update the page answers with a script that sends the browser back to the search
        // page.
        Assert.Contains("location='SearchBeiAnExt.aspx'", b.Html);
        // The appended source domain joins the list with a comma, and an edit sets iType to 修改.
        Assert.Equal("www." + d + ",bbs." + d + ",m." + d + "|乙公司|修改", Db.Scalar("select concat(iLYuming,'|',iCompany,'|',iType) from tb_IPYM where iID=@i", ("@i", iID)));
        // The update writes a readable change message, here naming the old and new host
        // organisation.
        Assert.Contains("主办单位由甲公司改为乙公司", (string)Db.Scalar("select iUpdateMessage from tb_IPYM where iID=@i", ("@i", iID)));
    }

    [Fact]
    public void FilingsAreImportedFromAnUploadedTxtFileAndUpdatedOnASecondImport()
    {
        var b = Admin();
        string d = NewID();
        // Two rows of eight space-separated fields: IP, domain, source domain, home page, company,
        // filing number, filing state and site state.
        string rows = $"10.2.2.1 a{d}.cn www.a{d}.cn http://www.a{d}.cn Company1 ICP1 OK Open\r\n10.2.2.2 b{d}.cn www.b{d}.cn http://www.b{d}.cn Company2 ICP2 OK Open";
        b.Get("NetSafeSystem/AddBeiAn.aspx");
        Upload(b, d + ".txt", rows, "text/plain");
        Assert.Contains("附件上传成功!", b.Html);
        // Line endings are normalised on both sides because the page may echo the uploaded text
        // with either.
        Assert.Contains(rows.Replace("\r\n", "\n"), b.Html.Replace("\r\n", "\n"));
        // The upload only fills TextBox1; nothing is stored until the import button posts that
        // text with the chosen format.
        b.Post(("TextBox1", rows), ("ddl_insertWay", "指定格式导入"), ("btn_daoru", "导入"));
        Assert.Equal(new[] { "备案信息数据导入成功！" }, b.Alerts);
        Assert.Equal(2L, Db.Scalar("select count(*) from tb_IPYM where iYuming in (@a,@b) and iType='导入'", ("@a", "a" + d + ".cn"), ("@b", "b" + d + ".cn")));
        b.Get("NetSafeSystem/AddBeiAn.aspx");
        b.Post(("TextBox1", $"10.2.2.3 e{d}.cn www.x{d}.cn http://www.e{d}.cn Company3 ICP3 OK Open"), ("ddl_insertWay", "指定格式导入"), ("btn_daoru", "导入"));
        Assert.Equal(new[] { $"域名e{d}.cn与来源域名www.x{d}.cn不匹配！" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_IPYM where iYuming=@e", ("@e", "e" + d + ".cn")));

        b.Get("NetSafeSystem/AddBeiAn.aspx");
        // Same two domains with a new IP for a and tab separators; the other import mode accepts
        // them and reports each existing domain as updated instead of inserting it.
        b.Post(("TextBox1", rows.Replace("10.2.2.1", "10.2.2.9").Replace(' ', '\t')), ("ddl_insertWay", "非指定格式导入"), ("btn_daoru", "导入"));
        Assert.Equal(new[] { $"备案信息数据导入成功！其中：域名：a{d}.cn已更新！ 域名：b{d}.cn已更新！ " }, b.Alerts);
        Assert.Equal("10.2.2.9", Db.Scalar("select iIP from tb_IPYM where iYuming=@a", ("@a", "a" + d + ".cn")));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where oType='修改' and oContent=@c", ("@c", $"域名a{d}.cn修改信息如下：IP由10.2.2.1改为10.2.2.9")));

        b.Get("NetSafeSystem/AddBeiAn.aspx");
        // Domain-only import takes one domain per line: a already exists and is reported, while c
        // is new and gets one row.
        b.Post(("TextBox1", $"a{d}.cn\r\nc{d}.cn"), ("ddl_insertWay", "域名导入"), ("btn_daoru", "导入"));
        Assert.Equal(new[] { $"备案信息数据导入成功！其中：域名：a{d}.cn已存在！ " }, b.Alerts);
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_IPYM where iYuming=@c", ("@c", "c" + d + ".cn")));
        // The count of blank-domain rows is taken first, so the blank line in the next import can
        // be shown to add none.
        object empty = Db.Scalar("select count(*) from tb_IPYM where iYuming=''");
        b.Get("NetSafeSystem/AddBeiAn.aspx");
        b.Post(("TextBox1", $"f{d}.cn\r\n\r\ng{d}.cn"), ("ddl_insertWay", "域名导入"), ("btn_daoru", "导入"));
        Assert.Equal(new[] { "备案信息数据导入成功！" }, b.Alerts);
        Assert.Equal(empty, Db.Scalar("select count(*) from tb_IPYM where iYuming=''"));

        b.Get("NetSafeSystem/AddBeiAn.aspx");
        // A file with a .doc name and Word content type is refused with the TXT-only alert.
        Upload(b, d + ".doc", "x", "application/msword");
        Assert.Equal(new[] { "只能上传TXT格式文件！" }, b.Alerts);
        // The long-name upload starts from a fresh signed-in browser, not from the page left by
        // the refused upload.
        b = Admin();
        b.Get("NetSafeSystem/AddBeiAn.aspx");
        // A 300-character file name still renders the status label, but without the success text.
        Upload(b, new string('a', 300) + ".txt", rows, "text/plain");
        Assert.Contains("id=\"lbl_uState\"", b.Html);
        Assert.DoesNotContain("附件上传成功!", b.Html);
    }

    [Fact]
    public void FilingsAreSearchedExportedShownAndDeleted()
    {
        string d = NewID();
        // Rows go straight into tb_IPYM: a is filed and open, while b is unfiled, closed and has
        // an empty filing number, so the filters can tell them apart.
        Db.Execute("insert into tb_IPYM(iIP,iYuming,iLYuming,wsShouye,baState,iCompany,bState,wsState,iName,iType) values('10.3.3.1',@a,@la,'','ICP1','甲','已备案','正常',@na,'添加'),('10.3.3.2',@b,@lb,'','','乙','未备案','关闭',@lb,'添加')",
            ("@a", "a" + d + ".cn"), ("@la", "www.a" + d + ".cn,bbs.a" + d + ".cn"), ("@na", "www.a" + d + ".cn"), ("@b", "b" + d + ".cn"), ("@lb", "www.b" + d + ".cn"));
        object a = Db.Scalar("select iID from tb_IPYM where iYuming=@a", ("@a", "a" + d + ".cn"));
        var b = Admin();
        b.Get("NetSafeSystem/SearchBeiAnExt.aspx");
        // Searching by domain text d with filing state 已备案 should match a only.
        b.Post(("ddl_search", "域名"), ("txt_search", d), ("ddl_bState", "已备案"));
        // The delete link carries both iID and iYuming, HTML-encoded as &amp; in the markup.
        Assert.Contains("DeleteBeiAn.aspx?iID=" + a + "&amp;iYuming=a" + d + ".cn", b.Html);
        Assert.DoesNotContain("b" + d, b.Html);

        // The export postback sets the state filter back to its heading entry, so b appears in the
        // tab-separated export too.
        b.Post(("ddl_bState", "备案状态"), ("__EVENTTARGET", "lbtn_daochu"));
        Assert.StartsWith("IP\t域名\t来源域名\t网站首页\t主办单位\t备案结果\t备案状态\t网站状况", b.Html);
        // Empty home page and filing number come out as empty fields between tabs.
        Assert.Contains($"10.3.3.2\tb{d}.cn\twww.b{d}.cn\t\t乙\t\t未备案\t关闭", b.Html);

        b.Get("NetSafeSystem/baDetails.aspx?iID=" + a);
        // The detail page lists each source domain as an option and shows iName followed by the
        // iType in brackets.
        Assert.Contains($"<option value=\"bbs.a{d}.cn\">", b.Html);
        Assert.Contains($"www.a{d}.cn(添加)", b.Html);
        b.Get("NetSafeSystem/ShowBeiAn.aspx?iID=" + a);
        Assert.Contains("<td>a" + d + ".cn</td>", b.Html);
        Assert.Contains("BeiAnAdmin.aspx?frame=true&amp;iID=" + a, b.Html);
        // A browser that never signed in sees no record data, and any postback gets the
        // not-logged-in alert.
        var n = new Browser();
        n.Get("NetSafeSystem/ShowBeiAn.aspx?iID=" + a);
        Assert.DoesNotContain("a" + d + ".cn", n.Html);
        n.Post(("__EVENTTARGET", ""));
        Assert.Equal(new[] { "未登录或超时,请登录！" }, n.Alerts);
        Assert.DoesNotContain("a" + d + ".cn", n.Html);
        n.Get("NetSafeSystem/SearchBeiAnExt.aspx");
        Assert.DoesNotContain("DeleteBeiAn.aspx", n.Html);

        // Deleting needs both iID and iYuming in the query string; with iID alone the page reports
        // failure and keeps the row.
        b.Get("NetSafeSystem/DeleteBeiAn.aspx?iID=" + a);
        Assert.Equal(new[] { "删除失败!" }, b.Alerts);
        b.Get("NetSafeSystem/DeleteBeiAn.aspx?iID=" + a + "&iYuming=a" + d + ".cn");
        Assert.Equal(new[] { "删除成功!" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_IPYM where iID=@i", ("@i", a)));
        // A successful delete leaves one tb_operate entry naming the removed domain.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where oType='删除' and oContent=@c", ("@c", "域名：a" + d + ".cn被删除！")));
    }

    [Fact]
    public void IllegalContentRecordIsAddedRefusedWhenItsUrlExistsAndChanged()
    {
        var b = Admin();
        string url = "http://" + NewID() + ".cn/a";
        b.Get("NetSafeSystem/FeiFaAdmin.aspx");
        // The URL is the unique key; the domain x.cn is reused freely across runs.
        var form = new[] { ("txt_cIP", "10.4.4.1"), ("txt_cYuming", "x.cn"), ("txt_cUrl", url), ("txt_cKeywords", "赌博"), ("txt_cRequest", "删除"), ("ddl_cResult", "未处理"), ("btn_insert", "添加") };
        b.Post(form);
        Assert.Equal(new[] { "非法信息处理添加成功！" }, b.Alerts);
        b.Get("NetSafeSystem/FeiFaAdmin.aspx");
        b.Post(form);
        Assert.Equal(new[] { "该Url地址已经存在！" }, b.Alerts);

        // The edit page loads the record whose cID is given in the query string.
        b.Get("NetSafeSystem/FeiFaAdmin.aspx?cID=" + Db.Scalar("select cID from tb_YMCL where cUrl=@u", ("@u", url)));
        b.Post(("ddl_cResult", "已处理"), ("btn_update", "修改"));
        Assert.Equal(new[] { "非法信息处理修改成功！" }, b.Alerts);
        // The change message names the URL and the old and new result, and ends with a space.
        Assert.Equal("已处理|非法信息" + url + "修改如下：处理结果由未处理修改为已处理 ", Db.Scalar("select concat(cResult,'|',cUpdateMessage) from tb_YMCL where cUrl=@u", ("@u", url)));
        // The log entry for the edit is typed 非法信息 in cType.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where oType='修改' and cType='非法信息' and oContent like concat('%',@u,'%')", ("@u", url)));
    }

    [Fact]
    public void IllegalContentIsImportedFromAnUploadedTxtFileAndUpdatedOnASecondImport()
    {
        var b = Admin();
        string d = NewID();
        // Two rows of six space-separated fields: IP, domain, URL, keywords, request and result.
        string rows = $"10.5.5.1 a.cn http://{d}.cn/1 k1 r1 X\r\n10.5.5.2 b.cn http://{d}.cn/2 k2 r2 X";
        b.Get("NetSafeSystem/AddFeiFa.aspx");
        Upload(b, d + ".txt", rows, "text/plain");
        Assert.Contains("附件上传成功!", b.Html);
        Assert.Contains(rows.Replace("\r\n", "\n"), b.Html.Replace("\r\n", "\n"));
        // rbtn_yes selects the import mode that reads space-separated rows.
        b.Post(("TextBox1", rows), ("insertWay", "rbtn_yes"), ("btn_daoru", "导入"));
        Assert.Equal(new[] { "非法信息数据导入成功！" }, b.Alerts);

        b.Get("NetSafeSystem/AddFeiFa.aspx");
        // rbtn_no reads the same rows tab-separated; both URLs exist, so both are updated and
        // reported.
        b.Post(("TextBox1", rows.Replace("k1", "k9").Replace(' ', '\t')), ("insertWay", "rbtn_no"), ("btn_daoru", "导入"));
        Assert.Equal(new[] { $"非法信息数据导入成功！其中：Url：http://{d}.cn/1已更新！ Url：http://{d}.cn/2已更新！ " }, b.Alerts);
        // Ordered by URL, /1 now has the new keywords k9 and /2 keeps k2.
        Assert.Equal("k9,k2", Db.Scalar("select group_concat(cKeywords order by cUrl) from tb_YMCL where cUrl like concat('http://',@d,'%')", ("@d", d)));
        b.Get("NetSafeSystem/AddFeiFa.aspx");
        // Two spaces leave an empty field, so the row has the wrong number of separators and
        // nothing is inserted.
        b.Post(("TextBox1", $"10.5.5.3 {d}.cn  k3 r3 X"), ("insertWay", "rbtn_yes"), ("btn_daoru", "导入"));
        Assert.Equal(new[] { "请注意间隔字符个数！" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_YMCL where cYuming=@y", ("@y", d + ".cn")));

        b.Get("NetSafeSystem/AddFeiFa.aspx");
        Upload(b, d + ".doc", "x", "application/msword");
        Assert.Equal(new[] { "只能上传TXT格式文件！" }, b.Alerts);
        b = Admin();
        b.Get("NetSafeSystem/AddFeiFa.aspx");
        Upload(b, new string('a', 300) + ".txt", rows, "text/plain");
        Assert.Contains("id=\"lbl_uState\"", b.Html);
        Assert.DoesNotContain("附件上传成功!", b.Html);
    }

    [Fact]
    public void IllegalContentIsSearchedBySessionFiltersExportedAndDeleted()
    {
        string d = NewID();
        // Two records under one unique URL prefix differ only in result, 未处理 against 已处理.
        Db.Execute("insert into tb_YMCL(cIP,cYuming,cUrl,cKeywords,cRequest,cResult) values('10.6.6.1','a.cn',@a,'k1','r1','未处理'),('10.6.6.2','b.cn',@b,'k2','r2','已处理')",
            ("@a", $"http://{d}.cn/a"), ("@b", $"http://{d}.cn/b"));
        // The search page offers no delete link to a browser that has not signed in.
        Assert.DoesNotContain("deleteFeiFa.aspx", new Browser().Get("NetSafeSystem/SearchFeiFa.aspx"));
        var b = Admin();
        b.Get("NetSafeSystem/SearchFeiFa.aspx");
        // Ticking the IP filter while leaving the search text empty is refused before any query
        // runs.
        b.Post(("cBox_IP", "on"), ("txt_search", ""), ("btn_search", "查询"));
        Assert.Equal(new[] { "您还有未填写的查询内容!" }, b.Alerts);
        // URL text d plus result 已处理 leaves only the /b record.
        b.Post(("ddl_search", "Url"), ("txt_search", d), ("cBox_cResult", "on"), ("ddl_cResult", "已处理"), ("btn_search", "查询"));
        Assert.Contains($"<td>http://{d}.cn/b</td>", b.Html);
        Assert.DoesNotContain($"http://{d}.cn/a", b.Html);

        // The export posts no filter fields, yet still omits /a, so it reuses the filters of the
        // last search.
        b.Post(("__EVENTTARGET", "lbtn_daochu"));
        Assert.StartsWith("IP\t域名\tUrl\t关键词\t处理要求\t处理结果", b.Html);
        Assert.Contains($"10.6.6.2\tb.cn\thttp://{d}.cn/b\tk2\tr2\t已处理", b.Html);
        Assert.DoesNotContain($"http://{d}.cn/a", b.Html);

        object a = Db.Scalar("select cID from tb_YMCL where cUrl=@a", ("@a", $"http://{d}.cn/a"));
        // As with filings, deleting without the cUrl parameter fails and the row stays.
        b.Get("NetSafeSystem/deleteFeiFa.aspx?cID=" + a);
        Assert.Equal(new[] { "删除失败!" }, b.Alerts);
        b.Get($"NetSafeSystem/deleteFeiFa.aspx?cID={a}&cUrl=http://{d}.cn/a");
        Assert.Equal(new[] { "删除成功!" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_YMCL where cID=@c", ("@c", a)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where oType='删除' and oContent=@c", ("@c", $"非法信息：http://{d}.cn/a被删除！")));
    }

    [Fact]
    public void TitlesOfSitesAreFetchedKeptUpdatedDeletedAndCleared()
    {
        using var site = new HttpListener();
        // A random port from 20000 to 39999 keeps parallel or repeated runs from fighting over one
        // listener address.
        int port = 20000 + Random.Shared.Next(20000);
        site.Prefixes.Add($"http://127.0.0.1:{port}/");
        site.Start();
        // Serves every request on a background loop until the listener stops; when the using block
        // disposes it, the pending GetContext throws, the catch swallows that, and IsListening
        // ends the loop.
        Task.Run(() =>
        {
            while (site.IsListening)
            {
                try
                {
                    var c = site.GetContext();
                    // The title wraps the request path in spaces, so the page's result 标题/a shows
                    // the value is trimmed.
                    byte[] page = Encoding.UTF8.GetBytes("<html><head><meta charset=\"utf-8\"><title> 标题" + c.Request.Url.AbsolutePath + " </title></head></html>");
                    c.Response.OutputStream.Write(page);
                    c.Response.Close();
                }
                catch (Exception) { }
            }
        });
        string host = $"127.0.0.1:{port}";
        var b = Admin();
        b.Get("NetSafeSystem/GetTitle.aspx");
        b.Post(("txtUrl", host + "/a"), ("btnGetUrl", "获取标题"));
        Assert.Contains("value=\"标题/a\"", b.Html);
        b.Post(("btnAddTitle", "添加到数据库"));
        Assert.Equal(new[] { "数据添加成功!" }, b.Alerts);
        // Fetching a URL already stored switches the add button to its update caption, and
        // pressing it updates the row.
        b.Post(("btnGetUrl", "获取标题"));
        Assert.Contains("value=\"将数据库查询信息更新\"", b.Html);
        b.Post(("btnAddTitle", "将数据库查询信息更新"));
        Assert.Equal(new[] { "数据更新成功!" }, b.Alerts);

        // Switches to multi-add mode, where txtDgurl takes one URL per line.
        b.Post(("btn_dg", "多个添加"));
        b.Post(("txtDgurl", $"{host}/b\n{host}/c"), ("btnAddTitle", "添加到数据库"));
        // Ordered by URL, the three stored titles are those served for /a, /b and /c.
        Assert.Equal("标题/a,标题/b,标题/c", Db.Scalar("select group_concat(tTitle order by tUrl) from tb_sTitle where tUrl like concat('http://',@h,'%')", ("@h", host)));
        object tID = Db.Scalar("select tID from tb_sTitle where tUrl=@u", ("@u", $"http://{host}/b"));
        Assert.Contains("deleteTitle.aspx?tID=" + tID, b.Html);

        b.Get("NetSafeSystem/deleteTitle.aspx?tID=" + tID);
        Assert.Equal(new[] { "删除成功!" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_sTitle where tID=@t", ("@t", tID)));
        // An anonymous browser neither gets a title nor can clear the table; rows /a and /c remain
        // after /b was deleted.
        var n = new Browser();
        n.Get("NetSafeSystem/GetTitle.aspx");
        n.Post(("txtUrl", host + "/z"), ("btnGetUrl", "获取标题"));
        Assert.DoesNotContain("标题/z", n.Html);
        n.Post(("__EVENTTARGET", "lbtn_delAll"));
        Assert.Equal(new[] { "未登录或超时,请登录！" }, n.Alerts);
        Assert.Equal(2L, Db.Scalar("select count(*) from tb_sTitle where tUrl like concat('http://',@h,'%')", ("@h", host)));
        b.Get("NetSafeSystem/GetTitle.aspx");
        // An add with an empty URL box is refused.
        b.Post(("txtUrl", ""), ("btnAddTitle", "添加到数据库"));
        Assert.Equal(new[] { "您输入的域名不能为空!" }, b.Alerts);
        // Clear-all empties the whole of tb_sTitle, not only this host's rows, as the unfiltered
        // count shows.
        b.Post(("__EVENTTARGET", "lbtn_delAll"));
        Assert.Equal(new[] { "数据清空成功!" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_sTitle"));
    }

    [Fact]
    public void AnAddressWithoutATitleSaysSo()
    {
        var b = Admin();
        b.Get("NetSafeSystem/GetTitle.aspx");
        // Nothing is expected to answer on port 1, so the fetch fails and the title box shows the
        // not-found message.
        b.Post(("txtUrl", "127.0.0.1:1"), ("btnGetUrl", "获取标题"));
        Assert.Contains("value=\"未找到,请确认域名输入是否正确!\"", b.Html);
    }

    [Fact]
    public void EachJobIsRefusedWithoutItsPermission()
    {
        // Account returns the account ID that SignIn takes and that the cleanup deletes from
        // tb_admin.
        string none = Browser.Account("技术员", "技术员");
        string role = "网安查询" + NewID();
        // The insert…select gives the new role exactly one tb_roleLimit row, limit 14, keyed by
        // the roleID the first statement created.
        Db.Execute("insert into tb_role(roleName,roleBelong) values(@r,'技术员'); insert into tb_roleLimit(roleID,limitID) select roleID,14 from tb_role where roleName=@r", ("@r", role));
        string query = Browser.Account("技术员", role);

        var b = new Browser();
        // An account with the plain role gets the query alert and no delete links, and the add
        // alert on the import page.
        b.SignIn(none);
        b.Get("NetSafeSystem/SearchBeiAnExt.aspx");
        Assert.Equal(new[] { "您没有网安查询权限！" }, b.Alerts);
        Assert.DoesNotContain("DeleteBeiAn.aspx", b.Html);
        b.Get("NetSafeSystem/AddFeiFa.aspx");
        Assert.Equal(new[] { "您没有网安添加权限！" }, b.Alerts);

        b = new Browser();
        b.SignIn(query);
        b.Get("NetSafeSystem/SearchFeiFa.aspx");
        // The second account opens the search page without an alert, but export, add and delete
        // are each refused.
        b.Post(("__EVENTTARGET", "lbtn_daochu"));
        Assert.Equal(new[] { "您没有数据导出权限！" }, b.Alerts);
        b.Get("NetSafeSystem/BeiAnAdmin.aspx");
        b.Post(("txt_iYuming", "a.cn"), ("txt_iLYuming", "www.a.cn"), ("btn_insert", "添加"));
        Assert.Equal(new[] { "您没有网安添加权限！" }, b.Alerts);
        string url = "http://" + NewID() + ".cn/";
        Db.Execute("insert into tb_YMCL(cUrl) values(@u)", ("@u", url));
        b.Get("NetSafeSystem/deleteFeiFa.aspx?cID=" + Db.Scalar("select cID from tb_YMCL where cUrl=@u", ("@u", url)) + "&cUrl=" + url);
        Assert.Equal(new[] { "您没有网安删除权限！" }, b.Alerts);
        // The refused delete leaves the row in place.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_YMCL where cUrl=@u", ("@u", url)));
        // Removes the second account, its limit rows, via a join on role name, and the role
        // itself.
        Db.Execute("delete from tb_admin where aID=@a; delete l from tb_roleLimit l join tb_role r on r.roleID=l.roleID where r.roleName=@r; delete from tb_role where roleName=@r", ("@a", query), ("@r", role));
    }
}
