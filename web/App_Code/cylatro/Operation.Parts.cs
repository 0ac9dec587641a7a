using System;
using System.Data;

namespace cylatro
{
    /// <summary>
    /// Spare parts and their stock. The older pages (peijianAdmin) know a part by type name and
    /// model text (tb_pjXinghao, stock tb_peijian, record tb_pjRecord); the newer ones (KuCunAdmin)
    /// by part id (tb_parts, stock tb_partsStock, record tb_partsRecord).
    /// </summary>
    public partial class Operation
    {
        // ==== part types and models ====

        /// <summary>
        /// The part types, 1 机箱 … 7 硬盘 (pTypeID, pTypeName).
        /// </summary>
        public DataSet SelectPjType()
        {
            return Query("tb_pjType", "select * from tb_pjType order by pTypeID");
        }

        /// <summary>
        /// Adds a model of a type (daxiao: the capacity of memory and disks, else 0), with the
        /// operation record; 1 when added.
        /// </summary>
        public int InsertPJxhPro(string pType, string pXinghao, int daxiao, string aID, string aName)
        {
            return Transaction(
                Statement("insert into tb_pjXinghao(pType,pXinghao,aID,aName,pDaxiao) values(@p0,@p1,@p2,@p3,@p4)", pType, pXinghao, aID, aName, daxiao),
                Operate("添加", "配件型号", pType + " " + pXinghao, aID, aName));
        }

        /// <summary>
        /// Deletes a model of a type, with the operation record; the rows deleted.
        /// </summary>
        public int DeletePJxhPro(string pType, string pXinghao, string aID, string aName)
        {
            return Transaction(
                Statement("delete from tb_pjXinghao where pType=@p0 and pXinghao=@p1", pType, pXinghao),
                Operate("删除", "配件型号", pType + " " + pXinghao, aID, aName));
        }

        // ==== stock by type and model ====

        public DataSet SearchPeijianbyCRoom(string cRoom)
        {
            return Query("tb_peijian", "select * from tb_peijian where cRoom=@p0 order by pType,pXinghao", cRoom);
        }

        public DataSet SearchPeijianPType(string pTypeName)
        {
            return Query("tb_peijian", "select * from tb_peijian where pType=@p0 order by cRoom,pXinghao", pTypeName);
        }

        /// <summary>
        /// The servers of a room that have a part model fitted (sID, cNum).
        /// </summary>
        public DataSet SearchPeijianCondition(string cRoom, string pType, string pXinghao)
        {
            return Query("tb_spCondition", "select * from tb_spCondition where cRoom=@p0 and pType=@p1 and pXinghao=@p2 order by sID", cRoom, pType, pXinghao);
        }

        /// <summary>
        /// Takes pNum of a model into a room's stock (入库) or out of it (出库), with the stock
        /// record and the operation record; 1 when done, 0 when the room has fewer free.
        /// </summary>
        public int InsertPjRecordPro(string cRoom, string pType, string pXinghao, string pCaozuo, int pNum, string pReason, string aID, string aName)
        {
            DataTable stock = SearchPeijian(cRoom, pType, pXinghao).Tables[0];
            string change = "update tb_peijian set pTotal=pTotal+@p3,pNotUse=pNotUse+@p3 where cRoom=@p0 and pType=@p1 and pXinghao=@p2";
            if (pCaozuo == "入库")
            {
                if (stock.Rows.Count == 0)
                {
                    change = "insert into tb_peijian(cRoom,pType,pXinghao,pTotal,pNotUse) values(@p0,@p1,@p2,@p3,@p3)";
                }
            }
            else if (stock.Rows.Count == 0 || Convert.ToInt32(stock.Rows[0]["pNotUse"]) < pNum)
            {
                return 0;
            }
            else
            {
                change = "update tb_peijian set pTotal=pTotal-@p3,pNotUse=pNotUse-@p3 where cRoom=@p0 and pType=@p1 and pXinghao=@p2";
            }
            return Transaction(Statement(change, cRoom, pType, pXinghao, pNum),
                Statement("insert into tb_pjRecord(cRoom,pType,pXinghao,pCaozuo,pNum,pReason,aID,aName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)", cRoom, pType, pXinghao, pCaozuo, pNum, pReason, aID, aName),
                Operate(pCaozuo, "配件库存", cRoom + " " + pType + " " + pXinghao + " " + pNum, aID, aName));
        }

        // ==== the stock record; pCaozuo is 入库 or 出库 ====

        public DataSet SearchPjRecord()
        {
            return Query("tb_pjRecord", "select * from tb_pjRecord order by rID desc");
        }

        public DataSet SearchPjRecord(string cRoom)
        {
            return Query("tb_pjRecord", "select * from tb_pjRecord where cRoom=@p0 order by rID desc", cRoom);
        }

        public DataSet SearchPjRecord(string cRoom, string pCaozuo)
        {
            return Query("tb_pjRecord", "select * from tb_pjRecord where cRoom=@p0 and pCaozuo=@p1 order by rID desc", cRoom, pCaozuo);
        }

        public DataSet SearchPjRecord(string cRoom, string pType, string pCaozuo)
        {
            return Query("tb_pjRecord", "select * from tb_pjRecord where cRoom=@p0 and pType=@p1 and pCaozuo=@p2 order by rID desc", cRoom, pType, pCaozuo);
        }

        public DataSet SearchPjRecord(string cRoom, string pType, string pXinghao, string pCaozuo)
        {
            return Query("tb_pjRecord", "select * from tb_pjRecord where cRoom=@p0 and pType=@p1 and pXinghao=@p2 and pCaozuo=@p3 order by rID desc", cRoom, pType, pXinghao, pCaozuo);
        }

        public DataSet SearchPjRecord01(string cRoom, string pType)
        {
            return Query("tb_pjRecord", "select * from tb_pjRecord where cRoom=@p0 and pType=@p1 order by rID desc", cRoom, pType);
        }

        public DataSet SearchPjRecord01(string cRoom, string pType, string pXinghao)
        {
            return Query("tb_pjRecord", "select * from tb_pjRecord where cRoom=@p0 and pType=@p1 and pXinghao=@p2 order by rID desc", cRoom, pType, pXinghao);
        }

        // ==== parts by id and their stock ====

        /// <summary>
        /// 0 when a part of type pTypeID with this model and capacity exists, else 1.
        /// </summary>
        public int selectPJExists(int pTypeID, string configParam, string configSize)
        {
            return Convert.ToInt32(Scalar("select count(*) from tb_parts where pTypeID=@p0 and configParam=@p1 and configSize=@p2", pTypeID, configParam, configSize)) > 0 ? 0 : 1;
        }

        /// <summary>
        /// Adds a part of type pTypeID (configSize: the capacity as typed, e.g. "16G"); 0 when added.
        /// </summary>
        public int AddPJ(int pTypeID, string configParam, string configSize, string aID)
        {
            return Execute("insert into tb_parts(pTypeID,configType,configParam,configSize,aID) select pTypeID,pTypeName,@p1,@p2,@p3 from tb_pjType where pTypeID=@p0", pTypeID, configParam, configSize, aID) == 1 ? 0 : -1;
        }

        /// <summary>
        /// The parts of a type by name (display, configID).
        /// </summary>
        public DataSet selectPartsByType(string configType)
        {
            return Query("tb_parts", "select configID,trim(concat(configParam,' ',configSize)) display from tb_parts where configType=@p0 order by configID", configType);
        }

        /// <summary>
        /// The stock of a part in a room (one row, or none when it never came in).
        /// </summary>
        public DataSet searchParts(string cRoom, int configID)
        {
            return Query("tb_partsStock", "select * from tb_partsStock where cRoom=@p0 and configID=@p1", cRoom, configID);
        }

        public int selectCountParts(string cRoom, int configID)
        {
            return Convert.ToInt32(Scalar("select coalesce(sum(psNum),0) from tb_partsStock where cRoom=@p0 and configID=@p1", cRoom, configID));
        }

        /// <summary>
        /// Takes num of a part into a room's stock (入库) or out of it (出库), with the record;
        /// 0 when done, -1 when the room has fewer.
        /// </summary>
        public int storage(string cRoom, int configID, string prCaozuo, int num, string reason, string aID)
        {
            if (prCaozuo != "入库" && selectCountParts(cRoom, configID) < num)
            {
                return -1;
            }
            Transaction(
                prCaozuo == "入库"
                    ? Statement("insert into tb_partsStock(cRoom,configID,psNum) values(@p0,@p1,@p2) on duplicate key update psNum=psNum+@p2", cRoom, configID, num)
                    : Statement("update tb_partsStock set psNum=psNum-@p2 where cRoom=@p0 and configID=@p1", cRoom, configID, num),
                Statement("insert into tb_partsRecord(cRoom,configID,prCaozuo,prNum,prReason,aID) values(@p0,@p1,@p2,@p3,@p4,@p5)", cRoom, configID, prCaozuo, num, reason, aID));
            return 0;
        }
    }
}
