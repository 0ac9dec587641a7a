/*
 * Drives the resource-administration pages through a Browser and checks two things: the alerts
 * each page raises and the rows it leaves in the database. Every test builds its own rooms, VLANs,
 * cabinets and IP prefixes with unique names from NewID, so tests never share fixture rows.
 * RoomAndVlan and Cabinet write those fixtures straight into the tables. Each page is then
 * exercised by a Get followed by Posts of form fields. Checks read back through Db.Scalar and
 * Count, so they hold only while the pages use the same tables and column values the helpers
 * write.
 */
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Machine rooms, cabinets and their units, VLANs and IP addresses.</summary>
public class ResourceTests
{
    /// <summary>
    /// Returns a Browser signed in as "admin"; the room test relies on this account when it looks
    /// for aID='admin'.
    /// </summary>
    static Browser Admin()
    {
        var b = new Browser();
        b.SignIn("admin");
        return b;
    }

    static string NewID(string head) => head + System.Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>A room and a VLAN of their own, made in the database.</summary>
    static (string room, string vlan) RoomAndVlan()
    {
        // The room gets its own head code as well, so the page's duplicate-code check never trips
        // on fixtures.
        string room = NewID("房"), vlan = NewID("v");
        Db.Execute("insert into tb_mRoom(cRoom,sIDhead) values(@r,@h)", ("@r", room), ("@h", NewID("h")));
        Db.Execute("insert into tb_vlan(vlan) values(@v)", ("@v", vlan));
        return (room, vlan);
    }

    /// <summary>A cabinet of n free units in the room and VLAN, as InsertCabinet makes it.</summary>
    static string Cabinet(string room, string vlan, int n)
    {
        string cID = NewID("C");
        // mNotUse starts equal to mNum because every unit starts free; the single @n parameter
        // fills both columns.
        Db.Execute("insert into tb_cabinet(cRoom,cID,mNum,vlan,mNotUse) values(@r,@c,@n,@v,@n)", ("@r", room), ("@c", cID), ("@n", n), ("@v", vlan));
        // Units are numbered 1..n. dcState is left to its column default, which later checks treat
        // as the free state (unit 14 of a helper cabinet is shown as '未使用').
        for (int i = 1; i <= n; i++)
        {
            Db.Execute("insert into tb_DetailsCabinet(cRoom,cID,mID,vlan) values(@r,@c,@m,@v)", ("@r", room), ("@c", cID), ("@m", i), ("@v", vlan));
        }
        return cID;
    }

    /// <summary>
    /// Room names hold non-ASCII characters and, in one test, '&amp;'. Escaping keeps the whole
    /// name as one query-string value.
    /// </summary>
    static string Url(string s) => System.Uri.EscapeDataString(s);

    /// <summary>
    /// Callers pass a table plus a where clause, which is appended after "select count(*) from ".
    /// The results are compared with long literals such as 1L, so the boxed count must be a 64-bit
    /// integer for Assert.Equal to match.
    /// </summary>
    static object Count(string sql, params (string, object)[] values) => Db.Scalar("select count(*) from " + sql, values);

    [Fact]
    public void RoomIsAddedOnceWithItsOwnCode()
    {
        string room = NewID("房"), head = NewID("h");
        var b = Admin();
        b.Get("ResourceAdmin/InsertJF.aspx");
        b.Post(("txt_mRoom", room), ("txt_sIDhead", head), ("Button1", "添加"));
        Assert.Equal(new[] { "机房信息添加成功！" }, b.Alerts);
        Assert.Equal(head, Db.Scalar("select sIDhead from tb_mRoom where cRoom=@r and aID='admin'", ("@r", room)));
        // The operation log stores room and head joined by one space.
        Assert.Equal(1L, Count("tb_operate where cType='机房' and oContent=@c", ("@c", room + " " + head)));

        // The first refusal is for a repeated room name with a new code. The following post, made
        // on the page as it stands after that refusal, reuses the taken code with a new name and
        // gets the code-specific alert.
        b.Get("ResourceAdmin/InsertJF.aspx");
        b.Post(("txt_mRoom", room), ("txt_sIDhead", NewID("h")), ("Button1", "添加"));
        Assert.Equal(new[] { "注意：此机房信息已存在！" }, b.Alerts);
        b.Post(("txt_mRoom", NewID("房")), ("txt_sIDhead", head), ("Button1", "添加"));
        Assert.Equal(new[] { "注意：此机房编码已存在！请用其他编码！" }, b.Alerts);
    }

    [Fact]
    public void CabinetIsAddedWithItsFreeUnitsAndRefusedTwiceOrWithoutUnitCount()
    {
        var (room, vlan) = RoomAndVlan();
        string cID = NewID("C");
        var b = Admin();
        b.Get("ResourceAdmin/InsertCabinet.aspx");
        // A unit count of "3" must give mNum 3, mNotUse 3 and free units 1,2,3, all tagged with
        // the chosen VLAN.
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_cID", cID), ("txt_mNum", "3"), ("btn_InsertOrUpdate", "添加"));
        Assert.Equal(new[] { "机柜信息添加成功！" }, b.Alerts);
        Assert.Equal("3 3 " + vlan, Db.Scalar("select concat(mNum,' ',mNotUse,' ',vlan) from tb_cabinet where cRoom=@r and cID=@c", ("@r", room), ("@c", cID)));
        Assert.Equal("1,2,3", Db.Scalar("select group_concat(mID order by mID) from tb_DetailsCabinet where cRoom=@r and cID=@c and dcState='未使用' and vlan=@v", ("@r", room), ("@c", cID), ("@v", vlan)));

        b.Get("ResourceAdmin/InsertCabinet.aspx");
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_cID", cID), ("txt_mNum", "2"), ("btn_InsertOrUpdate", "添加"));
        Assert.Equal(new[] { "注意：此机柜已存在！" }, b.Alerts);
        // An empty unit count gets the generic failure alert. The count on the next check (1
        // cabinet in the room) shows that neither refused post inserted anything.
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_cID", NewID("C")), ("txt_mNum", ""), ("btn_InsertOrUpdate", "添加"));
        Assert.Equal(new[] { "注意：机柜信息添加失败！" }, b.Alerts);
        Assert.Equal(1L, Count("tb_cabinet where cRoom=@r", ("@r", room)));
    }

    [Fact]
    public void VlanIsListedAddedOnceAndDeleted()
    {
        string v1 = NewID("v"), v2 = NewID("v");
        var b = Admin();
        b.Get("ResourceAdmin/VlanAdmin.aspx");
        foreach (string v in new[] { v1, v2 })
        {
            b.Post(("lBoxVlan", ""), ("txt_vlan", v), ("btn_insertVlan", "添加"));
            Assert.Equal(new[] { "VLAN" + v + "添加成功！" }, b.Alerts);
        }
        Assert.Contains("<option value=\"" + v2 + "\">", b.Html);
        b.Post(("lBoxVlan", ""), ("txt_vlan", v1), ("btn_insertVlan", "添加"));
        Assert.Equal(new[] { "注意：此VLAN已存在！" }, b.Alerts);
        b.Post(("lBoxVlan", ""), ("txt_vlan", ""), ("btn_insertVlan", "添加"));
        Assert.Equal(new[] { "注意：VLAN不能为空！" }, b.Alerts);

        // Choosing an item in lBoxVlan is a postback of its own; the delete button then acts on
        // that selection.
        b.Post(("__EVENTTARGET", "lBoxVlan"), ("lBoxVlan", v1));
        b.Post(("btn_deleteVlan", "删除"));
        Assert.Equal(new[] { "VLAN" + v1 + "删除成功！" }, b.Alerts);
        Assert.Equal(1L, Count("tb_vlan where vlan in (@a,@b)", ("@a", v1), ("@b", v2)));
        // Three log rows are expected: two successful adds and one delete. The refused duplicate
        // and the empty value leave no log row.
        Assert.Equal(3L, Count("tb_operate where cType='VLAN' and oContent in (@a,@b)", ("@a", v1), ("@b", v2)));
    }

    [Fact]
    public void CabinetPageDrawsFreeAndUsedUnitsAndAddsAndDeletesUnits()
    {
        var (room, vlan) = RoomAndVlan();
        string cID = Cabinet(room, vlan, 2), sID = NewID("S");
        // Unit 2 is marked used and given a 2U server with one IP and 10M bandwidth. The page
        // should then draw unit 1 as free, 10px high with a delete link, and unit 2 as used, 40px
        // high with its IP and bandwidth.
        Db.Execute("update tb_DetailsCabinet set dcState='已使用' where cRoom=@r and cID=@c and mID=2", ("@r", room), ("@c", cID));
        Db.Execute("insert into tb_server(sID,cRoom,cID,mID,mHeight,sState,sPeizhi,sDaikuan) values(@s,@r,@c,'2','2U','使用','标准','10M')", ("@s", sID), ("@r", room), ("@c", cID));
        Db.Execute("insert into tb_serverIP(sID,sIP) values(@s,'192.0.2.9')", ("@s", sID));
        string page = "ResourceAdmin/Cabinet.aspx?cRoom=" + Url(room) + "&cID=" + cID;
        var b = Admin();
        b.Get(page);
        Assert.Empty(b.Alerts);
        Assert.Matches("id=\"[^\"]*cNUse\"[^>]*height=\"10px\"[\\s\\S]*deleteCabinet.aspx\\?cID=" + cID + "&mID=1&cRoom=", b.Html);
        Assert.Matches("id=\"[^\"]*cUse\"[^>]*height=\"40px\"[\\s\\S]*192.0.2.9[\\s\\S]*10M", b.Html);
        // Only the escaped room is lowercased. The room is "房" plus lowercase hex, so the change
        // touches just the %XX escape digits, which is how the page writes this link.
        Assert.Contains("UpdateVlan.aspx?cRoom=" + Url(room).ToLower() + "&cID=" + cID + "&mID=2", b.Html);
        var n = new Browser();
        n.SignIn(Browser.Account("业务员", "业务员"));
        (n.Html, n.Url) = (b.Html, b.Url);
        n.Post(("lbtn_addDC", ""), ("__EVENTTARGET", "lbtn_addDC"));
        Assert.Equal(new[] { "您没有资源查询权限！" }, n.Alerts);

        b.Post(("lbtn_addDC", ""), ("__EVENTTARGET", "lbtn_addDC"));
        // After the add there are units 1,2,3 and two of them free (1 and 3), so mNum and mNotUse
        // must read "3 2". The new unit takes mID 3, one past the highest, and inherits the
        // cabinet's VLAN.
        Assert.Equal("3 2", Db.Scalar("select concat(mNum,' ',mNotUse) from tb_cabinet where cRoom=@r and cID=@c", ("@r", room), ("@c", cID)));
        Assert.Equal(vlan, Db.Scalar("select vlan from tb_DetailsCabinet where cRoom=@r and cID=@c and mID=3 and dcState='未使用'", ("@r", room), ("@c", cID)));

        // Deleting free unit 1 leaves units 2 and 3 with one free, so the counts must read "2 1".
        // The page answers with a script that sends the browser back to Cabinet.aspx.
        b.Get("ResourceAdmin/deleteCabinet.aspx?cID=" + cID + "&mID=1&cRoom=" + Url(room));
        Assert.Contains("location='Cabinet.aspx?cRoom=", b.Html);
        Assert.Equal("2 1", Db.Scalar("select concat(mNum,' ',mNotUse) from tb_cabinet where cRoom=@r and cID=@c", ("@r", room), ("@c", cID)));
        Assert.Equal("2,3", Db.Scalar("select group_concat(mID order by mID) from tb_DetailsCabinet where cRoom=@r and cID=@c", ("@r", room), ("@c", cID)));
    }

    [Fact]
    public void UnitVlanIsChanged()
    {
        var (room, vlan) = RoomAndVlan();
        string other = NewID("v"), cID = Cabinet(room, vlan, 2);
        Db.Execute("insert into tb_vlan(vlan) values(@v)", ("@v", other));
        var b = Admin();
        b.Get("ResourceAdmin/UpdateVlan.aspx?cRoom=" + Url(room) + "&cID=" + cID + "&mID=2");
        // The unit's current VLAN must come preselected in ddl_vlan.
        Assert.Contains("<option selected=\"selected\" value=\"" + vlan + "\">", b.Html);
        b.Post(("ddl_vlan", other), ("btn_update", "修改"));
        Assert.Equal(new[] { "vlan已修改！" }, b.Alerts);
        // Only unit 2 changes. Ordered by mID, the values read "vlan,other".
        Assert.Equal(vlan + "," + other, Db.Scalar("select group_concat(vlan order by mID) from tb_DetailsCabinet where cRoom=@r and cID=@c", ("@r", room), ("@c", cID)));

        // This room name containing '&' exists only in tb_DetailsCabinet. The page must
        // HTML-escape it to &amp; in its label, and the query string must carry the whole name so
        // the update reaches this row.
        string amp = room + "&B";
        Db.Execute("insert into tb_DetailsCabinet(cRoom,cID,mID,vlan) values(@r,@c,1,@v)", ("@r", amp), ("@c", cID), ("@v", vlan));
        b.Get("ResourceAdmin/UpdateVlan.aspx?cRoom=" + Url(amp) + "&cID=" + cID + "&mID=1");
        Assert.Contains("机房：" + room + "&amp;B ", b.Html);
        b.Post(("ddl_vlan", other), ("btn_update", "修改"));
        Assert.Equal(other, Db.Scalar("select vlan from tb_DetailsCabinet where cRoom=@r and cID=@c", ("@r", amp), ("@c", cID)));
    }

    [Fact]
    public void DeletingAUnitLeavesTheSameUnitOfTheSameCabinetInAnotherRoom()
    {
        var (room, vlan) = RoomAndVlan();
        var (room2, _) = RoomAndVlan();
        string cID = Cabinet(room, vlan, 2);
        Db.Execute("insert into tb_DetailsCabinet(cRoom,cID,mID,vlan) values(@r,@c,2,@v)", ("@r", room2), ("@c", cID), ("@v", vlan));
        Admin().Get("ResourceAdmin/deleteCabinet.aspx?cID=" + cID + "&mID=2&cRoom=" + Url(room));
        // The same cabinet and unit number exist in two rooms. In MySQL, sum(cRoom=@r) counts
        // matching rows as 1s, so "0 1" means only the row in the named room was deleted.
        Assert.Equal("0 1", Db.Scalar("select concat(sum(cRoom=@r),' ',sum(cRoom=@r2)) from tb_DetailsCabinet where cID=@c and mID=2", ("@r", room), ("@r2", room2), ("@c", cID)));
    }

    [Fact]
    public void UnitVlanPageGoesBackToItsCabinet()
    {
        var (room, vlan) = RoomAndVlan();
        string cID = Cabinet(room, vlan, 1);
        var b = Admin();
        b.Get("ResourceAdmin/UpdateVlan.aspx?cRoom=" + Url(room) + "&cID=" + cID + "&mID=1");
        b.Post(("btn_fanhui", "返回"));
        Assert.Contains("ResourceAdmin/Cabinet.aspx?cRoom=", b.Url);
        // After going back, the cabinet page shows its room-cabinet label, which proves the room
        // and cabinet survived the round trip.
        Assert.Contains("cRoomcID\">" + room + "-" + cID + "<", b.Html);
    }

    [Fact]
    public void CabinetListShowsEachRoomWithItsCabinetsUsedAndFree()
    {
        var (room, vlan) = RoomAndVlan();
        string c1 = Cabinet(room, vlan, 4), c2 = Cabinet(room, vlan, 2);
        // With c1's mNotUse set to 1, the list must show used 4-1=3 and free 1 for c1. c2 stays at
        // used 0 and free 2.
        Db.Execute("update tb_cabinet set mNotUse=1 where cID=@c", ("@c", c1));
        var b = Admin();
        b.Get("cabinetAdmin/CabinetList.aspx");
        Assert.Contains(room + "：", b.Html);
        Assert.Matches("Cabinet.aspx\\?cRoom=[^\"]*&cID=" + c1 + "\"><span[^>]*>" + c1 + "</span></a>\\s*已用：<span[^>]*>3</span> 空闲：<span[^>]*>1</span>", b.Html);
        Assert.Matches("cID=" + c2 + "\"><span[^>]*>" + c2 + "</span></a>\\s*已用：<span[^>]*>0</span> 空闲：<span[^>]*>2</span>", b.Html);
    }

    [Fact]
    public void SearchCabinetFindsARoomsCabinetsShowsDetailsAndDeletesOnlyFreeOnes()
    {
        var (room, vlan) = RoomAndVlan();
        string free = Cabinet(room, vlan, 2), used = Cabinet(room, vlan, 14);
        Db.Execute("update tb_cabinet set cState='已使用' where cID=@c", ("@c", used));
        Db.Execute("update tb_DetailsCabinet set dcState='已使用' where cID=@c and mID=1", ("@c", used));
        var b = Admin();
        b.Get("cabinetAdmin/SearchCabinet.aspx");
        b.Post(("ddl_cRoom", room), ("btn_search", "查询"));
        // Row order is not fixed, so both cabinets are compared after sorting. A cabinet's index
        // in rows then becomes the row number in the Delete$ and Select$ arguments.
        var rows = Regex.Matches(b.Html, "<td>" + room + "</td><td>(C\\w+)</td>").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(new[] { free, used }.OrderBy(c => c), rows.OrderBy(c => c));

        int usedRow = System.Array.IndexOf(rows, used);
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Delete$" + usedRow));
        Assert.Equal(new[] { "注意：已使用的机柜目前不能删除！" }, b.Alerts);
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$" + usedRow));
        // The detail URL carries doubled '&&' separators and the room unescaped, exactly as the
        // page writes it. The 14-unit cabinet shows 13 Select$ links on its first page, so unit 14
        // is on page 2.
        Assert.EndsWith("DetailsCabinet.aspx?cRoom=" + room + "&&cID=" + used, b.Url);
        Assert.Equal(13, Regex.Matches(b.Html, "Select\\$").Count);
        Assert.Contains("<td>1</td><td><font color=green>已使用</font></td>", b.Html);
        // A second signed-in browser opens the free cabinet's details. b then pages on and must
        // still show the used cabinet's unit 14.
        Admin().Get("cabinetAdmin/DetailsCabinet.aspx?cRoom=" + Url(room) + "&cID=" + free);
        b.Post(("__EVENTTARGET", "AspNetPager1"), ("__EVENTARGUMENT", "2"));
        Assert.Contains("<td>14</td><td><font color=red>未使用</font></td>", b.Html);
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$0"));
        // Selecting free unit 14 leads to InsertServer with room, cabinet and unit preset.
        Assert.EndsWith("ServerAdmin/InsertServer.aspx?cRoom=" + room + "&&cID=" + used + "&&mID=14", b.Url);

        // The search is run again to get current row indices before the free cabinet is deleted.
        // Deleting it must remove its units too, while the used cabinet stays.
        b.Get("cabinetAdmin/SearchCabinet.aspx");
        b.Post(("ddl_cRoom", room), ("btn_search", "查询"));
        rows = Regex.Matches(b.Html, "<td>" + room + "</td><td>(C\\w+)</td>").Select(m => m.Groups[1].Value).ToArray();
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Delete$" + System.Array.IndexOf(rows, free)));
        Assert.Equal(new[] { "机柜删除成功！" }, b.Alerts);
        Assert.Equal(0L, Count("tb_cabinet where cID=@c", ("@c", free)));
        Assert.Equal(0L, Count("tb_DetailsCabinet where cID=@c", ("@c", free)));
        Assert.Equal(1L, Count("tb_cabinet where cID=@c", ("@c", used)));
    }

    [Fact]
    public void IpsAreAddedOneByOneAsAListAndAsARangeOnce()
    {
        var (room, vlan) = RoomAndVlan();
        string p = NewID("");
        var b = Admin();
        b.Get("ipAdmin/InsertIP.aspx");
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_ip", p + ".0.0.1"), ("btn_insert", "添加"));
        Assert.Equal(new[] { "此IP添加成功！" }, b.Alerts);
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_ip", p + ".0.0.1"), ("btn_insert", "添加"));
        Assert.Equal(new[] { "注意：此IP已存在！" }, b.Alerts);

        // btn_more switches the page to its batch form before batch fields are posted. After the
        // refusal at the next range, the page stays on that form, so later batch posts skip it.
        b.Post(("btn_more", "批量添加"));
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_ipMut", p + ".0.1.1\r\n" + p + ".0.1.2"), ("btn_addMulti", "添加"));
        Assert.Equal(new[] { "IP添加成功！" }, b.Alerts);
        b.Post(("btn_more", "批量添加"));
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_1", p), ("txt_2", "0"), ("txt_3", "2"), ("txt_4", "1"), ("txt_04", "3"), ("btn_add", "添加"));
        Assert.Equal(new[] { "IP添加成功！" }, b.Alerts);
        // Six addresses are expected: .0.0.1, then .0.1.1 and .0.1.2 from the list, then .0.2.1 to
        // .0.2.3 because the range runs inclusively from txt_4 to txt_04. The log count of 4 is
        // what these three adds leave.
        Assert.Equal(6L, Count("tb_IP where ip like concat(@p,'%') and cRoom=@r and ipVlan=@v and ipState='未使用'", ("@p", p), ("@r", room), ("@v", vlan)));
        Assert.Equal(4L, Count("tb_operate where cType='IP地址' and oType='添加' and oContent like concat(@p,'%')", ("@p", p)));

        b.Post(("btn_more", "批量添加"));
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_1", p), ("txt_2", "0"), ("txt_3", "2"), ("txt_4", "3"), ("txt_04", "4"), ("btn_add", "添加"));
        Assert.Equal(new[] { "注意：IP:" + p + ".0.2.3已存在！" }, b.Alerts);
        // The range 0..1 covers .0.2.0 and .0.2.1. Only .0.2.1 exists, so it is the one named.
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_1", p), ("txt_2", "0"), ("txt_3", "2"), ("txt_4", "0"), ("txt_04", "1"), ("btn_add", "添加"));
        Assert.Equal(new[] { "注意：IP:" + p + ".0.2.1已存在！" }, b.Alerts);
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_ipMut", p + ".0.1.3\r\n" + p + ".0.1.2"), ("btn_addMulti", "添加"));
        Assert.Equal(new[] { "注意：IP:" + p + ".0.1.2已存在！" }, b.Alerts);
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_1", p), ("txt_2", ""), ("txt_3", "3"), ("txt_4", "1"), ("txt_04", "1"), ("btn_add", "添加"));
        Assert.Equal(new[] { "注意：输入的IP项有空值！" }, b.Alerts);
        // The count is still 6, so no refused batch added anything, including the new .0.2.4,
        // .0.2.0 and .0.1.3 it contained.
        Assert.Equal(6L, Count("tb_IP where ip like concat(@p,'%')", ("@p", p)));
    }

    [Fact]
    public void IpsAreMovedToAnotherRoomAndVlanOneByOneAndAsARange()
    {
        var (room, vlan) = RoomAndVlan();
        var (room2, vlan2) = RoomAndVlan();
        string p = NewID("");
        foreach (string ip in new[] { ".0.0.1", ".0.2.1", ".0.2.2" })
        {
            Db.Execute("insert into tb_IP(ip,cRoom,ipVlan) values(@i,@r,@v)", ("@i", p + ip), ("@r", room), ("@v", vlan));
        }
        var b = Admin();
        b.Get("ipAdmin/InsertIP.aspx");
        // lbtn_xiugai switches the page to its modify form. The posts that follow move addresses
        // to room2 and vlan2.
        b.Post(("__EVENTTARGET", "lbtn_xiugai"));
        b.Post(("ddl_cRoom", room2), ("ddl_vlan", vlan2), ("txt_ip", p + ".0.0.1"), ("btn_xiugai1", "修改"));
        Assert.Equal(new[] { p + ".0.0.1IP信息修改成功！" }, b.Alerts);
        b.Post(("ddl_cRoom", room2), ("ddl_vlan", vlan2), ("txt_ip", p + ".0.0.9"), ("btn_xiugai1", "修改"));
        Assert.Equal(new[] { "注意：此IP不存在！" }, b.Alerts);
        b.Post(("btn_more", "批量修改"));
        b.Post(("ddl_cRoom", room2), ("ddl_vlan", vlan2), ("txt_1", p), ("txt_2", "0"), ("txt_3", "2"), ("txt_4", "1"), ("txt_04", "2"), ("btn_xiugai3", "修改"));
        Assert.Equal(new[] { "IP信息修改成功！" }, b.Alerts);
        // Three addresses are expected in room2 with an update date: .0.0.1 moved singly, then
        // .0.2.1 and .0.2.2 moved as a range. The range with an empty txt_4 must fail.
        Assert.Equal(3L, Count("tb_IP where ip like concat(@p,'%') and cRoom=@r and ipVlan=@v and ipUpdateDate is not null", ("@p", p), ("@r", room2), ("@v", vlan2)));
        b.Post(("ddl_cRoom", room), ("ddl_vlan", vlan), ("txt_1", p), ("txt_2", "0"), ("txt_3", "2"), ("txt_4", ""), ("txt_04", "2"), ("btn_xiugai3", "修改"));
        Assert.Equal(new[] { "IP信息修改失败！" }, b.Alerts);
    }

    [Fact]
    public void SearchIpFindsARoomsIpsPagesDisablesAndDeletesFreeOnes()
    {
        var (room, vlan) = RoomAndVlan();
        string p = NewID("");
        for (int i = 1; i <= 15; i++)
        {
            // Fifteen addresses are inserted, all free except .0.0.2.
            Db.Execute("insert into tb_IP(ip,cRoom,ipVlan,ipState) values(@i,@r,@v,@s)", ("@i", p + ".0.0." + i), ("@r", room), ("@v", vlan), ("@s", i == 2 ? "已使用" : "未使用"));
        }
        string Row(int i) => "<td>" + room + "</td><td>" + vlan + "</td><td>" + p + ".0.0." + i + "</td>";
        var b = Admin();
        b.Get("ipAdmin/SearchIP.aspx");
        b.Post(("ddl_cRoom", room), ("btn_chaxun", "查询"));
        // Page 1 shows 13 of the 15 rows and page 2 the other 2. With the addresses sorted as text
        // (1,10..15,2..9), .0.0.9 is among the last two.
        Assert.Equal(13, Regex.Matches(b.Html, "<td>" + room + "</td>").Count);
        b.Post(("__EVENTTARGET", "AspNetPager1"), ("__EVENTARGUMENT", "2"));
        Assert.Contains(Row(9), b.Html);
        Assert.Equal(2, Regex.Matches(b.Html, "<td>" + room + "</td>").Count);

        b.Post(("txt_Value", p + ".0.0.1"), ("btn_chaxun", "查询"));
        Assert.Contains(Row(1) + "<td><font color=red>未使用</font></td>", b.Html);
        // The grid's state-toggle link has a generated control name, so it is read from the
        // __doPostBack call in the HTML. It is read again after each search because the grid is
        // re-rendered.
        string toggle = Regex.Match(b.Html, "__doPostBack\\(&#39;(gv_ip[^&]*LinkButton1)&#39;").Groups[1].Value;
        b.Post(("__EVENTTARGET", toggle));
        // Toggling a free address disables it, and toggling again at the next step returns it to
        // the free state.
        Assert.Equal("禁用", Db.Scalar("select ipState from tb_IP where ip=@i", ("@i", p + ".0.0.1")));
        b.Post(("txt_Value", p + ".0.0.1"), ("btn_chaxun", "查询"));
        b.Post(("__EVENTTARGET", Regex.Match(b.Html, "__doPostBack\\(&#39;(gv_ip[^&]*LinkButton1)&#39;").Groups[1].Value));
        Assert.Equal("未使用", Db.Scalar("select ipState from tb_IP where ip=@i", ("@i", p + ".0.0.1")));

        b.Post(("txt_Value", p + ".0.0.2"), ("ddl_ipState", "已使用"), ("btn_chaxun", "查询"));
        Assert.Contains(Row(2) + "<td><font color=green>已使用</font></td>", b.Html);
        // The used address cannot be deleted; selecting it opens the server search for that IP.
        b.Post(("__EVENTTARGET", "gv_ip"), ("__EVENTARGUMENT", "Delete$0"));
        Assert.Equal(new[] { "注意：已使用的IP不能删除！" }, b.Alerts);
        b.Post(("__EVENTTARGET", "gv_ip"), ("__EVENTARGUMENT", "Select$0"));
        Assert.EndsWith("ServerAdmin/SearchServer.aspx?IP=" + p + ".0.0.2", b.Url);

        b.Get("ipAdmin/SearchIP.aspx");
        b.Post(("txt_Value", p + ".0.0.3"), ("ddl_cRoom", room), ("ddl_vlan", vlan), ("btn_chaxun", "查询"));
        b.Post(("__EVENTTARGET", "gv_ip"), ("__EVENTARGUMENT", "Delete$0"));
        Assert.Equal(new[] { p + ".0.0.3已被成功删除！" }, b.Alerts);
        // Deleting free .0.0.3 leaves 14 of the 15 addresses.
        Assert.Equal(14L, Count("tb_IP where ip like concat(@p,'%')", ("@p", p)));
    }

    [Fact]
    public void PagesSendVisitorsWithoutSignInOrPermissionAway()
    {
        var b = new Browser();
        b.Get("ResourceAdmin/InsertJF.aspx");
        Assert.Equal(new[] { "未登录或超时,请登录！" }, b.Alerts);

        // An address is inserted so the IP grid would have rows to show if the permission check
        // let it through.
        Db.Execute("insert into tb_IP(ip) values(@i)", ("@i", NewID("") + ".0.0.1"));
        b.SignIn(Browser.Account("技术员", "技术员"));
        b.Get("ipAdmin/SearchIP.aspx");
        Assert.Equal(new[] { "您没有资源查询权限！" }, b.Alerts);
        Assert.DoesNotContain("gv_ip", b.Html);
        // Even the page's own "all" postback must leave the grid unrendered for an account without
        // query permission.
        b.Post(("__EVENTTARGET", "btn_quanxian"));
        Assert.Equal(new[] { "您没有资源查询权限！" }, b.Alerts);
        Assert.DoesNotContain("gv_ip", b.Html);

        var (room, vlan) = RoomAndVlan();
        string cID = Cabinet(room, vlan, 1);
        b.Get("ResourceAdmin/deleteCabinet.aspx?cID=" + cID + "&mID=1&cRoom=" + Url(room));
        Assert.Equal(new[] { "您没有资源删除权限！" }, b.Alerts);
        // After the refused delete, the cabinet's counts and its unit row are unchanged.
        Assert.Equal("1 1", Db.Scalar("select concat(mNum,' ',mNotUse) from tb_cabinet where cID=@c", ("@c", cID)));
        Assert.Equal(1L, Count("tb_DetailsCabinet where cID=@c", ("@c", cID)));
    }
}
