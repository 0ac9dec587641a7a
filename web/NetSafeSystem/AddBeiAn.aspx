<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddBeiAn.aspx.cs" Inherits="upload" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>备案信息导入</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:Timer ID="Timer1" runat="server" Interval="300000" OnTick="Timer1_Tick" />
</ContentTemplate></asp:UpdatePanel>
  <p>操作人：<asp:Label ID="lbl_aID" runat="server" />
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:Button ID="btn_upload" runat="server" Text="上传" OnClick="btn_upload_Click" />
    <asp:Label ID="lbl_uState" runat="server" /></p>
  <p><asp:DropDownList ID="ddl_insertWay" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_insertWay_SelectedIndexChanged">
      <asp:ListItem>指定格式导入</asp:ListItem><asp:ListItem>非指定格式导入</asp:ListItem><asp:ListItem>域名导入</asp:ListItem>
    </asp:DropDownList>
    <asp:Label ID="Label1" runat="server" /></p>
  <p><asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="15" Columns="100" /></p>
  <p><asp:Button ID="btn_daoru" runat="server" Text="导入" OnClick="btn_daoru_Click" />
    <asp:Button ID="btn_add" runat="server" Text="手动添加" OnClick="btn_add_Click" />
    <asp:Button ID="btn_goto" runat="server" Text="备案信息查询" OnClick="btn_goto_Click" /></p>
</form>
</body>
</html>
