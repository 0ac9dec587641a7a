<%@ Page Language="C#" AutoEventWireup="true" CodeFile="serverTrustship.aspx.cs" Inherits="ServerAdmin_ServerTrustship" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>托管服务器申请</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>服务器编号：<asp:DropDownList ID="ddl_sIDhead" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_sIDhead_SelectedIndexChanged" /><asp:Label ID="lbl_sID" runat="server" /></p>
  <p>机房：<asp:DropDownList ID="ddl_cRoom" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_cRoom_SelectedIndexChanged" />
    机柜：<asp:DropDownList ID="ddl_cID" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_cID_SelectedIndexChanged" />
    机位：<asp:DropDownList ID="ddl_mID" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_mID_SelectedIndexChanged" />
    高度：<asp:DropDownList ID="ddl_mHeight" runat="server"><asp:ListItem>1U</asp:ListItem><asp:ListItem>2U</asp:ListItem><asp:ListItem>4U</asp:ListItem></asp:DropDownList></p>
  <p>带宽：<asp:DropDownList ID="ddl_sDaikuan" runat="server"><asp:ListItem>10M</asp:ListItem><asp:ListItem>100M</asp:ListItem><asp:ListItem>1000M</asp:ListItem></asp:DropDownList>
    用途：<asp:DropDownList ID="ddl_rYongtu" runat="server" /></p>
  <p>可用IP：<asp:ListBox ID="lBox_allVlanIP" runat="server" />
    <asp:ImageButton ID="imgBtn_insert" runat="server" AlternateText="添加" OnClick="imgBtn_insert_Click" />
    <asp:ImageButton ID="imgBtn_delete" runat="server" AlternateText="移除" OnClick="imgBtn_delete_Click" />
    使用IP：<asp:ListBox ID="lBox_useIP" runat="server" /></p>
  <p>客户帐号：<asp:TextBox ID="txt_kehu" runat="server" /></p>
  <p>备注：<asp:TextBox ID="txt_sRemark" runat="server" TextMode="MultiLine" /></p>
  <p>申请人：<asp:Label ID="lbl_aName" runat="server" /></p>
  <p><asp:Button ID="btn_shenqing" runat="server" Text="申请" OnClick="btn_shenqing_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
