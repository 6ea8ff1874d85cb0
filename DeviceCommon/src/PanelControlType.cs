/*
 * Describes one panel control type row and loads the full set from a local database table into
 * CsConst.PanelControlTypeList, ordered by IndexValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using CommonUserControl;

namespace DeviceCommon
{
    [Serializable]
    public class PanelControlType
    {
        public Byte ID { get; set; }

        public string NoteInChn { get; set; }

        public string NoteInEng { get; set; }

        public Byte IndexValue { get; set; }

        public string strCurrent
        {
            get
            {
                string str = "";
                // LanguageID 0 selects the English note and 1 the Chinese one; any other value
                // yields an empty string.
                if (ControlCommonCscont.LanguageID == 0)
                    str = NoteInEng;
                else if (ControlCommonCscont.LanguageID == 1)
                    str = NoteInChn;

                return str;
            }
        }

        #region 加载可设置参数指令类型

        /// <summary>
        /// 加载可设置参数指令类型
        /// </summary>
        public static void LoadTargetControlType()
        {
            // Reset first, so if the query or mapping throws, the list is left empty rather than
            // stale or null. Errors reach only the debug output.
            CsConst.PanelControlTypeList = new List<PanelControlType>();

            try
            {
                string sql = string.Format(
                    "select * from tmpAirControlTypeForPanelControl order by IndexValue");
                DataSet ds = DataModule.SearchResultsSQLDB(sql);

                CsConst.PanelControlTypeList = DataTableHelper.ToDataList<PanelControlType>(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }
        #endregion
    }
}
