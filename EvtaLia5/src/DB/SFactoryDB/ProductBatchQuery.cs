/*
 * Reads and writes product batch rows in SQL Server through ADO.NET, with one static method per
 * operation. Each method builds parameterized SQL, opens a fresh connection from the shared
 * connection string and runs one command. deleteBatch is the exception and runs two commands
 * inside a transaction. Results come back as ProductBatch objects, a count, a bool or a DataTable.
 * Removal is soft: rows are flagged through deleted or status rather than dropped, and every read
 * filters on deleted=0 and status=0, so flagged rows vanish from results. The one shared value
 * that changes at runtime is the last id handed out by NextId, which Insert uses for primary keys.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;

namespace EvtaLia._5.DB.SFactoryDB
{
    /// <summary>
    /// Static data access for renveto_product_batch. Every method opens its own connection and
    /// disposes it before returning, so calls share no state besides the connection string.
    /// </summary>
    public class ProductBatchQuery
    {
        /// <summary>
        /// Last id returned by NextId, shared by all threads in the process; it starts at 0, so the
        /// first call simply returns the current tick count.
        /// </summary>
        private static long lastId;

        /// <summary>
        /// Lock-free generator of rising ids. It proposes the current tick count, or last+1 when
        /// the clock has not moved past the previous id, and retries until its compare-and-swap
        /// wins. Example: lastId 1000 with Ticks 1000 gives 1001, and lastId 1000 with Ticks 1500
        /// gives 1500.
        /// </summary>
        internal static long NextId()
        {
            while (true)
            {
                // Interlocked.Read gives an untorn 64-bit read even where plain long reads are not
                // atomic, such as in a 32-bit process.
                long last = Interlocked.Read(ref lastId);
                // Max keeps ids strictly rising when two calls fall in the same tick and also when
                // the local clock is set back.
                long next = Math.Max(DateTime.Now.Ticks, last + 1);
                // CompareExchange stores next only if lastId still equals the value read. If
                // another thread got in first, the loop reads again and recomputes, so no two
                // callers receive the same id.
                if (Interlocked.CompareExchange(ref lastId, next, last) == last)
                    return next;
            }
        }
        /// <summary>
        /// Read once from DbConfig when the type is initialized; a later reassignment of
        /// DbConfig.connectionString does not reach this field.
        /// </summary>
        private static string connectionString = DbConfig.connectionString;

        /// <summary>
        /// Creates the batch table with no existence check, so calling it when the table already
        /// exists makes ExecuteNonQuery throw a SqlException.
        /// </summary>
        public static void CreateTable()
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();



                // id is the primary key and gets its value from the caller side (Insert uses
                // NextId), not from the database; times are stored as bigint tick counts, and name
                // carries an explicit collation.
                string createTableSql = $@"
                CREATE TABLE renveto_product_batch (
                    id BIGINT PRIMARY KEY,
                    batchMin BIGINT,
                    batchMax bigint,
                    companyNo bigint,
                    order_id bigint,
                    deleted int,
                    region bigint,
                    tenant_id bigint,
                    create_time bigint,
                    create_people varchar(45),
                    modify_time bigint,
                    modify_people varchar(45),
                    name varchar(100)COLLATE Chinese_PRC_CI_AS NULL,
                    user_id varchar(45)
                );
            ";

                using (SqlCommand command = new SqlCommand(createTableSql, connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Adds one batch row and reports true only when exactly one row was inserted. Only the
        /// range, company, order and name come from the argument; its Id and audit fields are
        /// ignored.
        /// </summary>
        public static bool Insert(ProductBatch productBatch)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                // The row is written with deleted 0 and status 0, so it passes the deleted=0 and
                // status=0 filters used by every read in this class.
                string insertSql = $@"
                INSERT INTO renveto_product_batch (
                    id,
                    batchMin,
                    batchMax,
                    companyNo,
                    deleted,
                    region,
                    tenant_id,
                    create_time,
                    create_people,
                    modify_time,
                    modify_people,
                    user_id,
                    name,
                    order_id,
status
                )
                VALUES (
                    @Id,
                    @BatchMin,
                    @BatchMax,
                    @CompanyNo,
                    @Deleted,
                    @Region,
                    @TenantId,
                    @CreateTime,
                    @CreatePeople,
                    @ModifyTime,
                    @ModifyPeople,
                    @UserId,
                    @Name,
                    @OrderId,
@Status
                );
            ";

                using (SqlCommand command = new SqlCommand(insertSql, connection))
                {
                    // The id starts from the current DateTime.Now.Ticks and is kept rising within
                    // this process, so two inserts in the same tick get distinct keys.
                    command.Parameters.AddWithValue("@Id", NextId());
                    // BatchMin and BatchMax are passed as given; nothing here checks their order
                    // or whether they overlap other batches of the same order.
                    command.Parameters.AddWithValue("@BatchMin", productBatch.BatchMin);
                    command.Parameters.AddWithValue("@BatchMax", productBatch.BatchMax);
                    command.Parameters.AddWithValue("@CompanyNo", productBatch.CompanyNo);
                    // The remaining values are fixed: region and tenant are always 20 and the
                    // audit names are literal strings, whatever productBatch holds.
                    command.Parameters.AddWithValue("@Deleted", 0);
                    command.Parameters.AddWithValue("@Region", 20);
                    command.Parameters.AddWithValue("@TenantId", 20);
                    // CreateTime and ModifyTime read the clock separately, so they can differ by a
                    // few ticks; neither is tied to the id from NextId.
                    command.Parameters.AddWithValue("@CreateTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@CreatePeople", "admin");
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@ModifyPeople", "admin");
                    command.Parameters.AddWithValue("@UserId", "admin");
                    command.Parameters.AddWithValue("@Name", productBatch.BatchName);
                    command.Parameters.AddWithValue("@OrderId", productBatch.orderId);
                    command.Parameters.AddWithValue("@Status", 0);
                    int i = command.ExecuteNonQuery();
                    // Errors such as a duplicate key come out as a SqlException from
                    // ExecuteNonQuery, not as a false result.
                    return i == 1;
                }
            }
        }
        /// <summary>
        /// Counts a company's batches that are both not deleted and at status 0, and returns 0 when
        /// there are none.
        /// </summary>
        public static int findUseSnData(long companyNo)
        {
     
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = "SELECT count(*) FROM renveto_product_batch WHERE companyNo = @companyNo and deleted=0 and status=0;";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@companyNo", companyNo);
                    object count = command.ExecuteScalar();
                    // ExecuteScalar yields null only when the query returns no row; COUNT(*) comes
                    // back as a SQL int, which unboxes directly to int.
                    if (count == null)
                        return 0;
                    else
                        return (int)command.ExecuteScalar();
                }
            }


        }

        /// <summary>
        /// Overwrites the range, company, flags, region, tenant and audit columns of the row whose
        /// id is productBatch.Id; name, order_id and status keep their stored values. An id that
        /// matches nothing changes no row, and the method returns without any signal.
        /// </summary>
        public static void Update(ProductBatch productBatch)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string updateSql = $@"
                UPDATE renveto_product_batch
                SET
                    batchMin = @BatchMin,
                    batchMax = @BatchMax,
                    companyNo = @CompanyNo,
                    deleted = @Deleted,
                    region = @Region,
                    tenant_id = @TenantId,
                    create_time = @CreateTime,
                    create_people = @CreatePeople,
                    modify_time = @ModifyTime,
                    modify_people = @ModifyPeople,
                    user_id = @UserId
                WHERE
                    id = @Id;
            ";

                using (SqlCommand command = new SqlCommand(updateSql, connection))
                {
                    command.Parameters.AddWithValue("@Id", productBatch.Id);
                    command.Parameters.AddWithValue("@BatchMin", productBatch.BatchMin);
                    command.Parameters.AddWithValue("@BatchMax", productBatch.BatchMax);
                    command.Parameters.AddWithValue("@CompanyNo", productBatch.CompanyNo);
                    command.Parameters.AddWithValue("@Deleted", productBatch.Deleted);
                    command.Parameters.AddWithValue("@Region", productBatch.Region);
                    command.Parameters.AddWithValue("@TenantId", productBatch.TenantId);
                    // Both create_time and modify_time are set to the current ticks here; the
                    // object's CreateTime and ModifyTime values are not used.
                    command.Parameters.AddWithValue("@CreateTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@CreatePeople", productBatch.CreatePeople);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@ModifyPeople", productBatch.ModifyPeople);
                    command.Parameters.AddWithValue("@UserId", productBatch.UserId);

                    command.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Soft-deletes one batch by id, recording the time and a fixed modifier name, and returns
        /// true only when exactly one row matched. The WHERE clause does not check deleted, so an
        /// already-deleted row still counts and gives true.
        /// </summary>
        public static bool Delete(long id)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string deleteSql = @"UPDATE renveto_product_batch
                             SET modify_time = @ModifyTime,
                                 modify_people = @ModifyPeople,
                                 deleted = @Deleted
                             WHERE id = @Id;";

                using (SqlCommand command = new SqlCommand(deleteSql, connection))
                {
                    command.Parameters.AddWithValue("@Id", id);
                    command.Parameters.AddWithValue("@Deleted", 1);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@ModifyPeople", "mf");

                    int affectedRows = command.ExecuteNonQuery();
                    return affectedRows == 1;
                }
            }
        }

        /// <summary>
        /// Sets status=1 on a batch and on its serial-number rows inside one transaction, so either
        /// both updates are committed or neither is. Returns false instead of throwing when either
        /// statement or the commit fails.
        /// </summary>
        public static bool deleteBatch(long batchId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // Both commands must be given this transaction: SqlClient throws when a command
                // runs on a connection that has a pending local transaction and the command's
                // Transaction is unset.
                SqlTransaction transaction = connection.BeginTransaction();
                try
                {
                    // Table names here are qualified with database and schema, unlike the rest of
                    // the class, so this statement targets that database whatever the connection's
                    // default database is.
                    string deleteSql = @"UPDATE renvetoProductCheckDb.dbo.renveto_product_batch
                                SET modify_time = @ModifyTime,
                                    modify_people = 'admin',
                                    status=1
                                WHERE id = @BatchId;";
                    SqlCommand command = new SqlCommand(deleteSql, connection, transaction);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@BatchId", batchId);
                    command.ExecuteNonQuery();

                    // Every serial-number row whose batch_id matches is flagged, and that can be
                    // zero rows; the method still returns true in that case.
                    string deleteSnSql = @"UPDATE renvetoProductCheckDb.dbo.renveto_product_SN
                                SET modify_time = @ModifyTime,
                                    modify_people = 'admin',
                                    status=1
                                WHERE batch_id = @BatchId;";
                    SqlCommand snCommand = new SqlCommand(deleteSnSql, connection, transaction);
                    snCommand.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    snCommand.Parameters.AddWithValue("@BatchId", batchId);
                    snCommand.ExecuteNonQuery();

                    // Commit is reached only after both updates succeed; when an exception skips
                    // it, the pending changes are never committed.
                    transaction.Commit();
                }
                catch (Exception)
                {
                    // The exception is swallowed, so callers learn only that the operation failed,
                    // not why.
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Soft-deletes every batch of the company in one statement. The result is true when at
        /// least one row changed.
        /// </summary>
        public static bool DeleteByCompanyNo(long CompanyNo)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string deleteSql = @"UPDATE renveto_product_batch
                             SET modify_time = @ModifyTime,
                                 modify_people = @ModifyPeople,
                                 deleted = 1
                             WHERE companyNo = @CompanyNo;";

                using (SqlCommand command = new SqlCommand(deleteSql, connection))
                {
                    command.Parameters.AddWithValue("@CompanyNo", CompanyNo);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@ModifyPeople", "mf");

                    int affectedRows = command.ExecuteNonQuery();
                    // Already-deleted rows of the company also match, so true means the company
                    // has at least one row, not that a live batch was removed.
                    return affectedRows > 0;
                }
            }
        }
        /// <summary>
        /// Same effect as Delete: sets deleted=1 on the matching id and returns true only when
        /// exactly one row is affected, including a row that was already deleted.
        /// </summary>
        public static bool DeleteById(long Id)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string deleteSql = @"UPDATE renveto_product_batch
                             SET modify_time = @ModifyTime,
                                 modify_people = @ModifyPeople,
                                 deleted = 1
                             WHERE id = @Id;";

                using (SqlCommand command = new SqlCommand(deleteSql, connection))
                {
                    command.Parameters.AddWithValue("@Id", Id);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@ModifyPeople", "mf");

                    int affectedRows = command.ExecuteNonQuery();
                    return affectedRows == 1;
                }
            }
        }
        /// <summary>
        /// Returns the first batch of a company that is not deleted and has status 0, or null when
        /// there is none. With no ORDER BY, the database decides which of several such rows comes
        /// first.
        /// </summary>
        public static ProductBatch GetBycompanyNo(long companyNo)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string selectSql = @"
                SELECT *
                FROM renveto_product_batch
                WHERE companyNo = @CompanyNo and deleted=0 and status=0;
            ";

                using (SqlCommand command = new SqlCommand(selectSql, connection))
                {
                    command.Parameters.AddWithValue("@CompanyNo", companyNo);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // Direct casts throw InvalidCastException when a column is NULL;
                            // orderId and BatchName are not filled here and keep their defaults.
                            return new ProductBatch
                            {
                                Id = (long)reader["id"],
                                BatchMin = (long)reader["batchMin"],
                                BatchMax = (long)reader["batchMax"],
                                CompanyNo = (long)reader["companyNo"],
                                Deleted = (int)reader["deleted"],
                                Region = (long)reader["region"],
                                TenantId = (long)reader["tenant_id"],
                                CreateTime = (long)reader["create_time"],
                                CreatePeople = (string)reader["create_people"],
                                ModifyTime = (long)reader["modify_time"],
                                ModifyPeople = (string)reader["modify_people"],
                                UserId = (string)reader["user_id"]
                            };
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Loads every live batch of one company and order into a new DataTable that has the
        /// table's own columns; no match gives an empty table, not null.
        /// </summary>
        public static System.Data.DataTable findDataTable(long companyNo,long orderId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                string selectSql = "SELECT * FROM renveto_product_batch WHERE companyNo = @CompanyNo and deleted=0 and order_id=@OrderId and status=0";

                using (SqlCommand command = new SqlCommand(selectSql, connection))
                {
                    command.Parameters.AddWithValue("@CompanyNo", companyNo);
                    command.Parameters.AddWithValue("@OrderId", orderId);
                    System.Data.DataTable datatable = new System.Data.DataTable();

                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        // Fill reads all rows through the connection that is already open and
                        // leaves it open; the outer using closes it.
                        adapter.Fill(datatable);
                    }
                    return datatable;
                }
            }


        }

        /// <summary>
        /// Works like GetBycompanyNo but also matches batch_id, and returns the first live match or
        /// null.
        /// </summary>
        public static ProductBatch GetByBatch(long companyNo, long batchId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string selectSql = @"
                SELECT *
                FROM renveto_product_batch
                WHERE companyNo = @CompanyNo and deleted=0 and  batch_id=@BatchId and status=0;
            ";

                using (SqlCommand command = new SqlCommand(selectSql, connection))
                {
                    command.Parameters.AddWithValue("@CompanyNo", companyNo);
                    command.Parameters.AddWithValue("@BatchId", batchId);


                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return new ProductBatch
                            {
                                Id = (long)reader["id"],
                                BatchMin = (long)reader["batchMin"],
                                BatchMax = (long)reader["batchMax"],
                                CompanyNo = (long)reader["companyNo"],
                                Deleted = (int)reader["deleted"],
                                Region = (long)reader["region"],
                                TenantId = (long)reader["tenant_id"],
                                CreateTime = (long)reader["create_time"],
                                CreatePeople = (string)reader["create_people"],
                                ModifyTime = (long)reader["modify_time"],
                                ModifyPeople = (string)reader["modify_people"],
                                UserId = (string)reader["user_id"]
                            };
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Returns the live batch of an order with the highest batchMax, or null. Example: live
        /// batches with batchMax 100 and 250 give the 250 one; on a tie the database picks either.
        /// </summary>
        public static ProductBatch GetMaxBatchByOrderId(long orderId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string selectSql = @"
                SELECT top 1 *
                FROM renveto_product_batch
                WHERE order_id = @orderId and deleted=0 and status=0  ORDER BY batchMax DESC ;";

                using (SqlCommand command = new SqlCommand(selectSql, connection))
                {
                    command.Parameters.AddWithValue("@orderId", orderId);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return new ProductBatch
                            {
                                Id = (long)reader["id"],
                                BatchMin = (long)reader["batchMin"],
                                BatchMax = (long)reader["batchMax"],
                                CompanyNo = (long)reader["companyNo"],
                                Deleted = (int)reader["deleted"],
                                Region = (long)reader["region"],
                                TenantId = (long)reader["tenant_id"],
                                CreateTime = (long)reader["create_time"],
                                CreatePeople = (string)reader["create_people"],
                                ModifyTime = (long)reader["modify_time"],
                                ModifyPeople = (string)reader["modify_people"],
                                UserId = (string)reader["user_id"]
                            };
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Returns all live batches of an order, mapping orderId and BatchName as well; an order
        /// with none gives an empty list.
        /// </summary>
        public static List<ProductBatch> GetListByOrderId(long orderId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string selectSql = @"
                SELECT *
                FROM renveto_product_batch
                WHERE order_id = @orderId and deleted=0 and status=0;
            ";

                using (SqlCommand command = new SqlCommand(selectSql, connection))
                {
                    command.Parameters.AddWithValue("@orderId", orderId);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        List<ProductBatch> list = new List<ProductBatch>();
                        while (reader.Read())
                        {
                            // Unlike GetList, this mapping does not check for NULL: any NULL
                            // column makes its cast throw and the whole call fail.
                            list.Add(new ProductBatch
                            {
                                Id = (long)reader["id"],
                                BatchMin = (long)reader["batchMin"],
                                BatchMax = (long)reader["batchMax"],
                                CompanyNo = (long)reader["companyNo"],
                                Deleted = (int)reader["deleted"],
                                Region = (long)reader["region"],
                                TenantId = (long)reader["tenant_id"],
                                CreateTime = (long)reader["create_time"],
                                CreatePeople = (string)reader["create_people"],
                                ModifyTime = (long)reader["modify_time"],
                                ModifyPeople = (string)reader["modify_people"],
                                UserId = (string)reader["user_id"],
                                orderId = (long)reader["order_id"],
                                BatchName = (string)reader["name"],
                            });
                        }
                        return list;
                    }
                }
            }

        }

        /// <summary>
        /// Returns every live batch in the table with no paging, so the result grows with the
        /// table.
        /// </summary>
        public static List<ProductBatch> GetList()
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string selectSql = @"
                SELECT *
                FROM renveto_product_batch
                WHERE deleted=0 and status=0;
            ";

                using (SqlCommand command = new SqlCommand(selectSql, connection))
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        List<ProductBatch> list = new List<ProductBatch>();
                        while (reader.Read())
                        {
                            // Each NULL column is replaced by a default: 0 for numbers, 20 for
                            // region and tenant (the same value Insert writes), an empty string
                            // for audit names and null for the name.
                            list.Add(new ProductBatch
                            {
                                Id = reader["id"] != DBNull.Value ? (long)reader["id"] : 0L,
                                BatchMin = reader["batchMin"] != DBNull.Value ? (long)reader["batchMin"] : 0L,
                                BatchMax = reader["batchMax"] != DBNull.Value ? (long)reader["batchMax"] : 0L,
                                CompanyNo = reader["companyNo"] != DBNull.Value ? (long)reader["companyNo"] : 0L,
                                Deleted = reader["deleted"] != DBNull.Value ? (int)reader["deleted"] : 0,
                                Region = reader["region"] != DBNull.Value ? (long)reader["region"] : 20L,
                                TenantId = reader["tenant_id"] != DBNull.Value ? (long)reader["tenant_id"] : 20L,
                                CreateTime = reader["create_time"] != DBNull.Value ? (long)reader["create_time"] : 0L,
                                CreatePeople = reader["create_people"] != DBNull.Value ? (string)reader["create_people"] : "",
                                ModifyTime = reader["modify_time"] != DBNull.Value ? (long)reader["modify_time"] : 0L,
                                ModifyPeople = reader["modify_people"] != DBNull.Value ? (string)reader["modify_people"] : "",
                                UserId = reader["user_id"] != DBNull.Value ? (string)reader["user_id"] : "",
                                orderId = reader["order_id"] != DBNull.Value ? (long)reader["order_id"] : 0L,
                                BatchName = reader["name"] != DBNull.Value ? (string)reader["name"] : null
                            });
                        }
                        return list;
                    }
                }
            }

        }

    }
}
