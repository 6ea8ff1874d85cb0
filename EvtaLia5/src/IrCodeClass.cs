/*
 * Moves infrared code data between an OleDb database, WinForms controls and user validation.
 * Channel save types come from the IRCodeType table through DbConnString, fill a ComboBox by name,
 * and map back to an ID by name. Per-device code lists live in IrCodeList, which is read and
 * written through DbDataConnString and keyed by DeviceIndex. CheckIRIDValue tests an ID and code
 * length against per-thermostat limits and shows its own error dialog, so callers only need its
 * bool. Saving a whole list replaces every row of the device inside one transaction, while the
 * single-item overload only appends.
 */
using EvtaLia._5;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace EvtaLia._5
{
    internal class IrCodeClass
    {
        /// <summary>
        /// The integer overload formats the ID with ToString and hands off to the string overload.
        /// </summary>
        public static string IrIDToStr(int irID, string irIDStrValue)
        {
            return IrIDToStr(irID.ToString(), irIDStrValue);
        }
        /// <summary>
        /// The prefix goes first, so irID "7" with irIDStrValue "IR" gives "IR7".
        /// </summary>
        public static string IrIDToStr(string irID, string irIDStrValue)
        {
            return irIDStrValue + irID;
        }
        /// <summary>
        /// 获取红外通道保存类型
        /// </summary>
        /// <returns>List<IRCodeType></returns>
        public static List<IRCodeType> GetIRCodeType()
        {
            List<IRCodeType> list = new List<IRCodeType>();
            // Ordering by ID fixes the sequence in which types appear in the list and, after
            // AddIRTypeToCombobox, in the ComboBox.
            string strsql = "select ID,IRName,Remark from IRCodeType order by ID";
            // The type table is read through DbConnString, not the DbDataConnString used for the
            // code lists below.
            OleDbDataReader dbReader = OledbHelper.ExecuteReader(strsql, OledbHelper.DbConnString, (OleDbParameter[])null);
            while (dbReader.Read())
            {
                IRCodeType irType = new IRCodeType();
                irType.ID = Convert.ToInt32(dbReader.GetValue(0));
                irType.Name = dbReader.GetValue(1).ToString();
                // The remark is trimmed and then gets one trailing space, so an empty remark
                // becomes " ".
                irType.Remark = dbReader.GetValue(2).ToString().Trim() + " ";
                list.Add(irType);
            }
            // The list is returned whether or not any rows were read, and is empty when the table
            // has none.
            dbReader.Close();
            return list;
        }
        /// <summary>
        /// 根据类型名称名称返回对应的ID数值
        /// </summary>
        /// <returns>int</returns>
        public int GetIRIDForName(string name)
        {
            try
            {
                string strsql = "select ID from IRCodeType where IRName=@Name";
                OleDbParameter dbpra = new OleDbParameter("@Name", name);
                // ExecuteScalar yields null when no row matches, and Convert.ToInt32(null) gives
                // 0.
                object value = OledbHelper.ExecuteScalar(strsql, dbpra);
                return Convert.ToInt32(value);
            }
            catch
            {
                // A DBNull ID or any database error also lands here, so 0 means both "not found"
                // and "failed", and callers cannot tell them apart.
                return 0;
            }
        }
        /// <summary>
        /// 将红外编码通道保存名称添加到ComboBox中去
        /// </summary>
        /// <param name="cbo">ComboBox控件对象</param>
        /// <param name="codeTypes">List<IRCodeType></param>
        public static void AddIRTypeToCombobox(ComboBox cbo, List<IRCodeType> codeTypes)
        {
            // The box is cleared before the null check, so a null list leaves an empty box rather
            // than stale items.
            cbo.Items.Clear();
            if (codeTypes == null)
                return;
            foreach (IRCodeType irc in codeTypes)
            {
                // Only the name is stored, in list order, so ComboBox index i matches
                // codeTypes[i].
                cbo.Items.Add(irc.Name);
            }
            if (cbo.Items.Count > 0)
            {
                // After Clear the index is -1, so setting 0 changes the selection and raises
                // SelectedIndexChanged.
                cbo.SelectedIndex = 0;
            }
           
        }
        /// <summary>
        /// 判断红外ID范围是否正确
        /// </summary>
        /// <param name="codeType">通道类型</param>
        /// <param name="codeLength">信号长度</param>
        /// <param name="idValue">ID大小</param>
        /// <param name="deviceType">温控器类型 1：EIB温控器2.0  4：485温控器  17：DALI485温控器</param>
        /// <returns>true 正确 false 错误</returns>
        public static bool CheckIRIDValue(int codeType, int codeLength, int idValue, int deviceType)
        {
            // The flag starts true, so any deviceType other than 1, 4 or 17 skips every check and
            // returns true without a message.
            bool IsValue = true;
            if (deviceType == 1)
            {
                if (codeType == 0)
                {
                    // Type 0 on deviceType 1 uses three ID bands with growing length limits: IDs
                    // 1–50 allow up to 100, 51–100 up to 200, and 101–150 up to 400. For example,
                    // ID 60 with length 250 falls in the second band and fails, and ID 0 or 151
                    // fails whatever its length.
                    if (idValue <= 50 && idValue >= 1)
                    {
                        if (codeLength > 100)
                            IsValue = false;
                    }
                    else if (idValue <= 100 && idValue >= 51)
                    {
                        if (codeLength > 200)
                            IsValue = false;
                    }
                    else if (idValue <= 150 && idValue >= 101)
                    {
                        if (codeLength > 400)
                            IsValue = false;
                    }  
                    else
                    {
                        IsValue = false;
                    }
                }
                else if (codeType == 1)
                {
                    // Type 1 accepts IDs 1–500 with a code length up to 1000.
                    if (idValue >= 1 && idValue <= 500)
                    {
                        if (codeLength > 1000)
                            IsValue = false;
                    }
                    else
                        IsValue = false;
                }
                else
                {
                    IsValue = false;
                }
                // The dialog text joins seven message lines from the IRCodeErrorInfo section of
                // iniOthers, separated by newlines.
                if (!IsValue)
                {
                    //从资源文件中读
                    string StrSectionA = "IRCodeErrorInfo";
                    string Str="";

                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00000") + Environment.NewLine;
                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00001") + Environment.NewLine;
                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00002") + Environment.NewLine;
                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00003") + Environment.NewLine;
                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00004") + Environment.NewLine;
                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00005") + Environment.NewLine;
                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00006");
                    MessageBox.Show(Str, PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    

                }
            }
            else if(deviceType== 4 || deviceType == 17)
            {
                //485和DALI485温控器
                if (codeType == 0)
                {
                    // For these thermostats the length limit is a flat 1000 for both channel
                    // types, and only the ID ceiling differs: 150 for type 0 and 810 for type 1.
                    // For example, type 1 with ID 800 and length 900 passes, while ID 811 fails.
                    if (idValue>150 || idValue==0)
                        IsValue = false;
                    if (codeLength > 1000)
                        IsValue = false;
                }
                else if (codeType == 1)
                {
                    if (idValue > 810 || idValue == 0)
                        IsValue = false;
                    if (codeLength > 1000)
                        IsValue = false;
                }
                else
                {
                    IsValue = false;
                }
                if (!IsValue)
                {
                    // This uses the same section as above but builds a shorter four-line message
                    // from a different set of keys.
                    string StrSectionA = "IRCodeErrorInfo";
                    string Str = "";

                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00000") + Environment.NewLine;
                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00001") + Environment.NewLine;
                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00008") + Environment.NewLine;
                    Str += PublicVariable.iniOthers.ReadValue(StrSectionA, "00007");
                   
                    MessageBox.Show(Str, PublicVariable.StrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // When false is returned the dialog has already been shown, so callers should not
            // report the error again.
            return IsValue;
        }
        /// <summary>
        /// 从数据库中读红外列表
        /// </summary>
        /// <param name="deviceIndex"> 设备的Index号</param>
        /// <returns>List<IrCodeValue></returns>
        public static List<IrCodeValue> ReadIRCodeListForDB(int deviceIndex)
        {
            List<IrCodeValue> irCodeLs = new List<IrCodeValue>();
            // No ORDER BY is given, so rows come back in whatever order the database yields.
            string strsql = "select IrType,IrID,IrRemark,IrCode from IrCodeList where DeviceIndex=@Index";
            OleDbParameter dbpra = new OleDbParameter("@Index", deviceIndex);
            OleDbDataReader dbReader = OledbHelper.ExecuteReader(strsql, OledbHelper.DbDataConnString, dbpra);
            while (dbReader.Read())
            {
                IrCodeValue irc = new IrCodeValue();
                irc.Type =Convert.ToInt32(dbReader.GetValue(0));
                irc.ID = Convert.ToInt32(dbReader.GetValue(1));
                // The remark is kept as stored, while the code is trimmed of surrounding
                // whitespace.
                irc.Remark = dbReader.GetValue(2).ToString();
                irc.Code = dbReader.GetValue(3).ToString().Trim();
                irCodeLs.Add(irc);
            }
            dbReader.Close();
            return irCodeLs;
           
        }
        /// <summary>
        /// 将红外列表保存到数据库（调此方法会先把同一配置号下的所有IR代码删除，再加入新的IR代码）
        /// </summary>
        /// <param name="irCodeValues">List<IrCodeValue></param>
        /// <param name="deviceIndex">设备Index号</param>
        public static bool SaveIRCodeListToDB(List<IrCodeValue> irCodeValues, int deviceIndex)
        {
            try
            {
                // One connection and transaction cover the delete and every insert. The using
                // blocks dispose both, and a transaction disposed without Commit is rolled back.
                using (OleDbConnection conn = new OleDbConnection(OledbHelper.DbDataConnString))
                {
                conn.Open();
                using (OleDbTransaction tran = conn.BeginTransaction())
                {
                string strsql = "delete from IrCodeList where DeviceIndex=@Index";
                OleDbParameter dbpra = new OleDbParameter("@Index", deviceIndex);
                OledbHelper.ExecuteNonQuery(strsql, conn, tran, dbpra);
                // A null or empty list still commits the delete, which clears all codes of the
                // device and reports success.
                if (irCodeValues == null || irCodeValues.Count == 0)
                {
                    tran.Commit();
                    return true;
                }
                // The delete and all inserts share one transaction; if any fails, nothing is
                // committed and the old rows stay.
                foreach(IrCodeValue irc in irCodeValues)
                {
                  // OleDb binds parameters by position, not by name, so the Add order below must
                  // follow the column order in the VALUES list.
                  strsql = "insert into IrCodeList(DeviceIndex,IrType,IrID,IrRemark,IrCode) values(@DeviceIndex,@IrType,@IrID,@IrRemark,@IrCode)";
                  List<OleDbParameter> dbpras =new  List<OleDbParameter>();
                  dbpra = new OleDbParameter("@DeviceIndex", deviceIndex);
                  dbpras.Add(dbpra);
                  dbpra = new OleDbParameter("@IrType", irc.Type);
                  dbpras.Add(dbpra);
                  dbpra = new OleDbParameter("@IrID", irc.ID);
                  dbpras.Add(dbpra);
                  dbpra = new OleDbParameter("@IrRemark", irc.Remark);
                  dbpras.Add(dbpra);
                  dbpra = new OleDbParameter("@IrCode", irc.Code);
                  dbpras.Add(dbpra);
                  OledbHelper.ExecuteNonQuery(strsql, conn, tran, dbpras.ToArray());
                }
                tran.Commit();
                return true;
                }
                }
            }
            catch
            {
                // Any failure, including opening the connection, is reported only as false, and
                // the exception is discarded.
                return false;
            }
            finally
            {

            }

        }


        /// <summary>
        /// Appends one row without deleting existing ones or using a transaction, so saving an ID
        /// that the device already has adds a second row unless the table forbids it.
        /// </summary>
        public static bool SaveIRCodeListToDB(IrCodeValue irCodeValues, int deviceIndex)
        {
            try
            {
                // A null item counts as nothing to save and returns true.
                if(irCodeValues==null)
                    return true;
                    string strsql = "insert into IrCodeList(DeviceIndex,IrType,IrID,IrRemark,IrCode) values(@DeviceIndex,@IrType,@IrID,@IrRemark,@IrCode)";
                    List<OleDbParameter> dbpras = new List<OleDbParameter>();
                    OleDbParameter dbpra = new OleDbParameter("@DeviceIndex", deviceIndex);
                    dbpras.Add(dbpra);
                    dbpra = new OleDbParameter("@IrType", irCodeValues.Type);
                    dbpras.Add(dbpra);
                    dbpra = new OleDbParameter("@IrID", irCodeValues.ID);
                    dbpras.Add(dbpra);
                    dbpra = new OleDbParameter("@IrRemark", irCodeValues.Remark);
                    dbpras.Add(dbpra);
                    dbpra = new OleDbParameter("@IrCode", irCodeValues.Code);
                    dbpras.Add(dbpra);
                    // The insert runs on its own connection from DbDataConnString rather than in a
                    // shared transaction.
                    OledbHelper.ExecuteNonQuery(strsql, OledbHelper.DbDataConnString, dbpras.ToArray());
                
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {

            }

        }

        /// <summary>
        /// 从数据库中删除红外列表（删除ID配置号下的红外指令）
        /// </summary>
        /// <param name="deviceIndex">设备Index号</param>
        public static void DeleteIRCodeListToDB(int deviceIndex)
        {
            try
            {
                // Removes every IrCodeList row for the device, outside any transaction.
                string strsql = "delete from IrCodeList where DeviceIndex=@Index";
                OleDbParameter dbpra = new OleDbParameter("@Index", deviceIndex);
                // Errors are swallowed and the method returns nothing, so the caller never learns
                // that a delete failed.
                OledbHelper.ExecuteNonQuery(strsql, OledbHelper.DbDataConnString, dbpra);
             
            }
            catch
            {
               
            }
            
        }
       
    }
}
