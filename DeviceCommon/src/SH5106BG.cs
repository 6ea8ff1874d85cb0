/*
 * Reads and writes the serial-port bridging settings of one RS232-based device model through
 * HDLUDP.AddBufToSndList, using one command code per item. For device types listed in
 * SH5106BGDeviceType.SH5106BGDeviceType4541, ports 0x02 and 0x04 are handled. Each port keeps an
 * RS232PortParam in mySH5106BGRSPortSetting, and ten channel entries hang off each port:
 * floor-heating channels in myFHChannel for port 2 and fresh-air entries in myFreshAirList for
 * port 4. A read goes common config, port parameters, then per port the refresh interval, the
 * configured count and each channel, and ends with remarks. A save follows the same order, sending
 * port items only for AllInfo or when their isSave flag is set.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace DeviceCommon
{
    public class SH5106BG : RS232
    {
        #region
        /// <summary>
        /// The field is private but marked for Json.NET, so the fixed mark string is written into
        /// the serialized device.
        /// </summary>
        [JsonProperty]
        private readonly string _SH5106BGJsonMark = "SH5106BG";
        /// <summary>
        /// Entries are looked up by ID, the port number, and the read adds one only when no entry
        /// with that ID exists, so each port appears once.
        /// </summary>
        public ObservableCollection<RS232PortParam> mySH5106BGRSPortSetting = new ObservableCollection<RS232PortParam>();
        #endregion
        #region 构造函数
        public SH5106BG()
        {
            // The handler is hooked while the collection is still empty, so every later Add passes
            // through it and gets its property relay attached.
            mySH5106BGRSPortSetting.CollectionChanged += MySH5106BGRSPortSetting_CollectionChanged;
        }
        private void MySH5106BGRSPortSetting_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions attach the item relay; items arriving through any other action do
            // not forward their property changes.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item != null && item is RS232PortParam)
                    {
                        (item as RS232PortParam).PropertyChanged += MySH5106BGRSPortSetting_PropertyChanged;
                    }
                }
            }
            // This runs for every collection change, not just Add, and passes the device itself
            // with an empty property name.
            NotifyPropertyChanged(this, "");
        }
        private void MySH5106BGRSPortSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The changed item is passed as sender and the property name gets a prefix. A change
            // to Param1 on a port arrives as "mySH5106BGRSPortSetting_Param1".
            NotifyPropertyChanged(sender, $"mySH5106BGRSPortSetting_{e.PropertyName}");
        }
        #endregion
        #region 基础读写

        public string SH5106BGJsonMark
        {
            get { return _SH5106BGJsonMark; }
        }

        /// <summary>
        /// Shorthand for a full read of every page.
        /// </summary>
        public void ReadSH5106BGDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            bool bReturn = false;
            byte[] buf = null;
            // Common settings are read first; if they fail, the method returns false before any
            // port command is sent.
            if (!ReadDeviceBasciCommonConfig(PageIndex)) return false;

            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.RS232Basic)
            {
                if (SH5106BGDeviceType.SH5106BGDeviceType4541.Contains(DeviceType))
                {
                    foreach (var RS232PortParamTmp in new byte[] { 0x02, 0x04 })
                    {
                        RS232PortParam temp = new RS232PortParam();

                        // An existing entry is reused so references to it stay valid. A new entry
                        // gets its ID before Add, so the collection never holds one with ID 0.
                        if (mySH5106BGRSPortSetting.Where(p => p.ID == RS232PortParamTmp).Count() > 0)
                        {
                            temp = mySH5106BGRSPortSetting.Where(p => p.ID == RS232PortParamTmp).FirstOrDefault();
                        }
                        else
                        {
                            temp.ID = RS232PortParamTmp;
                            mySH5106BGRSPortSetting.Add(temp);
                        }
                        buf = new byte[] { RS232PortParamTmp };

                        // This sends command 0x6000 with the port ID as payload. On success, buf
                        // holds the reply, whose bytes 26 and 27 become Param1 and Param2.
                        if (HDLUDP.AddBufToSndList(ref buf, 0x6000, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, buf[0]))
                        {
                            temp.Param1 = buf[26];
                            temp.Param2 = buf[27];
                            // When loading defaults, Param2 is forced to 1 whatever the device
                            // returned.
                            if (isReadDefaultConfig)
                                temp.Param2 = 0x01;
                            // The values just came from the device, so the port is not marked for
                            // saving.
                            temp.isSavePortInfo = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;
                        // Progress reports the port ID itself, 2 then 4. A failed port returns
                        // false above, leaving any earlier port already updated.
                        OnProcess(RS232PortParamTmp);
                    }
                }
            }
            OnProcess(10);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.RS232SH5106BGPort1Convert)
            {
            }
            OnProcess(20);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.RS232SH5106BGPort2Convert)
            {
                if (SH5106BGDeviceType.SH5106BGDeviceType4541.Contains(DeviceType))
                {
                    int Port2ChannelMaxCount = 10;
                    // This works only on entries the collection already holds. If this page is
                    // read without an earlier RS232Basic or AllInfo read on the same object, there
                    // is no ID 2 entry and nothing is read.
                    foreach (var RS232PortParamTmp in mySH5106BGRSPortSetting)
                    {
                        if (RS232PortParamTmp.ID == 0x02)
                        {
                            if (!ReadPortInterver(RS232PortParamTmp)) return false;
                            OnProcess(31);
                            // The count must be read before the channel loop, because each
                            // channel's FunctionEnable is derived from it after ReadPortCount's
                            // clamp to 1–10.
                            if (!ReadPortCount(RS232PortParamTmp)) return false;
                            OnProcess(32);
                            // All ten channels are created and read every time, including disabled
                            // ones.
                            for (int i = 1; i <= Port2ChannelMaxCount; i++)
                            {
                                FunctionBasic temp = null;
                                FHModuleChannel temp2 = null;
                                if (myFHChannel.Where(p => p.LoopID == i).Count() > 0)
                                {
                                    temp2 = myFHChannel.Where(p => p.LoopID == i).FirstOrDefault();
                                }
                                else
                                {
                                    temp2 = new FHModuleChannel(DeviceGuid, ProjectGuid);
                                    temp2.LoopID = i;
                                    myFHChannel.Add(temp2);
                                }
                                // Channels up to the configured count are enabled. With a count of
                                // 3, loops 1–3 get 1 and loops 4–10 get 0.
                                temp2.FunctionEnable = (byte)((temp2.LoopID <= RS232PortParamTmp.ThirdPardConfigCount) ? 1 : 0);
                                temp = temp2;
                                if (!ReadThirdPartFunctionConfig(RS232PortParamTmp, temp)) return false;
                            }
                            OnProcess(33);
                        }
                    }
                }
            }
            OnProcess(40);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.RS232SH5106BGPort3Convert)
            {
            }
            OnProcess(50);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.RS232SH5106BGPort4Convert)
            {
                if (SH5106BGDeviceType.SH5106BGDeviceType4541.Contains(DeviceType))
                {
                    // This mirrors the port 2 block, with fresh-air entries in place of
                    // floor-heating channels.
                    int Port4ChannelMaxCount = 10;
                    foreach (var RS232PortParamTmp in mySH5106BGRSPortSetting)
                    {
                        if (RS232PortParamTmp.ID == 0x04)
                        {
                            if (!ReadPortInterver(RS232PortParamTmp)) return false;
                            OnProcess(31);
                            if (!ReadPortCount(RS232PortParamTmp)) return false;
                            OnProcess(32);
                            for (int i = 1; i <= Port4ChannelMaxCount; i++)
                            {
                                FunctionBasic temp = null;
                                FreshAirBasic temp2 = null;
                                if (myFreshAirList.Where(p => p.LoopID == i).Count() > 0)
                                {
                                    temp2 = myFreshAirList.Where(p => p.LoopID == i).FirstOrDefault();
                                }
                                else
                                {
                                    temp2 = new FreshAirBasic(DeviceGuid, ProjectGuid);
                                    temp2.LoopID = i;
                                    myFreshAirList.Add(temp2);
                                }
                                temp2.FunctionEnable = (byte)((temp2.LoopID <= RS232PortParamTmp.ThirdPardConfigCount) ? 1 : 0);
                                temp = temp2;
                                if (!ReadThirdPartFunctionConfig(RS232PortParamTmp, temp)) return false;
                            }
                            OnProcess(33);
                        }
                    }
                }
            }
            OnProcess(60);
            // Remarks are read last. If they fail, the read still returns false, although all port
            // data has already been stored.
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex, false)) return false;
            OnProcess(100);
            buf = null;
            bReturn = true;
            return bReturn;
        }
        /// <summary>
        /// Progress for each port is offset by (ID − 1) × 10. Port 2 reports 12, 13, 14 and 16;
        /// port 4 reports 32, 33, 34 and 38.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            byte[] buf = null;
            if (!SaveDeviceBasciCommonConfig(PageIndex)) return false;
            OnProcess(1);
            if (SH5106BGDeviceType.SH5106BGDeviceType4541.Contains(DeviceType))
            {
                foreach (var item in mySH5106BGRSPortSetting)
                {
                    // Port parameters go out only for a full save or when the port is marked
                    // changed. Interval and count apply the same rule inside their own methods.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || item.isSavePortInfo)
                    {
                        // The command 0x6002 payload is port ID, Param1, Param2.
                        buf = new byte[] { item.ID, item.Param1, item.Param2 };
                        if (HDLUDP.AddBufToSndList(ref buf, 0x6002, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, buf[0]))
                        {
                            item.isSavePortInfo = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                    OnProcess(2 + (item.ID - 1) * 10);
                    if (!SavePortInterver(PageIndex, item)) return false;
                    OnProcess(3 + (item.ID - 1) * 10);
                    if (!SavePortCount(PageIndex, item)) return false;
                    OnProcess(4 + (item.ID - 1) * 10);
                    // SaveThirdPartFunctionConfig has no change check, so every channel of the
                    // port is sent on each save, whatever the page.
                    if (item.ID == 2)
                    {
                        foreach (var item2 in myFHChannel)
                        {
                            if (!SaveThirdPartFunctionConfig(PageIndex, item, item2)) return false;
                        }
                        OnProcess(6 + (item.ID - 1) * 10);
                    }
                    else if (item.ID == 4)
                    {
                        foreach (var item2 in myFreshAirList)
                        {
                            if (!SaveThirdPartFunctionConfig(PageIndex, item, item2)) return false;
                        }
                        OnProcess(8 + (item.ID - 1) * 10);
                    }
                }
            }
            // The flag is cleared only when every step succeeded; any false return above leaves
            // the device marked changed.
            isDeviceInfoChanged = false;
            buf = null;
            OnProcess(100);
            return true;
        }

        /// <summary>
        /// Command 0x6004 asks for one port; reply byte 26 is the refresh interval.
        /// </summary>
        public bool ReadPortInterver(RS232PortParam temp)
        {
            byte[] buf = new byte[] { temp.ID };
            if (HDLUDP.AddBufToSndList(ref buf, 0x6004, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, buf[0]))
            {
                temp.ThirdPardRefreshInterval = buf[26];
                temp.isSaveThirdPardRefreshInterval = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// Command 0x6006 sends port ID and interval, only for a full save or when the interval is
        /// marked changed.
        /// </summary>
        public bool SavePortInterver(DeviceReadPageDefine PageIndex, RS232PortParam temp)
        {
            if (PageIndex == DeviceReadPageDefine.AllInfo || temp.isSaveThirdPardRefreshInterval)
            {
                byte[] buf = new byte[] { temp.ID, temp.ThirdPardRefreshInterval };
                if (HDLUDP.AddBufToSndList(ref buf, 0x6006, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, buf[0]))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                    temp.isSaveThirdPardRefreshInterval = false;
                }
                else return false;
            }
            return true;
        }
        /// <summary>
        /// Command 0x6008 asks for one port; reply byte 26 is the number of configured channels.
        /// </summary>
        public bool ReadPortCount(RS232PortParam temp)
        {
            byte[] buf = new byte[] { temp.ID };
            if (HDLUDP.AddBufToSndList(ref buf, 0x6008, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, buf[0]))
            {
                temp.ThirdPardConfigCount = buf[26];
                temp.isSaveThirdPardConfigCount = false;
                if (SH5106BGDeviceType.SH5106BGDeviceType4541.Contains(DeviceType))
                {
                    // For these device types, a count outside 1–10 is replaced by 1 and marked for
                    // saving, so the next save writes 1 back. For example, a reply of 0 or 12
                    // becomes 1.
                    if (temp.ThirdPardConfigCount > 10||temp.ThirdPardConfigCount<1)
                    {
                        temp.ThirdPardConfigCount = 1;
                        temp.isSaveThirdPardConfigCount = true;
                    }
                }
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// Command 0x600A sends port ID and count, under the same full-save-or-changed rule.
        /// </summary>
        public bool SavePortCount(DeviceReadPageDefine PageIndex, RS232PortParam temp)
        {
            if (PageIndex == DeviceReadPageDefine.AllInfo || temp.isSaveThirdPardConfigCount)
            {
                byte[] buf = new byte[] { temp.ID, temp.ThirdPardConfigCount };
                if (HDLUDP.AddBufToSndList(ref buf, 0x600A, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, buf[0]))
                {
                    temp.isSaveThirdPardConfigCount = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else return false;
            }
            return true;
        }
        /// <summary>
        /// Command 0x600C asks for one channel by port ID and loop number, with LoopID cast to
        /// byte.
        /// </summary>
        public bool ReadThirdPartFunctionConfig(RS232PortParam RS232PortParamTmp, FunctionBasic temp)
        {
            byte[] buf = new byte[2];
            buf[0] = RS232PortParamTmp.ID;
            buf[1] = (byte)(temp.LoopID);
            if (HDLUDP.AddBufToSndList(ref buf, 0x600C, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, buf[0], buf[1]))
            {
                // The list is cleared first so repeated reads replace rather than append. Reply
                // bytes 27–30 become four config bytes, and bytes 31–40 the ten-byte name.
                temp.ThirdPartConfig.Clear();
                for (byte i = 27; i <= 30; i++) temp.ThirdPartConfig.Add(buf[i]);
                byte[] Name = new byte[10];
                Array.Copy(buf, 31, Name, 0, Name.Length);
                temp.Name = CommonFunction.Byte2String(Name);
                temp.isSaveName = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            return true;
        }
        public bool SaveThirdPartFunctionConfig(DeviceReadPageDefine PageIndex, RS232PortParam RS232PortParamTmp, FunctionBasic temp)
        {
            // Frame layout: byte 0 is the port, byte 1 the loop, config bytes start at index 2
            // (four after a read, filling 2–5), and the name occupies bytes 6–15.
            byte[] buf = new byte[16];
            buf[0] = RS232PortParamTmp.ID;
            buf[1] = (byte)(temp.LoopID);
            if (temp.ThirdPartConfig.Count > 0) temp.ThirdPartConfig.CopyTo(buf, 2);
            byte[] name = CommonFunction.StringToByte(temp.Name);
            // The name is cut to 10 bytes, not characters. Shorter names leave the rest zero: a
            // 4-byte name fills 6–9, and 10–15 stay 0.
            if (name.Length <= 10)
                Array.Copy(name, 0, buf, 6, name.Length);
            else
                Array.Copy(name, 0, buf, 6, 10);
            // Command 0x600E; on success only the name flag is cleared.
            if (HDLUDP.AddBufToSndList(ref buf, 0x600E, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, buf[0], buf[1]))
            {
                temp.isSaveName = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else return false;
            return true;
        }
        #endregion
    }
}
