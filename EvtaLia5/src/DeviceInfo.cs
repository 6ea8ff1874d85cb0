/*
 * Stores and reads device records, device-type lookups and button image data through OledbHelper.
 * It moves that data between the database, grid controls, INI files and upload byte arrays. Device
 * rows live in DeviceList, keyed by an integer Index and a text Address, and the PublicVariable
 * brand flags choose which type table and DeviceType filter apply. Image rows flow from the
 * ImagePosition, ImagePositionForMPT and ImageForMPTLC tables into PicInfo lists, which
 * GetDataForPicList packs into bytes and BagPictureToDatabase or BagPictureToIni save. ShowBagFile
 * and ShowBagFileForDatabase read those saved packs back, so writers and readers must agree on
 * keys, column positions and the '/' string layout. Many methods catch exceptions and report
 * failure as a flag, -1, 0 or an empty list.
 */
using KnxCommunication;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// Every member shown is static and the class declares no fields, so there is no instance state
    /// for the Serializable attribute to carry.
    /// </summary>
    [Serializable]
    public class DeviceInfo
    {
        //--判断数据库中是否存在设备
        public static bool Exists(string address)
        {
            // The match is on the address text exactly as passed, so the caller must use the same
            // text form the row was stored with for it to be found.
            string strSql = "select * from DeviceList where Address=@Address";
            OleDbParameter odp = new OleDbParameter("@Address", address);

            // Any matching row counts, because ExecuteScalar returns the first column of the first
            // row, or null when nothing matches.
            if (OledbHelper.ExecuteScalar(strSql, OledbHelper.DbDataConnString, odp) != null)//--如果存在返回ID
                return true;
            else
                return false;
        }
        //--添加设备
        public static int Add(string address, string typeName, string remark)
        {
            // The value -1 is what callers get for any failure, whether the type name is unknown,
            // the insert throws or the key read back is not an int.
            int intResult = -1;

            try
            {
                // OLE DB binds parameters by position, not by name. The list below must follow the
                // order of the placeholders in the SQL.
                string strSql = "insert into DeviceList(Address,DeviceType,Remark,Model) values(@Address,@DeviceType,@Remark,@Model)";
                // A list is used so that the brand-specific DeviceType value can be inserted
                // between Address and Remark once the brand has been chosen.
                List<OleDbParameter> odList = new List<OleDbParameter>();

                OleDbParameter od = new OleDbParameter("@Address", address);
                odList.Add(od);
                // The brand flags are tested in this order, and the first true flag picks the type
                // table. The type name must exist in that table, or the cast of a null result
                // throws and Add returns -1.
                if (PublicVariable.isSELDEREN)
                    od = new OleDbParameter("@DeviceType", GetDevieTypeIDFromNameForSELDEREN(typeName));
                else if(PublicVariable.isObvovik)
                    od = new OleDbParameter("@DeviceType", GetDevieTypeIDFromNameForObvovik(typeName));
                else if (PublicVariable.isPelvevel)
                    od = new OleDbParameter("@DeviceType", GetDevieTypeIDFromNameForPelvevel(typeName));
                else if (PublicVariable.isHoneywell)
                    od = new OleDbParameter("@DeviceType", GetDevieTypeIDFromNameForHW(typeName));
                else if (PublicVariable.isD)
                    od = new OleDbParameter("@DeviceType", GetDevieTypeIDFromNameForD(typeName));
                else if (PublicVariable.isBL)
                    od = new OleDbParameter("@DeviceType", GetDevieTypeIDFromNameForBL(typeName));
                else if (PublicVariable.isBraroren)
                    od = new OleDbParameter("@DeviceType", GetDevieTypeIDFromNameForBraroren(typeName));
                else
                    od = new OleDbParameter("@DeviceType", GetDevieTypeIDFromName(typeName));

                odList.Add(od);
                od = new OleDbParameter("@Remark", remark);
                odList.Add(od);
                // Model keeps the type name text next to the numeric DeviceType, and the grid
                // readers below show this Model text in the type column.
                od = new OleDbParameter("@Model", typeName);
                odList.Add(od);

                // The affected-row count is not checked. A failed insert shows up only if it
                // throws, or when the read-back finds no row and the null cannot be cast to int.
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, odList.ToArray());

                // The new row is read back by address, and its first column is returned as the
                // key. If the address already exists more than once, the first matching row's key
                // comes back.
                strSql = "select * from DeviceList where Address=@Address";
                od = new OleDbParameter("@Address", address);

                object obj = OledbHelper.ExecuteScalar(strSql, OledbHelper.DbDataConnString, od);
                // The first column must hold an int. Any other type throws here and the method
                // returns -1.
                intResult = (int)obj;

            }
            catch
            {
                intResult = -1;
            }

            return intResult;
        }

        /// <summary>
        /// Type lookups pass no connection string, unlike the DeviceList queries. The result must
        /// be an int, and a name that is not found throws on the cast.
        /// </summary>
        public static int GetDevieTypeIDFromName(string name)
        {
            string strSql = "select ID from DeviceType where [Name]=@Name";
            OleDbParameter od = new OleDbParameter("@Name", name);

            // This uses the helper overload that takes no connection string, while ReadDeviceType
            // lists the same DeviceType table through DbConnString.
            object obj = OledbHelper.ExecuteScalar(strSql, od);

            // If a name appears twice in the table, the ID of whichever row the database returns
            // first is used.
            return (int)obj;
        }

        /// <summary>
        /// Same lookup as GetDevieTypeIDFromName, but against this brand's own type table. The
        /// other brand variants below follow the same pattern.
        /// </summary>
        public static int GetDevieTypeIDFromNameForSELDEREN(string name)
        {
            // DeviceType2 is also the table ReadDeviceTypeForSELDEREN lists. That list holds only
            // the ID 2 row, so the name picked from it is the one this lookup normally receives.
            string strSql = "select ID from DeviceType2 where [Name]=@Name";
            OleDbParameter od = new OleDbParameter("@Name", name);

            object obj = OledbHelper.ExecuteScalar(strSql, od);

            return (int)obj;
        }

        public static int GetDevieTypeIDFromNameForObvovik(string name)
        {
            // DeviceType3 is the table ReadDeviceTypeForObvovik lists, so a name chosen from that
            // list is found here.
            string strSql = "select ID from DeviceType3 where [Name]=@Name";
            OleDbParameter od = new OleDbParameter("@Name", name);

            object obj = OledbHelper.ExecuteScalar(strSql, od);

            return (int)obj;
        }

        public static int GetDevieTypeIDFromNameForPelvevel(string name)
        {
            // DeviceType4 pairs with ReadDeviceTypeForPelvevel. Names shown there resolve to IDs
            // here.
            string strSql = "select ID from DeviceType4 where [Name]=@Name";
            OleDbParameter od = new OleDbParameter("@Name", name);

            object obj = OledbHelper.ExecuteScalar(strSql, od);

            return (int)obj;
        }

        public static int GetDevieTypeIDFromNameForHW(string name)
        {
            // DeviceTypeHW pairs with ReadDeviceTypeForHW, which supplies the names this method
            // expects.
            string strSql = "select ID from DeviceTypeHW where [Name]=@Name";
            OleDbParameter od = new OleDbParameter("@Name", name);

            object obj = OledbHelper.ExecuteScalar(strSql, od);

            return (int)obj;
        }

        public static int GetDevieTypeIDFromNameForD(string name)
        {
            // DeviceTypeD pairs with ReadDeviceTypeForD. It is also the table Add uses when the
            // isD flag is the first flag set.
            string strSql = "select ID from DeviceTypeD where [Name]=@Name";
            OleDbParameter od = new OleDbParameter("@Name", name);

            object obj = OledbHelper.ExecuteScalar(strSql, od);

            return (int)obj;
        }

        public static int GetDevieTypeIDFromNameForBL(string name)
        {
            // DeviceTypeBL pairs with ReadDeviceTypeForBL, the source of the names passed in here.
            string strSql = "select ID from DeviceTypeBL where [Name]=@Name";
            OleDbParameter od = new OleDbParameter("@Name", name);

            object obj = OledbHelper.ExecuteScalar(strSql, od);

            return (int)obj;
        }
        public static int GetDevieTypeIDFromNameForBraroren(string name)
        {
            // DeviceTypeBraroren pairs with ReadDeviceTypeForBraroren. Add reaches this lookup
            // only when every earlier brand flag is false.
            string strSql = "select ID from DeviceTypeBraroren where [Name]=@Name";
            OleDbParameter od = new OleDbParameter("@Name", name);

            object obj = OledbHelper.ExecuteScalar(strSql, od);

            return (int)obj;
        }

        /// <summary>
        /// Throws when the address is not found, because the null result cannot be cast to int.
        /// </summary>
        public static int GetDeviceTypeByAddress(string strAddress)
        {
            string strSql = "select DeviceType from DeviceList where [Address]=@Address";
            OleDbParameter od = new OleDbParameter("@Address", strAddress);

            // GetDeviceTypeForAddress runs the same query but turns a missing row into 0 instead
            // of throwing.
            return (int)OledbHelper.ExecuteScalar(strSql, OledbHelper.DbDataConnString, od);
        }

        //--------根据物理地址获取设备信息

        public static string[] GetDeviceInfobyAddress(string Address)
        {
            // Returns null only on an exception. An unknown address gives five null entries, and
            // with duplicate addresses the last row read wins.
            string[] arrstrResult = null;
            try
            {
                arrstrResult = new string[5];

                string strSql = "select * from DeviceList where [Address]=@Address";
                OleDbParameter od = new OleDbParameter("@Address", Address);

                // Only the first five columns of the row are copied, in table order.
                OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString, od);

                // A null reader leaves the array of five nulls in place, the same result as an
                // address with no row.
                if (odr != null)
                {
                    while (odr.Read())
                    {
                        // Each value goes through ToString, so a database null becomes an empty
                        // string rather than null. Only slots never written stay null.
                        arrstrResult[0] = odr.GetValue(0).ToString();
                        arrstrResult[1] = odr.GetValue(1).ToString();
                        arrstrResult[2] = odr.GetValue(2).ToString();
                        arrstrResult[3] = odr.GetValue(3).ToString();
                        arrstrResult[4] = odr.GetValue(4).ToString();
                    }
                    odr.Close();
                }
            }
            catch
            {
                arrstrResult = null;
            }

            return arrstrResult;
        }

        //--删除设备
        public static bool Delete(int index)
        {
            bool blResult = true;
            try
            {
                //--删除未知文件列表
                string strSql = "delete from BagFileList where [Index] in (select ID from BagLink where BagType=1 and Address=@Address)";
                // BagLink keeps the device in its Address column as the index in text form, for
                // example "12" for index 12, together with BagType 1.
                OleDbParameter od = new OleDbParameter("@Address", index.ToString());
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, od);

                //--删除未知图片
                strSql = "delete from BagLink where Address=@Address and BagType=1";
                // The same parameter object is reused here, so it still carries the text form of
                // the index.
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, od);

                //--删除设备列表
                strSql = "delete from DeviceList where [Index]=@Index";
                // From here on the parameter carries the int index, not the text form used for
                // BagLink.
                od = new OleDbParameter("@Index", index);
                // The device row itself is removed by its integer Index.
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, od);

                //--删除红外情景
                strSql = "delete from IrCodeList where DeviceIndex=@Index";
                // Rows that point at the device through DeviceIndex are cleared after the device
                // row. Each statement runs on its own, so a failure partway leaves the earlier
                // deletions in place.
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, od);

                //--删除MPTLC按钮
                strSql = "delete from ImageListForMPTLC where DeviceIndex=@Index";
                // Button images for the device are removed by the same integer index parameter.
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, od);

                //--删除DALI地址
                strSql = "delete from DALIAddressInfo where Index=@Index";
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, od);
            }
            catch
            {
                // false means one of the statements threw. Deletions that already ran are not
                // undone.
                blResult = false;
            }

            return blResult;
        }

        //--删除所有设备
        public static bool Delete()
        {
            bool blResult = true;
            try
            {
                //--删除未知文件列表
                string strSql = "delete * from BagFileList";

                // "delete *" is the Access form of an unconditional delete, and each statement in
                // this method empties one whole table.
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString);

                //--删除未知图片
                strSql = "delete * from BagLink";

                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString);

                //--删除DALI地址
                strSql = "delete * from DALIAddressInfo";
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString);

                //--删除设备列表
                strSql = "delete * from DeviceList";
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString);

                //--删除MPTLC按钮
                strSql = "delete * from ImageListForMPTLC";
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString);

                //--删除红外情景
                strSql = "delete * from IrCodeList";
                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString);
            }
            catch
            {
            }

            return blResult;
        }

        //--添加设备至表格
        public static void AddDeviceInfoToDatagridview(string address, string typeValue, string remark, int id, DataGridView dgv)
        {
            // Grid columns are row number, address, type text, remark, id and an unticked check
            // box. The row number follows the grid's current row count, so clear the grid first
            // for numbering to start at 1.
            object[] str = { dgv.RowCount + 1, address, typeValue, remark, id, false };
            // RowCount includes the blank new-row line when the grid allows user additions, which
            // shifts the row number up by one.
            dgv.Rows.Add(str);
        }

        //--表格中该设备的行（按第4列id），没有时为null
        public static DataGridViewRow FindDeviceRow(DataGridView dgv, int id)
        {
            // The id is compared as text, so a cell holding the string "12" and one holding the
            // int 12 both match id 12. A null grid, or no match, gives null.
            if (dgv != null)
                foreach (DataGridViewRow row in dgv.Rows)
                    if (Convert.ToString(row.Cells[4].Value) == id.ToString()) return row;
            return null;
        }

        //将数据库中得设备添加至表格
        public static void ReadDeviceListToDatagridView(DataGridView dgv)
        {
            // Index is selected twice so the column positions stay the same across all the brand
            // queries. Column 3 (Model) fills the type column and column 1 (Index) fills the id.
            string strSql = "select DeviceList.Address,DeviceList.Index,DeviceList.Remark,DeviceList.Model,DeviceList.Index from DeviceList " +
                "where DeviceList.DeviceType>=0 order by DeviceList.Address";

            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString);

            // Rows arrive ordered by Address, so the running numbers in the first cell follow
            // address order.
            while (odr.Read())
            {
                // The id cell gets the Index as text, and FindDeviceRow's text comparison still
                // matches it.
                object[] str = { dgv.RowCount + 1, odr.GetValue(0).ToString(), odr.GetValue(3).ToString(), odr.GetValue(2).ToString(),
                                 odr.GetValue(1).ToString(), false};
                dgv.Rows.Add(str);
            }
            odr.Close();
        }

        //将数据库中得设备添加至表格
        public static void ReadDeviceListToDatagridViewForSELDEREN(DataGridView dgv)
        {
            // Only DeviceType values 0, 1 and 2 are listed. Devices of any other type stay in the
            // table but do not appear in this grid.
            string strSql = "select DeviceList.Address,DeviceList.Index,DeviceList.Remark,DeviceList.Model,DeviceList.Index from DeviceList " +
                "where DeviceList.DeviceType=0 or DeviceList.DeviceType=1 or DeviceList.DeviceType=2 order by DeviceList.Address";

            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString);

            while (odr.Read())
            {
                object[] str = { dgv.RowCount + 1, odr.GetValue(0).ToString(), odr.GetValue(3).ToString(), odr.GetValue(2).ToString(),
                                 odr.GetValue(1).ToString(), false};
                dgv.Rows.Add(str);
            }
            odr.Close();
        }

        //将数据库中得设备添加至表格
        public static void ReadDeviceListToDatagridViewForObvovik(DataGridView dgv)
        {
            // This brand's grid lists DeviceType values 1, 2, 4, 7, 9, 10, 11, 13 and 19. The
            // column mapping is the same as ReadDeviceListToDatagridView.
            string strSql = "select DeviceList.Address,DeviceList.Index,DeviceList.Remark,DeviceList.Model,DeviceList.Index from DeviceList " +
                "where DeviceList.DeviceType=1 or DeviceList.DeviceType=2 or DeviceList.DeviceType=4 or DeviceList.DeviceType=7 " +
                "or DeviceList.DeviceType=9  or DeviceList.DeviceType=10 or DeviceList.DeviceType=11 " +
                "or DeviceList.DeviceType=13  or DeviceList.DeviceType=19 order by DeviceList.Address";

            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString);

            while (odr.Read())
            {
                object[] str = { dgv.RowCount + 1, odr.GetValue(0).ToString(), odr.GetValue(3).ToString(), odr.GetValue(2).ToString(),
                                 odr.GetValue(1).ToString(), false};
                dgv.Rows.Add(str);
            }
            odr.Close();
        }

        //将数据库中得设备添加至表格
        public static void ReadDeviceListToDatagridViewForHoneyWell(DataGridView dgv)
        {
            // Here the filter allows DeviceType values 1, 2, 4, 9, 12, 13, 17 and 20. Any other
            // value is left out of the grid.
            string strSql = "select DeviceList.Address,DeviceList.Index,DeviceList.Remark,DeviceList.Model,DeviceList.Index from DeviceList " +
                "where DeviceList.DeviceType=2 or DeviceList.DeviceType=9 or DeviceList.DeviceType=1 or DeviceList.DeviceType=12 " +
                "or DeviceList.DeviceType=4 or DeviceList.DeviceType=17 or DeviceList.DeviceType=13 or DeviceList.DeviceType=20 order by DeviceList.Address";

            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString);

            while (odr.Read())
            {
                object[] str = { dgv.RowCount + 1, odr.GetValue(0).ToString(), odr.GetValue(3).ToString(), odr.GetValue(2).ToString(),
                                 odr.GetValue(1).ToString(), false};
                dgv.Rows.Add(str);
            }
            odr.Close();
        }

        //将数据库中得设备添加至表格
        public static void ReadDeviceListToDatagridViewForBL(DataGridView dgv)
        {
            // Only DeviceType 19 is listed for this brand.
            string strSql = "select DeviceList.Address,DeviceList.Index,DeviceList.Remark,DeviceList.Model,DeviceList.Index from DeviceList " +
                "where DeviceList.DeviceType=19 order by DeviceList.Address";

            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString);

            while (odr.Read())
            {
                object[] str = { dgv.RowCount + 1, odr.GetValue(0).ToString(), odr.GetValue(3).ToString(), odr.GetValue(2).ToString(),
                                 odr.GetValue(1).ToString(), false};
                dgv.Rows.Add(str);
            }
            odr.Close();
        }
        public static void ReadDeviceListToDatagridViewForBraroren(DataGridView dgv)
        {
            // DeviceType values 12 and 13 are the only ones this grid shows.
            string strSql = "select DeviceList.Address,DeviceList.Index,DeviceList.Remark,DeviceList.Model,DeviceList.Index from DeviceList " +
                "where DeviceList.DeviceType=12 or DeviceList.DeviceType=13 order by DeviceList.Address";

            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString);

            while (odr.Read())
            {
                object[] str = { dgv.RowCount + 1, odr.GetValue(0).ToString(), odr.GetValue(3).ToString(), odr.GetValue(2).ToString(),
                                 odr.GetValue(1).ToString(), false};
                dgv.Rows.Add(str);
            }
            odr.Close();
        }
        //将数据库中得设备添加至表格
        public static void ReadDeviceListToDatagridViewForPelvevel(DataGridView dgv)
        {
            // Only DeviceType 4 is listed, with the same cell layout as the other grid readers.
            string strSql = "select DeviceList.Address,DeviceList.Index,DeviceList.Remark,DeviceList.Model,DeviceList.Index from DeviceList " +
                "where  DeviceList.DeviceType=4 order by DeviceList.Address";

            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString);

            while (odr.Read())
            {
                object[] str = { dgv.RowCount + 1, odr.GetValue(0).ToString(), odr.GetValue(3).ToString(), odr.GetValue(2).ToString(),
                                 odr.GetValue(1).ToString(), false};
                dgv.Rows.Add(str);
            }
            odr.Close();
        }

        //--读取设备类型列表
        public static List<string> ReadDeviceType()
        {
            List<string> lsResult = new List<string>();

            string strSql = "select [Name] from DeviceType order by ID";
            // Type names come through DbConnString, a different connection from the
            // DbDataConnString used for DeviceList.
            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbConnString);

            while (odr.Read())
            {
                lsResult.Add(odr.GetValue(0).ToString());
            }
            odr.Close();

            return lsResult;
        }

        //--读取设备类型列表
        public static List<string> ReadDeviceTypeForSELDEREN()
        {
            List<string> lsResult = new List<string>();

            // This brand offers only the single type with ID 2.
            string strSql = "select [Name] from DeviceType2 where ID=2 order by ID";
            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbConnString);

            while (odr.Read())
            {
                lsResult.Add(odr.GetValue(0).ToString());
            }
            odr.Close();

            return lsResult;
        }

        //--读取设备类型列表
        public static List<string> ReadDeviceTypeForObvovik()
        {
            List<string> lsResult = new List<string>();

            // Names come back in ID order, so a selection list built from them shows the table's
            // ID order.
            string strSql = "select [Name] from DeviceType3 order by ID";
            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbConnString);

            while (odr.Read())
            {
                lsResult.Add(odr.GetValue(0).ToString());
            }
            odr.Close();

            return lsResult;
        }

        //--读取设备类型列表
        public static List<string> ReadDeviceTypeForPelvevel()
        {
            List<string> lsResult = new List<string>();

            // Same ID-ordered read as the other type lists, here from DeviceType4.
            string strSql = "select [Name] from DeviceType4 order by ID";
            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbConnString);

            while (odr.Read())
            {
                lsResult.Add(odr.GetValue(0).ToString());
            }
            odr.Close();

            return lsResult;
        }

        //--读取设备类型列表
        public static List<string> ReadDeviceTypeForD()
        {
            List<string> lsResult = new List<string>();

            // Names are read from DeviceTypeD in ID order through DbConnString.
            string strSql = "select [Name] from DeviceTypeD order by ID";
            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbConnString);

            while (odr.Read())
            {
                lsResult.Add(odr.GetValue(0).ToString());
            }
            odr.Close();

            return lsResult;
        }

        //--读取设备类型列表
        public static List<string> ReadDeviceTypeForHW()
        {
            List<string> lsResult = new List<string>();

            // Names are read from DeviceTypeHW in ID order.
            string strSql = "select [Name] from DeviceTypeHW order by ID";
            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbConnString);

            while (odr.Read())
            {
                lsResult.Add(odr.GetValue(0).ToString());
            }
            odr.Close();

            return lsResult;
        }

        //--读取设备类型列表
        public static List<string> ReadDeviceTypeForBL()
        {
            List<string> lsResult = new List<string>();

            // Names are read from DeviceTypeBL in ID order.
            string strSql = "select [Name] from DeviceTypeBL order by ID";
            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbConnString);

            while (odr.Read())
            {
                lsResult.Add(odr.GetValue(0).ToString());
            }
            odr.Close();

            return lsResult;
        }

        public static List<string> ReadDeviceTypeForBraroren()
        {
            List<string> lsResult = new List<string>();

            // Names are read from DeviceTypeBraroren in ID order, the table
            // GetDevieTypeIDFromNameForBraroren resolves them against.
            string strSql = "select [Name] from DeviceTypeBraroren order by ID";
            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbConnString);

            while (odr.Read())
            {
                lsResult.Add(odr.GetValue(0).ToString());
            }
            odr.Close();

            return lsResult;
        }

        //--读取设备列表
        public static List<string> ReadDeviceList(int type)
        {
            List<string> lsResult = new List<string>();

            // Each entry is formatted as "column1(column3)", for example "5(Dimmer)" for index 5
            // with model Dimmer.
            string strSql = "select * from DeviceList where DeviceType=@DeviceType order by Address";
            // Only rows whose DeviceType equals type exactly are listed, ordered by address.
            OleDbParameter od = new OleDbParameter("@DeviceType", type);
            OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString, od);

            while (odr.Read())
            {
                //--变量赋值
                lsResult.Add(string.Format("{0}({1})", odr.GetValue(1), odr.GetValue(3)));
            }
            odr.Close();

            return lsResult;
        }

        //--读取设备模式
        public static int ReadDeviceMode(string address)
        {
            int intResult = 0;

            // A DBNull mode becomes an empty string and so gives 0. An address with no row makes
            // the ToString call on the scalar result throw out of this method, because nothing
            // here catches it.
            string strSql = "select [Mode] from DeviceList where Address=@Address";
            OleDbParameter od = new OleDbParameter("@Address", address);
            // A stored mode that does not parse as an int gives 0.
            int.TryParse(OledbHelper.ExecuteScalar(strSql, OledbHelper.DbDataConnString, od).ToString(), out intResult);

            return intResult;
        }

        //--读取DALI组地址
        public static bool ReadDALIGroupAddressString(DALI dl, int index)
        {
            bool blResult = true;
            try
            {
                // Both strings are cleared first, so a missing device leaves them empty rather
                // than keeping old values.
                dl.Requeststring = "";
                dl.Responsestring = "";

                // Columns 5 and 6 of select * are read by position, so this depends on the table's
                // column order. AlterDALIGroupAddress writes the pair by the names RequestAddress
                // and ResponseAddress.
                string strSql = "select * from DeviceList where Index=@Index";
                OleDbParameter od = new OleDbParameter("@Index", index);
                OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString, od);

                // If several rows share the index, the last one read supplies both strings.
                while (odr.Read())
                {
                    //--变量赋值
                    dl.Requeststring = odr.GetValue(5).ToString();
                    dl.Responsestring = odr.GetValue(6).ToString();
                }
                odr.Close();
            }
            catch
            {
                // false is returned only on an exception. An index with no row returns true with
                // both strings empty.
                blResult = false;
            }

            return blResult;
        }

        //--读取DALI人员信息
        public static bool ReadDALIPerson(DALI dl, int index)
        {
            bool blResult = true;
            try
            {
                dl.StrPerson = "";

                // Column 7 of select * is taken as the person text by position, not by column
                // name.
                string strSql = "select * from DeviceList where Index=@Index";
                OleDbParameter od = new OleDbParameter("@Index", index);
                OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString, od);

                while (odr.Read())
                {
                    //--变量赋值
                    dl.StrPerson = odr.GetValue(7).ToString();
                }
                odr.Close();
            }
            catch
            {
                // As in ReadDALIGroupAddressString, a missing row still returns true, here with
                // StrPerson left empty.
                blResult = false;
            }

            return blResult;
        }

        //--修改设备地址
        public static bool AlterDeviceAddress(string newAddress, int index)
        {
            bool blResult = true;

            try
            {
                // Nothing here checks whether newAddress already belongs to another row. Add and
                // GetDeviceInfobyAddress pick a single row when addresses repeat.
                string strSql = "update DeviceList set Address=@Address where [Index]=@Index";
                List<OleDbParameter> odList = new List<OleDbParameter>();

                OleDbParameter od = new OleDbParameter("@Address", newAddress);
                odList.Add(od);
                od = new OleDbParameter("@Index", index);
                odList.Add(od);

                // Returns false when no row has that index, as well as on error.
                if (OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, odList.ToArray()) > 0)
                {
                    blResult = true;
                }
                else
                {
                    blResult = false;
                }
            }
            catch
            {
                blResult = false;
            }

            return blResult;
        }

        //--修改DALI组地址
        public static bool AlterDALIGroupAddress(string Requeststring,string Responsestring, int index)
        {
            bool blResult = true;

            try
            {
                // The request, response and index parameters are added in the same order as their
                // placeholders.
                string strSql = "update DeviceList set RequestAddress=@RequestAddress , ResponseAddress=@ResponseAddress where [Index]=@Index";
                List<OleDbParameter> odList = new List<OleDbParameter>();

                OleDbParameter od = new OleDbParameter("@RequestAddress", Requeststring);
                odList.Add(od);
                od = new OleDbParameter("@ResponseAddress", Responsestring);
                odList.Add(od);
                od = new OleDbParameter("@Index", index);
                odList.Add(od);

                // True means at least one row changed. An index with no row returns false, as does
                // any exception.
                if (OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, odList.ToArray()) > 0)
                {
                    blResult = true;
                }
                else
                {
                    blResult = false;
                }
            }
            catch
            {
                blResult = false;
            }

            return blResult;
        }
        //--更新DALI百分比
        public static bool UpdataDALIPercentInfo(string strParam, int index)
        {
            bool blResult = true;

            try
            {
                // strParam is stored in Extends exactly as passed. No format is checked here.
                string strSql = "update DeviceList set Extends=@Extends where [Index]=@Index";
                List<OleDbParameter> odList = new List<OleDbParameter>();

                OleDbParameter od = new OleDbParameter("@Extends", strParam);
                odList.Add(od);
                od = new OleDbParameter("@Index", index);
                odList.Add(od);

                // This update goes to the home-data connection, unlike the other DeviceList
                // writes.
                if (OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbHomeDataConnString, odList.ToArray()) > 0)
                {
                    blResult = true;
                }
                else
                {
                    blResult = false;
                }
            }
            catch
            {
                blResult = false;
            }

            return blResult;
        }

        //--更新DALI人员索引
        public static bool UpdataDALIPersonIndex(string strIndex, int index)
        {
            bool blResult = true;

            try
            {
                // strIndex is stored as text in PersonIndex, keyed by the device's integer Index.
                string strSql = "update DeviceList set PersonIndex=@PersonIndex where [Index]=@Index";
                List<OleDbParameter> odList = new List<OleDbParameter>();

                OleDbParameter od = new OleDbParameter("@PersonIndex", strIndex);
                odList.Add(od);
                od = new OleDbParameter("@Index", index);
                odList.Add(od);

                // True only when at least one row was updated. An unknown index gives false.
                if (OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, odList.ToArray()) > 0)
                {
                    blResult = true;
                }
                else
                {
                    blResult = false;
                }
            }
            catch
            {
                blResult = false;
            }

            return blResult;
        }

        //--修改图片地址
        public static void AlterPicAddress(int WorkModeIndex, int ShowModeIndex, int index, params PicInfo[] picInfos)
        {
            try
            {
                // Each picture runs its own update with the same index and mode values. With
                // several pictures, the last one's ImgStr is what any matching rows keep, and an
                // exception stops the loop with earlier updates already written.
                foreach (PicInfo pic in picInfos)
                {
                    string strSql = @"update ImagePosition set ImagePic=@ImagePic where [Index]=@Index and [ShowMode]=ShowModeIndex and [WorkMode]=WorkModeIndex";

                    List<OleDbParameter> odList = new List<OleDbParameter>();
                    OleDbParameter od = new OleDbParameter("@ImagePic", pic.ImgStr);
                    odList.Add(od);
                    od = new OleDbParameter("@Index", index);
                    odList.Add(od);
                    od = new OleDbParameter("@ShowMode", ShowModeIndex);
                    odList.Add(od);
                    od = new OleDbParameter("@WorkMode", WorkModeIndex);
                    odList.Add(od);

                    // This update uses the helper overload without a connection string, unlike the
                    // DeviceList writes that pass DbDataConnString.
                    OledbHelper.ExecuteNonQuery(strSql, odList.ToArray());
                }
            }
            catch
            {
            }
        }

        //--修改图片地址
        public static void AlterPicAddressForMPT(int WorkModeIndex, string strShowMode, int index, params PicInfo[] picInfos)
        {
            try
            {
                foreach (PicInfo pic in picInfos)
                {
                    int intShowMode = 0;
                    // The show mode ID is looked up by name once per image. If the name is missing
                    // it stays 0, and with duplicates the last match wins.
                    string strSql = "select * from ImageShowMode where Name=@Name order by ID";
                    OleDbParameter od = new OleDbParameter("@Name", strShowMode);
                    // The lookup uses the same connection-less overload as the update below.
                    OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, od);
                    while(odr.Read())
                    {
                        // Column 0 of ImageShowMode must hold a number, or the conversion throws
                        // and the remaining pictures are skipped.
                        intShowMode = Convert.ToInt32(odr.GetValue(0).ToString());
                    }
                    odr.Close();

                    // The parameters are added in the same order as the placeholders, which OLE DB
                    // needs because it binds by position.
                    strSql = @"update ImagePositionForMPT set ImagePic=@ImagePic where [Index]=@Index and [ShowMode]=@ShowMode and [WorkMode]=@WorkMode";

                    List<OleDbParameter> odList = new List<OleDbParameter>();
                    od = new OleDbParameter("@ImagePic", pic.ImgStr);
                    odList.Add(od);
                    od = new OleDbParameter("@Index", index);
                    odList.Add(od);
                    od = new OleDbParameter("@ShowMode", intShowMode);
                    odList.Add(od);
                    od = new OleDbParameter("@WorkMode", WorkModeIndex);
                    odList.Add(od);

                    // An update that matches no row changes nothing and raises no error. An
                    // unknown show-mode name (ID 0) therefore writes nothing unless some row has
                    // ShowMode 0.
                    OledbHelper.ExecuteNonQuery(strSql, odList.ToArray());
                }
            }
            catch
            {
            }
        }

        //--修改图片地址
        public static void AlterPicAddressForMPT2(int WorkModeIndex, string strShowMode, int index, params PicInfo[] picInfos)
        {
            try
            {
                foreach (PicInfo pic in picInfos)
                {
                    int intShowMode = 0;
                    // The show-mode name is resolved to its ID the same way as in
                    // AlterPicAddressForMPT.
                    string strSql = "select * from ImageShowMode where Name=@Name order by ID";
                    OleDbParameter od = new OleDbParameter("@Name", strShowMode);
                    OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, od);
                    while (odr.Read())
                    {
                        intShowMode = Convert.ToInt32(odr.GetValue(0).ToString());
                    }
                    odr.Close();

                    // Same as AlterPicAddressForMPT, but it writes the second image column.
                    strSql = @"update ImagePositionForMPT set ImagePic2=@ImagePic2 where [Index]=@Index and [ShowMode]=@ShowMode and [WorkMode]=@WorkMode";

                    List<OleDbParameter> odList = new List<OleDbParameter>();
                    od = new OleDbParameter("@ImagePic2", pic.ImgStr);
                    odList.Add(od);
                    od = new OleDbParameter("@Index", index);
                    odList.Add(od);
                    od = new OleDbParameter("@ShowMode", intShowMode);
                    odList.Add(od);
                    od = new OleDbParameter("@WorkMode", WorkModeIndex);
                    odList.Add(od);

                    // ImagePic2 is the column that ShowButtonStatusListForMPT2 reads back.
                    OledbHelper.ExecuteNonQuery(strSql, odList.ToArray());
                }
            }
            catch
            {
            }
        }

        //--修改图片地址
        public static void AlterPicAddressForMPT3(int WorkModeIndex, string strShowMode, int index, params PicInfo[] picInfos)
        {
            try
            {
                foreach (PicInfo pic in picInfos)
                {
                    int intShowMode = 0;
                    string strSql = "select * from ImageShowMode where Name=@Name order by ID";
                    OleDbParameter od = new OleDbParameter("@Name", strShowMode);
                    OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, od);
                    while (odr.Read())
                    {
                        intShowMode = Convert.ToInt32(odr.GetValue(0).ToString());
                    }
                    odr.Close();

                    // Same as AlterPicAddressForMPT, but it writes the third image column.
                    strSql = @"update ImagePositionForMPT set ImagePic3=@ImagePic3 where [Index]=@Index and [ShowMode]=@ShowMode and [WorkMode]=@WorkMode";

                    List<OleDbParameter> odList = new List<OleDbParameter>();
                    od = new OleDbParameter("@ImagePic3", pic.ImgStr);
                    odList.Add(od);
                    od = new OleDbParameter("@Index", index);
                    odList.Add(od);
                    od = new OleDbParameter("@ShowMode", intShowMode);
                    odList.Add(od);
                    od = new OleDbParameter("@WorkMode", WorkModeIndex);
                    odList.Add(od);

                    // ImagePic3 is the column that ShowButtonStatusListForMPT3 reads back,
                    // together with Width2 and Height2.
                    OledbHelper.ExecuteNonQuery(strSql, odList.ToArray());
                }
            }
            catch
            {
            }
        }

        //--修改设备备注
        public static void AlterDeviceRemark(string newRemark, int index)
        {
            try
            {
                // Errors and an unknown index are both silent. The method returns nothing that
                // tells them apart from success.
                string strSql = "update DeviceList set Remark=@Remark where [Index]=@Index";
                List<OleDbParameter> odList = new List<OleDbParameter>();

                OleDbParameter od = new OleDbParameter("@Remark", newRemark);
                odList.Add(od);
                od = new OleDbParameter("@Index", index);
                odList.Add(od);

                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, odList.ToArray());
            }
            catch
            {
            }
        }

        //--修改设备模式
        public static void AlterDeviceMode(int mode, int index)
        {
            try
            {
                // ReadDeviceMode reads this [Mode] column back by address rather than by index.
                string strSql = "update DeviceList set [Mode]=@Mode where [Index]=@Index";
                List<OleDbParameter> odList = new List<OleDbParameter>();

                OleDbParameter od = new OleDbParameter("@Mode", mode);
                odList.Add(od);
                od = new OleDbParameter("@Index", index);
                odList.Add(od);

                OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, odList.ToArray());
            }
            catch
            {
            }
        }

        //--显示设备的操作模式
        public static List<string> ShowDeviceModeList(int bytType)
        {
            List<string> lsResult = new List<string>();
            try
            {
                // Type values not matched below keep this default list of show modes with ID below
                // 2.
                string strSql = "select [Name] from ImageShowMode where ID < 2 order by ID";

                // Type 0 gives the same ID < 2 set as the default, as do types 3 and 16 below.
                if (bytType == 0)
                {
                    strSql = "select [Name] from ImageShowMode where ID < 2 order by ID";
                }
                else if (bytType == 1)
                {
                    // These ID ranges are the show modes each device type offers. Adding a show
                    // mode row means extending the matching range.
                    strSql = "select [Name] from ImageShowMode where ID > 5 and ID < 17  or ID=33  or ID=35 or ID=36 or ID=37 or ID=48 or ID=49 order by ID";
                }
                else if (bytType == 2)
                {
                    // As in the type 1 query, AND binds before OR, so this selects IDs 6 to 16
                    // plus ID 37.
                    strSql = "select [Name] from ImageShowMode where ID > 5 and ID < 17 or ID=37 order by ID";
                }
                else if (bytType == 3 || bytType == 16)
                {
                    strSql = "select [Name] from ImageShowMode where ID < 2 order by ID";
                }
                else if (bytType == 5)
                {
                    // Type 5 takes every show mode with an ID below 6.
                    strSql = "select [Name] from ImageShowMode where ID < 6 order by ID";
                }
                else if (bytType == 7 || bytType == 10 || bytType == 18)
                {
                    // Types 7, 10 and 18 share IDs 17 to 25 inclusive. Type 11 below takes the
                    // same range plus ID 38.
                    strSql = "select [Name] from ImageShowMode where 17 <= ID and ID <= 25 order by ID";
                }
                else if (bytType == 8)
                {
                    // Type 8 gets IDs 26 to 32, the same show-mode range
                    // ShowButtonStatusListForMPT tests when it marks a picture Type 1.
                    strSql = "select [Name] from ImageShowMode where 26 <= ID and ID <= 32 order by ID";
                }
                else if (bytType == 11)
                {
                    strSql = "select [Name] from ImageShowMode where 17 <= ID and ID <= 25 or ID=38 order by ID";
                }
                else if (bytType == 12)
                {
                    // Type 12 gets IDs 39 to 55 inclusive.
                    strSql = "select [Name] from ImageShowMode where 39 <= ID and ID <= 55 order by ID";
                }

                // Names are read through DbConnString in ID order, which is the order the caller
                // receives.
                OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbConnString);

                while (odr.Read())
                {
                    lsResult.Add(odr.GetValue(0).ToString());
                }
                odr.Close();
            }
            catch
            {
                // Any failure gives an empty list, not null.
                lsResult = new List<string>();
            }

            return lsResult;
        }

        //--显示设备的控制按钮
        public static List<string> ShowButtonList()
        {
            List<string> lsResult = new List<string>();
            try
            {
                string strSql = "select [Name] from ButtonList order by ID";

                // This list is read through SearchAResultSQLDB rather than ExecuteReader, so it
                // comes from whatever source that helper opens. The names come back in ID order.
                OleDbDataReader odr = OledbHelper.SearchAResultSQLDB(strSql);

                while (odr.Read())
                {
                    lsResult.Add(odr.GetValue(0).ToString());
                }
                odr.Close();
            }
            catch
            {
                lsResult = new List<string>();
            }

            return lsResult;
        }

        //--显示设备的控制按钮按钮模式
        public static List<string[]> ShowButtonModeList(string strql)
        {
            // The caller supplies the whole query, and it must return at least two columns. The
            // first two are copied as pairs.
            List<string[]> lsResult = new List<string[]>();
            try
            {
                // The caller's query runs as given, with no parameters, through DbConnString.
                OleDbDataReader odr = OledbHelper.ExecuteReader(strql, OledbHelper.DbConnString);

                while (odr.Read())
                {
                    string[] str = new string[2];
                    // A row with fewer than two columns throws, and the catch then returns an
                    // empty list even if earlier rows were read.
                    str[0] = odr.GetValue(0).ToString();
                    str[1] = odr.GetValue(1).ToString();
                    lsResult.Add(str);
                }
                odr.Close();
            }
            catch
            {
                lsResult = new List<string[]>();
            }

            return lsResult;
        }

        /// <summary>
        /// The lists are queued in a fixed order: names, "width*height", button model and parameter
        /// for Type 1, then ID and name for Type 2. Callers must dequeue them in that same order.
        /// Any other Type gives an empty queue.
        /// </summary>
        public static Queue<List<string>> ShowButtonModeListAry(int Type, int Version)
        {
            Queue<List<string>> lsQueue = new Queue<List<string>>();
            try
            {
                string strSql ="";

                if (Type == 1)
                {
                    // Type 0 rows of ImageForMPTLC for the given version feed these lists.
                    // ShowButtonStatusListForMPLC reads the same table filtered by a caller-chosen
                    // Type.
                    strSql = "select * from ImageForMPTLC where Type=0 and Version=@Version order by ID";
                    List<OleDbParameter> odList = new List<OleDbParameter>();
                    OleDbParameter od = new OleDbParameter("@Version", Version);
                    odList.Add(od);
                    // This reader uses the overload without a connection string, while the Type 2
                    // branch passes DbConnString.
                    OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, odList.ToArray());

                    List<string> strList = new List<string>();
                    List<string> strInfoList = new List<string>();
                    List<string> buttonModelList = new List<string>();
                    List<string> paraList = new List<string>();

                    while (odr.Read())
                    {
                        // The four lists each get one entry per row, so index i in every list
                        // refers to the same row: name from column 3, size from columns 4 and 5,
                        // model from column 2 and parameter from column 8.
                        strList.Add(odr.GetValue(3).ToString());
                        // The size is stored as text, for example "48*32".
                        strInfoList.Add(odr.GetValue(4).ToString() + "*" + odr.GetValue(5).ToString());
                        buttonModelList.Add(odr.GetValue(2).ToString());
                        paraList.Add(odr.GetValue(8).ToString());
                    }
                    odr.Close();

                    // The lists are queued only after the reader finishes, so an exception while
                    // reading leaves the queue empty rather than partly filled.
                    lsQueue.Enqueue(strList);
                    lsQueue.Enqueue(strInfoList);
                    lsQueue.Enqueue(buttonModelList);
                    lsQueue.Enqueue(paraList);
                }
                else if (Type == 2)
                {
                    // Type 2 reads WorkMode IDs 1 to 14 inclusive. Columns 0 and 1 become the two
                    // lists, paired by position.
                    strSql = "select * from WorkMode where ID>=1 and ID<=14 order by ID";

                    OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbConnString);

                    List<string> strList = new List<string>();
                    List<string> strInfoList = new List<string>();

                    while (odr.Read())
                    {
                        strList.Add(odr.GetValue(0).ToString());
                        strInfoList.Add(odr.GetValue(1).ToString());
                    }
                    odr.Close();
                    lsQueue.Enqueue(strList);
                    lsQueue.Enqueue(strInfoList);
                }
            }
            catch
            {

            }

            return lsQueue;
        }

        //--显示设备的图片
        public static List<PicInfo> ShowButtonStatusList(string modeStr, string buttonModeStr)
        {
            List<PicInfo> piList = new List<PicInfo>();
            try
            {
                // The joins turn the two names into IDs, so modeStr must equal an
                // ImageShowMode.Name and buttonModeStr a WorkMode.Name. An unknown name gives an
                // empty list.
                string strSql = "select ImagePosition.ImageName,ImagePosition.Width,ImagePosition.Height,ImagePosition.ImageIndex,ImagePosition.ImagePic,ImagePosition.Index from ImagePosition,ImageShowMode,WorkMode where ImageShowMode.ID=ImagePosition.ShowMode and WorkMode.ID=ImagePosition.WorkMode and ImageShowMode.Name=@ShowMode and WorkMode.Name=@WorkMode order by ImagePosition.Index";

                List<OleDbParameter> od = new List<OleDbParameter>();
                // The ShowMode parameter goes in before WorkMode, matching the placeholder order
                // in the SQL.
                OleDbParameter ld = new OleDbParameter("@ShowMode", modeStr);
                od.Add(ld);
                ld = new OleDbParameter("@WorkMode", buttonModeStr);
                od.Add(ld);

                OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, od.ToArray());

                while (odr.Read())
                {
                    PicInfo pic = new PicInfo();
                    pic.ButtonStatus = odr.GetValue(0).ToString();
                    // Width, height, position and id must all parse as int. One bad row throws,
                    // and the catch discards every row read so far.
                    pic.Width = Convert.ToInt32(odr.GetValue(1).ToString());
                    pic.Height = Convert.ToInt32(odr.GetValue(2).ToString());
                    pic.ImagPosition = Convert.ToInt32(odr.GetValue(3).ToString());
                    // ImgStr is set only when the stored string is non-empty, so PicInfo keeps its
                    // own default for blank rows.
                    if (odr.GetValue(4) != null && odr.GetValue(4).ToString() != "")
                        pic.ImgStr = odr.GetValue(4).ToString();
                    // ImageID comes from ImagePosition.Index, the column AlterPicAddress filters
                    // on as [Index].
                    pic.ImageID = Convert.ToInt32(odr.GetValue(5).ToString());

                    piList.Add(pic);
                }
                odr.Close();
            }
            catch
            {
                piList = new List<PicInfo>();
            }

            return piList;
        }

        //--显示设备的图片
        public static List<PicInfo> ShowButtonStatusListForMPT(string modeStr, string buttonModeStr)
        {
            List<PicInfo> piList = new List<PicInfo>();
            try
            {
                string strSql = "select ImagePositionForMPT.ImageName,ImagePositionForMPT.Width,ImagePositionForMPT.Height,ImagePositionForMPT.ImageIndex,ImagePositionForMPT.ImagePic,ImagePositionForMPT.Index,ImagePositionForMPT.ShowMode,ImagePositionForMPT.WorkMode from ImagePositionForMPT,ImageShowMode,WorkMode where ImageShowMode.ID=ImagePositionForMPT.ShowMode and WorkMode.ID=ImagePositionForMPT.WorkMode and ImageShowMode.Name=@ShowMode and WorkMode.Name=@WorkMode order by ImagePositionForMPT.Index";

                List<OleDbParameter> od = new List<OleDbParameter>();
                OleDbParameter ld = new OleDbParameter("@ShowMode", modeStr);
                od.Add(ld);
                ld = new OleDbParameter("@WorkMode", buttonModeStr);
                od.Add(ld);

                OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, od.ToArray());

                while (odr.Read())
                {
                    PicInfo pic = new PicInfo();
                    // ShowMode and WorkMode come back as the raw IDs the two names were joined to.
                    int intShowMode = Convert.ToInt32(odr.GetValue(6));
                    int intWorkMode = Convert.ToInt32(odr.GetValue(7));
                    // Show modes 26..32 combined with work modes 34..40 mark the picture as Type
                    // 1.
                    if(26<=intShowMode && intShowMode<=32 && 34<=intWorkMode && intWorkMode<=40)
                    {
                        pic.Type = 1;
                    }
                    // Pictures outside those ranges keep whatever Type PicInfo starts with. The
                    // remaining fields map as in ShowButtonStatusList.
                    pic.ButtonStatus = odr.GetValue(0).ToString();
                    pic.Width = Convert.ToInt32(odr.GetValue(1).ToString());
                    pic.Height = Convert.ToInt32(odr.GetValue(2).ToString());
                    pic.ImagPosition = Convert.ToInt32(odr.GetValue(3).ToString());
                    if (odr.GetValue(4) != null && odr.GetValue(4).ToString() != "")
                        pic.ImgStr = odr.GetValue(4).ToString();
                    pic.ImageID = Convert.ToInt32(odr.GetValue(5).ToString());

                    piList.Add(pic);
                }
                odr.Close();
            }
            catch
            {
                piList = new List<PicInfo>();
            }

            return piList;
        }
        public static List<PicInfo> ShowButtonStatusListForMPT2(string modeStr, string buttonModeStr)
        {
            List<PicInfo> piList = new List<PicInfo>();
            try
            {
                // This matches ShowButtonStatusListForMPT, except that it reads ImagePic2 and
                // never sets Type.
                string strSql = "select ImagePositionForMPT.ImageName,ImagePositionForMPT.Width,ImagePositionForMPT.Height,ImagePositionForMPT.ImageIndex,ImagePositionForMPT.ImagePic2,ImagePositionForMPT.Index from ImagePositionForMPT,ImageShowMode,WorkMode where ImageShowMode.ID=ImagePositionForMPT.ShowMode and WorkMode.ID=ImagePositionForMPT.WorkMode and ImageShowMode.Name=@ShowMode and WorkMode.Name=@WorkMode order by ImagePositionForMPT.Index";

                List<OleDbParameter> od = new List<OleDbParameter>();
                OleDbParameter ld = new OleDbParameter("@ShowMode", modeStr);
                od.Add(ld);
                ld = new OleDbParameter("@WorkMode", buttonModeStr);
                od.Add(ld);

                OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, od.ToArray());

                while (odr.Read())
                {
                    PicInfo pic = new PicInfo();
                    pic.ButtonStatus = odr.GetValue(0).ToString();
                    pic.Width = Convert.ToInt32(odr.GetValue(1).ToString());
                    pic.Height = Convert.ToInt32(odr.GetValue(2).ToString());
                    pic.ImagPosition = Convert.ToInt32(odr.GetValue(3).ToString());

                    if (odr.GetValue(4) != null && odr.GetValue(4).ToString() != "")
                        pic.ImgStr = odr.GetValue(4).ToString();
                    pic.ImageID = Convert.ToInt32(odr.GetValue(5).ToString());

                    piList.Add(pic);
                }
                odr.Close();
            }
            catch
            {
                piList = new List<PicInfo>();
            }

            return piList;
        }
        public static List<PicInfo> ShowButtonStatusListForMPT3(string modeStr, string buttonModeStr)
        {
            List<PicInfo> piList = new List<PicInfo>();
            try
            {
                // This variant reads the second set of size columns, and a blank width or height
                // becomes 0 instead of throwing.
                string strSql = "select ImagePositionForMPT.ImageName,ImagePositionForMPT.Width2,ImagePositionForMPT.Height2,ImagePositionForMPT.ImageIndex,ImagePositionForMPT.ImagePic3,ImagePositionForMPT.Index from ImagePositionForMPT,ImageShowMode,WorkMode where ImageShowMode.ID=ImagePositionForMPT.ShowMode and WorkMode.ID=ImagePositionForMPT.WorkMode and ImageShowMode.Name=@ShowMode and WorkMode.Name=@WorkMode order by ImagePositionForMPT.Index";

                List<OleDbParameter> od = new List<OleDbParameter>();
                OleDbParameter ld = new OleDbParameter("@ShowMode", modeStr);
                od.Add(ld);
                ld = new OleDbParameter("@WorkMode", buttonModeStr);
                od.Add(ld);

                OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, od.ToArray());

                while (odr.Read())
                {
                    PicInfo pic = new PicInfo();
                    pic.ButtonStatus = odr.GetValue(0).ToString();

                    // A database null becomes an empty string, which the checks below turn into
                    // "0". Text such as "abc" still throws on conversion.
                    string strWidth = odr.GetValue(1).ToString();
                    string strHeight = odr.GetValue(2).ToString();

                    if (strWidth == null || strWidth.Trim() == "")
                        strWidth = "0";

                    if (strHeight == null || strHeight.Trim() == "")
                        strHeight = "0";

                    pic.Width = Convert.ToInt32(strWidth);
                    pic.Height = Convert.ToInt32(strHeight);
                    pic.ImagPosition = Convert.ToInt32(odr.GetValue(3).ToString());

                    if (odr.GetValue(4) != null && odr.GetValue(4).ToString() != "")
                        pic.ImgStr = odr.GetValue(4).ToString();
                    pic.ImageID = Convert.ToInt32(odr.GetValue(5).ToString());

                    piList.Add(pic);
                }
                odr.Close();
            }
            catch
            {
                piList = new List<PicInfo>();
            }

            return piList;
        }
        public static List<PicInfo> ShowButtonStatusListForMPLC(int WorkMode,int Type,int Version)
        {
            List<PicInfo> piList = new List<PicInfo>();
            try
            {
                // Rows are ordered by ImageIndex. The Type, WorkMode and Version parameters are
                // added in the same order as their placeholders.
                string strSql = "select ImagePosition,ImageName,Width,Height,ImagePic,ImageIndex from ImageForMPTLC where Type=@Type and WorkMode=@WorkMode and Version=@Version order by ImageIndex";

                List<OleDbParameter> od = new List<OleDbParameter>();
                OleDbParameter ld = new OleDbParameter("@Type", Type);
                od.Add(ld);
                ld = new OleDbParameter("@WorkMode", WorkMode);
                od.Add(ld);
                ld = new OleDbParameter("@Version", Version);
                od.Add(ld);

                OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, od.ToArray());

                while (odr.Read())
                {
                    PicInfo pic = new PicInfo();
                    // Position comes from the ImagePosition column, ImageID from ImageIndex and
                    // Remark from ImageName.
                    pic.ImagPosition = Convert.ToInt32(odr.GetValue(0).ToString());
                    pic.Remark = odr.GetValue(1).ToString();
                    pic.Width = Convert.ToInt32(odr.GetValue(2).ToString());
                    pic.Height = Convert.ToInt32(odr.GetValue(3).ToString());
                    // The blob is decoded with Image.FromStream. GDI+ needs the stream to stay
                    // open for the image's lifetime, so the MemoryStream is not disposed.
                    if (odr[4] is byte[])
                    {
                        var data = (byte[])odr[4];
                        System.IO.MemoryStream mem = new System.IO.MemoryStream(data);
                        Image theImage = Image.FromStream(mem);
                        pic.Img = theImage;
                    }
                    pic.ImageID = Convert.ToInt32(odr.GetValue(5).ToString());

                    piList.Add(pic);
                    Debug.WriteLine(pic.Remark);
                }
                odr.Close();
            }
            catch(Exception ex)
            {
                // The exception text goes to the debug output before the empty list is returned.
                Debug.WriteLine(ex.ToString());
                piList = new List<PicInfo>();
            }

            return piList;
        }

        //--显示设备的图片
        public static List<PicInfo> ShowButtonStatusListForMPLC(int WorkMode,int ShowMode,int Type,int ButtonID,int DIndex)
        {
            List<PicInfo> piList = new List<PicInfo>();
            try
            {
                string strSql = "select ImageName,Width,Height,ImagePic,ImageIndex,ImagePosition from ImageListForMPTLC where WorkMode=@WorkMode and ShowMode=@ShowMode and Type=@Type and ButtonID=@ButtonID and DIndex=@DIndex order by ImageIndex";

                List<OleDbParameter> od = new List<OleDbParameter>();
                OleDbParameter ld = new OleDbParameter("@WorkMode", WorkMode);
                od.Add(ld);
                ld = new OleDbParameter("@ShowMode", ShowMode);
                od.Add(ld);
                ld = new OleDbParameter("@Type", Type);
                od.Add(ld);
                ld = new OleDbParameter("@ButtonID", ButtonID);
                od.Add(ld);
                ld = new OleDbParameter("@DIndex", DIndex);
                od.Add(ld);

                // Unlike the three-argument overload, this one reads through DbDataConnString, the
                // same connection Delete uses when it clears ImageListForMPTLC.
                OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString, od.ToArray());

                // When nothing matches, the reader is skipped and the result is an empty list.
                if (odr != null && odr.HasRows == true)
                {
                    while (odr.Read())
                    {
                        PicInfo pic = new PicInfo();
                        // Remark gets the ImageName column here, as in the three-argument
                        // overload.
                        pic.Remark = odr.GetValue(0).ToString();
                        pic.Width = Convert.ToInt32(odr.GetValue(1).ToString());
                        pic.Height = Convert.ToInt32(odr.GetValue(2).ToString());
                        if (odr[3] is byte[])
                        {
                            var data = (byte[])odr[3];
                            System.IO.MemoryStream mem = new System.IO.MemoryStream(data);
                            Image theImage = Image.FromStream(mem);
                            pic.Img = theImage;
                        }
                        // Here column 4 (ImageIndex) becomes ImageID and column 5 becomes the
                        // position, the reverse of the naming in the first overload.
                        pic.ImageID = Convert.ToInt32(odr.GetValue(4).ToString());
                        pic.ImagPosition = Convert.ToInt32(odr.GetValue(5).ToString());

                        piList.Add(pic);
                    }
                    odr.Close();
                }
            }
            catch
            {
                piList = new List<PicInfo>();
            }

            return piList;
        }

        //--获取图片的Char
        public static byte[] GetDataForPicList(int intType, params PicInfo[] picInfos)
        {
            // Each picture's bytes are appended in input order, so the result is the blocks from
            // ImageToByte joined one after another.
            List<byte> lsByte = new List<byte>();

            // For these types, each image's upload index is packed from its page, button and side.
            // The last argument passed to ImageToByte is 2 here and 1 in the other branch.
            if (intType == 7 || intType== 10 || intType==11 || intType == 12 || intType == 18)
            {
                foreach (PicInfo pic in picInfos)
                {
                    // Only mode 20 pictures use the packed page index. Pictures in other modes
                    // pass ImagPosition unchanged.
                    if (pic.Mode == 20)
                    {
                        // intImage stays 0 when SingleorCombin is neither 0 nor 1, so such a
                        // picture is sent with index 0.
                        int intImage = 0;
                        if (pic.SingleorCombin == 0)
                        {
                            if (intType == 11)
                            {
                                // Type 11 fits three button pairs on a page, and odd buttons sit 8
                                // image slots further on. With PageID 1, ButtonID 2 and
                                // ImagPosition 5, the index is 5 + (1*3 + 1)*100 = 405. ButtonID 3
                                // gives 5 + 8 + 400 = 413.
                                if (pic.ButtonID % 2 == 0)
                                    intImage = pic.ImagPosition + (pic.PageID * 3 + pic.ButtonID / 2) * 100;
                                else
                                    intImage = pic.ImagPosition + 8 + (pic.PageID * 3 + pic.ButtonID / 2) * 100;
                            }
                            else
                            {
                                // Two buttons per page, and the right side adds 8. With PageID 1,
                                // ButtonID 1, LeftorRight 1 and ImagPosition 5, the index is 5 +
                                // (2 + 1)*100 + 8 = 313.
                                intImage = (pic.ImagPosition + (pic.PageID * 2 + pic.ButtonID) * 100 + pic.LeftorRight * 8);
                            }
                        }
                        else if (pic.SingleorCombin == 1)
                        {
                            // A combined image ignores LeftorRight, so the same inputs give 5 +
                            // 300 = 305.
                            intImage = (pic.ImagPosition + (pic.PageID * 2 + pic.ButtonID) * 100);
                            
                        }
                        lsByte.AddRange(ImageConvert.ImageToByte(intImage, pic.Img, pic.Width, pic.Height, 2));
                    }
                    else
                    {
                        // A picture in a mode other than 20 with ImagPosition 5 is sent with index
                        // 5.
                        lsByte.AddRange(ImageConvert.ImageToByte(pic.ImagPosition, pic.Img, pic.Width, pic.Height, 2));
                    }
                }
            }
            else
            {
                // Type 8 always yields an empty array, whatever images are passed.
                if (intType == 8)
                    return lsByte.ToArray();

                // Every type other than 7, 8, 10, 11, 12 and 18 lands here.
                foreach (PicInfo pic in picInfos)
                {
                    if (pic.Mode == 1)
                    {
                        // In mode 1, each button takes its own block of 100 slots. ButtonID 2 with
                        // ImagPosition 5 gives 205.
                        lsByte.AddRange(ImageConvert.ImageToByte(pic.ImagPosition + pic.ButtonID * 100, pic.Img, pic.Width, pic.Height, 1));
                    }
                    else
                    {
                        // In modes other than 1 the index is ImagPosition as it stands.
                        lsByte.AddRange(ImageConvert.ImageToByte(pic.ImagPosition, pic.Img, pic.Width, pic.Height, 1));
                    }
                }
            }

            return lsByte.ToArray();
        }

        //--将图片存储至数据库中
        public static void BagPictureToDatabase(int index, params PicInfo[] picInfos)
        {
            try
            {
                foreach (PicInfo pic in picInfos)
                {
                    // Each picture becomes one BagFileList row under the same Index, the key
                    // ShowBagFileForDatabase reads by.
                    string strSql = @"insert into BagFileList([Index],[Mode],[ButtonMode],[ButtonID],[ImageIndex],[ImagePic],[Remark],[Width],[Height],[ButtonModeStr],[ButtonIDStr]) values(@Index,@Mode,@ButtonMode,@ButtonID,@ImageIndex,@ImagePic,@Remark,@Width,@Height,@ButtonModeStr,@ButtonIDStr)";

                    List<OleDbParameter> odList = new List<OleDbParameter>();

                    OleDbParameter od = new OleDbParameter("@Index", index);
                    odList.Add(od);
                    od = new OleDbParameter("@Mode", pic.Mode);
                    odList.Add(od);
                    od = new OleDbParameter("@ButtonMode", pic.ButtonMode);
                    odList.Add(od);
                    od = new OleDbParameter("@ButtonID", pic.ButtonID);
                    odList.Add(od);
                    // ImagPosition is stored in the ImageIndex column, and ShowBagFileForDatabase
                    // maps that column back to ImagPosition.
                    od = new OleDbParameter("@ImageIndex", pic.ImagPosition);
                    odList.Add(od);
                    // The ImgStr text is what gets stored, not the Img object.
                    od = new OleDbParameter("@ImagePic", pic.ImgStr);
                    odList.Add(od);
                    od = new OleDbParameter("@Remark", pic.Remark);
                    odList.Add(od);
                    od = new OleDbParameter("@Width", pic.Width);
                    odList.Add(od);
                    od = new OleDbParameter("@Height", pic.Height);
                    odList.Add(od);
                    if (pic.Mode == 20)
                    {
                        // Mode 20 packs three parts as "page/button/side" and two as
                        // "mode/combine". ShowBagFileForDatabase splits them back on '/' and reads
                        // parts [0]..[2] and [0]..[1]. None of the parts may contain '/', or the
                        // round trip breaks.
                        string strButtonIDStr = pic.PageIDStr + "/" + pic.ButtonIDStr+ "/"+pic.LeftorRightStr;
                        string strButtonModeStr = pic.ButtonModeStr + "/"+pic.SingleorCombinStr;
                        od = new OleDbParameter("@ButtonModeStr", strButtonModeStr);
                        odList.Add(od);
                        od = new OleDbParameter("@ButtonIDStr", strButtonIDStr);
                        odList.Add(od);
                    }
                    else
                    {
                        // In other modes the two strings are stored as they are, with no '/'
                        // packing, and the readers do not split them.
                        od = new OleDbParameter("@ButtonModeStr", pic.ButtonModeStr);
                        odList.Add(od);
                        od = new OleDbParameter("@ButtonIDStr", pic.ButtonIDStr);
                        odList.Add(od);
                    }

                    // A failure on one picture stops the loop and leaves the rows already
                    // inserted.
                    OledbHelper.ExecuteNonQuery(strSql, OledbHelper.DbDataConnString, odList.ToArray());
                }
            }
            catch
            {

            }
        }

        public static int GetDeviceTypeForAddress(string address)
        {
            // If several rows share the address, the type of the first row returned is used.
            string strSql = "select DeviceType from DeviceList where Address=@Address";
            OleDbParameter odp = new OleDbParameter("@Address", address);
            // Returns 0 when the address is not found, because Convert.ToInt32 maps null to 0.
            return Convert.ToInt32(OledbHelper.ExecuteScalar(strSql, OledbHelper.DbDataConnString, odp));
        }

        //--存储图片至文件中
        public static void BagPictureToIni(string fileName, params PicInfo[] picInfos)
        {
            try
            {
                // The INI layout is a [Default] Count value, then sections "1".."Count", one per
                // picture. ShowBagFile reads the same keys back.
                IniReaderWriter irw = new IniReaderWriter(fileName);
                //--写入设备数量
                irw.WriteValue("Default", "Count", picInfos.Length.ToString());

                //--开始设置数据
                int intIndex = 1;
                // Section names are 1-based, matching the loop in ShowBagFile that runs from 1 to
                // Count.
                foreach (PicInfo pic in picInfos)
                {
                    irw.WriteValue(intIndex.ToString(), "Mode", pic.Mode.ToString());
                    irw.WriteValue(intIndex.ToString(), "ButtonMode", pic.ButtonMode.ToString());
                    irw.WriteValue(intIndex.ToString(), "ButtonID", pic.ButtonID.ToString());
                    irw.WriteValue(intIndex.ToString(), "ImageIndex", pic.ImagPosition.ToString());
                    // PicInfo fields not written here, such as Img, PageID and LeftorRight, come
                    // back unset from ShowBagFile.
                    irw.WriteValue(intIndex.ToString(), "Image", pic.ImgStr);
                    irw.WriteValue(intIndex.ToString(), "Width", pic.Width.ToString());
                    irw.WriteValue(intIndex.ToString(), "Height", pic.Height.ToString());
                    irw.WriteValue(intIndex.ToString(), "Remark", pic.Remark);

                    intIndex++;
                }
            }
            catch
            {

            }
        }

        //--读取ini文件中的数据
        public static List<PicInfo> ShowBagFile(string fileName, out int readResult)
        {
            int intResult = 0;
            List<PicInfo> picInfos = new List<PicInfo>();

            try
            {
                //--开始设置数据
                IniReaderWriter irw = new IniReaderWriter(fileName);
                // A missing or non-numeric Count, or any bad field, sets readResult to 1. Pictures
                // read before the failure stay in the returned list.
                int intCuont = int.Parse(irw.ReadValue("Default", "Count"));
                // A Count of 0 or less gives an empty list with readResult 0.
                for (int i = 1; i <= intCuont; i++)
                {
                    PicInfo pic = new PicInfo();

                    pic.Mode = int.Parse(irw.ReadValue(i.ToString(), "Mode"));
                    pic.ButtonMode = int.Parse(irw.ReadValue(i.ToString(), "ButtonMode"));
                    pic.ButtonID = int.Parse(irw.ReadValue(i.ToString(), "ButtonID"));
                    pic.ImagPosition = int.Parse(irw.ReadValue(i.ToString(), "ImageIndex"));
                    // Image and Remark are kept as read, with no parsing step.
                    pic.ImgStr = irw.ReadValue(i.ToString(), "Image");
                    pic.Remark = irw.ReadValue(i.ToString(), "Remark");
                    pic.Width = int.Parse(irw.ReadValue(i.ToString(), "Width"));
                    pic.Height = int.Parse(irw.ReadValue(i.ToString(), "Height"));

                    picInfos.Add(pic);
                }
            }
            catch
            {
                intResult = 1;
            }

            readResult = intResult;
            return picInfos;
        }

        //--从数据库中读取数据
        public static List<PicInfo> ShowBagFileForDatabase(int index, int type, bool isinport)
        {
            List<PicInfo> picInfos = new List<PicInfo>();

            try
            {
                // An import reads columns in a different order from the branches below. Only the
                // type switch decides whether the Str fields and Type are filled.
                if (isinport)
                {
                    string strSql = "select [ImageIndex],[ButtonID],[ButtonMode],[ImagePic],[Remark],[Width],[Height],[Mode] from BagFileList where [Index]=@Index";
                    OleDbParameter od = new OleDbParameter("@Index", index);
                    OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString, od);

                    while (odr.Read())
                    {
                        PicInfo pic = new PicInfo();
                        // Fields are assigned by column number from the select list above, where
                        // ImageIndex is column 0 and ButtonID is column 1.
                        pic.ButtonID = Convert.ToInt32(odr.GetValue(1));
                        pic.ImagPosition = Convert.ToInt32(odr.GetValue(0));
                        pic.ButtonMode = Convert.ToInt32(odr.GetValue(2));
                        pic.ImgStr = odr.GetValue(3).ToString();
                        pic.Remark = odr.GetValue(4).ToString();
                        pic.Width = Convert.ToInt32(odr.GetValue(5));
                        pic.Height = Convert.ToInt32(odr.GetValue(6));
                        pic.Mode = Convert.ToInt32(odr.GetValue(7));
                        // This set, 7, 10, 11, 12 and 18, is the same set of types
                        // GetDataForPicList packs by page.
                        if (type==7 || type==10 || type == 11 || type == 12 || type == 18)
                        {
                            // The remark must contain '_'. The text after the first '_' becomes
                            // the status, and a remark without one throws, which empties the whole
                            // result.
                            pic.ButtonStatus = pic.Remark.Split('_')[1].ToString();
                        }
                        // A remark of "a_b_c" gives the status "b", because only the second piece
                        // of the split is kept.
                        picInfos.Add(pic);
                    }
                    odr.Close();
                }
                else
                {
                    // Types not listed in any branch return an empty list, not an error.
                    if (type == 0 || type == 3 || type == 16 )
                    {
                        // Remark is selected twice, as column 3 for ButtonStatus and as column 8
                        // for Remark, so both fields get the same text.
                        string strSql = "select BagFileList.Mode,BagFileList.ButtonMode,BagFileList.ButtonID,BagFileList.Remark,BagFileList.Width,BagFileList.Height,BagFileList.ImageIndex,BagFileList.ImagePic,BagFileList.Remark from BagFileList where BagFileList.Index=@Index";
                        OleDbParameter od = new OleDbParameter("@Index", index);
                        OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString, od);
                        while (odr.Read())
                        {
                            PicInfo pic = new PicInfo();
                            pic.Mode = Convert.ToInt32(odr.GetValue(0));
                            pic.ButtonMode = Convert.ToInt32(odr.GetValue(1));
                            pic.ButtonID = Convert.ToInt32(odr.GetValue(2));
                            pic.ButtonStatus = odr.GetValue(3).ToString();
                            pic.Width = Convert.ToInt32(odr.GetValue(4));
                            pic.Height = Convert.ToInt32(odr.GetValue(5));
                            pic.ImagPosition = Convert.ToInt32(odr.GetValue(6));
                            pic.ImgStr = odr.GetValue(7).ToString();
                            pic.Remark = odr.GetValue(8).ToString();
                            picInfos.Add(pic);
                        }
                        odr.Close();
                    }
                    else if(type==5)
                    {
                        // Type 5 runs the same query and mapping as types 0, 3 and 16.
                        string strSql = "select BagFileList.Mode,BagFileList.ButtonMode,BagFileList.ButtonID,BagFileList.Remark,BagFileList.Width,BagFileList.Height,BagFileList.ImageIndex,BagFileList.ImagePic,BagFileList.Remark from BagFileList where BagFileList.Index=@Index";
                        OleDbParameter od = new OleDbParameter("@Index", index);
                        OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString, od);
                        while (odr.Read())
                        {
                            PicInfo pic = new PicInfo();
                            pic.Mode = Convert.ToInt32(odr.GetValue(0));
                            pic.ButtonMode = Convert.ToInt32(odr.GetValue(1));
                            pic.ButtonID = Convert.ToInt32(odr.GetValue(2));
                            pic.ButtonStatus = odr.GetValue(3).ToString();
                            pic.Width = Convert.ToInt32(odr.GetValue(4));
                            pic.Height = Convert.ToInt32(odr.GetValue(5));
                            pic.ImagPosition = Convert.ToInt32(odr.GetValue(6));
                            pic.ImgStr = odr.GetValue(7).ToString();
                            pic.Remark = odr.GetValue(8).ToString();
                            picInfos.Add(pic);
                        }
                        odr.Close();
                    }
                    else if(type == 7 || type == 8 || type == 10 || type == 18)
                    {
                        // These types also select ButtonModeStr and ButtonIDStr as columns 9 and
                        // 10. Only mode 20 rows use them.
                        string strSql = "select BagFileList.Mode,BagFileList.ButtonMode,BagFileList.ButtonID,BagFileList.Remark,BagFileList.Width,BagFileList.Height,BagFileList.ImageIndex,BagFileList.ImagePic,BagFileList.Remark,BagFileList.ButtonModeStr,BagFileList.ButtonIDStr from BagFileList where BagFileList.Index=@Index";
                        OleDbParameter od = new OleDbParameter("@Index", index);
                        OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString, od);
                        while (odr.Read())
                        {
                            PicInfo pic = new PicInfo();
                            // Type 8 packs are marked Type 1 and types 11/12 are marked Type 2.
                            // This matches the Type 1 that ShowButtonStatusListForMPT sets for
                            // show modes 26..32.
                            if(type==8)
                            {
                                pic.Type = 1;
                            }
                            pic.Mode = Convert.ToInt32(odr.GetValue(0));
                            pic.ButtonMode = Convert.ToInt32(odr.GetValue(1));
                            pic.ButtonID = Convert.ToInt32(odr.GetValue(2));
                            pic.ButtonStatus = odr.GetValue(3).ToString();
                            pic.Width = Convert.ToInt32(odr.GetValue(4));
                            pic.Height = Convert.ToInt32(odr.GetValue(5));
                            pic.ImagPosition = Convert.ToInt32(odr.GetValue(6));
                            pic.ImgStr = odr.GetValue(7).ToString();
                            pic.Remark = odr.GetValue(8).ToString();
                            if(pic.Mode== 20)
                            {
                                // These strings must be in the '/' layout BagPictureToDatabase
                                // writes. A short string throws, and the catch then returns an
                                // empty list for the whole pack.
                                string strButtonModeStr = odr.GetValue(9).ToString();
                                string strButtonIDStr = odr.GetValue(10).ToString();

                                // For ButtonIDStr "1/2/0" this gives page "1", button "2" and side
                                // "0". ButtonModeStr "3/1" gives "3" and "1".
                                pic.PageIDStr = strButtonIDStr.Split('/')[0].ToString();
                                pic.ButtonIDStr = strButtonIDStr.Split('/')[1].ToString();
                                pic.LeftorRightStr = strButtonIDStr.Split('/')[2].ToString();
                                pic.ButtonModeStr = strButtonModeStr.Split('/')[0].ToString();
                                pic.SingleorCombinStr = strButtonModeStr.Split('/')[1].ToString();
                            }
                            
                            picInfos.Add(pic);
                        }
                        odr.Close();
                    }
                    else if(type == 11 || type == 12)
                    {
                        // The query and mapping match the branch above. Only the Type tag differs.
                        string strSql = "select BagFileList.Mode,BagFileList.ButtonMode,BagFileList.ButtonID,BagFileList.Remark,BagFileList.Width,BagFileList.Height,BagFileList.ImageIndex,BagFileList.ImagePic,BagFileList.Remark,BagFileList.ButtonModeStr,BagFileList.ButtonIDStr from BagFileList where BagFileList.Index=@Index";
                        OleDbParameter od = new OleDbParameter("@Index", index);
                        OleDbDataReader odr = OledbHelper.ExecuteReader(strSql, OledbHelper.DbDataConnString, od);
                        while (odr.Read())
                        {
                            PicInfo pic = new PicInfo();
                            // Every row of a type 11 or 12 pack is tagged Type 2, whatever its
                            // mode.
                            pic.Type = 2;
                            pic.Mode = Convert.ToInt32(odr.GetValue(0));
                            pic.ButtonMode = Convert.ToInt32(odr.GetValue(1));
                            pic.ButtonID = Convert.ToInt32(odr.GetValue(2));
                            pic.ButtonStatus = odr.GetValue(3).ToString();
                            pic.Width = Convert.ToInt32(odr.GetValue(4));
                            pic.Height = Convert.ToInt32(odr.GetValue(5));
                            pic.ImagPosition = Convert.ToInt32(odr.GetValue(6));
                            pic.ImgStr = odr.GetValue(7).ToString();
                            pic.Remark = odr.GetValue(8).ToString();
                            if (pic.Mode == 20)
                            {
                                string strButtonModeStr = odr.GetValue(9).ToString();
                                string strButtonIDStr = odr.GetValue(10).ToString();

                                pic.PageIDStr = strButtonIDStr.Split('/')[0].ToString();
                                pic.ButtonIDStr = strButtonIDStr.Split('/')[1].ToString();
                                pic.LeftorRightStr = strButtonIDStr.Split('/')[2].ToString();
                                pic.ButtonModeStr = strButtonModeStr.Split('/')[0].ToString();
                                pic.SingleorCombinStr = strButtonModeStr.Split('/')[1].ToString();
                            }

                            picInfos.Add(pic);
                        }
                        odr.Close();
                    }
                }
            }
            catch
            {
                picInfos = new List<PicInfo>();
            }

            return picInfos;
        }

        /// <summary>
        /// The DeviceType value is read as hexadecimal text, so "1A" gives 26. Any failure,
        /// including a missing row, gives 0.
        /// </summary>
        public static int GetStartAddressForAddress(int deviceID)
        {
            int intReslut = 0;
            try
            {
                string strSql = @"select DeviceType.StartAddress from DeviceType where DeviceType.ID=@deviceID";
                // deviceID is passed as text, and the database compares it with the ID column.
                OleDbParameter od = new OleDbParameter("@deviceID", deviceID.ToString());


                // This lookup takes no connection string, like the type-name lookups. A null or
                // non-hex value lands in the catch and gives 0.
                intReslut = Convert.ToInt32(OledbHelper.ExecuteScalar(strSql, od).ToString(), 16);
            }
            catch
            {
                intReslut = 0;
            }

            return intReslut;
        }
    }
}
