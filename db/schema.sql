-- Tables of the hosting site (MariaDB). Loaded into an empty database by the start command.
create table tb_limit (
  limitID int primary key,
  limitName varchar(50) not null
);

create table tb_role (
  roleID int auto_increment primary key,
  roleName varchar(50) not null unique,
  roleBelong varchar(20) not null
);

create table tb_roleLimit (
  roleID int not null,
  limitID int not null,
  primary key (roleID, limitID)
);

-- Staff and customer accounts: aLimit is the role's name, aLimitBelong its group
-- (管理员, 技术员, 业务员, 客户), oID the agent who brought a customer in.
create table tb_admin (
  aID varchar(50) primary key,
  aPwd varchar(200) not null,
  aName varchar(50) not null,
  aLimit varchar(50),
  aLimitBelong varchar(20) not null,
  roleID int,
  aState varchar(20) not null default '正常',
  oID varchar(50),
  aDate datetime not null default current_timestamp
);

create table tb_userDetails (
  aID varchar(50) primary key,
  uSex varchar(10),
  uPwdQuestion varchar(100),
  uPwdAnswer varchar(100),
  uCompany varchar(100),
  uAddress varchar(200),
  uPost varchar(20),
  uPhone varchar(50),
  uFax varchar(50),
  uTelephone varchar(50),
  uQQ varchar(50),
  uEmail varchar(100),
  uUrl varchar(200),
  uMoney int not null default 0
);

create table tb_loginRecord (
  lID int auto_increment primary key,
  aID varchar(50) not null,
  aName varchar(50),
  aLimitBelong varchar(20),
  lIP varchar(50),
  lDate datetime not null
);

create table tb_operate (
  oID int auto_increment primary key,
  oType varchar(20),
  cType varchar(50),
  oContent varchar(500),
  aID varchar(50),
  aName varchar(50),
  oDate datetime not null
);

create table tb_systemSet (
  sName varchar(100),
  sUrl varchar(200),
  cUrl varchar(200),
  recordID varchar(100),
  sDateAllot int
);
