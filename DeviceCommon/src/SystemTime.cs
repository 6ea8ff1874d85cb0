/*
 * Holds a UDP device's clock, from a two-digit year through seconds, plus a broadcast interval, a
 * clock mode and two save flags. Every clock setter raises "SystemTime", the interval and clock
 * mode both raise "BroadCastTime", and the save flags raise an empty name. The weekday is not
 * stored: it is computed from year, month and day whenever Week is read, and reading it can change
 * Month and Day.
 */
using System;
using System.ComponentModel;

namespace DeviceCommon
{
    /// <summary>
    /// 设备全局时间类,仅UDP设备适用
    /// </summary>
    [Serializable]
    public class SystemTime : INotifyPropertyChanged
    {
        /// <summary>
        /// 设备的年月日星期时分秒
        /// </summary>
        private byte _Year;
        /// <summary>
        /// Stored as an offset from 2000; intYear adds 2000, so 24 stands for 2024 and the byte
        /// range covers 2000 to 2255.
        /// </summary>
        public byte Year { get { return _Year; } set { _Year = value; NotifyPropertyChanged(_Year, "SystemTime"); } }
        /// <summary>
        /// 设备的年月日星期时分秒
        /// </summary>
        private byte _Month;
        public byte Month { get { return _Month; } set { _Month = value; NotifyPropertyChanged(_Month, "SystemTime"); } }
        /// <summary>
        /// 设备的年月日星期时分秒
        /// </summary>
        private byte _Day;
        public byte Day { get { return _Day; } set { _Day = value; NotifyPropertyChanged(_Day, "SystemTime"); } }
        /// <summary>
        /// 设备的年月日星期时分秒
        /// </summary>
        private byte _Hour;
        public byte Hour { get { return _Hour; } set { _Hour = value; NotifyPropertyChanged(_Hour, "SystemTime"); } }
        /// <summary>
        /// 设备的年月日星期时分秒
        /// </summary>
        private byte _Minute;
        public byte Minute { get { return _Minute; } set { _Minute = value; NotifyPropertyChanged(_Minute, "SystemTime"); } }
        /// <summary>
        /// 设备的年月日星期时分秒
        /// </summary>
        private byte _Second;
        public byte Second { get { return _Second; } set { _Second = value; NotifyPropertyChanged(_Second, "SystemTime"); } }
        /// <summary>
        /// 设备的年月日星期时分秒 设置值无意义 取决于年月日等确定的值0-6
        /// </summary>
        public byte Week
        {
            // Reading Week rewrites a zero Month or Day to 1, which raises "SystemTime" events as
            // a side effect. DayOfWeek's underlying value is returned, Sunday 0 to Saturday 6; for
            // example Year 24, Month 1, Day 1 is 2024-01-01, a Monday, giving 1. An impossible
            // date such as Month 13 or Day 31 in February makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            get
            {
                if (Month == 0) Month = 1;
                if (Day == 0) Day = 1;
                return Convert.ToByte(new DateTime(intYear, Month, Day).DayOfWeek.GetHashCode());
            }
        }

        /// <summary>
        /// 转播数据和设置时间对应
        /// </summary>
        /// <returns></returns>
        private int intYear
        {
            get
            {
                return Year + 2000;
            }
        }
        /// <summary>
        /// 转播间隔
        /// </summary>
        private byte _bytBroadCastTime = 0;
        /// <summary>
        /// The interval and the clock type share the name "BroadCastTime", so one handler covers
        /// both.
        /// </summary>
        public byte bytBroadCastTime { get { return _bytBroadCastTime; } set { _bytBroadCastTime = value; NotifyPropertyChanged(_bytBroadCastTime, "BroadCastTime"); } }
        private byte _bytClockType = 0;//0不计时 1计时模式1 2计时模式2
        public byte bytClockType { get { return _bytClockType; } set { _bytClockType = value; NotifyPropertyChanged(_bytClockType, "BroadCastTime"); } }


        /// <summary>
        /// JsonProperty makes Json.NET write these private save flags in addition to their public
        /// properties.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        private bool _isSaveSystemTme = false;
        public bool isSaveSystemTme { get { return _isSaveSystemTme; } set { _isSaveSystemTme = value; NotifyPropertyChanged(_isSaveSystemTme, ""); } }
        [Newtonsoft.Json.JsonProperty]
        private bool _isSaveBroadcastTme = false;
        public bool isSaveBroadcastTme { get { return _isSaveBroadcastTme; } set { _isSaveBroadcastTme = value; NotifyPropertyChanged(_isSaveBroadcastTme, ""); } }

        /// <summary>
        /// 索引change
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged(object property, string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Unlike Summers, the sender here is this object; the value argument is not
                // forwarded.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
