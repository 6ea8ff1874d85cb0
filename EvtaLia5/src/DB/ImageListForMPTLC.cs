/*
 * Copies every ImageListForMPTLC row, including the image bytes, from the DbDataConnString
 * database into the same-named table on the caller's connection. It sets each row's ProjectGuid to
 * the given guid and keeps the rows in DBDataList.myImageListForMPTLC. Unlike the other table
 * loaders, it adds parameters straight to the command with explicit OleDb types and runs the
 * insert with ExecuteNonQuery.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;
using System.Data;

namespace EvtaLia._5.DB
{
    public class ImageListForMPTLC
    {
        public string ProjectGuid { get; set; }      //工程guid
        public long DeviceIndex { get; set; }
        public int Type { get; set; }
        public int ShowMode { get; set; }
        public int ButtonID { get; set; }
        public string ImageName { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public byte[] ImagePic { get; set; }
        public int WorkMode { get; set; }
        public int ImageIndex { get; set; }
        public int ImagePosition { get; set; }

        public static void LoadImageListForMPTLC(string guid,OleDbConnection conn)
        {

            // Reset first, so a failed read leaves the shared list empty.
            DBDataList.myImageListForMPTLC = new List<ImageListForMPTLC>();
            try
            {
            string strsql = String.Format("select * from ImageListForMPTLC");
            DataSet ds = OledbHelper.SearchResultsSQLDB(strsql, OledbHelper.DbDataConnString);
            DBDataList.myImageListForMPTLC = OledbHelper.ToDataList<ImageListForMPTLC>(ds.Tables[0]);
            DBDataList.myImageListForMPTLC.ForEach(t => t.ProjectGuid = guid);
            OleDbCommand cmdBaic = new OleDbCommand();
                DBDataList.myImageListForMPTLC.ForEach(pic =>
                {
                    // The parameters that follow must keep this VALUES order, since OLE DB binds
                    // by position.
                    strsql = "Insert into ImageListForMPTLC(ProjectGuid,DeviceIndex,Type,ShowMode,ButtonID,ImageName,Width,Height,ImagePic,WorkMode,ImageIndex,ImagePosition) " +
                        "values(@ProjectGuid,@DeviceIndex,@Type,@ShowMode,@ButtonID,@ImageName,@Width,@Height,@ImagePic,@WorkMode,@ImageIndex,@ImagePosition)";
                    if (conn.State != ConnectionState.Open)
                        conn.Open();
                    cmdBaic.CommandText = strsql;
                    cmdBaic.Connection = conn;
                    // Each Add both creates a typed parameter and appends it, so these twelve
                    // calls fix the bound order. ProjectGuid and ImageName go as VarChar and the
                    // numeric fields as Integer.
                    cmdBaic.Parameters.Add("@ProjectGuid", OleDbType.VarChar).Value = pic.ProjectGuid;
                    cmdBaic.Parameters.Add("@DeviceIndex", OleDbType.Integer).Value = pic.DeviceIndex;
                    cmdBaic.Parameters.Add("@Type", OleDbType.Integer).Value = pic.Type;
                    cmdBaic.Parameters.Add("@ShowMode", OleDbType.Integer).Value = pic.ShowMode;
                    cmdBaic.Parameters.Add("@ButtonID", OleDbType.Integer).Value = pic.ButtonID;
                    cmdBaic.Parameters.Add("@ImageName", OleDbType.VarChar).Value = (object)pic.ImageName ?? DBNull.Value;
                    cmdBaic.Parameters.Add("@Width", OleDbType.Integer).Value = pic.Width;
                    cmdBaic.Parameters.Add("@Height", OleDbType.Integer).Value = pic.Height;
                    // A null ImagePic is sent as DBNull.Value so the row is stored with no image.
                    cmdBaic.Parameters.Add("@ImagePic", OleDbType.Binary).Value = (object)pic.ImagePic ?? DBNull.Value;
                    cmdBaic.Parameters.Add("@WorkMode", OleDbType.Integer).Value = pic.WorkMode;
                    cmdBaic.Parameters.Add("@ImageIndex", OleDbType.Integer).Value = pic.ImageIndex;
                    cmdBaic.Parameters.Add("@ImagePosition", OleDbType.Integer).Value = pic.ImagePosition;
                    cmdBaic.ExecuteNonQuery();
                    // Parameters were appended to the shared command directly, so clearing here
                    // keeps the next row from binding 24 values against 12 placeholders.
                    cmdBaic.Parameters.Clear();
                });
            }
            catch (Exception e)
            {

                // An exception ends the copy; earlier rows remain inserted and the shared list
                // keeps all rows read.
                Debug.WriteLine(e.ToString());
            }
        }
    }
    
}
