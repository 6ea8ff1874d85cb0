/*
 * Describes one offline device type loaded from OFFLineDeviceTypeList, with language-dependent
 * display text and a Checked/Count selection state that notifies listeners. The loader fills the
 * shared CsConst.myOffLineDeviceList. Callers subscribe to CheckChangeEvent on items to react
 * whenever Checked or Count is set. Clone gives a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CommonUserControl;

namespace DeviceCommon
{
    [Serializable]
    public class OffLineDeviceType
    {
        /// <summary>
        /// MemberwiseClone copies every field, including the CheckChangeEvent delegate, so the copy
        /// notifies the same subscribers as the original.
        /// </summary>
        public OffLineDeviceType Clone()
        {
            return (OffLineDeviceType)this.MemberwiseClone();
        }
        public int DeviceType { get; set; }

        /// <summary>
        /// LanguageID 0 gives ModelEng, 1 gives Model, and any other value gives an empty string;
        /// Describe and strDeviceFunction follow the same rule.
        /// </summary>
        public string CurrentModel
        {
            get
            {
                string strTmp = "";
                if (ControlCommonCscont.LanguageID == 0) strTmp = ModelEng; else if (ControlCommonCscont.LanguageID == 1) strTmp = Model;

                return strTmp;
            }
        }
        public string Model { get; set; }
        public string ModelEng { get; set; }

        public string Describe
        {
            get
            {
                string strTmp = "";
                if (ControlCommonCscont.LanguageID == 0) strTmp = DescribeInEng; else if (ControlCommonCscont.LanguageID == 1) strTmp = DescribeInChn;

                return strTmp;
            }
        }
        public string DescribeInChn { get; set; }
        public string DescribeInEng { get; set; }
        public string strDeviceType { get; set; }
        public string strDeviceTypeEng { get; set; }

        public string strDeviceFunction
        {
            get
            {
                string strTmp = "";
                if (ControlCommonCscont.LanguageID == 0) strTmp = strDeviceTypeEng; else if (ControlCommonCscont.LanguageID == 1) strTmp = strDeviceType;
                return strTmp;
            }
        }
        public string FunctionDescri { get; set; }
        public string FunctionDescriEng { get; set; }
        public int FunctionType { get; set; }
        public int OrderIndex { get; set; }
        private int _Count = 0;
        public int Count
        {
            get
            {
                return _Count;
            }
            // Setting Count raises CheckChangeEvent with the current Checked value, not the count,
            // so listeners must read sender.Count themselves.
            set
            {
                _Count = value;
                if (CheckChangeEvent != null)
                    CheckChangeEvent(this, _Checked);
            }
        }

        private bool _Checked = false;
        public bool Checked
        {
            get
            {
                return _Checked;
            }
            // The event fires on every assignment, even when the value does not change.
            set
            {
                _Checked = value;

                if (CheckChangeEvent != null)
                    CheckChangeEvent(this, _Checked);
            }
        }

        public delegate void CheckChangeHandle(OffLineDeviceType sender, bool isChecked);
        public event CheckChangeHandle CheckChangeEvent;

        public bool FunctionExtend { get; set; }

        /// <summary>
        /// Stays "Device" until a value is assigned.
        /// </summary>
        private string _DeviceImageHint = "Device";
        public string DeviceImageHint
        {
            get
            {
                return _DeviceImageHint;
            }
            set
            {
                _DeviceImageHint = value;
            }

        }

        public string HardwareVersion { get; set; }
        public static void LoadDeviceTypeListFromDatabaseToPublicClass()
        {
            // The list is reset before the query so a failed query leaves it empty; the query has
            // no ORDER BY, so item order is whatever the database returns.
            CsConst.myOffLineDeviceList = new List<OffLineDeviceType>();
            try
            {
                string strSQL = string.Format("select * from OFFLineDeviceTypeList");
                System.Data.DataSet ds = DataModule.SearchResultsSQLDB(strSQL);
                CsConst.myOffLineDeviceList = DataTableHelper.ToDataList<OffLineDeviceType>(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
    }
}
