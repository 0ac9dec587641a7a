using System;
using System.Data;

namespace cylatro
{
    /// <summary>
    /// Customer feedback and the account details its pages read.
    /// </summary>
    public partial class Operation
    {
        /// <summary>
        /// A customer's question about server sID; stat starts at '0' (not handled).
        /// </summary>
        public int InsertFeedBack(string title, string info, string type, string aID, string ip, string sID)
        {
            return Execute("insert into tb_feedBack(feedBack_title,feedBack_info,feedBack_type,aID,ip,sID) values(@p0,@p1,@p2,@p3,@p4,@p5)", title, info, type, aID, ip, sID);
        }

        public DataSet SelectFeedBack()
        {
            return Query("tb_feedBack", "select * from tb_feedBack order by id desc");
        }

        public DataSet SelectFeedBackByID(string id)
        {
            return Query("tb_feedBack", "select * from tb_feedBack where id=@p0", id);
        }

        /// <summary>
        /// Sets the state of feedback id ('1' = handled).
        /// </summary>
        public int UpdateFeedBackStat(string id, string stat)
        {
            return Execute("update tb_feedBack set stat=@p1 where id=@p0", id, stat);
        }

        /// <summary>
        /// Deletes feedback id with its replies.
        /// </summary>
        public int DeleteFeedBack(string id)
        {
            return Transaction(
                Statement("delete from tb_feedBack where id=@p0", id),
                Statement("delete from tb_reFeedBack where feedBackID=@p0", id));
        }

        public int CountReFeedBackByFeedBackID(string id)
        {
            return Convert.ToInt32(Scalar("select count(*) from tb_reFeedBack where feedBackID=@p0", id));
        }

        /// <summary>
        /// The account aID (aLimit is its role name).
        /// </summary>
        public DataSet SelectUserInfoByUserID(string aID)
        {
            return Query("tb_admin", "select * from tb_admin where aID=@p0", aID);
        }

        /// <summary>
        /// The customer details of account aID (uEmail …).
        /// </summary>
        public DataSet selectUsersMessage(string aID)
        {
            return Query("tb_userDetails", "select * from tb_userDetails where aID=@p0", aID);
        }
    }
}
