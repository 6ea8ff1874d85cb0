/*
 * Reads and writes a doorbell panel's settings over the bus and keeps them in properties that
 * raise change notifications. ReadDeviceConfig goes through the sections chosen by a page
 * selector, sending one request per value and decoding each reply from SendBuf once
 * HDLUDP.AddBufToSndList returns true. Lists in DoorbellDeviceTypeList decide which sections apply
 * to each DeviceType. SaveDeviceConfig writes the same sections back, either all of them for
 * AllInfo or only those whose isSave flag is set. isOldDealyTime is shared state: reading decides
 * it and saving follows it, so a read should come before a save.
 */
using Newtonsoft.Json;
using System;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// Builds on PanelBasic, and unqualified calls such as ReadPanelBrightness, ReadButtonList and
    /// SaveButtonMode are inherited members that this class calls in a fixed order.
    /// </summary>
    [Serializable]
    public class Doorbell : PanelBasic
    {
        /// <summary>
        /// JsonProperty makes Newtonsoft.Json serialize this private field. The getter-only
        /// property below exposes it read-only.
        /// </summary>
        [JsonProperty]
        private String _DoorbellJsonMark = "Doorbell";
        public String DoorbellJsonMark
        {
            get
            {
                return _DoorbellJsonMark;
            }
        }

        //Hotel
        public HotelLEDIndicatorStatus myHotelLEDIndicatorStatus = new HotelLEDIndicatorStatus();
        /// <summary>
        /// The field initialisers create both hotel objects, and the constructor then subscribes to
        /// their PropertyChanged events. If either field were replaced from outside, the doorbell
        /// would still be listening to the old object.
        /// </summary>
        public HotelConfigBasicInfo myHotelConfigBasicInfo = new HotelConfigBasicInfo();
        #region 触控板相关
        //触控板相关
        private Byte _DoorBellTouchSensitivity;
        /// <summary>
        /// True means the panel has one device-wide mechanical switch delay (0xda45/0xda47) instead
        /// of a delay per button (0xda73/0xda75). Reading sets it, and saving follows whatever
        /// reading left.
        /// </summary>
        public Boolean isOldDealyTime { get; set; }
        /// <summary>
        /// The notification uses the name "TouchSensitivity", not the property's own name, so any
        /// listener must match that exact string.
        /// </summary>
        public Byte DoorBellTouchSensitivity
        {
            get
            {
                return _DoorBellTouchSensitivity;
            }
            set
            {
                _DoorBellTouchSensitivity = value;
                NotifyPropertyChanged(_DoorBellTouchSensitivity, "TouchSensitivity");
            }
        }
        private Int32 _MechaniSwitchOFFDelay;
        /// <summary>
        /// Holds the single device-wide delay that is used when isOldDealyTime is true. Reading
        /// caps it at 25000. Saving splits it into two bytes through Convert.ToByte, so it must
        /// stay between 0 and 65535.
        /// </summary>
        public Int32 MechaniSwitchOFFDelay
        {
            get
            {
                return _MechaniSwitchOFFDelay;
            }
            set
            {
                _MechaniSwitchOFFDelay = value;
                NotifyPropertyChanged(_MechaniSwitchOFFDelay, "MechaniSwitchOFFDelay");
            }
        }
        /// <summary>
        /// A read clears this flag, and so does a successful 0x2012 write. While it is true,
        /// SaveDeviceConfig writes the sensitivity even when PageIndex is not AllInfo.
        /// </summary>
        public Boolean isSaveDoorBellTouchSensitivity { get; set; }
        #endregion
        /// <summary>
        /// Child changes are re-raised with a prefixed name, so listeners on the doorbell can tell
        /// which child changed. Hotel info always reports "Config", giving
        /// "myHotelConfigBasicInfo_Config".
        /// </summary>
        public Doorbell():base()
        {
            myHotelConfigBasicInfo.PropertyChanged += MyHotelConfigBasicInfo_PropertyChanged;
            myHotelLEDIndicatorStatus.PropertyChanged += MyHotelLEDIndicatorStatus_PropertyChanged;
        }

        /// <summary>
        /// Passes the sender on as the changed value, while the config handler below passes the
        /// myHotelConfigBasicInfo field itself.
        /// </summary>
        private void MyHotelLEDIndicatorStatus_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myHotelLEDIndicatorStatus_" + e.PropertyName);
        }

        private void MyHotelConfigBasicInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(myHotelConfigBasicInfo, "myHotelConfigBasicInfo_" + e.PropertyName);
        }

        /// <summary>
        /// Reads every section by passing AllInfo to ReadDeviceConfig.
        /// </summary>
        public void ReadDoorbellDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        /// <summary>
        /// Reads the pages selected by PageIndex and reports progress. Any failed bus exchange
        /// returns false at once, and values already read keep what they were given.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Every request reuses this buffer. Before each call it is either null, for no
            // payload, or a fresh array holding the payload. After a successful call it is indexed
            // as the reply, at offsets such as 25 to 33.
            Byte[] SendBuf = null;
            //公共命令
            if (!ReadDeviceBasciCommonConfig(PageIndex)) return false;
            // AllInfo and PanelBasic share this block. Progress goes through 1 to 6 even when a
            // device type skips a step.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelBasic)
            {
                if (!ReadPanelBrightness()) return false;
                OnProcess(1);

                if (!DoorbellDeviceTypeList.minDoorBellDeviceTypeWithoutHotel.Contains(DeviceType))//12系列门铃无酒店设置，ID
                {
                    if (!myHotelConfigBasicInfo.ReadHotelConfigBasicInfo(this)) return false;
                }
                OnProcess(2);

                // Only Special239 types read the panel press time, and the save writes it back
                // under the same type check.
                if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial239.Contains(DeviceType))
                {
                    if (!ReadPanelPressTime()) return false;
                }
                OnProcess(3);
                if (!DoorbellDeviceTypeList.minDoorBellDeviceTypeWithoutTouchSensitivity.Contains(DeviceType))
                {
                    SendBuf = null;
                    // The request has no payload, and the sensitivity byte is taken from offset 26
                    // of the reply.
                    if (HDLUDP.AddBufToSndList(ref SendBuf, 0x2010, SubnetID, DeviceID, false, true, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        // The panel stores sensitivity as a nibble repeated in both halves of the
                        // byte. 0x33 / 0x11 = 3, so sensitivity is 8 - 3 = 5. The save at 0x2012
                        // reverses this.
                        DoorBellTouchSensitivity = Convert.ToByte(8 - SendBuf[26] / 0x11);
                        // A value just read matches the device, so the pending-save flag is
                        // cleared.
                        isSaveDoorBellTouchSensitivity = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
                OnProcess(4);

                //面板背光色读写
                if (!ReadPanelButtonColor()) return false;
                OnProcess(5);

                //读触控板敏感度
                if (!ReadTouchPanelSensitivity()) return false;
                OnProcess(6);
            }
            OnProcess(10);

            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelButton)
            {
                // The button loop must run before the old-delay block further down, because a
                // failed per-button delay read switches the whole device to the old delay.
                if (!ReadButtonList()) return false;
                OnProcess(15);
                // Each button may have its own delay read and, for devices added by online search,
                // its targets. A failed delay read does not stop the loop, but a failed target
                // read ends the whole read with false.
                for (Byte i = 0; i < myButtonList.Count; i++)
                {
                    ButtonBasic TmpButton = myButtonList[i];
                    // This method only ever sets isOldDealyTime to true. A true value left by an
                    // earlier read, or set by a caller, therefore skips the per-button delay read
                    // for every button.
                    if (!isOldDealyTime)
                    {
                        if (!DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial239.Contains(DeviceType))
                        {
                            SendBuf = new Byte[1];
                            // The one-byte payload is the button's LoopID, and the same byte is
                            // also passed to the call as a separate argument.
                            SendBuf[0] = (Byte)TmpButton.LoopID;
                            //读按键延时时间
                            if (HDLUDP.AddBufToSndList(ref SendBuf, 0xda73, SubnetID, DeviceID, false, false, true,
                            CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, true, SendBuf[0], false))
                            {
                                // The delay is big-endian across two bytes. Values above 3600 are
                                // replaced by 0 and flagged, so the next save writes the corrected
                                // value back.
                                TmpButton.OFFDelay = SendBuf[27] * 256 + SendBuf[28];
                                if (TmpButton.OFFDelay > 3600)
                                {
                                    TmpButton.OFFDelay = 0;
                                    TmpButton.isSaveOFFDelay = true;
                                }
                                else TmpButton.isSaveOFFDelay = false;
                                // The unit flag is set only on this path, so buttons handled by
                                // the old device-wide delay keep whatever value it already had.
                                TmpButton.MechanicalSwitchOFFDelayMinuteUnit = true;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else isOldDealyTime = true;
                        }
                    }
                    //读关联设备数
                    if (this.DeviceAddType == CommonEnum.DeviceAddType.OnlineSearch)
                    {
                        // Targets are read only for devices added by online search. For any other
                        // add type the button keeps its existing targets.
                        if (!TmpButton.ReadTargets(this))
                            return false;
                    }

                }

                OnProcess(16);
            }
            OnProcess(20);
            // This also runs for button-only reads, because the button loop may have just switched
            // the device to the old delay.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelBasic || PageIndex == DeviceReadPageDefine.PanelButton)
            {
                //读旧机械延时时间
                if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial239.Contains(DeviceType)) isOldDealyTime = true;
                // Special239 types always come here, since the button loop skipped their
                // per-button reads. Other types come here only when a per-button read failed or
                // the flag was already true. Unlike a per-button failure, a failure here ends the
                // whole read.
                if (isOldDealyTime)
                {
                    SendBuf = null;
                    //读按键延时时间
                    if (HDLUDP.AddBufToSndList(ref SendBuf, HDLSSDPProtocal.UDPCmd.SetQueryKeyDownDelay, SubnetID, DeviceID, false, true, true,
                    CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                    DeviceIP, this))
                    {
                        // This reply carries the delay big-endian at offsets 25 and 26, two bytes
                        // earlier than the per-button reply. For example, 0x01 0x2C gives 300.
                        MechaniSwitchOFFDelay = SendBuf[25] * 256 + SendBuf[26];
                        // Readings of 25000 or more are capped at 25000 and flagged for saving.
                        if (MechaniSwitchOFFDelay < 25000) isSaveMechaniSwitchOFFDelay = false;
                        else
                        {
                            MechaniSwitchOFFDelay = 25000;
                            isSaveMechaniSwitchOFFDelay = true;
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }

                //构造进度条
                OnProcess(21);
            }

            // Covers the hotel LED section: the wait delay, then the off and on colour entries,
            // then the LED targets for touch-bell types.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.PanelDoorBellHotelLED)
            {
                if (DoorbellDeviceTypeList.minDoorBellDeviceTypeHasWaitDelay.Contains(DeviceType))
                {
                    SendBuf = null;
                    // Unlike the other requests, this one always passes false for the wireless
                    // flag.
                    if (HDLUDP.AddBufToSndList(ref SendBuf, 0xda4d, SubnetID, DeviceID, false, true, true, false,
                    DeviceIP, this))
                    {
                        // This uses the same 3600 cap as the button delay. For example, bytes 0x0E
                        // 0x11 give 3601, which becomes 0 and is flagged for saving.
                        myHotelLEDIndicatorStatus.PleaseWaitDelay = SendBuf[25] * 256 + SendBuf[26];
                        if (myHotelLEDIndicatorStatus.PleaseWaitDelay > 3600)
                        {
                            myHotelLEDIndicatorStatus.PleaseWaitDelay = 0;
                            myHotelLEDIndicatorStatus.isSavePleaseWaitDelay = true;
                        }
                        else
                        {
                            myHotelLEDIndicatorStatus.isSavePleaseWaitDelay = false;
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
                OnProcess(22);

                // Number of LED indicators. It is 6 by default and 5 for two device families.
                Int32 UVlength = 6;
                // Cleared first so a repeated read does not append duplicate entries. The loop
                // adds two entries per indicator, off (0) then on (1). For 6 indicators that gives
                // 12 entries, ordered 1-off, 1-on, 2-off and so on.
                myHotelLEDIndicatorStatus.myDryContactLedConfig.Clear();
                // After the Clear above, types outside WithLEDStaus end the read with an empty
                // entry list.
                if (DoorbellDeviceTypeList.minDoorBellDeviceTypeWithLEDStaus.Contains(DeviceType))
                {
                    if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3074.Contains(DeviceType)) UVlength = 5;
                    if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3089.Contains(DeviceType)) UVlength = 5;
                    // The counter is a Byte starting at 1, so indicator IDs are 1-based and match
                    // the LoopID given to any LED target below.
                    for (Byte i = 1; i <= UVlength; i++)
                    {
                        HotelLEDIndicatorStatus.DryContactLedConfig dryContactLedConfig = new HotelLEDIndicatorStatus.DryContactLedConfig();
                        dryContactLedConfig.ID = i;
                        dryContactLedConfig.OnOFFType = 0;
                        SendBuf = new Byte[2];
                        SendBuf[0] = i;
                        SendBuf[1] = 0;
                        // The request payload is the indicator ID followed by 0 for off. Both
                        // bytes are also passed again as separate arguments.
                        if (HDLUDP.AddBufToSndList(ref SendBuf, 0x2018, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, true, SendBuf[0],SendBuf[1],false))
                        {
                            // Six colour bytes are taken from offset 28 whatever UVlength is.
                            for (Int32 j = 0; j < 6; j++) dryContactLedConfig.UVlistConfig.Add(SendBuf[28 + j]);
                            CommonFunction.TimeBetwnNext(10, this);
                            dryContactLedConfig.isSaveInfo = false;
                            myHotelLEDIndicatorStatus.myDryContactLedConfig.Add(dryContactLedConfig);
                        }
                        else return false;

                        // A second request is sent for the same indicator with type 1. If it
                        // fails, the read returns with the off entry for this indicator already in
                        // the list and no matching on entry.
                        HotelLEDIndicatorStatus.DryContactLedConfig dryContactLedConfig2 = new HotelLEDIndicatorStatus.DryContactLedConfig();
                        dryContactLedConfig2.ID = i;
                        dryContactLedConfig2.OnOFFType = 1;
                        SendBuf = new Byte[2];
                        SendBuf[0] = i;
                        SendBuf[1] = 1;
                        if (HDLUDP.AddBufToSndList(ref SendBuf, 0x2018, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                            DeviceIP, this, true, SendBuf[0], SendBuf[1], false))
                        {
                            for (Int32 j = 0; j < 6; j++) dryContactLedConfig2.UVlistConfig.Add(SendBuf[28 + j]);
                            dryContactLedConfig2.isSaveInfo = false;
                            myHotelLEDIndicatorStatus.myDryContactLedConfig.Add(dryContactLedConfig2);
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;

                        if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecialTouchBell.Contains(DeviceType))
                        {
                            ButtonBasic TmpTarget = null;
                            // An existing target with the same LoopID is reused, so repeated reads
                            // do not add duplicates.
                            if (myHotelLEDIndicatorStatus.myLEDIndicatorTargets.Count > 0 && (from p in myHotelLEDIndicatorStatus.myLEDIndicatorTargets where p.LoopID == i select p).Count() > 0)
                            {
                                // FirstOrDefault cannot return null here, because the count check
                                // above has already found a match.
                                TmpTarget = (from p in myHotelLEDIndicatorStatus.myLEDIndicatorTargets where p.LoopID == i select p).FirstOrDefault();
                            }
                            else
                            {
                                // A new target takes the doorbell's DeviceGuid and ProjectGuid and
                                // is added to the list before it is read.
                                TmpTarget = new ButtonBasic(DeviceGuid, ProjectGuid);
                                TmpTarget.LoopID = i;
                                myHotelLEDIndicatorStatus.myLEDIndicatorTargets.Add(TmpTarget);
                            }
                            // The target is found or added first, so the read fills an object that
                            // myLEDIndicatorTargets already holds. A failure ends the whole read.
                            if (!myHotelLEDIndicatorStatus.ReadLedIndicatorTargets(TmpTarget, this))
                                return false;
                        }
                        // Progress runs 23 to 28, one step per indicator.
                        OnProcess(22 + i);
                    }
                }
            }

            // Runs for every page selector, after all the device-specific sections and before
            // progress reaches 100.
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex)) return false;
            OnProcess(100);
            return true;
        }
        /// <summary>
        /// Writes the sections in much the same order as ReadDeviceConfig. Unlike the read,
        /// PageIndex does not select sections: any value other than AllInfo still writes every
        /// applicable section whose isSave flag is set. The first failed write returns false, and
        /// the flags of sections already written stay cleared.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            Byte[] SendBuf = null;
            if (!SaveDeviceBasciCommonConfig(PageIndex)) return false;
            OnProcess(1);
            // AllInfo writes everything. Otherwise only parts whose isSave flag is set are
            // written.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSavePanelBrightness)
                if (!SavePanelBrightness()) return false;
            OnProcess(2);

            // WithoutHotel types skip the hotel write, just as the read skips the hotel read.
            if (!DoorbellDeviceTypeList.minDoorBellDeviceTypeWithoutHotel.Contains(DeviceType))//12系列门铃无酒店设置
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || myHotelConfigBasicInfo.isSaveInfo)
                    if (!myHotelConfigBasicInfo.SaveHotelConfigBasicInfo(this)) return false;
            }

            OnProcess(3);

            if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial239.Contains(DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSavePanelPressTime)
                    if (!SavePanelPressTime()) return false;
            }

            OnProcess(4);
            if (!DoorbellDeviceTypeList.minDoorBellDeviceTypeWithoutTouchSensitivity.Contains(DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveDoorBellTouchSensitivity)
                {
                    SendBuf = new Byte[1];
                    // Sensitivity 0 to 8 maps to 0x88 down to 0x00. For example, sensitivity 5
                    // gives 3 * 0x11 = 0x33.
                    SendBuf[0] = Convert.ToByte((8 - DoorBellTouchSensitivity) * 0x11);
                    // Sent as a one-byte payload. The flag is cleared only after the call
                    // succeeds, so a failed write leaves it pending.
                    if (HDLUDP.AddBufToSndList(ref SendBuf, 0x2012, SubnetID, DeviceID, false, true, true,
                    CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        isSaveDoorBellTouchSensitivity = false;
                        CommonFunction.TimeBetwnNext(10,this);
                    }
                    else return false;
                }   
            }

            OnProcess(5);
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveButtonMode)
            {
                //设置按键的类型
                if (!SaveButtonMode()) return false;
            }

            OnProcess(6);
            // Every button is visited whatever the page selector is. Its name, its delay and its
            // targets are each written under their own rule.
            for (Byte i = 0; i < myButtonList.Count; i++)
            {
                ButtonBasic TmpButton = myButtonList[i];
                //按键名称相关
                if (PageIndex == DeviceReadPageDefine.AllInfo || TmpButton.isSaveName)
                {
                    if (!TmpButton.SaveRemark(this)) return false;
                }
                // isOldDealyTime keeps whatever the last read left. When it is true, the
                // per-button delays are not written and the single device-wide delay below is
                // written instead.
                if (!isOldDealyTime)
                {
                    //设置关联对象关闭延时
                    if (PageIndex == DeviceReadPageDefine.AllInfo || TmpButton.isSaveOFFDelay)
                    {
                        // The three-byte payload is the LoopID, then the delay's high byte, then
                        // its low byte.
                        SendBuf = new Byte[3];
                        SendBuf[0] = (Byte)TmpButton.LoopID;
                        // Split into high and low bytes. 3600, the read cap, gives 0x0E and 0x10.
                        // OFFDelay must stay within 0 to 65535, or Convert.ToByte throws
                        // OverflowException.
                        SendBuf[1] = Convert.ToByte(TmpButton.OFFDelay / 256);
                        SendBuf[2] = Convert.ToByte(TmpButton.OFFDelay % 256);
                        if (HDLUDP.AddBufToSndList(ref SendBuf, 0xda75, SubnetID, DeviceID, false, false, true,
                        CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, SendBuf[0],false))
                        {
                            TmpButton.isSaveOFFDelay = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                }
                //写关联设备数
                if (!TmpButton.SaveTargets(this,PageIndex)) return false;

                // Progress is 11 + button index, so it overlaps the later steps once there are ten
                // or more buttons.
                OnProcess(11 + i);
            }

            // Mirrors the read, so only one of the two delay forms is ever written in a single
            // save.
            if (isOldDealyTime)
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMechaniSwitchOFFDelay)
                {
                    SendBuf = new Byte[2];
                    // 25000, the read cap, is sent as 0x61 then 0xA8.
                    SendBuf[0] = Convert.ToByte(MechaniSwitchOFFDelay / 256);
                    SendBuf[1] = Convert.ToByte(MechaniSwitchOFFDelay % 256);
                    if (HDLUDP.AddBufToSndList(ref SendBuf, 0xda47, SubnetID, DeviceID, false, true, true,
                    CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this))
                    {
                        isSaveMechaniSwitchOFFDelay = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
            }


            OnProcess(21);
            // The wait delay is written with 0xda4f. Like its read, the call passes false for the
            // wireless flag.
            if (DoorbellDeviceTypeList.minDoorBellDeviceTypeHasWaitDelay.Contains(DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || myHotelLEDIndicatorStatus.isSavePleaseWaitDelay)
                {
                    SendBuf = new Byte[2];
                    // Same big-endian split as the button delay. Reading caps this value at 3600.
                    SendBuf[0] = Convert.ToByte(myHotelLEDIndicatorStatus.PleaseWaitDelay / 256);
                    SendBuf[1] = Convert.ToByte(myHotelLEDIndicatorStatus.PleaseWaitDelay % 256);
                    if (HDLUDP.AddBufToSndList(ref SendBuf, 0xda4f, SubnetID, DeviceID, false, true, true, false,
                    DeviceIP, this))
                    {
                        myHotelLEDIndicatorStatus.isSavePleaseWaitDelay = false;
                        CommonFunction.TimeBetwnNext(20,this);
                    }
                    else return false;
                }
            }
            OnProcess(22);

            // The entry list holds only what a read built. Without an earlier read the list is
            // empty, and no entries are written.
            if(DoorbellDeviceTypeList.minDoorBellDeviceTypeWithLEDStaus.Contains(DeviceType))
            {
                for (Byte i= 0; i < myHotelLEDIndicatorStatus.myDryContactLedConfig.Count; i++)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || myHotelLEDIndicatorStatus.myDryContactLedConfig[i].isSaveInfo)
                    {
                        HotelLEDIndicatorStatus.DryContactLedConfig dryContactLedConfig = myHotelLEDIndicatorStatus.myDryContactLedConfig[i];
                        // The payload is ID, then OnOFFType, then the colour bytes. This matches
                        // the 0x2018 request layout used when reading.
                        SendBuf = new Byte[2 + dryContactLedConfig.UVlistConfig.Count];
                        SendBuf[0] = dryContactLedConfig.ID;
                        SendBuf[1] = dryContactLedConfig.OnOFFType;
                        // Copies the colour bytes after the two header bytes. A list of 6 colour
                        // bytes gives an 8-byte payload.
                        Array.Copy(dryContactLedConfig.UVlistConfig.ToArray(), 0, SendBuf, 2, dryContactLedConfig.UVlistConfig.Count);
                        if (HDLUDP.AddBufToSndList(ref SendBuf, 0x201A, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType),
                        DeviceIP, this))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                            myHotelLEDIndicatorStatus.myDryContactLedConfig[i].isSaveInfo = false;
                        }
                        else return false;
                    }
                    // Reports progress as 23 plus the entry index. With 12 entries it goes up to
                    // 34, and then the next call below sets it to 30.
                    OnProcess(23+i);
                }
                OnProcess(30);
                // LED targets are saved only for touch-bell types, which are the same types whose
                // targets the read fills.
                if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecialTouchBell.Contains(DeviceType))
                {
                    if (!myHotelLEDIndicatorStatus.SaveLedIndicatorTargets(PageIndex,this))
                        return false;
                }
            }
            // Button colour and touch-panel sensitivity are always called and receive PageIndex,
            // so each one decides what to write.
            if (!SavePanelButtonColor(PageIndex)) return false;
            OnProcess(40);
            if (!SaveTouchPanelSensitivity(PageIndex)) return false;
            OnProcess(41);
            // The changed flag is cleared only when every step has succeeded.
            isDeviceInfoChanged = false;
            OnProcess(100);
            return true;
        }
    }
}
