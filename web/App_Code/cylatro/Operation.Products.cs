using System;
using System.Data;

namespace cylatro
{
    /// <summary>
    /// Products, the part configurations they are built from, the add-on prices, and the
    /// products customers bought (their purchase, renewal and reclaim).
    /// </summary>
    public partial class Operation
    {
        /// <summary>
        /// The number a text such as "12个月" or "2个" starts with; 0 when it starts with none.
        /// </summary>
        static int LeadingNumber(string text)
        {
            int n = 0;
            foreach (char c in text ?? "")
            {
                if (c < '0' || c > '9')
                {
                    break;
                }
                n = n * 10 + (c - '0');
            }
            return n;
        }

        /// <summary>
        /// Every part, with its type's id (1 机箱 … 7 硬盘) for the part lists.
        /// </summary>
        public DataSet loadConfigs()
        {
            return Query("tb_parts", "select configID,pTypeID,configType,configParam,configSize from tb_parts order by pTypeID,configID");
        }

        public DataSet searchPartsByID(int configID)
        {
            return Query("tb_parts", "select * from tb_parts where configID=@p0", configID);
        }

        public DataSet selectPartsByID(int configID)
        {
            return searchPartsByID(configID);
        }

        /// <summary>
        /// limit configurations from row start; each part column is a list of configIDs as "id,id,".
        /// </summary>
        public DataSet loadConfig(int start, int limit)
        {
            return Query("tb_config", "select cfID,cfName,pBox,pPower,pMainboard,pCPU,pCPUFan,pMemory,pHD from tb_config order by cfID limit @p0,@p1", start, limit);
        }

        public DataSet loadConfigByID(int cfID)
        {
            return Query("tb_config", "select * from tb_config where cfID=@p0", cfID);
        }

        /// <summary>
        /// Stores a configuration; the answer is {"0", its cfID}.
        /// </summary>
        public string[] newConfig(string cfName, string pBox, string pPower, string pMainboard, string pCPU, string pCPUFan, string pMemory, string pHD, string aID)
        {
            object cfID = Scalar("insert into tb_config(cfName,pBox,pPower,pMainboard,pCPU,pCPUFan,pMemory,pHD,aID) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); select last_insert_id()",
                cfName, pBox, pPower, pMainboard, pCPU, pCPUFan, pMemory, pHD, aID);
            return new string[] { "0", cfID.ToString() };
        }

        /// <summary>
        /// Adds a product from standard parts (InsertProduct.aspx), with the operation record.
        /// </summary>
        public int InsertProduct(string pName, int pPrice, int pPrimePrice, string pPriceAllot, string pRemarks, string pType, string pCfg,
            string pBox, int pBoxNum, string pPower, int pPowerNum, string pMainBoard, int pMainBoardNum, string pCPU, int pCPUNum,
            string pCPUFan, int pCPUFanNum, string pMemory, int pMemoryNum, string pHD, int pHDNum,
            string pRoom, string pTable, string pTableHeight, string pIP, string pDomainName, string aID, string aName)
        {
            return Transaction(
                Statement("insert into tb_products(pName,pPrice,pPrimePrice,pPriceAllot,pRemarks,pType,pCfg,pBox,pBoxNum,pPower,pPowerNum,pMainBoard,pMainBoardNum,pCPU,pCPUNum,pCPUFan,pCPUFanNum,pMemory,pMemoryNum,pHD,pHDNum,pRoom,pTable,pTableHeight,pIP,pDomainName,aID,aName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22,@p23,@p24,@p25,@p26,@p27)",
                    pName, pPrice, pPrimePrice, pPriceAllot, pRemarks, pType, pCfg, pBox, pBoxNum, pPower, pPowerNum, pMainBoard, pMainBoardNum, pCPU, pCPUNum,
                    pCPUFan, pCPUFanNum, pMemory, pMemoryNum, pHD, pHDNum, pRoom, pTable, pTableHeight, pIP, pDomainName, aID, aName),
                Operate("添加", "产品信息", pType + " " + pName, aID, aName));
        }

        /// <summary>
        /// Adds a product (AddProduct.aspx): ip becomes "<n>个", priceAllot "<n>个月". 0 when added.
        /// </summary>
        int AddProductRow(string pName, string pType, string pState, int pPrice, int pPrimePrice, string pRemarks, string aID, string pRoom, object cfID, int ip, string pTable, string pTableHeight, int priceAllot)
        {
            return Execute("insert into tb_products(pName,pType,pState,pPrice,pPrimePrice,pRemarks,aID,aName,pRoom,cfID,pCfg,pIP,pTable,pTableHeight,pPriceAllot) " +
                "select @p0,@p1,@p2,@p3,@p4,@p5,@p6,(select aName from tb_admin where aID=@p6),@p7,@p8,(select cfName from tb_config where cfID=@p8),@p9,@p10,@p11,@p12",
                pName, pType, pState, pPrice, pPrimePrice, pRemarks, aID, pRoom, cfID, ip + "个", pTable, pTableHeight, priceAllot + "个月") == 1 ? 0 : -1;
        }

        public int addProductRent(string pName, string pType, string pState, int pPrice, int pPrimePrice, string pRemarks, string aID, string pRoom, string cfID, int ip, string pTable, string pTableHeight, int priceAllot)
        {
            return AddProductRow(pName, pType, pState, pPrice, pPrimePrice, pRemarks, aID, pRoom, cfID, ip, pTable, pTableHeight, priceAllot);
        }

        public int addProductT(string pName, string pType, string pState, int pPrice, int pPrimePrice, string pRemarks, string aID, string pRoom, int ip, string pTable, string pTableHeight, int priceAllot)
        {
            return AddProductRow(pName, pType, pState, pPrice, pPrimePrice, pRemarks, aID, pRoom, null, ip, pTable, pTableHeight, priceAllot);
        }

        public int addProductIP(string pName, string pType, string pState, int pPrice, int pPrimePrice, string pRemarks, string aID, string pRoom, int ip, int priceAllot)
        {
            return AddProductRow(pName, pType, pState, pPrice, pPrimePrice, pRemarks, aID, pRoom, null, ip, "", "", priceAllot);
        }

        public int DeleteProduct(int productID, string aID, string aName)
        {
            return Transaction(
                Statement("delete from tb_products where productID=@p0", productID),
                Operate("删除", "产品信息", "产品编号:" + productID, aID, aName));
        }

        /// <summary>
        /// Puts the product on the shelf (上架) or takes it off (下架).
        /// </summary>
        public int updateProductState(int productID, string aID, string aName)
        {
            return Transaction(
                Statement("update tb_products set pState=if(pState='上架','下架','上架') where productID=@p0", productID),
                Operate("修改", "产品信息", "产品上架/下架:" + productID, aID, aName));
        }

        public DataSet selectProductsByID(string productID)
        {
            return Query("tb_products", "select * from tb_products where productID=@p0", productID);
        }

        /// <summary>
        /// Where and with what a product is delivered: room, bandwidth, height, IPs, domains.
        /// </summary>
        public DataSet loadProductInfo(int productID)
        {
            return Query("tb_products", "select productID,pType,pRoom,pTable,pTableHeight,pIP,pDomainName from tb_products where productID=@p0", productID);
        }

        public int deleteApendPro(string id)
        {
            return Execute("delete from tb_apendProduct where id=@p0", id);
        }

        /// <summary>
        /// Sets the price, cost and term of the extra price id, with the operation record.
        /// </summary>
        public int updateApendPro(string id, string proApPrice, string proApPrimePrice, string proTlimit, string aID, string aName)
        {
            return Transaction(
                Statement("update tb_apendProduct set proApPrice=@p1,proApPrimePrice=@p2,proTlimit=@p3 where id=@p0", id, proApPrice, proApPrimePrice, proTlimit),
                Operate("修改", "附加产品", id + " " + proTlimit + " " + proApPrice, aID, aName));
        }

        /// <summary>
        /// aID buys the product productID from its balance: the customer's product (expiring a
        /// term later), the money taken and the finance record. {"0", message} when bought.
        /// </summary>
        public string[] buyProduct(string aID, int productID)
        {
            DataTable product = Query("tb_products", "select pType,pPrice,pPriceAllot,pIP from tb_products where productID=@p0 and pState='上架'", productID).Tables[0];
            if (product.Rows.Count == 0)
            {
                return new string[] { "-1", "产品已下架!" };
            }
            DataRow p = product.Rows[0];
            int price = (int)p["pPrice"];
            object money = Scalar("select uMoney from tb_userDetails where aID=@p0", aID);
            if (money == null || Convert.ToInt32(money) < price)
            {
                return new string[] { "-1", "你的余额不足!" };
            }
            string pType = p["pType"].ToString();
            int ips = LeadingNumber(p["pIP"].ToString());
            Transaction(
                Statement("insert into tb_userProduct(productID,aID,pType,state,ips,uTradePrice,expiryDay) values(@p0,@p1,@p2,@p3,@p4,@p5,date_add(now(),interval @p6 month))",
                    productID, aID, pType, pType == "IP" ? ips.ToString() : "未使用", ips, price, LeadingNumber(p["pPriceAllot"].ToString())),
                Statement("update tb_userDetails set uMoney=uMoney-@p1 where aID=@p0", aID, price),
                Statement("insert into tb_finance(uID,fOperate,fMoney,fBalance,fReason,aID,aName) select u.aID,'出款',@p1,u.uMoney,@p2,u.aID,a.aName from tb_userDetails u join tb_admin a on a.aID=u.aID where u.aID=@p0",
                    aID, price, "购买产品:" + productID));
            return new string[] { "0", "购买成功!" };
        }

        /// <summary>
        /// The price of one month of the customer's product: its trade price over the months of its term.
        /// </summary>
        public DataSet unitPrice(string uProductID)
        {
            return Query("tb_userProduct", "select u.uTradePrice / nullif(cast(p.pPriceAllot as unsigned),0) as unitPrice from tb_userProduct u join tb_products p on p.productID=u.productID where u.uProductID=@p0", uProductID);
        }

        /// <summary>
        /// Renews the customer's product by months, paid by uLoginID at the unit price. 0 when renewed.
        /// </summary>
        public int continuation(string uProductID, string uLoginID, string months, string aID, string type)
        {
            int cost = Convert.ToInt32(Convert.ToDecimal(unitPrice(uProductID).Tables[0].Rows[0]["unitPrice"]) * Convert.ToInt32(months));
            return Transaction(
                Statement("update tb_userProduct set expiryDay=date_add(expiryDay,interval @p1 month) where uProductID=@p0", uProductID, Convert.ToInt32(months)),
                Statement("update tb_userDetails set uMoney=uMoney-@p1 where aID=@p0", uLoginID, cost),
                Statement("insert into tb_finance(uID,fOperate,fMoney,fBalance,fReason,aID,aName) select u.aID,'出款',@p1,u.uMoney,@p2,@p3,a.aName from tb_userDetails u join tb_admin a on a.aID=@p3 where u.aID=@p0",
                    uLoginID, cost, "续费产品:" + uProductID, aID)) == 1 ? 0 : -1;
        }

        /// <summary>
        /// The customers' products aID sees (as selectProducts(aID)) whose field type
        /// ("客户", "产品编号", "服务器", "产品名称", "产品类型") contains word.
        /// </summary>
        public DataSet selectReceiveProduct(string aID, string type, string word)
        {
            string column;
            switch (type)
            {
                case "产品编号": column = "up.uProductID"; break;
                case "服务器": column = "up.sID"; break;
                case "产品名称": column = "p.pName"; break;
                case "产品类型": column = "up.pType"; break;
                default: column = "up.aID"; break;
            }
            return Query("tb_userProduct", "select up.*,p.pName,p.pRoom,p.pPriceAllot,a.aName as uName from tb_userProduct up join tb_products p on p.productID=up.productID join tb_admin a on a.aID=up.aID"
                + " where (up.aID=@p0 or up.oID=@p0 or a.oID=@p0 or exists(select 1 from tb_admin m where m.aID=@p0 and m.aLimitBelong='管理员')) and " + column + " like concat('%',@p1,'%') order by up.expiryDay", aID, word ?? "");
        }

        /// <summary>
        /// Takes the customer uID's product back: the product row goes, its server is free (空闲,
        /// claimable) again and no longer linked to the customer. The answer is the rows removed.
        /// </summary>
        int ReclaimProduct(string uProductID, string sID, string uID, string aName)
        {
            return Transaction(
                Statement("delete from tb_userProduct where uProductID=@p0 and aID=@p1", uProductID, uID),
                Statement("delete from tb_userServer where sID=@p0 and aID=@p1", sID, uID),
                Statement("update tb_server set sState='空闲',sLockState='领取' where sID=@p0", sID),
                Operate("回收", "客户产品", "产品编号:" + uProductID + " 客户:" + uID + " 服务器:" + sID, null, aName));
        }

        /// <summary>
        /// Reclaims a product (UserProductManage.aspx); 0 when reclaimed.
        /// </summary>
        public int receives(string pType, string uProductID, string uID)
        {
            string sID = Convert.ToString(Scalar("select sID from tb_userProduct where uProductID=@p0 and aID=@p1", uProductID, uID));
            return ReclaimProduct(uProductID, sID, uID, null) == 1 ? 0 : -1;
        }

        /// <summary>
        /// Reclaims a product with its server sID (Question/ReceiveProduct.aspx); 1 when reclaimed.
        /// </summary>
        public int receives_pro(string pType, string uProductID, string sID, string uID, string aName)
        {
            return ReclaimProduct(uProductID, sID, uID, aName);
        }
    }
}
