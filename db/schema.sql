-- Tables of the hosting site (MariaDB 10.11, utf8mb4). Loaded into an empty database by the start command.
-- Pages read several results by column index (Rows[0][3] ...): where a comment says "order matters",
-- keep the column order and add new columns only at the end (or not at all, where it says so).

-- ==== users and permissions ====

-- Permission numbers and names: CheckLimit(aID,n), CheckLimit(aID,name).
create table tb_limit (
  limitID int primary key,
  limitName varchar(50) not null
);

-- Roles: SearchALimit() (InsertUser), SearchALimitByRole, SearchALimit(aLimit) (Serverlock reads serverAdmin = '1').
create table tb_role (
  roleID int auto_increment primary key,
  roleName varchar(50) not null unique,
  roleBelong varchar(20) not null,
  serverAdmin varchar(1) not null default '0'
);

-- Permissions each role holds: CheckLimit.
create table tb_roleLimit (
  roleID int not null,
  limitID int not null,
  primary key (roleID, limitID)
);

-- Staff and customer accounts, order matters ([3] = aLimit): sign-in, selectAdminPeople, SearchAdminPeople, InsertUser, UserRg, SearchUser.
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

-- Customer details and balance ((int)uMoney): selectUserInfo, SelectUserDetails, upDatetb_userDetails, selectUsersMessage, finance and buy_*.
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

-- ==== settings, records, orders and finance ====

-- Site settings, one row: searchSystemSet, updateSystemSet (ToSetSystem, CustomerM master, expiry warning).
create table tb_systemSet (
  sName varchar(100),
  sUrl varchar(200),
  cUrl varchar(200),
  recordID varchar(100),
  sDateAllot int
);

-- Mail account, one row: loadEmail, setEmail (Admin/Email, Question/upDateFk).
create table tb_email (
  eHost varchar(100) not null default '',
  eAccount varchar(100) not null default '',
  ePwd varchar(100) not null default '',
  eFrom varchar(100) not null default ''
);

-- SMS gateway account, one row: selectSMS, setSMS (Admin/SMS).
create table tb_SMS (
  SMSUserName varchar(100) not null default '',
  SMSMD5 varchar(100) not null default ''
);

-- Verification switch 是/否, one row: getYanzhengT, updateYanzheng (ToSetSystem).
create table tb_yanzheng (
  yType varchar(10) not null default '是',
  aID varchar(50),
  yDate datetime
);

-- Sign-in record: InsertLoginRecord, SearchLoginRecord, DeleteLoginRecord, deleteLoginRecord (RecordAdmin).
create table tb_loginRecord (
  lID int auto_increment primary key,
  aID varchar(50) not null,
  aName varchar(50),
  aLimitBelong varchar(20),
  lIP varchar(50),
  lDate datetime not null
);

-- Operation record: InsertOperate (every area), deleteOperate, the SearchOperate list.
create table tb_operate (
  oID int auto_increment primary key,
  oType varchar(20),
  cType varchar(50),
  oContent text,
  aID varchar(50),
  aName varchar(50),
  oDate datetime not null
);

-- Orders: newOrder, newUserOrder, newOrder_s, newOrder_d, buy_server_order, searchOrderList, loadOrderState (orderRecord, edit_order, Buy_OrderManage).
create table tb_productOrders (
  orderID int auto_increment primary key,
  orderNum varchar(50),
  pOrderID int not null default 0,
  productID int not null default 0,
  sID varchar(20),
  uID varchar(50),
  oPrice int not null default 0,
  tPrice int,
  sDate varchar(50),
  ipNum varchar(20),
  oType varchar(20),
  pType varchar(20),
  pCfg varchar(100),
  pBox varchar(100), pBoxNum int not null default 0,
  pPower varchar(100), pPowerNum int not null default 0,
  pMainBoard varchar(100), pMainBoardNum int not null default 0,
  pCPU varchar(100), pCPUNum int not null default 0,
  pCPUFan varchar(100), pCPUFanNum int not null default 0,
  pMemory varchar(100), pMemoryNum int not null default 0,
  pHD varchar(100), pHDNum int not null default 0,
  pRoom varchar(50),
  pTable varchar(50),
  pTableHeight varchar(20),
  orderState varchar(20) not null default '待处理',
  aID varchar(50),
  aName varchar(50),
  orderDate datetime not null default current_timestamp,
  dealID varchar(50),
  dealName varchar(50),
  dealDate datetime
);

-- Money in and out: InsertFinance, SearchFinance, UpdateFinanceSH (AdminFinance, SearchFinance); buy_* and continuation write here too.
create table tb_finance (
  fID int auto_increment primary key,
  uID varchar(50) not null,
  fOperate varchar(10) not null,
  fMoney int not null default 0,
  fBalance int not null default 0,
  fReason varchar(500),
  sID varchar(20),
  fOutDate varchar(50),
  fMinMoney int not null default 0,
  aID varchar(50),
  aName varchar(50),
  fDate datetime not null default current_timestamp,
  fState varchar(10) not null default '未审核',
  shID varchar(50),
  shName varchar(50),
  shDate datetime
);

-- ==== rooms, cabinets, VLANs and IPs ====

-- Machine rooms, order matters ([2] = sIDhead): SearchJF*, InsertJFPro, getAllRoom, delete_cRoom (InsertJF, SearchRoom, InsertServer).
create table tb_mRoom (
  rID int auto_increment primary key,
  cRoom varchar(50) not null unique,
  sIDhead varchar(10) not null,
  aID varchar(50),
  aName varchar(50),
  rDate datetime not null default current_timestamp
);

-- Cabinets, order matters ([2] cID, [3] mNum, [8] mNotUse): SelectCabinet*, InsertCabinetPro, DeleteCabinet, UpdateCabinet*, SearchRoom's cState.
create table tb_cabinet (
  pID int auto_increment primary key,
  cRoom varchar(50) not null,
  cID varchar(50) not null,
  mNum int not null default 0,
  cState varchar(20) not null default '未使用',
  vlan varchar(50),
  aID varchar(50),
  aName varchar(50),
  mNotUse int not null default 0,
  cDate datetime not null default current_timestamp
);

-- Rack positions: SelectDetailsCabinet*, SelectCabinetJWNuse, SelectCabinetVlan, SelectCabinemIDNum*, selectPosition, SelectTablePName, InsertDetailsCabinet.
create table tb_DetailsCabinet (
  dcID int auto_increment primary key,
  cRoom varchar(50) not null,
  cID varchar(50) not null,
  mID int not null,
  vlan varchar(50),
  dcState varchar(20) not null default '未使用',
  aID varchar(50),
  aName varchar(50),
  dcDate datetime not null default current_timestamp
);

-- VLANs: SearchVlan, InsertVlan, DeleteVlan (VlanAdmin, InsertCabinet, InsertIP, SearchIP, UpdateVlan).
create table tb_vlan (
  vID int auto_increment primary key,
  vlan varchar(50) not null unique,
  aID varchar(50),
  aName varchar(50),
  vDate datetime not null default current_timestamp
);

-- Company IPs, order matters ([1] = ipState): SelectIP*, InsertIP(5), UpdateIP(6/5), DeleteIP, SelectCabinet*IP, SelectUnUseIP, selectIPkcsy.
create table tb_IP (
  ip varchar(50) primary key,
  ipState varchar(20) not null default '未使用',
  cRoom varchar(50),
  ipVlan varchar(50),
  aID varchar(50),
  aName varchar(50),
  ipDate datetime not null default current_timestamp,
  ipUpdateDate datetime
);

-- ==== servers and configurations ====

-- Servers, order and count matter (21 columns; monitor adds the IP as [21]): SelectServer*, InsertServer*, UpdateServer*, SearchSR*, get_s_bysc.
create table tb_server (
  sID varchar(20) primary key,
  sXingzhi varchar(20),
  sPeizhi varchar(100),
  cRoom varchar(50),
  cID varchar(50),
  mID varchar(20),
  mHeight varchar(20),
  sState varchar(20) not null default '空闲',
  sRemark varchar(500),
  aID varchar(50),
  aName varchar(50),
  sDate datetime not null default current_timestamp,
  sLockState varchar(20) not null default '领取',
  sMac text,
  sDaikuan varchar(50),
  rState varchar(20) not null default '正常',
  rUse varchar(50),
  rJiankong varchar(20),
  rZhuye varchar(200),
  rDuankou int not null default 0,
  spState varchar(50) not null default '标准'
);

-- IPs of a server or hosting request, order matters ([1] sID, [2] sIP): SearchIPserver*, selectIPBySID, selectUserServerIP, newServerIP.
create table tb_serverIP (
  siID int auto_increment primary key,
  sID varchar(20) not null,
  sIP varchar(50) not null,
  aID varchar(50),
  siDate datetime not null default current_timestamp
);

-- Server uses and monitoring mode ([2] = rJiankong): SearchServerYT, InsertServerYT (YongtuAdmin, DetailsServer, serverTrustship).
create table tb_serverYT (
  ytID int auto_increment primary key,
  rUse varchar(50) not null unique,
  rJiankong varchar(20),
  aID varchar(50),
  aName varchar(50),
  ytDate datetime not null default current_timestamp
);

-- Standard plans, order matters ([2]..[15] model/count pairs): SearchBZpeizhi, InsertBZPeizhiPro, updateBZpeizhiPro, DeleteBZpeizhiPro.
create table tb_BZpeizhi (
  bID int auto_increment primary key,
  bPeizhi varchar(100) not null unique,
  JXxh varchar(100), JXsl int not null default 0,
  ZBxh varchar(100), ZBsl int not null default 0,
  DYxh varchar(100), DYsl int not null default 0,
  CPUxh varchar(100), CPUsl int not null default 0,
  FSxh varchar(100), FSsl int not null default 0,
  NCxh varchar(100), NCsl int not null default 0,
  YPxh varchar(100), YPsl int not null default 0,
  NCtotal int not null default 0,
  YPtotal int not null default 0,
  aID varchar(50),
  aName varchar(50),
  bDate datetime not null default current_timestamp
);

-- Plan a new plan was made from: InsertServerConfig (InsertPeizhi only).
create table tb_serverConfig (
  scID int auto_increment primary key,
  bPeizhi varchar(100) not null,
  basePeizhi varchar(100),
  JXxh varchar(100), JXsl varchar(10),
  DYxh varchar(100), DYsl varchar(10),
  ZBxh varchar(100), ZBsl varchar(10),
  CPUxh varchar(100), CPUsl varchar(10),
  FSxh varchar(100), FSsl varchar(10),
  NCxh varchar(100), NCsl varchar(10),
  YPxh varchar(100), YPsl varchar(10),
  scDate datetime not null default current_timestamp
);

-- Parts fitted in each server, order matters ([3] pXinghao, [4] cNum): SearchPeijianUse, SearchPeijianCondition, the server *Pro members.
create table tb_spCondition (
  scID int auto_increment primary key,
  sID varchar(20) not null,
  pType varchar(20) not null,
  pXinghao varchar(100) not null,
  cNum int not null default 0,
  cRoom varchar(50),
  aID varchar(50),
  aName varchar(50),
  scDate datetime not null default current_timestamp
);

-- Deleted servers, order matters (DetailsServer ?server= reads [2]..[28]): InsertServerRecordPro, SearchServerRecord*, DeleteServerRecord.
create table tb_serverRecord (
  srID int auto_increment primary key,
  sID varchar(20) not null,
  sXingzhi varchar(20),
  sMac text,
  sPeizhi varchar(100),
  sState varchar(20),
  spState varchar(50),
  sIP text,
  cRoom varchar(50),
  cID varchar(50),
  mID varchar(20),
  JXxh varchar(100), JXsl int not null default 0,
  ZBxh varchar(100), ZBsl int not null default 0,
  DYxh varchar(100), DYsl int not null default 0,
  CPUxh varchar(100), CPUsl int not null default 0,
  FSxh varchar(100), FSsl int not null default 0,
  NCxh text, NCsl int not null default 0,
  YPxh text, YPsl int not null default 0,
  aID varchar(50),
  aName varchar(50),
  srDate datetime not null default current_timestamp,
  sDaikuan varchar(50)
);

-- Customer-server links: InsertUserServer, slecteUserServerIDT, searchServerBelongKehu, SelectServerByUserID.
create table tb_userServer (
  usID int auto_increment primary key,
  sID varchar(20) not null,
  aID varchar(50) not null,
  usDate datetime not null default current_timestamp
);

-- Free servers per plan ([2] old room, [3] new room): SearchPeizhiState, *PeizhiStateTest* (only DetailsServer's unused updatePeizhiState).
create table tb_peizhiState (
  psID int auto_increment primary key,
  bPeizhi varchar(100) not null,
  psOld int not null default 0,
  psNew int not null default 0,
  psState varchar(10)
);

-- ==== server monitor ==== (no table of its own: SearchSR* read tb_server [0] sID, [15] rState, [17] rJiankong plus the first tb_serverIP.sIP as [21]; UpdateSRcondition writes rState)

-- ==== server locks, passwords, hosting requests, applications ====

-- Server claims: searchSLock, deleteSLock, newOrder_s(5 args) (Serverlock, ServerLockShenhe).
create table tb_sLock (
  slID int auto_increment primary key,
  sID varchar(20) not null,
  oID varchar(50) not null,
  oName varchar(50),
  slDate datetime not null default current_timestamp
);

-- Server passwords: SearchSPwd, insertSpwd, updatePwd, deleteSPwd, SearchNServerPwd (ServerPassword, showLockPwd, Serverlock).
create table tb_sPassword (
  sID varchar(20) primary key,
  sPwd varchar(100) not null default '',
  aID varchar(50),
  aName varchar(50),
  spDate datetime not null default current_timestamp
);

-- Hosting requests: InsertServerTSpro, SelectServerApply*, SelectServerSQApply, *ServerTrustship*Pro (serverTrustship, TrustshipApply, ServerPeizhi, myApply).
create table tb_trustShip (
  tID int auto_increment primary key,
  sID varchar(20) not null,
  uID varchar(50) not null,
  cRoom varchar(50),
  cID varchar(50),
  mID varchar(20),
  sDaikuan varchar(50),
  mHeight varchar(20),
  sRemark varchar(500),
  rUse varchar(50),
  sMAC text,
  tState varchar(20) not null default '未处理',
  pState varchar(20) not null default '未处理',
  jReason varchar(500),
  aID varchar(50),
  aName varchar(50),
  tDate datetime not null default current_timestamp,
  aIDEnd varchar(50),
  aNameEnd varchar(50),
  tEndDate datetime
);

-- ==== parts and stock ====

-- Part types (fixed ids 1..7, AddProduct switches on them): SelectPjType.
create table tb_pjType (
  pTypeID int primary key,
  pTypeName varchar(20) not null unique
);

-- Part models, order matters ([6] = pDaxiao): SelectPJxh*, SelectPJxh00, InsertPJxhPro, DeletePJxhPro (pjTypeAdmin, pjTypeInsert).
create table tb_pjXinghao (
  pID int auto_increment primary key,
  pType varchar(20) not null,
  pXinghao varchar(100) not null,
  aID varchar(50),
  aName varchar(50),
  pDate datetime not null default current_timestamp,
  pDaxiao int not null default 0
);

-- Part stock per room and model, order matters ([5] = pNotUse): SearchPeijian*, selectPeiJian, InsertPjRecordPro (PeijianIO, pjKCsearch).
create table tb_peijian (
  pID int auto_increment primary key,
  cRoom varchar(50) not null,
  pType varchar(20) not null,
  pXinghao varchar(100) not null,
  pTotal int not null default 0,
  pNotUse int not null default 0,
  pUse int not null default 0,
  pDate datetime not null default current_timestamp
);

-- Part stock movements: InsertPjRecordPro, SearchPjRecord, SearchPjRecord01 (PeijianIO, pjKCRecord).
create table tb_pjRecord (
  rID int auto_increment primary key,
  cRoom varchar(50) not null,
  pType varchar(20) not null,
  pXinghao varchar(100) not null,
  pCaozuo varchar(10) not null,
  pNum int not null default 0,
  pReason varchar(500),
  aID varchar(50),
  aName varchar(50),
  pDate datetime not null default current_timestamp
);

-- Parts by id: AddPJ, selectPJExists, selectPartsByType, loadConfigs, selectPartsByID, searchPartsByID (addParts, StockManage, AddProduct).
create table tb_parts (
  configID int auto_increment primary key,
  pTypeID int not null,
  configType varchar(20) not null,
  configParam varchar(100) not null,
  configSize varchar(20) not null default '',
  aID varchar(50),
  configDate datetime not null default current_timestamp
);

-- Stock of those parts per room: searchParts, selectCountParts, storage (StockManage).
create table tb_partsStock (
  cRoom varchar(50) not null,
  configID int not null,
  psNum int not null default 0,
  primary key (cRoom, configID)
);

-- Movements of those parts: storage (StockManage).
create table tb_partsRecord (
  prID int auto_increment primary key,
  cRoom varchar(50) not null,
  configID int not null,
  prCaozuo varchar(10) not null,
  prNum int not null default 0,
  prReason varchar(500),
  aID varchar(50),
  prDate datetime not null default current_timestamp
);

-- Part configurations (comma lists of configID): loadConfig, loadConfigByID, newConfig (AddProduct, viewProduct).
create table tb_config (
  cfID int auto_increment primary key,
  cfName varchar(200) not null,
  pBox varchar(500) not null default '',
  pPower varchar(500) not null default '',
  pMainboard varchar(500) not null default '',
  pCPU varchar(500) not null default '',
  pCPUFan varchar(500) not null default '',
  pMemory varchar(500) not null default '',
  pHD varchar(500) not null default '',
  aID varchar(50),
  cfDate datetime not null default current_timestamp
);

-- ==== products and customer products ====

-- Products: SearchProduct, SelectProductByID, selectProductStore, selectProducts(paged), InsertProduct, addProduct*, updateProductState, DeleteProduct.
create table tb_products (
  productID int auto_increment primary key,
  pName varchar(100) not null,
  pType varchar(20) not null,
  pState varchar(20) not null default '上架',
  pPrice int not null default 0,
  pPriceAllot varchar(20),
  pPrimePrice int not null default 0,
  pRemarks varchar(1000),
  pCfg varchar(100),
  cfID int,
  pBox varchar(100), pBoxNum int not null default 0,
  pPower varchar(100), pPowerNum int not null default 0,
  pMainBoard varchar(100), pMainBoardNum int not null default 0,
  pCPU varchar(100), pCPUNum int not null default 0,
  pCPUFan varchar(100), pCPUFanNum int not null default 0,
  pMemory varchar(100), pMemoryNum int not null default 0,
  pHD varchar(100), pHDNum int not null default 0,
  pRoom varchar(50),
  pTable varchar(50),
  pTableHeight varchar(20),
  pIP varchar(20) not null default '0个',
  pDomainName varchar(20),
  aID varchar(50),
  aName varchar(50),
  pDate datetime not null default current_timestamp
);

-- Extra-term and IP prices: getAllApendPro, getAllApendProByID, insertApendPro, deleteApendPro (ApendProduct, ApProduct, FreeServer).
create table tb_apendProduct (
  id int auto_increment primary key,
  proApName varchar(100) not null,
  proApPrice int not null default 0,
  proApPrimePrice int not null default 0,
  proTlimit varchar(20),
  aID varchar(50),
  aName varchar(50),
  proDate datetime not null default current_timestamp
);

-- Products a customer bought: selectuProductByID, SelectuProductByID, selectProducts(aID), unitPrice, continuation, receives*, buy_server, buyIP, buyTG.
create table tb_userProduct (
  uProductID int auto_increment primary key,
  productID int not null,
  aID varchar(50) not null,
  sID varchar(20),
  pType varchar(20),
  state varchar(20) not null default '未使用',
  ips int not null default 0,
  uTradePrice int not null default 0,
  buyDate datetime not null default current_timestamp,
  expiryDay datetime not null,
  oID varchar(50),
  oName varchar(50)
);

-- ==== ICP filings and illegal-content records ====

-- ICP filings: SearchIPYM, InsertBeiAnPro, UpdateBeiAnPro, DeleteBeiAnPro, InsertIP(10/2), UpdateIP(11), DataBaseOut (addYM, upload, websites, baDetails).
create table tb_IPYM (
  iID int auto_increment primary key,
  iIP varchar(50),
  iYuming varchar(200) not null,
  iLYuming text,
  wsShouye text,
  baState varchar(100),
  iCompany varchar(200),
  bState varchar(20),
  wsState varchar(20),
  iName varchar(200),
  iType varchar(20),
  aID varchar(50),
  aName varchar(50),
  iDate datetime not null default current_timestamp,
  iUpdateDate datetime,
  iUpdateMessage text
);

-- Illegal-content records: searchYMCL*, InsertYMCL, UpdateYMCL, Insert/Update/DeleteFeiFaPro, DataBaseFFOut (ymclAdmin, uploadCL, deleteFeiFa).
create table tb_YMCL (
  cID int auto_increment primary key,
  cIP varchar(50),
  cYuming varchar(200),
  cUrl varchar(500) not null,
  cKeywords varchar(500),
  cRequest varchar(500),
  cResult varchar(50),
  aID varchar(50),
  aName varchar(50),
  cDate datetime not null default current_timestamp,
  cUpdateDate datetime,
  cUpdateMessage text
);

-- Page titles by URL: getUrlTitle, InsertSearchTitle, upDateUrlTitle, deleteTitle, delete_sTitle (GetTitle).
create table tb_sTitle (
  tID int auto_increment primary key,
  tUrl varchar(500) not null,
  tTitle varchar(500),
  aID varchar(50),
  tDate datetime not null default current_timestamp
);

-- ==== feedback and messages ==== (messages between users live in Application state, Question/Blank: no table)

-- Customer feedback: InsertFeedBack, SelectFeedBack, SelectFeedBackByID, UpdateFeedBackStat, DeleteFeedBack (AddFeedBack, OnlineServer, ShowFeedBack).
create table tb_feedBack (
  id int auto_increment primary key,
  feedBack_title varchar(200) not null,
  feedBack_info text,
  feedBack_type varchar(50),
  aID varchar(50),
  ip varchar(50),
  sID varchar(20),
  stat varchar(10) not null default '0',
  fbDate datetime not null default current_timestamp
);

-- Replies to a feedback: CountReFeedBackByFeedBackID (ClientView).
create table tb_reFeedBack (
  id int auto_increment primary key,
  feedBackID int not null,
  reInfo text,
  aID varchar(50),
  reDate datetime not null default current_timestamp
);
