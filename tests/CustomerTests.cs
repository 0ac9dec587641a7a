/*
 * Drives the customer pages through Browser against a live database. Each test builds a fresh Shop
 * whose rows are keyed by random Ids, so parallel or repeated runs never see each other's rooms,
 * servers or customers. A test then signs in, fetches pages, posts form fields or postback events,
 * and checks the alerts, the rendered HTML and the rows read back with Db.Scalar. Buy goes through
 * the product page's first grid row. Bought inserts ownership rows directly, so the configuration
 * tests start from a purchased product without the purchase flow.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Customer self-service: choosing, buying and reserving products, configuring their IPs, one's lists and filings.</summary>
public class CustomerTests
{
    /// <summary>
    /// A room of its own: a cabinet with three positions (1 and 2 hold free servers of the rental
    /// product's plan), five free IPs in its VLAN, parts for the plan, an IP product (2 IPs, 100),
    /// a rental product (1 IP, 300), a hosting product (1 IP, 200), and a customer with money.
    /// </summary>
    class Shop
    {
        /// <summary>
        /// Room is reused as the VLAN of the cabinet and of the IPs, as the plan configuration and
        /// as the part models, so every lookup the pages make by those columns stays inside this
        /// Shop.
        /// </summary>
        public readonly string Room = "r" + Id(), Cabinet = "C" + Id(), Customer = Browser.Account("客户", "客户");
        /// <summary>
        /// Ips is filled in the constructor, once the random network prefix is known.
        /// </summary>
        public readonly string[] Servers = { "Z" + Id(), "Z" + Id() }, Ips;
        /// <summary>
        /// Product ids are assigned by the database and read back after the product rows are
        /// inserted.
        /// </summary>
        public readonly int IP, Rent, Host;

        public Shop(int money = 1000)
        {
            // A random prefix; the five addresses end in .1 to .5 and are unique strings, so no
            // other Shop can hold them.
            string net = "10." + Id() + ".";
            Ips = Enumerable.Range(1, 5).Select(i => net + i).ToArray();
            Db.Execute("insert into tb_userDetails(aID,uMoney) values(@a,@m)", ("@a", Customer), ("@m", money));
            // Positions 1 and 2 are marked used for the two servers placed there below, which
            // leaves position 3 as the only free unit.
            Db.Execute("insert into tb_DetailsCabinet(cRoom,cID,mID,vlan,dcState) values(@r,@c,1,@r,'已使用'),(@r,@c,2,@r,'已使用'),(@r,@c,3,@r,'未使用')", ("@r", Room), ("@c", Cabinet));
            foreach (string ip in Ips)
            {
                Db.Execute("insert into tb_IP(ip,cRoom,ipVlan) values(@i,@r,@r)", ("@i", ip), ("@r", Room));
            }
            // The rental plan needs 1 case and 2 CPUs per server. Five free cases and six free
            // CPUs (7 total, 1 used) allow min(5/1, 6/2) = 3 rentals.
            Db.Execute("insert into tb_peijian(cRoom,pType,pXinghao,pTotal,pNotUse,pUse) values(@r,'机箱',@r,5,5,0),(@r,'CPU',@r,7,6,1)", ("@r", Room));
            Db.Execute("insert into tb_products(pName,pType,pPrice,pPriceAllot,pIP,pRoom,pTable) values(concat(@r,'IP'),'IP',100,'1个月','2个',@r,'10M'),(concat(@r,'托管'),'托管',200,'1年','1个',@r,'100M')", ("@r", Room));
            // pCfg equals Room, the same value the seeded servers carry in sPeizhi, which is what
            // ties these servers to this rental plan.
            Db.Execute("insert into tb_products(pName,pType,pPrice,pPriceAllot,pIP,pRoom,pTable,pCfg,pBox,pBoxNum,pCPU,pCPUNum) values(concat(@r,'租赁'),'租赁',300,'3个月','1个',@r,'100M',@r,@r,1,@r,2)", ("@r", Room));
            // These reads must follow the inserts above. Each room holds one product per type, so
            // each query finds a single id.
            IP = Product("IP");
            Rent = Product("租赁");
            Host = Product("托管");
            // The two servers take positions 1 and 2, matching the cabinet rows marked used above;
            // mID is passed as a string.
            for (int i = 0; i < 2; i++)
            {
                Db.Execute("insert into tb_server(sID,sXingzhi,sPeizhi,cRoom,cID,mID) values(@s,'租赁',@r,@r,@c,@m)", ("@s", Servers[i]), ("@r", Room), ("@c", Cabinet), ("@m", (i + 1).ToString()));
            }
        }

        int Product(string type) => Convert.ToInt32(Db.Scalar("select productID from tb_products where pRoom=@r and pType=@t", ("@r", Room), ("@t", type)));

        /// <summary>
        /// Each call gives a new Browser with its own session, signed in as this Shop's customer.
        /// </summary>
        public Browser SignedIn()
        {
            var b = new Browser();
            b.SignIn(Customer);
            return b;
        }

        /// <summary>
        /// Read fresh on each access, so it reflects charges made by the pages since the last read.
        /// </summary>
        public object Money => Db.Scalar("select uMoney from tb_userDetails where aID=@a", ("@a", Customer));

        /// <summary>
        /// The columns text is spliced into the SQL, so callers can pass expressions such as
        /// concat_ws. Ordering by uProductID descending returns the newest purchase of that
        /// product.
        /// </summary>
        public object Owned(string columns, int productID) => Db.Scalar("select " + columns + " from tb_userProduct where aID=@a and productID=@p order by uProductID desc limit 1", ("@a", Customer), ("@p", productID));

        /// <summary>A product of the customer ready to configure; its uProductID.</summary>
        public string Bought(int productID, string sID, string state, int ips)
        {
            // pType is copied from the product row and expiryDay is set to now. A null sID is
            // stored as DBNull, as IP products have no server.
            Db.Execute("insert into tb_userProduct(productID,aID,sID,pType,state,ips,expiryDay) select productID,@a,@s,pType,@st,@i,now() from tb_products where productID=@p",
                ("@p", productID), ("@a", Customer), ("@s", (object)sID ?? DBNull.Value), ("@st", state), ("@i", ips));
            // Only products tied to a server also give the customer that server through
            // tb_userServer.
            if (sID != null)
            {
                Db.Execute("insert into tb_userServer(sID,aID) values(@s,@a)", ("@s", sID), ("@a", Customer));
            }
            // Because Owned returns the newest row, this is the uProductID just inserted.
            return Owned("uProductID", productID).ToString();
        }
    }

    /// <summary>
    /// Nine hex characters of a new GUID, short enough to fit inside ids, names and addresses.
    /// </summary>
    static string Id() => Guid.NewGuid().ToString("N").Substring(0, 9);

    /// <summary>
    /// ctl02 names the first data row of GridView1, because the header row takes ctl01. Alerts are
    /// joined with "|", so an empty string means none was shown and several alerts stay visible in
    /// one assertion.
    /// </summary>
    static string Buy(Browser b, string page, string button)
    {
        b.Get(page);
        b.Post(("__EVENTTARGET", "GridView1$ctl02$" + button));
        return string.Join("|", b.Alerts);
    }

    /// <summary>
    /// Seeds one Shop, then checks the product list, a two-filter search, the stock shown for each
    /// product type, and the zero stock that follows when a part record is missing.
    /// </summary>
    [Fact]
    public void ProductsAreListedSearchedAndShownWithTheStockLeft()
    {
        var s = new Shop();
        var b = s.SignedIn();
        Assert.Contains("ViewInfo.aspx?pID=" + s.IP + "\">" + s.Room + "IP<", b.Get("Question/ProductList.aspx"));

        b.Get("Question/BuyProduct.aspx");
        // Both filters are ticked: type with the room text and bandwidth with 100M. Only rental
        // and hosting are expected, since the IP product's bandwidth is 10M.
        b.Post(("cbox_type", "on"), ("txtType", s.Room), ("cbox_dk", "on"), ("txtDk", "100M"), ("btnSearch", "搜索"));
        // Both id lists are sorted before comparing, so the order of the result rows doesn't
        // matter.
        Assert.Equal(new[] { s.Rent, s.Host }.OrderBy(p => p), Regex.Matches(b.Html, "ViewInfo.aspx\\?pID=(\\d+)").Select(m => int.Parse(m.Groups[1].Value)).OrderBy(p => p));

        // IP: 5 free IPs, 2 a product; rental: parts for 3 (CPU 6 / 2) but one free position; hosting: one position.
        foreach (var (product, stock) in new[] { (s.IP, "2"), (s.Rent, "1"), (s.Host, "1") })
        {
            b.Get("Question/ViewInfo.aspx?pID=" + product);
            // Whitespace is stripped first, so the pattern matches the stock cell whatever the
            // page's line breaks and indentation.
            Assert.Matches("库存</th>.*<td>" + stock + "</td>", Regex.Replace(b.Html, "\\s+", ""));
            Assert.Contains("FreeServer.aspx?pID=" + product, b.Html);
        }
        // A part the rental needs with no stock record leaves none; a product not on sale shows an empty page.
        Db.Execute("update tb_products set pPower='x',pPowerNum=1 where productID=@p", ("@p", s.Rent));
        b.Get("Question/ViewInfo.aspx?pID=" + s.Rent);
        Assert.Matches("库存</th>.*<td>0</td>", Regex.Replace(b.Html, "\\s+", ""));
        Assert.Contains("选择空闲服务器", b.Get("Question/ViewInfo.aspx?pID=0"));
    }

    /// <summary>
    /// Refused before any search runs, so no Shop data is needed.
    /// </summary>
    [Fact]
    public void ATickedFilterWithoutAWordIsRefusedOnThePage()
    {
        var b = new Browser();
        b.SignIn(Browser.Account("客户", "客户"));
        b.Get("Question/BuyProduct.aspx");
        b.Post(("cbox_type", "on"), ("txtType", ""), ("btnSearch", "搜索"));
        Assert.Equal(new[] { "您填写的信息不能为空!" }, b.Alerts);
    }

    /// <summary>
    /// Traces the balance: 1000 - 100 (IP) - 200 (hosting) = 700. The rental's buy button and the
    /// IP's order button then only add pending orders, so the balance stays at 700.
    /// </summary>
    [Fact]
    public void BuyingAnIPOrHostingProductChargesTheBalanceAndRentingPlacesAnOrder()
    {
        var s = new Shop();
        var b = s.SignedIn();
        Assert.Equal("购买成功!", Buy(b, "Question/ViewInfo.aspx?pID=" + s.IP, "LinkButtonBuy"));
        // An IP purchase stores state 2 and ips 2, taken from the product's two IPs, along with
        // the price paid.
        Assert.Equal("IP 2 2 100", s.Owned("concat_ws(' ',pType,state,ips,uTradePrice)", s.IP));
        Assert.Equal("购买成功!", Buy(b, "Question/ViewInfo.aspx?pID=" + s.Host, "LinkButtonBuy"));
        Assert.Equal("未使用 1", s.Owned("concat_ws(' ',state,ips)", s.Host));
        Assert.Equal(700, s.Money);
        Assert.Equal(2L, Db.Scalar("select count(*) from tb_finance where uID=@a and fOperate='出款' and fReason like '购买产品:%'", ("@a", s.Customer)));

        // Reported as bought, yet no money is taken. The rental shows up as a pending order at its
        // 300 price with its 3-month term and box.
        Assert.Equal("购买成功!", Buy(b, "Question/ViewInfo.aspx?pID=" + s.Rent, "LinkButtonBuy"));
        Assert.Equal("成功：您已经成功定下此物品!", Buy(b, "Question/ViewInfo.aspx?pID=" + s.IP, "LinkButtonOrder"));
        Assert.Equal(700, s.Money);
        // concat_ws skips NULL values, so the IP order, which has no box, ends in just its box
        // count 0.
        Assert.Equal("租赁 300 3个月 " + s.Room + " 1,IP 100 1个月 0", Db.Scalar("select group_concat(concat_ws(' ',pType,oPrice,sDate,pBox,pBoxNum) order by orderID) from tb_productOrders where uID=@a and orderState='待处理'", ("@a", s.Customer)));

        Assert.Contains(s.Room + "托管", b.Get("Question/MyProduct.aspx"));
        Assert.Contains("剩余2个", b.Html);
        // The IP product has no server, so sID is empty; &amp; appears because the link is
        // HTML-encoded in the page.
        Assert.Contains("ConfigProduct.aspx?uProductID=" + s.Owned("uProductID", s.IP) + "&amp;sID=&amp;pType=IP", b.Html);
        Assert.Equal(2, Regex.Matches(b.Get("Question/Orders.aspx"), "待处理").Count);
    }

    /// <summary>
    /// A balance of 150 covers neither the 200 hosting nor the 300 rental. A request that states
    /// price=100 still fails, and afterwards the balance and ownership are unchanged.
    /// </summary>
    [Fact]
    public void BuyingIsRefusedWhenTheBalanceIsShort()
    {
        var s = new Shop(money: 150);
        var b = s.SignedIn();
        Assert.Equal("你的余额不足!", Buy(b, "Question/ViewInfo.aspx?pID=" + s.Host, "LinkButtonBuy"));
        b.Get("Question/manage/Buy_OrderManage.aspx?type=buy&sID=" + s.Servers[0] + "&pID=" + s.Rent + "&price=300");
        Assert.Equal(new[] { "你的余额不足!" }, b.Alerts);
        b.Get("Question/manage/Buy_OrderManage.aspx?type=buy&sID=" + s.Servers[0] + "&pID=" + s.Rent + "&price=100");
        Assert.Equal(new[] { "购买失败!" }, b.Alerts);
        Assert.Equal(150, s.Money);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_userProduct where aID=@a", ("@a", s.Customer)));
    }

    /// <summary>
    /// Covers three paths: ticking servers on FreeServer then ordering or buying them, the direct
    /// Buy_OrderManage links, and a paged list of 14 servers where the total for two servers with
    /// extra IPs and a longer term is checked.
    /// </summary>
    [Fact]
    public void FreeServersAreBoughtByTickingThemOrOneByOneOrReserved()
    {
        var s = new Shop();
        var b = s.SignedIn();
        b.Get("Question/FreeServer.aspx?pID=" + s.Rent);
        Assert.Contains("manage/Buy_OrderManage.aspx?type=Orderbuy&sID=" + s.Servers[1] + "&pID=" + s.Rent + "&price=300", b.Html);
        b.Post(("__EVENTTARGET", "lbtn_tj"));
        Assert.Equal(new[] { "请选择操作项！" }, b.Alerts);
        // The first server listed is the row ctl02 ticks, so its id tells which server the next
        // posts act on.
        string first = Regex.Match(b.Html, "value=\"(Z[0-9a-f]+)\"").Groups[1].Value;
        // The lbtn_tj post with a ticked row comes before the order button, and the same tick is
        // sent again with the order.
        b.Post(("GridView1$ctl02$CheckBox", "on"), ("__EVENTTARGET", "lbtn_tj"));
        b.Post(("GridView1$ctl02$CheckBox", "on"), ("btn_ToOrder", "订购"));
        Assert.Equal(new[] { "订购成功!" }, b.Alerts);
        // The reservation is stored at 300 with one IP, type 订购的, term 1个月 and pending state. Its
        // term differs from the product's 3个月.
        Assert.Equal("300 1个 订购的 1个月 待处理", Db.Scalar("select concat_ws(' ',oPrice,ipNum,oType,sDate,orderState) from tb_productOrders where sID=@s and uID=@a", ("@s", first), ("@a", s.Customer)));

        b.Get("Question/FreeServer.aspx?pID=" + s.Rent);
        // A reserved server is no longer offered as free.
        Assert.DoesNotContain(first, b.Html);
        b.Post(("GridView1$ctl02$CheckBox", "on"), ("__EVENTTARGET", "lbtn_tj"));
        Assert.Contains("lbl_Money\">300<", b.Html);
        b.Post(("GridView1$ctl02$CheckBox", "on"), ("btn_ToBuy", "立即购买"));
        Assert.Equal(new[] { "购买成功!" }, b.Alerts);
        Assert.Equal(700, s.Money);
        string other = s.Servers.Single(x => x != first);
        // The bought server is marked in use with lock state '---', and the rental product waits,
        // unconfigured, with one IP.
        Assert.Equal("使用---", Db.Scalar("select concat(sState,sLockState) from tb_server where sID=@s", ("@s", other)));
        Assert.Equal("未使用 1", s.Owned("concat_ws(' ',state,ips)", s.Rent));
        Assert.Contains(other, b.Get("Question/Servers.aspx"));

        var t = new Shop();
        b = t.SignedIn();
        string buy = "Question/manage/Buy_OrderManage.aspx?type={0}&sID={1}&pID=" + t.Rent + "&price=300";
        // Buying directly by URL charges the balance at once: 1000 - 300 = 700.
        b.Get(string.Format(buy, "buy", t.Servers[0]));
        Assert.Equal(new[] { "购买成功!" }, b.Alerts);
        Assert.Equal(700, t.Money);
        b.Get(string.Format(buy, "Orderbuy", t.Servers[1]));
        // An Orderbuy request redirects to the order list, locks the server and leaves one pending
        // order.
        Assert.EndsWith("Question/Orders.aspx", b.Url);
        Assert.Equal("锁定", Db.Scalar("select sLockState from tb_server where sID=@s", ("@s", t.Servers[1])));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_productOrders where sID=@s and uID=@a and orderState='待处理'", ("@s", t.Servers[1]), ("@a", t.Customer)));
        // The server is now locked, so a second Orderbuy of it fails.
        b.Get(string.Format(buy, "Orderbuy", t.Servers[1]));
        Assert.Equal(new[] { "购买订单失败!" }, b.Alerts);
        Assert.Contains("没有空闲服务器", b.Get("Question/FreeServer.aspx?pID=0"));

        // 14 free servers take two pages; two ticked with 2 IPs each pay both IPs when the term changes.
        var u = new Shop();
        for (int i = 0; i < 12; i++)
        {
            Db.Execute("insert into tb_server(sID,sXingzhi,sPeizhi,cRoom) values(@s,'租赁',@r,@r)", ("@s", "Z" + Id()), ("@r", u.Room));
        }
        // Adds an IP extra price of 50 only when none exists. The price actually in the table is
        // then read, since another run may have set it, and the expected total is computed from
        // it.
        Db.Execute("insert into tb_apendProduct(proApName,proApPrice) select 'IP',50 from dual where not exists(select 1 from tb_apendProduct where proApName='IP')");
        int ipPrice = Convert.ToInt32(Db.Scalar("select proApPrice from tb_apendProduct where proApName='IP' order by id limit 1"));
        b = u.SignedIn();
        b.Get("Question/FreeServer.aspx?pID=" + u.Rent);
        Assert.Equal(13, Regex.Matches(b.Html, "\\$CheckBox\"").Count);
        Assert.Contains("id=\"div_page\"", b.Html);
        // Mimics the pager's own postback. RaisePostBackEvent parses "2" into CurrentPageIndex
        // before PageChanged fires.
        b.Post(("__EVENTTARGET", "AspNetPager1"), ("__EVENTARGUMENT", "2"));
        Assert.Single(Regex.Matches(b.Html, "\\$CheckBox\""));
        b.Get("Question/FreeServer.aspx?pID=" + u.Rent);
        string taken = Regex.Match(b.Html, "value=\"(Z[0-9a-f]+)\"").Groups[1].Value;
        // Rows ctl02 and ctl03 are the first two servers on page 1, and the first of them is the
        // one recorded as taken.
        b.Post(("GridView1$ctl02$CheckBox", "on"), ("GridView1$ctl03$CheckBox", "on"), ("__EVENTTARGET", "lbtn_tj"));
        b.Post(("__EVENTTARGET", "ddl_IpNum"), ("ddl_IpNum", "2"));
        b.Post(("__EVENTTARGET", "ddl_Time"), ("ddl_Time", "3个月"));
        // Two servers at 300 with 2 IPs each under the 3-month term. With the seeded price of 50,
        // the total is 600 + 2 × 50 = 700.
        Assert.Contains("lbl_Money\">" + (600 + 2 * ipPrice) + "<", b.Html);
        // One of them taken by someone else meanwhile: the order is not told as placed.
        Db.Execute("update tb_server set sLockState='锁定' where sID=@s", ("@s", taken));
        b.Post(("btn_ToOrder", "订购"));
        Assert.Equal(new[] { "订购失败!" }, b.Alerts);
    }

    /// <summary>
    /// Captcha checks come first: before ValidateCode.aspx is visited the code counts as expired,
    /// and afterwards 0000 is treated as wrong. The signed-in salesman then buys for the customer
    /// named by hID, while a customer using the same page is refused.
    /// </summary>
    [Fact]
    public void SalesmanBuysForACustomerAfterTheCaptcha()
    {
        var s = new Shop();
        var b = new Browser();
        b.SignIn(Browser.Account("业务员", "业务员"));
        b.Get("Question/helpBuy.aspx?pID=" + s.IP);
        b.Post(("txtUserID", s.Customer), ("txtYz", "0000"), ("ibtnRegister.x", "1"), ("ibtnRegister.y", "1"));
        Assert.Equal(new[] { "验证码已过期!" }, b.Alerts);
        b.Get("ValidateCode.aspx");
        b.Get("Question/helpBuy.aspx?pID=" + s.IP);
        b.Post(("txtUserID", s.Customer), ("txtYz", "0000"), ("ibtnRegister.x", "1"), ("ibtnRegister.y", "1"));
        Assert.Equal(new[] { "验证码错误!" }, b.Alerts);
        // After the wrong code, the page script sends the browser back to the same product's
        // helpBuy page.
        Assert.Contains("location='helpBuy.aspx?pID=" + s.IP + "'", b.Html);
        var customer = new Browser();
        customer.SignIn(Browser.Account("客户", "客户"));
        Assert.Equal("你的权限不够", Buy(customer, "Question/ViewInfoHelp.aspx?pID=" + s.IP + "&hID=" + s.Customer, "LinkButtonBuy"));

        Assert.Equal("购买成功!", Buy(b, "Question/ViewInfoHelp.aspx?pID=" + s.IP + "&hID=" + s.Customer, "LinkButtonBuy"));
        // The charge falls on the customer named by hID: 1000 - 100 = 900. The purchase is stored
        // with IP-product state 2.
        Assert.Equal(900, s.Money);
        Assert.Equal("2", s.Owned("state", s.IP));
        // Marks every part of the room as used, so the helper view shows no rental stock.
        Db.Execute("update tb_peijian set pUse=pTotal where cRoom=@r", ("@r", s.Room));
        b.Get("Question/ViewInfoHelp.aspx?pID=" + s.Rent + "&hID=" + s.Customer);
        Assert.Matches("库存</th>.*<td>0</td>", Regex.Replace(b.Html, "\\s+", ""));
        Assert.Contains("代客户购买", b.Get("Question/ViewInfoHelp.aspx?pID=0"));
    }

    /// <summary>
    /// Bought starts from a rental with one unassigned IP. Configuring it takes cabinet position 3
    /// and one IP. An IP product bought later then adds two more IPs to the same server, three in
    /// all.
    /// </summary>
    [Fact]
    public void RentedServerGetsItsIPsAndThenIPProductsAddMore()
    {
        var s = new Shop();
        string rent = s.Bought(s.Rent, s.Servers[0], "未使用", 1);
        var b = s.SignedIn();
        b.Get("Question/ConfigProduct.aspx?uProductID=" + rent + "&sID=" + s.Servers[0] + "&pType=%E7%A7%9F%E8%B5%81");
        Assert.Contains("LabelsurplusIP\" style=\"color:Red;\">1个<", b.Html);
        b.Post(("__EVENTTARGET", "DropDownListTb"), ("DropDownListTb", s.Cabinet));
        // Option values are ids that differ from the position number shown, so the value whose
        // text is 3 (the free unit) is picked out of the HTML.
        string position = Regex.Match(b.Html, "<option value=\"(\\d+)\">3</option>").Groups[1].Value;
        b.Post(("__EVENTTARGET", "DropDownListTb_Position"), ("DropDownListTb_Position", position));
        // Each ButtonLeft post moves one IP from the free list into the server's list. With one IP
        // left in the product, a second move is refused.
        b.Post(("ListBoxIP", s.Ips[0]), ("ButtonLeft", "<<"));
        b.Post(("ListBoxIP", s.Ips[1]), ("ButtonLeft", "<<"));
        Assert.Equal(new[] { "你只能再分配1个IP!" }, b.Alerts);
        b.Post(("ButtonSConfig", "配置"));
        Assert.Equal(new[] { "配置成功!" }, b.Alerts);
        // After configuration, the rental is marked used with no IPs left, its IP is used, and the
        // server now sits at position 3 of the Shop's cabinet.
        Assert.Equal("已使用 0", s.Owned("concat_ws(' ',state,ips)", s.Rent));
        Assert.Equal("已使用 " + s.Cabinet + " 3", Db.Scalar("select concat_ws(' ',i.ipState,s.cID,s.mID) from tb_serverIP p join tb_IP i on i.ip=p.sIP join tb_server s on s.sID=p.sID where p.sID=@s", ("@s", s.Servers[0])));
        Assert.DoesNotContain("uProductID=" + rent + "&", b.Get("Question/MyProduct.aspx"));

        string ipProduct = s.Bought(s.IP, null, "2", 2);
        b.Get("Question/ConfigProduct.aspx?uProductID=" + ipProduct + "&sID=&pType=IP");
        Assert.EndsWith("ConfigIP.aspx?uProductID=" + ipProduct, b.Url);
        // Select$0 picks the first row of the server grid, which reveals the list of IPs already
        // in use.
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$0"));
        Assert.Contains("ListBoxUseIP", b.Html);
        foreach (string ip in s.Ips.Skip(1).Take(2))
        {
            b.Post(("ListBoxIP", ip), ("ButtonLeft", "<<"));
        }
        b.Post(("ButtonSConfig", "配置"));
        Assert.Equal(new[] { "配置成功!" }, b.Alerts);
        // The IP product moves from state 2 to 0 once both of its IPs are placed.
        Assert.Equal("0", s.Owned("state", s.IP));
        Assert.Equal(3L, Db.Scalar("select count(*) from tb_serverIP where sID=@s", ("@s", s.Servers[0])));
        foreach (string ip in s.Ips.Take(3))
        {
            Assert.Contains(ip, b.Get("Question/ServerList.aspx"));
        }
    }

    /// <summary>
    /// Adds a second cabinet whose only position is free, along with count rows for both cabinets.
    /// The rental's server moves from position 1 of the Shop's cabinet to that position.
    /// </summary>
    [Fact]
    public void ARentedServerMovedToAnotherCabinetFreesItsOldUnitAndBothCountsFollow()
    {
        var s = new Shop();
        string other = "C" + Id();
        Db.Execute("insert into tb_DetailsCabinet(cRoom,cID,mID,vlan,dcState) values(@r,@c,1,@r,'未使用'); insert into tb_cabinet(cRoom,cID,mNum,mNotUse,cState) values(@r,@s,3,1,'已使用'),(@r,@c,1,1,'未使用')",
            ("@r", s.Room), ("@c", other), ("@s", s.Cabinet));
        string rent = s.Bought(s.Rent, s.Servers[0], "未使用", 1);
        var b = s.SignedIn();
        b.Get("Question/ConfigProduct.aspx?uProductID=" + rent + "&sID=" + s.Servers[0] + "&pType=%E7%A7%9F%E8%B5%81");
        b.Post(("__EVENTTARGET", "DropDownListTb"), ("DropDownListTb", other));
        b.Post(("__EVENTTARGET", "DropDownListTb_Position"), ("DropDownListTb_Position", Regex.Match(b.Html, "<option value=\"(\\d+)\">1</option>").Groups[1].Value));
        b.Post(("ListBoxIP", s.Ips[0]), ("ButtonLeft", "<<"));
        b.Post(("ButtonSConfig", "配置"));
        Assert.Equal(new[] { "配置成功!" }, b.Alerts);
        // Ordering by cID=@c puts the Shop's cabinet first, because false sorts before true. Its
        // unit 1 is freed, and the other cabinet's unit 1 is taken.
        Assert.Equal("未使用 已使用", Db.Scalar("select group_concat(dcState order by cID=@c separator ' ') from tb_DetailsCabinet where cRoom=@r and mID=1", ("@r", s.Room), ("@c", other)));
        // The free counts follow the move: the Shop's cabinet goes from 1 to 2 and the other from
        // 1 to 0.
        Assert.Equal("2 0", Db.Scalar("select group_concat(mNotUse order by cID=@c separator ' ') from tb_cabinet where cRoom=@r", ("@r", s.Room), ("@c", other)));
    }

    /// <summary>
    /// A hosted server keeps its position, so configuring it only assigns IPs. Ips[4] is offered,
    /// since the Shop's other IPs are all still free too.
    /// </summary>
    [Fact]
    public void HostedServerGetsIPsAtItsPosition()
    {
        var s = new Shop();
        string host = s.Bought(s.Host, s.Servers[1], "未使用", 1);
        var b = s.SignedIn();
        b.Get("Question/ConfigProduct.aspx?uProductID=" + host + "&sID=" + s.Servers[1] + "&pType=%E6%89%98%E7%AE%A1");
        // ConfigProduct hands hosting products on to ConfigTG, passing the same uProductID and
        // sID.
        Assert.EndsWith("ConfigTG.aspx?uProductID=" + host + "&sID=" + s.Servers[1], b.Url);
        b.Post(("ButtonSConfig", "配置"));
        Assert.Equal(new[] { "你没有选择IP!" }, b.Alerts);
        Assert.Contains("<option value=\"" + s.Ips[4] + "\">", b.Html);
        b.Post(("ListBoxIP", s.Ips[4]), ("ButtonLeft", "<<"));
        b.Post(("ButtonSConfig", "配置"));
        Assert.Equal(new[] { "配置成功!" }, b.Alerts);
        Assert.Equal("已使用 0", s.Owned("concat_ws(' ',state,ips)", s.Host));
        Assert.Equal(s.Ips[4], Db.Scalar("select sIP from tb_serverIP where sID=@s", ("@s", s.Servers[1])));
    }

    /// <summary>
    /// The rental is seeded as already configured, with one IP linked directly in tb_serverIP, so
    /// that IP is available for a filing. The same form is then re-posted to check each refusal.
    /// </summary>
    [Fact]
    public void CustomerAppliesForAFilingOfADomainOnHisIP()
    {
        var s = new Shop();
        s.Bought(s.Rent, s.Servers[0], "已使用", 0);
        Db.Execute("insert into tb_serverIP(sID,sIP) values(@s,@i)", ("@s", s.Servers[0]), ("@i", s.Ips[0]));
        string domain = "z" + Id() + ".cn";
        var b = s.SignedIn();
        b.Get("Question/websites.aspx");
        Assert.Contains(s.Ips[0] + " (" + s.Servers[0] + ")", b.Html);
        (string, string)[] form = { ("dp_iIP", s.Ips[0]), ("txt_iYuming", domain), ("txt_iLYuming", "www." + domain + ",bbs." + domain), ("txt_iCompany", "公司"), ("btn_insert", "提交申请") };
        b.Post(form);
        Assert.Equal(new[] { "网站备案信息已提交申请!" }, b.Alerts);
        // The record stores the first alias as iName, the state 未备案 and the customer as aName.
        Assert.Equal(s.Ips[0] + " www." + domain + " 未备案 " + s.Customer, Db.Scalar("select concat_ws(' ',iIP,iName,bState,aName) from tb_IPYM where iYuming=@d", ("@d", domain)));
        Assert.Contains(domain, b.Get("Question/ApplyBeiAnList.aspx"));

        b.Get("Question/websites.aspx");
        foreach (var (field, value, alert) in new[] { ("txt_iYuming", domain, "该域名已经存在！"), ("txt_iLYuming", "www.other.cn", "域名与来源域名不匹配！"), ("dp_iIP", "", "请选择您的IP!") })
        {
            // Each case re-posts the full form with one field given a second time at its end.
            b.Post(form.Append((field, value)).ToArray());
            Assert.Equal(new[] { alert }, b.Alerts);
        }
    }

    /// <summary>
    /// Checks the extra-price editor. Terms are stored in months (1年 as 12个月, 半年 as 6个月) with
    /// txt_bPrice as the price. A name may not repeat a term or a price, and editing by apID
    /// changes the existing row instead of adding one.
    /// </summary>
    [Fact]
    public void StaffAddPricesOfExtraTermsAndIPsButNoDuplicates()
    {
        string name = "a" + Id();
        var b = new Browser();
        b.SignIn("admin");
        b.Get("Question/ApendProduct.aspx");
        // With hd_Np set to 选择产品, the name comes from txt_product, and an empty one is refused.
        b.Post(("hd_Np", "选择产品"), ("txt_product", ""), ("btn_sure", "确定"));
        Assert.Equal(new[] { "新产品的名称不能为空！" }, b.Alerts);
        b.Post(("hd_Np", "选择产品"), ("txt_product", name), ("ddl_Time", "1年"), ("txt_bPrice", "90"), ("txt_cPrice", "50"), ("btn_sure", "确定"));
        Assert.Equal(new[] { "添加成功！" }, b.Alerts);
        // With hd_Np set to 新添产品, the name comes from ddl_product, and a second term is added
        // under it.
        b.Post(("hd_Np", "新添产品"), ("ddl_product", name), ("ddl_Time", "半年"), ("txt_bPrice", "50"), ("txt_cPrice", "30"), ("btn_sure", "确定"));
        Assert.Equal(new[] { "添加成功！" }, b.Alerts);
        Assert.Equal("12个月 90,6个月 50", Db.Scalar("select group_concat(concat_ws(' ',proTlimit,proApPrice) order by id) from tb_apendProduct where proApName=@n", ("@n", name)));

        b.Post(("hd_Np", "新添产品"), ("ddl_product", name), ("ddl_Time", "1年"), ("txt_bPrice", "95"), ("txt_cPrice", "50"), ("btn_sure", "确定"));
        Assert.Equal(new[] { "不能重复添加同一名称，并且期限相同的产品！" }, b.Alerts);
        // The term 3个月 is new, but price 50 already belongs to this name under 6个月, so the pair is
        // refused.
        b.Post(("hd_Np", "新添产品"), ("ddl_product", name), ("ddl_Time", "3个月"), ("txt_bPrice", "50"), ("txt_cPrice", "30"), ("btn_sure", "确定"));
        Assert.Equal(new[] { "不能重复添加同一名称，并且价格相同的产品！" }, b.Alerts);

        b.Get("Question/ApendProduct.aspx?apID=" + Db.Scalar("select id from tb_apendProduct where proApName=@n and proTlimit='12个月'", ("@n", name)));
        b.Post(("ddl_Time", "1年"), ("txt_bPrice", "95"), ("txt_cPrice", "55"), ("btn_sure", "确定"));
        Assert.Equal(new[] { "添加成功！" }, b.Alerts);
        // The ids are unchanged after the edit, so the 12-month row keeps its first place with its
        // new price of 95.
        Assert.Equal("12个月 95,6个月 50", Db.Scalar("select group_concat(concat_ws(' ',proTlimit,proApPrice) order by id) from tb_apendProduct where proApName=@n", ("@n", name)));
    }

    /// <summary>
    /// The seeded request comes from uID 'c' and has state 已拒绝, which is shown in blue. The row is
    /// deleted after the staff checks, so it doesn't remain in later lists.
    /// </summary>
    [Fact]
    public void HostingRequestsAreListedForStaffWithPermission27()
    {
        string sID = "T" + Id();
        Db.Execute("insert into tb_trustShip(sID,uID,tState) values(@s,'c','已拒绝')", ("@s", sID));
        var b = new Browser();
        b.SignIn("admin");
        b.Get("Question/TrustshipApply.aspx");
        Assert.Contains("<td>" + sID + "</td>", b.Html);
        Assert.Contains("<font color=blue>已拒绝</font>", b.Html);
        // Every row above the seeded one carries one state font tag, so counting those tags before
        // its sID gives its zero-based row index.
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$" + Regex.Matches(b.Html.Substring(0, b.Html.IndexOf(sID)), "<font color").Count));
        Assert.EndsWith("ServerAdmin/ServerPeizhi.aspx?sID=" + sID + "&&type=1", b.Url);
        Db.Execute("delete from tb_trustShip where sID=@s", ("@s", sID));

        var c = new Browser();
        c.SignIn(Browser.Account("客户", "客户"));
        c.Get("Question/TrustshipApply.aspx");
        Assert.Equal(new[] { "您没有服务器托管配置权限！" }, c.Alerts);
    }
}
