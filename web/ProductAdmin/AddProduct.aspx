<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddProduct.aspx.cs" Inherits="ProductAdmin_AddProduct" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>新增产品</title>
<script type="text/javascript">
// Puts a part into the list of its kind and its configID into the hidden input as "id,".
function additem(listId, text, value, hiddenId) {
  var list = document.getElementById(listId);
  list.options[list.options.length] = new Option(text, value);
  document.getElementById(hiddenId).value += value + ",";
}
function addsel(ddlId, listId, hiddenId) {
  var ddl = document.getElementById(ddlId);
  if (ddl.selectedIndex >= 0) additem(listId, ddl.options[ddl.selectedIndex].text, ddl.value, hiddenId);
}
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>产品名称：<asp:TextBox ID="txt_productName" runat="server" />
    产品类型：<asp:DropDownList ID="ddl_pType" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_pType_SelectedIndexChanged">
      <asp:ListItem>租赁</asp:ListItem><asp:ListItem>托管</asp:ListItem><asp:ListItem>IP</asp:ListItem>
    </asp:DropDownList>
    <asp:CheckBox ID="cb_sj" runat="server" Text="上架" Checked="True" /></p>
  <p>价格：<asp:TextBox ID="txt_price" runat="server" /> 原价：<asp:TextBox ID="txt_PrimePrice" runat="server" />
    计费周期：<asp:DropDownList ID="ddl_pPriceAllot" runat="server">
      <asp:ListItem Value="1">1个月</asp:ListItem><asp:ListItem Value="3">3个月</asp:ListItem><asp:ListItem Value="6">半年</asp:ListItem><asp:ListItem Value="12">1年</asp:ListItem>
    </asp:DropDownList></p>
  <div id="tuoguan" runat="server">
    <p>配置：<asp:DropDownList ID="ddl_sPeizhi" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_sPeizhi_SelectedIndexChanged" AppendDataBoundItems="True"><asp:ListItem /></asp:DropDownList>
      <asp:Button ID="btn_addPeizhi" runat="server" Text="配置管理" OnClick="btn_addPeizhi_Click" /></p>
    <p>机箱：<asp:DropDownList ID="ddl_JXxh" runat="server" /> <input type="button" value="添加" onclick="addsel('ddl_JXxh','jxs','jx_input')" /> <select id="jxs" size="2"></select><input type="hidden" id="jx_input" runat="server" /></p>
    <p>电源：<asp:DropDownList ID="ddl_DYxh" runat="server" /> <input type="button" value="添加" onclick="addsel('ddl_DYxh','dys','dy_input')" /> <select id="dys" size="2"></select><input type="hidden" id="dy_input" runat="server" /></p>
    <p>主板：<asp:DropDownList ID="ddl_ZBxh" runat="server" /> <input type="button" value="添加" onclick="addsel('ddl_ZBxh','zbs','zb_input')" /> <select id="zbs" size="2"></select><input type="hidden" id="zb_input" runat="server" /></p>
    <p>CPU：<asp:DropDownList ID="ddl_CPUxh" runat="server" /> <input type="button" value="添加" onclick="addsel('ddl_CPUxh','cpus','cpu_input')" /> <select id="cpus" size="2"></select><input type="hidden" id="cpu_input" runat="server" /></p>
    <p>风扇：<asp:DropDownList ID="ddl_FSxh" runat="server" /> <input type="button" value="添加" onclick="addsel('ddl_FSxh','fss','fs_input')" /> <select id="fss" size="2"></select><input type="hidden" id="fs_input" runat="server" /></p>
    <p>内存：<asp:DropDownList ID="ddl_NCxh" runat="server" /> <input type="button" value="添加" onclick="addsel('ddl_NCxh','ncs','nc_input')" /> <select id="ncs" size="2"></select><input type="hidden" id="nc_input" runat="server" /></p>
    <p>硬盘：<asp:DropDownList ID="ddl_YPxh" runat="server" /> <input type="button" value="添加" onclick="addsel('ddl_YPxh','yps','yp_input')" /> <select id="yps" size="2"></select><input type="hidden" id="yp_input" runat="server" /></p>
  </div>
  <div id="zulin" runat="server">
    <p>机房：<asp:DropDownList ID="ddl_cRoom" runat="server" />
      带宽：<asp:DropDownList ID="ddl_sDaikuan" runat="server"><asp:ListItem>10M</asp:ListItem><asp:ListItem>100M</asp:ListItem><asp:ListItem>1000M</asp:ListItem></asp:DropDownList>
      机位：<asp:DropDownList ID="ddl_mHeight" runat="server"><asp:ListItem>1U</asp:ListItem><asp:ListItem>2U</asp:ListItem><asp:ListItem>4U</asp:ListItem></asp:DropDownList></p>
  </div>
  <div id="cRoom" runat="server" visible="false">
    <p>IP机房：<asp:DropDownList ID="ddl_ipCroom" runat="server" /></p>
  </div>
  <div id="IP" runat="server">
    <p>IP个数：<asp:DropDownList ID="ddl_IP" runat="server">
      <asp:ListItem Value="1">1个</asp:ListItem><asp:ListItem Value="2">2个</asp:ListItem><asp:ListItem Value="4">4个</asp:ListItem><asp:ListItem Value="8">8个</asp:ListItem>
    </asp:DropDownList></p>
  </div>
  <p>备注：<asp:TextBox ID="txt_pRemarks" runat="server" TextMode="MultiLine" /></p>
  <p>操作人：<asp:Label ID="lbl_aName" runat="server" /> <asp:Button ID="btn_next" runat="server" Text="添加" OnClick="btn_next_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
