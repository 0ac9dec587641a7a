/*
 * Exercises the system settings, export, record, order and finance pages as admin, as a
 * technician, as a salesman or with no session. It checks alerts, HTML and database rows.
 * PendingOrder seeds a customer, product, locked server and unprocessed order, which the order
 * tests then complete, price or search. Tests that change single shared settings put the earlier
 * values back, so later runs start from the same state. A second Browser given a copy of a
 * signed-in page's Html and Url replays a postback with no session, and that replay must be
 * refused or show no records.
 */
using System;

/// <summary>System settings, data export, sign-in and operation records, deleted servers, orders and finance.</summary>
public class RecordTests
{
    static Browser Admin()
    {
        var b = new Browser();
        b.SignIn("admin");
        return b;
    }

    /// <summary>
    /// An ID is "r" plus 9 hex digits of a GUID. The prefix keeps these IDs apart from the ones
    /// ProductTests creates.
    /// </summary>
    static string NewID() => "r" + Guid.NewGuid().ToString("N").Substring(0, 9);

    [Fact]
    public void SmsAccountIsShownAndSaved()
    {
        var b = Admin();
        string name = NewID();
        b.Get("LimitDaohang/Admin/SMS.aspx");
        // After a reload the user name comes back in a value attribute, but the MD5 key is set by
        // a script line. The test checks both forms.
        b.Post(("txt_userName", name), ("txt_MD5", "md5-" + name), ("btn_baocun", "保存"));
        Assert.Equal(new[] { "保存成功!" }, b.Alerts);
        Assert.Equal("md5-" + name, Db.Scalar("select SMSMD5 from tb_SMS where SMSUserName=@n", ("@n", name)));
        b.Get("LimitDaohang/Admin/SMS.aspx");
        Assert.Contains("value=\"" + name + "\"", b.Html);
        Assert.Contains("getElementById('txt_MD5').value='md5-" + name + "'", b.Html);
        // An empty MD5 key is refused even when the user name is given.
        b.Post(("txt_userName", name), ("txt_MD5", ""), ("btn_baocun", "保存"));
        Assert.Equal(new[] { "用户MD5密匙不能为空!" }, b.Alerts);
    }

    [Fact]
    public void MailAccountIsShownAndSaved()
    {
        var b = Admin();
        string account = NewID();
        // The save and the restore below write tb_email without a where clause. The four earlier
        // fields are read here and written back at the end.
        object[] old = { Db.Scalar("select eHost from tb_email"), Db.Scalar("select eAccount from tb_email"), Db.Scalar("select ePwd from tb_email"), Db.Scalar("select eFrom from tb_email") };
        b.Get("LimitDaohang/Admin/Email.aspx");
        b.Post(("txt_eHost", "127.0.0.1"), ("txt_eAccount", account), ("txt_ePwd", "pw-" + account), ("txt_eFrom", account + "@example.com"), ("btn_baocun", "保存"));
        Assert.Equal(new[] { "保存成功!" }, b.Alerts);
        Assert.Equal("pw-" + account, Db.Scalar("select ePwd from tb_email where eAccount=@a and eHost='127.0.0.1' and eFrom=concat(@a,'@example.com')", ("@a", account)));
        b.Get("LimitDaohang/Admin/Email.aspx");
        Assert.Contains("value=\"" + account + "\"", b.Html);
        Assert.Contains("getElementById('txt_ePwd').value='pw-" + account + "'", b.Html);
        // An empty host is refused even though a password is posted.
        b.Post(("txt_eHost", ""), ("txt_ePwd", "x"), ("btn_baocun", "保存"));
        Assert.Equal(new[] { "STMP服务器地址不能为空!" }, b.Alerts);
        Db.Execute("update tb_email set eHost=@h,eAccount=@a,ePwd=@p,eFrom=@f", ("@h", old[0]), ("@a", old[1]), ("@p", old[2]), ("@f", old[3]));
    }

    [Fact]
    public void SystemSettingsAreShownAndSavedWithTheOperationRecord()
    {
        var b = Admin();
        string record = NewID();
        b.Get("LimitDaohang/Admin/ToSetSystem.aspx");
        // Verification is expected to start on option 1, which the end of this test restores.
        Assert.Contains("name=\"yanzheng\" value=\"rbtn_yanzheng1\" checked=\"checked\"", b.Html);
        // Option 2 stores 否 for admin. The record ID is saved, and a 系统设置 operation record
        // mentions it.
        b.Post(("txt_recordID", record), ("yanzheng", "rbtn_yanzheng2"), ("btn_baocun", "保存"));
        Assert.Equal(new[] { "系统设置成功！" }, b.Alerts);
        Assert.Equal("否", Db.Scalar("select yType from tb_yanzheng where aID='admin'"));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_systemSet where recordID=@r", ("@r", record)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where cType='系统设置' and oContent like concat('%',@r,'%')", ("@r", record)));
        b.Get("LimitDaohang/Admin/ToSetSystem.aspx");
        Assert.Contains("value=\"" + record + "\"", b.Html);
        // Saving option 1 again sets 是, so the next run starts from the checked state asserted
        // above.
        b.Post(("txt_recordID", ""), ("yanzheng", "rbtn_yanzheng1"), ("btn_baocun", "保存"));
        Assert.Equal("是", Db.Scalar("select yType from tb_yanzheng"));
    }

    [Fact]
    public void PagesRefuseStaffWithoutTheirPermission()
    {
        var b = new Browser();
        b.SignIn(Browser.Account("技术员", "技术员"));
        foreach (var (page, alert) in new[] {
            ("LimitDaohang/Admin/Email.aspx", "您没有系统设置权限！"), ("LimitDaohang/Admin/ToSetSystem.aspx", "您没有系统设置权限！"),
            ("SystemAdmin/DataOutPut.aspx", "您没有数据导出权限！"), ("RecordAdmin/SearchLoginRecord.aspx", "您没有日常管理权限！"),
            ("RecordAdmin/orderRecord.aspx", "您没有订单查询权限！"), ("FinanceSystem/AdminFinance.aspx", "您没有财务出入登记权限！"),
            ("FinanceSystem/SearchFinance.aspx", "您没有财务查询权限！") })
        {
            b.Get(page);
            Assert.Equal(new[] { alert }, b.Alerts);
        }
    }

    [Fact]
    public void DataExportNeedsTheDatabaseAccountAndDownloadsTheTable()
    {
        string aID = Browser.Account("客户", "客户");
        var b = Admin();
        b.Get("SystemAdmin/DataOutPut.aspx");
        // Export asks for a database account, and a wrong password is refused with the failure
        // alert.
        b.Post(("txt_uID", "hosting"), ("txt_pwd", "wrong"), ("ddl_table", "tb_admin"), ("btn_daochu", "导出"));
        Assert.Equal(new[] { "注意：数据导出失败！用户名或密码错误！" }, b.Alerts);
        b.Post(("txt_uID", "hosting"), ("txt_pwd", "hosting"), ("ddl_table", "tb_admin"), ("btn_daochu", "导出"));
        // Success returns the table as tab-separated text with CRLF line ends instead of a page.
        // The byte order mark is trimmed before the header is compared, and the new account must
        // appear in its own row.
        Assert.StartsWith("aID\taPwd\taName\taLimit", b.Html.TrimStart('\uFEFF'));
        Assert.Contains("\r\n" + aID + "\t", b.Html);
        Assert.DoesNotContain("<html", b.Html);
        // The count is compared with > 0 because earlier runs leave export records too.
        Assert.True(Convert.ToInt64(Db.Scalar("select count(*) from tb_operate where cType='数据导出' and oContent='tb_admin'")) > 0);
    }

    [Fact]
    public void LoginRecordsAreSearchedOpenedAndDeleted()
    {
        string aID = Browser.Account("技术员", "技术员");
        // Two sign-ins leave two login records, shown as rows 0 and 1, so there is no Delete$2.
        new Browser().SignIn(aID);
        new Browser().SignIn(aID);
        var b = Admin();
        b.Get("RecordAdmin/SearchLoginRecord.aspx");
        b.Post(("cBoxSearch", "on"), ("ddl_searchType", "帐号"), ("txt_searchValue", aID), ("btn_search", "查询"));
        Assert.Contains("Delete$1", b.Html);
        Assert.DoesNotContain("Delete$2", b.Html);
        // Deleting row 0 leaves one record. Selecting the remaining row opens that account's
        // operation records for today's date.
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Delete$0"));
        Assert.Equal(new[] { "登录日志删除成功！" }, b.Alerts);
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_loginRecord where aID=@a", ("@a", aID)));
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$0"));
        Assert.Contains("SearchOperate.aspx?aID=" + aID + "&&lDate=" + DateTime.Now.ToString("yyyy-MM-dd"), b.Url);

        object lID = Db.Scalar("select lID from tb_loginRecord where aID=@a", ("@a", aID));
        // delete.aspx removes a login record by its lID directly, which leaves the account with
        // none.
        b.Get("RecordAdmin/delete.aspx?lID=" + lID);
        Assert.Equal(new[] { "删除日志成功!" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_loginRecord where aID=@a", ("@a", aID)));
    }

    [Fact]
    public void OperationRecordsAreFilteredOpenedFromALoginAndDeleted()
    {
        string aID = NewID();
        // Inserts one 添加 record from today and one 删除 record from three days ago, each with
        // content naming the ID.
        Db.Execute("insert into tb_operate(oType,cType,oContent,aID,aName,oDate) values('添加','机房',concat(@a,' new'),@a,'某人',now()),('删除','机房',concat(@a,' old'),@a,'某人',now()-interval 3 day)", ("@a", aID));
        var b = Admin();
        // Opened with aID and lDate, the page lists only that day's records. A browser with no
        // session sees neither.
        b.Get("RecordAdmin/SearchOperate.aspx?aID=" + aID + "&lDate=" + DateTime.Now.ToString("yyyy-MM-dd"));
        Assert.Contains(aID + " new", b.Html);
        Assert.DoesNotContain(aID + " old", b.Html);
        Assert.DoesNotContain(aID + " new", new Browser().Get("RecordAdmin/SearchOperate.aspx?aID=" + aID));
        // Each case pairs a filter with the record it must exclude. A one-day window drops the
        // three-day-old record, and content "aID old" drops the new one. Type 删除 drops the 添加
        // record, and content type VLAN drops the 机房 record.
        foreach (var (oType, cType, aName, oDate, content, gone) in new[] { ("删除", "机房", "", "一天内", "", "old"),
            ("添加", "内容类型", aID, "不限", aID + " old", "new"), ("删除", "内容类型", aID, "一周内", "", "new"), ("操作类型", "VLAN", "", "一周内", aID, "new") })
        {
            b.Post(("ddl_oType", oType), ("ddl_cType", cType), ("txt_aName", aName), ("ddl_oDate", oDate), ("txt_content", content), ("btn_chaxun", "查询"));
            Assert.DoesNotContain(aID + " " + gone, b.Html);
        }
        // 全部 clears the earlier filters. Type 删除 with the ID as content then finds only the old
        // record.
        b.Post(("btn_quanxian", "全部"));
        b.Post(("ddl_oType", "删除"), ("txt_content", aID), ("btn_chaxun", "查询"));
        Assert.Contains(aID + " old", b.Html);
        Assert.DoesNotContain(aID + " new", b.Html);
        // With any type and no content the search is refused. Content alone is then enough to find
        // the old record.
        b.Post(("ddl_oType", "操作类型"), ("txt_content", ""), ("btn_chaxun", "查询"));
        Assert.Equal(new[] { "请填写或者选择你要查询的内容!" }, b.Alerts);
        b.Post(("txt_content", aID), ("btn_chaxun", "查询"));
        Assert.Contains(aID + " old", b.Html);

        object oID = Db.Scalar("select oID from tb_operate where oContent=concat(@a,' old')", ("@a", aID));
        Assert.Contains("deleteLoginRecord.aspx?oID=" + oID, b.Html);
        // The listed delete link removes the record by oID and leaves the new one.
        b.Get("RecordAdmin/deleteLoginRecord.aspx?oID=" + oID);
        Assert.Equal(new[] { "删除成功!" }, b.Alerts);
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where aID=@a", ("@a", aID)));
    }

    [Fact]
    public void OperationRecordsAreFoundByEachContentTypeTheCodeWrites()
    {
        string aID = NewID();
        var b = Admin();
        foreach (string type in new[] { "产品信息", "附加产品", "客户产品", "标准配置", "服务器", "服务器配置", "服务器配置状态", "托管申请", "托管服务器配置", "配件型号", "配件库存", "反馈信息处理" })
        {
            // Each content type is written as a record and must be found by choosing that type in
            // ddl_cType with the ID as content.
            Db.Execute("insert into tb_operate(oType,cType,oContent,aID,aName,oDate) values('添加',@t,concat(@a,@t),@a,'某人',now())", ("@t", type), ("@a", aID));
            b.Get("RecordAdmin/SearchOperate.aspx");
            b.Post(("ddl_cType", type), ("txt_content", aID), ("btn_chaxun", "查询"));
            Assert.Contains(aID + type + "<", b.Html);
        }
    }

    [Fact]
    public void RecordsOlderThanTheChosenPeriodAreDeleted()
    {
        string aID = NewID();
        // Records are dated 40 and 20 days ago. Deleting records older than a month removes only
        // the 40-day one in each table, and the 21-day bound shows the survivor is the 20-day one.
        Db.Execute("insert into tb_loginRecord(aID,lDate) values(@a,now()-interval 40 day),(@a,now()-interval 20 day)", ("@a", aID));
        Db.Execute("insert into tb_operate(oType,aID,oDate) values('添加',@a,now()-interval 40 day),('添加',@a,now()-interval 20 day)", ("@a", aID));
        var b = Admin();
        b.Get("RecordAdmin/SearchLoginRecord.aspx");
        b.Post(("ddl_operateDate", "一个月前"), ("btn_shanchu", "删除"));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_loginRecord where aID=@a and lDate>now()-interval 21 day", ("@a", aID)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_loginRecord where aID=@a", ("@a", aID)));
        b.Get("RecordAdmin/SearchOperate.aspx");
        b.Post(("ddl_operateDate", "一个月前"), ("btn_shanchu", "删除"));
        Assert.Equal(new[] { "一个月前的操作记录删除成功！" }, b.Alerts);
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where aID=@a and oDate>now()-interval 21 day", ("@a", aID)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where aID=@a", ("@a", aID)));
    }

    [Fact]
    public void ServerRecordsAreSearchedByIpMacAndServerOpenedAndDeleted()
    {
        string a = NewID(), c = NewID();
        // The IP field holds an address, a newline and the server ID. Searching by IP with the ID
        // therefore has to match on part of the field.
        Db.Execute("insert into tb_serverRecord(sID,sIP,sMac) values(@a,concat('10.1.1.1\n',@a),concat('mac-',@a)),(@c,concat('10.1.1.2\n',@c),concat('mac-',@c))", ("@a", a), ("@c", c));
        var b = Admin();
        b.Get("SystemAdmin/ServerRecord.aspx");
        Assert.Contains(">" + a + "<", b.Html);
        Assert.Contains(">" + c + "<", b.Html);
        var n = new Browser();
        // A browser with no session sees no records, even when it replays the admin's page and
        // posts 全部.
        Assert.DoesNotContain(">" + c + "<", n.Get("SystemAdmin/ServerRecord.aspx"));
        (n.Html, n.Url) = (b.Html, b.Url);
        Assert.DoesNotContain(">" + c + "<", n.Post(("btn_quanxian", "全部")));
        b.Post(("ddl_type", "服务器编号"), ("txt_value", a), ("btn_search", "查询"));
        b.Post(("btn_quanxian", "全部"));
        // After a server-number search, 全部 resets the filter, and page 1 of the pager brings c
        // back.
        Assert.Contains(">" + c + "<", b.Post(("__EVENTTARGET", "AspNetPager1"), ("__EVENTARGUMENT", "1")));
        foreach (var (type, value) in new[] { ("IP地址", a), ("MAC地址", "mac-" + a), ("服务器编号", a) })
        {
            // Each way of searching finds only a, and the total label reads 1.
            b.Post(("ddl_type", type), ("txt_value", value), ("btn_search", "查询"));
            Assert.Contains(">" + a + "<", b.Html);
            Assert.DoesNotContain(">" + c + "<", b.Html);
            Assert.Contains("lbl_total\">1<", b.Html);
        }
        // Deleting row 0 removes a's record. Selecting c's row then opens its server details.
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Delete$0"));
        Assert.Equal(new[] { "服务器记录删除成功！" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_serverRecord where sID=@a", ("@a", a)));
        b.Post(("ddl_type", "服务器编号"), ("txt_value", c), ("btn_search", "查询"));
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$0"));
        Assert.EndsWith("ServerAdmin/DetailsServer.aspx?server=" + c, b.Url);
    }

    /// <summary>A customer with the balance money, a product, and a pending order of server sID for him at price.</summary>
    static (string customer, string sID, object orderID) PendingOrder(int money, int price, string salesman = "system")
    {
        // The customer belongs to the given salesman, or to system by default, which decides whose
        // order list shows the order.
        string customer = Browser.Account("客户", "客户", salesman), sID = NewID();
        // The server starts locked. The order has no state yet, a 3个月 term, and the price as its
        // offered price.
        Db.Execute("insert into tb_userDetails(aID,uMoney) values(@c,@m); insert into tb_products(pName,pType,pPrice) values(@s,'租赁',@p); insert into tb_server(sID,sLockState) values(@s,'锁定');"
            + "insert into tb_productOrders(orderNum,productID,sID,uID,oPrice,sDate,pType,aID,aName) values(@s,last_insert_id(),@s,@c,@p,'3个月','租赁','admin','管理员')",
            ("@c", customer), ("@m", money), ("@s", sID), ("@p", price));
        return (customer, sID, Db.Scalar("select orderID from tb_productOrders where orderNum=@s", ("@s", sID)));
    }

    [Fact]
    public void OrderIsCompletedAgainstTheCustomersBalance()
    {
        var (customer, sID, orderID) = PendingOrder(500, 300);
        var b = Admin();
        b.Get("RecordAdmin/orderRecord.aspx");
        // Replaying the admin's page with no session is refused with the login alert.
        var n = new Browser { Html = b.Html, Url = b.Url };
        n.Post(("btn_search", "查询"));
        Assert.Equal(new[] { "未登录或超时,请登录！" }, n.Alerts);
        b.Post(("ddl_searchType", "服务器编号"), ("txt_searchValue", sID), ("btn_search", "查询"));
        // The row links to edit_order with orderID and sID, which is the link that cancels an
        // order.
        Assert.Contains("edit_order.aspx?orderID=" + orderID + "&amp;sID=" + sID, b.Html);
        b.Post(("__EVENTTARGET", "GridView1$ctl02$lbtn_edit"));
        Assert.Contains("name=\"GridView1$ctl02$txt_zyPrice\"", b.Html);
        // 600 exceeds the balance of 500, so it is refused. The next post, 6x, is not a number and
        // gets the 0–99999 range alert.
        b.Post(("__EVENTTARGET", "GridView1$ctl02$lbtn_select"), ("GridView1$ctl02$txt_zyPrice", "600"));
        Assert.Equal(new[] { "注意：该客户帐号上已没那么多余额！" }, b.Alerts);
        b.Post(("__EVENTTARGET", "GridView1$ctl02$lbtn_select"), ("GridView1$ctl02$txt_zyPrice", "6x"));
        Assert.Equal(new[] { "最终交易价格输入不正确，请确认在0-99999之间！" }, b.Alerts);
        // A price of 280 completes the order, and the list shows it in green as 已购买.
        b.Post(("__EVENTTARGET", "GridView1$ctl02$lbtn_select"), ("GridView1$ctl02$txt_zyPrice", "280"));
        Assert.Equal(new[] { "订单交易成功！" }, b.Alerts);
        Assert.Contains("<font color=green>已购买</font>", b.Html);

        // The order stores 已购买 with 280 and dealID admin. The balance becomes 500 - 280 = 220, and
        // the finance row reads 出款 280 leaving 220.
        Assert.Equal("已购买280admin", Db.Scalar("select concat(orderState,tPrice,dealID) from tb_productOrders where orderID=@o", ("@o", orderID)));
        Assert.Equal(220, Db.Scalar("select uMoney from tb_userDetails where aID=@c", ("@c", customer)));
        Assert.Equal("出款280220", Db.Scalar("select concat(fOperate,fMoney,fBalance) from tb_finance where uID=@c and sID=@s and fReason like '购买产品:%'", ("@c", customer), ("@s", sID)));
        // The customer product is priced at 280 and expires about three months ahead. The 89 to 93
        // day window allows for differing month lengths.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_userProduct where aID=@c and sID=@s and uTradePrice=280 and expiryDay between now()+interval 89 day and now()+interval 93 day", ("@c", customer), ("@s", sID)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_userServer where aID=@c and sID=@s", ("@c", customer), ("@s", sID)));
        // The server is linked to the customer and set to 使用 with lock state ---.
        Assert.Equal("使用---", Db.Scalar("select concat(sState,sLockState) from tb_server where sID=@s", ("@s", sID)));
    }

    [Fact]
    public void SalesmanSeesHisCustomersOrdersAndSubmitsATradePrice()
    {
        string salesman = Browser.Account("业务员", "业务员");
        // The salesman's customer has one order, and a customer of system has another that the
        // salesman must not see.
        var (customer, sID, orderID) = PendingOrder(100, 300, salesman);
        var (_, otherID, _) = PendingOrder(100, 300);
        var b = new Browser();
        b.SignIn(salesman);
        b.Follow("订单记录");
        Assert.Contains(">" + sID + "<", b.Html);
        Assert.DoesNotContain(">" + otherID + "<", b.Html);
        b.Post(("__EVENTTARGET", "GridView1$ctl02$lbtn_edit"));
        // A salesman's price is only submitted. The state becomes 待处理 with 250 and no money is
        // taken, so 250 above a balance of 100 is not refused.
        b.Post(("__EVENTTARGET", "GridView1$ctl02$lbtn_select"), ("GridView1$ctl02$txt_zyPrice", "250"));
        Assert.Equal(new[] { "订单提交成功！" }, b.Alerts);
        Assert.Equal("待处理250", Db.Scalar("select concat(orderState,tPrice) from tb_productOrders where orderID=@o", ("@o", orderID)));
        Assert.Equal(100, Db.Scalar("select uMoney from tb_userDetails where aID=@c", ("@c", customer)));
    }

    [Fact]
    public void PendingOrderIsCancelledAndItsServerFreed()
    {
        string sID = NewID();
        // Seeds a server locked by admin with a tb_sLock row, and an order for it with no state.
        Db.Execute("insert into tb_server(sID,sState,sLockState) values(@s,'空闲','admin'); insert into tb_sLock(sID,oID) values(@s,'admin'); insert into tb_productOrders(orderNum,sID,aID) values(@s,@s,'admin')", ("@s", sID));
        object orderID = Db.Scalar("select orderID from tb_productOrders where sID=@s", ("@s", sID));
        var b = Admin();
        // Opening edit_order with both IDs cancels at once. The state becomes 已撤销, the lock state
        // becomes 领取, and the lock row is removed.
        b.Get("RecordAdmin/edit_order.aspx?orderID=" + orderID + "&sID=" + sID);
        Assert.Equal(new[] { "订单取消成功！" }, b.Alerts);
        Assert.Equal("已撤销", Db.Scalar("select orderState from tb_productOrders where orderID=@o", ("@o", orderID)));
        Assert.Equal("领取", Db.Scalar("select sLockState from tb_server where sID=@s", ("@s", sID)));
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_sLock where sID=@s", ("@s", sID)));
        // A second cancel of the now-cancelled order fails, and a request without sID gets the
        // error alert.
        b.Get("RecordAdmin/edit_order.aspx?orderID=" + orderID + "&sID=" + sID);
        Assert.Equal(new[] { "注意：订单取消失败！" }, b.Alerts);
        b.Get("RecordAdmin/edit_order.aspx?orderID=" + orderID);
        Assert.Equal(new[] { "注意：出现错误！" }, b.Alerts);
    }

    [Fact]
    public void DepositAndWithdrawalChangeTheBalanceAndAnOverdraftIsRefused()
    {
        string customer = Browser.Account("客户", "客户");
        Db.Execute("insert into tb_userDetails(aID,uMoney) values(@c,100)", ("@c", customer));
        var b = Admin();
        b.Get("FinanceSystem/AdminFinance.aspx");
        // Typing the customer posts back and previews the change as 100 +50.
        b.Post(("__EVENTTARGET", "txt_kehu"), ("txt_kehu", customer), ("txt_ioMoney", "50"));
        Assert.Contains("lbl_useMoney\">100<font color=red>+50</font>元<", b.Html);
        b.Post(("txt_ioReason", "预存"), ("btn_queding", "确定"));
        Assert.Equal(new[] { "入款成功!" }, b.Alerts);
        b.Get("FinanceSystem/AdminFinance.aspx");
        // The balance is now 150, so a withdrawal of 151 is refused.
        b.Post(("txt_kehu", customer), ("txt_ioMoney", "151"), ("io", "rbtn_chu"), ("btn_queding", "确定"));
        Assert.Equal(new[] { "该客户帐号下没有这么多可以出款的钱！" }, b.Alerts);
        // Withdrawing 30 with a minimum of 10 leaves 120.
        b.Post(("txt_kehu", customer), ("txt_ioMoney", "30"), ("txt_minMoney", "10"), ("io", "rbtn_chu"), ("btn_queding", "确定"));
        Assert.Equal(new[] { "出款成功!" }, b.Alerts);
        // An unknown customer gets an alert containing 不存在.
        b.Post(("txt_kehu", NewID()), ("txt_ioMoney", "30"), ("btn_queding", "确定"));
        Assert.Contains("不存在", b.Alerts[0]);

        Assert.Equal(120, Db.Scalar("select uMoney from tb_userDetails where aID=@c", ("@c", customer)));
        // Each row joins operation, amount, balance after, reason and minimum. They read 入款 50 to
        // 150 with 预存 and 0, then 出款 30 to 120 with an empty reason and 10; both were entered by
        // admin and are still unapproved.
        Assert.Equal("入款50150预存0,出款3012010", Db.Scalar("select group_concat(concat(fOperate,fMoney,fBalance,fReason,fMinMoney) order by fID) from tb_finance where uID=@c and aID='admin' and fState='未审核'", ("@c", customer)));
    }

    [Fact]
    public void FinanceRecordsAreSearchedAndApproved()
    {
        string customer = NewID();
        // The 出款 reason refers to the product just inserted, through last_insert_id, so the page
        // renders a link to that product's details.
        Db.Execute("insert into tb_products(pName,pType) values(@c,'租赁'); insert into tb_finance(uID,fOperate,fMoney,fBalance,fReason) values(@c,'入款',50,50,'预存'),(@c,'出款',20,30,concat('购买产品:',last_insert_id()))", ("@c", customer));
        var b = Admin();
        // Opened for one customer, the page shows withdrawals in blue as -20, and the customer ID
        // as a link.
        b.Get("FinanceSystem/SearchFinance.aspx?aID=" + customer);
        Assert.Contains("<font color=blue>出款</font>", b.Html);
        Assert.Contains("购买产品:<a href=\"../ProductAdmin/showProductDetails.aspx?pID=", b.Html);
        Assert.Contains(">" + customer + "</a>", b.Html);
        Assert.Contains(">-20<", b.Html);
        // Replaying the search with no session shows no records.
        Assert.DoesNotContain(">预存<", new Browser { Html = b.Html, Url = b.Url }.Post(("btn_chaxun", "查询")));
        // Filtering on 入款 leaves only the deposit.
        b.Post(("ddl_fOperate", "入款"), ("btn_chaxun", "查询"));
        Assert.Contains(">预存<", b.Html);
        Assert.DoesNotContain(">-20<", b.Html);
        // Selecting row 0 approves the deposit and records admin as shID.
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$0"));
        Assert.Equal(new[] { "审核成功！" }, b.Alerts);
        Assert.Equal("已审核admin", Db.Scalar("select concat(fState,shID) from tb_finance where uID=@c and fOperate='入款'", ("@c", customer)));
        // The filter value 操作 stands for any operation, and 未审核 then leaves only the withdrawal.
        b.Post(("ddl_fOperate", "操作"), ("ddl_fState", "未审核"), ("btn_chaxun", "查询"));
        Assert.Contains(">-20<", b.Html);
        Assert.DoesNotContain(">预存<", b.Html);
    }
}
