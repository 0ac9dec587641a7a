/*
 * Exercises the server monitor page: its sign-in and permission checks, its list of servers in
 * state 不正常, the search filters, the alarm sound, and the Timer2 sweep that rechecks every server
 * and writes rState. Server inserts a monitored server and its IP straight into tb_server and
 * tb_serverIP, and each test removes its servers in finally so later page loads do not list them.
 * Admin signs in and leaves the browser on the page, Tick posts a timer's postback from whatever
 * page is loaded, and Alarm checks for the bgsound element.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>The server monitor: the list of servers found 不正常, its searches, the alarm and the status sweep.</summary>
public class MonitorTests
{
    const string Page = "ServerAdmin/ServerCondition.aspx";
    /// <summary>
    /// Shared by every LocalAddress call.
    /// </summary>
    static readonly Random random = new Random();

    static Browser Admin()
    {
        var b = new Browser();
        b.SignIn("admin");
        b.Get(Page);
        return b;
    }

    /// <summary>A server with its address; room and use put it in one of the sweep's six groups.</summary>
    static string Server(string mode, string state, string ip = "127.0.0.1", string room = null, string use = null)
    {
        // m plus the first nine hex digits of a new GUID, so each test finds only its own servers
        // by ID.
        string sID = "m" + Guid.NewGuid().ToString("N").Substring(0, 9);
        // rJiankong holds the monitoring mode and rState the stored result; the IP row gives the
        // address the sweep checks.
        Db.Execute("insert into tb_server(sID,cRoom,rUse,rJiankong,rState) values(@s,@c,@u,@j,@r)", ("@s", sID), ("@c", room), ("@u", use), ("@j", mode), ("@r", state));
        Db.Execute("insert into tb_serverIP(sID,sIP) values(@s,@i)", ("@s", sID), ("@i", ip));
        return sID;
    }

    static void Remove(params string[] sIDs)
    {
        foreach (string sID in sIDs)
        {
            // IP rows are deleted before their server.
            Db.Execute("delete from tb_serverIP where sID=@s", ("@s", sID));
            Db.Execute("delete from tb_server where sID=@s", ("@s", sID));
        }
    }

    /// <summary>An address on this machine that nothing else uses.</summary>
    static IPAddress LocalAddress() => IPAddress.Parse("127." + random.Next(1, 255) + "." + random.Next(0, 256) + "." + random.Next(1, 255));

    static void Tick(Browser b, string timer) => b.Post(("__EVENTTARGET", timer), ("__EVENTARGUMENT", ""));

    static bool Alarm(Browser b) => b.Html.Contains("<bgsound id=\"bgSound\"");

    [Fact]
    public void PageNeedsSignInAndTheMonitoringPermission()
    {
        var b = new Browser();
        b.Get(Page);
        // Without a session, both the page load and a Timer1 tick give the sign-in alert.
        Assert.Equal(new[] { "未登录或超时,请登录！" }, b.Alerts);
        Tick(b, "Timer1");
        Assert.Equal(new[] { "未登录或超时,请登录！" }, b.Alerts);
        b.SignIn(Browser.Account("客户", "客户"));
        b.Get(Page);
        // A customer is signed in but lacks the monitoring permission: refused on load and on
        // search, with no grid rendered.
        Assert.Equal(new[] { "您没有监控查询权限！" }, b.Alerts);
        b.Post(("__EVENTTARGET", "btn_search"));
        Assert.Equal(new[] { "您没有监控查询权限！" }, b.Alerts);
        Assert.DoesNotContain("gv_serverCondition", b.Html);
    }

    [Fact]
    public void ListShowsAbnormalServersAndTheAlarmRingsUntilMuted()
    {
        string down = Server("Ping", "不正常"), up = Server("Ping", "正常");
        try
        {
            var b = Admin();
            Assert.Contains(down, b.Html);
            // Only 不正常 servers are listed, and with one listed the alarm rings.
            Assert.DoesNotContain(up, b.Html);
            Assert.True(Alarm(b));

            // Muting flips the button to 开启铃声 and keeps the alarm off across Timer1 ticks.
            b.Post(("btn_closeYY", "关闭铃声"));
            Assert.Contains("value=\"开启铃声\"", b.Html);
            Assert.False(Alarm(b));
            Tick(b, "Timer1");
            Assert.False(Alarm(b));
            // Another admin muting and unmuting leaves b muted, so one browser's setting does not
            // change another's.
            var other = Admin();
            other.Post(("btn_closeYY", "关闭铃声"));
            other.Post(("btn_closeYY", "开启铃声"));
            Tick(b, "Timer1");
            Assert.False(Alarm(b));

            // Unmuting restores the label, and the next tick rings again and still lists the down
            // server.
            b.Post(("btn_closeYY", "开启铃声"));
            Assert.Contains("value=\"关闭铃声\"", b.Html);
            Tick(b, "Timer1");
            Assert.True(Alarm(b));
            Assert.Contains(down, b.Html);
        }
        finally
        {
            Remove(down, up);
        }
    }

    [Fact]
    public void SearchByModeByStateOrBothAndTheRefreshKeepsTheFilter()
    {
        string nulixDown = Server("Nulix", "不正常"), nulixUp = Server("Nulix", "正常"), ftpDown = Server("FTP端", "不正常");
        try
        {
            var b = Admin();
            (string jiankong, string runState, string[] shown, string[] hidden)[] cases =
            {
                (null, null, new[] { nulixDown, ftpDown }, new[] { nulixUp }),
                ("on", null, new[] { nulixDown, nulixUp }, new[] { ftpDown }),
                (null, "on", new[] { nulixDown, ftpDown }, new[] { nulixUp }),
                ("on", "on", new[] { nulixDown }, new[] { nulixUp, ftpDown }),
            };
            // The drop-downs always ask for Nulix and 不正常, but only a checked box applies its
            // filter; with neither checked the default list of 不正常 servers shows.
            foreach (var c in cases)
            {
                b.Post(("cBoxJiankong", c.jiankong), ("cBoxRunState", c.runState), ("ddl_jiankong", "Nulix"), ("ddl_runState", "不正常"), ("btn_search", "查询"));
                foreach (string s in c.shown) Assert.Contains(s, b.Html);
                foreach (string s in c.hidden) Assert.DoesNotContain(s, b.Html);
            }
            // After the last search, with both filters, a Timer1 refresh still shows only Nulix
            // servers in 不正常, so ftpDown stays hidden.
            Tick(b, "Timer1");
            Assert.Contains(nulixDown, b.Html);
            Assert.DoesNotContain(ftpDown, b.Html);
        }
        finally
        {
            Remove(nulixDown, nulixUp, ftpDown);
        }
    }

    [Fact]
    public void SweepChecksEachGroupByPingUrlOrPortsAndStoresTheState()
    {
        // Each address is a random 127.x.y.z loopback address; closed gets no listener.
        IPAddress web = LocalAddress(), ftp = LocalAddress(), mail = LocalAddress(), closed = LocalAddress();
        // Listeners on the web port 80, FTP port 21 and POP3 port 110 give the URL and port checks
        // something to reach.
        var listeners = new[] { new TcpListener(web, 80), new TcpListener(ftp, 21), new TcpListener(mail, 110) };
        foreach (var l in listeners) l.Start();
        // A background loop answers each connection on the web address with a fixed HTTP 200 reply
        // after reading at least one byte of the request.
        _ = Task.Run(() =>
        {
            while (true)
            {
                using var c = listeners[0].AcceptTcpClient();
                var s = c.GetStream();
                s.ReadAtLeast(new byte[4096], 1);
                s.Write(Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 2\r\n\r\nok"));
            }
        });
        (string sID, string expected)[] servers =
        {
            (Server("Ping", "不正常", LocalAddress().ToString(), "老机房", "防盗报警"), "正常"),
            (Server("Ping", "正常", closed + " ", "新机房", "防盗报警"), "不正常"),
            (Server("URL", "不正常", web.ToString(), "老机房", "防盗负载"), "正常"),
            (Server("URL", "正常", closed.ToString(), "新机房", "防盗负载"), "不正常"),
            (Server("FTP端", "不正常", ftp.ToString(), "老机房", "迪赛克"), "正常"),
            (Server("邮件端", "不正常", mail.ToString(), "新机房", "迪赛克"), "正常"),
            (Server("Nulix", "正常", closed.ToString(), "老机房", "防盗报警"), "不正常"),
            (Server("全监控", "不正常", closed.ToString(), "新机房", "防盗负载"), "正常"),
            (Server("", "不正常", closed.ToString(), "老机房", "迪赛克"), "正常"),
            (Server("FTP端", "正常", "localhost", "老机房", "迪赛克"), "不正常"),
        };
        // Every server is stored with the opposite of its expected rState, so each passing check
        // shows the sweep wrote the value; the servers spread over both rooms and all three uses.
        try
        {
            var b = Admin();
            // Timer2 runs the sweep; for example, a Ping server at an unused loopback address
            // becomes 正常, a URL server at the web listener 正常 and at closed 不正常, the 全监控 and
            // empty-mode servers at closed 正常, and the FTP server given localhost 不正常.
            Tick(b, "Timer2");
            foreach (var s in servers)
            {
                Assert.Equal(s.expected, Db.Scalar("select rState from tb_server where sID=@s", ("@s", s.sID)));
            }
            // The page after the sweep lists the server now 不正常 and leaves out the one now 正常.
            Assert.Contains(servers[1].sID, b.Html);
            Assert.DoesNotContain(servers[0].sID, b.Html);
        }
        finally
        {
            // Listeners are stopped and servers removed even when an assertion fails.
            foreach (var l in listeners) l.Stop();
            Remove(Array.ConvertAll(servers, s => s.sID));
        }
    }
}
