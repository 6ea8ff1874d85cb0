/*
 * Maps rows of the defKeyFunType table to objects that carry a key function type code and its
 * Chinese and English notes. LoadTargetControlType replaces the global
 * CsConst.TargetControlTypeList with all rows ordered by KeyFunType. strCurrent picks the note
 * that matches the current interface language.
 */
using CommonUserControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// 目标类型在状态机表
    /// </summary>
    [Serializable]
    public class TargetControlType
    {
        public byte KeyFunType { get; set; }
        public string NoteInChn { get; set; }
        public string NoteInEng { get; set; }
        /// <summary>
        /// LanguageID 0 returns the English note, 1 the Chinese note, and any other value returns
        /// an empty string.
        /// </summary>
        public string strCurrent
        {
            get
            {
                string str = "";

                if (ControlCommonCscont.LanguageID == 0)

                    str = NoteInEng;
                else if (ControlCommonCscont.LanguageID == 1)
                    str = NoteInChn;
                return str;
            }
        }
        public static void LoadTargetControlType()
        {
            // The list is replaced first, so a failing query leaves an empty list rather than the
            // previous contents or null.
            CsConst.TargetControlTypeList = new List<TargetControlType>();
            try
            {
                string strsql = string.Format("select * from defKeyFunType " + "order by KeyFunType");
                DataSet ds = DataModule.SearchResultsSQLDB(strsql);
                // Columns of the first result table are converted into TargetControlType objects
                // by DataTableHelper.ToDataList.
                CsConst.TargetControlTypeList = DataTableHelper.ToDataList<TargetControlType>(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                // Errors go only to debug output and are not rethrown, so a caller cannot tell an
                // empty table from a failed load.
                Debug.WriteLine(ex.ToString());
            }
        }
    }
}
