<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchServer.aspx.cs" Inherits="serverAdmin_SearchServer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器查询</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p><asp:DropDownList ID="ddl_type" runat="server"><asp:ListItem>服务器编号</asp:ListItem><asp:ListItem>IP地址</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txt_value" runat="server" />
    <asp:DropDownList ID="ddl_sDaikuan" runat="server"><asp:ListItem>带宽</asp:ListItem><asp:ListItem>10M</asp:ListItem><asp:ListItem>100M</asp:ListItem><asp:ListItem>1000M</asp:ListItem></asp:DropDownList></p>
  <p><asp:DropDownList ID="ddl_cRoom" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_cRoom_SelectedIndexChanged" />
    <asp:DropDownList ID="ddl_cID" runat="server" />
    <asp:DropDownList ID="ddl_sXingzhi" runat="server"><asp:ListItem>性质</asp:ListItem><asp:ListItem>租赁</asp:ListItem><asp:ListItem>托管</asp:ListItem></asp:DropDownList>
    <asp:DropDownList ID="ddl_sState" runat="server"><asp:ListItem>状态</asp:ListItem><asp:ListItem>空闲</asp:ListItem><asp:ListItem>使用</asp:ListItem><asp:ListItem>维护</asp:ListItem></asp:DropDownList>
    <asp:DropDownList ID="ddl_BZpeizhi" runat="server" />
    <asp:DropDownList ID="ddl_ZBxh" runat="server" />
    <asp:DropDownList ID="ddl_CPUxh" runat="server" />
    <asp:DropDownList ID="ddl_NCxh" runat="server" />
    <asp:DropDownList ID="ddl_NCsl" runat="server"><asp:ListItem>数量</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList>
    <asp:DropDownList ID="ddl_YPxh" runat="server" />
    <asp:DropDownList ID="ddl_YPsl" runat="server"><asp:ListItem>数量</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></p>
  <p><asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click1" />
    <asp:LinkButton ID="lbtn_pzCondition" runat="server" OnClick="lbtn_pzCondition_Click">配置状况</asp:LinkButton>
    每页<asp:TextBox ID="txt_num" runat="server" Width="30" />行
    <asp:CheckBox ID="cb_serverManage" runat="server" Text="在本页查看" />
    共<asp:Label ID="lbl_total" runat="server" />台</p>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand" OnSelectedIndexChanging="GridView1_SelectedIndexChanging">
    <Columns>
      <asp:TemplateField HeaderText="编号"><ItemTemplate><asp:LinkButton ID="lbtn_sID" runat="server" CommandArgument='<%# Eval("sID") %>' Text='<%# Eval("sID") %>' OnClick="lbtn_sID_Click" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="sXingzhi" HeaderText="性质" />
      <asp:BoundField DataField="sPeizhi" HeaderText="配置" />
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:TemplateField HeaderText="机位"><ItemTemplate><%# Eval("cID") %>-<%# Eval("mID") %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="IP"><ItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("sIP") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="sDaikuan" HeaderText="带宽" />
      <asp:TemplateField HeaderText="状态"><ItemTemplate><asp:LinkButton ID="lbtn_ssID" runat="server" CommandArgument='<%# Eval("sID") %>' Text='<%# Eval("sState") %>' OnClick="lbtn_ssID_Click" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="备案"><ItemTemplate><asp:LinkButton ID="lbtn_ba" runat="server" CommandArgument='<%# Eval("sIP") %>' Text="备案" OnClick="lbtn_ba_Click" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="非法"><ItemTemplate><asp:LinkButton ID="lbtn_ff" runat="server" CommandArgument='<%# Eval("sIP") %>' Text="非法" OnClick="lbtn_ff_Click" /></ItemTemplate></asp:TemplateField>
      <asp:HyperLinkField HeaderText="领取" Text="领取" DataNavigateUrlFields="sID,sPeizhi" DataNavigateUrlFormatString="Serverlock.aspx?sID={0}&pzhi={1}" />
      <asp:CommandField ShowSelectButton="True" SelectText="管理" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
  <div id="div_server_m" runat="server" visible="false"><iframe id="if_server" runat="server" width="100%" height="600" frameborder="0"></iframe></div>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
