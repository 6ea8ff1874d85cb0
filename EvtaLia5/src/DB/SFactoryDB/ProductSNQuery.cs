/*
 * Reads and writes the renveto_product_SN table of serial-number rows, and the batch row that
 * BulkCopy adds to renveto_product_batch. Each method opens its own SqlConnection from the shared
 * connection string, runs its SQL and disposes the connection, so no connection, reader or
 * transaction carries over between calls. The queries move rows through status values: BulkCopy
 * writes them at 0; UpdateByUse, listUpdate and the two-argument UpdateTestStatus set 1;
 * setUseSnData moves 1 to 2; Insert and Update take the status from the caller. Deletes are soft
 * and set deleted to 1, and every query that reads rows filters on deleted = 0. Time columns hold
 * DateTime.Now.Ticks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace EvtaLia._5.DB.SFactoryDB
{
    /// <summary>
    /// The only state is the connection string. Any number of threads can call these methods at
    /// once, because each call builds and disposes its own connection; the database is the only
    /// thing they share.
    /// </summary>
    public static class ProductSNQuery
    {
        /// <summary>
        /// Read once, when the class is first used. A later reassignment of
        /// DbConfig.connectionString does not reach this copy.
        /// </summary>
        private static string connectionString = DbConfig.connectionString;
        /// <summary>
        /// Runs a plain CREATE TABLE with no existence check, so calling it when the table already
        /// exists makes the server raise a SqlException.
        /// </summary>
        public static void CreateTable()
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"CREATE TABLE renveto_product_SN (
                                id bigint PRIMARY KEY,
                                count bigint,
                                sn varchar(45),
                                serial_no bigint,
                                status int,
                                deleted int,
                                region bigint,
                                tenant_id bigint,
                                create_time bigint,
                                create_people varchar(45),
                                modify_time bigint,
                                modify_people varchar(45),
                                companyNo int,
                                user_id bigint
                            );";


                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    // For DDL, ExecuteNonQuery returns no useful row count, so its result is not
                    // kept.
                    command.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Inserts one row under the caller's Id as primary key. An Id that already exists makes
        /// ExecuteNonQuery throw a SqlException rather than return false. The clock at insert time
        /// supplies create_time and modify_time, not productSN, and the insert writes no batch_id
        /// or order_id.
        /// </summary>
        public static bool Insert(ProductSN productSN)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                // SQL pairs columns and values by position. user_id and companyNo come last in
                // both lists and in the same order, so @UserId lands in user_id and @CompanyNo in
                // companyNo.
                string query = @"INSERT INTO renveto_product_SN (id, count, sn, serial_no, status, deleted, region, tenant_id, create_time, create_people, modify_time, modify_people, user_id,companyNo)
                             VALUES (@Id, @Count, @SN, @SerialNo, @Status, @Deleted, @Region, @TenantId, @CreateTime, @CreatePeople, @ModifyTime, @ModifyPeople, @UserId, @CompanyNo);";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@Id", productSN.Id);
                    command.Parameters.AddWithValue("@Count", productSN.Count);
                    command.Parameters.AddWithValue("@SN", productSN.SN);
                    command.Parameters.AddWithValue("@SerialNo", productSN.SerialNo);
                    command.Parameters.AddWithValue("@Status", productSN.Status);
                    command.Parameters.AddWithValue("@Deleted", productSN.Deleted);
                    command.Parameters.AddWithValue("@Region", productSN.Region);
                    command.Parameters.AddWithValue("@TenantId", productSN.TenantId);
                    // Ticks counts 100-nanosecond intervals of local time since DateTime.MinValue.
                    // The two separate reads for create_time and modify_time can differ by a few
                    // ticks.
                    command.Parameters.AddWithValue("@CreateTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@CreatePeople", productSN.CreatePeople);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@ModifyPeople", productSN.ModifyPeople);
                    command.Parameters.AddWithValue("@UserId", productSN.UserId);
                    command.Parameters.AddWithValue("@CompanyNo", productSN.CompanyNo);

                    int result = command.ExecuteNonQuery();

                    // True only when exactly one row was inserted. A failed insert throws before
                    // it reaches this line.
                    return result == 1;
                }
            }
        }



        /// <summary>
        /// Writes one renveto_product_batch row and then one renveto_product_SN row for every
        /// position from startNo to endNo inclusive. All SN rows get the same batch_id and status
        /// 0. If startNo &gt; endNo, only the batch row is written.
        /// </summary>
        public static void BulkCopy(long startNo, long endNo, int iFactoryId, int iWorkstationId, long startSn, ProductBatch productBatch)
        {
            // The batch insert and the bulk copy share one connection. The transaction starts on
            // it only after the batch row is written.
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();


                // This tick-based id, kept rising with ProductBatchQuery's, becomes the batch id and
                // is copied into batch_id on every SN row. Later lookups by batch use this value.
                long batchId = ProductBatchQuery.NextId();

                string query = @"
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
                    order_id,
                    name,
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
                    @OrderId,
                    @Name,
                    @Status
                );
            ";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    // 参数赋值
                    command.Parameters.AddWithValue("@Id", batchId);
                    // BatchMin, BatchMax, CompanyNo, orderId and BatchName come from productBatch
                    // as given. Nothing here checks startNo, endNo or startSn against BatchMin or
                    // BatchMax.
                    command.Parameters.AddWithValue("@BatchMin", productBatch.BatchMin);
                    command.Parameters.AddWithValue("@BatchMax", productBatch.BatchMax);
                    command.Parameters.AddWithValue("@CompanyNo", productBatch.CompanyNo);
                    // Deleted, Region, TenantId and Status are fixed values here, not taken from
                    // productBatch, and so are the audit name columns below.
                    command.Parameters.AddWithValue("@Deleted", 0);
                    command.Parameters.AddWithValue("@Region", 20);
                    command.Parameters.AddWithValue("@TenantId", 20);
                    command.Parameters.AddWithValue("@CreateTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@CreatePeople", "admin");
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@ModifyPeople", "admin");
                    command.Parameters.AddWithValue("@UserId", "admin");
                    command.Parameters.AddWithValue("@OrderId", productBatch.orderId);
                    command.Parameters.AddWithValue("@Name", productBatch.BatchName);
                    command.Parameters.AddWithValue("@Status", 0);

                    // The row count is not checked. A failure shows up only as an exception, which
                    // leaves the method before any SN row is built.
                    int result = command.ExecuteNonQuery();
                }

                // Every SN row is built in memory before anything is sent, so memory use grows
                // with endNo - startNo + 1.
                DataTable table = new DataTable();
                // SqlBulkCopy with no column mappings maps columns by ordinal. The order of these
                // columns must therefore match the column order of renveto_product_SN in the
                // database, not just the names.
                table.Columns.AddRange(new[]
                 {
                    new DataColumn("id", typeof(long)),
                    new DataColumn("count",typeof(int)),
                    new DataColumn("sn", typeof(string)),
                    new DataColumn("serial_no", typeof(long)),
                    new DataColumn("status", typeof(int)),
                    new DataColumn("deleted", typeof(int)),
                    new DataColumn("region", typeof(int)),
                    new DataColumn("tenant_id", typeof(int)),
                    new DataColumn("create_time", typeof(long)),
                    new DataColumn("create_people", typeof(string)),
                    new DataColumn("modify_time", typeof(long)),
                    new DataColumn("modify_people", typeof(string)),
                    new DataColumn("user_id", typeof(long)),
                    new DataColumn("companyNo", typeof(int)),
                    new DataColumn("batch_id", typeof(long)),
                    new DataColumn("order_id", typeof(long))
                });

                // tableIndex has two jobs: it is the 1-based position written to the count column,
                // and the offset added to the tick-based id. After the loop it equals the number
                // of rows plus one.
                var tableIndex = 1;

                // The range is inclusive: startNo 10 and endNo 12 give three rows with count 1, 2
                // and 3. When startNo > endNo the body never runs and the table stays empty.
                for (long i = startNo; i <= endNo; i++)
                {
                    // Builds serial_no as hex text: the factory id as at least 4 hex digits, then
                    // the position i as at least 8, parsed back as base 16. For iFactoryId 1 and i
                    // 5 the text is 000100000005, so serial_no is 0x100000005 = 4294967301, which
                    // is iFactoryId * 2^32 + i while both fit their widths. A negative i makes
                    // Convert.ToUInt64 throw OverflowException, as does text longer than 16 hex
                    // digits.
                    ulong serialNo = Convert.ToUInt64(string.Format("{0}{1}", iFactoryId.ToString("X4"), Convert.ToUInt64(i).ToString("X8")), 16);
                    // The id is the current tick count plus the row's position. The position rises
                    // by one per row and the clock normally does not step back, so ids within one
                    // call rise strictly. count restarts at 1 in every call, so it orders rows
                    // only within one batch. user_id is written as NULL, companyNo takes
                    // iFactoryId, and batch_id and order_id link each row to the batch row written
                    // above.
                    table.Rows.Add(new object[]{ DateTime.Now.Ticks + tableIndex,
                        tableIndex,
                        "3" + startSn.ToString().PadLeft(19,'0') ,
                        (long)serialNo ,
                        0 ,
                        0 ,
                        20 ,
                        20 ,
                        DateTime.Now.Ticks ,
                        "admin",
                        DateTime.Now.Ticks ,
                        "admin",
                        DBNull.Value,
                        iFactoryId,
                        batchId,
                        productBatch.orderId,
                    });
                    tableIndex++;
                    // startSn advances once per row, so sn is "3" followed by startSn left-padded
                    // with zeros to 19 digits. startSn 42 gives 3 + 0000000000 + 0000000 + 42 =
                    // 30000000000000000042, and the next row ends in 43. A positive long has at
                    // most 19 digits, so a non-negative startSn always gives a 20-character sn.
                    startSn++;
                }

                // Only the SN rows are inside this transaction. The batch row above was written on
                // its own, so a rollback here leaves that batch row with no SN rows.
                using (System.Data.SqlClient.SqlTransaction transaction = connection.BeginTransaction())
                {

                    using (System.Data.SqlClient.SqlBulkCopy bulkCopy = new System.Data.SqlClient.SqlBulkCopy(connection, System.Data.SqlClient.SqlBulkCopyOptions.Default, transaction))
                    {

                        // After the loop tableIndex is the row count plus one, so the whole table
                        // goes to the server as one batch. For an empty range it is 1 and nothing
                        // is sent.
                        bulkCopy.BatchSize = tableIndex;
                        bulkCopy.DestinationTableName = "renveto_product_SN";
                        try
                        {


                            // The transaction was passed to the SqlBulkCopy constructor, so other
                            // connections see the rows only after Commit.
                            bulkCopy.WriteToServer(table);
                            transaction.Commit();

                        }
                        catch (Exception ex)
                        {

                            // The rollback undoes every SN row of this call. throw; then rethrows
                            // the original exception with its stack trace, so the caller still
                            // sees the server's error.
                            transaction.Rollback();
                            throw;

                        }
                        finally
                        {
                            // The connection closes on both success and failure, before the using
                            // blocks dispose the bulk copy and the transaction.
                            connection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches on id alone, so soft-deleted rows are found too. count, sn, serial_no, status
        /// and deleted come from productSN. region, tenant_id, companyNo, the create columns,
        /// batch_id and order_id keep their stored values, and modify_people is always written as
        /// admin, whatever productSN.ModifyPeople holds.
        /// </summary>
        public static bool Update(ProductSN productSN)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"UPDATE renveto_product_SN
                             SET count = @Count,
                                 sn = @SN,
                                 serial_no = @SerialNo,
                                 status = @Status,
                                 deleted = @Deleted,
                                 modify_time = @ModifyTime,
                                 modify_people = @ModifyPeople,
                                 user_id = @UserId
                             WHERE id = @Id;";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@Id", productSN.Id);
                    command.Parameters.AddWithValue("@Count", productSN.Count);
                    command.Parameters.AddWithValue("@SN", productSN.SN);
                    command.Parameters.AddWithValue("@SerialNo", productSN.SerialNo);
                    command.Parameters.AddWithValue("@Status", productSN.Status);
                    command.Parameters.AddWithValue("@Deleted", productSN.Deleted);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@ModifyPeople", "admin");
                    command.Parameters.AddWithValue("@UserId", "admin");

                    int rowCount = command.ExecuteNonQuery();

                    // True only when exactly one row has this id. An unknown id returns false
                    // without an error.
                    return rowCount == 1;
                }
            }
        }


        /// <summary>
        /// Marks the count lowest-positioned unused rows of one batch (status 0, not deleted) as
        /// status 1. With unused rows at count 4 to 10 and count 3, it marks positions 4, 5 and 6.
        /// Only a count of exactly count changed rows returns true. If just 2 unused rows remain
        /// and count is 3, both are still marked and false comes back; nothing is undone.
        /// </summary>
        public static bool UpdateByUse(long batchId, int count)
        {
            // Zero returns before any connection opens. Without this guard, TOP(0) would update
            // nothing and 0 == 0 would return true. A negative count reaches TOP and the server
            // rejects it.
            if (count == 0) return false;
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                 // The subquery picks the ids and the outer UPDATE sets only those. ORDER BY count
                 // inside the subquery is what makes TOP take the lowest positions rather than an
                 // arbitrary set. count is an int, so the text formatted into TOP can only be
                 // digits and a sign.
                 string query = string.Format(@"UPDATE renveto_product_SN
                                SET status = @Status,modify_time = @ModifyTime
                                WHERE id IN (
                                    SELECT top({0}) id
                                    FROM renveto_product_SN WHERE status = 0 and batch_id=@batchId and  deleted = @Deleted order by count ASC
                                )",count);

                using (SqlCommand command = new SqlCommand(query, connection))
                {

                    command.Parameters.AddWithValue("@batchId", batchId);
                    command.Parameters.AddWithValue("@Status", 1);
                    command.Parameters.AddWithValue("@Deleted", 0);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);



                    int rowCount = command.ExecuteNonQuery();

                    return rowCount == count;
                }
            }
        }


        /// <summary>
        /// Selects and updates the same rows as UpdateByUse, but OUTPUT inserted.* returns the
        /// updated rows, so the caller gets exactly the rows this call claimed, with status already
        /// 1. The OUTPUT rows have no guaranteed order, because ORDER BY applies only inside the
        /// subquery. It returns null both when nothing was updated and when any exception occurs;
        /// the message goes to the console and the exception is not rethrown.
        /// </summary>
        public static List<ProductSN> listUpdate(long batchId, int count)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {



                    connection.Open();

                       // This method does not guard count 0. TOP(0) updates nothing, the list
                       // stays empty and the method returns null.
                       string query = string.Format(@"UPDATE renveto_product_SN
                                SET status = @Status,modify_time = @ModifyTime
                                OUTPUT inserted.*
                                WHERE id IN (
                                    SELECT top({0}) id
                                    FROM renveto_product_SN WHERE status = 0 and batch_id=@batchId and  deleted = @Deleted order by count ASC
                                )", count);


                    using (SqlCommand command = new SqlCommand(query, connection))
                    {

                        command.Parameters.AddWithValue("@batchId", batchId);
                        command.Parameters.AddWithValue("@Status", 1);
                        command.Parameters.AddWithValue("@Deleted", 0);
                        command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);

                        {
                            using (SqlDataReader reader = command.ExecuteReader())
                            {

                                List<ProductSN> productSNs = new List<ProductSN>();
                                // Only id, count, sn, serial_no, status, deleted, region,
                                // tenant_id, create_time and remark are copied. Other ProductSN
                                // members keep their defaults. A NULL in any cast column throws
                                // InvalidCastException, which the catch below turns into null.
                                while (reader.Read())
                                {

                                    ProductSN productSN = new ProductSN();
                                    productSN.Id = (long)reader["id"];
                                    productSN.Count = (int)reader["count"];
                                    productSN.SN = (string)reader["sn"];
                                    productSN.SerialNo = (long)reader["serial_no"];
                                    productSN.Status = (int)reader["status"];
                                    productSN.Deleted = (int)reader["deleted"];
                                    productSN.Region = (long)reader["region"];
                                    productSN.TenantId = (long)reader["tenant_id"];
                                    productSN.CreateTime = (long)reader["create_time"];
                                    productSN.Remark = reader["remark"] != DBNull.Value ? (string)reader["remark"] : "";
                                    productSNs.Add(productSN);
                                }
                                reader.Close();
                                // An empty result falls through to the null below, so callers
                                // cannot tell "no rows left" from "error" by the return value.
                                if (productSNs.Count > 0) return productSNs;
                            }
                        }
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    // The exception is logged only to the console and then swallowed.
                    Console.WriteLine("发生错误：" + ex.Message);
                    return null;
                }
            }
        }






        /// <summary>
        /// test_status appears only in the WHERE clause, so this overload selects rows that already
        /// have that test status rather than setting it, and marks them used (status 1).
        /// </summary>
        public static bool UpdateTestStatus(string sn, int testStatus)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                // Updates every non-deleted row with this sn and test status, in any company.
                string query = @"UPDATE renveto_product_SN
                                SET status = @Status,modify_time = @ModifyTime
                                WHERE test_status = @TestStatus and sn=@sn and  deleted = @Deleted";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@Status", 1);
                    command.Parameters.AddWithValue("@sn", sn);
                    command.Parameters.AddWithValue("@TestStatus", testStatus);
                    command.Parameters.AddWithValue("@Deleted", 0);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);

                    int rowCount = command.ExecuteNonQuery();

                    // True when at least one row changed, so a sn that appears in several
                    // companies still returns true.
                    return rowCount > 0;
                }
            }
        }


        /// <summary>
        /// Sets test_status and print_status on every non-deleted row with this sn, in any company
        /// and whatever its status. status itself is left unchanged. A call whose third argument is
        /// an int binds to this overload, not to the remark one.
        /// </summary>
        public static bool UpdateTestStatus(string sn, int testStatus, int printStatus)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"UPDATE renveto_product_SN
                                SET modify_time = @ModifyTime,test_status = @TestStatus,print_status=@printStatus
                                WHERE sn=@sn and  deleted = @Deleted";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@sn", sn);
                    command.Parameters.AddWithValue("@TestStatus", testStatus);
                    command.Parameters.AddWithValue("@printStatus", printStatus);
                    command.Parameters.AddWithValue("@Deleted", 0);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);

                    int rowCount = command.ExecuteNonQuery();

                    return rowCount > 0;
                }
            }
        }


        /// <summary>
        /// Sets test_status and remark on every non-deleted row with this sn. A two-argument call
        /// such as UpdateTestStatus(sn, 1) does not reach this overload: C# prefers the candidate
        /// that needs no default filled in, so it goes to the (string, int) version, which filters
        /// on test_status instead of setting it. Pass remark to use this one.
        /// </summary>
        public static bool UpdateTestStatus(string sn, int testStatus,string remark="")
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"UPDATE renveto_product_SN
                                SET modify_time = @ModifyTime,remark=@remark,test_status = @TestStatus
                                WHERE sn=@sn and  deleted = @Deleted";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@sn", sn);
                    command.Parameters.AddWithValue("@TestStatus", testStatus);
                    // When remark is omitted, the empty default is written over any remark already
                    // stored.
                    command.Parameters.AddWithValue("@remark", remark);
                    command.Parameters.AddWithValue("@Deleted", 0);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);

                    int rowCount = command.ExecuteNonQuery();

                    return rowCount > 0;
                }
            }
        }

        /// <summary>
        /// Soft-deletes one row, but only while its status is still 0. A row already at 1 or 2 is
        /// left alone and false is returned. Delete, by contrast, ignores status.
        /// </summary>
        public static bool useData(long id)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"UPDATE renveto_product_SN
                                 SET modify_time = @ModifyTime,
                                 modify_people = @ModifyPeople,
                                 deleted = @Deleted
                             WHERE id = @Id and status=0;";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@Id", id);
                    command.Parameters.AddWithValue("@Deleted", 1);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    // Uses the same fixed modify_people text as Delete and DeleteByCompanyNo.
                    command.Parameters.AddWithValue("@ModifyPeople", "mf");

                    int rowCount = command.ExecuteNonQuery();

                    return rowCount == 1;
                }
            }
        }

        /// <summary>
        /// Moves the row with this company and serial_no from status 1 to 2. Rows at 0, rows
        /// already at 2 and soft-deleted rows are not touched, so a second call for the same serial
        /// returns false. Exactly one changed row returns true; when several rows match, all of
        /// them change and false is returned.
        /// </summary>
        public static bool setUseSnData(long companyNo, long serialNo)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"UPDATE  renveto_product_SN
                                SET modify_time = @ModifyTime,
                                status =2
                             WHERE deleted = 0 and status=1 and companyNo = @CompanyNo  and serial_no=@serialNo";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@companyNo", companyNo);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@serialNo", serialNo);



                    int rowCount = command.ExecuteNonQuery();

                    return rowCount == 1;
                }
            }
        }


        public static List<ProductSN> findBySnBatch(long companyNo, List<string> sn)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                var snParams = new List<string>();
                for (int k = 0; k < sn.Count; k++)
                {
                    snParams.Add("@sn" + k);
                }

                // IN () with nothing inside is a syntax error, so an empty list gets a single
                // literal instead, and the query still runs.
                var snWhereIn = snParams.Count > 0 ? String.Join(",", snParams) : "''";

                // companyNo is a long, so formatting it into the text can only produce digits and
                // a sign. The sn values stay parameters.
                string query = string.Format(@"select*from  renveto_product_SN
                             WHERE deleted = 0 and companyNo = {0}  and sn in ({1})",companyNo,snWhereIn);

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    for (int k = 0; k < sn.Count; k++)
                    {
                        // A null entry becomes DBNull. sn IN (NULL) never matches under the
                        // default ANSI NULL comparison rules, so it adds no rows.
                        command.Parameters.AddWithValue(snParams[k], (object)sn[k] ?? DBNull.Value);
                    }

                    List<ProductSN> productSNs = new List<ProductSN>();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        while (reader.Read())
                        {
                            // The same columns as in listUpdate are copied, and they carry the
                            // same non-NULL requirement for the casts.
                            ProductSN productSN = new ProductSN();
                            productSN.Id = (long)reader["id"];
                            productSN.Count = (int)reader["count"];
                            productSN.SN = (string)reader["sn"];
                            productSN.SerialNo = (long)reader["serial_no"];
                            productSN.Status = (int)reader["status"];
                            productSN.Deleted = (int)reader["deleted"];
                            productSN.Region = (long)reader["region"];
                            productSN.TenantId = (long)reader["tenant_id"];
                            productSN.CreateTime = (long)reader["create_time"];
                            productSN.Remark = reader["remark"] != DBNull.Value ? (string)reader["remark"] : "";
                            productSNs.Add(productSN);
                        }
                        // Returns an empty list, never null, when nothing matches.
                        return productSNs;
                    }
                }
            }
        }



        /// <summary>
        /// Returns the first matching row that is not deleted, whatever its status, or null. This
        /// is the only lookup that also reads test_status, print_status and the customer dcm the S
        /// panel checks, and all must be non-NULL for the casts to succeed.
        /// </summary>
        public static ProductSN findBySn(long companyNo,string sn)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"select*from  renveto_product_SN
                             WHERE deleted = 0 and companyNo = @CompanyNo  and sn=@sn";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    // If several non-deleted rows in the company share this sn, the first one the
                    // server returns wins; there is no ORDER BY.
                    command.Parameters.AddWithValue("@companyNo", companyNo);
                    command.Parameters.AddWithValue("@sn", sn);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        if (reader.Read())
                        {
                            ProductSN productSN = new ProductSN();
                            productSN.Id = (long)reader["id"];
                            productSN.Count = (int)reader["count"];
                            productSN.SN = (string)reader["sn"];
                            productSN.SerialNo = (long)reader["serial_no"];
                            productSN.Status = (int)reader["status"];
                            productSN.Deleted = (int)reader["deleted"];
                            productSN.Region = (long)reader["region"];
                            productSN.TenantId = (long)reader["tenant_id"];
                            productSN.CreateTime = (long)reader["create_time"];
                            productSN.TestStatus = (int)reader["test_status"];
                            productSN.PrintStatus = (int)reader["print_status"];
                            productSN.dcm = (int)reader["dcm"];
                            return productSN;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Like findBySn(companyNo, sn), but finds a row only when it is already at status 1 in the
        /// given batch. A row at status 0 or 2 gives null. Test, print and dcm fields are not read,
        /// so those members keep their defaults.
        /// </summary>
        public static ProductSN findBySnAndBatchId(long companyNo, string sn,long batchId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"select*from  renveto_product_SN
                             WHERE deleted = 0 and companyNo = @CompanyNo  and sn=@sn and batch_id=@batchId and status=1";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@companyNo", companyNo);
                    command.Parameters.AddWithValue("@sn", sn);
                    command.Parameters.AddWithValue("@batchId", batchId);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        if (reader.Read())
                        {
                            ProductSN productSN = new ProductSN();
                            productSN.Id = (long)reader["id"];
                            productSN.Count = (int)reader["count"];
                            productSN.SN = (string)reader["sn"];
                            productSN.SerialNo = (long)reader["serial_no"];
                            productSN.Status = (int)reader["status"];
                            productSN.Deleted = (int)reader["deleted"];
                            productSN.Region = (long)reader["region"];
                            productSN.TenantId = (long)reader["tenant_id"];
                            productSN.CreateTime = (long)reader["create_time"];
                            return productSN;
                        }
                    }
                }
                return null;
            }
        }


        /// <summary>
        /// Searches every company and returns the first non-deleted status-1 row with this sn, or
        /// null. With no ORDER BY, which row wins among duplicates is up to the server.
        /// </summary>
        public static ProductSN findBySn(string sn)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"select*from  renveto_product_SN
                             WHERE deleted = 0 and sn=@sn and status=1";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@sn", sn);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        if (reader.Read())
                        {
                            ProductSN productSN = new ProductSN();
                            productSN.Id = (long)reader["id"];
                            productSN.Count = (int)reader["count"];
                            productSN.SN = (string)reader["sn"];
                            productSN.SerialNo = (long)reader["serial_no"];
                            productSN.Status = (int)reader["status"];
                            productSN.Deleted = (int)reader["deleted"];
                            productSN.Region = (long)reader["region"];
                            productSN.TenantId = (long)reader["tenant_id"];
                            productSN.CreateTime = (long)reader["create_time"];
                            return productSN;
                        }
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Looks up by serial_no alone, in any company and at any status, and returns the first
        /// non-deleted match or null. The company's factory id is part of every serial_no that
        /// BulkCopy generates, so rows from different factories do not share one.
        /// </summary>
        public static ProductSN findByKnxID(long serialNo)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"select*from  renveto_product_SN
                             WHERE deleted = 0 and serial_no=@serialNo";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@serialNo", serialNo);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        if (reader.Read())
                        {
                            ProductSN productSN = new ProductSN();
                            productSN.Id = (long)reader["id"];
                            productSN.Count = (int)reader["count"];
                            productSN.SN = (string)reader["sn"];
                            productSN.SerialNo = (long)reader["serial_no"];
                            productSN.Status = (int)reader["status"];
                            productSN.Deleted = (int)reader["deleted"];
                            productSN.Region = (long)reader["region"];
                            productSN.TenantId = (long)reader["tenant_id"];
                            productSN.CreateTime = (long)reader["create_time"];
                            return productSN;
                        }
                    }
                }
                return null;
            }
        }



        /// <summary>
        /// Counts the company's non-deleted status-1 rows across all batches. COUNT(*) always
        /// returns one row typed int, which matches the (int) cast.
        /// </summary>
        public static int findUseSnData(long companyNo)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"SELECT count(*) FROM renveto_product_SN WHERE companyNo = @companyNo and deleted=0 and status=1;";
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@companyNo", companyNo);
                    object result = command.ExecuteScalar();
                    if (result == null) return 0;
                    return (int)command.ExecuteScalar();
                }
            }
        }


        /// <summary>
        /// The same count as the overload above, limited to one batch.
        /// </summary>
        public static int findUseSnData(long companyNo,long batchId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"SELECT count(*) FROM renveto_product_SN WHERE companyNo = @companyNo and deleted=0 and status=1 and batch_id=@batchId;";
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@companyNo", companyNo);
                    command.Parameters.AddWithValue("@batchId", batchId);

                    object result = command.ExecuteScalar();
                    if (result == null) return 0;
                    return (int)command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Counts non-deleted SN rows that carry this order_id, not batch rows. BulkCopy copies
        /// productBatch.orderId into every SN row it writes, so this counts serials across all
        /// batches of the order.
        /// </summary>
        public static int GetTotalBatchByOrderId(long orderId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                string query = @"
                SELECT count(*)
                FROM renveto_product_SN
                WHERE order_id = @orderId and deleted=0  ;";
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@orderId", orderId);
                    object result = command.ExecuteScalar();
                    if (result == null) return 0;
                    // COUNT(*) returns an int, so the cast holds, and an order with no rows gives
                    // 0.
                    return (int)result;
                }
            }
        }


        /// <summary>
        /// Returns every column of the company's non-deleted rows in a DataTable. Any exception,
        /// from opening the connection to filling the table, gives null instead of an empty table,
        /// so callers check for null before binding.
        /// </summary>
        public static DataTable findDataTable(long companyNo,string sn,int status)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    // companyNo is a long formatted into the text, so it can only add digits and a
                    // sign. Each added clause starts with its own "and" after the trailing spaces
                    // here.
                    string query = string.Format(@"SELECT * FROM renveto_product_SN WHERE companyNo = {0} and deleted=0  ", companyNo);
                    if (!string.IsNullOrEmpty(sn))
                    {
                        // The sn filter is a substring match. sn is wrapped in % on both sides
                        // below, so any % or _ inside sn also act as LIKE wildcards.
                        query += "and sn like @sn";
                    }

                    // Only 0, 1 and 2 add a status filter. Any other value, such as -1, returns
                    // rows of every status.
                    switch (status)
                    {
                        case 0:
                        case 1:
                        case 2:
                            query += string.Format("and status = {0}", status);
                            break;
                    }



                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        if (!string.IsNullOrEmpty(sn))
                        {
                            command.Parameters.AddWithValue("@sn", "%" + sn + "%");
                        }

                        DataTable table = new DataTable();
                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                        {
                            // Fill runs the command on the already-open connection and takes the
                            // column types from the result set.
                            adapter.Fill(table);
                        }

                        return table;
                    }
                }
            }
            catch (Exception)
            {
                return null;     
            }
        }


        /// <summary>
        /// Works like the overload above, but limited to one batch and with no sn filter.
        /// Exceptions here propagate to the caller instead of becoming null.
        /// </summary>
        public static DataTable findDataTable(long companyNo, long batchId,int status,string name="")
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                // companyNo and batchId are both longs, so the formatted text can only hold
                // numbers.
                string query = string.Format(@"SELECT * FROM renveto_product_SN WHERE companyNo = {0} and deleted=0 and batch_id={1} ", companyNo,batchId);

                // Only 0, 1 and 2 add a status filter; any other status returns the whole batch.
                switch (status)
                {
                    case 0:
                    case 1:
                    case 2:
                        query += string.Format("and status = {0}", status);
                        break;
                }



                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    DataTable table = new DataTable();
                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        adapter.Fill(table);
                    }

                    return table;
                }
            }
        }

        /// <summary>
        /// Soft-deletes by id whatever the status. A row that is already deleted still matches and
        /// is updated again, so it counts as one row and true is returned.
        /// </summary>
        public static bool Delete(long id)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"UPDATE renveto_product_SN
                             SET modify_time = @ModifyTime,
                                 modify_people = @ModifyPeople,
                                 deleted = @Deleted
                             WHERE id = @Id;";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@Id", id);
                    command.Parameters.AddWithValue("@Deleted", 1);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@ModifyPeople", "mf");

                    int rowCount = command.ExecuteNonQuery();

                    return rowCount == 1;
                }
            }
        }

        /// <summary>
        /// Soft-deletes every row of the company except rows at status 2. Rows whose status is NULL
        /// are kept too, because status != 2 is unknown for NULL. Rows already deleted are matched
        /// and updated again.
        /// </summary>
        public static bool DeleteByCompanyNo(long CompanyNo)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"UPDATE renveto_product_SN
                             SET modify_time = @ModifyTime,
                                 modify_people = @ModifyPeople,
                                 deleted = @Deleted
                             WHERE companyNo = @CompanyNo and status!=2;";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@CompanyNo", CompanyNo);
                    command.Parameters.AddWithValue("@Deleted", 1);
                    command.Parameters.AddWithValue("@ModifyTime", DateTime.Now.Ticks);
                    command.Parameters.AddWithValue("@ModifyPeople", "mf");

                    int rowCount = command.ExecuteNonQuery();

                    return rowCount != 1;
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown or soft-deleted id. Besides the core columns it reads
        /// create_people, modify_time, modify_people and user_id, and each must be non-NULL or its
        /// cast throws InvalidCastException. companyNo is not read.
        /// </summary>
        public static ProductSN GetById(long id)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"SELECT * FROM renveto_product_SN WHERE id = @Id and deleted=0;";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@Id", id);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        if (reader.Read())
                        {
                            ProductSN productSN = new ProductSN();
                            productSN.Id = (long)reader["id"];
                            productSN.Count = (int)reader["count"];
                            productSN.SN = (string)reader["sn"];
                            productSN.SerialNo = (long)reader["serial_no"];
                            productSN.Status = (int)reader["status"];
                            productSN.Deleted = (int)reader["deleted"];
                            productSN.Region = (long)reader["region"];
                            productSN.TenantId = (long)reader["tenant_id"];
                            productSN.CreateTime = (long)reader["create_time"];
                            productSN.CreatePeople = (string)reader["create_people"];
                            productSN.ModifyTime = (long)reader["modify_time"];
                            productSN.ModifyPeople = (string)reader["modify_people"];
                            productSN.UserId = (long)reader["user_id"];
                            return productSN;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns all of the company's non-deleted rows in server order, matching factoryId
        /// against companyNo. Every cast column must be non-NULL except remark, which becomes empty
        /// text when NULL. Returns an empty list, never null, when nothing matches.
        /// </summary>
        public static List<ProductSN> GetList(long factoryId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"SELECT * FROM renveto_product_SN WHERE  deleted=0 and companyNo=@companyNo;";


                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    List<ProductSN> productSNs = new List<ProductSN>();

                    command.Parameters.AddWithValue("@companyNo", factoryId);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        while (reader.Read())
                        {
                            ProductSN productSN = new ProductSN();
                            productSN.Id = (long)reader["id"];
                            productSN.Count = (int)reader["count"];
                            productSN.SN = (string)reader["sn"];
                            productSN.SerialNo = (long)reader["serial_no"];
                            productSN.Status = (int)reader["status"];
                            productSN.Deleted = (int)reader["deleted"];
                            productSN.Region = (long)reader["region"];
                            productSN.TenantId = (long)reader["tenant_id"];
                            productSN.CreateTime = (long)reader["create_time"];
                            productSN.CreatePeople = (string)reader["create_people"];
                            productSN.ModifyTime = (long)reader["modify_time"];
                            productSN.ModifyPeople = (string)reader["modify_people"];
                            productSN.UserId = (long)reader["user_id"];
                            productSN.CompanyNo = (int)reader["companyNo"];
                            productSN.Remark = reader["remark"] != DBNull.Value ? (string)reader["remark"] : "";

                            productSNs.Add(productSN);
                        }
                    }

                    return productSNs;
                }
            }
        }

        /// <summary>
        /// Returns every non-deleted row whose test_status is 1 or 2, in any company, newest
        /// modify_time first. print_status and the audit columns must be non-NULL for their casts.
        /// </summary>
        public static List<ProductSN> GetListByTestStatus(int testStatus)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = @"SELECT * FROM renveto_product_SN WHERE  deleted=0 and  (test_status=1 or test_status=2)  order by modify_time DESC ;";


                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    List<ProductSN> productSNs = new List<ProductSN>();

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        while (reader.Read())
                        {
                            ProductSN productSN = new ProductSN();
                            productSN.Id = (long)reader["id"];
                            productSN.Count = (int)reader["count"];
                            productSN.SN = (string)reader["sn"];
                            productSN.SerialNo = (long)reader["serial_no"];
                            productSN.Status = (int)reader["status"];
                            productSN.Deleted = (int)reader["deleted"];
                            productSN.Region = (long)reader["region"];
                            productSN.TenantId = (long)reader["tenant_id"];
                            productSN.PrintStatus = (int)reader["print_status"];
                            productSN.CreateTime = (long)reader["create_time"];
                            productSN.CreatePeople = (string)reader["create_people"];
                            productSN.ModifyTime = (long)reader["modify_time"];
                            productSN.ModifyPeople = (string)reader["modify_people"];
                            productSN.Remark = reader["remark"] != DBNull.Value ? (string)reader["remark"] : "";

                            productSNs.Add(productSN);
                        }
                    }

                    return productSNs;
                }
            }
        }



        public static List<ProductSN> GetListByBatch(long factoryId,long batchId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string query = string.Format(@"SELECT * FROM renveto_product_SN WHERE  deleted=0 and companyNo=@companyNo and batch_id={0};",batchId);


                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    List<ProductSN> productSNs = new List<ProductSN>();

                    command.Parameters.AddWithValue("@companyNo", factoryId);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        while (reader.Read())
                        {
                            ProductSN productSN = new ProductSN();
                            productSN.Id = (long)reader["id"];
                            productSN.Count = (int)reader["count"];
                            productSN.SN = (string)reader["sn"];
                            productSN.SerialNo = (long)reader["serial_no"];
                            productSN.Status = (int)reader["status"];
                            productSN.Deleted = (int)reader["deleted"];
                            productSN.CreateTime = (long)reader["create_time"];
                            productSN.CreatePeople = (string)reader["create_people"];
                            productSN.ModifyTime = (long)reader["modify_time"];
                            productSN.ModifyPeople = (string)reader["modify_people"];
                            productSN.CompanyNo = (int)reader["companyNo"];
                            productSN.Remark = reader["remark"] != DBNull.Value ? (string)reader["remark"] : "";

                            productSNs.Add(productSN);
                        }
                    }

                    return productSNs;
                }
            }
        }

  

 
        /// <summary>
        /// Returns the status-1 row with the lowest count for the company. A batchId above zero
        /// limits the search to that batch; zero or a negative value searches all batches. count
        /// restarts at 1 in every batch, so without a batch the lowest count can come from any
        /// batch, and ties are broken by the server. No match and any exception both give null.
        /// </summary>
        public static ProductSN GetMinByFactoryId(long factoryId,long batchId=0)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    string query = @"SELECT top 1 * FROM renveto_product_SN WHERE  deleted=0 and status=1  and companyNo = @CompanyNo ORDER BY count ASC";

                    // The batch query replaces the base query rather than extending it, so only
                    // one of the two texts ever runs.
                    if (batchId > 0)
                    {
                        query = @"SELECT top 1 * FROM renveto_product_SN WHERE  deleted=0 and status=1  and companyNo = @CompanyNo and batch_id=@BatchId ORDER BY count ASC";
                    }


                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        command.Parameters.AddWithValue("@CompanyNo", factoryId);
                        // @BatchId is added only when the batch query was chosen, which keeps the
                        // parameters in step with the text.
                        if (batchId > 0)
                            command.Parameters.AddWithValue("@BatchId", batchId);

                        using (SqlDataReader reader = command.ExecuteReader())
                        {

                            if (reader.Read())
                            {
                                ProductSN productSN = new ProductSN();
                                productSN.Id = (long)reader["id"];
                                productSN.Count = (int)reader["count"];
                                productSN.SN = (string)reader["sn"];
                                productSN.SerialNo = (long)reader["serial_no"];
                                productSN.Status = (int)reader["status"];
                                productSN.Deleted = (int)reader["deleted"];
                                productSN.Region = (long)reader["region"];
                                productSN.TenantId = (long)reader["tenant_id"];
                                productSN.CreateTime = (long)reader["create_time"];
                                productSN.CompanyNo = (int)reader["companyNo"];
                                return productSN;
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Returns the row only when the serial number is a non-deleted status-1 row of this
        /// company and batch. Rows at 0 or 2, or in another batch, give null.
        /// </summary>
        public static ProductSN checkSN(long companyNo,long serialNo,long batchId)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                string query = @"SELECT * FROM renveto_product_SN WHERE  deleted=0 and status=1 and companyNo = @CompanyNo and serial_no=@SerialNo and batch_id=@batchId";

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@CompanyNo", companyNo);
                    command.Parameters.AddWithValue("@SerialNo", serialNo);
                    command.Parameters.AddWithValue("@batchId", batchId);


                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        if (reader.Read())
                        {
                            ProductSN productSN = new ProductSN();
                            productSN.Id = (long)reader["id"];
                            productSN.Count = (int)reader["count"];
                            productSN.SN = (string)reader["sn"];
                            productSN.SerialNo = (long)reader["serial_no"];
                            productSN.Status = (int)reader["status"];
                            productSN.Deleted = (int)reader["deleted"];
                            productSN.Region = (long)reader["region"];
                            productSN.TenantId = (long)reader["tenant_id"];
                            productSN.CreateTime = (long)reader["create_time"];
                            productSN.CompanyNo = (int)reader["companyNo"];
                            return productSN;
                        }
                    }
                }
            }
            return null;
        }


       

    }
}
