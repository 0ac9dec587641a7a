/// <summary>Staff accounts, customer registration, locking, passwords and the permission guard.</summary>
public class UserTests
{
    /// <summary>
    /// Each test signs in through its own Browser, so alerts and session state from one test never
    /// reach another.
    /// </summary>
    static Browser Admin()
    {
        var b = new Browser();
        b.SignIn("admin");
        return b;
    }

    /// <summary>
    /// The ID is "u" plus the first nine hex digits of a fresh GUID, ten characters in all (e.g.
    /// "u3f2a9c1d0"), so each run adds rows that cannot clash with earlier ones.
    /// </summary>
    static string NewID() => "u" + System.Guid.NewGuid().ToString("N").Substring(0, 9);

    [Fact]
    public void StaffAccountIsAddedEditedAndDeletedWithTheOperationRecord()
    {
        var b = Admin();
        string aID = NewID();
        b.Get("UserSystem/InsertUser.aspx");
        b.Post(("txt_aID", aID), ("txt_aName", "张三"), ("txt_aPwd", "pw1"), ("ddl_topLimit", "技术员"), ("ddl_aLimit", "技术员"), ("btn_insert", "添加"));
        Assert.Contains("用户信息添加成功！", b.Alerts);
        Assert.Equal("技术员", Db.Scalar("select aLimitBelong from tb_admin where aID=@a and oID='admin'", ("@a", aID)));
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where oType='添加' and oContent like concat(@a,'%')", ("@a", aID)));

        b.Get("UserSystem/InsertUser.aspx?aID=" + aID);
        Assert.Contains("value=\"pw1\"", b.Html);
        var tech = new Browser();
        tech.SignIn(Browser.Account("技术员", "技术员"));
        Assert.DoesNotContain("value=\"pw1\"", tech.Get("UserSystem/InsertUser.aspx?aID=" + aID));
        b.Post(("txt_aName", "李四"), ("txt_aPwd", "pw2"), ("ddl_topLimit", "业务员"), ("ddl_aLimit", "业务员"), ("txt_daili", "admin"), ("btn_update", "修改"));
        Assert.Contains("用户信息修改成功！", b.Alerts);
        Assert.Equal("李四业务员", Db.Scalar("select concat(aName,aLimitBelong) from tb_admin where aID=@a", ("@a", aID)));
        // Signing in a fresh browser with pw2 exercises the password written by the update.
        new Browser().SignIn(aID, "pw2");

        b.Get("UserSystem/InsertUser.aspx?aID=" + aID);
        // Delete is posted from the same edit page, so it targets the aID in that page's query.
        b.Post(("btn_Delete", "删除"));
        Assert.Contains("此用户已被成功删除！", b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_admin where aID=@a", ("@a", aID)));
    }

    [Fact]
    public void InsertUserRefusesLongNamesTakenAccountsSystemAndCustomers()
    {
        var b = Admin();
        (string id, string name, string group, string alert)[] cases =
        {
            (NewID(), "一二三四五六", "技术员", "姓名为5个汉字以内！"),
            ("admin", "张三", "技术员", "该帐号已存在！"),
            ("System", "张三", "技术员", "注意：该帐号不允许注册！请用其他的帐号！"),
            (NewID(), "张三", "客户", "此处不允许添加客户信息！"),
        };
        foreach (var c in cases)
        {
            b.Get("UserSystem/InsertUser.aspx");
            b.Post(("txt_aID", c.id), ("txt_aName", c.name), ("txt_aPwd", "pw"), ("ddl_topLimit", c.group), ("btn_insert", "添加"));
            Assert.Equal(new[] { c.alert }, b.Alerts);
        }
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_admin where aID in (@a,@b)", ("@a", cases[0].id), ("@b", cases[3].id)));
    }

    [Fact]
    public void SearchListsAccountsByTheChosenFieldWithTheirLinks()
    {
        string salesman = Browser.Account("业务员", "业务员");
        // The third argument makes the salesman this customer's agent, which is the field searched
        // below.
        string customer = Browser.Account("客户", "客户", salesman);
        var b = Admin();
        b.Get("UserSystem/SearchUser.aspx");
        b.Post(("ddl_sType", "代理人"), ("txt_value", salesman), ("btn_search", "查询"));
        Assert.Contains("showUserDetails.aspx?aID=" + customer, b.Html);
        Assert.Contains("UserRg.aspx?aID=" + customer + "&aLimit=", b.Html);
        Assert.Contains("userDelete.aspx?aID=" + customer, b.Html);
        // The search by agent lists only the accounts the salesman is agent for, not the
        // salesman's own row.
        Assert.DoesNotContain("aID=" + salesman, b.Html);

        // An empty search value is refused with a single alert and no result list.
        b.Post(("txt_value", ""), ("btn_search", "查询"));
        Assert.Equal(new[] { "查询内容不能为空!" }, b.Alerts);
    }

    [Fact]
    public void LockUnlockAndDeleteByLinkKeepTheOperationRecord()
    {
        string aID = Browser.Account("客户", "客户");
        var b = Admin();
        // One query string serves all three requests below; only uState is appended per call.
        string query = "?aID=" + aID + "&aLimitBelong=%E5%AE%A2%E6%88%B7&aName=%E7%AE%A1%E7%90%86%E5%91%98";
        b.Get("UserSystem/updateUState.aspx" + query + "&uState=%E6%AD%A3%E5%B8%B8");
        Assert.Equal(new[] { "此用户状态修改成功！" }, b.Alerts);
        Assert.Equal("已锁定", Db.Scalar("select aState from tb_admin where aID=@a", ("@a", aID)));
        var customer = new Browser();
        customer.SignIn(aID);
        Assert.Equal(new[] { "该帐号已被锁定！" }, customer.Alerts);

        b.Get("UserSystem/updateUState.aspx" + query + "&uState=%E5%B7%B2%E9%94%81%E5%AE%9A");
        Assert.Equal("正常", Db.Scalar("select aState from tb_admin where aID=@a", ("@a", aID)));
        // Each state change writes one tb_operate row by admin whose oContent begins with the aID
        // followed by "&&", giving 2 after lock and unlock.
        Assert.Equal(2L, Db.Scalar("select count(*) from tb_operate where aID='admin' and oContent like concat(@a,'&&%')", ("@a", aID)));

        b.Get("UserSystem/userDelete.aspx" + query);
        Assert.Equal(new[] { "此用户已被成功删除！" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_admin where aID=@a", ("@a", aID)));
    }

    [Fact]
    public void UserCardShowsAccountAndDetails()
    {
        string aID = Browser.Account("客户", "客户");
        // The details row is inserted directly, so the card's company and money can only come from
        // tb_userDetails.
        Db.Execute("insert into tb_userDetails(aID,uCompany,uMoney) values(@a,'某公司',300)", ("@a", aID));
        var b = Admin();
        b.Get("UserSystem/showUserDetails.aspx?aID=" + aID);
        Assert.Contains("lbl_uCompany\">某公司<", b.Html);
        Assert.Contains("lbl_uMoney\">300<", b.Html);
        // An account created without an agent argument shows "system" as its agent.
        Assert.Contains("lbl_dailiID\">system<", b.Html);
        var tech = new Browser();
        tech.SignIn(Browser.Account("技术员", "技术员"));
        Assert.DoesNotContain("某公司", tech.Get("UserSystem/showUserDetails.aspx?aID=" + aID));
    }

    [Fact]
    public void RegistrationNeedsAValidAgentLinkAndTheCaptcha()
    {
        string salesman = Browser.Account("业务员", "业务员");
        // Both registration pages take the same checks; only the name of the submit button
        // differs.
        foreach (var (page, button) in new[] { ("UserSystem/UserRg.aspx", "btnPwdModify"), ("Sample/userHelpRigister.aspx", "btnXg") })
        {
            var b = new Browser();
            // The agent comes only from oID; an aID parameter does not prefill it.
            Assert.DoesNotContain("value=\"" + salesman + "\"", b.Get(page + "?aID=" + salesman));
            b.Get(page + "?oID=nobody");
            Assert.Equal(new[] { "非正常链接！请与业务员联系！" }, b.Alerts);
            b.Get(page + "?oID=" + salesman);
            Assert.Contains("lbl_oID\">" + salesman + "<", b.Html);
            // Fetching ValidateCode.aspx first puts a code in the session, so the wrong code is
            // reported as wrong rather than as expired.
            b.Get("ValidateCode.aspx");
            b.Get(page + "?oID=" + salesman);
            b.Post(("UserName_Input", NewID()), ("PassWord_Input1", "pw"), ("PassWord_Input2", "pw"), ("imgcode", "0000"), (button, "提交"));
            Assert.Contains("验证码错误", b.Alerts[0]);
        }
    }

    [Fact]
    public void AWrongCaptchaSendsTheVisitorBackToTheAddressHeCameBy()
    {
        string salesman = Browser.Account("业务员", "业务员");
        foreach (var (page, button) in new[] { ("UserSystem/UserRg.aspx", "btnPwdModify"), ("Sample/userHelpRigister.aspx", "btnXg") })
        {
            var b = new Browser();
            b.Get("ValidateCode.aspx");
            b.Get(page + "?oID=" + salesman);
            b.Post(("imgcode", "0000"), (button, "提交"));
            // The wrong-captcha response redirects through a script setting location; the test
            // follows that address and expects the page with the agent again and no alert.
            b.Get(System.Text.RegularExpressions.Regex.Match(b.Html, "location='([^']*)'").Groups[1].Value);
            Assert.Empty(b.Alerts);
            Assert.Contains("lbl_oID\">" + salesman + "<", b.Html);
        }
    }

    [Fact]
    public void PasswordChangeAsksForTheCaptcha()
    {
        var b = Admin();
        b.Get("UserSystem/changePwd.aspx");
        b.Post(("txtOldPwd", "admin123"), ("txtNewPwd", "x"), ("txtNewPwdt", "x"), ("txtYZ", "0000"), ("btnXG", "修改"));
        Assert.Equal(new[] { "验证码已过期!" }, b.Alerts);
        b.Get("ValidateCode.aspx");
        b.Get("UserSystem/changePwd.aspx");
        b.Post(("txtOldPwd", "admin123"), ("txtNewPwd", "x"), ("txtNewPwdt", "x"), ("txtYZ", "0000"), ("btnXG", "修改"));
        Assert.Equal(new[] { "验证码错误!" }, b.Alerts);
        // Signing admin in again confirms that neither refused post changed the password.
        new Browser().SignIn("admin");
    }

    [Fact]
    public void PermissionManagerNeedsPermissionFive()
    {
        Assert.Contains("权限管理", Admin().Get("UserSystem/PowerManage/LimitManager.aspx"));
        var b = new Browser();
        b.SignIn(Browser.Account("技术员", "技术员"));
        b.Get("UserSystem/PowerManage/LimitManager.aspx");
        Assert.Equal(new[] { "您没有用户管理权限！" }, b.Alerts);
        Assert.DoesNotContain("权限管理", b.Html);
    }

    [Fact]
    public void PermissionManagerGivesARoleAPermissionAndTakesItAwayFromItsNextPage()
    {
        // Operation rows are later counted only above this snapshot of max(oID), which coalesce
        // turns into 0 on an empty table.
        object before = Db.Scalar("select coalesce(max(oID),0) from tb_operate");
        var tech = new Browser();
        tech.SignIn(Browser.Account("技术员", "技术员"));
        tech.Follow("服务器查询");
        Assert.Equal(new[] { "您没有服务器查询权限！" }, tech.Alerts);

        var b = Admin();
        b.Get("UserSystem/PowerManage/LimitManager.aspx");
        // Adding before any role is chosen yields the message that nothing can be added.
        b.Post(("fv_limit$btn_add", "添加"));
        Assert.Contains("没有可添加的权限", b.Html);
        // Setting __EVENTTARGET to ddl_role makes the post act as that dropdown's change event,
        // selecting the role ID looked up by name.
        b.Post(("__EVENTTARGET", "ddl_role"), ("ddl_role", Db.Scalar("select roleID from tb_role where roleName='技术员'").ToString()));
        // Once permission 24 is added, it appears in the grid and is removed from the dropdown
        // choices.
        b.Post(("fv_limit$ddl_limit", "24"), ("fv_limit$btn_add", "添加"));
        Assert.Contains("<td>24</td><td>服务器查询</td>", b.Html);
        Assert.DoesNotContain(">服务器查询</option>", b.Html);
        // The technician reloads the navigation page so that the link is followed with the new
        // permission in force.
        tech.Get("LimitDaohang/Technician/Technician.aspx");
        tech.Follow("服务器查询");
        Assert.Empty(tech.Alerts);
        Assert.Contains("ServerAdmin/SearchServer.aspx", tech.Url);

        // The grid command Delete$0 removes the first row; afterwards the page reports that the
        // role has no permission.
        b.Post(("__EVENTTARGET", "gv_limit"), ("__EVENTARGUMENT", "Delete$0"));
        Assert.Contains("此角色没有权限", b.Html);
        tech.Get("LimitDaohang/Technician/Technician.aspx");
        tech.Follow("服务器查询");
        Assert.Equal(new[] { "您没有服务器查询权限！" }, tech.Alerts);
        // Adding and then removing the permission leaves exactly two operation rows after the
        // snapshot, in oID order 添加 then 删除.
        Assert.Equal("添加 删除", Db.Scalar("select group_concat(oType order by oID separator ' ') from tb_operate where cType='用户信息' and aID='admin' and oContent='权限 技术员 服务器查询' and oID>@o", ("@o", before)));
    }
}
