<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ServerPassword.aspx.cs" Inherits="serverAdmin_ServerPassword" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器密码管理</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <div id="search" runat="server">
    <asp:DropDownList ID="ddl_type" runat="server"><asp:ListItem>服务器编号</asp:ListItem><asp:ListItem>机房</asp:ListItem><asp:ListItem>状态</asp:ListItem><asp:ListItem>配置</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txt_value" runat="server" />
    <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
    <asp:Button ID="btn_searchAll" runat="server" Text="全部" OnClick="btn_searchAll_Click" />
  </div>
  <div id="GridView" runat="server">
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDataBound="GridView1_RowDataBound">
      <Columns>
        <asp:BoundField DataField="sID" HeaderText="服务器编号" />
        <asp:BoundField DataField="cRoom" HeaderText="机房" />
        <asp:BoundField DataField="sState" HeaderText="状态" />
        <asp:BoundField DataField="sPwd" HeaderText="密码" />
        <asp:BoundField DataField="aName" HeaderText="设置人" />
        <asp:BoundField DataField="spDate" HeaderText="设置时间" />
        <asp:CommandField ShowSelectButton="True" SelectText="设置密码" />
      </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
  </div>
  <div id="xg_bm_top_t" runat="server" visible="false">设置服务器密码</div>
  <div id="szPwd" runat="server" visible="false">
    <p>服务器编号：<asp:Label ID="lbl_sID" runat="server" /> 设置人：<asp:Label ID="lbl_oID" runat="server" /></p>
    <p>密码：<asp:TextBox ID="txt_sPwd" runat="server" /> <asp:LinkButton ID="lbtn_updatePwd" runat="server" OnClick="lbtn_updatePwd_Click">随机密码</asp:LinkButton></p>
  </div>
  <div id="xg_bm_top_b" runat="server" visible="false">
    <asp:Button ID="btn_update" runat="server" Text="保存" OnClick="btn_update_Click" />
    <asp:Button ID="btn_fanhui" runat="server" Text="返回" OnClick="btn_fanhui_Click" />
  </div>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
