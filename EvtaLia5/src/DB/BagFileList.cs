/*
 * Copies every row of the BagFileList table into the BagFileList table on a caller-supplied
 * connection, and tags each row with one project guid. The rows are read through OledbHelper's
 * DbDataConnString. LoadBagFileListClass first replaces the shared DBDataList.myBagFileListClass
 * list and fills it from the query. It then stamps ProjectGuid on all items and inserts them one
 * by one through a single reused command. The conn argument is opened here when needed but never
 * closed, so its lifetime stays with the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;

namespace EvtaLia._5.DB
{
    public class BagFileList
    {
        public string ProjectGuid { get; set; }      //工程guid
        public long ID { get; set; }
        public long Index { get; set; }
        public int Mode { get; set; }
        public int ButtonMode { get; set; }
        public int ButtonID { get; set; }
        public int ImageIndex { get; set; }
        public string ImagePic { get; set; }
        public string Remark { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string ButtonModeStr { get; set; }
        public string ButtonIDStr { get; set; }


        public static void LoadBagFileListClass(string guid,OleDbConnection conn)
        {
            // Reset before the try so that, if the read fails, the shared list is left empty
            // rather than holding rows from an earlier load.
            DBDataList.myBagFileListClass = new List<BagFileList>();
            try
            {

                string sql = string.Format("select * from BagFileList");
                DataSet ds = OledbHelper.SearchResultsSQLDB(sql, OledbHelper.DbDataConnString);
                DBDataList.myBagFileListClass = OledbHelper.ToDataList<BagFileList>(ds.Tables[0]);
                // Every row gets the caller's guid, so whatever ToDataList put in ProjectGuid is
                // overwritten before the insert.
                DBDataList.myBagFileListClass.ForEach(t => t.ProjectGuid = guid);

                OleDbCommand cmd = new OleDbCommand();
                DBDataList.myBagFileListClass.ForEach(pic =>
                {
                    // ID is not part of the column list, so the source ID is not carried over. The
                    // brackets quote names such as Index that are SQL keywords.
                    sql = "insert into BagFileList([ProjectGuid],[Index],[Mode],[ButtonMode],[ButtonID],[ImageIndex],[ImagePic],[Remark],[Width],[Height],[ButtonModeStr],[ButtonIDStr]) " +
                        "values(@ProjectGuid,@Index,@Mode,@ButtonMode,@ButtonID,@ImageIndex,@ImagePic,@Remark,@Width,@Height,@ButtonModeStr,@ButtonIDStr)";
                    // OLE DB binds these by position, not by the @ names, so they must be added in
                    // the same order as the VALUES list.
                    List<OleDbParameter> pars = new List<OleDbParameter>();
                    OleDbParameter par = new OleDbParameter("@ProjectGuid", pic.ProjectGuid);
                    pars.Add(par);
                    par = new OleDbParameter("@Index", pic.Index);
                    pars.Add(par);
                    par = new OleDbParameter("@Mode", pic.Mode);
                    pars.Add(par);
                    par = new OleDbParameter("@ButtonMode", pic.ButtonMode);
                    pars.Add(par);
                    par = new OleDbParameter("@ButtonID", pic.ButtonID);
                    pars.Add(par);
                    par = new OleDbParameter("@ImageIndex", pic.ImageIndex);
                    pars.Add(par);
                    // A null string becomes DBNull.Value so the column is stored as SQL NULL.
                    par = new OleDbParameter("@ImagePic", (object)pic.ImagePic ?? DBNull.Value);
                    pars.Add(par);
                    par = new OleDbParameter("@Remark", (object)pic.Remark ?? DBNull.Value);
                    pars.Add(par);
                    par = new OleDbParameter("@Width", pic.Width);
                    pars.Add(par);
                    par = new OleDbParameter("@Height", pic.Height);
                    pars.Add(par);
                    par = new OleDbParameter("@ButtonModeStr", (object)pic.ButtonModeStr ?? DBNull.Value);
                    pars.Add(par);
                    par = new OleDbParameter("@ButtonIDStr", (object)pic.ButtonIDStr ?? DBNull.Value);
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
                    // Clearing after each row lets the one command be reused; without it, the next
                    // row would bind twelve extra parameters.
                    cmd.Parameters.Clear();
                });
            }
            catch (Exception e)
            {

                // A failure ends the loop. Rows inserted before it stay in the target, while the
                // shared list keeps every row read, so the two can differ.
                Debug.WriteLine(e.ToString());
            }
        }
    }
    
}
