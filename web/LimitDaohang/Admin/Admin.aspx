<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPage.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<table width="100%"><tr>
<td valign="top" width="160"><ul>
<li><a href="../../UserSystem/InsertUser.aspx" target="mainFrame">添加用户</a></li>
<li><a href="../../UserSystem/SearchUser.aspx" target="mainFrame">用户查询</a></li>
<li><a href="../../UserSystem/UserRg.aspx" target="mainFrame">注册客户</a></li>
<li><a href="../../UserSystem/PowerManage/LimitManager.aspx" target="mainFrame">权限管理</a></li>
<li><a href="../../UserSystem/changePwd.aspx" target="mainFrame">修改密码</a></li>

<li><a href="../../Question/OnlineServer.aspx" target="mainFrame">反馈问题</a></li>
<li><a href="../../NetSafeSystem/SearchBeiAnExt.aspx" target="mainFrame">备案信息查询</a></li>
<li><a href="../../NetSafeSystem/AddBeiAn.aspx" target="mainFrame">备案信息导入</a></li>
<li><a href="../../NetSafeSystem/BeiAnAdmin.aspx" target="mainFrame">备案信息添加</a></li>
<li><a href="../../NetSafeSystem/SearchFeiFa.aspx" target="mainFrame">非法信息查询</a></li>
<li><a href="../../NetSafeSystem/AddFeiFa.aspx" target="mainFrame">非法信息导入</a></li>
<li><a href="../../NetSafeSystem/FeiFaAdmin.aspx" target="mainFrame">非法信息添加</a></li>
<li><a href="../../NetSafeSystem/GetTitle.aspx" target="mainFrame">网站标题</a></li>
<li><a href="../../ProductAdmin/InsertProduct.aspx" target="mainFrame">添加产品</a></li>
<li><a href="../../ProductAdmin/AddProduct.aspx" target="mainFrame">新增产品</a></li>
<li><a href="../../ProductAdmin/SearchProduct.aspx" target="mainFrame">产品查询</a></li>
<li><a href="../../ProductAdmin/productList.aspx" target="mainFrame">产品列表</a></li>
<li><a href="../../ProductAdmin/ApProduct.aspx" target="mainFrame">追加产品</a></li>
<li><a href="../../ProductAdmin/UserProductManage.aspx" target="mainFrame">客户产品</a></li>
<li><a href="../../Question/ReceiveProduct.aspx" target="mainFrame">产品回收</a></li>
<li><a href="Email.aspx" target="mainFrame">邮件设置</a></li>
<li><a href="SMS.aspx" target="mainFrame">短信设置</a></li>
<li><a href="SMSTemple.aspx" target="mainFrame">短信模板</a></li>
<li><a href="ToSetSystem.aspx" target="mainFrame">系统设置</a></li>
<li><a href="../../SystemAdmin/DataOutPut.aspx" target="mainFrame">数据导出</a></li>
<li><a href="../../SystemAdmin/ServerRecord.aspx" target="mainFrame">服务器记录</a></li>
<li><a href="../../RecordAdmin/SearchLoginRecord.aspx" target="mainFrame">登录记录</a></li>
<li><a href="../../RecordAdmin/SearchOperate.aspx" target="mainFrame">操作记录</a></li>
<li><a href="../../RecordAdmin/orderRecord.aspx" target="mainFrame">订单记录</a></li>
<li><a href="../../FinanceSystem/AdminFinance.aspx" target="mainFrame">财务出入登记</a></li>
<li><a href="../../FinanceSystem/SearchFinance.aspx" target="mainFrame">财务查询</a></li>
<li><a href="../../ResourceAdmin/InsertJF.aspx" target="mainFrame">添加机房</a></li>
<li><a href="../../ResourceAdmin/InsertCabinet.aspx" target="mainFrame">添加机柜</a></li>
<li><a href="../../ResourceAdmin/VlanAdmin.aspx" target="mainFrame">VLAN管理</a></li>
<li><a href="../../cabinetAdmin/CabinetList.aspx" target="mainFrame">机柜列表</a></li>
<li><a href="../../cabinetAdmin/SearchCabinet.aspx" target="mainFrame">机柜查询</a></li>
<li><a href="../../ipAdmin/InsertIP.aspx" target="mainFrame">添加IP</a></li>
<li><a href="../../ipAdmin/SearchIP.aspx" target="mainFrame">IP查询</a></li>
<li><a href="../../peijianAdmin/PeijianIO.aspx" target="mainFrame">配件入库出库</a></li>
<li><a href="../../peijianAdmin/pjTypeAdmin.aspx" target="mainFrame">配件型号管理</a></li>
<li><a href="../../peijianAdmin/pjKCsearch.aspx" target="mainFrame">配件库存查询</a></li>
<li><a href="../../peijianAdmin/pjKCRecord.aspx" target="mainFrame">配件入出库记录</a></li>
<li><a href="../../KuCunAdmin/StockManage.aspx" target="mainFrame">库存管理</a></li>
<li><a href="../../KuCunAdmin/addParts.aspx" target="mainFrame">添加配件</a></li>
<li><a href="../../KuCunAdmin/StorageInfo.aspx" target="mainFrame">库存信息</a></li>
<li><a href="../../KuCunAdmin/StorageRecord.aspx" target="mainFrame">库存记录</a></li>
<li><a href="../../KuCunAdmin/manageParts.aspx" target="mainFrame">配件管理</a></li>
<li><a href="../../Question/ApendProduct.aspx" target="mainFrame">附加产品价格</a></li>
<li><a href="../../ServerAdmin/InsertServer.aspx" target="mainFrame">添加服务器</a></li>
<li><a href="../../ServerAdmin/SearchServer.aspx" target="mainFrame">服务器查询</a></li>
<li><a href="../../ServerAdmin/InsertPeizhi.aspx" target="mainFrame">配置管理</a></li>
<li><a href="../../ServerAdmin/PeizhiCondition.aspx" target="mainFrame">配置状况</a></li>
<li><a href="../../ServerAdmin/SearchRoom.aspx" target="mainFrame">机房查询</a></li>
<li><a href="../../ServerAdmin/YongtuAdmin.aspx" target="mainFrame">服务器用途</a></li>
<li><a href="../../ServerAdmin/ConfigChange.aspx" target="mainFrame">配置变更</a></li>
<li><a href="../../ServerAdmin/ServerConfig.aspx" target="mainFrame">配置记录</a></li>
<li><a href="../../ServerAdmin/ServerCondition.aspx" target="mainFrame">服务器监控</a></li>
<li><a href="../../ServerAdmin/serverTrustship.aspx" target="mainFrame">托管申请</a></li>
<li><a href="../../ServerAdmin/myApply.aspx" target="mainFrame">我的托管申请</a></li>
<li><a href="../../ServerAdmin/TrustshipApply.aspx" target="mainFrame">托管申请处理</a></li>
<li><a href="../../ServerAdmin/ServerPassword.aspx" target="mainFrame">服务器密码</a></li>
<li><a href="../../ServerAdmin/ServerLockShenhe.aspx" target="mainFrame">领取审核</a></li>
<li><a href="../../ServerAdmin/ServerReceive.aspx" target="mainFrame">服务器领取</a></li>
</ul></td>
<td valign="top"><iframe id="mainFrame" name="mainFrame" src="about:blank" width="100%" height="600" frameborder="0"></iframe></td>
</tr></table>
</asp:Content>
