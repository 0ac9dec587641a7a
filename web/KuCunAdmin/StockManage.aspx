<%@ Page Language="C#" AutoEventWireup="true" CodeFile="StockManage.aspx.cs" Inherits="KuCunAdmin_StockManage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>库存管理</title></head>
<body>
<form id="form1" runat="server">
  <p>机房：<asp:DropDownList ID="ddl_cRoom" runat="server" />
    <asp:RadioButton ID="rrbtn_ruku" runat="server" GroupName="caozuo" Text="入库" Checked="true" />
    <asp:RadioButton ID="rrbtn_chuku" runat="server" GroupName="caozuo" Text="出库" />
    <asp:LinkButton ID="lbtn_insert" runat="server" OnClick="lbtn_insert_Click">添加配件</asp:LinkButton></p>
  <p><asp:CheckBox ID="cBox_JX" runat="server" Text="机箱" /> 型号<asp:DropDownList ID="ddl_JXxh" runat="server" /> 数量<asp:TextBox ID="txt_JXsl" runat="server" /></p>
  <p><asp:CheckBox ID="cBox_ZB" runat="server" Text="主板" /> 型号<asp:DropDownList ID="ddl_ZBxh" runat="server" /> 数量<asp:TextBox ID="txt_ZBsl" runat="server" /></p>
  <p><asp:CheckBox ID="cBox_DY" runat="server" Text="电源" /> 型号<asp:DropDownList ID="ddl_DYxh" runat="server" /> 数量<asp:TextBox ID="txt_DYsl" runat="server" /></p>
  <p><asp:CheckBox ID="cBox_CPU" runat="server" Text="CPU" /> 型号<asp:DropDownList ID="ddl_CPUxh" runat="server" /> 数量<asp:TextBox ID="txt_CPUsl" runat="server" /></p>
  <p><asp:CheckBox ID="cBox_FS" runat="server" Text="CPU散热风扇" /> 型号<asp:DropDownList ID="ddl_FSxh" runat="server" /> 数量<asp:TextBox ID="txt_FSsl" runat="server" /></p>
  <p><asp:CheckBox ID="cBox_NC" runat="server" Text="内存" /> 型号<asp:DropDownList ID="ddl_NCxh" runat="server" /> 数量<asp:TextBox ID="txt_NCsl" runat="server" /></p>
  <p><asp:CheckBox ID="cBox_YP" runat="server" Text="硬盘" /> 型号<asp:DropDownList ID="ddl_YPxh" runat="server" /> 数量<asp:TextBox ID="txt_YPsl" runat="server" /></p>
  <p>原因：<asp:TextBox ID="txt_reason" runat="server" TextMode="MultiLine" /></p>
  <p><asp:Button ID="btn_dengji" runat="server" Text="登记" OnClick="btn_dengji_Click" /></p>
</form>
</body>
</html>
