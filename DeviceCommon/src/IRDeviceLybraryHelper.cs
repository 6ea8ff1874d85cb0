/*
 * Loads the infrared brand, code and key-definition tables from the database into shared CsConst
 * lists, then links each brand row to its code rows. Each loader first replaces its list with an
 * empty one, so a failed query leaves an empty list rather than old rows.
 * GetIRDeviceLirbraryCodesList reads both myIRDeviceLibraryTable and myIRDeviceLibraryCodeTable,
 * so both loaders must run before it. It builds each brand's CodesIndexList from indices parsed
 * out of ModelName. The Current* properties pick Chinese or English text from
 * ControlCommonCscont.LanguageID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CommonUserControl;
using Newtonsoft.Json;

namespace DeviceCommon
{
    [Serializable]
    public class IRDeviceLibraryTable
    {
        public int ID { get; set; }
        public int DIndex { get; set; }
        public string Remark { get; set; }
        public string ModelName { get; set; }
        public string RemarkEng { get; set; }

        /// <summary>
        /// Returns Remark when LanguageID is 1 and RemarkEng for every other value.
        /// </summary>
        public string CurrentRemark
        {
            get
            {
                string tmp = RemarkEng;
                if (ControlCommonCscont.LanguageID == 1)
                {
                    tmp = Remark;
                }
                return tmp;
            }
        }

        public static void LoadIRDeviceLibraryTableFormDatabase()
        {
            CsConst.myIRDeviceLibraryTable = new List<IRDeviceLibraryTable>();

            try
            {
                string strSQL = string.Format("select * from dbNewIBrand order by ID");
                System.Data.DataSet ds = DataModule.SearchResultsSQLDB(strSQL);
                // A null result is replaced with an empty list so callers can iterate without a
                // null check; if the query or conversion throws, the empty list set above remains.
                CsConst.myIRDeviceLibraryTable = DataTableHelper.ToDataList<IRDeviceLibraryTable>(ds.Tables[0]);
                if (CsConst.myIRDeviceLibraryTable == null)
                    CsConst.myIRDeviceLibraryTable = new List<IRDeviceLibraryTable>();

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }



        #region  红外设备
        /// <summary>
        /// Filled only by GetIRDeviceLirbraryCodesList; each entry is a new object holding the
        /// matching code row's ID, DIndex and Codes.
        /// </summary>
        public List<IRDeviceLibraryCodeTable> CodesIndexList = new List<IRDeviceLibraryCodeTable>();


        public static void GetIRDeviceLirbraryCodesList()
        {
            try
            {
                for (int i = 0; i < CsConst.myIRDeviceLibraryTable.Count; i++)
                {
                   
                    CsConst.myIRDeviceLibraryTable[i].CodesIndexList = new List<IRDeviceLibraryCodeTable>();
                    string strTmp = CsConst.myIRDeviceLibraryTable[i].ModelName;
                    // Keeps the text after the first '{' up to the next '}'; for ModelName "X{a,
                    // 3, 5}" this yields "a, 3, 5". A name with no '{' throws here, and the catch
                    // below then ends the whole loop, leaving later rows untouched.
                    strTmp = strTmp.Split('{')[1].Trim();
                    strTmp = strTmp.Split('}')[0].Trim();

                    string[] strTmpList = strTmp.Split(',');
                    for (int j = 0; j < strTmpList.Length; j++)
                    {
                        // The first comma-separated entry is skipped; in the example above "a" is
                        // ignored and 3 and 5 are looked up.
                        if (j > 0)
                        {
                            string strItem = strTmpList[j].Trim();
                            if (strItem != null && strItem.Trim() != "")
                            {

                                // A non-numeric entry throws FormatException, which likewise stops
                                // processing of this and all later rows.
                                int intTmp = Convert.ToInt32(strItem);
                                // An index with no code row for the same brand ID is skipped
                                // silently; when several rows match, the Codes of the first one in
                                // the list is used.
                                if (CsConst.myIRDeviceLibraryCodeTable.Where(p => p.ID == CsConst.myIRDeviceLibraryTable[i].ID && p.DIndex == intTmp).Count() > 0)
                                {
                                    IRDeviceLibraryCodeTable tmp = new IRDeviceLibraryCodeTable();
                                    tmp.ID = CsConst.myIRDeviceLibraryTable[i].ID;
                                    tmp.DIndex = intTmp;
                                    tmp.Codes = CsConst.myIRDeviceLibraryCodeTable.Where(p => p.ID == CsConst.myIRDeviceLibraryTable[i].ID && p.DIndex == intTmp).FirstOrDefault().Codes;
                                    CsConst.myIRDeviceLibraryTable[i].CodesIndexList.Add(tmp);
                                }
                            }

                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

        }


        #endregion
    }


    [Serializable]
    public class IRDeviceLibraryCodeTable
    {
        public int ID { get; set; }
        public int DIndex { get; set; }
        public string Codes { get; set; }



        /// <summary>
        /// Same pattern as the brand loader, filling myIRDeviceLibraryCodeTable, which
        /// GetIRDeviceLirbraryCodesList searches by ID and DIndex.
        /// </summary>
        public static void LoadIRDeviceLibraryCodeTableFormDatabase()
        {
            CsConst.myIRDeviceLibraryCodeTable = new List<IRDeviceLibraryCodeTable>();

            try
            {
                string strSQL = string.Format("select * from dbNewICode order by ID");
                System.Data.DataSet ds = DataModule.SearchResultsSQLDB(strSQL);
                CsConst.myIRDeviceLibraryCodeTable = DataTableHelper.ToDataList<IRDeviceLibraryCodeTable>(ds.Tables[0]);
                if (CsConst.myIRDeviceLibraryCodeTable == null)
                    CsConst.myIRDeviceLibraryCodeTable = new List<IRDeviceLibraryCodeTable>();

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
    }


    public class IRDeviceLirbraryKeyDefine
    {
        public int Index { get; set; }
        public int DeviceID { get; set; }
        public string Remark { get; set; }
        public int KeyID { get; set; }
        /// <summary>
        /// Returns Chinese when LanguageID is 1 and English otherwise.
        /// </summary>
        public string CurrentName
        {
            get
            {
                string strTmp = English;
                if (ControlCommonCscont.LanguageID == 1)
                {
                    strTmp = Chinese;
                }

                return strTmp;
            }
        }
        public string Chinese { get; set; }
        public string English { get; set; }

        /// <summary>
        /// Rows arrive ordered by DeviceID; a null or failed result leaves an empty list, as in the
        /// other loaders.
        /// </summary>
        public static void LoadIRDeviceLirbraryKeyDefineFormDatabase()
        {
            CsConst.myIRDeviceLirbraryKeyDefine = new List<IRDeviceLirbraryKeyDefine>();

            try
            {
                string strSQL = string.Format("select * from dbNewIRKeyDefine order by DeviceID");
                System.Data.DataSet ds = DataModule.SearchResultsSQLDB(strSQL);
                CsConst.myIRDeviceLirbraryKeyDefine = DataTableHelper.ToDataList<IRDeviceLirbraryKeyDefine>(ds.Tables[0]);
                if (CsConst.myIRDeviceLirbraryKeyDefine == null)
                    CsConst.myIRDeviceLirbraryKeyDefine = new List<IRDeviceLirbraryKeyDefine>();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
    }

}
