/*
 * Reads and writes order rows in renveto_order_info on SQL Server, each order holding a
 * serial-number range from start_sn to end_sn for one company. Every method opens its own
 * connection from the shared connection string, runs parameterized SQL and disposes the connection
 * before returning. Rows are not physically removed: DeleteDataById sets deleted=1, and the list,
 * max and overlap queries skip such rows. getMaxNo and InsertData work on the same ranges, since
 * an insert only goes through when its start is at or above the highest live end_sn for that
 * company. deleteOrder updates the order and its rows in renveto_product_batch and
 * renveto_product_SN in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace EvtaLia._5.DB.SFactoryDB
{
    public class RenvetoOrderInfoQuery
    {
        /// <summary>
        /// Read once when the class is first used and shared by all methods; connections are
        /// created per call, not held.
        /// </summary>
        private static string connectionString = DbConfig.connectionString;
        /// <summary>
        /// Creates the order table with id as primary key and companyNo defaulting to 1; nothing
        /// checks for an existing table, so calling it when the table is already there makes SQL
        /// Server raise an error that reaches the caller.
        /// </summary>
        public void CreateTable()
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string createTableQuery = @"CREATE TABLE renvetoProductCheckDb.dbo.renveto_order_info (
                                    id bigint NOT NULL,
                                    start_sn bigint NULL,
                                    end_sn bigint NULL,
                                    status int NULL,
                                    name varchar(100)COLLATE Chinese_PRC_CI_AS NULL,
                                    deleted int NULL,
                                    region bigint NULL,
                                    tenant_id bigint NULL,
                                    create_time bigint NULL,
                                    create_people varchar(45) COLLATE Chinese_PRC_CI_AS NULL,
                                    modify_time bigint NULL,
                                    modify_people varchar(45) COLLATE Chinese_PRC_CI_AS NULL,
                                    user_id varchar(45) COLLATE Chinese_PRC_CI_AS NULL,
                                    companyNo int DEFAULT 1 NULL,
                                    CONSTRAINT PK__renveto_orde__3213E83FFB0051C2 PRIMARY KEY (id)
                                );";

                using (SqlCommand command = new SqlCommand(createTableQuery, connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Inserts one order with status, deleted and region set to 0, tenant 20, creator, modifier
        /// and user set to "admin", and create_time set to the current local DateTime ticks. The id
        /// comes from the caller, so a repeated id violates the primary key and throws.
        /// </summary>
        public static bool InsertData(RenvetoOrderInfo orderInfo)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                // The guard skips the insert when any live row of the same company has end_sn
                // greater than the new start. Example: existing end_sn 500; startSn 400 is
                // skipped, startSn 500 is inserted because 500 > 500 is false. Only the start is
                // compared, and deleted rows are ignored.
                string insertQuery = @"IF NOT EXISTS(SELECT top 1 end_sn FROM renveto_order_info WHERE end_sn> @startSn and deleted=0 and companyNo=@companyNo)  INSERT INTO renvetoProductCheckDb.dbo.renveto_order_info (id, start_sn, end_sn, status, deleted, region, tenant_id, create_time, create_people, modify_time, modify_people, user_id, companyNo,name)
                                VALUES (@id, @startSn, @endSn, @status, @deleted, @region, @tenantId, @createTime, @createPeople, @modifyTime, @modifyPeople, @userId, @companyNo,@name);";

                using (SqlCommand command = new SqlCommand(insertQuery, connection))
                {
                    command.Parameters.AddWithValue("@id", orderInfo.Id);
                    command.Parameters.AddWithValue("@startSn", orderInfo.StartSn);
                    command.Parameters.AddWithValue("@endSn", orderInfo.EndSn);
                    command.Parameters.AddWithValue("@status", 0);
                    command.Parameters.AddWithValue("@deleted", 0);
                    command.Parameters.AddWithValue("@region", 0);
                    command.Parameters.AddWithValue("@tenantId", 20);
                    command.Parameters.AddWithValue("@createTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@createPeople", "admin");
                    command.Parameters.AddWithValue("@modifyTime", 0);
                    command.Parameters.AddWithValue("@modifyPeople", "admin");
                    command.Parameters.AddWithValue("@userId", "admin");
                    command.Parameters.AddWithValue("@companyNo", orderInfo.CompanyNo);
                    command.Parameters.AddWithValue("@name", orderInfo.orderName);

                    // When the guard skips the INSERT no row is written, so the count is not 1 and
                    // false is returned; a successful insert writes exactly one row.
                    int rowsAffected = command.ExecuteNonQuery();
                    return rowsAffected == 1;
                }
            }
        }

        /// <summary>
        /// Sets the order's status and companyNo from orderInfo and stamps the modify fields, then
        /// sets status=1 on every batch and SN row whose order_id equals the order id. The deleted
        /// column is not touched, so the order still appears in GetOrderList.
        /// </summary>
        public static bool deleteOrder(RenvetoOrderInfo orderInfo)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // All three updates share this transaction and are committed together only after
                // the last one has run.
                SqlTransaction transaction = connection.BeginTransaction();
                string updateOrderQuery = @"UPDATE renvetoProductCheckDb.dbo.renveto_order_info
                                SET modify_time = @modifyTime,
                                    modify_people = @modifyPeople,
                                    status = @status,
                                    companyNo = @companyNo
                                WHERE id = @id;";
                try
                {
                    using (SqlCommand command = new SqlCommand(updateOrderQuery, connection, transaction))
                    {
                        command.Parameters.AddWithValue("@id", orderInfo.Id);
                        command.Parameters.AddWithValue("@status", orderInfo.Status);
                        command.Parameters.AddWithValue("@modifyTime", DateTime.Now.Ticks);
                        command.Parameters.AddWithValue("@modifyPeople", "admin");
                        command.Parameters.AddWithValue("@companyNo", orderInfo.CompanyNo);
                       
                        command.ExecuteNonQuery();
                    }

                    // Batch and SN rows always get status 1, whatever status was passed for the
                    // order.
                    string updateBatchQuery = @"UPDATE renvetoProductCheckDb.dbo.renveto_product_batch
                                SET modify_time = @modifyTime,
                                    modify_people = 'admin',
                                    status=1
                                WHERE order_id = @orderId;";
                    SqlCommand command1 = new SqlCommand(updateBatchQuery, connection,transaction);
                    command1.Parameters.AddWithValue("@modifyTime", DateTime.Now.Ticks);
                    command1.Parameters.AddWithValue("@orderId", orderInfo.Id);
                    command1.ExecuteNonQuery();
                    string updateSn = @"UPDATE renvetoProductCheckDb.dbo.renveto_product_SN
                                SET modify_time = @modifyTime,
                                    modify_people = 'admin',
                                    status=1
                                WHERE order_id = @orderId;";
                    SqlCommand command2 = new SqlCommand(updateSn, connection, transaction);
                    command2.Parameters.AddWithValue("@modifyTime", DateTime.Now.Ticks);
                    command2.Parameters.AddWithValue("@orderId", orderInfo.Id);
                    command2.ExecuteNonQuery();
                    // Reaching Commit means all three statements ran; matched row counts are not
                    // checked, so an unknown id still returns true.
                    transaction.Commit();
                }
                catch (Exception)
                {
                    // Exceptions from the three updates or the commit are reported only as false;
                    // a failure in Open or BeginTransaction happens before the try and propagates.
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Soft-deletes an order by setting deleted=1; returns true only when exactly one row has
        /// that id, which also holds when the row was already deleted.
        /// </summary>
        public static bool DeleteDataById(long id)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string deleteQuery = @"UPDATE renvetoProductCheckDb.dbo.renveto_order_info
                                SET deleted = 1
                                WHERE id = @id;";

                using (SqlCommand command = new SqlCommand(deleteQuery, connection))
                {
                    command.Parameters.AddWithValue("@id", id);

                    int rowsAffected = command.ExecuteNonQuery();
                    return rowsAffected == 1;
                }
            }
        }
        public static List<RenvetoOrderInfo> GetOrderList(int findStatus = 3)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                List < RenvetoOrderInfo > dataList;
                string selectQuery = @"SELECT *
                                FROM renvetoProductCheckDb.dbo.renveto_order_info
                                WHERE  deleted = 0 ";
                // The SQL text and the parameter are gated on the same condition, so the @status
                // placeholder exists exactly when its value is added.
                if (findStatus != 3)
                {
                    selectQuery += " and status=@status";
                }
                using (SqlCommand command = new SqlCommand(selectQuery, connection))
                {
                    if (findStatus != 3)
                    {
                        command.Parameters.AddWithValue("@status", findStatus);
                    }

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        dataList = new List<RenvetoOrderInfo>();
                        while (reader.Read())
                        {
                            // 从数据库中读取数据，并创建 DataModel 对象添加到列表中

                            long id = (long)reader["id"];
                            // NULL columns map to 0 for numbers and null for strings; the direct
                            // casts need the SQL types to match, bigint to long and int to int (as
                            // for companyNo), or an InvalidCastException is thrown.
                            long startSn = reader["start_sn"] != DBNull.Value ? (long)reader["start_sn"] : 0;
                            long endSn = reader["end_sn"] != DBNull.Value ? (long)reader["end_sn"] : 0;
                            int status = reader["status"] != DBNull.Value ? (int)reader["status"] : 0;
                            int deleted = reader["deleted"] != DBNull.Value ? (int)reader["deleted"] : 0;
                            long region = reader["region"] != DBNull.Value ? (long)reader["region"] : 0;
                            long tenantId = reader["tenant_id"] != DBNull.Value ? (long)reader["tenant_id"] : 0;
                            long createTime = reader["create_time"] != DBNull.Value ? (long)reader["create_time"] : 0;
                            string createPeople = reader["create_people"] != DBNull.Value ? (string)reader["create_people"] : null;
                            long modifyTime = reader["modify_time"] != DBNull.Value ? (long)reader["modify_time"] : 0;
                            string modifyPeople = reader["modify_people"] != DBNull.Value ? (string)reader["modify_people"] : null;
                            string userId = reader["user_id"] != DBNull.Value ? (string)reader["user_id"] : null;
                            int companyNo = reader["companyNo"] != DBNull.Value ? (int)reader["companyNo"] : 0;
                            string name = reader["name"] != DBNull.Value ? (string)reader["name"] : null;

                            // 创建 DataModel 对象，并将其添加到列表中
                            dataList.Add(new RenvetoOrderInfo
                            {
                                Id = id,
                                StartSn = startSn,
                                EndSn = endSn,
                                Status = status,
                                Deleted = deleted,
                                Region = region,
                                TenantId = tenantId,
                                CreateTime = createTime,
                                CreatePeople = createPeople,
                                ModifyPeople = modifyPeople,
                                ModifyTime = modifyTime,
                                UserId = userId,
                                orderName = name,
                                CompanyNo=companyNo
                            });
                        }

                        // No matching rows give an empty list, not null.
                        return dataList;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the highest end_sn among live orders of the given company, or 0 when it has
        /// none; a new range starting at this value passes InsertData's overlap guard.
        /// </summary>
        public static long getMaxNo(long companyNo)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string selectQuery = @"SELECT max(end_sn) FROM renveto_order_info WHERE  deleted=0  and companyNo=@companyNo;";

                using (SqlCommand command = new SqlCommand(selectQuery, connection))
                {
                    command.Parameters.AddWithValue("@companyNo", companyNo);
                    // 執行查詢並获取结果
                    object result = command.ExecuteScalar();
                    // MAX over no rows yields SQL NULL, which ExecuteScalar returns as
                    // DBNull.Value, hence this check.
                    if (result == null || result == DBNull.Value)
                        return 0;
                    return (long)command.ExecuteScalar();
                }
            }
        }
    }
}
