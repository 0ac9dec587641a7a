/*
 * End-to-end tests for the spare-part pages in two page sets: the model-name pages under
 * peijianAdmin and the ID-based parts pages under KuCunAdmin. Each test creates its own room,
 * directly in tb_mRoom, and its own unique model names. It then drives the pages through a
 * signed-in Browser and reads counts back from Db. StockIn is the shared setup: two models taken
 * into a new room, on which the stock-out, search and record tests build. Grid rows are read by
 * scraping the first three cells of each row. That row order feeds the GridView Select$n and
 * Delete$n postback arguments.
 */
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Spare part models and parts, their stock per room, the stock record and who uses a model.</summary>
public class PartTests
{
    static Browser Admin()
    {
        var b = new Browser();
        b.SignIn("admin");
        return b;
    }

    /// <summary>
    /// Nine hex characters from a GUID after a one-letter head make model and room names unique per
    /// run.
    /// </summary>
    static string NewID(string head = "p") => head + System.Guid.NewGuid().ToString("N").Substring(0, 9);

    /// <summary>
    /// The room is inserted straight into tb_mRoom so the room dropdowns of the stock pages can
    /// offer it.
    /// </summary>
    static string NewRoom()
    {
        string room = NewID();
        Db.Execute("insert into tb_mRoom(cRoom,sIDhead) values(@r,'PT')", ("@r", room));
        return room;
    }

    /// <summary>The text of the first cells of each grid row.</summary>
    static string[] Rows(Browser b) => Regex.Matches(b.Html, @"<tr[^>]*>\s*<td>(.*?)</td><td>(.*?)</td><td>(.*?)</td>").Select(m => m.Groups[1].Value + "|" + m.Groups[2].Value + "|" + m.Groups[3].Value).ToArray();

    /// <summary>
    /// Gives the row position that GridView command arguments such as Select$2 expect, or -1 when
    /// no row contains the text.
    /// </summary>
    static int RowIndex(Browser b, string part) => System.Array.FindIndex(Rows(b), r => r.Contains(part));

    /// <summary>
    /// Reads a room's stock for one model as "total/not in use", e.g. "5/5" right after taking 5
    /// in.
    /// </summary>
    static object Stock(string room, string model) => Db.Scalar("select concat(pTotal,'/',pNotUse) from tb_peijian where cRoom=@r and pXinghao=@m", ("@r", room), ("@m", model));

    [Fact]
    public void ModelsAreAddedListedByTypeAndDeleted()
    {
        var b = Admin();
        string box = NewID(), memory = NewID("0");
        b.Get("peijianAdmin/pjTypeInsert.aspx");
        b.Post(("txt_pXinghao", box), ("btn_add", "添加"));
        Assert.Equal(new[] { "配件型号添加成功！" }, b.Alerts);
        b.Get("peijianAdmin/pjTypeInsert.aspx");
        // Changing the type dropdown is an autopostback; it has to run first so the capacity box
        // is on the page for the next post.
        b.Post(("ddl_pType0", "内存"), ("__EVENTTARGET", "ddl_pType0"));
        b.Post(("txt_pXinghao", memory), ("txtDaxiao", "16"), ("btn_add", "添加"));
        Assert.Equal(new[] { "配件型号添加成功！" }, b.Alerts);
        // The capacity is stored as a number, 16.
        Assert.Equal(16, Db.Scalar("select pDaxiao from tb_pjXinghao where pType='内存' and pXinghao=@m", ("@m", memory)));

        b.Get("peijianAdmin/pjTypeAdmin.aspx");
        b.Post(("ddl_pType", "内存"), ("btn_searchType", "查询"));
        Assert.Contains("内存|" + memory + "|16", Rows(b));
        Assert.DoesNotContain(Rows(b), r => r.Contains(box));
        // The list page is saved so that after Select navigates away the browser can be put back
        // on it for the delete postback.
        string list = b.Html, url = b.Url;
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$" + RowIndex(b, memory)));
        // Selecting a model row opens stock search filtered by that model's type.
        Assert.EndsWith("peijianAdmin/pjKCsearch.aspx?pTypeName=内存", b.Url);

        (b.Html, b.Url) = (list, url);
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Delete$" + RowIndex(b, memory)));
        Assert.Equal(new[] { "配件型号删除成功！" }, b.Alerts);
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_pjXinghao where pXinghao=@m", ("@m", memory)));
        // The delete log holds the type and model joined by a space.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_operate where oType='删除' and oContent=concat('内存 ',@m)", ("@m", memory)));
    }

    [Fact]
    public void ModelInsertRefusesDuplicatesForbiddenCharactersLongNamesAndBadCapacities()
    {
        var b = Admin();
        string box = NewID();
        b.Get("peijianAdmin/pjTypeInsert.aspx");
        b.Post(("txt_pXinghao", box), ("btn_add", "添加"));
        b.Get("peijianAdmin/pjTypeInsert.aspx");
        // Each case is refused with its own alert: a model already present, a name with a bracket
        // or hyphen, and a 41-character name, one past the 40-character limit.
        foreach (var (model, alert) in new[] { (box, "注意：此配件型号已存在！"), ("a-b", "注意：配件型号中不能包含字符(或)或-"), (new string('x', 41), "注意：配件型号过长！请确保在20个汉字或40个字符之内！") })
        {
            b.Post(("txt_pXinghao", model), ("btn_add", "添加"));
            Assert.Equal(new[] { alert }, b.Alerts);
        }
        b.Post(("ddl_pType0", "硬盘"), ("__EVENTTARGET", "ddl_pType0"));
        // A non-numeric capacity for a hard-disk model makes the insert fail, and no model is
        // added.
        b.Post(("txt_pXinghao", NewID()), ("txtDaxiao", "大"), ("btn_add", "添加"));
        Assert.Equal(new[] { "注意：配件型号添加失败！" }, b.Alerts);
        // The refused duplicate left the first box model as the only row with that name.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_pjXinghao where pXinghao=@m", ("@m", box)));
    }

    /// <summary>Adds a model of each of two types and takes stock of them into a new room through PeijianIO.</summary>
    static (string room, string box, string memory) StockIn(Browser b)
    {
        string room = NewRoom(), box = NewID(), memory = NewID();
        // The two models go straight into tb_pjXinghao so the case and memory dropdowns list them.
        Db.Execute("insert into tb_pjXinghao(pType,pXinghao) values('机箱',@b),('内存',@m)", ("@b", box), ("@m", memory));
        b.Get("peijianAdmin/PeijianIO.aspx");
        // caozuo is not posted, so the page uses its default operation, stock in: 5 cases and 3
        // memory modules.
        b.Post(("ddl_cRoom", room), ("cBox_JX", "on"), ("ddl_JXxh", box), ("txt_JXsl", "5"), ("cBox_NC", "on"), ("ddl_NCxh", memory), ("txt_NCsl", "3"), ("txt_reason", "新购"), ("btn_dengji", "登记"));
        Assert.Equal(new[] { "入库成功！" }, b.Alerts);
        return (room, box, memory);
    }

    [Fact]
    public void PartsGoIntoAndOutOfARoomsStockWithTheRecord()
    {
        var b = Admin();
        var (room, box, memory) = StockIn(b);
        Assert.Equal("5/5", Stock(room, box));
        Assert.Equal("3/3", Stock(room, memory));

        b.Get("peijianAdmin/PeijianIO.aspx");
        b.Post(("cBox_qx", "on"), ("__EVENTTARGET", "cBox_qx"));
        // Ticking select-all checks all eight part checkboxes and renames its own label to invert
        // selection.
        Assert.Equal(8, Regex.Matches(b.Html, "type=\"checkbox\"[^>]*checked=").Count);
        Assert.Contains(">反选</label>", b.Html);
        b.Get("peijianAdmin/PeijianIO.aspx");
        b.Post(("ddl_cRoom", room), ("caozuo", "rrbtn_chuku"), ("cBox_JX", "on"), ("ddl_JXxh", box), ("txt_JXsl", "2"), ("txt_reason", "坏了"), ("btn_dengji", "登记"));
        Assert.Equal(new[] { "出库成功！" }, b.Alerts);
        // Taking 2 of 5 out lowers both total and not-in-use, 5/5 to 3/3, and the record lists in
        // then out in rID order.
        Assert.Equal("3/3", Stock(room, box));
        Assert.Equal("入库5,出库2", Db.Scalar("select group_concat(concat(pCaozuo,pNum) order by rID) from tb_pjRecord where cRoom=@r and pXinghao=@b", ("@r", room), ("@b", box)));
    }

    [Fact]
    public void StockOutRefusesMoreThanTheRoomHasAndNothingTicked()
    {
        var b = Admin();
        var (room, box, memory) = StockIn(b);
        string empty = NewRoom();
        b.Get("peijianAdmin/PeijianIO.aspx");
        // Asking for 6 when the room holds 5 is refused with an alert naming the room.
        b.Post(("ddl_cRoom", room), ("caozuo", "rrbtn_chuku"), ("cBox_JX", "on"), ("ddl_JXxh", box), ("txt_JXsl", "6"), ("btn_dengji", "登记"));
        Assert.Equal(new[] { "注意：" + room + "中机箱库存没有那么多数量！出库失败！" }, b.Alerts);
        b.Get("peijianAdmin/PeijianIO.aspx");
        // The fresh room has no row for the model at all, which gives a different alert from a
        // shortfall.
        b.Post(("ddl_cRoom", empty), ("caozuo", "rrbtn_chuku"), ("cBox_JX", "on"), ("ddl_JXxh", box), ("txt_JXsl", "1"), ("btn_dengji", "登记"));
        Assert.Equal(new[] { "注意：" + empty + " 库存中无此型号的机箱！出库失败！" }, b.Alerts);
        b.Get("peijianAdmin/PeijianIO.aspx");
        // The case line fails, and memory stays at 3/3, so one failing line leaves the other
        // ticked line untaken as well.
        b.Post(("ddl_cRoom", room), ("caozuo", "rrbtn_chuku"), ("cBox_JX", "on"), ("ddl_JXxh", box), ("txt_JXsl", "6"), ("cBox_NC", "on"), ("ddl_NCxh", memory), ("txt_NCsl", "1"), ("btn_dengji", "登记"));
        Assert.Equal("3/3", Stock(room, memory));
        b.Get("peijianAdmin/PeijianIO.aspx");
        b.Post(("ddl_cRoom", room), ("cBox_JX", "on"), ("ddl_JXxh", box), ("txt_JXsl", "1"), ("cBox_NC", "on"), ("ddl_NCxh", memory), ("txt_NCsl", "x"), ("btn_dengji", "登记"));
        Assert.Equal(new[] { "注意：入库失败！" }, b.Alerts);
        b.Get("peijianAdmin/PeijianIO.aspx");
        // Posting with no part ticked is refused as an empty stock-in.
        b.Post(("ddl_cRoom", room), ("btn_dengji", "登记"));
        Assert.Equal(new[] { "注意：入库对象不能为空！" }, b.Alerts);
        Assert.Equal("5/5", Stock(room, box));
        Assert.Equal(0L, Db.Scalar("select count(*) from tb_pjRecord where cRoom=@r and pCaozuo='出库'", ("@r", room)));
    }

    [Fact]
    public void StockIsSearchedByRoomTypeAndModelAndShowsTheServersUsingAModel()
    {
        var b = Admin();
        var (room, box, memory) = StockIn(b);
        string server = NewID();
        // Marks one case of this model as in use by a server in the room, which the use-condition
        // page lists.
        Db.Execute("insert into tb_spCondition(sID,pType,pXinghao,cNum,cRoom) values(@s,'机箱',@b,1,@r)", ("@s", server), ("@b", box), ("@r", room));

        b.Get("peijianAdmin/pjKCsearch.aspx");
        // A copy of the browser presses the all button so b stays on the unfiltered page; that
        // listing does not show the new case model.
        Assert.DoesNotContain(box, new Browser { Html = b.Html, Url = b.Url }.Post(("btn_quanxian", "全部")));
        b.Post(("ddl_cRoom", room), ("btn_chaxun", "查询"));
        // The room filter returns both models, memory row first.
        Assert.Equal(new[] { room + "|内存|" + memory, room + "|机箱|" + box }, Rows(b));
        // The type change postback refills the model dropdown, so the model can be picked in the
        // next post.
        b.Post(("ddl_pType", "机箱"), ("__EVENTTARGET", "ddl_pType"));
        b.Post(("ddl_pXinghao", box), ("btn_chaxun", "查询"));
        Assert.Equal(new[] { room + "|机箱|" + box }, Rows(b));

        // Select on the only row opens the use-condition page for that room, listing the server.
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$0"));
        Assert.Contains("peijianAdmin/phUseCondition.aspx?cRoom=" + room, b.Url);
        Assert.Contains(server, b.Html);
        // On the copy, moving the pager to page 1 gives a listing without the server.
        Assert.DoesNotContain(server, new Browser { Html = b.Html, Url = b.Url }.Post(("__EVENTTARGET", "AspNetPager1"), ("__EVENTARGUMENT", "1")));
        // Selecting the server row opens its details page.
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Select$0"));
        Assert.EndsWith("ServerAdmin/DetailsServer.aspx?sID=" + server, b.Url);

        // The pTypeName query string alone limits every row to memory models.
        b.Get("peijianAdmin/pjKCsearch.aspx?pTypeName=内存");
        Assert.All(Rows(b), r => Assert.Contains("|内存|", r));
    }

    [Fact]
    public void TheStockRecordIsFilteredByRoomOperationTypeAndModel()
    {
        var b = Admin();
        var (room, box, memory) = StockIn(b);
        b.Get("peijianAdmin/PeijianIO.aspx");
        b.Post(("ddl_cRoom", room), ("caozuo", "rrbtn_chuku"), ("cBox_JX", "on"), ("ddl_JXxh", box), ("txt_JXsl", "1"), ("btn_dengji", "登记"));

        b.Get("peijianAdmin/pjKCRecord.aspx");
        b.Post(("ddl_cRoom", room), ("btn_chaxun", "查询"));
        // The room has three records: case in, memory in and case out.
        Assert.Equal(3, Rows(b).Length);
        b.Post(("ddl_pCaozuo", "出库"), ("btn_chaxun", "查询"));
        // The operation filter 出库 leaves only the case-out record.
        Assert.Equal(new[] { room + "|机箱|" + box }, Rows(b));
        b.Post(("ddl_pType", "内存"), ("__EVENTTARGET", "ddl_pType"));
        b.Post(("btn_chaxun", "查询"));
        // With the type set to memory, the only record left is the memory stock-in.
        Assert.Equal(new[] { room + "|内存|" + memory }, Rows(b));
        b.Post(("ddl_pType", "机箱"), ("__EVENTTARGET", "ddl_pType"));
        b.Post(("ddl_pXinghao", box), ("ddl_pCaozuo", "入库"), ("btn_chaxun", "查询"));
        Assert.Equal(new[] { room + "|机箱|" + box }, Rows(b));
        // The stock-in record shows quantity 5 and reason 新购 from StockIn.
        Assert.Contains("<td>入库</td><td>5</td><td>新购</td>", b.Html);
    }

    [Fact]
    public void PartsAreAddedAndTakenIntoAndOutOfStockByID()
    {
        var b = Admin();
        string room = NewRoom(), box = NewID(), memory = NewID();
        b.Get("KuCunAdmin/addParts.aspx");
        // This page takes the type as a numeric dropdown value, and memory sizes are text such as
        // 16G.
        b.Post(("ddl_pType0", "1"), ("txt_pXinghao", box), ("btn_add", "添加"));
        Assert.Equal(new[] { "配件型号添加成功！" }, b.Alerts);
        b.Get("KuCunAdmin/addParts.aspx");
        b.Post(("ddl_pType0", "6"), ("txt_pXinghao", memory), ("txtDaxiao", "16G"), ("btn_add", "添加"));
        Assert.Equal(new[] { "配件型号添加成功！" }, b.Alerts);
        // The ID-based stock pages key parts by configID, so both IDs are read back for the
        // dropdowns.
        var boxID = Db.Scalar("select configID from tb_parts where configType='机箱' and configParam=@p", ("@p", box)).ToString();
        var memoryID = Db.Scalar("select configID from tb_parts where configType='内存' and configParam=@p and configSize='16G'", ("@p", memory)).ToString();

        b.Get("KuCunAdmin/StockManage.aspx");
        // A memory option shows the model and its size joined by a space.
        Assert.Contains("<option value=\"" + memoryID + "\">" + memory + " 16G</option>", b.Html);
        b.Post(("ddl_cRoom", room), ("cBox_JX", "on"), ("ddl_JXxh", boxID), ("txt_JXsl", "4"), ("cBox_NC", "on"), ("ddl_NCxh", memoryID), ("txt_NCsl", "6"), ("txt_reason", "采购"), ("btn_dengji", "登记"));
        Assert.Equal(new[] { "入库成功！" }, b.Alerts);
        b.Get("KuCunAdmin/StockManage.aspx");
        b.Post(("ddl_cRoom", room), ("caozuo", "rrbtn_chuku"), ("cBox_JX", "on"), ("ddl_JXxh", boxID), ("txt_JXsl", "3"), ("btn_dengji", "登记"));
        Assert.Equal(new[] { "出库成功！" }, b.Alerts);
        // Case 4 in and 3 out leaves 1, memory stays 6, ordered by configID.
        Assert.Equal("1,6", Db.Scalar("select group_concat(psNum order by configID) from tb_partsStock where cRoom=@r", ("@r", room)));
        // Three records: two stock-ins and one stock-out.
        Assert.Equal(3L, Db.Scalar("select count(*) from tb_partsRecord where cRoom=@r", ("@r", room)));

        b.Get("KuCunAdmin/StockManage.aspx");
        // Two requested against one held is refused, and the count stays 1.
        b.Post(("ddl_cRoom", room), ("caozuo", "rrbtn_chuku"), ("cBox_JX", "on"), ("ddl_JXxh", boxID), ("txt_JXsl", "2"), ("btn_dengji", "登记"));
        Assert.Equal(new[] { "注意：" + room + "中机箱库存没有那么多数量！出库失败！" }, b.Alerts);
        Assert.Equal(1, Db.Scalar("select psNum from tb_partsStock where cRoom=@r and configID=@c", ("@r", room), ("@c", boxID)));
        b.Get("KuCunAdmin/StockManage.aspx");
        b.Post(("ddl_cRoom", room), ("caozuo", "rrbtn_chuku"), ("cBox_JX", "on"), ("ddl_JXxh", boxID), ("txt_JXsl", "2"), ("cBox_NC", "on"), ("ddl_NCxh", memoryID), ("txt_NCsl", "1"), ("btn_dengji", "登记"));
        b.Get("KuCunAdmin/StockManage.aspx");
        // A non-numeric memory quantity fails the stock-in, leaving both counts unchanged.
        b.Post(("ddl_cRoom", room), ("cBox_JX", "on"), ("ddl_JXxh", boxID), ("txt_JXsl", "1"), ("cBox_NC", "on"), ("ddl_NCxh", memoryID), ("txt_NCsl", "x"), ("btn_dengji", "登记"));
        Assert.Equal(new[] { "注意：入库失败！" }, b.Alerts);
        Assert.Equal("1,6", Db.Scalar("select group_concat(psNum order by configID) from tb_partsStock where cRoom=@r", ("@r", room)));
    }

    [Fact]
    public void AddPartsRefusesDuplicatesAndCapacitiesWithoutG()
    {
        var b = Admin();
        string memory = NewID();
        b.Get("KuCunAdmin/addParts.aspx");
        b.Post(("ddl_pType0", "6"), ("txt_pXinghao", memory), ("txtDaxiao", "8G"), ("btn_add", "添加"));
        b.Get("KuCunAdmin/addParts.aspx");
        // After 8G exists, 8G again is a duplicate, and 16GB and an empty size both get the
        // wrong-parameter alert.
        foreach (var (size, alert) in new[] { ("8G", "注意：此配件型号已存在！"), ("16GB", "参数不正确！"), ("", "参数不正确！") })
        {
            b.Post(("ddl_pType0", "6"), ("txt_pXinghao", memory), ("txtDaxiao", size), ("btn_add", "添加"));
            Assert.Equal(new[] { alert }, b.Alerts);
        }
        // Only the first memory part was stored.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_parts where configParam=@p", ("@p", memory)));
    }

    [Fact]
    public void StaffWithoutTheStockPermissionsAreTurnedAway()
    {
        var b = new Browser();
        // The plain technician role gets the stock-add alert on every add or in/out page and the
        // stock-query alert on every listing page.
        b.SignIn(Browser.Account("技术员", "技术员"));
        foreach (var page in new[] { "peijianAdmin/PeijianIO.aspx", "peijianAdmin/pjTypeInsert.aspx", "KuCunAdmin/addParts.aspx", "KuCunAdmin/StockManage.aspx" })
        {
            b.Get(page);
            Assert.Equal(new[] { "您没有库存添加权限！" }, b.Alerts);
        }
        foreach (var page in new[] { "peijianAdmin/pjTypeAdmin.aspx", "peijianAdmin/pjKCsearch.aspx", "peijianAdmin/pjKCRecord.aspx", "peijianAdmin/phUseCondition.aspx", "KuCunAdmin/StorageInfo.aspx", "KuCunAdmin/StorageRecord.aspx", "KuCunAdmin/manageParts.aspx" })
        {
            b.Get(page);
            Assert.Equal(new[] { "您没有库存查询权限！" }, b.Alerts);
        }
    }

    [Fact]
    public void DeletingAModelNeedsTheStockDeletePermission()
    {
        string role = NewID();
        Db.Execute("insert into tb_role(roleName,roleBelong) values(@r,'技术员')", ("@r", role));
        // The role gets limit 9 as its only permission row; with it the model list opens, but
        // deleting is still refused.
        Db.Execute("insert into tb_roleLimit(roleID,limitID) select roleID,9 from tb_role where roleName=@r", ("@r", role));
        var b = new Browser();
        b.SignIn(Browser.Account("技术员", role));
        string model = NewID("0");
        Db.Execute("insert into tb_pjXinghao(pType,pXinghao) values('CPU',@m)", ("@m", model));
        b.Get("peijianAdmin/pjTypeAdmin.aspx");
        b.Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Delete$" + RowIndex(b, model)));
        Assert.Equal(new[] { "您没有库存删除权限！" }, b.Alerts);
        // The model survives the refused delete.
        Assert.Equal(1L, Db.Scalar("select count(*) from tb_pjXinghao where pXinghao=@m", ("@m", model)));
    }
}
