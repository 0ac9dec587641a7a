using System.Data;

namespace cylatro
{
    /// <summary>
    /// Staff and customer accounts, their roles and their details.
    /// </summary>
    public partial class Operation
    {
        public DataSet selectAdminPeople(string aID)
        {
            return Query("tb_admin", "select * from tb_admin where aID=@p0", aID);
        }

        /// <summary>
        /// The account aID; type is how the caller looks at it ("帐号" the account, "代理人" the
        /// account with its agent oID). Column 3 is the role name.
        /// </summary>
        public DataSet SearchAdminPeople(string type, string aID)
        {
            return Query("tb_admin", "select aID,aPwd,aName,aLimit,aLimitBelong,roleID,aState,oID,aDate from tb_admin where aID=@p0", aID);
        }

        public DataSet SearchAPeopleByName(string aName)
        {
            return Query("tb_admin", "select * from tb_admin where aName=@p0", aName);
        }

        /// <summary>
        /// A staff account that may bring in customers.
        /// </summary>
        public DataSet selectAdminPeopleJudgeOID(string oID)
        {
            return Query("tb_admin", "select aID from tb_admin where aID=@p0 and aLimitBelong<>'客户'", oID);
        }

        /// <summary>
        /// The accounts whose field uType contains uName; every account without a filter.
        /// </summary>
        public DataSet SearchUserList(string uType, string uName)
        {
            string column;
            switch (uType)
            {
                case "姓名": column = "a.aName"; break;
                case "类别": column = "a.aLimitBelong"; break;
                case "代理人": column = "a.oID"; break;
                default: column = "a.aID"; break;
            }
            return Query("tb_admin", "select a.aID,a.aName,a.aLimit,a.aLimitBelong,a.aState,a.oID,u.uMoney from tb_admin a left join tb_userDetails u on u.aID=a.aID where " + column + " like concat('%',@p0,'%') order by a.aDate", uName ?? "");
        }

        public DataSet SearchALimit()
        {
            return Query("tb_role", "select * from tb_role order by roleID");
        }

        public DataSet SearchALimitByRole(string roleName)
        {
            return Query("tb_role", "select * from tb_role where roleName=@p0", roleName);
        }

        /// <summary>
        /// The permissions that role roleID holds (held) or lacks (not held): LimitManager.
        /// </summary>
        public DataSet SearchRoleLimit(int roleID, bool held)
        {
            return Query("tb_limit", "select limitID,limitName from tb_limit where (limitID in (select limitID from tb_roleLimit where roleID=@p0))=@p1 order by limitID", roleID, held);
        }

        /// <summary>
        /// Gives role roleID permission limitID, with the operation record.
        /// </summary>
        public int InsertRoleLimit(int roleID, int limitID, string aID, string aName)
        {
            return Transaction(
                Statement("insert into tb_roleLimit(roleID,limitID) values(@p0,@p1)", roleID, limitID),
                Operate("添加", "用户信息", RoleLimitName(roleID, limitID), aID, aName));
        }

        /// <summary>
        /// Takes permission limitID from role roleID, with the operation record.
        /// </summary>
        public int DeleteRoleLimit(int roleID, int limitID, string aID, string aName)
        {
            return Transaction(
                Statement("delete from tb_roleLimit where roleID=@p0 and limitID=@p1", roleID, limitID),
                Operate("删除", "用户信息", RoleLimitName(roleID, limitID), aID, aName));
        }

        static string RoleLimitName(int roleID, int limitID)
        {
            return "权限 " + Scalar("select concat(r.roleName,' ',l.limitName) from tb_role r join tb_limit l on l.limitID=@p1 where r.roleID=@p0", roleID, limitID);
        }

        /// <summary>
        /// Adds a staff account brought in by opID, with the operation record.
        /// </summary>
        public int InsertAdminPeople(string aID, string aPwd, string aName, string aLimitBelong, string aLimit, int roleID, string opID, string opName)
        {
            return Transaction(
                Statement("insert into tb_admin(aID,aPwd,aName,aLimit,aLimitBelong,roleID,oID) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)", aID, aPwd, aName, aLimit, aLimitBelong, roleID, opID),
                Operate("添加", "用户信息", aID + " " + aName + " " + aLimit, opID, opName));
        }

        /// <summary>
        /// Changes an account; 1 when changed, -1 when the agent tdaili is no account.
        /// </summary>
        public int UpdateAdminPeople(string aID, string aPwd, string aName, string aLimitBelong, string aLimit, int roleID, string daili, string tdaili, string tdailiName)
        {
            if (tdaili != "system" && selectAdminPeople(tdaili).Tables[0].Rows.Count == 0)
            {
                return -1;
            }
            return Execute("update tb_admin set aPwd=@p1,aName=@p2,aLimitBelong=@p3,aLimit=@p4,roleID=@p5,oID=@p6 where aID=@p0", aID, aPwd, aName, aLimitBelong, aLimit, roleID, tdaili);
        }

        /// <summary>
        /// Deletes an account and its details, with the operation record; 1 when deleted.
        /// </summary>
        public int DeleteAdminPeople(string aID, string uDetails, string opID, string opName)
        {
            return Transaction(
                Statement("delete from tb_admin where aID=@p0", aID),
                Statement("delete from tb_userDetails where aID=@p0", aID),
                Operate("删除", "用户信息", uDetails, opID, opName));
        }

        public int upDateUserState(string aID, string state)
        {
            return Execute("update tb_admin set aState=@p1 where aID=@p0", aID, state);
        }

        public int upDateUserPwd(string aID, string aPwd)
        {
            return Execute("update tb_admin set aPwd=@p1 where aID=@p0", aID, aPwd);
        }

        /// <summary>
        /// Registers a customer brought in by opID, or, where the account exists, saves its
        /// password, name, role and details; with the operation record.
        /// </summary>
        public int InsertUserDetailsPro(string aID, string aPwd, string aName, string aLimit, string sex, string question, string answer, string company, string address, string post, string phone, string fax, string mobile, string qq, string email, string url, string opID, string opName)
        {
            bool exists = selectAdminPeople(aID).Tables[0].Rows.Count > 0;
            return Transaction(
                exists
                    ? Statement("update tb_admin set aPwd=@p1,aName=@p2,aLimit=@p3 where aID=@p0", aID, aPwd, aName, aLimit)
                    : Statement("insert into tb_admin(aID,aPwd,aName,aLimit,aLimitBelong,roleID,oID) values(@p0,@p1,@p2,@p3,'客户',(select roleID from tb_role where roleName=@p3),@p4)", aID, aPwd, aName, aLimit, opID),
                Statement("insert ignore into tb_userDetails(aID) values(@p0)", aID),
                Details(aID, sex, question, answer, company, address, post, phone, fax, mobile, qq, email, url),
                Operate(exists ? "修改" : "添加", "用户信息", aID + " " + aName, opID, opName));
        }

        /// <summary>
        /// Saves a customer's password, name and details.
        /// </summary>
        public int upDatetb_userDetails(string aID, string aPwd, string aName, string sex, string question, string answer, string company, string address, string post, string phone, string fax, string mobile, string qq, string email, string url)
        {
            return Transaction(
                Statement("update tb_admin set aPwd=@p1,aName=@p2 where aID=@p0", aID, aPwd, aName),
                Details(aID, sex, question, answer, company, address, post, phone, fax, mobile, qq, email, url));
        }

        static (string, object[]) Details(string aID, string sex, string question, string answer, string company, string address, string post, string phone, string fax, string mobile, string qq, string email, string url)
        {
            return Statement("update tb_userDetails set uSex=@p1,uPwdQuestion=@p2,uPwdAnswer=@p3,uCompany=@p4,uAddress=@p5,uPost=@p6,uPhone=@p7,uFax=@p8,uTelephone=@p9,uQQ=@p10,uEmail=@p11,uUrl=@p12 where aID=@p0", aID, sex, question, answer, company, address, post, phone, fax, mobile, qq, email, url);
        }
    }
}
