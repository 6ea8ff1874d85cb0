/*
 * Reads and writes the settings of a curtain motor device over HDLUDP, keeping them in an
 * observable collection of TrietexCurtain entries plus a module-level LED flag. ReadDeviceConfig
 * and SaveDeviceConfig each run the base class step first and stop at the first failed exchange.
 * The device type picks the protocol: types in the RENVETO motor list use commands 0x1f02 and
 * 0x1f00, and types in the ChuangMing list use 0x7032 and 0x7030. Types in the ChuangMing LED list
 * also exchange 0xdb3e and 0xdb3c. Change notifications from entries are passed up through the
 * module's NotifyPropertyChanged, and OnProcess reports progress from 1 to 100.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace DeviceCommon
{
    /// <summary>
    /// Data module for trietex module
    /// </summary>
    [Serializable]
    public class TrietexCurtainModule : CurtainBasic
    {
        /// <summary>
        /// Json mark
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        private string _TrietexCurtainModuleJsonMark = "TrietexCurtainModule";
        public string TrietexCurtainModuleJsonMark { get { return _TrietexCurtainModuleJsonMark; } }
        /// <summary>
        /// Observable collection of TrietexCurtain
        /// </summary>
        public ObservableCollection<TrietexCurtain> myCurtainTrietex = new ObservableCollection<TrietexCurtain>();
        /// <summary>
        /// Instantiate object and  add event to collection changed event
        /// </summary>
        public TrietexCurtainModule()
        {
            // Hooked in the constructor so entries added later, including the one ReadChannelInfo
            // creates, get their property handler attached.
            myCurtainTrietex.CollectionChanged += MyCurtainTrietex_CollectionChanged;
        }
        /// <summary>
        /// Collection changed event handler, subscribes to property changes of added trietex curtains
        /// </summary>
        private void MyCurtainTrietex_CollectionChanged(object sender,
                 System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions attach the handler; items arriving through any other action are not
            // hooked here.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is TrietexCurtain)
                    {
                        (item as TrietexCurtain).PropertyChanged += myCurtainTrietex_PropertyChanged;
                    };
                }
            }
            // An empty property name is raised for every collection change of any kind, including
            // removals.
            NotifyPropertyChanged(this, "");
        }
        /// <summary>
        /// When trietexcurtain property changed, this method is called
        /// </summary>
        /// <param name="sender">Object of trietexcurtain</param>
        /// <param name="propervalue">Property value</param>
        /// <param name="propertyname">property name</param>
        private void myCurtainTrietex_PropertyChanged(object sender, object propervalue, string propertyname)
        {
            // The prefix lets listeners tell an entry's change from a change on the module itself,
            // and the entry is passed as sender.
            NotifyPropertyChanged(sender, "myCurtainTrietex_" + propertyname);
        }

        private byte _LEDEnable;

        public byte LEDEnable
        {
            get { return _LEDEnable; }
            // The new byte value is passed as the first argument, not the module.
            set { _LEDEnable = value; NotifyPropertyChanged(_LEDEnable, "LEDEnable"); }
        }
        /// <summary>
        /// When true, SaveDeviceConfig writes the LED setting even if the page is not AllInfo. It
        /// is cleared after a successful read or write.
        /// </summary>
        public bool isSaveLEDEnable { get; set; }

        public void ReadTrietexCurtainDefaulConfig()
        {
            // The boolean result of the read is discarded.
            ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo);
        }
        /// <summary>
        /// Read channel info of the trietex curtain
        /// </summary>
        public bool ReadChannelInfo()
        {
            // Only the first entry is filled. If the collection is empty, a new entry is added,
            // which fires CollectionChanged and hooks it.
            TrietexCurtain mTrietexCurtain = new TrietexCurtain(DeviceGuid, ProjectGuid);
            if (myCurtainTrietex.Count > 0)
            {
                mTrietexCurtain = myCurtainTrietex[0];
            }
            else
            {
                myCurtainTrietex.Add(mTrietexCurtain);
            }
            // Passed by ref, so AddBufToSndList can hand back the reply, whose fixed byte offsets
            // are read below.
            byte[] msgBufRcv = null;
            // A type in neither list sends nothing, yet still reports progress 2 and returns true.
            if (CurtainDeviceTypeList.RENVETOMotorCurtainDeviceType.Contains(DeviceType))
            {
                if (HDLUDP.AddBufToSndList(ref msgBufRcv, 0x1f02, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    mTrietexCurtain.MotorRotation = msgBufRcv[25];
                    mTrietexCurtain.AutoOffWhenPowerON = msgBufRcv[26];
                    mTrietexCurtain.DragMode = msgBufRcv[27];
                    // Two bytes form a big-endian value in hundredths, truncated by integer
                    // division: bytes 1 and 244 give 500, and 500 / 100 gives 5.
                    mTrietexCurtain.LongDragLength = (msgBufRcv[28] * 256 + msgBufRcv[29]) / 100;
                    mTrietexCurtain.ShortDragLength = (msgBufRcv[30] * 256 + msgBufRcv[31]) / 100;
                    mTrietexCurtain.SafeDragLength = (msgBufRcv[32] * 256 + msgBufRcv[33]) / 100;
                    // These defaults replace the values just decoded, but the device must still
                    // reply, or the method returns false first.
                    if (isReadDefaultConfig)
                    {
                        mTrietexCurtain.DragMode = 1;
                        mTrietexCurtain.LongDragLength = 5;
                        mTrietexCurtain.ShortDragLength = 5;
                        mTrietexCurtain.SafeDragLength = 5;
                    }
                    // The entry now matches the device, so its pending-save flag is cleared.
                    mTrietexCurtain.isSaveBasicInfo = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
            }
            else if (CurtainDeviceTypeList.ChuangMingCurtainDeviceType.Contains(DeviceType))
            {
                if (HDLUDP.AddBufToSndList(ref msgBufRcv, 0x7032, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    mTrietexCurtain.isSaveChuangMingInfo = false;
                    mTrietexCurtain.ChuangMingMotorInfo = msgBufRcv[25];
                    if (isReadDefaultConfig) mTrietexCurtain.ChuangMingMotorInfo = 1;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
                // The LED value needs a second request. If it fails, the method returns false
                // although the motor info is already stored.
                if (CurtainDeviceTypeList.ChuangMingCurtainDeviceTypeWithLED.Contains(DeviceType))
                {
                    // Reset so the second reply is not mixed up with the first buffer.
                    msgBufRcv = null;
                    if (HDLUDP.AddBufToSndList(ref msgBufRcv, 0xdb3e, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        // Set through the property, so an LEDEnable notification is raised.
                        LEDEnable = msgBufRcv[27];
                        isSaveLEDEnable = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            OnProcess(2);
            return true;
        }
        /// <summary>
        ///Read device's all page config based on page index given 
        ///override base method, base also been called
        /// </summary>
        /// <param name="PageIndex">Enum value of page index</param>
        /// <returns>Success or failed</returns>
        public override bool ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            // Progress runs 1, then 2 from ReadChannelInfo, then 100. Any false result stops the
            // chain before the remark pages are read.
            if (!base.ReadDeviceConfig(PageIndex)) return false;
            OnProcess(1);
            if (!ReadChannelInfo()) return false;
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex, true)) return false;
            OnProcess(100);
            return true;
        }
        /// <summary>
        /// Save all configurations of device based on PageIndex
        /// </summary>
        /// <returns>Success or failed</returns>
        public override bool SaveDeviceConfig(DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            byte[] msgBuf = null;
            if (!base.SaveDeviceConfig(PageIndex)) return false;
            OnProcess(1);
            // Every entry is written with the same command, and progress is 2 plus the entry
            // index.
            for (int i = 0; i < myCurtainTrietex.Count; i++)
            {
                TrietexCurtain mrollerCurtain = myCurtainTrietex[i];
                if (CurtainDeviceTypeList.RENVETOMotorCurtainDeviceType.Contains(DeviceType))
                {
                    msgBuf = new byte[9];
                    msgBuf[0] = mrollerCurtain.MotorRotation;
                    msgBuf[1] = mrollerCurtain.AutoOffWhenPowerON;
                    msgBuf[2] = mrollerCurtain.DragMode;
                    // The length is encoded back into two bytes, the reverse of the read: 5 gives
                    // 500, so the high byte is 1 and the low byte is 244. byte.Parse throws an
                    // OverflowException if either part exceeds 255.
                    msgBuf[3] = byte.Parse((mrollerCurtain.LongDragLength * 100 / 256).ToString());
                    msgBuf[4] = byte.Parse((mrollerCurtain.LongDragLength * 100 % 256).ToString());
                    // For these types, the short and safe lengths on the entry itself are
                    // overwritten with 5 before encoding, so the change stays in memory.
                    if (CurtainDeviceTypeList.NormalMotorCurtainSpecialDeviceType715.Contains(DeviceType))
                    {
                        mrollerCurtain.ShortDragLength = 5;
                        mrollerCurtain.SafeDragLength = 5;
                    }
                    msgBuf[5] = byte.Parse((mrollerCurtain.ShortDragLength * 100 / 256).ToString());
                    msgBuf[6] = byte.Parse((mrollerCurtain.ShortDragLength * 100 % 256).ToString());
                    msgBuf[7] = byte.Parse((mrollerCurtain.SafeDragLength * 100 / 256).ToString());
                    msgBuf[8] = byte.Parse((mrollerCurtain.SafeDragLength * 100 % 256).ToString());
                    if (HDLUDP.AddBufToSndList(ref msgBuf, 0x1f00, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        mrollerCurtain.isSaveBasicInfo = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (CurtainDeviceTypeList.ChuangMingCurtainDeviceType.Contains(DeviceType))
                {
                    // Only the first of the three bytes is set; the rest are sent as zero.
                    msgBuf = new byte[3];
                    msgBuf[0] = mrollerCurtain.ChuangMingMotorInfo;
                    if (HDLUDP.AddBufToSndList(ref msgBuf, 0x7030, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        mrollerCurtain.isSaveChuangMingInfo = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                    if (CurtainDeviceTypeList.ChuangMingCurtainDeviceTypeWithLED.Contains(DeviceType))
                    {
                        // The LED is written when it has a pending change, or on a full AllInfo
                        // save.
                        if (isSaveLEDEnable || PageIndex == DeviceReadPageDefine.AllInfo)
                        {
                            msgBuf = new byte[2];
                            msgBuf[0] = 0x01;
                            msgBuf[1] = 0;
                            // Any LEDEnable value other than 1 is sent as 0.
                            if (LEDEnable == 1) msgBuf[1] = 1;
                            if (HDLUDP.AddBufToSndList(ref msgBuf, 0xdb3c, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                            {
                                isSaveLEDEnable = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                OnProcess(2 + i);
            }
            // The module change flag is cleared only after every entry is written; an early return
            // leaves it set.
            isDeviceInfoChanged = false;
            msgBuf = null;
            OnProcess(100);
            return true;
        }

    }
}
