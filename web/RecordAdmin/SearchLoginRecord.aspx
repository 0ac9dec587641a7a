<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchLoginRecord.aspx.cs" Inherits="RecordAdmin_SearchLoginRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>登录记录</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:CheckBox ID="cBoxSearch" runat="server" Text="按" />
    <asp:DropDownList ID="ddl_searchType" runat="server">
      <asp:ListItem>帐号</asp:ListItem><asp:ListItem>姓名</asp:ListItem><asp:ListItem>类别</asp:ListItem><asp:ListItem>IP地址</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox ID="txt_searchValue" runat="server" />
    <asp:CheckBox ID="cBoxDate" runat="server" Text="登录日期" />
    <input id="sDate" runat="server" type="text" /> 至 <input id="eDate" runat="server" type="text" />
    <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" /></p>
  <p>删除 <asp:DropDownList ID="ddl_operateDate" runat="server">
      <asp:ListItem>一周前</asp:ListItem><asp:ListItem>一个月前</asp:ListItem><asp:ListItem>三个月前</asp:ListItem><asp:ListItem>半年前</asp:ListItem><asp:ListItem>一年前</asp:ListItem>
    </asp:DropDownList> 的登录记录
    <asp:Button ID="btn_shanchu" runat="server" Text="删除" OnClick="btn_shanchu_Click" /></p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" EmptyDataText="没有登录记录"
      OnRowDeleting="GridView1_RowDeleting" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
      <asp:BoundField DataField="lID" HeaderText="编号" />
      <asp:BoundField DataField="aID" HeaderText="帐号" />
      <asp:BoundField DataField="aName" HeaderText="姓名" />
      <asp:BoundField DataField="aLimitBelong" HeaderText="类别" />
      <asp:BoundField DataField="lIP" HeaderText="IP地址" />
      <asp:CommandField ShowSelectButton="True" SelectText="操作记录" />
      <asp:BoundField DataField="lDate" HeaderText="登录时间" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}" />
      <asp:CommandField ShowDeleteButton="True" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
