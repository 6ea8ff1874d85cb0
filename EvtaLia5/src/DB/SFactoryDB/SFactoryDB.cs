/*
 * Talks to a SQL Server database through System.Data.SqlClient, using the connection string held
 * by DbConfig. RenvetoLogQuery can create the renveto_log table, insert one RenvetoLog row and
 * read all rows back. Each call opens and disposes its own SqlConnection, so nothing is kept open
 * between calls. RenvetoOrderInfo is a plain data shape with no query code here.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace EvtaLia._5.DB.SFactoryDB
{
    public class DbConfig
    {
        /// <summary>
        /// Used by every query of the factory SQL Server database: [SFactoryDB] ConnectionString of
        /// CommunicationMode.ini, or the literal when the key is absent.
        /// </summary>
        public static readonly string connectionString = PublicVariable.iniDefault?.ReadValue("SFactoryDB", "ConnectionString", null) ?? @"server=203.0.113.10;Database=renvetoProductCheckDb;user id=sa;pwd=YOUR_PASSWORD";
    }
    /// <summary>
    /// One row of the renveto_log table; ActionType 1 marks an error log and 2 an operation log.
    /// </summary>
    public class RenvetoLog
    {
        public int Id { get; set; }
        /// <summary>
        /// 具体操作
        /// </summary>
        public string DoAction { get; set; }
        public string CreateTime { get; set; }
        public string ModifyTime { get; set; }
        /// <summary>
        /// 1-错误日志，2-操作日志
        /// </summary>
        public int ActionType { get; set; }
        public string CreatePeople { get; set; }
        public string ModifyPeople { get; set; }
    }

    public class RenvetoLogQuery
    {
        /// <summary>
        /// Copied once when the class is first used. Because both fields are static readonly, a
        /// configuration change made later in the process is not seen.
        /// </summary>
        private static readonly string connectionString = DbConfig.connectionString;
        /// <summary>
        /// 建表
        /// </summary>
        public void CreateTable()
        {
            // The table name is fully qualified as renvetoProductCheckDb.dbo, so the connection's
            // default database does not matter. If the table already exists, SQL Server raises an
            // error, and it is not caught here. IDENTITY(0,1) numbers rows from 0, so the first
            // log gets id 0 and the second gets 1.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();

                string sql = @"CREATE TABLE renvetoProductCheckDb.dbo.renveto_log (
                                    id int IDENTITY(0,1) NOT NULL,
                                    [do_action] varchar(100) COLLATE Chinese_PRC_CI_AS NULL,
                                    create_time varchar(100) COLLATE Chinese_PRC_CI_AS NULL,
                                    modify_time varchar(100) COLLATE Chinese_PRC_CI_AS NULL,
                                    action_type int NOT NULL,
                                    create_people varchar(100) COLLATE Chinese_PRC_CI_AS NULL,
                                    modify_people varchar(100) COLLATE Chinese_PRC_CI_AS NULL,
                                    CONSTRAINT renveto_log_PK PRIMARY KEY (id)
                                )";

                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {

                    cmd.ExecuteNonQuery();
                }

            }
        }
        /// <summary>
        /// Opens a new connection per call and inserts one row, with null strings sent as
        /// DBNull.Value. create_people and modify_people are always "admin", whatever the log
        /// object holds. Returns true only when exactly one row was affected; connection or SQL
        /// errors propagate to the caller.
        /// </summary>
        public static bool Insert(RenvetoLog log)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                string sql = @"INSERT INTO renvetoProductCheckDb.dbo.renveto_log 
                                    ([do_action], create_time, modify_time, action_type, create_people, modify_people)
                                VALUES 
                                    (@action, @createTime, @modifyTime, @actionType, @createPeople, @modifyPeople)";


                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@action", (object)log.DoAction ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@createTime", (object)log.CreateTime ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@modifyTime", (object)log.ModifyTime ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@actionType", log.ActionType);
                    cmd.Parameters.AddWithValue("@createPeople", "admin");
                    cmd.Parameters.AddWithValue("@modifyPeople", "admin");

                    int n = cmd.ExecuteNonQuery();
                    return (n == 1);
                }

            }
        }
        /// <summary>
        /// Reads every row of renveto_log with no filter, mapping NULL strings to "" and a NULL
        /// action_type to 0. For example, a row with do_action NULL and action_type 2 gives
        /// DoAction "" and ActionType 2. Any exception, such as a missing table or a failed cast,
        /// yields an empty list, so callers cannot tell an error from an empty table.
        /// </summary>
        public static List<RenvetoLog> GetList(int findStatus = 3)
        {

            try
            {
                List<RenvetoLog> RenvetoLogs = new List<RenvetoLog>();
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    conn.Open();
                    string sql = "SELECT * FROM renvetoProductCheckDb.dbo.renveto_log";
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                var log = new RenvetoLog()
                                {
                                    DoAction = dr["do_action"] is DBNull ? "" : (string)dr["do_action"],
                                    CreateTime = dr["create_time"] is DBNull ? "" : (string)dr["create_time"],
                                    ModifyTime = dr["modify_time"] is DBNull ? "" : (string)dr["modify_time"],
                                    ActionType = dr["action_type"] is DBNull ? 0 : (int)dr["action_type"],
                                    CreatePeople = dr["create_people"] is DBNull ? "" : (string)dr["create_people"],
                                    ModifyPeople = dr["modify_people"] is DBNull ? "" : (string)dr["modify_people"]
                                };
                                RenvetoLogs.Add(log);
                            }
                        }
                    }
                }
                return RenvetoLogs;
            }
            catch (Exception)
            {
                return new List<RenvetoLog>();
            }

        }
    }
    /// <summary>
    /// Property bag with no behaviour. Region, TenantId, CreateTime, ModifyTime and CompanyNo are
    /// nullable so they can stay unset, while the other numeric properties default to 0.
    /// </summary>
    public class RenvetoOrderInfo
    {
        public long Id { get; set; }
        /// <summary>
        /// order名
        /// </summary>
        public string orderName { get; set; }
        /// <summary>
        /// 起始序列号
        /// </summary>
        public long StartSn { get; set; }
        /// <summary>
        /// 尾部序列号
        /// </summary>
        public long EndSn { get; set; }
        /// <summary>
        /// 批次状态-1开始生产；2关闭批次生产；3开始出货；4关闭出货
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// 是否有效(逻辑删除)
        /// </summary>
        public int Deleted { get; set; }
        /// <summary>
        /// 租户地区1-国内，2-香港（可细分级别）
        /// </summary>
        public Nullable<long> Region { get; set; }
        /// <summary>
        /// 租户Id
        /// </summary>
        public Nullable<long> TenantId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public Nullable<long> CreateTime { get; set; }
        public string CreatePeople { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public Nullable<long> ModifyTime { get; set; }
        public string ModifyPeople { get; set; }
        public string UserId { get; set; }
        public Nullable<int> CompanyNo { get; set; }
    }
}
