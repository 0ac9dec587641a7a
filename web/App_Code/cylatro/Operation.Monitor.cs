using System.Data;

namespace cylatro
{
    /// <summary>
    /// The server monitor (ServerCondition): the servers' run state, by room and use group, by
    /// monitoring mode and by state. Each row is the server's columns in table order ([0] sID,
    /// [15] rState, [17] rJiankong, [18] rZhuye) and then [21] sIP, its first address.
    /// </summary>
    public partial class Operation
    {
        const string SRselect = "select s.sID,s.sXingzhi,s.sPeizhi,s.cRoom,s.cID,s.mID,s.mHeight,s.sState,s.sRemark,s.aID,s.aName,s.sDate,s.sLockState,s.sMac,s.sDaikuan,s.rState,s.rUse,s.rJiankong,s.rZhuye,s.rDuankou,s.spState,"
            + "(select i.sIP from tb_serverIP i where i.sID=s.sID order by i.siID limit 1) as sIP from tb_server s where ";

        static DataSet SRcondition(string where, params object[] values)
        {
            return Query("tb_server", SRselect + where + " order by s.sID", values);
        }

        /// <summary>
        /// The servers of one group that the status sweep checks: those with an address.
        /// </summary>
        static DataSet SRgroup(string cRoom, string rUse)
        {
            return SRcondition("s.cRoom=@p0 and s.rUse=@p1 and exists(select 1 from tb_serverIP i where i.sID=s.sID)", cRoom, rUse);
        }

        /// <summary>
        /// The servers whose last check found them 不正常.
        /// </summary>
        public DataSet SearchSRcondition()
        {
            return SRcondition("s.rState='不正常'");
        }

        public DataSet SearchSRconditionLJFBZ()
        {
            return SRgroup("老机房", "防盗报警");
        }

        public DataSet SearchSRconditionLJFFBZ()
        {
            return SRgroup("老机房", "防盗负载");
        }

        public DataSet SearchSRconditionLJFDesc()
        {
            return SRgroup("老机房", "迪赛克");
        }

        public DataSet SearchSRconditionXJFBZ()
        {
            return SRgroup("新机房", "防盗报警");
        }

        public DataSet SearchSRconditionXJFFBZ()
        {
            return SRgroup("新机房", "防盗负载");
        }

        public DataSet SearchSRconditionXJFDesc()
        {
            return SRgroup("新机房", "迪赛克");
        }

        public DataSet SearchSRbyJK(string rJiankong)
        {
            return SRcondition("s.rJiankong=@p0", rJiankong);
        }

        public DataSet SearchSRbyRS(string rState)
        {
            return SRcondition("s.rState=@p0", rState);
        }

        public DataSet SearchSRbyJKRS(string rJiankong, string rState)
        {
            return SRcondition("s.rJiankong=@p0 and s.rState=@p1", rJiankong, rState);
        }

        public int UpdateSRcondition(string sID, string rState)
        {
            return Execute("update tb_server set rState=@p0 where sID=@p1", rState, sID);
        }
    }
}
