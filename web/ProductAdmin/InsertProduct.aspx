<%@ Page Language="C#" AutoEventWireup="true" CodeFile="InsertProduct.aspx.cs" Inherits="ServerAdmin_ProductAdmin_InsertProduct" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加产品</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>产品名称：<asp:TextBox ID="txt_productName" runat="server" />
    产品类型：<asp:DropDownList ID="ddl_pType" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_pType_SelectedIndexChanged">
      <asp:ListItem>租赁</asp:ListItem><asp:ListItem>托管</asp:ListItem><asp:ListItem>IP</asp:ListItem><asp:ListItem>域名</asp:ListItem>
    </asp:DropDownList></p>
  <p>价格：<asp:TextBox ID="txt_price" runat="server" /> 原价：<asp:TextBox ID="txt_PrimePrice" runat="server" />
    计费周期：<asp:DropDownList ID="ddl_pPriceAllot" runat="server">
      <asp:ListItem>1个月</asp:ListItem><asp:ListItem>3个月</asp:ListItem><asp:ListItem>半年</asp:ListItem><asp:ListItem>1年</asp:ListItem>
    </asp:DropDownList></p>
  <div id="tuoguan" runat="server">
    <p>标准配置：<asp:DropDownList ID="ddl_sPeizhi" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_sPeizhi_SelectedIndexChanged" AppendDataBoundItems="True"><asp:ListItem /></asp:DropDownList>
      <asp:Button ID="btn_addPeizhi" runat="server" Text="添加标准配置" OnClick="btn_addPeizhi_Click" /></p>
    <p>机箱：<asp:DropDownList ID="ddl_JXxh" runat="server" /> 数量<asp:DropDownList ID="ddl_JXsl" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
    <p>电源：<asp:DropDownList ID="ddl_DYxh" runat="server" /> 数量<asp:DropDownList ID="ddl_DYsl" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
    <p>主板：<asp:DropDownList ID="ddl_ZBxh" runat="server" /> 数量<asp:DropDownList ID="ddl_ZBsl" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
    <p>CPU：<asp:DropDownList ID="ddl_CPUxh" runat="server" /> 数量<asp:DropDownList ID="ddl_CPUsl" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
    <p>CPU散热风扇：<asp:DropDownList ID="ddl_FSxh" runat="server" /> 数量<asp:DropDownList ID="ddl_FSsl" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
    <p>内存：<asp:DropDownList ID="ddl_NCxh" runat="server" /> 数量<asp:DropDownList ID="ddl_NCsl" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
    <p>硬盘：<asp:DropDownList ID="ddl_YPxh" runat="server" /> 数量<asp:DropDownList ID="ddl_YPsl" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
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
      <asp:ListItem>0个</asp:ListItem><asp:ListItem>1个</asp:ListItem><asp:ListItem>2个</asp:ListItem><asp:ListItem>4个</asp:ListItem><asp:ListItem>8个</asp:ListItem>
    </asp:DropDownList></p>
  </div>
  <div id="yuming" runat="server">
    <p>动态域名个数：<asp:DropDownList ID="ddl_yuming" runat="server">
      <asp:ListItem>0个</asp:ListItem><asp:ListItem>1个</asp:ListItem><asp:ListItem>2个</asp:ListItem><asp:ListItem>5个</asp:ListItem>
    </asp:DropDownList></p>
  </div>
  <p>备注：<asp:TextBox ID="txt_pRemarks" runat="server" TextMode="MultiLine" /></p>
  <p>操作人：<asp:Label ID="lbl_aName" runat="server" /> <asp:Button ID="btn_next" runat="server" Text="添加" OnClick="btn_next_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
