/*
 * Reads and writes a curtain-type dry-contact module's per-channel name, forward on and off
 * delays, and forward and backward run times over HDLUDP, on top of the DryContact base class.
 * Channel data lives in myCurtainChannel, an observable collection whose handler hooks each added
 * CurtainChannel. That hook re-raises the channel's property changes from this device under a
 * prefixed name. ReadDeviceConfig fills the collection, creating channel 1 if it is absent, and
 * clears each item's dirty flags as values arrive. SaveDeviceConfig sends only flagged values
 * unless the page is AllInfo, and clears each flag after its write; both methods run the base
 * operation first and stop with false at the first failed request.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace DeviceCommon
{
    [Serializable]
    public class DryContactCurtain : DryContact
    {
        /// <summary>
        /// Private but tagged JsonProperty, so this fixed class name is written into the serialized
        /// object; nothing here reassigns it.
        /// </summary>
        [JsonProperty]
        private string _DryContactCurtainJsonMark = "DryContactCurtain";

        /// <summary>
        /// Because the collection is created in its initializer, the constructor's
        /// CollectionChanged hook covers every Add made after construction.
        /// </summary>
        public ObservableCollection<CurtainChannel> myCurtainChannel = new ObservableCollection<CurtainChannel>();
        

        public DryContactCurtain()
        {
            myCurtainChannel.CollectionChanged += new NotifyCollectionChangedEventHandler(MyCurtainChan_CollectionChanged);
        }

        public string DryContactCurtainJsonMark { get { return _DryContactCurtainJsonMark; } }

        /// <summary>
        /// Only Add actions hook PropertyChanged on the new items, while every action raises a
        /// device-level change with an empty property name.
        /// </summary>
        private void MyCurtainChan_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object item in e.NewItems)
                {
                    if (item != null && item is CurtainChannel)
                    {
                        (item as CurtainChannel).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(DryContactCurtain_PropertyChanged);
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }
        /// <summary>
        /// Passes the channel object and the new value through and prefixes the property name, so a
        /// change of "Name" arrives as "myCurtainChannel_Name".
        /// </summary>
        void DryContactCurtain_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myCurtainChannel_" + propertyname);
        }


        public void ReadDryContactCurtainDefaulConfig()
        {
            this.ReadDeviceConfig(DeviceReadPageDefine.AllInfo);            
        }
        
        /// <summary>
        /// Channel data is fetched only for a full read or the curtain-channel page; base data is
        /// read first and remarks last.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            byte[] CmdBuffer = null;
            if (!base.ReadDeviceConfig(PageIndex))
                return false;
           
            OnProcess(50);
            #region 设备基本信息读取
            if (PageIndex == DeviceReadPageDefine.AllInfo
                || PageIndex == DeviceReadPageDefine.WirelessCurtainChannel)
            {
                #region 读取继电器2*CoverChanel个回路信息 逻辑名字 正反转延时 运行时间     

                // The loop runs once, for channel 1 only. Each pass sends four requests in a fixed
                // order and returns false at the first failure, leaving the later values unread.
                for (byte loopid = 1; loopid <= 1; loopid++)
                {
                    CurtainChannel CurtainChan = null;
                    // Reuses the channel with this LoopID or creates and adds one; adding it also
                    // hooks its PropertyChanged through the collection handler.
                    if (myCurtainChannel.Count > 0 && myCurtainChannel.Where(p => p.LoopID == loopid).Count() > 0)
                    {
                        CurtainChan = myCurtainChannel.Where(p => p.LoopID == loopid).FirstOrDefault() as CurtainChannel;
                    }
                    else
                    {
                        CurtainChan = new CurtainChannel(DeviceGuid, ProjectGuid);
                        CurtainChan.LoopID = loopid;
                        this.myCurtainChannel.Add(CurtainChan);
                    }

                    #region  通道名称 读取
                    CmdBuffer = new byte[] { loopid };
                    int CMDreadCurtainName = 0x332A;// read curtain name
                    // Types in WirelessMS04WithOneCurtainG2 read the name with a different
                    // command. In both cases the channel number is sent and 20 name bytes are
                    // taken from reply offset 26.
                    if (DryContactDeviceType.WirelessMS04WithOneCurtainG2.Contains(this.DeviceType)) CMDreadCurtainName = 0xf00E;
                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(CMDreadCurtainName),
                                this.SubnetID, this.DeviceID,
                                false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {

                        byte[] b = new byte[20];
                        Array.Copy(CmdBuffer, 26, b, 0, b.Length);
                        CurtainChan.Name = CommonFunction.Byte2String(b);
                        CurtainChan.isSaveName = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    #endregion
                    #region 正反转延时 读取
                    CmdBuffer = new byte[] { loopid };
                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(0xf04d),
                                this.SubnetID, this.DeviceID,
                                false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        // The reply holds two high-byte-first 16-bit values, the on delay in bytes
                        // 25 and 26 and the off delay in 27 and 28. For example 0x01, 0x2C gives
                        // 1*256+44 = 300, and a value above 32767 makes Convert.ToInt16 throw
                        // instead of returning false.
                        CurtainChan.ForwardOnDelay = Convert.ToInt16(CmdBuffer[25] * 256 + CmdBuffer[26]);
                        CurtainChan.ForwardOFFDelay = Convert.ToInt16(CmdBuffer[27] * 256 + CmdBuffer[28]);
                        CurtainChan.isSaveForwardOnDelay = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    #endregion

                    #region 正转开启运行时间
                    // Types other than G2 send this request with no payload and read the run time
                    // at offsets 25 and 26. G2 types send the channel number and get a reply
                    // shifted by one byte, so ilength moves the read to offsets 26 and 27.
                    CmdBuffer = new byte[0];
                    byte ilength = 0;
                    if (DryContactDeviceType.WirelessMS04WithOneCurtainG2.Contains(this.DeviceType))
                    {
                        CmdBuffer = new byte[] { loopid };
                        ilength = 1;
                    }
                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(0x3322),
                                this.SubnetID, this.DeviceID,
                                false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        CurtainChan.ForwardRunTime = Convert.ToInt16(CmdBuffer[25 + ilength] * 256 + CmdBuffer[26 + ilength]);
                        CurtainChan.isSaveForwardRunTime = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    #endregion

                    #region 反转开启运行时间
                    // Same layout as the forward run time, except that the no-payload case passes
                    // null rather than an empty array.
                    CmdBuffer = null;
                    ilength = 0;
                    if (DryContactDeviceType.WirelessMS04WithOneCurtainG2.Contains(this.DeviceType))
                    {
                        CmdBuffer = new byte[] { loopid };
                        ilength = 1;
                    }
                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(0x3326),
                                this.SubnetID, this.DeviceID,
                                false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        CurtainChan.BackwardRunTime = Convert.ToInt16(CmdBuffer[25 + ilength] * 256 + CmdBuffer[26 + ilength]);
                        CurtainChan.isSaveBackwardRunTime = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    #endregion

                    // For the single channel this reports 51.
                    OnProcess(50 + loopid);
                }
                #endregion
            }
            #endregion
            if (!base.ReadDeviceRemarkAddSetReadPages(PageIndex, false))
                return false;
          
            OnProcess(100);
            CmdBuffer = null;
            return true;
        }

        /// <summary>
        /// Each channel can get up to four writes: name, delays, forward run time and backward run
        /// time, each sent when the page is AllInfo or its own flag is set.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            #region 保存基本信息
            byte[] CmdBuffer = null;
            if (!base.SaveDeviceConfig(PageIndex))
            {
                return false;
            }

            OnProcess(50);
            #region 保存回路名字
            foreach (CurtainChannel obj in myCurtainChannel)
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || obj.isSaveName)
                {
                    CmdBuffer = new byte[21];
                    // Byte 0 is fixed at 1 rather than taken from obj.LoopID, followed by 20 name
                    // bytes; G2 types use the other name command with the same payload.
                    CmdBuffer[0] = 0x01;
                    int CMDSaveCurtainChannelName = 0x3328;
                    if (DryContactDeviceType.WirelessMS04WithOneCurtainG2.Contains(this.DeviceType)) CMDSaveCurtainChannelName = 0xf010;
                    byte[] b = CommonFunction.StringToByte(obj.Name);
                    CommonFunction.CopyRemarkBufferToSendBuffer(b, CmdBuffer, 1, 20);
                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(CMDSaveCurtainChannelName),
                                this.SubnetID, this.DeviceID,
                                false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        obj.isSaveName = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                }
                //保存正反转开启延时
                if (PageIndex == DeviceReadPageDefine.AllInfo || obj.isSaveForwardOnDelay)
                {
                    // The four-byte payload has no channel byte: the on delay and then the off
                    // delay, each high byte first, so 300 is sent as 1, 44. Each delay must be
                    // between 0 and 65535, because Convert.ToByte throws for a negative or
                    // out-of-range byte.
                    CmdBuffer = new byte[4];
                    CmdBuffer[0] = Convert.ToByte(obj.ForwardOnDelay / 256);
                    CmdBuffer[1] = Convert.ToByte(obj.ForwardOnDelay % 256);
                    CmdBuffer[2] = Convert.ToByte(obj.ForwardOFFDelay / 256);
                    CmdBuffer[3] = Convert.ToByte(obj.ForwardOFFDelay % 256);
                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(0xf04f),
                               this.SubnetID, this.DeviceID,
                               false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        obj.isSaveForwardOnDelay = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                }
                // plustLength mirrors the read's ilength, so G2 types get a leading channel byte,
                // set to 1, before the two run-time bytes.
                byte plustLength = 0;
                if (DryContactDeviceType.WirelessMS04WithOneCurtainG2.Contains(this.DeviceType))
                {
                    plustLength = 1;
                }
                //发送正转开启的运行时间
                if (PageIndex == DeviceReadPageDefine.AllInfo || obj.isSaveForwardRunTime)
                {
                    // For example, a ForwardRunTime of 600 gives 600/256 = 2 and 600%256 = 88. The
                    // payload is 2, 88 for other types and 1, 2, 88 for G2, and Byte.Parse throws
                    // for a negative or over-large value.
                    CmdBuffer = new byte[2+ plustLength];
                    CmdBuffer[0 + plustLength] = Byte.Parse((obj.ForwardRunTime / 256).ToString());
                    CmdBuffer[1 + plustLength] = Byte.Parse((obj.ForwardRunTime  % 256).ToString());
                    if(plustLength ==1 )  CmdBuffer[0] = 0x01;
                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(0x3320),
                               this.SubnetID, this.DeviceID,
                               false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        obj.isSaveForwardRunTime = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;

                }
                //发送反转开启的运行时间
                if (PageIndex == DeviceReadPageDefine.AllInfo || obj.isSaveBackwardRunTime)
                {
                    CmdBuffer = new byte[2 + plustLength];
                    CmdBuffer[0 + plustLength] = Byte.Parse((obj.BackwardRunTime / 256).ToString());
                    CmdBuffer[1 + plustLength] = Byte.Parse((obj.BackwardRunTime % 256).ToString());
                    if (plustLength == 1) CmdBuffer[0] = 0x01;

                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(0x3324),
                               this.SubnetID,  this.DeviceID,
                               false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        obj.isSaveBackwardRunTime = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;

                }
                // Progress is reported for each channel, whether or not anything was written for
                // it.
                OnProcess(50 + obj.LoopID);
            }
            #endregion
            // Reset only after every channel's writes have succeeded; any earlier false return
            // leaves it set.
            isDeviceInfoChanged = false;
            CmdBuffer = null;
            OnProcess(100);
            #endregion
            return true;

        }
    }
}
