/// <summary>Sign-in, the group homes and masters, and the login-state pages.</summary>
public class FoundationTests
{
    /// <summary>
    /// Each row gives a group name, the role its account gets and the path the group's home page
    /// must end with; the test runs once per row.
    /// </summary>
    [Theory]
    [InlineData("管理员", "系统管理员", "LimitDaohang/Admin/Admin.aspx")]
    [InlineData("技术员", "技术员", "LimitDaohang/Technician/Technician.aspx")]
    [InlineData("业务员", "业务员", "LimitDaohang/Isale/Isale.aspx")]
    [InlineData("客户", "客户", "LimitDaohang/Customer/Customer.aspx")]
    public void EachGroupSignsInToItsHomeAndSignsOut(string group, string role, string home)
    {
        var b = new Browser();
        // Account returns the ID of an account in the given group and role; that ID is what SignIn
        // takes and what tb_loginRecord stores as aID.
        string aID = Browser.Account(group, role);
        b.SignIn(aID);
        Assert.EndsWith(home, b.Url);
        // The group name must sit in a span of the home page, and the mainFrame frame shows that
        // the framed home was served rather than a redirect script.
        Assert.Contains(">" + group + "</span>", b.Html);
        Assert.Contains("name=\"mainFrame\"", b.Html);
        // One sign-in must leave exactly one login record for this account and group, so a missing
        // or duplicate record fails the count of 1.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_loginRecord where aID=@a and aLimitBelong=@g", ("@a", aID), ("@g", group)));

        // A postback with lbtn_quie as event target signs out; the session page must then report
        // false.
        b.Post(("__EVENTTARGET", "ctl00$lbtn_quie"));
        Assert.EndsWith("/Default.aspx", b.Url);
        Assert.Contains("false", b.Get("UserSystem/Session.aspx"));
    }

    [Fact]
    public void WrongPasswordAndLockedAccountAreRefused()
    {
        var b = new Browser();
        b.SignIn("admin", "wrong");
        // Alerts is compared as a whole array, so an extra alert fails as surely as a missing one.
        Assert.Equal(new[] { "帐号或密码错误！" }, b.Alerts);
        b.SignIn(Browser.Account("技术员", "技术员", state: "已锁定"));
        Assert.Equal(new[] { "该帐号已被锁定！" }, b.Alerts);
        Assert.EndsWith("/Default.aspx", b.Url);
    }

    [Fact]
    public void KeepAliveTimerRenewsTheSessionAndReportsItsEnd()
    {
        var b = new Browser();
        b.SignIn("admin");
        // The signed-in home HTML is kept so a Timer1 postback can be replayed from it after
        // sign-out.
        string home = b.Html;
        b.Post(("__EVENTTARGET", "ctl00$Timer1"));
        Assert.Empty(b.Alerts);

        // A fresh browser has no session, so its session page reports false while b stays signed
        // in.
        var other = new Browser();
        Assert.Contains("false", other.Get("RecordAdmin/Session.aspx"));
        b.Post(("__EVENTTARGET", "ctl00$lbtn_quie"));
        // Restoring Html and Url to the admin home lets Timer1 post back from that page after the
        // session has ended, and it must now alert 超时！.
        b.Html = home;
        b.Url = Browser.Site + "LimitDaohang/Admin/Admin.aspx";
        b.Post(("__EVENTTARGET", "ctl00$Timer1"));
        Assert.Contains("超时！", b.Alerts);
    }

    [Fact]
    public void AnotherGroupsHomeAndFramePagesSendAVisitorToSignIn()
    {
        var b = new Browser();
        b.SignIn(Browser.Account("技术员", "技术员"));
        // A technician reaching another group's home gets the sign-in alert and a script back to
        // Default.aspx, with no framed home.
        Assert.Contains("请先登录！", b.Get("LimitDaohang/Admin/Admin.aspx"));
        Assert.Contains("location='../../Default.aspx'", b.Html);
        Assert.Contains("请先登录！", b.Get("LimitDaohang/Isale/Isale.aspx"));
        Assert.Contains("请先登录！", b.Get("LimitDaohang/Customer/Customer.aspx"));
        Assert.DoesNotContain("mainFrame", b.Html);

        // Fresh browsers with no session: the customer frame page must send its parent to
        // Default.aspx.
        Assert.Contains("parent.location='../../Default.aspx'", new Browser().Get("LimitDaohang/Customer/CustomerUserInfo.aspx"));
        Assert.Contains("location='../../Default.aspx'", new Browser().Get("LimitDaohang/Isale/myKehu.aspx"));
    }

    [Fact]
    public void SalesmanSeesHisReferralLinkAndOnlyHisCustomers()
    {
        string salesman = Browser.Account("业务员", "业务员");
        // The third argument makes the salesman this customer's agent; the other customer has none
        // and must not be listed.
        string mine = Browser.Account("客户", "客户", salesman);
        string others = Browser.Account("客户", "客户");
        var b = new Browser();
        b.SignIn(salesman);
        b.Get("LimitDaohang/Isale/myKehu.aspx");
        // The referral link is the registration page with the salesman's ID as oID.
        Assert.Contains(Browser.Site + "UserSystem/UserRg.aspx?oID=" + salesman, b.Html);
        Assert.Contains(">" + mine + "</td>", b.Html);
        Assert.DoesNotContain(others, b.Html);
    }

    [Fact]
    public void CustomerHomeLinksTheCompanySiteAndItsAreas()
    {
        var b = new Browser();
        b.SignIn(Browser.Account("客户", "客户"));
        string cUrl = (string)Db.Scalar("select cUrl from tb_systemSet");
        Assert.Contains("href=\"http://" + cUrl + "\"", b.Html);
        Assert.Contains("src=\"CustomerUserInfo.aspx\"", b.Html);
        Assert.Contains("修改密码", b.Get("LimitDaohang/Customer/CustomerUserInfo.aspx"));
        Assert.Contains("mainFrame", b.Get("LimitDaohang/Customer/CustomerOrdersAdmin.aspx"));
    }

    [Fact]
    public void SessionPagesTellTheLoginState()
    {
        string[] pages = { "UserSystem/Session.aspx", "RecordAdmin/Session.aspx", "Question/Session.aspx", "NetSafeSystem/Session.aspx", "UserSystem/PowerManage/Session.aspx" };
        var b = new Browser();
        foreach (string page in pages)
        {
            // All five pages reply in one format, compared exactly after trimming whitespace.
            Assert.Equal("{success:false,msg:'你还未登录'}", b.Get(page).Trim());
        }
        b.SignIn("admin");
        foreach (string page in pages)
        {
            // After signing in as admin, each page reports success with the account ID as msg.
            Assert.Equal("{success:true,msg:'admin'}", b.Get(page).Trim());
        }
    }
}
