/*
 * Drives the product pages end to end through a signed-in Browser, then checks the alerts, the
 * rendered HTML and the rows that Db finds afterwards. Each test seeds its own rooms, products,
 * accounts and servers under random IDs from NewID, so no test depends on another test's data. The
 * helpers build on one another: Room gives stock, Product sells from a room, Customer funds an
 * account, Server rents a server to it, and UserProduct ties a product, account and server
 * together. Postbacks name a control in __EVENTTARGET or post a button's value. GridView rows are
 * addressed as ctl02 for the first row and ctl03 for the second.
 */
using System.Text.RegularExpressions;

/// <summary>Products: define, configure, price, list, sell, renew and take back.</summary>
public class ProductTests
{
    /// <summary>
    /// Returns a fresh browser signed in as admin. The permission test at the end signs in a
    /// technician instead and expects the same pages to be refused.
    /// </summary>
    static Browser Admin()
    {
        var b = new Browser();
        b.SignIn("admin");
        return b;
    }

    /// <summary>
    /// An ID is "p" plus the first 9 hex digits of a GUID, 10 characters in all, so names and keys
    /// from one run cannot collide with another run's. Tests can therefore find their own rows by
    /// exact match or by prefix.
    /// </summary>
    static string NewID() => "p" + System.Guid.NewGuid().ToString("N").Substring(0, 9);

    /// <summary>A room with three free positions and two free IPs.</summary>
    static string Room()
    {
        string room = NewID();
        Db.Execute("insert into tb_mRoom(cRoom,sIDhead) values(@r,'PT')", ("@r", room));
        // These are three positions in one cabinet. The stock line on the search and details pages
        // is expected to report them as 机位:3.
        Db.Execute("insert into tb_DetailsCabinet(cRoom,cID,mID) values(@r,'C1',1),(@r,'C1',2),(@r,'C1',3)", ("@r", room));
        // The IP addresses are the room ID with .1 and .2 appended, so they stay unique per room.
        Db.Execute("insert into tb_IP(ip,cRoom) values(concat(@r,'.1'),@r),(concat(@r,'.2'),@r)", ("@r", room));
        return room;
    }

    static int Product(string name, string type, string room, int price = 300, string allot = "3个月", string ip = "1个")
    {
        // The insert and last_insert_id run in one batch, so the returned value is this product's
        // productID. The defaults are 300 per 3个月 with 1个 IP; the renewal tests turn that price
        // into a monthly rate.
        return System.Convert.ToInt32(Db.Scalar("insert into tb_products(pName,pType,pPrice,pPriceAllot,pRoom,pIP) values(@n,@t,@p,@a,@r,@i); select last_insert_id()",
            ("@n", name), ("@t", type), ("@p", price), ("@a", allot), ("@r", room), ("@i", ip)));
    }

    /// <summary>A customer-group account whose role holds every permission, with money.</summary>
    static string Customer(int money)
    {
        // Purchases and renewals deduct from the tb_userDetails balance, so Customer(0) gives an
        // account that can afford nothing.
        string aID = Browser.Account("客户", "系统管理员");
        Db.Execute("insert into tb_userDetails(aID,uMoney) values(@a,@m)", ("@a", aID), ("@m", money));
        return aID;
    }

    static int UserProduct(int productID, string aID, string sID, int days)
    {
        // Inserts a 租赁 product bought now at trade price 300. Days sets expiryDay relative to now,
        // so -1 gives an already expired product. sID may be null or empty when the product has no
        // server.
        return System.Convert.ToInt32(Db.Scalar("insert into tb_userProduct(productID,aID,sID,pType,uTradePrice,buyDate,expiryDay) values(@p,@a,@s,'租赁',300,now(),now()+interval @d day); select last_insert_id()",
            ("@p", productID), ("@a", aID), ("@s", sID), ("@d", days)));
    }

    static string Server(string aID)
    {
        string sID = NewID();
        // The server is rented, in use and unlocked (---), and tb_userServer links it to the
        // account. The reclaim tests expect both the state and this link to change.
        Db.Execute("insert into tb_server(sID,sXingzhi,sState,sLockState) values(@s,'租赁','使用','---')", ("@s", sID));
        Db.Execute("insert into tb_userServer(sID,aID) values(@s,@a)", ("@s", sID), ("@a", aID));
        return sID;
    }

    [Fact]
    public void InsertProductTakesTheStandardPlansPartsAndAddsTheRenewalPrice()
    {
        string room = Room(), plan = NewID(), name = NewID();
        string[] types = { "机箱", "电源", "主板", "CPU", "CPU散热风扇", "内存", "硬盘" };
        foreach (var t in types)
        {
            // Stocks ten of each part type in the room, each model named as its type plus the room
            // ID. The standard plan below refers to the parts by those model names.
            Db.Execute("insert into tb_peijian(cRoom,pType,pXinghao,pTotal,pNotUse) values(@r,@t,concat(@t,@r),10,10)", ("@r", room), ("@t", t));
        }
        // Listed first: it is applied by choosing it all the same.
        Db.Execute("insert into tb_BZpeizhi(bID,bPeizhi,JXxh,JXsl,ZBxh,ZBsl,DYxh,DYsl,CPUxh,CPUsl,FSxh,FSsl,NCxh,NCsl,YPxh,YPsl) select least(min(bID),0)-1,@b,concat('机箱',@r),1,concat('主板',@r),1,concat('电源',@r),1,concat('CPU',@r),2,concat('CPU散热风扇',@r),2,concat('内存',@r),4,concat('硬盘',@r),2 from tb_BZpeizhi",
            ("@b", plan), ("@r", room));
        var b = Admin();
        b.Get("ProductAdmin/InsertProduct.aspx");
        // Choosing the plan posts back and fills the part dropdowns from it. The memory dropdown
        // showing 内存+room selected proves the plan was applied.
        b.Post(("__EVENTTARGET", "ddl_sPeizhi"), ("ddl_sPeizhi", plan));
        Assert.Contains("<option selected=\"selected\" value=\"内存" + room + "\">", b.Html);
        // 1年 is stored as 12个月, and the memory model and its count of 4 come from the plan. A
        // successful add also writes an add-on renewal row at the sale price of 500 for the same
        // term.
        b.Post(("txt_productName", name), ("txt_price", "500"), ("txt_PrimePrice", "400"), ("ddl_pPriceAllot", "1年"), ("ddl_cRoom", room), ("ddl_IP", "2个"), ("btn_next", "添加"));
        Assert.Equal(new[] { "产品添加成功！" }, b.Alerts);
        Assert.Equal("12个月|内存" + room + "|4|2个|" + plan, Db.Scalar("select concat_ws('|',pPriceAllot,pMemory,pMemoryNum,pIP,pCfg) from tb_products where pName=@n", ("@n", name)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_apendProduct where proApName=@n and proApPrice=500 and proTlimit='12个月'", ("@n", name)));

        // The page is still in its state after the add, and an empty name is refused.
        b.Post(("txt_productName", ""), ("btn_next", "添加"));
        Assert.Equal(new[] { "产品名称不能为空！" }, b.Alerts);
        // Switching the type to IP moves the room choice to ddl_ipCroom. A count of 0个 IPs is
        // refused; 2个 is then stored together with the room.
        b.Post(("__EVENTTARGET", "ddl_pType"), ("ddl_pType", "IP"));
        b.Post(("txt_productName", name + "ip"), ("txt_price", "50"), ("txt_PrimePrice", "40"), ("ddl_ipCroom", room), ("ddl_IP", "0个"), ("btn_next", "添加"));
        Assert.Equal(new[] { "IP个数不能为0！" }, b.Alerts);
        b.Post(("txt_productName", name + "ip"), ("txt_price", "50"), ("txt_PrimePrice", "40"), ("ddl_ipCroom", room), ("ddl_IP", "2个"), ("btn_next", "添加"));
        Assert.Equal(room + "|2个", Db.Scalar("select concat(pRoom,'|',pIP) from tb_products where pName=@n and pType='IP'", ("@n", name + "ip")));
    }

    [Fact]
    public void SearchProductFindsTogglesTheShelfAndDeletes()
    {
        string room = Room(), name = NewID();
        // The rental takes 2个 IPs and the room has two free IPs. With these numbers the stock line
        // is expected to read IP:1, next to three positions and no parts.
        int rent = Product(name + "a", "租赁", room, ip: "2个"), ip = Product(name + "b", "IP", room);
        var b = Admin();
        b.Get("ProductAdmin/SearchProduct.aspx");
        b.Post(("ddl_type", "产品名称"), ("txt_value", name), ("btn_chaxun", "查询"));
        Assert.Contains(">配件:0 机位:3 IP:1<", b.Html);
        Assert.Contains(">2<", b.Html);
        // Both products match the name prefix, so each gets its own details link.
        Assert.Equal(2, Regex.Matches(b.Html, "showProductDetails.aspx\\?pID=").Count);

        // The second row (ctl03) is expected to be the rental, so the IP product is listed first.
        // Toggling the rental sets its state to 下架.
        b.Post(("__EVENTTARGET", "GridView1$ctl03$lbtn_updateState"));
        Assert.Equal(new[] { "此产品状态修改成功！" }, b.Alerts);
        Assert.Equal("下架", Db.Scalar("select pState from tb_products where productID=@p", ("@p", rent)));
        // The 下架 filter leaves only the rental. It is marked as off the shelf, and its toggle now
        // offers 上架.
        b.Post(("ddl_pState", "下架"), ("btn_chaxun", "查询"));
        Assert.Single(Regex.Matches(b.Html, "showProductDetails.aspx\\?pID="));
        Assert.Contains("<font color=red>已下架</font>", b.Html);
        Assert.Contains(">上架</a>", b.Html);

        // Under that filter the first row is the rental. Deleting it must leave the IP product and
        // log a 删除 record naming the product number.
        b.Post(("__EVENTTARGET", "GridView1$ctl02$lbtn_delete"));
        Assert.Equal(new[] { "此产品删除成功！" }, b.Alerts);
        // The IP product was inserted after the rental, so it has the higher ID. The max over both
        // IDs equals ip exactly when the IP product survived.
        Assert.Equal(ip, System.Convert.ToInt32(Db.Scalar("select max(productID) from tb_products where productID in (@a,@b)", ("@a", rent), ("@b", ip))));
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_products where productID=@a", ("@a", rent)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where oType='删除' and oContent=concat('产品编号:',@a)", ("@a", rent)));
    }

    [Fact]
    public void AddProductReusesAMatchingConfigurationOrStoresANewOne()
    {
        string room = Room(), name = NewID();
        var ids = new System.Collections.Generic.List<string>();
        // Creates one part for each type ID from 1 to 7. ids[i] pairs with inputs[i], so type 6
        // goes to nc_input and type 7 to yp_input.
        for (int t = 1; t <= 7; t++)
        {
            ids.Add(Db.Scalar("insert into tb_parts(pTypeID,configType,configParam) values(@t,'件',@m); select last_insert_id()", ("@t", t), ("@m", name + t)).ToString());
        }
        string[] inputs = { "jx_input", "zb_input", "dy_input", "cpu_input", "fs_input", "nc_input", "yp_input" };
        // Listed first, a comma in its name: it is applied by choosing it all the same.
        int cfID = System.Convert.ToInt32(Db.Scalar("insert into tb_config(cfID,cfName,pBox,pMainboard,pPower,pCPU,pCPUFan,pMemory,pHD) select least(min(cfID),0)-1,@n,@1,@2,@3,@4,@5,@6,@7 from tb_config; select cfID from tb_config where cfName=@n",
            ("@n", name + ",1"), ("@1", ids[0] + ","), ("@2", ids[1] + ","), ("@3", ids[2] + ","), ("@4", ids[3] + ","), ("@5", ids[4] + ","), ("@6", ids[5] + ","), ("@7", ids[6] + ",")));
        var b = Admin();
        b.Get("ProductAdmin/AddProduct.aspx");
        // Choosing the config renders each of its parts as an additem script call. Part type 6
        // lands in the memory list ncs under nc_input.
        b.Post(("__EVENTTARGET", "ddl_sPeizhi"), ("ddl_sPeizhi", cfID.ToString()));
        Assert.Contains("additem('ncs','件--" + name + "6','" + ids[5] + "','nc_input');", b.Html);

        // IP 2 and allot 6 are stored as 2个 and 6个月. Part inputs are comma-terminated ID lists,
        // the same form tb_config holds.
        var fields = new System.Collections.Generic.List<(string, string)> { ("txt_productName", name), ("txt_price", "600"), ("txt_PrimePrice", "500"), ("ddl_cRoom", room), ("ddl_IP", "2"), ("ddl_pPriceAllot", "6"), ("btn_next", "添加") };
        for (int i = 0; i < 7; i++) fields.Add((inputs[i], ids[i] + ","));
        b.Post(fields.ToArray());
        Assert.Equal(new[] { "添加租赁产品成功!" }, b.Alerts);
        // The posted parts match the seeded config field for field, so the product reuses that
        // cfID and no new config is stored. The state is expected to be 上架.
        Assert.Equal(cfID + "|6个月|2个|" + room + "|上架", Db.Scalar("select concat_ws('|',cfID,pPriceAllot,pIP,pRoom,pState) from tb_products where pName=@n", ("@n", name)));

        b.Get("ProductAdmin/AddProduct.aspx");
        fields[0] = ("txt_productName", name + "x");
        // A second yp_input is appended, listing the hard disk twice. The assertion expects a
        // config whose pHD is that doubled list, named 产品:name x(配置), so a config of this form is
        // stored for a part list no existing config matches.
        fields.Add(("yp_input", ids[6] + "," + ids[6] + ","));
        b.Post(fields.ToArray());
        Assert.Equal("产品:" + name + "x(配置)", Db.Scalar("select c.cfName from tb_products p join tb_config c on c.cfID=p.cfID and c.pHD=@h where p.pName=@n", ("@n", name + "x"), ("@h", ids[6] + "," + ids[6] + ",")));

        b.Get("ProductAdmin/AddProduct.aspx");
        // Only a chassis is posted. The power-supply alert is expected even though the mainboard
        // is also missing.
        b.Post(("txt_productName", name), ("txt_price", "1"), ("txt_PrimePrice", "1"), ("jx_input", "1,"), ("btn_next", "添加"));
        Assert.Equal(new[] { "至少要添加1个电源！" }, b.Alerts);
    }

    [Fact]
    public void AddProductAddsHostingAndIPProductsInTheirRooms()
    {
        string room = Room(), ipRoom = Room(), name = NewID();
        var b = Admin();
        b.Get("ProductAdmin/AddProduct.aspx");
        // A 托管 product takes a rack height instead of parts. ddl_IP 1 and ddl_pPriceAllot 3 become
        // 1个 and 3个月.
        b.Post(("__EVENTTARGET", "ddl_pType"), ("ddl_pType", "托管"));
        b.Post(("txt_productName", name + "t"), ("txt_price", "100"), ("txt_PrimePrice", "80"), ("ddl_cRoom", room), ("ddl_mHeight", "2U"), ("ddl_IP", "1"), ("ddl_pPriceAllot", "3"), ("btn_next", "添加"));
        Assert.Equal(room + "|2U|1个|3个月", Db.Scalar("select concat_ws('|',pRoom,pTableHeight,pIP,pPriceAllot) from tb_products where pName=@n and pType='托管'", ("@n", name + "t")));

        b.Get("ProductAdmin/AddProduct.aspx");
        // An IP product is placed by ddl_ipCroom, here a second room, and 4 is stored as 4个.
        b.Post(("__EVENTTARGET", "ddl_pType"), ("ddl_pType", "IP"));
        b.Post(("txt_productName", name + "i"), ("txt_price", "30"), ("txt_PrimePrice", "20"), ("ddl_ipCroom", ipRoom), ("ddl_IP", "4"), ("ddl_pPriceAllot", "1"), ("btn_next", "添加"));
        Assert.Equal(new[] { "添加IP产品成功!" }, b.Alerts);
        Assert.Equal(ipRoom + "|4个|1个月", Db.Scalar("select concat_ws('|',pRoom,pIP,pPriceAllot) from tb_products where pName=@n and pType='IP'", ("@n", name + "i")));
    }

    [Fact]
    public void ProductListPagesThroughTheProductsOnSale()
    {
        string room = Room(), name = NewID();
        Product(name + "a", "托管", room);
        int off = Product(name + "b", "托管", room);
        Product(name + "c", "托管", room);
        // Product b is taken off the shelf, so the on-sale list must skip it.
        Db.Execute("update tb_products set pState='下架' where productID=@p", ("@p", off));
        var b = Admin();
        b.Get("ProductAdmin/productList.aspx");
        // A page size of 1 puts one product on each page, and the newest, c, comes first.
        b.Post(("__EVENTTARGET", "DropDownList1"), ("DropDownList1", "托管"), ("HD_pagesize", "1"));
        Assert.Contains(">" + name + "c<", b.Html);
        // The next page shows a, not b, so off-shelf products take no page.
        b.Post(("__EVENTTARGET", "LB_NextPage"));
        Assert.Contains(">" + name + "a<", b.Html);
        Assert.Contains("viewProduct.aspx?pID=", b.Html);
        // After jumping to the last page, a further next is refused with the last-page alert, and
        // b has never appeared.
        b.Post(("__EVENTTARGET", "LB_LastPage"));
        b.Post(("__EVENTTARGET", "LB_NextPage"));
        Assert.Equal(new[] { "已经是最后一页" }, b.Alerts);
        Assert.DoesNotContain(name + "b<", b.Html);
    }

    [Fact]
    public void ViewProductShowsThePartsAndSellsFromTheBalance()
    {
        string room = Room(), name = NewID(), aID = Customer(500);
        string part = Db.Scalar("insert into tb_parts(pTypeID,configType,configParam) values(6,'内存',@m); select last_insert_id()", ("@m", name)).ToString();
        // The memory part appears twice in the config's comma list, so the view is expected to
        // show two memory lines.
        object cfID = Db.Scalar("insert into tb_config(cfName,pMemory) values(@n,@m); select last_insert_id()", ("@n", name), ("@m", part + "," + part + ","));
        int pID = Product(name, "租赁", room, 300, "3个月", "2个");
        Db.Execute("update tb_products set cfID=@c where productID=@p", ("@c", cfID), ("@p", pID));
        var b = new Browser();
        b.SignIn(aID);
        b.Get("ProductAdmin/viewProduct.aspx?pID=" + pID);
        Assert.Equal(2, Regex.Matches(b.Html, "<div>内存--" + name + "</div>").Count);
        Assert.Contains("<td>" + room + "</td>", b.Html);
        // Buying at 300 from a balance of 500 leaves 200 and stores ips 2 from 2个. The expiry is
        // set more than two months ahead for the 3个月 term, and a finance row records the 300 and
        // the 200 left.
        b.Post(("Button1", "购买"));
        Assert.Contains("alert(\"购买成功!\")", b.Html);
        Assert.Equal("2|200", Db.Scalar("select concat(u.ips,'|',d.uMoney) from tb_userProduct u join tb_userDetails d on d.aID=u.aID where u.aID=@a and u.productID=@p and u.expiryDay > now() + interval 2 month", ("@a", aID), ("@p", pID)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_finance where uID=@a and fMoney=300 and fBalance=200 and fReason=concat('购买产品:',@p,'')", ("@a", aID), ("@p", pID)));
        // 200 is less than the 300 price, so a second purchase is refused.
        b.Post(("Button1", "购买"));
        Assert.Contains("alert(\"你的余额不足!\")", b.Html);
        Db.Execute("update tb_products set pState='下架' where productID=@p", ("@p", pID));
        // Once the product is off the shelf, the off-shelf alert is what is shown, even though the
        // balance would also fall short.
        b.Post(("Button1", "购买"));
        Assert.Contains("alert(\"产品已下架!\")", b.Html);
        // Without a pID the page alerts that no product was found.
        b.Get("ProductAdmin/viewProduct.aspx");
        Assert.Equal(new[] { "未找到产品！" }, b.Alerts);
    }

    [Fact]
    public void ProductDetailsShowStockAndTheServerPasswordOfALiveOrder()
    {
        string room = Room(), sID = NewID();
        int pID = Product(NewID(), "租赁", room, ip: "2个");
        // The password is stored by server ID. The page shows it only when pID, sID and orderID
        // together name a live 已购买 order.
        Db.Execute("insert into tb_sPassword(sID,sPwd) values(@s,'pw-7')", ("@s", sID));
        object live = Db.Scalar("insert into tb_productOrders(productID,sID,orderState) values(@p,@s,'已购买'); select last_insert_id()", ("@p", pID), ("@s", sID));
        object cancelled = Db.Scalar("insert into tb_productOrders(productID,sID,orderState) values(@p,@s,'已撤销'); select last_insert_id()", ("@p", pID), ("@s", sID));
        var b = Admin();
        b.Get("ProductAdmin/showProductDetails.aspx?pID=" + pID + "&sID=" + sID + "&orderID=" + live);
        // There are no parts, three positions and two free IPs, with the product taking 2个. The
        // details stock line reads the same as the search page.
        Assert.Contains("lbl_productKucun\">配件:0 机位:3 IP:1<", b.Html);
        Assert.Contains("lblPwdTxt\">pw-7<", b.Html);
        string other = NewID();
        Db.Execute("insert into tb_sPassword(sID,sPwd) values(@s,'pw-8')", ("@s", other));
        // A live order paired with a different server's sID must not reveal that server's
        // password.
        b.Get("ProductAdmin/showProductDetails.aspx?pID=" + pID + "&sID=" + other + "&orderID=" + live);
        Assert.DoesNotContain("pw-8", b.Html);
        // The right server with a cancelled 已撤销 order also hides the password.
        b.Get("ProductAdmin/showProductDetails.aspx?pID=" + pID + "&sID=" + sID + "&orderID=" + cancelled);
        Assert.DoesNotContain("pw-7", b.Html);
        // Without sID and orderID the password label is not rendered at all.
        b.Get("ProductAdmin/showProductDetails.aspx?pID=" + pID);
        Assert.DoesNotContain("lblPwd\"", b.Html);
        b.Get("ProductAdmin/showProductDetails.aspx");
        Assert.Equal(new[] { "非正常链接！" }, b.Alerts);
    }

    [Fact]
    public void AddOnProductsAreSearchedAndDeleted()
    {
        string name = NewID();
        // Two add-ons share one name, so the search returns two rows.
        Db.Execute("insert into tb_apendProduct(proApName,proApPrice,proTlimit) values(@n,500,'12个月'),(@n,900,'24个月')", ("@n", name));
        var b = Admin();
        b.Get("ProductAdmin/ApProduct.aspx");
        b.Post(("txt_proName", name), ("btn_fined", "查询"));
        Assert.Equal(2, Regex.Matches(b.Html, ">" + name + "<").Count);
        // Deleting the second row leaves one row in the table and one in the grid, so the grid is
        // rebound after the delete.
        b.Post(("__EVENTTARGET", "GridView1$ctl03$lbtn_delete"));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_apendProduct where proApName=@n", ("@n", name)));
        Assert.Single(Regex.Matches(b.Html, ">" + name + "<"));
    }

    [Fact]
    public void UserProductManageSearchesPagesAndReclaimsWithTheServer()
    {
        string room = Room(), aID = Customer(0), sID = Server(aID);
        int pID = Product(NewID(), "租赁", room);
        // Creates fifteen products for one customer: one with the server, expiring in 30 days, and
        // fourteen without a server, expiring in 60.
        int withServer = UserProduct(pID, aID, sID, 30);
        for (int i = 0; i < 14; i++) UserProduct(pID, aID, null, 60);
        var b = Admin();
        b.Get("ProductAdmin/UserProductManage.aspx");
        b.Post(("DropDownList1", "客户"), ("TextBox2", aID), ("Button1", "查询"));
        // The customer search shows 13 rows on page one and the remaining 2 on page two.
        Assert.Equal(13, Regex.Matches(b.Html, "lbl_kehu_\\d+\">" + aID + "<").Count);
        b.Post(("__EVENTTARGET", "GridViewP"), ("__EVENTARGUMENT", "Page$2"));
        Assert.Equal(2, Regex.Matches(b.Html, "lbl_kehu_\\d+\">" + aID + "<").Count);
        b.Post(("__EVENTTARGET", "GridViewP"), ("__EVENTARGUMENT", "Page$1"));
        // Back on page one, the first row is expected to be the product with the server.
        // Reclaiming it deletes the product, sets the server to 空闲 with lock state 领取, and removes
        // the customer link.
        b.Post(("__EVENTTARGET", "GridViewP$ctl02$LinkButton1"));
        Assert.Equal(new[] { "成功回收!" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_userProduct where uProductID=@u", ("@u", withServer)));
        Assert.Equal("空闲领取", Db.Scalar("select concat(sState,sLockState) from tb_server where sID=@s", ("@s", sID)));
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_userServer where sID=@s", ("@s", sID)));
    }

    [Fact]
    public void ReceiveProductReclaimsTheSearchedProduct()
    {
        string room = Room(), aID = Customer(0), sID = Server(aID);
        // An expiry of -1 days means the product has already expired. The search marks it in red
        // and asks for confirmation before a reclaim.
        int uID = UserProduct(Product(NewID(), "租赁", room), aID, sID, -1);
        var b = Admin();
        b.Get("Question/ReceiveProduct.aspx");
        b.Post(("DropDownList1", "服务器"), ("TextBox2", sID), ("Button1", "查询"));
        Assert.Contains("<font color=red>已到期</font>", b.Html);
        Assert.Contains("return getDQConfirm()", b.Html);
        b.Post(("__EVENTTARGET", "GridViewP$ctl02$LinkButton1"));
        Assert.Equal(new[] { "成功回收!" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_userProduct where uProductID=@u", ("@u", uID)));
        Assert.Equal("空闲", Db.Scalar("select sState from tb_server where sID=@s", ("@s", sID)));
        // The operation record must begin with 产品编号:uID followed by a space, so a longer ID that
        // shares the prefix cannot match.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where oType='回收' and aName='管理员' and oContent like concat('产品编号:',@u,' %')", ("@u", uID)));
    }

    [Fact]
    public void AProductRemovedBeforeItsReclaimIsToldInThePartialAnswer()
    {
        string room = Room(), aID = Customer(0), sID = Server(aID);
        int pID = Product(NewID(), "租赁", room);
        var b = Admin();
        foreach (string page in new[] { "Question/ReceiveProduct.aspx", "ProductAdmin/UserProductManage.aspx" })
        {
            // Each page gets a fresh expired product. Its row is deleted after the search has
            // rendered it, so the click reclaims a row that no longer exists.
            int uID = UserProduct(pID, aID, sID, -1);
            b.Get(page);
            b.Post(("DropDownList1", "服务器"), ("TextBox2", sID), ("Button1", "查询"));
            Db.Execute("delete from tb_userProduct where uProductID=@u", ("@u", uID));
            // The async postback through UpdatePanel1 gets the partial-page delta response. In
            // that format the alert must come as a scriptStartupBlock entry without script tags.
            b.PostAsync("UpdatePanel1", "GridViewP$ctl02$LinkButton1");
            Assert.Contains("|scriptStartupBlock|ScriptContentNoTags|alert('提示：该产品被移除或不存在');|", b.Html);
            Assert.DoesNotContain("<script>", b.Html);
        }
    }

    [Fact]
    public void RenewalTakesTheMonthlyPriceAndMovesTheExpiry()
    {
        // A plain customer account starts with 700. The product sells at 300 per 3个月, so the
        // monthly renewal rate shown is 300/3 = 100.
        string room = Room(), aID = Browser.Account("客户", "客户");
        Db.Execute("insert into tb_userDetails(aID,uMoney) values(@a,700)", ("@a", aID));
        int uID = UserProduct(Product(NewID(), "租赁", room, 300, "3个月"), aID, NewID(), 30);
        var b = new Browser();
        b.SignIn(aID);
        b.Get("Question/MyProduct.aspx");
        b.Follow("续费价格");
        Assert.Contains("changValue(this,100);", b.Html);
        Assert.Contains("LabelpPriceAllot\">3个月<", b.Html);
        b.Get("Question/MyProduct.aspx");
        b.Follow("续费");
        b.Post(("__EVENTTARGET", "ddl_XfTime"), ("ddl_XfTime", "6"));
        Assert.Contains("lbl_Price\">1800<", b.Html);
        // Renewing 3 months on a 3-month plan at trade price 300 costs 300. The balance goes from
        // 700 to 400, and the expiry moves beyond three months ahead.
        b.Post(("ddl_XfTime", "3"), ("btn_sure", "确认续费"));
        Assert.Equal(new[] { "已成功为产品编号为:" + uID + ",续费:3个月" }, b.Alerts);
        Assert.Equal(400L, System.Convert.ToInt64(Db.Scalar("select uMoney from tb_userDetails where aID=@a", ("@a", aID))));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_userProduct where uProductID=@u and expiryDay > now() + interval 3 month", ("@u", uID)));
        // Twelve months cost more than the 400 left, so the renewal is refused.
        b.Post(("ddl_XfTime", "12"), ("btn_sure", "确认续费"));
        Assert.Equal(new[] { "账户余额不足,请充值!" }, b.Alerts);
        // The charge follows the customer's trade price, not the product price. At 100, three more
        // months cost 100 and leave 300, and the monthly rate on Continuation becomes 100/3 ≈
        // 33.33.
        Db.Execute("update tb_userProduct set uTradePrice=100 where uProductID=@u", ("@u", uID));
        b.Post(("ddl_XfTime", "3"), ("btn_sure", "确认续费"));
        Assert.Equal(300L, System.Convert.ToInt64(Db.Scalar("select uMoney from tb_userDetails where aID=@a", ("@a", aID))));
        b.Get("ProductAdmin/Continuation.aspx?uProductID=" + uID);
        Assert.Contains("changValue(this,33.33", b.Html);
        // A 1个月 product at 300 is expected to price three months at 900.
        b.Get("ProductAdmin/showReceivePro.aspx?uProductID=" + UserProduct(Product(NewID(), "租赁", room, 300, "1个月"), aID, NewID(), 7));
        b.Post(("__EVENTTARGET", "ddl_XfTime"), ("ddl_XfTime", "3"));
        Assert.Contains("lbl_Price\">900<", b.Html);
        // With an unknown uProductID, confirming the renewal alerts that no user or product was
        // found.
        b.Get("ProductAdmin/showReceivePro.aspx?uProductID=0");
        b.Post(("btn_sure", "确认续费"));
        Assert.Equal(new[] { "未找到用户或产品!" }, b.Alerts);
        b.Get("ProductAdmin/Continuation.aspx");
        Assert.Equal(new[] { "产品编号失败!" }, b.Alerts);
    }

    [Fact]
    public void RenewalPricesOfAProductWithoutAServerAreNotAnotherCustomers()
    {
        string room = Room(), aID = Customer(0);
        // This customer's product has no server (null sID). Another customer's product, on a 6个月
        // plan, has an empty sID.
        int uID = UserProduct(Product(NewID(), "租赁", room, 300, "3个月"), aID, null, 30);
        UserProduct(Product(NewID(), "租赁", room, 300, "6个月"), Customer(0), "", 30);
        var b = new Browser();
        b.SignIn(aID);
        b.Get("ProductAdmin/Continuation.aspx?uProductID=" + uID);
        // The page must show an empty plan and no monthly price, not the other customer's 6个月 row.
        Assert.Contains("LabelpPriceAllot\"></span>", b.Html);
        Assert.DoesNotContain("changValue(this,", b.Html);
    }

    [Fact]
    public void ProductPagesRefuseStaffWithoutTheirPermission()
    {
        var b = new Browser();
        // A technician account lacks the product permissions. Each page must answer with the alert
        // for the permission it needs.
        b.SignIn(Browser.Account("技术员", "技术员"));
        (string page, string alert)[] cases =
        {
            ("ProductAdmin/InsertProduct.aspx", "您没有产品管理权限！"),
            ("ProductAdmin/AddProduct.aspx", "您没有产品管理权限！"),
            ("ProductAdmin/SearchProduct.aspx", "您没有产品查询权限！"),
            ("ProductAdmin/ApProduct.aspx", "您没有产品查询权限！"),
            ("ProductAdmin/ProductManage.aspx", "您没有产品查询权限！"),
            ("ProductAdmin/UserProductManage.aspx", "您没有产品查询权限！"),
            ("Question/ReceiveProduct.aspx", "您没有产品查询权限！"),
            ("ProductAdmin/showReceivePro.aspx", "您没有产品续费权限！"),
            ("ProductAdmin/Configs.aspx", "您没有库存查询权限！"),
        };
        foreach (var c in cases)
        {
            b.Get(c.page);
            Assert.Equal(new[] { c.alert }, b.Alerts);
        }
        // Posting the search buttons after a refusal must still render no form, so a postback does
        // not get past the check either.
        foreach (string page in new[] { "ProductAdmin/ProductManage.aspx", "ProductAdmin/SearchProduct.aspx", "ProductAdmin/UserProductManage.aspx", "Question/ReceiveProduct.aspx" })
        {
            b.Get(page);
            b.Post(("btn_chaxun", "查询"), ("Button1", "查询"));
            Assert.DoesNotContain("<form", b.Html);
        }
        // A browser that never signed in gets the timeout alert.
        var guest = new Browser();
        guest.Get("ProductAdmin/MyProduct.aspx");
        Assert.Equal(new[] { "超时！请重新登录！" }, guest.Alerts);
    }
}
