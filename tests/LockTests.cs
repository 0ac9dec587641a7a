/*
 * Drives the server hosting workflow through its web pages, with each test building an isolated
 * Site of room, cabinet units, vlan IPs, a use and a customer straight in the database. Ask fills
 * serverTrustship.aspx with a room choice, IP inserts and the apply button, and returns the server
 * number the page proposed. Target and Row read postback targets and grid rows from the HTML of
 * the last page, so they must follow a Get of that grid page. Staff builds technician accounts
 * whose permissions a test chooses. After each page action, the effects are checked by reading the
 * tables through Db.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Server claims, passwords, hosting requests and their applications, servers in maintenance.</summary>
public class LockTests
{
    /// <summary>A room of its own: a 4-unit cabinet in a vlan with three free IPs, a use, and a
    /// customer whose agent is the administrator.</summary>
    class Site
    {
        /// <summary>
        /// Id is the first 8 hex digits of a new GUID and suffixes the room, cabinet and use names,
        /// so sites from other tests or runs never share those names; the other fields are set in
        /// the constructor.
        /// </summary>
        public string Id = Guid.NewGuid().ToString("N").Substring(0, 8), Head, Room, Cabinet, Use, Customer;
        public string[] IPs;

        public Site()
        {
            var rnd = new Random();
            // Head is two random capital letters, drawn again while any room has it as sIDhead or
            // any server or hosting request ID starts with it; since server IDs are Head plus four
            // digits, a free head keeps this site's IDs unused.
            do { Head = "" + (char)('A' + rnd.Next(26)) + (char)('A' + rnd.Next(26)); }
            while (Convert.ToInt64(Db.Scalar("select (select count(*) from tb_mRoom where sIDhead=@h)+(select count(*) from tb_server where sID like concat(@h,'%'))+(select count(*) from tb_trustShip where sID like concat(@h,'%'))", ("@h", Head))) > 0);
            Room = "房" + Id; Cabinet = "柜" + Id; Use = "用" + Id;
            // The vlan gets a random 10.x.y. prefix, and the three IPs end in 1, 2 and 3.
            string net = "10." + rnd.Next(256) + "." + rnd.Next(256) + ".";
            IPs = new[] { net + "1", net + "2", net + "3" };
            Db.Execute("insert into tb_mRoom(cRoom,sIDhead) values(@r,@h)", ("@r", Room), ("@h", Head));
            // The cabinet has 4 units, all counted in mNotUse, and its vlan is named after the
            // room, the same value the IPs get as ipVlan.
            Db.Execute("insert into tb_cabinet(cRoom,cID,mNum,vlan,mNotUse) values(@r,@c,4,@r,4)", ("@r", Room), ("@c", Cabinet));
            // One detail row per unit, mID 1 to 4; the hosting tests read their dcState through
            // Unit.
            Db.Execute("insert into tb_DetailsCabinet(cRoom,cID,mID,vlan) values(@r,@c,1,@r),(@r,@c,2,@r),(@r,@c,3,@r),(@r,@c,4,@r)", ("@r", Room), ("@c", Cabinet));
            foreach (string ip in IPs)
            {
                Db.Execute("insert into tb_IP(ip,cRoom,ipVlan) values(@i,@r,@r)", ("@i", ip), ("@r", Room));
            }
            // The use is monitored by Ping, and its name is what Ask picks in ddl_rYongtu.
            Db.Execute("insert into tb_serverYT(rUse,rJiankong) values(@u,'Ping')", ("@u", Use));
            // With admin as agent, admin's requests for this customer pass the agent check whose
            // refusal the first test triggers with another customer.
            Customer = Browser.Account("客户", "客户", "admin");
        }

        /// <summary>
        /// Unit reads a unit's state by mID, and IPState reads an IP's state by its index 0 to 2 in
        /// IPs.
        /// </summary>
        public object Unit(int mID) => Db.Scalar("select dcState from tb_DetailsCabinet where cRoom=@r and mID=@m", ("@r", Room), ("@m", mID));
        public object IPState(int i) => Db.Scalar("select ipState from tb_IP where ip=@i", ("@i", IPs[i]));

        /// <summary>A server of the room in state sState (plan: the room's name).</summary>
        public string Server(int n, string sState = "空闲", string sLockState = "领取")
        {
            // n is formatted 0000, so Server(1) with head AB gives AB0001; n is also the unit mID.
            string sID = Head + n.ToString("0000");
            // The plan equals the room name, so the product the claim test adds with pCfg and
            // pRoom set to the room matches it; sXingzhi is 租赁.
            Db.Execute("insert into tb_server(sID,sXingzhi,sPeizhi,cRoom,cID,mID,sState,sLockState) values(@s,'租赁',@r,@r,@c,@n,@st,@l)",
                ("@s", sID), ("@r", Room), ("@c", Cabinet), ("@n", n), ("@st", sState), ("@l", sLockState));
            return sID;
        }
    }

    static Browser Admin()
    {
        var b = new Browser();
        b.SignIn("admin");
        return b;
    }

    /// <summary>Asks through serverTrustship for hosting at the first free unit with the given IPs; the server number asked.</summary>
    static string Ask(Browser b, Site s, string customer, params string[] ips)
    {
        b.Get("ServerAdmin/serverTrustship.aspx");
        // The room is chosen with a postback on ddl_sIDhead before any IP is added.
        b.Post(("__EVENTTARGET", "ddl_sIDhead"), ("ddl_sIDhead", s.Room));
        foreach (string ip in ips)
        {
            // Each IP is added by clicking the imgBtn_insert image button (.x and .y coordinates)
            // with that IP selected; with no IPs the loop does nothing and the request goes out
            // bare.
            b.Post(("imgBtn_insert.x", "1"), ("imgBtn_insert.y", "1"), ("lBox_allVlanIP", ip));
        }
        // The page shows only the four digits in lbl_sID, so Head is prefixed: 0001 becomes
        // AB0001; without a match the result is Head alone.
        string sID = s.Head + Regex.Match(b.Html, "id=\"lbl_sID\">(\\d{4})<").Groups[1].Value;
        // The remark carries Id, so this site's requests can be told apart; the customer may be
        // empty or one the applicant is not agent of, which the refusal cases use.
        b.Post(("btn_shenqing", "申请"), ("ddl_rYongtu", s.Use), ("txt_kehu", customer), ("txt_sRemark", "托管" + s.Id));
        return sID;
    }

    /// <summary>
    /// Collects the GridView1 postback targets whose control name ends in link, in page order, and
    /// returns the one at row; ElementAt throws for an out-of-range row, including -1 from Row.
    /// </summary>
    static string Target(Browser b, string link, int row = 0) => Regex.Matches(b.Html, "__doPostBack\\(&#39;(GridView1\\$ctl\\d+\\$" + link + ")&#39;").Select(m => m.Groups[1].Value).ElementAt(row);

    /// <summary>The row of server sID in the grid of the last page.</summary>
    static int Row(Browser b, string sID) => Array.IndexOf(Regex.Matches(b.Html, "<tr[^>]*>\\s*<td>([^<]*)</td>").Select(m => m.Groups[1].Value).ToArray(), sID);

    /// <summary>
    /// column is spliced into the SQL as text, so callers pass expressions such as concat(...); a
    /// missing request row reads as null.
    /// </summary>
    static object Request(string sID, string column) => Db.Scalar("select " + column + " from tb_trustShip where sID=@s", ("@s", sID));

    [Fact]
    public void AHostingRequestTakesItsUnitAndIPsAndNeedsACustomerOfTheApplicant()
    {
        var s = new Site();
        var b = Admin();
        // Two of the three IPs are asked for, and the request takes the first free unit, mID 1.
        string sID = Ask(b, s, s.Customer, s.IPs[0], s.IPs[1]);
        Assert.Equal(new[] { "托管服务器申请成功！" }, b.Alerts);
        // uID, mID, rUse and tState are joined with |, as customer|1|use|未处理, so one assertion
        // checks all four.
        Assert.Equal(s.Customer + "|1|" + s.Use + "|未处理", Request(sID, "concat(uID,'|',mID,'|',rUse,'|',tState)"));
        Assert.Equal("已使用", s.Unit(1));
        // IPs 0 and 1 turn 已使用 and IP 2 stays 未使用, and both picked IPs are linked to the server in
        // tb_serverIP.
        Assert.Equal("已使用已使用未使用", "" + s.IPState(0) + s.IPState(1) + s.IPState(2));
        Assert.Equal(2L, Db.Scalar("select count(*) from tb_serverIP where sID=@s", ("@s", sID)));

        string other = Browser.Account("客户", "客户");
        // An empty customer and a customer whose agent is not admin are each refused with their
        // own alert.
        foreach (var (customer, alert) in new[] { ("", "客户不能为空！"), (other, "该客户不存在！或者你不是他的代理人！请先注册或让管理员更改代理人！") })
        {
            Ask(b, s, customer);
            Assert.Equal(new[] { alert }, b.Alerts);
        }
        // Only the first request is stored for this room; the refused attempts add no row.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_trustShip where cRoom=@r", ("@r", s.Room)));
    }

    [Fact]
    public void ARefusedRequestShowsItsReasonAndIsCancelledFreeingItsUnitAndIPs()
    {
        var s = new Site();
        var b = Admin();
        string sID = Ask(b, s, s.Customer, s.IPs[0]);
        b.Get("ServerAdmin/TrustshipApply.aspx");
        Assert.Contains("Reason.aspx?sID=" + sID, b.Html);
        // gone copies b's page and URL but has no session, so its pager postback gets the sign-in
        // alert and shows no rows.
        var gone = new Browser { Html = b.Html, Url = b.Url };
        gone.Post(("__EVENTTARGET", "AspNetPager1"), ("__EVENTARGUMENT", "1"));
        Assert.Equal(new[] { "未登录或超时,请登录！" }, gone.Alerts);
        Assert.DoesNotContain(sID, gone.Html);
        // Selecting the request's grid row opens its configuration page with type=1.
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$" + Row(b, sID)));
        Assert.Contains("ServerPeizhi.aspx?sID=" + sID + "&&type=1", b.Url);

        b.Get("ServerAdmin/Reason.aspx?sID=" + sID);
        // Refusing stores the reason and admin's name and sets both tState and pState to 已拒绝.
        b.Post(("txt_reason", "机位不足"), ("btn_queding", "确定"));
        Assert.Equal(new[] { "拒绝申请成功！" }, b.Alerts);
        Assert.Equal("已拒绝|已拒绝|机位不足|管理员", Request(sID, "concat(tState,'|',pState,'|',jReason,'|',aNameEnd)"));
        b.Get("ServerAdmin/Reason.aspx?sID=" + sID);
        // A second refusal of the same request is blocked.
        b.Post(("txt_reason", "再次"), ("btn_queding", "确定"));
        Assert.Equal(new[] { "该服务器已被处理过，不能进行二次操作！" }, b.Alerts);

        // The applicant's details page shows state, reason and IP; gone gets the sign-in alert
        // instead.
        b.Get("ServerAdmin/showMyApplyDetails.aspx?sID=" + sID);
        Assert.Contains(">已拒绝<", b.Html);
        Assert.Contains("机位不足</textarea>", b.Html);
        Assert.Contains(s.IPs[0], b.Html);
        gone.Get("ServerAdmin/showMyApplyDetails.aspx?sID=" + sID);
        Assert.Equal(new[] { "未登录或超时,请登录！" }, gone.Alerts);
        Assert.DoesNotContain(s.IPs[0], gone.Html);

        b.Get("ServerAdmin/myApply.aspx");
        // LinkButton1 on the refused request cancels it: its row is gone and unit 1 and the IP
        // return to 未使用.
        b.Post(("__EVENTTARGET", Target(b, "LinkButton1", Row(b, sID))));
        Assert.Equal(new[] { "托管服务器" + sID + "的流程因被拒绝而取消！" }, b.Alerts);
        Assert.Null(Request(sID, "tID"));
        Assert.Equal("未使用未使用", "" + s.Unit(1) + s.IPState(0));
    }

    [Fact]
    public void AConfiguredRequestIsCompletedAndAnUnconfiguredOneOnlyEnded()
    {
        var s = new Site();
        var b = Admin();
        string first = Ask(b, s, s.Customer, s.IPs[0]);
        b.Get("ServerAdmin/myApply.aspx");
        b.Post(("__EVENTTARGET", Target(b, "LinkButton1", Row(b, first))));
        // Before configuration, LinkButton1 will not complete the request.
        Assert.Equal(new[] { "该托管服务器未添加配置,无法通过审核！" }, b.Alerts);

        // configured as ServerPeizhi does it: the server is made and the request handled
        Db.Execute("update tb_trustShip set tState='已处理',pState='已处理' where sID=@s", ("@s", first));
        // The hosting server gets unit 1 of the site's cabinet, state 空闲 and lock state ---;
        // completing must turn it to 使用 and the request's pState to 已完成.
        Db.Execute("insert into tb_server(sID,sXingzhi,cRoom,cID,mID,sState,sLockState) values(@s,'托管',@r,@c,1,'空闲','---')", ("@s", first), ("@r", s.Room), ("@c", s.Cabinet));
        b.Get("ServerAdmin/myApply.aspx");
        b.Post(("__EVENTTARGET", Target(b, "LinkButton1", Row(b, first))));
        Assert.Equal(new[] { "托管服务器" + first + "流程顺利完成！服务器状态变为使用状态！" }, b.Alerts);
        Assert.Equal("使用", Db.Scalar("select sState from tb_server where sID=@s", ("@s", first)));
        Assert.Equal("已完成", Request(first, "pState"));

        // A second request takes the next free unit, 2, and IP 1.
        string second = Ask(b, s, s.Customer, s.IPs[1]);
        Assert.Equal("已使用已使用", "" + s.Unit(2) + s.IPState(1));
        b.Get("ServerAdmin/myApply.aspx");
        // The grid's Delete command ends the unconfigured request: its row goes, unit 2 and IP 1
        // are freed, and unit 1 of the completed server stays 已使用.
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Delete$" + Row(b, second)));
        Assert.Equal(new[] { second + "流程已被终止！" }, b.Alerts);
        Assert.Null(Request(second, "tID"));
        Assert.Equal("未使用未使用已使用", "" + s.Unit(2) + s.IPState(1) + s.Unit(1));
    }

    /// <summary>A staff account of a role of its own holding the permissions.</summary>
    static string Staff(params int[] limits)
    {
        // A new role name per call in the technician group, so the permissions added here reach
        // only the account made below.
        string role = "r" + Guid.NewGuid().ToString("N").Substring(0, 9);
        Db.Execute("insert into tb_role(roleName,roleBelong) values(@r,'技术员')", ("@r", role));
        foreach (int l in limits)
        {
            // roleID is found by role name, and each limit adds one tb_roleLimit row; no limits
            // leaves the role without permissions.
            Db.Execute("insert into tb_roleLimit(roleID,limitID) select roleID,@l from tb_role where roleName=@r", ("@r", role), ("@l", l));
        }
        return Browser.Account("技术员", role);
    }

    static Browser As(string aID)
    {
        var b = new Browser();
        b.SignIn(aID);
        return b;
    }

    /// <summary>
    /// Text of the element with the given id up to its first tag; empty when no element matches.
    /// </summary>
    static string Span(Browser b, string id) => Regex.Match(b.Html, "id=\"" + id + "\">([^<]*)<").Groups[1].Value;

    [Fact]
    public void AClaimableServerIsClaimedOnceAndItsPasswordShownToItsHolderAndServerAdmins()
    {
        var s = new Site();
        // noProduct gets a plan that no product has, while the product added next matches sID's
        // plan.
        string sID = s.Server(1), noProduct = s.Server(2);
        Db.Execute("update tb_server set sPeizhi='无产品' where sID=@s", ("@s", noProduct));
        Db.Execute("insert into tb_products(pName,pType,pCfg,pRoom) values(@r,'租用',@r,@r)", ("@r", s.Room));
        Db.Execute("insert into tb_sPassword(sID,sPwd) values(@s,'PW1')", ("@s", sID));
        // holder and other have separate roles with the same permission, so the claim race is
        // between equals.
        string holder = Staff(26), other = Staff(26);
        // pzhi carries sID's plan, the room name, escaped for the query string.
        string page = "ServerAdmin/Serverlock.aspx?sID=" + sID + "&pzhi=" + Uri.EscapeDataString(s.Room);

        var b = As(holder);
        b.Get(page);
        Assert.Equal("可领取|******", Span(b, "lbl_state") + "|" + Span(b, "lbl_pwd"));
        // Claiming locks the server to the holder with a tb_sLock row, records a product order for
        // the holder, and redirects to showLockPwd.aspx showing the password.
        b.Post(("btn_suoding", "领取"));
        Assert.Contains("showLockPwd.aspx?sID=" + sID, b.Url);
        Assert.Contains("value=\"PW1\"", b.Html);
        Assert.Equal("锁定" + holder, Db.Scalar("select concat(s.sLockState,l.oID) from tb_server s join tb_sLock l on l.sID=s.sID where s.sID=@s", ("@s", sID)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_productOrders where sID=@s and uID=@a", ("@s", sID), ("@a", holder)));
        b.Get(page);
        Assert.Equal("已领取|" + holder + "|PW1", Span(b, "lbl_state") + "|" + Span(b, "lbl_aID") + "|" + Span(b, "lbl_pwd"));

        var o = As(other);
        o.Get(page);
        Assert.Equal("已领取|******", Span(o, "lbl_state") + "|" + Span(o, "lbl_pwd"));
        // A second claim is refused naming the holder, and no second lock row appears.
        o.Post(("btn_suoding", "领取"));
        Assert.Equal(new[] { "服务器被" + holder + "抢了！" }, o.Alerts);
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_sLock where sID=@s", ("@s", sID)));
        o.Get(page);
        // Another staff member cannot show the password of a server locked to someone else, but
        // admin gets it in an alert.
        o.Post(("__EVENTTARGET", "lbtn_showPwd"));
        Assert.Equal(new[] { "该服务器器已被" + holder + "锁定！" }, o.Alerts);
        var a = Admin();
        a.Get(page);
        a.Post(("__EVENTTARGET", "lbtn_showPwd"));
        Assert.Equal(new[] { "服务器" + sID + "的密码：PW1" }, a.Alerts);

        o.Get("ServerAdmin/Serverlock.aspx?sID=" + noProduct + "&pzhi=" + Uri.EscapeDataString("无产品"));
        // With no product matching the plan, the claim is refused and the lock state stays 领取.
        o.Post(("btn_suoding", "领取"));
        Assert.Equal(new[] { "对不起没有找到与您选中的机器相同配置的产品！" }, o.Alerts);
        Assert.Equal("领取", Db.Scalar("select sLockState from tb_server where sID=@s", ("@s", noProduct)));
    }

    [Fact]
    public void AClaimIsApprovedOnlyOnceItsServerIsTaken()
    {
        var s = new Site();
        // Locked to admin with a tb_sLock row but still 空闲, the server is not yet taken, so
        // approval is refused.
        string sID = s.Server(1, "空闲", "锁定");
        Db.Execute("insert into tb_sLock(sID,oID,oName) values(@s,'admin','管理员')", ("@s", sID));
        var b = Admin();
        b.Get("ServerAdmin/ServerLockShenhe.aspx");
        b.Post(("__EVENTTARGET", Target(b, "lbtn_shenhe", Row(b, sID))));
        Assert.Equal(new[] { "该服务器还未确认领取！无法完成审核！" }, b.Alerts);

        // Once the server is 使用 with lock state ---, approval removes the lock row and logs one
        // 服务器领取 operation.
        Db.Execute("update tb_server set sState='使用',sLockState='---' where sID=@s", ("@s", sID));
        b.Get("ServerAdmin/ServerLockShenhe.aspx");
        b.Post(("__EVENTTARGET", Target(b, "lbtn_shenhe", Row(b, sID))));
        Assert.Equal(new[] { "审核完成！" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_sLock where sID=@s", ("@s", sID)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where cType='服务器领取' and oContent=@c", ("@c", sID + "通过审核")));
    }

    [Fact]
    public void PasswordsAreSetWithARandomValueThenChanged()
    {
        var s = new Site();
        string first = s.Server(1), second = s.Server(2);
        var b = Admin();
        b.Get("ServerAdmin/ServerPassword.aspx");
        b.Post(("ddl_type", "机房"), ("txt_value", s.Room), ("btn_search", "查询"));
        // The room search lists both servers in creation order; the regex keeps only this site's
        // IDs.
        Assert.Equal(new[] { first, second }, Regex.Matches(b.Html, "<td>(" + s.Head + "\\d{4})</td>").Select(m => m.Groups[1].Value));

        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$0"));
        Assert.Equal(first, Span(b, "lbl_sID"));
        b.Post(("__EVENTTARGET", "lbtn_updatePwd"));
        // lbtn_updatePwd fills txt_sPwd with ten digits or capital letters, and saving stores
        // exactly that value.
        string random = Regex.Match(b.Html, "value=\"([0-9A-Z]{10})\" name=\"txt_sPwd\"").Groups[1].Value;
        Assert.NotEqual("", random);
        b.Post(("btn_update", "保存"));
        Assert.Equal(new[] { "密码修改成功！" }, b.Alerts);
        Assert.Equal(random, Db.Scalar("select sPwd from tb_sPassword where sID=@s", ("@s", first)));

        b.Get("ServerAdmin/ServerPassword.aspx");
        b.Post(("ddl_type", "服务器编号"), ("txt_value", first), ("btn_search", "查询"));
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$0"));
        Assert.Contains("value=\"" + random + "\"", b.Html);
        b.Post(("txt_sPwd", "NEW"), ("btn_update", "保存"));
        Assert.Equal("NEW", Db.Scalar("select sPwd from tb_sPassword where sID=@s", ("@s", first)));
        // The second save, to NEW, makes two 服务器密码 log entries for the server, and the untouched
        // server has no stored password.
        Assert.Equal(2L, Db.Scalar("select count(*) from tb_operate where cType='服务器密码' and oContent like concat(@s,'%')", ("@s", first)));
        Assert.Null(Db.Scalar("select sPwd from tb_sPassword where sID=@s", ("@s", second)));
        // A password containing & is put in directly and must survive a save through the page
        // field unchanged.
        Db.Execute("update tb_sPassword set sPwd='A&B' where sID=@s", ("@s", first));
        b.Get("ServerAdmin/ServerPassword.aspx");
        b.Post(("ddl_type", "服务器编号"), ("txt_value", first), ("btn_search", "查询"));
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$0"));
        b.Post(("btn_update", "保存"));
        Assert.Equal("A&B", Db.Scalar("select sPwd from tb_sPassword where sID=@s", ("@s", first)));
    }

    [Fact]
    public void ServersInMaintenanceAreTakenBackOneByOne()
    {
        var s = new Site();
        string first = s.Server(1, "维护", "---"), second = s.Server(2, "维护", "---");
        var b = Admin();
        b.Get("ServerAdmin/ServerReceive.aspx");
        foreach (string sID in new[] { first, second })
        {
            // The row index is found among the server IDs of the lbtn_sID links on the current
            // page and recomputed each pass, since every Edit removes a row.
            int row = Regex.Matches(b.Html, "lbtn_sID_\\d+\"[^>]*>([^<]*)</a>").Select(m => m.Groups[1].Value).ToList().IndexOf(sID);
            b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Edit$" + row));
            // Edit on that row returns the server to 空闲 with lock state 领取 and drops it from the
            // list.
            Assert.Equal("空闲领取", Db.Scalar("select concat(sState,sLockState) from tb_server where sID=@s", ("@s", sID)));
            Assert.DoesNotContain(">" + sID + "<", b.Html);
        }
    }

    [Fact]
    public void WithoutTheEndPermissionOnlyOnesOwnRequestsAreListedAndNoneEnded()
    {
        var s = new Site();
        // The staff account is the customer's agent, so it may file requests for that customer.
        string staff = Staff(26), customer = Browser.Account("客户", "客户", staff);
        var b = As(staff);
        string own = Ask(b, s, customer);
        Assert.Equal(new[] { "托管服务器申请成功！" }, b.Alerts);
        b.Get("ServerAdmin/myApply.aspx");
        // The list holds only the staff's own request, and without the end permission no 终止 action
        // appears.
        Assert.Equal(new[] { own }, Regex.Matches(b.Html, "<tr[^>]*>\\s*<td>([^<]*)</td>").Select(m => m.Groups[1].Value));
        Assert.DoesNotContain("终止", b.Html);

        // A staff account with no permissions is refused at the request page.
        var none = As(Staff());
        none.Get("ServerAdmin/serverTrustship.aspx");
        Assert.Equal(new[] { "您没有服务器申请与领取权限！" }, none.Alerts);
        // Removing the role's permissions takes effect on the next page load: the list is refused
        // and the request hidden.
        Db.Execute("delete from tb_roleLimit where roleID=(select roleID from tb_admin where aID=@a)", ("@a", staff));
        b.Get("ServerAdmin/myApply.aspx");
        Assert.Equal(new[] { "您没有服务器申请与领取权限！" }, b.Alerts);
        Assert.DoesNotContain(own, b.Html);
    }
}
