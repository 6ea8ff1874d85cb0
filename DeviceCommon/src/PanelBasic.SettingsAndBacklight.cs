/*
 * Holds a panel device's editable settings as notifying properties: the ambient-temperature
 * broadcast source, standby, OLED, backlight and wireless-base options. It also derives
 * per-device-type limits and reads and writes button combinations and backlight data through
 * HDLUDP.AddBufToSndList. Setters store into a backing field and call NotifyPropertyChanged with a
 * group key such as "StandbySetting", so several properties report under one key. Most Save
 * methods send a group only when the page is DeviceReadPageDefine.AllPage or that group's isSave…
 * flag is set, then clear the flag on success. Read methods parse the reply from index 25 onward
 * and return false only when the send call fails.
 */
using CommonUserControl;
using MQTTnet;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DeviceCommon
{
    public partial class PanelBasic : LightDeviceBasic
    {
        /// <summary>
        ///  关联广播环境温度的温控器DeviceGuid，在温控器读到温度后自动设置环境温度广播
        /// </summary>
        public Guid BroadcastTemperatueDeviceGuid
        {
            // A non-empty Guid is resolved in two steps: find the project in CsConst.myProjectList
            // whose ProjectGuid matches this panel, then the device with that Guid in it, and copy
            // its SubnetID and DeviceID into the broadcast address fields. If the Guid is empty,
            // or no project or device matches, the stored address is left as it was. The Guid
            // itself is stored in every case.
            get => _BroadcastTemperatueDeviceGuid; set
            {
                _BroadcastTemperatueDeviceGuid = value;
                if (_BroadcastTemperatueDeviceGuid != Guid.Empty)
                {
                    // The project is checked with Count before its myDeviceList is read, so the
                    // FirstOrDefault calls below never yield null for the project.
                    if (CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).Count() > 0)
                    {
                        if (CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == _BroadcastTemperatueDeviceGuid).Count() > 0)
                        {
                            DeviceBasic device = CsConst.myProjectList.Where(p => p.ProjectGuid == ProjectGuid).FirstOrDefault().myDeviceList.Where(t => t.DeviceGuid == _BroadcastTemperatueDeviceGuid).FirstOrDefault();
                            _BroadcastSubnetID = device.SubnetID;
                            _BroadcastDeviceID = device.DeviceID;
                        }
                    }
                }
                // Reported under the shared "BroadcastTemperature" key, the same key
                // BroadcastCompensation uses.
                NotifyPropertyChanged(_BroadcastTemperatueDeviceGuid, "BroadcastTemperature");
            }
        }

        /// <summary>
        /// 补偿值,取值范围-5~5°C，128代表0
        /// </summary>
        public byte BroadcastCompensation
        {
            // The setter accepts any byte and performs no range check; with 128 as the zero point,
            // values below 128 are negative offsets.
            get => _BroadcastCompensation; set
            {
                _BroadcastCompensation = value;
                NotifyPropertyChanged(_BroadcastCompensation, "BroadcastTemperature");
            }
        }

        #region  广播环境温度
        /// <summary>
        /// Sets the broadcast address directly, with no Guid lookup. The subnet goes into the
        /// backing field with no notification, while the device ID goes through the
        /// BroadcastDeviceID property, so whatever that setter does runs only for the device ID.
        /// </summary>
        public void SetAllDeviceBroadcastTemperature(byte bytSub, byte bytDev)
        {
            this._BroadcastSubnetID = bytSub;
            this.BroadcastDeviceID = bytDev;
        }

        #endregion

        /// <summary>
        /// 保存当前广播的温度
        /// </summary>
        [JsonProperty]
        public byte CurrentBroadcastTemperature { get; private set; }


        /// <summary>
        /// 待机时间
        /// </summary>
        public byte StandbyDelayTime
        {
            // Like the standby options that follow, this setter reports under the group key
            // "StandbySetting" rather than its own name.
            get => _StandbyDelayTime; set
            {
                _StandbyDelayTime = value;
                NotifyPropertyChanged(_StandbyDelayTime, "StandbySetting");
            }
        }

        /// <summary>
        /// 待机背光亮度
        /// </summary>
        public byte StandbyBackLightBrightness
        {
            get => _StandbyBackLightBrightness; set
            {
                _StandbyBackLightBrightness = value;
                NotifyPropertyChanged(_StandbyBackLightBrightness, "StandbySetting");
            }
        }

        /// <summary>
        /// 自动翻页设置
        /// </summary>
        public byte StandbySwitchPage
        {
            get => _StandbySwitchPage; set
            {
                _StandbySwitchPage = value;
                NotifyPropertyChanged(_StandbySwitchPage, "StandbySetting");
            }
        }

        /// <summary>
        /// 待机翻页时间
        /// </summary>
        public byte StandbySwitchPageTime
        {
            get => _StandbySwitchPageTime; set
            {
                _StandbySwitchPageTime = value;
                NotifyPropertyChanged(_StandbySwitchPageTime, "StandbySetting");
            }
        }

        /// <summary>
        /// 是否单击开关置灰
        /// </summary>
        public byte SoundClick
        {
            get => _SoundClick; set
            {
                _SoundClick = value;
                NotifyPropertyChanged(_StandbySwitchPageTime, "StandbySetting");
            }
        }

        /// <summary>
        /// 待机状态灯亮度
        /// </summary>
        public byte StandbyStatusLightBrightness
        {
            get => _StandbyStatusLightBrightness; set
            {
                _StandbyStatusLightBrightness = value;
                NotifyPropertyChanged(_StandbyStatusLightBrightness, "StandbySetting");
            }
        }
        /// <summary>
        /// OLED待机状态灯亮度
        /// </summary>
        public byte StandbyStatusLightBrightnessForOLED
        {
            // The OLED options report under "OLEDStandbySetting", a key separate from the classic
            // standby group.
            get => _StandbyStatusLightBrightnessForOLED; set
            {
                _StandbyStatusLightBrightnessForOLED = value;
                NotifyPropertyChanged(_StandbyStatusLightBrightnessForOLED, "OLEDStandbySetting");
            }
        }
        /// <summary>
        /// OLED屏幕待机时是否熄灭屏幕
        /// </summary>
        public byte OLEDONorOFFStatus
        {
            get => _OLEDONorOFFStatus; set
            {
                _OLEDONorOFFStatus = value;
                NotifyPropertyChanged(_OLEDONorOFFStatus, "OLEDStandbySetting");
            }
        }
        /// <summary>
        /// OLED屏幕唤醒时显示画面
        /// </summary>
        public byte OLEDWakeupSwitchPage
        {
            get => _OLEDWakeupSwitchPage; set
            {
                _OLEDWakeupSwitchPage = value;
                NotifyPropertyChanged(_OLEDWakeupSwitchPage, "OLEDStandbySetting");
            }
        }
        /// <summary>
        /// 唤醒时是否触发该按键
        /// </summary>
        public byte TriggerWhenWakeUp
        {
            // Both wake-trigger options report under the standby group key, like the sensor
            // options below.
            get => _TriggerWhenWakeUp; set
            {
                _TriggerWhenWakeUp = value;
                NotifyPropertyChanged(_TriggerWhenWakeUp, "StandbySetting");
            }
        }
        /// <summary>
        /// 箭头感应唤醒时触发按键
        /// </summary>
        public byte TriggerKeyWhenIRWakeUp
        {
            get => _TriggerKeyWhenIRWakeUp; set
            {
                _TriggerKeyWhenIRWakeUp = value;
                NotifyPropertyChanged(_TriggerKeyWhenIRWakeUp, "StandbySetting");
            }
        }
        /// <summary>
        /// 红外传感器是否使能
        /// </summary>
        public byte IRSensorEnable
        {
            // Raises two notifications, the standby group and "IRSensorSensitivityEnable", so the
            // sensitivity-enable key is refreshed whenever the sensor switch changes.
            get => _IRSensorEnable; set
            {
                _IRSensorEnable = value;
                NotifyPropertyChanged(_IRSensorEnable, "StandbySetting");
                NotifyPropertyChanged(_IRSensorEnable, "IRSensorSensitivityEnable");
            }
        }
        /// <summary>
        /// 红外传感器灵敏度
        /// </summary>
        public byte IRSensorSensitivity
        {
            // Reports under both the standby group and its own "IRSensorSensitivity" key.
            get => _IRSensorSensitivity; set
            {
                _IRSensorSensitivity = value;
                NotifyPropertyChanged(_IRSensorSensitivity, "StandbySetting");
                NotifyPropertyChanged(_IRSensorSensitivity, "IRSensorSensitivity");
            }
        }
        /// <summary>
        /// 震动传感器使能
        /// </summary>
        public byte VibrationSensor
        {
            get => _VibrationSensor; set
            {
                _VibrationSensor = value;
                NotifyPropertyChanged(_VibrationSensor, "StandbySetting");
            }
        }
        /// <summary>
        /// OLED屏幕时间格式
        /// </summary>
        public byte TimeFormat
        {
            // Time and date formats share the "TimeAndDateFormat" key.
            get => _TimeFormat; set
            {
                _TimeFormat = value;
                NotifyPropertyChanged(_TimeFormat, "TimeAndDateFormat");
            }
        }
        /// <summary>
        /// OLED屏幕日期格式
        /// </summary>
        public byte DateFormat
        {
            get => _DateFormat; set
            {
                _DateFormat = value;
                NotifyPropertyChanged(_DateFormat, "TimeAndDateFormat");
            }
        }
        /// <summary>
        /// OLED屏幕温度符号
        /// </summary>
        public byte TemperatureUnit
        {
            get => _TemperatureUnit; set
            {
                _TemperatureUnit = value;
                NotifyPropertyChanged(_TemperatureUnit, "TemperatureUnit");
            }
        }
        /// <summary>
        /// 面板控制语言
        /// </summary>
        public byte FZLanguageChoose
        {
            get => _FZLanguageChoose; set
            {
                _FZLanguageChoose = value;
                NotifyPropertyChanged(_FZLanguageChoose, "FZLanguageChoose");
            }
        }
        /// <summary>
        /// 背景灯是否休眠（0为休眠，1为正常）0为关闭1为打开
        /// </summary>
        public byte BacklightSleeporNormal
        {
            // The three backlight properties share the "BackChannellightDelayInfo" key.
            // ReadBacklightEcoInfo and SaveBacklightEcoInfo move them as one three-byte block.
            get => _BacklightSleeporNormal; set
            {
                _BacklightSleeporNormal = value;
                NotifyPropertyChanged(_BacklightSleeporNormal, "BackChannellightDelayInfo");
            }
        }
        /// <summary>
        /// 正常时背景灯亮度0-100
        /// </summary>
        public byte BacklightNormalBrightness
        {
            get => _BacklightNormalBrightness; set
            {
                _BacklightNormalBrightness = value;
                NotifyPropertyChanged(_BacklightNormalBrightness, "BackChannellightDelayInfo");
            }
        }
        /// <summary>
        /// 背景灯休眠延时
        /// </summary>
        public byte BacklightSleepDelay
        {
            get => _BacklightSleepDelay; set
            {
                _BacklightSleepDelay = value;
                NotifyPropertyChanged(_BacklightSleepDelay, "BackChannellightDelayInfo");
            }
        }
        /// <summary>
        /// 0:取消联机  1-2是可选择联网(两种联网)
        /// </summary>
        public byte WirelessBaseType
        {
            get => _WirelessBaseType; set
            {
                _WirelessBaseType = value;
                NotifyPropertyChanged(_WirelessBaseType, "WirelessBaseType");
            }
        }

        /// <summary>
        /// 无线温控器保护温度     0~35(0代表fan)
        /// </summary>
        public byte WirelessBaseProtectionTemp
        {
            // Protection temperature and dimming memory both report under "WirelessBaseProtection"
            // and form one group.
            get => _WirelessBaseProtectionTemp; set
            {
                _WirelessBaseProtectionTemp = value;
                NotifyPropertyChanged(_WirelessBaseProtectionTemp, "WirelessBaseProtection");
            }
        }

        /// <summary>
        /// 无线温控‌启用/关‌调光记忆闭控制，1为启用，0为关闭
        /// </summary>
        public byte WirelessBaseDimmingMemory
        {
            get => _WirelessBaseDimmingMemory; set
            {
                _WirelessBaseDimmingMemory = value;
                NotifyPropertyChanged(_WirelessBaseDimmingMemory, "WirelessBaseProtection");
            }
        }
        /// <summary>
        /// 温度显示设备单位（仅部分带OLED的面板适用）
        /// </summary>
        public byte TemperatureDisplayUnitType
        {
            get => _TemperatureDisplayUnitType; set
            {
                _TemperatureDisplayUnitType = value;
                NotifyPropertyChanged(_TemperatureDisplayUnitType, "TemperatureDisplayUnitType");
            }
        }
        /// <summary>
        /// 温湿度显示开关（仅部分带OLED的面板适用）
        /// </summary>
        public byte FYPanleTempAndHumidityDisplayEnable
        {
            get => _FYPanleTempAndHumidityDisplayEnable; set
            {
                _FYPanleTempAndHumidityDisplayEnable = value;
                NotifyPropertyChanged(_FYPanleTempAndHumidityDisplayEnable, "FYPanleTempAndHumidityDisplayEnable");
            }
        }
        /// <summary>
        /// 温湿度显示（环境温湿度/补偿后的温度和湿度值）（仅部分带OLED的面板适用）
        /// </summary>
        public byte FYPanleTempAndHumidityDisplayType
        {
            get => _FYPanleTempAndHumidityDisplayType; set
            {
                _FYPanleTempAndHumidityDisplayType = value;
                NotifyPropertyChanged(_FYPanleTempAndHumidityDisplayType, "FYPanleTempAndHumidityDisplayType");
            }
        }

        /// <summary>
        /// Dirty flags for the three OLED display options. Unlike most flags further down, these
        /// are plain auto-properties and raise no notification.
        /// </summary>
        public bool isSaveFYPanleTempAndHumidityDisplayType { get; set; } = false;
        public bool isSaveFYPanleTempAndHumidityDisplayEnable { get; set; } = false;
        public bool isSaveTemperatureDisplayUnitType { get; set; } = false;

        /// <summary>
        /// 是否有面板保护功能，0为无   1为有
        /// </summary>
        [DefaultValue(true)]
        [JsonProperty]
        public bool isHaveWirelessBaseProtection { get; set; } = true;
        /// <summary>
        /// 是否有面板调光记忆功能，0为无   1为有
        /// </summary>
        [DefaultValue(true)]
        [JsonProperty]
        public bool isHaveWirelessBaseDimmingMemory { get; set; } = true;

        /// <summary>
        /// Plain auto-property flag with no notification.
        /// </summary>
        public bool isSaveWirelessBaseProtection { get; set; } = false;

        /// <summary>
        /// 是否有广播环境温度功能，0为无   1为有
        /// </summary>
        [DefaultValue(true)]
        [JsonProperty]
        public bool isHaveWirelessBaseTempBroadcast { get; set; } = true;

        /// <summary>
        /// 选用该按键指示灯和传感器指示灯的经典面板休眠唤醒场景组列表
        /// </summary>
        [JsonIgnore]
        public string strSleepGroupList
        {
            // Builds a comma-separated list of sleep groups. It starts from the localized text at
            // ControlCommonCscont.myLanguageList[161] and keeps it unless SleepGroupList is
            // non-empty and its first byte is 1. In that case bytes 1 to 4 form a little-endian
            // 32-bit mask, and each set bit i adds group number i+1. Example: bytes 1..4 = 0x05,
            // 0, 0, 0 give mask 5, with bits 0 and 2 set, so the result is "1,3". A mask of 0
            // keeps the localized text.
            get
            {
                string strResult = "-";
                strResult = ControlCommonCscont.myLanguageList[161].CurrentDisplay;
                if (SleepGroupList.Count > 0 && SleepGroupList[0] == 1)
                {
                    string str = "";
                    // Requires at least five entries once the first byte is 1. The bytes are cast
                    // to long before shifting so that a top byte of 0x80 or more does not turn the
                    // int result negative.
                    long lngBitterState = SleepGroupList[1] + ((long)SleepGroupList[2] << 8) + ((long)SleepGroupList[3] << 16) + ((long)SleepGroupList[4] << 24);
                    for (int i = 0; i < 32; i++)
                    {
                        // For i = 31, 1 << i is negative as an int. After widening to long, the
                        // AND still gives a positive value whenever bit 31 of the mask is set.
                        if ((lngBitterState & (1 << i)) > 0)
                        {
                            str += ((i + 1).ToString()) + ",";
                        }
                    }
                    // The trailing comma is removed by cutting the last character.
                    if (str.Trim() != "")
                        strResult = str.Substring(0, str.Length - 1);
                }
                return strResult;
            }
        }

        /// <summary>
        /// 是否是触摸面板
        /// </summary>
        [JsonIgnore]
        public bool isTouchPanel => NormalPanelDeviceTypeList.NormalTouchButtonPanelDeviceType.Contains(DeviceType);

        /// <summary>
        /// 是否是圆面版
        /// </summary>
        [JsonIgnore]
        public bool RoundButtonPanel=> NormalPanelDeviceTypeList.NormalRoundButtonPanelDeviceType.Contains(DeviceType);

        /// <summary>
        /// 按键数,这里面板最大场景数按键都是否一样,如果不一样就分开来算
        /// </summary>
        public byte MaxKey
        {
            // Starts from intMaxValue truncated to a byte, then overrides it by device-type
            // family. DLP panels multiply it by a page count: 6 for FZ DLP, 4 otherwise, the same
            // split as FunctionPageCount. For example, a value of 8 on a non-FZ DLP gives 32. New
            // Enviro panels get 36 or 60, RCU and hotel host modules get 1, and wireless gateways
            // with button settings get 48. Any other type keeps intMaxValue. The checks run in
            // order, so a type in several lists takes the first match.
            get
            {
                byte maxkey = (byte)intMaxValue;
                byte mul = 1;

                if (DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType))
                {
                    if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
                        mul = 6;
                    else
                        mul = 4;
                    // Byte compound multiplication is unchecked, so a product above 255 wraps
                    // modulo 256.
                    maxkey *= mul;
                }
                else if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
                {
                    maxkey = 36;
                    if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(DeviceType))
                        maxkey = 60;
                }
                else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                {
                    maxkey = 1;
                }
                else if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
                    maxkey = 48;
                return maxkey;
            }
        }


        /// <summary>
        /// 功能页数
        /// </summary>
        [JsonIgnore]
        public byte FunctionPageCount
        {
            // Returns 6 for FZ DLP types and 4 for every other type. MaxKey uses the same split
            // for its multiplier.
            get
            {
                byte normal = 4;
                if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
                    normal = 6;
                return normal;
            }
        }

        /// <summary>
        /// 每个场景页的按键数
        /// </summary>
        [JsonIgnore]
        public byte PageButtonCount
        {
            // Buttons per page: 6 on FZ DLP types, 8 otherwise.
            get
            {
                byte normal = 8;
                if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
                    normal = 6;
                return normal;
            }
        }

        /// <summary>
        /// 当前选择显示的按键页码,从0开始
        /// </summary>
        [JsonIgnore]
        public byte CurrentSeletedPageIndex
        {
            // Plain store with no notification and no bound check against FunctionPageCount.
            get => _CurrentSeletedPageIndex; set
            {
                _CurrentSeletedPageIndex = value;
            }
        }

        /// <summary>
        /// 经典面板背光灯通道数
        /// </summary>
        [JsonIgnore]
        public byte LihgtType
        {
            // Backlight channel count: 5 for 60-button Enviro panels, 4 for every other type.
            get
            {
                byte normal = 4;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(DeviceType))
                    normal = 5;
                return normal;
            }
        }


        /// <summary>
        /// 面板设置的总按键数
        /// </summary>
        [JsonIgnore]
        public byte ButtonSum
        {
            // Uses the same 60-button list as MaxKey, so for new Enviro panels the two values
            // agree. For every other type it returns 36.
            get
            {
                byte normal = 36;
                if (EnviroPanelDeviceTypeList.EnviroPanelHas60Buttons.Contains(DeviceType))
                    normal = 60;
                return normal;
            }
        }
        /// <summary>
        /// 全域增强型面板场景型
        /// </summary>
        [JsonIgnore]
        public static byte[] SimpleModeList
        {
            // Each access builds a new array, so a caller that edits the returned array cannot
            // affect other callers or later reads. The same holds for the two mode lists below.
            get
            {
                return new byte[] { 1, 2, 3, 6, 8, 15, 20 };
            }
        }

        /// <summary>
        /// 全域增强型面板状态型
        /// </summary>
        [JsonIgnore]
        public static byte[] MultiStatusModeList
        {
            get
            {
                return new byte[] { 9, 10, 11, 14, 16, 17, 18, 19, 21 };
            }
        }
        /// <summary>
        /// 无线按键面板支持的模式
        /// </summary>
        [JsonIgnore]
        public static byte[] WirelessRemoteValidMode
        {
            get
            {
                return new byte[] { 1, 2, 3, 4, 5, 7 };
            }
        }

        /// <summary>
        /// DLP100面板的LCD图片DLP_100数据类型,宽度
        /// </summary>
        [JsonIgnore]
        public int DLPImageWidth
        {
            // The DLP LCD image width is a fixed 40 for every type; only the height depends on the
            // button count.
            get
            {
                return 40;
            }
        }

        /// <summary>
        /// DLP100面板的LCD图片DLP_100数据类型,高度
        /// </summary>
        [JsonIgnore]
        public int DLPImageHeight
        {
            // 48 for 14-button DLP types, 32 for all others.
            get
            {
                int result = 32;
                if (DLPPanelDeviceTypeList.min14ButtonDLPDeviceType.Contains(DeviceType))
                    result = 48;
                return result;
            }
        }



        /// <summary>
        /// 面板显示语言设置
        /// </summary>
        public bool isSaveFZLanguageChoose { get => _isSaveFZLanguageChoose; set { _isSaveFZLanguageChoose = value; NotifyPropertyChanged(_isSaveFZLanguageChoose); } }
        public bool isReadedButtonList
        {
            // Only this class can set it, and the change is announced with the new value.
            get => _isReadedButtonList; private set
            {
                _isReadedButtonList = value;
                NotifyPropertyChanged(_isReadedButtonList);
            }
        }
        /// <summary>
        /// 休眠起衣组是否已编辑标识
        /// </summary>
        public bool isSaveSleepGroup { get => _isSaveSleepGroup; set { _isSaveSleepGroup = value; NotifyPropertyChanged(_isSaveSleepGroup); } }


        /// <summary>
        /// 按键模式是否已编辑
        /// </summary>
        public bool isSaveButtonMode { get => _isSaveButtonMode; set { _isSaveButtonMode = value; NotifyPropertyChanged(_isSaveButtonMode); } }
        /// <summary>
        /// Numbered companions to isSaveButtonMode. They are plain auto-properties and raise no
        /// notification.
        /// </summary>
        public bool isSaveButtonMode1 { get; set; }
        public bool isSaveButtonMode2 { get; set; }
        public bool isSaveButtonMode3 { get; set; }
        public bool isSaveButtonMode4 { get; set; }


        /// <summary>
        /// 指示灯是否已编辑
        /// </summary>
        public bool isSaveButtonLEDStatus { get => _isSaveButtonLEDStatus; set { _isSaveButtonLEDStatus = value; NotifyPropertyChanged(_isSaveButtonLEDStatus); } }

        /// <summary>
        /// 经典面板单个按键调光使能是否已编辑
        /// </summary>
        public bool isSaveButtonDimmingEnableAndMemory { get => _isSaveButtonDimmingEnableAndMemory; set { _isSaveButtonDimmingEnableAndMemory = value; NotifyPropertyChanged(_isSaveButtonDimmingEnableAndMemory); } }
        /// <summary>
        /// Numbered companions to isSaveButtonDimmingEnableAndMemory, also plain auto-properties
        /// without notification.
        /// </summary>
        public bool isSaveButtonDimmingEnableAndMemory1 { get; set; }
        public bool isSaveButtonDimmingEnableAndMemory2 { get; set; }
        public bool isSaveButtonDimmingEnableAndMemory3 { get; set; }
        public bool isSaveButtonDimmingEnableAndMemory4 { get; set; }

        /// <summary>
        /// 按键是否是否已设置反锁
        /// </summary>
        public bool isSaveButtonMutex { get => _isSaveButtonMutex; set { _isSaveButtonMutex = value; NotifyPropertyChanged(_isSaveButtonMutex); } }

        /// <summary>
        /// 是否已经保存按键联动信息
        /// </summary>
        public bool isSaveButtonLink { get => _isSaveButtonLink; set { _isSaveButtonLink = value; NotifyPropertyChanged(_isSaveButtonLink); } }


        /// <summary>
        /// 经典面板亮度是否已编辑
        /// </summary>
        public bool isSavePanelBrightness { get => _isSavePanelBrightness; set { _isSavePanelBrightness = value; NotifyPropertyChanged(_isSavePanelBrightness); } }

        /// <summary>
        /// 面板多功能按键(休眠唤醒,联动,锁,触发)按压时间
        /// </summary>
        public bool isSavePanelPressTime { get => _isSavePanelPressTime; set { _isSavePanelPressTime = value; NotifyPropertyChanged(_isSavePanelPressTime); } }


        /// <summary>
        /// 发广播环境温度是否已编辑
        /// </summary>
        public bool isSaveBroadcastTemperature { get => _isSaveBroadcastTemperature; set { _isSaveBroadcastTemperature = value; NotifyPropertyChanged(); } }


        /// <summary>
        /// 休眠唤醒设置是否已编辑
        /// </summary>
        public bool isSaveStandbySetting { get => _isSaveStandbySetting; set { _isSaveStandbySetting = value; NotifyPropertyChanged(); } }
        /// <summary>
        /// OLED屏首页设置是否已编辑
        /// </summary>
        public bool isSaveStandbySettingForOLED { get => _isSaveStandbySettingForOLED; set { _isSaveStandbySettingForOLED = value; NotifyPropertyChanged(); } }


        /// <summary>
        /// These flags call NotifyPropertyChanged with no arguments, unlike the flags above that
        /// pass their value.
        /// </summary>
        public bool isSaveTemperatureUnit { get => _isSaveTemperatureUnit; set { _isSaveTemperatureUnit = value; NotifyPropertyChanged(); } }

        public bool isSavePageEnableList { get => _isSavePageEnableList; set { _isSavePageEnableList = value; NotifyPropertyChanged(); } }
        public bool isSaveTimeAndDate { get => _isSaveTimeAndDate; set { _isSaveTimeAndDate = value; NotifyPropertyChanged(); } }

        /// <summary>
        /// 查看和保存快捷方式是否已完成
        /// </summary>
        public bool isSaveShortcutLink { get => _isSaveShortcutLink; set { _isSaveShortcutLink = value; NotifyPropertyChanged(_isSaveShortcutLink); } }

        /// <summary>
        /// 温控器灵敏度是否已经保存
        /// </summary>
        public bool isSaveSensitivity { get => _isSaveSensitivity; set { _isSaveSensitivity = value; NotifyPropertyChanged(_isSaveSensitivity); } }

        /// <summary>
        /// 面板显示背光
        /// display backChannellight off light 3 min , and on 
        /// </summary>
        public bool isSaveBackChannellightDelayInfo { get => _isSaveBackChannellightDelayInfo; set { _isSaveBackChannellightDelayInfo = value; NotifyPropertyChanged(_isSaveBackChannellightDelayInfo); } }



        /// <summary>
        /// 检查是否已经保存按键组合信息
        /// </summary>
        public bool isSaveButtonCombination { get => _isSaveButtonCombination; set { _isSaveButtonCombination = value; NotifyPropertyChanged(_isSaveButtonCombination); } }

        /// <summary>
        /// 是否已经读过面板按键信息
        /// </summary>
        public bool isHasReadBaseInfo { get; set; } = false;

        public bool isSaveMechaniSwitchOFFDelay { get; set; }

        /// <summary>
        /// 读取方悦温控面板按键组合关系
        /// </summary>
        public bool ReadFangYueButtonGroup()
        {
            // Sends request 13647 with no payload, and the reply replaces outBuffer. The number of
            // bytes read depends on which button-group list contains the type: 1, 2, 3 or 4,
            // defaulting to 4. Any exception inside the block is caught and the method then
            // returns true, so false means only that AddBufToSndList failed.
            try
            {
                byte[] outBuffer = null;
                if (HDLUDP.AddBufToSndList(ref outBuffer, 13647, SubnetID, DeviceID, false, true, true, false, true,
                    DeviceIP, this))
                {
                    // This local shadows the ButtonSum property for the rest of the method.
                    byte ButtonSum = 4;
                    if (NormalPanelDeviceTypeList.minWithButtonGroupPanelDeviceTypeWith1.Contains(DeviceType))
                        ButtonSum = 1;
                    else if (NormalPanelDeviceTypeList.minWithButtonGroupPanelDeviceTypeWith2.Contains(DeviceType))
                        ButtonSum = 2;
                    else if (NormalPanelDeviceTypeList.minWithButtonGroupPanelDeviceTypeWith3.Contains(DeviceType))
                        ButtonSum = 3;
                    else if (NormalPanelDeviceTypeList.minWithButtonGroupPanelDeviceTypeWith4.Contains(DeviceType))
                        ButtonSum = 4;
                    // The list is cleared only after a successful reply, so a failed send keeps
                    // the previous combination.
                    ButtonCombination.Clear();
                    for (int j = 0; j < ButtonSum; j++)
                    {
                        // Group bytes start at reply index 25, one byte per button.
                        ButtonCombination.Add(outBuffer[25 + j]);
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                }
                else
                    return false;
            }
            catch { }
            return true;
        }

        /// <summary>
        /// 下发方悦温控面板按键组合设置
        /// </summary>
        public bool SaveFangYueButtonGroup(DeviceReadPageDefine PageIndex)
        {
            // Sends the whole ButtonCombination list as the payload of command 13645 when every
            // page is being written or the combination was edited. Otherwise it sends nothing and
            // returns true.
            if (PageIndex == DeviceReadPageDefine.AllPage || isSaveButtonCombination)
            {
                byte[] outBuffer = ButtonCombination.ToArray();
                if (HDLUDP.AddBufToSndList(ref outBuffer, 13645, SubnetID, DeviceID, false, true, true, false, true, DeviceIP, this))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 读取DLP100面板按键组合信息
        /// </summary>
        public bool ReadButtonCombinationInfo()
        {
            // Only 14- and 8-button DLP types are handled; any other type returns true with
            // ButtonCombination untouched.
            if (DLPPanelDeviceTypeList.min14ButtonDLPDeviceType.Contains(DeviceType) || DLPPanelDeviceTypeList.min8ButtonDLPDeviceType.Contains(DeviceType))
            {
                // Cleared before the request, so if the send fails the list is left empty and the
                // method returns false.
                ButtonCombination.Clear();
                byte[] bytBuffer = null;
                if (HDLUDP.AddBufToSndList(ref bytBuffer, 6506, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                {
                    // Reads MaxKey / 2 bytes starting at reply index 25; for example, MaxKey 32
                    // gives 16 bytes. The dirty flag is reset afterwards, so freshly read data
                    // counts as unedited.
                    for (int j = 0; j < (MaxKey / 2); j++)
                    {
                        ButtonCombination.Add(bytBuffer[25 + j]);
                    }
                }
                else
                    return false;
                CommonFunction.TimeBetwnNext(20, this);
                isSaveButtonCombination = false;
            }
            return true;
        }

        /// <summary>
        /// 保存DLP100面板按键组合信息
        /// </summary>
        public bool SaveButtonCombinationInfo()
        {
            // Sends for 14- and 8-button DLP types with no page or dirty-flag check. The payload
            // has a fixed length of 16 bytes, or 18 for FZ DLP types. ButtonCombination is copied
            // to the front and the remaining bytes stay zero. A list longer than the buffer makes
            // the copy throw.
            if (DLPPanelDeviceTypeList.min14ButtonDLPDeviceType.Contains(DeviceType) || DLPPanelDeviceTypeList.min8ButtonDLPDeviceType.Contains(DeviceType))
            {
                byte[] bytBuffer = new byte[16];

                for (int j = 0; j < ButtonCombination.Count; j++)
                {
                    bytBuffer[j] = ButtonCombination[j];
                }
                // For FZ types the 16-byte buffer is discarded and the copy is repeated into an
                // 18-byte buffer.
                if (DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))
                {
                    bytBuffer = new byte[18];
                    for (int j = 0; j < ButtonCombination.Count; j++)
                    {
                        bytBuffer[j] = ButtonCombination[j];
                    }
                }
                if (HDLUDP.AddBufToSndList(ref bytBuffer, 6508, SubnetID, DeviceID, false, true, true, false, DeviceIP, this))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                    isSaveButtonCombination = false;
                }
                else
                    return false;
            }
            return true;
        }


        #region 读取背光属性

        /// <summary>
        /// For color-backlight types, picks 1, 2 or 4 channels from the type lists; if no list
        /// matches, the count is 0, nothing is sent and the list ends empty. Each channel is then
        /// requested in turn with command 5522, whose payload is the channel number starting at 1.
        /// Bytes 26 to 28 of each reply become the R, G and B of a ButtonColorInfo whose LoopID is
        /// that channel. Example: a 2-channel panel sends [1] then [2] and ends with two entries. A
        /// failed request returns false, with only the earlier channels in the list.
        /// </summary>
        public bool ReadBacklightRGBInfo()
        {
            if (NormalPanelDeviceTypeList.minBacklightHasColorDeviceType.Contains(DeviceType))
            {
                byte bytChannelNumbers = 0;
                if (NormalPanelDeviceTypeList.minBacklightWith1ChannelPanleDeviceType.Contains(DeviceType))
                    bytChannelNumbers = 1;
                else if (NormalPanelDeviceTypeList.minBacklightWith2ChannelPanleDeviceType.Contains(DeviceType))
                    bytChannelNumbers = 2;
                else if (NormalPanelDeviceTypeList.minBacklightWith4ChannelPanleDeviceType.Contains(DeviceType))
                    bytChannelNumbers = 4;
                BackChannelLightColor.Clear();
                for (byte bytGroup = 1; bytGroup <= bytChannelNumbers; bytGroup++)
                {
                    byte[] outBuffer = new byte[] { bytGroup };
                    // The fourth boolean argument is true for wireless device types.
                    if (HDLUDP.AddBufToSndList(ref outBuffer, 5522, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        ButtonColorInfo tmpitem_Panel4Key_ButtonColorInfo = new ButtonColorInfo();
                        tmpitem_Panel4Key_ButtonColorInfo.LoopID = bytGroup;
                        tmpitem_Panel4Key_ButtonColorInfo.BackChannelColor = System.Drawing.Color.FromArgb(outBuffer[26], outBuffer[27], outBuffer[28]);
                        BackChannelLightColor.Add(tmpitem_Panel4Key_ButtonColorInfo);
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        // 保存背光RGB
        public bool SaveBacklightRGBInfo(DeviceReadPageDefine PageIndex)
        {
            // Walks BackChannelLightColor by position and sends [LoopID, R, G, B] with command
            // 5520 for each entry. An entry is sent only when every page is being written or its
            // isSaveColor flag is set, and the flag is cleared after each success. The extra
            // arguments take the LoopID from ButtonColorInfoList at the same index, so that list
            // needs at least as many entries as BackChannelLightColor. A failure stops the loop
            // and returns false, leaving later entries unsent and still flagged.
            if (NormalPanelDeviceTypeList.minBacklightHasColorDeviceType.Contains(DeviceType))
            {
                for (byte bytGroup = 0; bytGroup < BackChannelLightColor.Count; bytGroup++)
                {
                    if (PageIndex == DeviceReadPageDefine.AllPage || BackChannelLightColor[bytGroup].isSaveColor)
                    {
                        byte[] outBuffer = { BackChannelLightColor[bytGroup].LoopID, BackChannelLightColor[bytGroup].BackChannelColor.R, BackChannelLightColor[bytGroup].BackChannelColor.G, BackChannelLightColor[bytGroup].BackChannelColor.B };
                        if (HDLUDP.AddBufToSndList(ref outBuffer, 5520, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, ButtonColorInfoList[bytGroup].LoopID))
                        {
                            BackChannelLightColor[bytGroup].isSaveColor = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                            return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region 经典面板时间显示背光

        /// <summary>
        /// Types without a backlight channel, and types in the no-delay list, are skipped and the
        /// method returns true. Otherwise the reply to command 5526 supplies the sleep/normal mode
        /// at index 25, brightness at 26 and sleep delay at 27.
        /// </summary>
        public bool ReadBacklightEcoInfo()
        {
            if (NormalPanelDeviceTypeList.minHasBacklightChannelPanleDeviceType.Contains(DeviceType) && !NormalPanelDeviceTypeList.minBacklightwithoutDelayTimeDeviceType.Contains(DeviceType))
            {
                byte[] outBuffer = null;
                if (HDLUDP.AddBufToSndList(ref outBuffer, 5526, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                {
                    BacklightSleeporNormal = outBuffer[25];
                    // Any mode byte above 1 is treated as 0.
                    if (BacklightSleeporNormal > 1)
                        BacklightSleeporNormal = 0;

                    BacklightNormalBrightness = outBuffer[26];
                    BacklightSleepDelay = outBuffer[27];
                    // When isReadDefaultConfig is set, the delay read from the device is replaced
                    // with 10.
                    if (isReadDefaultConfig)
                        BacklightSleepDelay = 10;
                    // The flag is cleared after all three setters have run, so the values just
                    // read count as saved.
                    isSaveBackChannellightDelayInfo = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 保存背光属性
        /// </summary>
        public bool SaveBacklightEcoInfo(DeviceReadPageDefine PageIndex)
        {
            // Uses the same type condition as ReadBacklightEcoInfo.
            if (NormalPanelDeviceTypeList.minHasBacklightChannelPanleDeviceType.Contains(DeviceType) && !NormalPanelDeviceTypeList.minBacklightwithoutDelayTimeDeviceType.Contains(DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllPage || isSaveBackChannellightDelayInfo)
                {
                    // The byte order matches the read layout (mode, brightness, delay), and the
                    // block is sent with command 5524.
                    byte[] outBuffer = { BacklightSleeporNormal, BacklightNormalBrightness, BacklightSleepDelay };
                    if (HDLUDP.AddBufToSndList(ref outBuffer, 5524, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        CommonFunction.TimeBetwnNext(20, this);
                        isSaveBackChannellightDelayInfo = false;
                    }
                    else
                        return false;
                }
            }
            return true;
        }
        #endregion

    }
}
