<%@ Page Language="C#" AutoEventWireup="true" CodeFile="InsertPeizhi.aspx.cs" Inherits="ServerAdmin_InsertPeizhi2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配置管理</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>已有配置：<asp:DropDownList ID="ddl_sPeizhi" runat="server" />
    <asp:Button ID="btn_chaxun" runat="server" Text="查看" OnClick="btn_chaxun_Click" />
    <asp:Button ID="btn_baocun" runat="server" Text="修改" OnClick="btn_baocun_Click" />
    <asp:Button ID="btn_delete" runat="server" Text="删除" OnClick="btn_delete_Click" /></p>
  <p>新配置名称：<asp:TextBox ID="txt_bPeizhi" runat="server" />
    <asp:Button ID="btn_insertPeizhi" runat="server" Text="添加" OnClick="btn_insertPeizhi_Click" /></p>
  <p>机箱：<asp:DropDownList ID="ddl_JXxh" runat="server" /> 数量<asp:DropDownList ID="ddl_JXsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
  <p>主板：<asp:DropDownList ID="ddl_ZBxh" runat="server" /> 数量<asp:DropDownList ID="ddl_ZBsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem></asp:DropDownList></p>
  <p>电源：<asp:DropDownList ID="ddl_DYxh" runat="server" /> 数量<asp:DropDownList ID="ddl_DYsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
  <p>CPU：<asp:DropDownList ID="ddl_CPUxh" runat="server" /> 数量<asp:DropDownList ID="ddl_CPUsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList></p>
  <p>CPU散热风扇：<asp:DropDownList ID="ddl_FSxh" runat="server" /> 数量<asp:DropDownList ID="ddl_FSsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList></p>
  <p>内存：<asp:DropDownList ID="ddl_NCxh" runat="server" /> 数量<asp:DropDownList ID="ddl_NCsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></p>
  <p>硬盘：<asp:DropDownList ID="ddl_YPxh" runat="server" /> 数量<asp:DropDownList ID="ddl_YPsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
