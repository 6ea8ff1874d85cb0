/*
 * Stores per-serial dcm records in the renveto_product_dcm table. Add, Update and Delete each work
 * on one record through OleDb. AddList instead numbers a list of serials and writes them all with
 * one SqlClient insert. Every method opens its own connection from the shared DbConfig string, and
 * the using blocks close it on exit, even when a command throws. No state is kept between calls,
 * so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;

namespace EvtaLia._5.DB.SFactoryDB
{
    public class RenvetoProductDcmQuery
    {
        /// <summary>
        /// Read once from DbConfig when the class is first used, and shared by both the OleDb and
        /// the SqlClient connections below.
        /// </summary>
        private static readonly string connectionString = DbConfig.connectionString;
        /// <summary>
        /// OleDb binds parameters by position, not by name. The AddWithValue calls must stay in the
        /// same order as the placeholders in the SQL.
        /// </summary>
        public void Add(RenvetoProductDcm product)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                string sql = @"INSERT INTO renvetoProductCheckDb.dbo.renveto_product_dcm (id, sn, sn_id, status, deleted, region, create_time, create_people, modify_time, modify_people, user_id, companyNo, dcm) VALUES (@id, @sn, @sn_id, @status, @deleted, @region, @create_time, @create_people, @modify_time, @modify_people, @user_id, @companyNo, @dcm)";
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@id", product.Id);
                    cmd.Parameters.AddWithValue("@sn", product.Sn);
                    // A null property is sent as DBNull.Value, so the column is stored as NULL.
                    // The cast to object lets ?? combine the value with DBNull.
                    cmd.Parameters.AddWithValue("@sn_id", (object)product.SnId ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@status", product.Status);
                    cmd.Parameters.AddWithValue("@deleted", (object)product.Deleted ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@region", (object)product.Region ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@create_time", (object)product.CreateTime ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@create_people", (object)product.CreatePeople ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@modify_time", (object)product.ModifyTime ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@modify_people", (object)product.ModifyPeople ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@user_id", (object)product.UserId ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@companyNo", product.CompanyNo);
                    cmd.Parameters.AddWithValue("@dcm", product.Dcm);
                    // The connection is opened only after every parameter is bound. Opening it
                    // later still works, because nothing touches the server until ExecuteNonQuery.
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row with the given id, the create fields included, so the
        /// caller must pass the full current record. Returns true when at least one row matched; an
        /// unknown id gives false.
        /// </summary>
        public bool Update(RenvetoProductDcm product)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                conn.Open();
                string sql = @"UPDATE renvetoProductCheckDb.dbo.renveto_product_dcm SET sn=@sn, sn_id=@sn_id, status=@status, deleted=@deleted, region=@region, create_time=@create_time, create_people=@create_people, modify_time=@modify_time, modify_people=@modify_people, user_id=@user_id, companyNo=@companyNo, dcm=@dcm WHERE id=@id";
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@sn", product.Sn);
                    cmd.Parameters.AddWithValue("@sn_id", product.SnId);
                    cmd.Parameters.AddWithValue("@status", product.Status);
                    cmd.Parameters.AddWithValue("@deleted", product.Deleted);
                    cmd.Parameters.AddWithValue("@region", product.Region);
                    cmd.Parameters.AddWithValue("@create_time", product.CreateTime);
                    cmd.Parameters.AddWithValue("@create_people", product.CreatePeople);
                    cmd.Parameters.AddWithValue("@modify_time", product.ModifyTime);
                    cmd.Parameters.AddWithValue("@modify_people", product.ModifyPeople);
                    cmd.Parameters.AddWithValue("@user_id", product.UserId);
                    cmd.Parameters.AddWithValue("@companyNo", product.CompanyNo);
                    cmd.Parameters.AddWithValue("@dcm", product.Dcm);
                    // Id is bound last because, with positional binding, it must line up with the
                    // final placeholder, which is the one in the WHERE clause.
                    cmd.Parameters.AddWithValue("@id", product.Id);
                    
                    int rows = cmd.ExecuteNonQuery();
                    return rows > 0;
                }
            }
        }

        /// <summary>
        /// Builds one record per serial in list order. Dcm values run consecutively from startNo;
        /// for example, startNo 5 with three serials gives 5, 6 and 7.
        /// </summary>
        public static void AddList(List<ProductSN> list, int startNo)
        {
            // Only Id, SnId, Sn and Dcm are set below. Every other column is written with whatever
            // default RenvetoProductDcm gives those properties.
            List<RenvetoProductDcm> dcmList= new List<RenvetoProductDcm>();
            int dcm = startNo;
            foreach (ProductSN productSn in list)
            {
                RenvetoProductDcm dcmRow = new RenvetoProductDcm();
                // Ids come from the clock at the moment each record is built, kept rising as
                // ProductBatchQuery's are, so records built in one tick get distinct ids.
                dcmRow.Id = ProductBatchQuery.NextId();
                dcmRow.SnId = productSn.Id;
                dcmRow.Sn = productSn.SN;
                dcmRow.Dcm = dcm;
                dcmList.Add(dcmRow);
                dcm++;
            }
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                
                { 
                    // All serials go into a single INSERT with one VALUES group per record, so the
                    // rows are sent in one statement. Each group has its own numbered
                    // placeholders; for two serials the text ends with (@id0, ..., @dcm0), (@id1,
                    // ..., @dcm1).
                    StringBuilder commandText= new StringBuilder();
                commandText.Append(@"INSERT INTO renvetoProductCheckDb.dbo.renveto_product_dcm (id, sn, sn_id, status, deleted, region, create_time, create_people, modify_time, modify_people, user_id, companyNo, dcm) VALUES ");
                    for (int i = 0; i < dcmList.Count; i++)
                    {
                        commandText.Append("(");
                        commandText.Append($"@id{i}, ");
                        commandText.Append($"@sn{i}, ");
                        commandText.Append($"@sn_id{i}, ");
                        commandText.Append($"@status{i}, ");
                        commandText.Append($"@deleted{i}, ");
                        commandText.Append($"@region{i}, ");
                        commandText.Append($"@create_time{i}, ");
                        commandText.Append($"@create_people{i}, ");
                        commandText.Append($"@modify_time{i}, ");
                        commandText.Append($"@modify_people{i}, ");
                        commandText.Append($"@user_id{i}, ");
                        commandText.Append($"@companyNo{i}, ");
                        commandText.Append($"@dcm{i}");
                        commandText.Append(")");
                        // The comma is added only between groups, so the last group is not
                        // followed by one.
                        if (i != dcmList.Count - 1)
                        {
                            commandText.Append(", ");
                        }
                    }
                    // SqlClient binds by name, so these calls need not follow the column order;
                    // create_people and modify_time are added in swapped order with no effect. The
                    // suffix i must match the one used for the same record in the text above.
                    for (int i = 0; i < dcmList.Count; i++)
                    {
                        var m = dcmList[i];
                        cmd.Parameters.AddWithValue($"@id{i}", m.Id);
                        cmd.Parameters.AddWithValue($"@sn{i}", m.Sn);
                        cmd.Parameters.AddWithValue($"@sn_id{i}", m.SnId);
                        cmd.Parameters.AddWithValue($"@status{i}", m.Status);
                        cmd.Parameters.AddWithValue($"@deleted{i}", (object)m.Deleted ?? DBNull.Value);
                        cmd.Parameters.AddWithValue($"@region{i}", (object)m.Region ?? DBNull.Value);
                        cmd.Parameters.AddWithValue($"@create_time{i}", (object)m.CreateTime ?? DBNull.Value);
                        cmd.Parameters.AddWithValue($"@modify_time{i}", (object)m.ModifyTime ?? DBNull.Value);
                        cmd.Parameters.AddWithValue($"@create_people{i}", (object)m.CreatePeople ?? DBNull.Value);
                        cmd.Parameters.AddWithValue($"@modify_people{i}", (object)m.ModifyPeople ?? DBNull.Value);
                        cmd.Parameters.AddWithValue($"@user_id{i}", (object)m.UserId ?? DBNull.Value);
                        cmd.Parameters.AddWithValue($"@companyNo{i}", m.CompanyNo);
                        cmd.Parameters.AddWithValue($"@dcm{i}", m.Dcm);
                    }
                    // The text is set after the parameters are added. This order is allowed,
                    // because the command only runs at ExecuteNonQuery.
                    cmd.CommandText = commandText.ToString();
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// This is a hard delete, unlike the soft delete used for orders.
        /// </summary>
        public void Delete(long id)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                // Removes at most the one row with this id. An unknown id deletes nothing and
                // raises no error, since the row count is not checked.
                string sql = @"DELETE FROM renvetoProductCheckDb.dbo.renveto_product_dcm WHERE id = @id";
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
