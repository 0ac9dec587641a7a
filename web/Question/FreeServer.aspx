<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FreeServer.aspx.cs" Inherits="Question_FreeServer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>空闲服务器</title>
<script type="text/javascript">
function CheckBoxSel(row) {
  var e = window.event;
  if (e && e.target && e.target.type == 'checkbox') return;
  var c = row.getElementsByTagName('input')[0];
  c.checked = !c.checked;
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:DataList ID="dl_product" runat="server">
    <ItemTemplate><%# Eval("pName") %> 配置：<%# Eval("pCfg") %> 机房：<%# Eval("pRoom") %> 价格：<%# Eval("pPrice") %> 期限：<%# Eval("pPriceAllot") %> IP：<%# Eval("pIP") %></ItemTemplate>
  </asp:DataList>
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="没有空闲服务器">
    <Columns>
      <asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBox" runat="server" value='<%# Eval("sID") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="sID" HeaderText="服务器" />
      <asp:BoundField DataField="sPeizhi" HeaderText="配置" />
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="cID" HeaderText="机柜" />
      <asp:BoundField DataField="mID" HeaderText="机位" />
      <asp:BoundField DataField="sDaikuan" HeaderText="带宽" />
      <asp:TemplateField HeaderText="操作"><ItemTemplate><a href='manage/Buy_OrderManage.aspx?type=buy&sID=<%# Eval("sID") %><%# getPPrice() %>'>购买</a> <a href='manage/Buy_OrderManage.aspx?type=Orderbuy&sID=<%# Eval("sID") %><%# getPPrice() %>'>预定</a></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <div id="div_page" runat="server"><webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" /></div>
  <p><asp:LinkButton ID="lbtn_tj" runat="server" OnClick="lbtn_tj_Click">购买选中的服务器</asp:LinkButton></p>
  <table>
    <tr id="tr_buy_order1" runat="server"><td>数量：<asp:Label ID="lbl_proNum" runat="server" /> 金额：<asp:Label ID="lbl_Money" runat="server" /><asp:HiddenField ID="hf_Money" runat="server" /></td></tr>
    <tr id="tr_buy_order2" runat="server"><td>IP数：<asp:DropDownList ID="ddl_IpNum" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_IpNum_SelectedIndexChanged">
        <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem>
      </asp:DropDownList>
      期限：<asp:DropDownList ID="ddl_Time" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_Time_SelectedIndexChanged">
        <asp:ListItem>1个月</asp:ListItem><asp:ListItem>3个月</asp:ListItem><asp:ListItem>半年</asp:ListItem><asp:ListItem>1年</asp:ListItem>
      </asp:DropDownList></td></tr>
    <tr id="tr_buy_order3" runat="server"><td><asp:Button ID="btn_ToBuy" runat="server" Text="立即购买" OnClick="btn_ToBuy_Click" /> <asp:Button ID="btn_ToOrder" runat="server" Text="订购" OnClick="btn_ToOrder_Click" /></td></tr>
  </table>
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
