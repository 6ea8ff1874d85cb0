/*
 * Copies every DeviceList row from the DbDataConnString database into the DeviceList table on the
 * caller's connection, with ProjectGuid set to the given guid. The rows are left in
 * DBDataList.myDeviceList. Each string column except ProjectGuid is changed from null to an empty
 * string before it is bound. That change is written back into the list items, so after the load
 * those fields in the shared list hold no null. A single command is reused across rows, and the
 * connection is opened here on demand but not closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;

namespace EvtaLia._5.DB
{
    public class DeviceList
    {
        public string ProjectGuid { get; set; }      //工程guid
        public long Index { get; set; }
        public string Address { get; set; }
        public int DeviceType { get; set; }
        public string Remark { get; set; }

        public string Model { get; set; }

        public string RequestAddress { get; set; }
        public string ResponseAddress { get; set; }
        public string PersonIndex { get; set; }
        public string GroupRemark { get; set; }
        public string DeviceRemark { get; set; }
       
        public static void LoadDeviceList(string guid,OleDbConnection conn)
        {
            // Reset before the try so that a failed read leaves an empty list instead of rows from
            // an earlier load.
            DBDataList.myDeviceList = new List<DeviceList>();
            try
            {

                string sql = string.Format("select * from DeviceList");
                DataSet ds = OledbHelper.SearchResultsSQLDB(sql, OledbHelper.DbDataConnString);
                DBDataList.myDeviceList = OledbHelper.ToDataList<DeviceList>(ds.Tables[0]);
                OleDbCommand cmd = new OleDbCommand();
                DBDataList.myDeviceList.ForEach(t => t.ProjectGuid = guid);
                DBDataList.myDeviceList.ForEach(device =>
                {
                    // Eleven columns; the parameters below are added in this exact order because
                    // OLE DB matches them by position, not by their @ names.
                    sql = "insert into DeviceList(ProjectGuid,[Index],Address,[DeviceType],Remark,Model,RequestAddress,ResponseAddress,PersonIndex,GroupRemark,DeviceRemark) " +
                        "values(@ProjectGuid,@Index,@Address,@DeviceType,@Remark,@Model,@RequestAddress,@ResponseAddress,@PersonIndex,@GroupRemark,@DeviceRemark)";
                    List<OleDbParameter> pars = new List<OleDbParameter>();
                    OleDbParameter par = new OleDbParameter("@ProjectGuid", device.ProjectGuid);
                    pars.Add(par);
                    par = new OleDbParameter("@Index", device.Index);
                    pars.Add(par);
                    // Null becomes "" rather than DBNull, so the stored column holds an empty
                    // string. For example, a device read with Model null is inserted with Model ""
                    // and keeps "" in the list.
                    if (device.Address == null)
                        device.Address = "";
                    par = new OleDbParameter("@Address", device.Address);
                    pars.Add(par);
                    par = new OleDbParameter("@DeviceType", device.DeviceType);
                    pars.Add(par);
                    if (device.Remark == null)
                        device.Remark = "";
                    par = new OleDbParameter("@Remark", device.Remark);
                    pars.Add(par);
                    if (device.Model == null)
                        device.Model = "";
                    par = new OleDbParameter("@Model", device.Model);
                    pars.Add(par);
                    if (device.RequestAddress == null)
                        device.RequestAddress = "";
                    par = new OleDbParameter("@RequestAddress", device.RequestAddress);
                    pars.Add(par);
                    if (device.ResponseAddress == null)
                        device.ResponseAddress = "";
                    par = new OleDbParameter("@ResponseAddress", device.ResponseAddress);
                    pars.Add(par);
                    if (device.PersonIndex == null)
                        device.PersonIndex = "";
                    par = new OleDbParameter("@PersonIndex", device.PersonIndex);
                    pars.Add(par);
                    if (device.GroupRemark == null)
                        device.GroupRemark = "";
                    par = new OleDbParameter("@GroupRemark", device.GroupRemark);
                    pars.Add(par);
                    if (device.DeviceRemark == null)
                        device.DeviceRemark = "";
                    par = new OleDbParameter("@DeviceRemark", device.DeviceRemark);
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
                    // Drops this row's eleven parameters so the reused command binds only the next
                    // row's values.
                    cmd.Parameters.Clear();
                });
            }
            catch (Exception e)
            {

                // Any exception stops the remaining inserts; rows already inserted stay, and the
                // shared list keeps every row that was read.
                Debug.WriteLine(e.ToString());
            }
        }
    }
    
}
