/*
 * Drives the server pages: entry, search, details, standard configurations, hosting requests, uses
 * and room search. It checks the alerts each page raises and the rows it leaves in the database.
 * Each test builds a Site, a private room with a fresh two-letter head, a 4-unit cabinet, three
 * IPs, part stock and one plan. AddServer then walks InsertServer's form for that site. The other
 * helpers read the rendered HTML with regular expressions: server numbers from the grid, selected
 * and listed options of a named select, and the generated postback targets of grid links. Server
 * numbers are the room head followed by the four digits the page offers.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Servers: entry, search, details, standard configurations, hosting configuration, uses and rooms.</summary>
public class ServerTests
{
    /// <summary>A room of its own: a 4-unit cabinet in a vlan, three free IPs, seven part models ten
    /// in stock (memory 8G and 16G, disk 500G) and a standard configuration of them.</summary>
    class Site
    {
        /// <summary>
        /// Id is 8 hex digits that prefix every name the site creates, so its rows never match
        /// another site's.
        /// </summary>
        public string Id = Guid.NewGuid().ToString("N").Substring(0, 8), Head, Room, Cabinet, Plan;
        public string[] IPs;
        /// <summary>
        /// Part names a model by prefixing the site Id, so Part("nc8") is Id + "nc8" and stock rows
        /// stay private to this site.
        /// </summary>
        public string Part(string p) => Id + p;

        public Site()
        {
            var rnd = new Random();
            // The head is two random uppercase letters, redrawn while any room uses it or any
            // server number starts with it. Server numbers are head plus four digits, so a fresh
            // head makes the page offer numbers no server has.
            do { Head = "" + (char)('A' + rnd.Next(26)) + (char)('A' + rnd.Next(26)); }
            while (Convert.ToInt64(Db.Scalar("select (select count(*) from tb_mRoom where sIDhead=@h)+(select count(*) from tb_server where sID like concat(@h,'%'))", ("@h", Head))) > 0);
            Room = "房" + Id; Cabinet = "柜" + Id; Plan = "配" + Id;
            // The three IPs end in .1, .2 and .3 of one random 10.x.y. net.
            string net = "10." + rnd.Next(256) + "." + rnd.Next(256) + ".";
            IPs = new[] { net + "1", net + "2", net + "3" };
            Db.Execute("insert into tb_mRoom(cRoom,sIDhead) values(@r,@h)", ("@r", Room), ("@h", Head));
            // Units and IPs both use the room name as their VLAN, so InsertServer offers the
            // site's IPs for its units.
            Db.Execute("insert into tb_cabinet(cRoom,cID,mNum,vlan,mNotUse) values(@r,@c,4,@r,4)", ("@r", Room), ("@c", Cabinet));
            Db.Execute("insert into tb_DetailsCabinet(cRoom,cID,mID,vlan) values(@r,@c,1,@r),(@r,@c,2,@r),(@r,@c,3,@r),(@r,@c,4,@r)", ("@r", Room), ("@c", Cabinet));
            foreach (string ip in IPs)
            {
                Db.Execute("insert into tb_IP(ip,cRoom,ipVlan) values(@i,@r,@r)", ("@i", ip), ("@r", Room));
            }
            // Memory and disk models carry a size in pDaxiao (8, 16, 500). Each model starts with
            // 10 in stock, all free.
            foreach (var (type, model, size) in new[] { ("机箱", "jx", 0), ("主板", "zb", 0), ("电源", "dy", 0), ("CPU", "cpu", 0), ("CPU散热风扇", "fs", 0), ("内存", "nc8", 8), ("内存", "nc16", 16), ("硬盘", "yp", 500) })
            {
                Db.Execute("insert into tb_pjXinghao(pType,pXinghao,pDaxiao) values(@t,@m,@s)", ("@t", type), ("@m", Part(model)), ("@s", size));
                Db.Execute("insert into tb_peijian(cRoom,pType,pXinghao,pTotal,pNotUse) values(@r,@t,@m,10,10)", ("@r", Room), ("@t", type), ("@m", Part(model)));
            }
            // The plan uses two 8G memory modules and one 500G disk, so NCtotal is 2×8=16 and
            // YPtotal is 1×500=500.
            Db.Execute("insert into tb_BZpeizhi(bPeizhi,JXxh,JXsl,ZBxh,ZBsl,DYxh,DYsl,CPUxh,CPUsl,FSxh,FSsl,NCxh,NCsl,YPxh,YPsl,NCtotal,YPtotal) values(@p,@jx,1,@zb,1,@dy,1,@cpu,2,@fs,2,@nc,2,@yp,1,16,500)",
                ("@p", Plan), ("@jx", Part("jx")), ("@zb", Part("zb")), ("@dy", Part("dy")), ("@cpu", Part("cpu")), ("@fs", Part("fs")), ("@nc", Part("nc8")), ("@yp", Part("yp")));
        }

        /// <summary>
        /// Reads stock as "free/used". A server built on the plan takes two nc8, giving "8/2".
        /// </summary>
        public object Stock(string model) => Db.Scalar("select concat(pNotUse,'/',pUse) from tb_peijian where cRoom=@r and pXinghao=@m", ("@r", Room), ("@m", Part(model)));
        /// <summary>
        /// A unit is found by room and mID only; that is enough because a site has a single
        /// cabinet.
        /// </summary>
        public object Unit(int mID) => Db.Scalar("select dcState from tb_DetailsCabinet where cRoom=@r and mID=@m", ("@r", Room), ("@m", mID));
    }

    static Browser Admin()
    {
        var b = new Browser();
        b.SignIn("admin");
        return b;
    }

    /// <summary>
    /// Six random uppercase hex pairs joined by '-', in the form "3F-A0-…".
    /// </summary>
    static string Mac() => string.Join("-", Enumerable.Range(0, 6).Select(i => Guid.NewGuid().ToString("N").Substring(0, 2).ToUpper()));

    /// <summary>Adds a server of the site's plan through InsertServer; its number is the one offered.</summary>
    static string AddServer(Browser b, Site s, string mac, string unit, params string[] ips)
    {
        b.Get("ServerAdmin/InsertServer.aspx");
        b.Post(("__EVENTTARGET", "ddl_sIDhead"), ("ddl_sIDhead", s.Room));
        b.Post(("__EVENTTARGET", "ddl_mID"), ("ddl_mID", unit));
        foreach (string ip in ips)
        {
            b.Post(("imgBtn_insert.x", "1"), ("imgBtn_insert.y", "1"), ("lBox_allVlanIP", ip));
        }
        string sID = s.Head + Regex.Match(b.Html, "value=\"(\\d{4})\"[^>]*name=\"txt_sID\"").Groups[1].Value;
        b.Post(("btn_next", "下一步"), ("ddl_sPeizhi", s.Plan), ("txt_MAC", mac), ("txt_sRemark", "备注"));
        return sID;
    }

    /// <summary>
    /// Returns the grid's server-number links in row order. A server with two IPs appears once per
    /// IP.
    /// </summary>
    static string[] Servers(Browser b) => Regex.Matches(b.Html, "lbtn_sID_\\d+\"[^>]*>([^<]*)</a>").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>
    /// Isolates the named select first, so another list's selected option can't match. Returns ""
    /// when nothing is selected.
    /// </summary>
    static string Selected(Browser b, string list) => Regex.Match(Regex.Match(b.Html, "<select[^>]*name=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value, "selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value;

    static string[] Items(Browser b, string list) => Regex.Matches(Regex.Match(b.Html, "<select[^>]*name=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value, "value=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>
    /// Returns the postback target of the row-th grid link with the given control name, in page
    /// order.
    /// </summary>
    static string Target(Browser b, string link, int row = 0) => Regex.Matches(b.Html, "__doPostBack\\(&#39;(GridView1\\$ctl\\d+\\$" + link + ")&#39;").Select(m => m.Groups[1].Value).ElementAt(row);

    [Fact]
    public void AServerIsAddedAtAUnitWithItsIPsAndPlanPartsThenGetsOtherParts()
    {
        var s = new Site();
        var b = Admin();
        string mac1 = Mac(), mac2 = Mac();
        string sID = AddServer(b, s, mac1 + "\r\n" + mac2, "2", s.IPs[1]);
        Assert.Equal(new[] { "服务器" + sID + "配置成功！" }, b.Alerts);
        // The concatenation packs, in order, type, plan, cabinet-unit, state, lock state and
        // spState, the way the page writes them for a new rental server.
        Assert.Equal("租赁" + s.Plan + s.Cabinet + "-2空闲领取标准", Db.Scalar("select concat(sXingzhi,sPeizhi,cID,'-',mID,sState,sLockState,spState) from tb_server where sID=@s", ("@s", sID)));
        Assert.Equal(s.IPs[1], Db.Scalar("select group_concat(sIP) from tb_serverIP where sID=@s", ("@s", sID)));
        Assert.Equal("已使用", Db.Scalar("select ipState from tb_IP where ip=@i", ("@i", s.IPs[1])));
        Assert.Equal("已使用", s.Unit(2));
        // The plan took two of the ten nc8, so stock reads "8/2".
        Assert.Equal("8/2", s.Stock("nc8"));

        b.Get("ServerAdmin/PeizhiServer.aspx");
        Assert.Contains(">" + s.Plan + "<", b.Html);
        Assert.Equal(s.Part("nc8"), Selected(b, "ddl_NCxh"));
        // Saving without any change is refused.
        b.Post(("btn_baocun", "保存"));
        Assert.Equal(new[] { "注意：未修改标准配置！" }, b.Alerts);
        b.Post(("btn_baocun", "保存"), ("ddl_NCxh", s.Part("nc16")), ("ddl_NCsl", "3"));
        Assert.Equal(new[] { "服务器配置修改成功" }, b.Alerts);
        // Switching to three nc16 gives spState 48G = 3×16. The two nc8 go back to stock (10/0),
        // and nc16 moves to 7 free, 3 used.
        Assert.Equal("48G", Db.Scalar("select spState from tb_server where sID=@s", ("@s", sID)));
        Assert.Equal("10/0", s.Stock("nc8"));
        Assert.Equal("7/3", s.Stock("nc16"));
    }

    [Fact]
    public void InsertServerRefusesATakenUnitATakenMacAShortStockAndAShortNumber()
    {
        var s = new Site();
        var b = Admin();
        string mac = Mac();
        // The query string presets unit 3. Another browser then takes unit 3 first, so b's form,
        // still on unit 3, is refused.
        b.Get("ServerAdmin/InsertServer.aspx?cRoom=" + Uri.EscapeDataString(s.Room) + "&cID=" + Uri.EscapeDataString(s.Cabinet) + "&mID=3");
        Assert.Equal("3", Selected(b, "ddl_mID"));
        string first = AddServer(Admin(), s, mac, "3");
        b.Post(("btn_next", "下一步"), ("txt_sID", "0002"), ("ddl_sPeizhi", s.Plan), ("txt_MAC", Mac()));
        Assert.Equal(new[] { "机柜位置(" + s.Room + "-" + s.Cabinet + "-3)已被其他服务器使用！" }, b.Alerts);

        AddServer(b, s, Mac() + "\r\n" + mac, "1");
        // The taken MAC sits on the second line and is still found, and the alert names the server
        // that holds it.
        Assert.Equal(new[] { "MAC地址" + mac + "已存在(" + first + ")!" }, b.Alerts);
        // One CPU in stock is fewer than the plan's two, so the add is refused with that model
        // named.
        Db.Execute("update tb_peijian set pNotUse=1 where cRoom=@r and pType='CPU'", ("@r", s.Room));
        AddServer(b, s, Mac(), "1");
        Assert.Equal(new[] { "注意：" + s.Room + "库存中已无 型号为 " + s.Part("cpu") + " 的CPU！请及时补充库存！" }, b.Alerts);
        b.Post(("btn_next", "下一步"), ("txt_sID", "12"));
        Assert.Equal(new[] { "服务器编号必须为4位！" }, b.Alerts);
        // Of all the attempts, only the first server exists in the room.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_server where cRoom=@r", ("@r", s.Room)));
    }

    [Fact]
    public void SearchServerFindsServersExactlyLooselyByBandwidthByPlanAndAll()
    {
        var s = new Site();
        var b = Admin();
        string one = AddServer(b, s, Mac(), "1", s.IPs[0]);
        string two = AddServer(b, s, Mac(), "2", s.IPs[1], s.IPs[2]);
        Db.Execute("update tb_server set sDaikuan='100M' where sID=@s", ("@s", two));

        b.Get("ServerAdmin/SearchServer.aspx");
        b.Post(("btn_search", "查询"), ("ddl_type", "服务器编号"), ("txt_value", one));
        Assert.Equal(new[] { one }, Servers(b));
        b.Post(("btn_search", "查询"), ("ddl_type", "IP地址"), ("txt_value", s.IPs[2]));
        // Searching by IPs[2] finds server two, shown once per IP. The room search lists one, two,
        // two, while lbl_total counts servers, which is 2.
        Assert.Equal(new[] { two, two }, Servers(b));
        b.Post(("btn_search", "查询"), ("txt_value", ""), ("ddl_cRoom", s.Room));
        Assert.Equal(new[] { one, two, two }, Servers(b));
        Assert.Contains("lbl_total\">2<", b.Html);
        b.Post(("btn_search", "查询"), ("ddl_sDaikuan", "100M"));
        Assert.Equal(new[] { two, two }, Servers(b));
        // "All" resets the room filter to its placeholder. The total is at least 2 because other
        // tests' servers may be listed.
        b.Post(("btn_quanxian", "全部"));
        Assert.Equal("机房", Selected(b, "ddl_cRoom"));
        Assert.True(int.Parse(Regex.Match(b.Html, "lbl_total\">(\\d+)<").Groups[1].Value) >= 2);

        Db.Execute("update tb_server set sState='使用' where sID=@s", ("@s", two));
        // The plan link lists only free servers of that plan. two is now in use, so only one
        // remains, and the state filter comes preselected as free.
        b.Get("ServerAdmin/SearchServer.aspx?sPeizhi=" + Uri.EscapeDataString(s.Plan));
        Assert.Equal(new[] { one }, Servers(b));
        Assert.Equal("空闲", Selected(b, "ddl_sState"));
    }

    [Fact]
    public void SearchServerPagesOpensAServerComesBackToItsSearchAndTogglesStates()
    {
        var s = new Site();
        var b = Admin();
        string one = AddServer(b, s, Mac(), "1");
        string two = AddServer(b, s, Mac(), "2");

        b.Get("ServerAdmin/SearchServer.aspx");
        // One row per page puts one on page 1 and two on page 2.
        b.Post(("btn_search", "查询"), ("ddl_cRoom", s.Room), ("txt_num", "1"));
        Assert.Equal(new[] { one }, Servers(b));
        b.Post(("__EVENTTARGET", "AspNetPager1"), ("__EVENTARGUMENT", "2"));
        Assert.Equal(new[] { two }, Servers(b));
        b.Post(("__EVENTTARGET", Target(b, "lbtn_sID")));
        Assert.EndsWith("ServerAdmin/DetailsServer.aspx?sID=" + two, b.Url);
        // Back on the search, the room filter is restored and both servers are listed.
        b.Get("ServerAdmin/SearchServer.aspx");
        Assert.Equal(s.Room, Selected(b, "ddl_cRoom"));
        Assert.Equal(new[] { one, two }, Servers(b));

        b.Post(("__EVENTTARGET", Target(b, "lbtn_ssID")));
        Assert.Equal(new[] { "服务器状态修改成功！" }, b.Alerts);
        // Toggling a free server puts it in use with lock state "---".
        Assert.Equal("使用---", Db.Scalar("select concat(sState,sLockState) from tb_server where sID=@s", ("@s", one)));
        Db.Execute("insert into tb_sPassword(sID,sPwd) values(@s,'pw')", ("@s", one));
        b.Get("ServerAdmin/SearchServer.aspx?sID=" + one);
        b.Post(("__EVENTTARGET", Target(b, "lbtn_ssID")));
        // Toggling back frees it with its lock state restored, and the server's password rows are
        // removed.
        Assert.Equal("空闲领取0", Db.Scalar("select concat(sState,sLockState,(select count(*) from tb_sPassword where sID=@s)) from tb_server where sID=@s", ("@s", one)));

        b.Get("ServerAdmin/SearchServer.aspx?sID=" + one);
        b.Post(("__EVENTTARGET", "lbtn_pzCondition"));
        Assert.EndsWith("ServerAdmin/PeizhiCondition.aspx", b.Url);
    }

    [Fact]
    public void DetailsServerSavesUnitIPsMacsAndPartsChangesStateAndDeletesIntoTheRecord()
    {
        var s = new Site();
        var b = Admin();
        string mac = Mac(), mac2 = Mac();
        string sID = AddServer(b, s, mac, "1", s.IPs[0]);
        // Two uses are inserted, each with its own monitoring type. Choosing a use on the details
        // page must preselect that monitoring.
        Db.Execute("insert into tb_serverYT(rUse,rJiankong) values(@u,'URL'),(@v,'Ping')", ("@u", "站" + s.Id), ("@v", "邮" + s.Id));

        b.Get("ServerAdmin/DetailsServer.aspx?sID=" + sID);
        Assert.Contains("lbl_sXingzhi\">租赁<", b.Html);
        Assert.Equal(new[] { s.IPs[0] }, Items(b, "lBox_useIP"));
        Assert.Equal(new[] { s.Part("nc8") + "(2)" }, Items(b, "lBox_nc"));
        // Every edit here stays in the page until btn_update: a move to unit 3, a new use, one
        // more IP and one more MAC.
        b.Post(("__EVENTTARGET", "ddl_mID"), ("ddl_mID", "3"), ("lBox_sMAC", ""));
        b.Post(("__EVENTTARGET", "ddl_yongtu"), ("ddl_yongtu", "邮" + s.Id), ("lBox_sMAC", ""));
        Assert.Equal("Ping", Selected(b, "ddl_jiankong"));
        b.Post(("imgBtn_insert.x", "1"), ("imgBtn_insert.y", "1"), ("lBox_nUseIP", s.IPs[2]), ("lBox_sMAC", ""));
        // A malformed MAC is refused. The next post adds mac2 as a second line.
        b.Post(("iBtn_macInsert.x", "1"), ("iBtn_macInsert.y", "1"), ("txt_sMac", "bad"), ("lBox_sMAC", ""));
        Assert.Equal(new[] { "MAC地址格式错误！" }, b.Alerts);
        b.Post(("iBtn_macInsert.x", "1"), ("iBtn_macInsert.y", "1"), ("txt_sMac", mac2), ("lBox_sMAC", ""));
        // Free nc16 stock is cut to 2, so adding three nc16 must fail when saving, with the model
        // named.
        Db.Execute("update tb_peijian set pNotUse=2 where cRoom=@r and pXinghao=@m", ("@r", s.Room), ("@m", s.Part("nc16")));
        b.Post(("iBtn_ncInsert.x", "1"), ("iBtn_ncInsert.y", "1"), ("lBox_sMAC", ""));
        b.Post(("iBtn_ncInsert.x", "1"), ("iBtn_ncInsert.y", "1"), ("ddl_NCxh", s.Part("nc16")), ("ddl_NCsl", "3"), ("lBox_sMAC", ""));
        b.Post(("btn_update", "保存修改"), ("ddl_sDaikuan", "100M"), ("txt_duankou", "80"), ("lBox_sMAC", ""));
        Assert.Equal(new[] { "注意：" + s.Room + "，库存中型号为" + s.Part("nc16") + " 的内存库存不足！请及时补充库存！" }, b.Alerts);
        // One more nc16 is added, and then the nc16(3) entry is removed. The memory left is nc8(2)
        // and nc16(1), so spState is 2×8+16=32G. nc16 stock becomes 1 free, 1 used.
        b.Post(("iBtn_ncInsert.x", "1"), ("iBtn_ncInsert.y", "1"), ("ddl_NCxh", s.Part("nc16")), ("ddl_NCsl", "1"), ("lBox_nc", s.Part("nc16") + "(3)"), ("lBox_sMAC", ""));
        b.Post(("iBtn_ncRemove.x", "1"), ("iBtn_ncRemove.y", "1"), ("lBox_sMAC", ""));
        b.Post(("iBtn_ncRemove.x", "1"), ("iBtn_ncRemove.y", "1"), ("lBox_nc", s.Part("nc16") + "(3)"), ("lBox_sMAC", ""));
        b.Post(("btn_update", "保存修改"), ("ddl_sDaikuan", "100M"), ("txt_duankou", "80"), ("lBox_sMAC", ""));
        Assert.Equal(new[] { "租赁服务器信息修改成功！" }, b.Alerts);
        Assert.Equal("3100M邮" + s.Id + "Ping8032G", Db.Scalar("select concat(mID,sDaikuan,rUse,rJiankong,rDuankou,spState) from tb_server where sID=@s", ("@s", sID)));
        // The MACs are stored joined by "\n". Unit 1 is freed and unit 3 taken.
        Assert.Equal(mac + "\n" + mac2, Db.Scalar("select sMac from tb_server where sID=@s", ("@s", sID)));
        Assert.Equal(s.IPs[0] + "," + s.IPs[2], Db.Scalar("select group_concat(sIP order by sIP) from tb_serverIP where sID=@s", ("@s", sID)));
        Assert.Equal("未使用已使用", "" + s.Unit(1) + s.Unit(3));
        Assert.Equal("1/1", s.Stock("nc16"));

        b.Get("ServerAdmin/DetailsServer.aspx?sID=" + sID);
        // Choosing the current state is reported as no change.
        b.Post(("btn_updateState", "修改状态"), ("ddl_sState", "空闲"), ("lBox_sMAC", ""));
        Assert.Equal(new[] { "服务器状态未变更！" }, b.Alerts);
        b.Post(("btn_updateState", "修改状态"), ("ddl_sState", "使用"), ("lBox_sMAC", ""));
        Assert.Equal(new[] { "服务器状态修改成功！目前状态为：使用" }, b.Alerts);
        b.Get("ServerAdmin/DetailsServer.aspx?sID=" + sID);
        b.Post(("btn_delete", "删除"), ("lBox_sMAC", ""));
        Assert.Equal(new[] { "注意：已使用的服务器不能删除！" }, b.Alerts);
        // The delete still uses the saved state. Posting a different ddl_sState with the delete
        // button doesn't allow it.
        b.Post(("btn_delete", "删除"), ("ddl_sState", "维护"), ("lBox_sMAC", ""));
        Assert.Equal(new[] { "注意：已使用的服务器不能删除！" }, b.Alerts);
        b.Post(("btn_updateState", "修改状态"), ("ddl_sState", "维护"), ("lBox_sMAC", ""));
        b.Get("ServerAdmin/DetailsServer.aspx?sID=" + sID);
        // Once saved as maintenance, the server can be deleted. That frees its unit and IP and
        // returns its two nc8 to stock (10/0).
        b.Post(("btn_delete", "删除"), ("lBox_sMAC", ""));
        Assert.Equal(new[] { "服务器：" + sID + "删除成功！" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_server where sID=@s", ("@s", sID)));
        Assert.Equal("未使用10/0", "" + s.Unit(3) + s.Stock("nc8"));
        Assert.Equal("未使用", Db.Scalar("select ipState from tb_IP where ip=@i", ("@i", s.IPs[0])));

        // server= opens the deleted server's record. Its plan is shown and saving is disabled.
        b.Get("ServerAdmin/DetailsServer.aspx?server=" + sID);
        Assert.Equal(s.Plan, Selected(b, "ddl_sPeizhi"));
        Assert.Contains("name=\"btn_update\" value=\"保存修改\" disabled=\"disabled\"", b.Html);
    }

    [Fact]
    public void ADeletedServersIPsAndAFreeIPChosenForANewServerAreListed()
    {
        var s = new Site();
        string sID = s.Head + "0001";
        // A record's IPs are stored joined by "\n" and must come back as separate list items.
        Db.Execute("insert into tb_serverRecord(sID,sIP,cRoom,cID,mID) values(@s,@i,@r,@c,'1')", ("@s", sID), ("@i", s.IPs[0] + "\n" + s.IPs[1]), ("@r", s.Room), ("@c", s.Cabinet));
        var b = Admin();
        b.Get("ServerAdmin/DetailsServer.aspx?server=" + sID);
        Assert.Equal(new[] { s.IPs[0], s.IPs[1] }, Items(b, "lBox_useIP"));
        b.Get("ServerAdmin/InsertServer.aspx?IP=" + s.IPs[2] + "&&cRoom=" + Uri.EscapeDataString(s.Room));
        Assert.Equal(new[] { s.IPs[2] }, Items(b, "lBox_useIP"));
        // With unit 4's vlan emptied, choosing that unit must list all three site IPs.
        Db.Execute("update tb_DetailsCabinet set vlan='' where cRoom=@r and mID=4", ("@r", s.Room));
        b.Post(("__EVENTTARGET", "ddl_mID"), ("ddl_mID", "4"));
        Assert.Equal(s.IPs, Items(b, "lBox_allVlanIP"));
    }

    [Fact]
    public void StandardConfigurationsAreAddedViewedChangedAndDeleted()
    {
        var s = new Site();
        var b = Admin();
        string sID = AddServer(b, s, Mac(), "1");
        string plan = "新" + s.Id;
        var parts = new (string, string)[] { ("ddl_JXxh", s.Part("jx")), ("ddl_JXsl", "1"), ("ddl_ZBxh", s.Part("zb")), ("ddl_ZBsl", "1"), ("ddl_DYxh", s.Part("dy")), ("ddl_DYsl", "2"),
            ("ddl_CPUxh", s.Part("cpu")), ("ddl_CPUsl", "1"), ("ddl_FSxh", s.Part("fs")), ("ddl_FSsl", "1"), ("ddl_NCxh", s.Part("nc16")), ("ddl_NCsl", "4"), ("ddl_YPxh", s.Part("yp")), ("ddl_YPsl", "2") };

        b.Get("ServerAdmin/InsertPeizhi.aspx");
        // The new plan is four 16G modules and two 500G disks, so NCtotal is 64 and YPtotal 1000.
        // ServerConfig lists it next to the plan chosen in ddl_sPeizhi.
        b.Post(parts.Append(("txt_bPeizhi", plan)).Append(("ddl_sPeizhi", s.Plan)).Append(("btn_insertPeizhi", "添加")).ToArray());
        Assert.Equal(new[] { "配置标准" + plan + "成功！" }, b.Alerts);
        Assert.Equal("64/1000", Db.Scalar("select concat(NCtotal,'/',YPtotal) from tb_BZpeizhi where bPeizhi=@p", ("@p", plan)));
        b.Get("ServerAdmin/InsertPeizhi.aspx");
        b.Post(parts.Append(("txt_bPeizhi", plan)).Append(("btn_insertPeizhi", "添加")).ToArray());
        Assert.Equal(new[] { "注意：此配置标准已存在！" }, b.Alerts);
        b.Get("ServerAdmin/ServerConfig.aspx");
        Assert.Contains("<td>" + plan + "</td><td>" + s.Plan + "</td>", b.Html);

        b.Get("ServerAdmin/InsertPeizhi.aspx");
        b.Post(("btn_chaxun", "查看"), ("ddl_sPeizhi", plan));
        Assert.Equal("4", Selected(b, "ddl_NCsl"));
        Assert.Equal("2", Selected(b, "ddl_DYsl"));
        // The appended fields repeat names already in parts. The checks expect the later values, 2
        // memory and 1 disk, to take effect.
        b.Post(parts.Append(("ddl_NCsl", "2")).Append(("ddl_YPsl", "1")).Append(("ddl_sPeizhi", s.Plan)).Append(("btn_baocun", "修改")).ToArray());
        Assert.Equal(new[] { "标准配置" + s.Plan + "修改成功！" }, b.Alerts);
        Assert.Equal(s.Part("nc16") + "2", Db.Scalar("select concat(NCxh,NCsl) from tb_BZpeizhi where bPeizhi=@p", ("@p", s.Plan)));
        // After the plan is changed, the server built on it reads spState 16G, and ConfigChange
        // lists the plan with its parts.
        Assert.Equal("16G", Db.Scalar("select spState from tb_server where sID=@s", ("@s", sID)));
        b.Get("ServerAdmin/ConfigChange.aspx");
        Assert.Contains("<td>" + s.Plan + "</td><td>" + s.Part("jx") + "(1)</td>", b.Html);

        b.Get("ServerAdmin/InsertPeizhi.aspx");
        b.Post(("btn_delete", "删除"), ("ddl_sPeizhi", plan));
        Assert.Equal(new[] { "标准配置" + plan + "删除成功！" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_BZpeizhi where bPeizhi=@p", ("@p", plan)));
    }

    [Fact]
    public void AHostingRequestIsConfiguredIntoAServerOnce()
    {
        var s = new Site();
        string sID = s.Head + "0001", mac = Mac();
        Db.Execute("insert into tb_serverYT(rUse,rJiankong) values(@u,'URL')", ("@u", "站" + s.Id));
        // A hosting request for unit 4 with one IP is inserted directly. Its use supplies the URL
        // monitoring that the built server must carry.
        Db.Execute("insert into tb_trustShip(sID,uID,cRoom,cID,mID,sDaikuan,mHeight,sRemark,rUse,aID,aName) values(@s,'kehu',@r,@c,'4','10M','2U','申请备注',@u,'admin','管理员')",
            ("@s", sID), ("@r", s.Room), ("@c", s.Cabinet), ("@u", "站" + s.Id));
        Db.Execute("insert into tb_serverIP(sID,sIP) values(@s,@i)", ("@s", sID), ("@i", s.IPs[0]));
        var b = Admin();

        b.Get("ServerAdmin/ServerPeizhi.aspx?sID=" + sID + "&&type=1");
        Assert.Contains(">" + s.Room + "-" + s.Cabinet + "-4<", b.Html);
        Assert.Equal(new[] { s.IPs[0] }, Items(b, "lBox_ip"));
        b.Post(("__EVENTTARGET", "btn_peizhi"));
        // Choosing the plan fills the memory list from it. Only the MAC is added before
        // confirming.
        b.Post(("__EVENTTARGET", "ddl_sPeizhi"), ("ddl_sPeizhi", s.Plan), ("lBox_sMAC", ""));
        Assert.Equal(new[] { s.Part("nc8") + "(2)" }, Items(b, "lBox_nc"));
        b.Post(("iBtn_macInsert.x", "1"), ("iBtn_macInsert.y", "1"), ("txt_sMac", mac), ("lBox_sMAC", ""));
        b.Post(("btn_queren", "确认托管配置"), ("lBox_sMAC", ""));
        Assert.Equal(new[] { "托管服务器配置成功！" }, b.Alerts);
        // The row packs, in order, type, plan, unit, state, lock state, MAC, bandwidth, monitoring
        // and spState. Stock stays "10/0", so configuring a hosting request takes no parts.
        Assert.Equal("托管" + s.Plan + "4空闲---" + mac + "10MURL标准", Db.Scalar("select concat(sXingzhi,sPeizhi,mID,sState,sLockState,sMac,sDaikuan,rJiankong,spState) from tb_server where sID=@s", ("@s", sID)));
        Assert.Equal("已处理admin", Db.Scalar("select concat(tState,aIDEnd) from tb_trustShip where sID=@s", ("@s", sID)));
        Assert.Equal("10/0", s.Stock("nc8"));

        // Once handled, the request shows who handled it and no longer offers the confirm button.
        b.Get("ServerAdmin/ServerPeizhi.aspx?sID=" + sID + "&&type=1");
        Assert.Contains("lbl_jAName\" style=\"color:#003399;\">admin<", b.Html);
        Assert.DoesNotContain("btn_queren", b.Html);
        b.Get("ServerAdmin/DetailsServer.aspx?sID=" + sID);
        // An empty port makes saving the hosted server fail.
        b.Post(("btn_update", "保存修改"), ("txt_duankou", ""), ("lBox_sMAC", ""));
        Assert.Equal(new[] { "注意：托管服务器信息修改失败！" }, b.Alerts);
    }

    [Fact]
    public void PeizhiConditionCountsServersByPlanAndFreeUnitsByRoom()
    {
        var s = new Site();
        var b = Admin();
        string one = AddServer(b, s, Mac(), "1");
        AddServer(b, s, Mac(), "2");
        Db.Execute("update tb_server set sState='使用' where sID=@s", ("@s", one));

        b.Get("ServerAdmin/PeizhiCondition.aspx");
        // The plan row must read 2, 1, 1, 0 for its two servers, one of them in use. The room
        // shows 2 free units out of 4.
        Assert.Matches(s.Plan + "</td><td>2</td><td>1</td><td>1</td><td>0</td>", b.Html);
        Assert.Matches(s.Room + "</span> 空闲机位：<a[^>]*>2</a>", b.Html);
        // The Select$ argument is taken from the plan's own row, because row positions depend on
        // the other plans.
        string select = Regex.Match(b.Html, s.Plan + "</td>.*?(Select\\$\\d+)", RegexOptions.Singleline).Groups[1].Value;
        b.Post(("__EVENTTARGET", "GridView2"), ("__EVENTARGUMENT", select));
        Assert.Contains("ServerAdmin/SearchServer.aspx?sPeizhi=", b.Url);
        Assert.Single(Servers(b));
        Db.Execute("insert into tb_BZpeizhi(bPeizhi) values(@p)", ("@p", s.Plan + "&b"));
        b.Get("ServerAdmin/PeizhiCondition.aspx");
        select = Regex.Match(b.Html, s.Plan + "&amp;b</td>.*?(Select\\$\\d+)", RegexOptions.Singleline).Groups[1].Value;
        b.Post(("__EVENTTARGET", "GridView2"), ("__EVENTARGUMENT", select));
        // A plan name containing '&' is HTML-escaped in the grid and must come preselected in the
        // search page it leads to.
        Assert.Equal(s.Plan + "&amp;b", Selected(b, "ddl_BZpeizhi"));
    }

    [Fact]
    public void SearchRoomCountsCabinetsAndServersAndDeletesOnlyARoomWithoutServersInUse()
    {
        var s = new Site();
        var b = Admin();
        string sID = AddServer(b, s, Mac(), "1");
        Db.Execute("update tb_server set sState='使用' where sID=@s", ("@s", sID));

        b.Get("ServerAdmin/SearchRoom.aspx");
        // The room search is paged until the site's row appears, trying pages 2 to 99.
        for (int page = 2; !b.Html.Contains("<td>" + s.Room + "</td>") && page < 100; page++)
        {
            b.Post(("__EVENTTARGET", "AspNetPager1"), ("__EVENTARGUMENT", page.ToString()));
        }
        Assert.Contains("<td>" + s.Room + "</td><td>1</td><td>0</td><td>1</td><td>0</td>", b.Html);
        string delete = Regex.Match(b.Html, "<td>" + s.Room + "</td>.*?(Delete\\$\\d+)", RegexOptions.Singleline).Groups[1].Value;
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", delete));
        Assert.Equal(new[] { "该机房下还有正在使用的服务器！" }, b.Alerts);
        Db.Execute("delete from tb_server where sID=@s", ("@s", sID));
        // A fresh Browser with no sign-in replays the same delete from copied HTML. It is sent to
        // sign in, and the room remains.
        var gone = new Browser { Html = b.Html, Url = b.Url };
        gone.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", delete));
        Assert.Equal(new[] { "超时！请重新登录！" }, gone.Alerts);
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_mRoom where cRoom=@r", ("@r", s.Room)));
        // With its only server gone, the room can be deleted.
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", delete));
        Assert.Equal(new[] { "删除成功！" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_mRoom where cRoom=@r", ("@r", s.Room)));
    }

    [Fact]
    public void UsesAreAddedOnce()
    {
        string use = "用" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var b = Admin();
        b.Get("ServerAdmin/YongtuAdmin.aspx");
        b.Post(("txt_yongtu", use), ("ddl_jiankong", "FTP端"), ("btn_baocun", "保存"));
        Assert.Equal(new[] { "服务器用途添加成功！" }, b.Alerts);
        // After adding a use, the page scripts a redirect to serverTrustship.aspx.
        Assert.Contains("location='serverTrustship.aspx'", b.Html);
        Assert.Equal("FTP端", Db.Scalar("select rJiankong from tb_serverYT where rUse=@u", ("@u", use)));
        b.Get("ServerAdmin/YongtuAdmin.aspx");
        b.Post(("txt_yongtu", use), ("btn_baocun", "保存"));
        Assert.Equal(new[] { "注意：该服务器用途已存在，不用添加！" }, b.Alerts);
    }

    [Fact]
    public void ServerPagesSendAVisitorWhoIsNotSignedInToSignIn()
    {
        var b = new Browser();
        // One Browser without sign-in visits each page in turn and must get the sign-in alert on
        // every one.
        foreach (string page in new[] { "InsertServer", "SearchServer", "DetailsServer", "PeizhiServer", "InsertPeizhi", "PeizhiCondition", "SearchRoom", "YongtuAdmin", "ConfigChange", "ServerConfig", "ServerPeizhi" })
        {
            b.Get("ServerAdmin/" + page + ".aspx");
            Assert.Contains("未登录或超时,请登录！", b.Alerts);
        }
    }
}
