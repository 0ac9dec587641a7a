<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Serverlock.aspx.cs" Inherits="serverAdmin_Serverlock" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器领取</title></head>
<body>
<form id="form1" runat="server">
  <p>服务器编号：<asp:Label ID="lbl_sID" runat="server" /></p>
  <p>领取状态：<asp:Label ID="lbl_state" runat="server" /></p>
  <p>领取人：<asp:Label ID="lbl_aID" runat="server" /></p>
  <p>密码：<asp:Label ID="lbl_pwd" runat="server" /> <asp:LinkButton ID="lbtn_showPwd" runat="server" OnClick="lbtn_showPwd_Click">查看密码</asp:LinkButton></p>
  <p><asp:Button ID="btn_suoding" runat="server" Text="领取" OnClick="btn_suoding_Click" />
    <asp:Button ID="btn_updateLockState" runat="server" Text="更改领取状态" OnClick="btn_updateLockState_Click" />
    <asp:Button ID="Button2" runat="server" Text="审核" OnClick="Button2_Click" />
    <asp:Button ID="Button1" runat="server" Text="返回" OnClick="Button1_Click" /></p>
  <asp:GridView ID="GridView1" runat="server" OnRowDataBound="GridView1_RowDataBound" />
</form>
</body>
</html>
