/*
 * Holds a gateway's daylight-saving start and end settings: an enable byte, month, day, weekday
 * and time for each end. ReadSummers asks the device for these values and copies ten bytes from
 * fixed offsets of the reply into the properties. Each assignment raises "Config", so one
 * successful read fires ten events, and listeners can see a mix of old and new values between
 * them. Events are raised with the property's boxed value as sender, not with this object. The
 * save flag decides whether the settings are saved and reports under an empty name.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// 仅适用于网关
    /// </summary>
    [Serializable]
    public class Summers : INotifyPropertyChanged
    {
        #region 开始时间
        /// <summary>
        /// 开始时间标志：00xxh 不使能夏令时间功能xxH将无任何意义
        /// </summary>
        private byte _StartEnable = 0;
        /// <summary>
        /// Each start and end setter passes its own new value and the shared name "Config", so
        /// handlers see which value changed only through the sender, never through the name.
        /// </summary>
        public byte StartEnable { get { return _StartEnable; } set { _StartEnable = value; NotifyPropertyChanged(_StartEnable, "Config"); } }
        /// <summary>
        /// 开始时间月份：0x00-0x0CH：该参数定义该自动夏令时开始的月份。注意：当时间标志是0x00时，参数无效
        /// </summary>
        private byte _StartMonth = 0;
        public byte StartMonth { get { return _StartMonth; } set { _StartMonth = value; NotifyPropertyChanged(_StartMonth, "Config"); } }
        /// <summary>
        /// 0x01-0x1FH：该参数定义该自动夏令时开始的天。注意：当时间标志是0x00时，参数无效
        /// </summary>
        private byte _StartDay = 0;
        public byte StartDay { get { return _StartDay; } set { _StartDay = value; NotifyPropertyChanged(_StartDay, "Config"); } }
        /// <summary>
        ///0x01-0x07H：该参数定义该自动夏令时开始时是周几，1为星期天，2为星期一，依次类推。注意：当时间标志是0x00H时，参数无效 当值为0时为指定天
        /// </summary>
        private byte _StartWeek = 0;
        public byte StartWeek { get { return _StartWeek; } set { _StartWeek = value; NotifyPropertyChanged(_StartWeek, "Config"); } }
        /// <summary>
        ///0x00-0xFFH：该参数定义该自动夏令时开始时是当前天的第几分钟。注意：当时间标志是0x00时，参数无效
        /// </summary>
        private byte _StartTime = 0;
        public byte StartTime { get { return _StartTime; } set { _StartTime = value; NotifyPropertyChanged(_StartTime, "Config"); } }
        #endregion
        #region 结束时间
        /// <summary>
        /// 结束时间标志：00xxh 不使能夏令时间功能xxH将无任何意义
        /// </summary>
        private byte _EndEnable = 0;
        public byte EndEnable { get { return _EndEnable; } set { _EndEnable = value; NotifyPropertyChanged(_EndEnable, "Config"); } }
        /// <summary>
        /// 开始时间月份：0x00-0x0CH：该参数定义该自动夏令时开始的月份。注意：当时间标志是0x00时，参数无效
        /// </summary>
        private byte _EndMonth = 0;
        public byte EndMonth { get { return _EndMonth; } set { _EndMonth = value; NotifyPropertyChanged(_EndMonth, "Config"); } }
        /// <summary>
        /// 0x01-0x1FH：该参数定义该自动夏令时开始的天。注意：当时间标志是0x00时，参数无效
        /// </summary>
        private byte _EndDay = 0;
        public byte EndDay { get { return _EndDay; } set { _EndDay = value; NotifyPropertyChanged(_EndDay, "Config"); } }
        /// <summary>
        ///0x01-0x07H：该参数定义该自动夏令时开始时是周几，1为星期天，2为星期一，依次类推。注意：当时间标志是0x00H时，参数无效当值为0时为指定天
        /// </summary>
        private byte _EndWeek = 0;
        public byte EndWeek { get { return _EndWeek; } set { _EndWeek = value; NotifyPropertyChanged(_EndWeek, "Config"); } }
        /// <summary>
        ///0x00-0xFFH：该参数定义该自动夏令时开始时是当前天的第几分钟。注意：当时间标志是0x00时，参数无效
        /// </summary>
        private byte _EndTime = 0;
        public byte EndTime { get { return _EndTime; } set { _EndTime = value; NotifyPropertyChanged(_EndTime, "Config"); } }
        #endregion

        /// <summary>
        /// 保存标志
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        private bool _isSaveInfo = false;
        /// <summary>
        /// Passes _EndTime as sender and an empty name, so the event's sender does not carry the
        /// new flag value.
        /// </summary>
        public bool isSaveInfo { get { return _isSaveInfo; } set { _isSaveInfo = value; NotifyPropertyChanged(_EndTime, ""); } }
        /// <summary>
        /// 索引change
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged(object property, string propertyName)
        {
            if (PropertyChanged != null)
            {
                // The sender is the value handed in by the setter, a boxed byte or bool, so
                // handlers cannot reach this object through sender.
                PropertyChanged(property, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 读取夏令时配置信息
        /// </summary>
        /// <param name="SubnetID"></param>
        /// <param name="DeviceID"></param>
        /// <param name="DeviceType"></param>
        /// <param name="DeviceIP"></param>
        public bool ReadSummers(byte SubnetID, byte DeviceID, int DeviceType, string DeviceIP, DeviceBasic device)
        {
            // Operation code sent to the device; the byte offsets read below assume the reply to
            // this code.
            int intOptCode = 7450;
            // Starts null; AddBufToSndList fills it by reference with the reply when it returns
            // true, and the read uses only that buffer. Whether the device type is in
            // CsConst.minAllWirelessDeviceType is passed on to the send call.
            byte[] sendbuf = null;
            //发送并等待回复
            if (HDLUDP.AddBufToSndList(ref sendbuf, intOptCode, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, device))
            {
                #region 读取配置
                // Offsets 26, 29, 31, 32 and 33 fill the start values and 34, 37, 39, 40 and 41
                // the end values, in the same order for both ends: enable, month, time, week, day.
                // Bytes 27-28, 30, 35-36 and 38 are not read.
                StartEnable = sendbuf[26];
                StartMonth = sendbuf[29];
                StartTime = sendbuf[31];
                StartWeek = sendbuf[32];
                StartDay = sendbuf[33];
                EndEnable = sendbuf[34];
                EndMonth = sendbuf[37];
                EndTime = sendbuf[39];
                EndWeek = sendbuf[40];
                EndDay = sendbuf[41];

                #endregion
                // Drops the local reference to the reply buffer; the values were already copied
                // into the properties.
                sendbuf = null;
            }
            else
                return false;
            // On a failed exchange the method returns false before any assignment, so the
            // properties keep their previous values and no events fire.
            return true;
        }

    }
}
