/*
 * Copies every IrCodeList row from the DbDataConnString database into the IrCodeList table on the
 * caller's connection. It replaces each row's ProjectGuid with the given guid and leaves the rows
 * in DBDataList.myIrCodeList. Rows are inserted one at a time through one reused command, and the
 * connection is opened on demand and left open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;

namespace EvtaLia._5.DB
{
    public class IrCodeList
    {
        public string ProjectGuid { get; set; }      //工程guid
        public long DeviceIndex { get; set; }
        public int IrType { get; set; }
        public int IrID { get; set; }
        public string IrRemark { get; set; }
        public string IrCode { get; set; }
        
        public static void LoadIrCodeList(string guid, OleDbConnection conn)
        {
            // Reset before the try, so a failed read leaves an empty list rather than an earlier
            // load's rows.
            DBDataList.myIrCodeList = new List<IrCodeList>();
            try
            {

                string sql = string.Format("select * from IrCodeList");
                DataSet ds = OledbHelper.SearchResultsSQLDB(sql, OledbHelper.DbDataConnString);
                DBDataList.myIrCodeList = OledbHelper.ToDataList<IrCodeList>(ds.Tables[0]);
                OleDbCommand cmd = new OleDbCommand();
                DBDataList.myIrCodeList.ForEach(t => t.ProjectGuid = guid);
                DBDataList.myIrCodeList.ForEach(ir =>
                {
                    // Six columns bound by position, so the parameters below must keep this order.
                    sql = "insert into IrCodeList(ProjectGuid,DeviceIndex,IrType,IrID,IrRemark,IrCode) " +
                        "values(@ProjectGuid,@DeviceIndex,@IrType,@IrID,@IrRemark,@IrCode)";
                    List<OleDbParameter> pars = new List<OleDbParameter>();
                    OleDbParameter par = new OleDbParameter("@ProjectGuid", ir.ProjectGuid);
                    pars.Add(par);
                    par = new OleDbParameter("@DeviceIndex", ir.DeviceIndex);
                    pars.Add(par);
                    par = new OleDbParameter("@IrType", ir.IrType);
                    pars.Add(par);
                    par = new OleDbParameter("@IrID", ir.IrID);
                    pars.Add(par);
                    // A null IrRemark or IrCode is passed as DBNull.Value.
                    par = new OleDbParameter("@IrRemark", (object)ir.IrRemark ?? DBNull.Value);
                    pars.Add(par);
                    par = new OleDbParameter("@IrCode", (object)ir.IrCode ?? DBNull.Value);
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
                    // Clears this row's six parameters so the shared command starts the next row
                    // empty.
                    cmd.Parameters.Clear();
                });

            }
            catch (Exception e)
            {

                // A failure ends the copy with only debug output; inserts already done are not
                // undone.
                Debug.WriteLine(e.ToString());
            }
        }
    }
    
}
