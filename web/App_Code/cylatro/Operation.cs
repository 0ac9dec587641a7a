using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace cylatro
{
    /// <summary>
    /// The data layer: each method opens a connection, runs one statement with its values as
    /// parameters (@p0, @p1 … in the order given) and returns what its callers read.
    /// </summary>
    public partial class Operation
    {
        static string ConStr
        {
            get { return ConfigurationManager.AppSettings["conStr"]; }
        }

        static MySqlCommand Command(MySqlConnection con, string sql, object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }

        /// <summary>
        /// The rows of sql in a DataSet whose one table is named table.
        /// </summary>
        static DataSet Query(string table, string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection con = new MySqlConnection(ConStr))
            {
                new MySqlDataAdapter(Command(con, sql, values)).Fill(ds, table);
            }
            return ds;
        }

        /// <summary>
        /// Rows affected by sql.
        /// </summary>
        static int Execute(string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection(ConStr))
            {
                con.Open();
                return Command(con, sql, values).ExecuteNonQuery();
            }
        }

        static object Scalar(string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection(ConStr))
            {
                con.Open();
                return Command(con, sql, values).ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs the statements in one transaction; the answer is the rows the first one affected.
        /// </summary>
        static int Transaction(params (string sql, object[] values)[] statements)
        {
            var list = new List<(string sql, object[] values)>();
            foreach (var s in statements)
            {
                list.Add(s);
            }
            return Transaction(list);
        }

        static int Transaction(List<(string sql, object[] values)> statements)
        {
            using (MySqlConnection con = new MySqlConnection(ConStr))
            {
                con.Open();
                using (MySqlTransaction tran = con.BeginTransaction())
                {
                    int first = -1;
                    foreach (var s in statements)
                    {
                        MySqlCommand cmd = Command(con, s.sql, s.values);
                        cmd.Transaction = tran;
                        int n = cmd.ExecuteNonQuery();
                        if (first < 0)
                        {
                            first = n;
                        }
                    }
                    tran.Commit();
                    return first;
                }
            }
        }

        static (string, object[]) Statement(string sql, params object[] values)
        {
            return (sql, values);
        }

        static (string, object[]) Operate(string oType, string cType, string content, string aID, string aName)
        {
            return Statement("insert into tb_operate(oType,cType,oContent,aID,aName,oDate) values(@p0,@p1,@p2,@p3,@p4,now())", oType, cType, content, aID, aName);
        }

        /// <summary>
        /// Whether the role of staff account aID holds permission number limit.
        /// </summary>
        public bool CheckLimit(string aID, int limit)
        {
            return Convert.ToInt32(Scalar("select count(*) from tb_admin a join tb_roleLimit r on r.roleID=a.roleID where a.aID=@p0 and r.limitID=@p1", aID, limit)) > 0;
        }

        /// <summary>
        /// Whether the role of staff account aID holds the permission named limitName.
        /// </summary>
        public bool CheckLimit(string aID, string limitName)
        {
            return Convert.ToInt32(Scalar("select count(*) from tb_admin a join tb_roleLimit r on r.roleID=a.roleID join tb_limit l on l.limitID=r.limitID where a.aID=@p0 and l.limitName=@p1", aID, limitName)) > 0;
        }

        /// <summary>
        /// Writes one line of the operation record.
        /// </summary>
        public int InsertOperate(string oType, string cType, string content, string aID, string aName)
        {
            return Transaction(Operate(oType, cType, content, aID, aName));
        }

        /// <summary>
        /// An account with its customer details (empty for staff).
        /// </summary>
        public DataSet selectUserInfo(string aID)
        {
            return Query("tb_admin", "select a.*,u.* from tb_admin a left join tb_userDetails u on u.aID=a.aID where a.aID=@p0", aID);
        }

        public int InsertLoginRecord(string aID, string aName, string aLimitBelong, string lIP)
        {
            return Execute("insert into tb_loginRecord(aID,aName,aLimitBelong,lIP,lDate) values(@p0,@p1,@p2,@p3,now())", aID, aName, aLimitBelong, lIP);
        }

        /// <summary>
        /// The one row of site settings.
        /// </summary>
        public DataSet searchSystemSet()
        {
            return Query("tb_systemSet", "select * from tb_systemSet");
        }

        /// <summary>
        /// The customers whose agent is the salesman oID.
        /// </summary>
        public DataSet selectMyCusmoter(string oID)
        {
            return Query("tb_admin", "select a.aID,a.aName,a.aState,a.aDate,u.uCompany,u.uTelephone,u.uEmail from tb_admin a left join tb_userDetails u on u.aID=a.aID where a.oID=@p0 and a.aLimitBelong='客户' order by a.aDate desc", oID);
        }
    }
}
