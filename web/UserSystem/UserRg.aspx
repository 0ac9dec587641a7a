<%@ Page Language="C#" AutoEventWireup="true" CodeFile="UserRg.aspx.cs" Inherits="UserSystem_UserRg" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>用户注册</title></head>
<body>
<form id="form1" runat="server">
  <asp:Panel ID="tuijian" runat="server" Visible="false"><p>推荐人：<asp:Label ID="lbl_oID" runat="server" /></p></asp:Panel>
  <p>帐号：<asp:TextBox ID="UserName_Input" runat="server" /></p>
  <p>密码：<asp:TextBox ID="PassWord_Input1" runat="server" TextMode="Password" /></p>
  <p>确认密码：<asp:TextBox ID="PassWord_Input2" runat="server" TextMode="Password" /></p>
  <p>姓名：<input type="text" id="Receiver_Input" runat="server" />
    <asp:RadioButton ID="Sex_Input1" runat="server" GroupName="sex" Text="男" Checked="true" />
    <asp:RadioButton ID="Sex_Input2" runat="server" GroupName="sex" Text="女" /></p>
  <p>密码问题：<input type="text" id="Question_Input" runat="server" /> 答案：<input type="text" id="Answer_Input" runat="server" /></p>
  <p>公司：<input type="text" id="CompanyName_Input" runat="server" /> 地址：<input type="text" id="UAdd_Input" runat="server" /> 邮编：<input type="text" id="PostCode_Input" runat="server" /></p>
  <p>电话：<input type="text" id="Phone_Input" runat="server" /> 传真：<input type="text" id="Fax_Input" runat="server" /> 手机：<input type="text" id="Mobile_Input" runat="server" /></p>
  <p>QQ：<input type="text" id="QQ_Input" runat="server" /> 邮箱：<asp:TextBox ID="Email_Input" runat="server" /> 主页：<input type="text" id="HomePage_Input" runat="server" /></p>
  <p>验证码：<asp:TextBox ID="imgcode" runat="server" /> <img src="../ValidateCode.aspx" alt="验证码" /></p>
  <p><asp:Button ID="btnPwdModify" runat="server" Text="提交" OnClick="btnPwdModify_Click" /></p>
</form>
</body>
</html>
