/*
 * Holds a serial port's configuration bytes, an address byte, third-party refresh and count
 * settings, and flags that choose which values are saved. Setting Param1 or Param2, either
 * third-party value, or isSavePortInfo raises the class's PropertyChanged event. The other save
 * flags and ID raise nothing. Both parameter bytes report under the shared name "Param", so a
 * listener sees a change to either one the same way.
 */
using System;
using System.ComponentModel;

namespace DeviceCommon
{
    [Serializable]
    public class RS232PortParam
    {
        /// <summary>
        /// 设备网关地址
        /// </summary>
        public byte ID { get; set; }
        /// <summary>
        /// 端口的波特率 数据位数 停止位数和奇偶校验方式等通讯配置信息
        /// </summary>
        private byte _Param1;
        public byte Param1
        {
            get { return _Param1; }
            // Param1 and Param2 both report "Param", so a handler cannot tell from the name which
            // of the two changed.
            set { _Param1 = value; NotifyPropertyChanged(_Param1, "Param"); }
        }
        /// <summary>
        /// 端口的波特率 数据位数 停止位数和奇偶校验方式等通讯配置信息
        /// </summary>
        private byte _Param2;
        public byte Param2
        {
            get { return _Param2; }
            set { _Param2 = value; NotifyPropertyChanged(_Param2, "Param"); }
        }

        /// <summary>
        /// Both third-party values start at zero and report under their own property names.
        /// </summary>
        private byte _ThirdPardRefreshInterval = 0x00;
        public byte ThirdPardRefreshInterval
        {
            get { return _ThirdPardRefreshInterval; }
            set { _ThirdPardRefreshInterval = value; NotifyPropertyChanged(_ThirdPardRefreshInterval, "ThirdPardRefreshInterval"); }
        }

        private byte _ThirdPardConfigCount = 0x00;
        public byte ThirdPardConfigCount
        {
            get { return _ThirdPardConfigCount; }
            set { _ThirdPardConfigCount = value; NotifyPropertyChanged(_ThirdPardConfigCount, "ThirdPardConfigCount"); }
        }

        /// <summary>
        /// These two save flags are plain auto-properties and raise no change event.
        /// </summary>
        public bool isSaveThirdPardRefreshInterval { get; set; }

        public bool isSaveThirdPardConfigCount { get; set; }

        /// <summary>
        /// 保存标志，之前有设备无论如何会保存如485口的总数，现在需要配置保存
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        private bool _isSavePortInfo = false;
        /// <summary>
        /// Reports an empty property name; under PropertyChangedEventArgs convention an empty name
        /// signals that all properties may have changed.
        /// </summary>
        public bool isSavePortInfo { get { return _isSavePortInfo; } set { _isSavePortInfo = value; NotifyPropertyChanged(_isSavePortInfo, ""); } }


        /// <summary>
        /// 索引change
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged(object porperty, string propertyName)
        {
            if (PropertyChanged != null)
            {
                // The value argument is not forwarded; listeners get this object as sender and
                // only the name.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
