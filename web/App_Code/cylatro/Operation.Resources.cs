using System.Data;

namespace cylatro
{
    /// <summary>
    /// Machine rooms, cabinets and their units (positions), VLANs and IP addresses.
    /// </summary>
    public partial class Operation
    {
        /// <summary>
        /// Adds a machine room with its server-number prefix sIDhead, with the operation record.
        /// </summary>
        public int InsertJFPro(string cRoom, string sIDhead, string aID, string aName)
        {
            return Transaction(
                Statement("insert into tb_mRoom(cRoom,sIDhead,aID,aName) values(@p0,@p1,@p2,@p3)", cRoom, sIDhead, aID, aName),
                Operate("添加", "机房", cRoom + " " + sIDhead, aID, aName));
        }

        /// <summary>
        /// Adds a cabinet and its mNum units, numbered from 1, free and in vlan, with the operation
        /// record.
        /// </summary>
        public int InsertCabinetPro(string cRoom, string cID, int mNum, int mNotUse, string vlan, string aID, string aName)
        {
            return Transaction(
                Statement("insert into tb_cabinet(cRoom,cID,mNum,vlan,aID,aName,mNotUse) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)", cRoom, cID, mNum, vlan, aID, aName, mNotUse),
                Statement("insert into tb_DetailsCabinet(cRoom,cID,mID,vlan,aID,aName) with recursive n(i) as (select 1 union all select i+1 from n where i<@p2) select @p0,@p1,i,@p3,@p4,@p5 from n where i<=@p2", cRoom, cID, mNum, vlan, aID, aName),
                Operate("添加", "机柜", cRoom + " " + cID + " " + mNum, aID, aName));
        }

        public int DeleteCabinet(int pID)
        {
            return Execute("delete from tb_cabinet where pID=@p0", pID);
        }

        /// <summary>
        /// Deletes every unit of a cabinet.
        /// </summary>
        public int DeleteDetailsCabinet(string cRoom, string cID)
        {
            return Execute("delete from tb_DetailsCabinet where cRoom=@p0 and cID=@p1", cRoom, cID);
        }

        /// <summary>
        /// Deletes unit mID of cabinet cID in room cRoom.
        /// </summary>
        public int DeleteDectBycIDmID(string cRoom, string cID, string mID)
        {
            return Execute("delete from tb_DetailsCabinet where cRoom=@p0 and cID=@p1 and mID=@p2", cRoom, cID, mID);
        }

        public int InsertDetailsCabinet(string cRoom, string cID, string mID, string vlan, string aID, string aName)
        {
            return Execute("insert into tb_DetailsCabinet(cRoom,cID,mID,vlan,aID,aName) values(@p0,@p1,@p2,@p3,@p4,@p5)", cRoom, cID, mID, vlan, aID, aName);
        }

        /// <summary>
        /// Sets a cabinet's unit count mNum from its unit rows, after a unit is added.
        /// </summary>
        public int UpdateCabinetMNumUse(string cRoom, string cID)
        {
            return Execute("update tb_cabinet set mNum=(select count(*) from tb_DetailsCabinet where cRoom=@p0 and cID=@p1) where cRoom=@p0 and cID=@p1", cRoom, cID);
        }

        /// <summary>
        /// The same count after a unit is deleted.
        /// </summary>
        public int UpdateCabinetMNumUseDel(string cRoom, string cID)
        {
            return UpdateCabinetMNumUse(cRoom, cID);
        }

        /// <summary>
        /// Sets a cabinet's free-unit count mNotUse from its '未使用' unit rows, after a unit is added.
        /// </summary>
        public int UpdateCabinetMNotUseDel(string cRoom, string cID)
        {
            return Execute("update tb_cabinet set mNotUse=(select count(*) from tb_DetailsCabinet where cRoom=@p0 and cID=@p1 and dcState='未使用') where cRoom=@p0 and cID=@p1", cRoom, cID);
        }

        /// <summary>
        /// The same count after a unit is deleted.
        /// </summary>
        public int UpdateCabinetMNotUse(string cRoom, string cID)
        {
            return UpdateCabinetMNotUseDel(cRoom, cID);
        }

        /// <summary>
        /// The units of a cabinet: mID, dcState, vlan, key dcID.
        /// </summary>
        public DataSet SelectDetailsCabinet(string cRoom, string cID)
        {
            return Query("tb_DetailsCabinet", "select mID,dcState,vlan,dcID from tb_DetailsCabinet where cRoom=@p0 and cID=@p1 order by mID", cRoom, cID);
        }

        public DataSet SelectDetailsCabinetAll(string cRoom, string cID)
        {
            return Query("tb_DetailsCabinet", "select * from tb_DetailsCabinet where cRoom=@p0 and cID=@p1 order by mID", cRoom, cID);
        }

        /// <summary>
        /// Puts unit mID in vlan, with the operation record; 1 when the unit exists.
        /// </summary>
        public int updateMVlanPro(string cRoom, string cID, string mID, string vlan, string aID, string aName)
        {
            return Transaction(
                Statement("update tb_DetailsCabinet set vlan=@p3 where cRoom=@p0 and cID=@p1 and mID=@p2", cRoom, cID, mID, vlan),
                Operate("修改", "VLAN", cRoom + " " + cID + " " + mID + " " + vlan, aID, aName));
        }

        public DataSet SearchVlan()
        {
            return Query("tb_vlan", "select * from tb_vlan order by vlan");
        }

        public DataSet SearchVlan(string vlan)
        {
            return Query("tb_vlan", "select * from tb_vlan where vlan=@p0", vlan);
        }

        public int InsertVlan(string vlan, string aID, string aName)
        {
            return Execute("insert into tb_vlan(vlan,aID,aName) values(@p0,@p1,@p2)", vlan, aID, aName);
        }

        public int DeleteVlan(string vlan)
        {
            return Execute("delete from tb_vlan where vlan=@p0", vlan);
        }

        public int DeleteIP(string ip)
        {
            return Execute("delete from tb_IP where ip=@p0", ip);
        }
    }
}
