-- What a fresh start needs: the permissions the pages check, the roles, the first administrator
-- (admin / admin123, the password stored as StringFormat.Encrypting gives it) and the settings row.
insert into tb_limit values
(5,'用户管理'),(6,'库存添加'),(8,'库存删除'),(9,'库存查询'),(10,'监控查询'),(11,'网安添加'),
(12,'网安修改'),(13,'网安删除'),(14,'网安查询'),(15,'日常管理'),(16,'数据导出'),(17,'资源添加'),
(18,'资源修改'),(19,'资源删除'),(20,'资源查询'),(21,'服务器添加'),(22,'服务器修改'),(23,'服务器删除'),
(24,'服务器查询'),(25,'配置管理'),(26,'服务器申请与领取'),(27,'服务器托管配置'),(28,'服务器密码管理'),
(30,'终止托管申请'),(31,'产品管理'),(32,'产品查询'),(33,'财务出入登记'),(34,'财务查询'),(35,'财务审核'),
(36,'系统设置'),(37,'订单查询'),(38,'订单管理'),(39,'产品续费'),(40,'服务器领取');

insert into tb_role(roleID,roleName,roleBelong) values
(1,'系统管理员','管理员'),(2,'技术员','技术员'),(3,'业务员','业务员'),(4,'客户','客户');

insert into tb_roleLimit(roleID,limitID) select 1,limitID from tb_limit;
-- What the other roles' own code branches need: a salesman's own customers' orders (orderRecord, edit_order),
-- a customer's renewal of his own product (showReceivePro). The technician's come from LimitManager.
insert into tb_roleLimit(roleID,limitID) values(3,37),(3,38),(4,32),(4,39);

insert into tb_admin(aID,aPwd,aName,aLimit,aLimitBelong,roleID,aState,oID) values
('admin','6vxqFuwUuavfo/oui4pwSw==','管理员','系统管理员','管理员',1,'正常','system');

insert into tb_systemSet values('主机托管','localhost','localhost','',5);

-- The administrator's role may see server passwords and approve server releases (Serverlock: SearchALimit(aLimit).serverAdmin).
update tb_role set serverAdmin='1' where roleID=1;

-- One-row settings the pages read with Rows[0]: mail account, SMS account, verification switch (filled in from LimitDaohang/Admin).
insert into tb_email(eHost,eAccount,ePwd,eFrom) values('','','','');
insert into tb_SMS(SMSUserName,SMSMD5) values('','');
insert into tb_yanzheng(yType) values('是');

-- The part types the code names (PeijianIO, StockManage, ServerPeizhi ...) and whose ids AddProduct switches on.
insert into tb_pjType(pTypeID,pTypeName) values
(1,'机箱'),(2,'主板'),(3,'电源'),(4,'CPU'),(5,'CPU散热风扇'),(6,'内存'),(7,'硬盘');
