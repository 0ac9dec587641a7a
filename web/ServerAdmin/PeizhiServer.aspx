<%@ Page Language="C#" AutoEventWireup="true" CodeFile="PeizhiServer.aspx.cs" Inherits="serverAdmin_PeizhiServer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器配置</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>配置标准：<asp:Label ID="lbl_sPeizhi" runat="server" /></p>
  <p>机箱：<asp:DropDownList ID="ddl_JXxh" runat="server" /> 数量<asp:DropDownList ID="ddl_JXsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
  <p>主板：<asp:DropDownList ID="ddl_ZBxh" runat="server" /> 数量<asp:DropDownList ID="ddl_ZBsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem></asp:DropDownList></p>
  <p>电源：<asp:DropDownList ID="ddl_DYxh" runat="server" /> 数量<asp:DropDownList ID="ddl_DYsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
  <p>CPU：<asp:DropDownList ID="ddl_CPUxh" runat="server" /> 数量<asp:DropDownList ID="ddl_CPUsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList></p>
  <p>CPU散热风扇：<asp:DropDownList ID="ddl_FSxh" runat="server" /> 数量<asp:DropDownList ID="ddl_FSsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList></p>
  <p>内存：<asp:DropDownList ID="ddl_NCxh" runat="server" /> 数量<asp:DropDownList ID="ddl_NCsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></p>
  <p>硬盘：<asp:DropDownList ID="ddl_YPxh" runat="server" /> 数量<asp:DropDownList ID="ddl_YPsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></p>
  <p><asp:Button ID="btn_baocun" runat="server" Text="保存" OnClick="btn_baocun_Click" />
    <asp:Button ID="btn_queding" runat="server" Text="不修改" OnClick="btn_queding_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
