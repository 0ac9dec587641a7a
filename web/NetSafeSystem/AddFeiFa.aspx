<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddFeiFa.aspx.cs" Inherits="uploadCL" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>非法信息导入</title></head>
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
  <p>数据导入格式为：IP 域名 Url 关键词 处理要求 处理结果
    <asp:RadioButton ID="rbtn_yes" runat="server" GroupName="insertWay" Text="中间用空格间隔" Checked="true" />
    <asp:RadioButton ID="rbtn_no" runat="server" GroupName="insertWay" Text="表格格式" /></p>
  <p><asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="15" Columns="100" /></p>
  <p><asp:Button ID="btn_daoru" runat="server" Text="导入" OnClick="btn_daoru_Click" />
    <asp:Button ID="btn_add" runat="server" Text="手动添加" OnClick="btn_add_Click" />
    <asp:Button ID="btn_goto" runat="server" Text="非法信息查询" OnClick="btn_goto_Click" /></p>
</form>
</body>
</html>
