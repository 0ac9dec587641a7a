<%@ Page Language="C#" AutoEventWireup="true" CodeFile="InsertServer.aspx.cs" Inherits="serverAdmin_InsertServer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加服务器</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>编号：<asp:DropDownList ID="ddl_sIDhead" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_sIDhead_SelectedIndexChanged" />
    <asp:TextBox ID="txt_sID" runat="server" MaxLength="4" /></p>
  <p>性质：<asp:DropDownList ID="ddl_sXingzhi" runat="server"><asp:ListItem>租赁</asp:ListItem><asp:ListItem>托管</asp:ListItem></asp:DropDownList>
    配置：<asp:DropDownList ID="ddl_sPeizhi" runat="server" />
    <asp:Button ID="btn_addPeizhi" runat="server" Text="添加配置" OnClick="btn_addPeizhi_Click" /></p>
  <p>机房：<asp:DropDownList ID="ddl_cRoom" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_cRoom_SelectedIndexChanged" />
    机柜：<asp:DropDownList ID="ddl_cID" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_cID_SelectedIndexChanged" />
    机位：<asp:DropDownList ID="ddl_mID" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_mID_SelectedIndexChanged" />
    高度：<asp:DropDownList ID="ddl_mHeight" runat="server"><asp:ListItem>1U</asp:ListItem><asp:ListItem>2U</asp:ListItem><asp:ListItem>4U</asp:ListItem></asp:DropDownList></p>
  <p>可用IP：<asp:ListBox ID="lBox_allVlanIP" runat="server" />
    <asp:ImageButton ID="imgBtn_insert" runat="server" AlternateText="添加" OnClick="imgBtn_insert_Click" />
    <asp:ImageButton ID="imgBtn_delete" runat="server" AlternateText="移除" OnClick="imgBtn_delete_Click" />
    使用IP：<asp:ListBox ID="lBox_useIP" runat="server" /></p>
  <p>MAC（每行一个）：<asp:TextBox ID="txt_MAC" runat="server" TextMode="MultiLine" /></p>
  <p>备注：<asp:TextBox ID="txt_sRemark" runat="server" TextMode="MultiLine" /></p>
  <p>录入人：<asp:Label ID="lbl_aName" runat="server" /></p>
  <p><asp:Button ID="btn_next" runat="server" Text="下一步" OnClick="btn_next_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
