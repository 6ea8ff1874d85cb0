/*
 * Three things are defined here: a device that passes on change notices from its temperature
 * sensors, fixed tables of device-type codes, and a catalog of dry-contact modes. The catalog is
 * loaded from a database into the shared list CsConst.myDryContactMode. Each DryContactMode lookup
 * first reloads that list if it is empty. It then either maps a mode byte to a localized name or
 * builds the mode names allowed for a device type. AddDryContactMode pushes those names into a
 * combo box or a grid combo column.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace DeviceCommon
{
    [Serializable()]
    public class ResistanceTemperatureSensor : DeviceBasic
    {
        ///防掉標記，反序列化，由ID尋找到正確的型別
        [JsonProperty()] private string _ResistanceTemperatureSensorJsonMark = "ResistanceTemperatureSensor";
        public string ResistanceTemperatureSensorJsonMark
        {
            get
            {
                return this._ResistanceTemperatureSensorJsonMark;
            }
        }

        /// <summary>
        /// Sensors added here have their own change events forwarded through this device, once the
        /// constructor below has subscribed to the collection.
        /// </summary>
        public ObservableCollection<TemperatureSensor> myTemperatureSensor = new ObservableCollection<TemperatureSensor>();

        public ResistanceTemperatureSensor()
        {
            // The field initializer creates the collection before this subscription runs, so every
            // later Add is seen.
            this.myTemperatureSensor.CollectionChanged += myTemperatureSensor_CollectionChanged;
        }


        /// <summary>
        /// Handlers are attached only on Add; Remove, Replace and Reset attach or detach nothing.
        /// Every action, removals included, raises a change on this device with an empty property
        /// name.
        /// </summary>
        void myTemperatureSensor_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item != null && item is TemperatureSensor)
                    {
                        (item as TemperatureSensor).PropertyChanged += new PropertyChangedEventHandler(myTemperatureSensor_PropertyChanged);
                    }

                }
            }
            this.NotifyPropertyChanged(this, "");
        }
        void myTemperatureSensor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sensor itself is passed as sender and the name is prefixed, so a sensor property
            // named Value is reported as myTemperatureSensor_Value.
            this.NotifyPropertyChanged(sender, "myTemperatureSensor_" + e.PropertyName);
        }

    }

    /// <summary>
    /// Device-type tables are plain int arrays that callers test with Contains.
    /// </summary>
    [Serializable]
    public static class Sensor_TemperatueDeviceTypeList
    {
        //具体温感设备
        public static readonly int[] RENVETOTsensorDeviceType = new int[] { 134 };
    }
    /// <summary>
    /// AllSH5106BGDeviceType and SH5106BGDeviceType4541 hold the same single code.
    /// </summary>
    [Serializable]
    public static class SH5106BGDeviceType
    {
        //GUN3/4 Architecture Scene User Panel
        public static readonly int[] AllSH5106BGDeviceType = new int[] { 4541 };//SH5106BG 4541
        //Horizontal mode
        public static readonly int[] SH5106BGDeviceType4521 = new int[] { 4521 };//SH5106SARB 4521
        //Vertical mode
        public static readonly int[] SH5106BGDeviceType4541 = new int[] { 4541 };//SH5106BG 4541
        //Tower 6600
        public static readonly int[] SH5106BGDeviceType4513 = new int[] { 4513 };//5106SBIRS 4513
    }
    [Serializable()]
    public class DryContactMode
    {
        public byte ID { get; set; }
        public string NoteInChn { get; set; }
        public string NoteInEng { get; set; }
        /// <summary>
        /// The Chinese note is chosen only when LanguageID is 1; any other language gets the
        /// English note, even if it is null.
        /// </summary>
        public string ModeName
        {
            get
            {
                string Name = this.NoteInEng;

                if (CommonUserControl.ControlCommonCscont.LanguageID == 1)
                    Name = this.NoteInChn;

                return Name;
            }
        }

        /// <summary>
        /// The shared list is replaced with an empty one first, so a failed query leaves it empty
        /// and the next lookup tries loading again.
        /// </summary>
        public static void LoadListFromDatabase()
        {
            CsConst.myDryContactMode = new List<DryContactMode>();

            //检査模式改为数据库加载20200304
            try
            {
                // Sorting by ID makes list positions follow ascending ID, which the position
                // lookups in DisplayKeyModesAccordinglyDeviceType depend on.
                string sql = string.Format("select * from DryMode order by ID");
                DataSet dsQueryDryMode = CommonUserControl.DataModule.SearchResultsSQLDB(sql);
                CsConst.myDryContactMode = CommonUserControl.DataTableHelper.ToDataList<DryContactMode>(dsQueryDryMode.Tables[0]);
            }
            catch (Exception e)
            {
                // Errors go only to debug output; callers see an empty list.
                Debug.WriteLine(e.ToString());
            }
        }
        /// <summary>
        /// The scan is linear and stops at the first matching ID. With no match it falls back to
        /// the first entry's name, so 200 with no ID 200 returns list[0]'s name. It returns an
        /// empty string only when loading still yields nothing.
        /// </summary>
        public static string ConvertorKeyModeToPublicModeGroup(byte TmpButtonMode)
        {
            if (CsConst.myDryContactMode.Count == 0)
                DryContactMode.LoadListFromDatabase();

            if (CsConst.myDryContactMode.Count == 0)
                return "";

            string RealReturnKeyModeValue = CsConst.myDryContactMode[0].ModeName;

            foreach (DryContactMode keyModes in CsConst.myDryContactMode)
            {
                if (keyModes.ID == TmpButtonMode)
                {
                    RealReturnKeyModeValue = keyModes.ModeName;
                    break;
                }
            }
            return RealReturnKeyModeValue;
        }
        /// <summary>
        /// The result is null when no modes are loaded. It is an empty array when the type is in
        /// neither group. Otherwise it holds the mode names filtered by ID in list order.
        /// </summary>
        public static string[] DisplayKeyModesAccordinglyDeviceType(int DeviceType)
        {
            if (CsConst.myDryContactMode.Count == 0)
                DryContactMode.LoadListFromDatabase();

            List<string> KeyModesDictionary = new List<string>();

            // After a load the list is a new List or a mapped result, so this guard covers a null
            // mapping result or a list left empty by a failed load.
            if (CsConst.myDryContactMode == null || CsConst.myDryContactMode.Count == 0)
                return null;

            if (DryContactDeviceType.MS04IModuleWithCombinationONAndOFF.Contains(DeviceType)//4-键模块远程控制系统
                || DryContactDeviceType.MS04IModuleWithTemperature.Contains(DeviceType)//4-键模块远程控制系统
                || DryContactDeviceType.MSO4IModuleWithMode11.Contains(DeviceType)//4-键模块远程控制系统
                || DryContactDeviceType.MSO4IModuleWithModeSingleDoubleClick.Contains(DeviceType)//4-键模块远程控制系统
                )
            {
                //循环读取按键模块的按键功能
                foreach (DryContactMode item in CsConst.myDryContactMode)
                {
                    byte ButtonMode = item.ID;
                    // ID is a byte, so this admits IDs 0 through 8.
                    if (ButtonMode <= 8)
                        KeyModesDictionary.Add(item.ModeName);
                }

                if (DryContactDeviceType.MS04IModuleWithCombinationONAndOFF.Contains(DeviceType))
                {
                    // Entries 9 to 12 are read by list position, not ID; position 9 is ID 9 only
                    // when IDs run unbroken from 0. A type found in several of these tables gets
                    // each extra name, appended in this order.
                    KeyModesDictionary.Add(CsConst.myDryContactMode[9].ModeName);
                }
                if (DryContactDeviceType.MS04IModuleWithTemperature.Contains(DeviceType))
                {
                    KeyModesDictionary.Add(CsConst.myDryContactMode[10].ModeName);
                }
                if (DryContactDeviceType.MSO4IModuleWithMode11.Contains(DeviceType))
                {
                    KeyModesDictionary.Add(CsConst.myDryContactMode[11].ModeName);
                }
                if (DryContactDeviceType.MSO4IModuleWithModeSingleDoubleClick.Contains(DeviceType))
                {
                    KeyModesDictionary.Add(CsConst.myDryContactMode[12].ModeName);
                }
            }
            else if (DryContactDeviceType.RENVETODryContactDeviceTypeList.Contains(DeviceType)
                || IOUDeviceTypeList.RENVETOIouDeviceType.Contains(DeviceType)
                || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType)
                || HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType)//(更新酒店插卡器触发模式）20200811
                || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType)//（更新酒店主机触发模式）20200914
                )
            {
                //循环添加DI模块的按键功能描述
                foreach (DryContactMode item in CsConst.myDryContactMode)
                {
                    //对不同继电器输出模块也分了不同的触发类型，比如DI有开常闭和开常关；继电器输出模块只有开模式，而开门磁触发只有接住开关触发时候可以选择等
                    //故此屏蔽掉了当开关触发有效以后的按键内容，即按键内容global dry id 大于8的按键
                    byte ButtonMode = item.ID;
                    //DI模块：Key off ... Key open.. Global key off ... Global key off
                    if (DryContactDeviceType.MS04IOModuleDeviceTypeList.Contains(DeviceType))
                    {
                        //继电器输出模块：Key open.. Global key off 
                        if (ButtonMode <= 6)
                        {
                            KeyModesDictionary.Add(item.ModeName);
                        }
                    }
                    else
                    {
                        // Types outside MS04IOModuleDeviceTypeList allow IDs up to 8, while those
                        // in it stop at 6.
                        if (ButtonMode <= 8)
                        {
                            KeyModesDictionary.Add(item.ModeName);
                        }
                    }

                    // Types with LEDs also get IDs 9 and 11, matched here by ID rather than
                    // position, and interleaved with the others in list order.
                    if (DryContactDeviceType.WithLed.Contains(DeviceType))
                    {
                        //key 键状态
                        if (ButtonMode == 9)
                            KeyModesDictionary.Add(item.ModeName);
                        //模式切换方式
                        if (ButtonMode == 11)
                            KeyModesDictionary.Add(item.ModeName);
                    }
                }
            }

            return KeyModesDictionary.ToArray();
        }
        /// <summary>
        /// Names are appended without clearing existing items, so a second call duplicates them. If
        /// obj is null or neither control type, nothing is added.
        /// </summary>
        public static void AddDryContactMode(int DeviceType, object obj)
        {
            //需要屏蔽掉的按鍵
            string[] KeyMode = DryContactMode.DisplayKeyModesAccordinglyDeviceType(DeviceType);
            CommonUserControl.ImageCombo cbo = null;
            CommonUserControl.CustomComboBoxDatagridvieColumn cbb = null;

            if (obj is CommonUserControl.ImageCombo)
                cbo = (CommonUserControl.ImageCombo)obj;
            else if (obj is CommonUserControl.CustomComboBoxDatagridvieColumn)
                cbb = (CommonUserControl.CustomComboBoxDatagridvieColumn)obj;
            // This check covers both the null result for an empty catalog and an empty array for
            // an unlisted device type.
            if (KeyMode != null && KeyMode.Length != 0)
            {
                for (int i = 0; i < KeyMode.Length; i++)
                {
                    // The ImageCombo is cast to ComboBox to reach its Items collection.
                    if (cbo != null)
                        ((ComboBox)cbo).Items.Add(KeyMode[i]);
                    if (cbb != null)
                        cbb.Items.Add(KeyMode[i]);
                }
            }
        }
    }
}
