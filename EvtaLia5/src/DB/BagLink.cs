/*
 * Copies every BagLink row from the DbDataConnString database into the BagLink table on the
 * caller's connection, and stamps each with the given project guid. The rows read are kept in
 * DBDataList.myBagLink. Unlike BagFileList, the source ID is carried over into the insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;

namespace EvtaLia._5.DB
{
    public class BagLink
    {
        public string ProjectGuid { get; set; }      //工程guid
        public long ID { get; set; }
        public string  Address { get; set; }
        public int BagType { get; set; }
        public string FileDate { get; set; }

        public static void LoadBagLink(string guid,OleDbConnection conn)
        {
           
                DBDataList.myBagLink = new List<BagLink>();
            try
            {

                string sql = string.Format("select * from BagLink");
                DataSet ds = OledbHelper.SearchResultsSQLDB(sql, OledbHelper.DbDataConnString);
                DBDataList.myBagLink = OledbHelper.ToDataList<BagLink>(ds.Tables[0]);
                DBDataList.myBagLink.ForEach(t => t.ProjectGuid = guid);

                OleDbCommand cmd = new OleDbCommand();
                DBDataList.myBagLink.ForEach(bag =>
                {
                    // [ID] and [BagType] are bracketed to quote them. The parameters below follow
                    // this VALUES order because OLE DB binds by position.
                    sql = "insert into BagLink(ProjectGuid,[ID],Address,[BagType],FileDate) " +
                        "values(@ProjectGuid,@ID,@Address,@BagType,@FileDate)";
                    List<OleDbParameter> pars = new List<OleDbParameter>();
                    OleDbParameter par = new OleDbParameter("@ProjectGuid", bag.ProjectGuid);
                    pars.Add(par);
                    par = new OleDbParameter("@ID", bag.ID);
                    pars.Add(par);
                    par = new OleDbParameter("@Address", (object)bag.Address ?? DBNull.Value);
                    pars.Add(par);
                    par = new OleDbParameter("@BagType", bag.BagType);
                    pars.Add(par);
                    // A null FileDate is replaced with an empty string in the list item itself, so
                    // both the shared list and the stored row hold "" rather than NULL. A null
                    // Address, by contrast, is stored as NULL.
                    if (bag.FileDate == null)
                        bag.FileDate = "";
                    par = new OleDbParameter("@FileDate", bag.FileDate);
                    pars.Add(par);
                   if (conn.State != ConnectionState.Open)
                        conn.Open();
                    cmd.CommandText = sql;
                    cmd.Connection = conn;
                    foreach (OleDbParameter p in pars)
                    {
                        cmd.Parameters.Add(p);
                    }
                    Object rscount = cmd.ExecuteScalar();
                    // Removes this row's five parameters so the shared command can take the next
                    // row's.
                    cmd.Parameters.Clear();
                });

            }
            catch (Exception e)
            {

                // Any failure ends the copy with only debug output, and rows inserted before it
                // remain.
                Debug.WriteLine(e.ToString()); 
            }
        }
    }
    
}
