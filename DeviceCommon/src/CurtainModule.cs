/*
 * Manages a curtain module's channels, each one a motor loop with forward and backward settings,
 * and syncs them with the device over HDLUDP. Each loop uses two slots: slot 2n-1 for its forward
 * values and slot 2n for its backward values. ReadChannelInfo walks the slots, fills or creates
 * the matching CurtainChannel in myCurtainChannel, and adds new ones to the collection.
 * SaveDeviceConfig writes each channel back, sending a setting when saving AllInfo or when that
 * setting's isSave flag is set, and clears the flag after a successful send. Collection and
 * channel change events are forwarded through this module's NotifyPropertyChanged.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DeviceCommon
{
    [Serializable]
    public class CurtainModule : CurtainBasic
    {
        /// <summary>
        /// JsonProperty makes Newtonsoft.Json serialize this private marker field into the module's
        /// JSON.
        /// </summary>
        [JsonProperty]
        string _CurtainModuleJsonMark = "CurtainModule";

        /// <summary>
        /// Channels are kept in LoopID order as ReadChannelInfo adds them; the collection is
        /// observed so that added channels get their events wired.
        /// </summary>
        public ObservableCollection<CurtainChannel> myCurtainChannel = new ObservableCollection<CurtainChannel>();

        public CurtainModule()
        {
            // Subscribing in the constructor means every channel later added through Add is
            // hooked, including those from ReadChannelInfo.
            myCurtainChannel.CollectionChanged += MyCurtainChannel_CollectionChanged;
        }

        private void MyCurtainChannel_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions hook channel events; non-CurtainChannel items are ignored. A change
            // notification is raised for every action kind.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var oldIt in e.NewItems)
                {
                    if (oldIt is CurtainChannel)
                    {
                        (oldIt as CurtainChannel).PropertyChanged += myCurtainChannel_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// 负责窗帘模块子属性的变化
        /// </summary>
        private void myCurtainChannel_PropertyChanged(object sender, object property, string propertyname)
        {

            // The "myCurtainChannel_" prefix marks the change as coming from a channel; the sender
            // is passed through unchanged.
            NotifyPropertyChanged(sender, "myCurtainChannel_" + propertyname);
        }



        public string CurtainModuleJsonMark
        {
            get
            {
                return _CurtainModuleJsonMark;
            }
        }

        /// <summary>
        /// Runs a full AllInfo read and drops its success flag.
        /// </summary>
        public void ReadCurtainDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }
        //读取配置
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The base curtain read runs first; the channel walk runs only for the AllInfo or
            // CurtainBasic page.
            if (base.ReadDeviceConfig(PageIndex) == false) return false;
            OnProcess(1);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.CurtainBasic)
            {
                if (ReadChannelInfo() == false) return false;
            }
            if (ReadDeviceRemarkAddSetReadPages(PageIndex) == false) return false;
            OnProcess(100);
            return true;
        }
        //保存配置
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Settings are sent one per call, in order: name, run times, jog times, ON delays, OFF
            // delays.
            byte[] sndBuf = null;
            // On failure no channel is sent and isDeviceInfoChanged stays set.
            if (base.SaveDeviceConfig(PageIndex) == false) return false;
            OnProcess(1);
            //把每一个通道，存储到读子卡中
            for (int i = 0; i < myCurtainChannel.Count; i++)
            {
                CurtainChannel tmpChannel = myCurtainChannel[i];
                //保存通道名字
                if (PageIndex == DeviceReadPageDefine.AllInfo || tmpChannel.isSaveName == true)
                {
                    // The name frame is 21 bytes: the forward slot, then up to 20 name bytes.
                    // Longer names are cut to 20; shorter ones leave the new array's zero bytes as
                    // padding.
                    sndBuf = new byte[21];
                    sndBuf[0] = GetLoopID(tmpChannel.LoopID, true);
                    byte[] nameBuf = CommonFunction.StringToByte(tmpChannel.Name);
                    if (nameBuf.Length <= 20)
                        nameBuf.CopyTo(sndBuf, 1);
                    else Array.Copy(nameBuf, 0, sndBuf, 1, 20);
                    // A false return ends the whole save. The flags of this and all later settings
                    // stay set, so a later non-AllInfo save sends them again.
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 61456, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                    {
                        tmpChannel.isSaveName = false;
                        // TimeBetwnNext(20) is called after each successful send, before the next
                        // one.
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                //保存正转时间
                if (PageIndex == DeviceReadPageDefine.AllInfo || tmpChannel.isSaveForwardRunTime == true)
                {
                    sndBuf = new byte[3];
                    sndBuf[0] = GetLoopID(tmpChannel.LoopID, true);
                    // Times go out as two bytes, high then low. For example 300 gives 1 and 44.
                    // Values over 65535 lose their upper bits through the byte cast.
                    sndBuf[1] = (byte)(tmpChannel.ForwardRunTime / 256);
                    sndBuf[2] = (byte)(tmpChannel.ForwardRunTime % 256);
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 59394, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                    {
                        tmpChannel.isSaveForwardRunTime = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                //保存反转时间
                if (PageIndex == DeviceReadPageDefine.AllInfo || tmpChannel.isSaveBackwardRunTime == true)
                {
                    sndBuf = new byte[3];
                    // Backward values use the even slot: LoopID 3 gives slot 6, while its forward
                    // values use slot 5.
                    sndBuf[0] = GetLoopID(tmpChannel.LoopID, false);
                    sndBuf[1] = (byte)(tmpChannel.BackwardRunTime / 256);
                    sndBuf[2] = (byte)(tmpChannel.BackwardRunTime % 256);
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 59394, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                    {
                        tmpChannel.isSaveBackwardRunTime = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                //保存正向点动时间
                if (CurtainDeviceTypeList.NormalCurtainHasjoggletime.Contains(DeviceType))
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || tmpChannel.isSaveONMomentaryTime == true)
                    {
                        sndBuf = new byte[3];
                        sndBuf[0] = GetLoopID(tmpChannel.LoopID, true);
                        sndBuf[1] = (byte)(tmpChannel.ONMomentaryTime / 256);
                        sndBuf[2] = (byte)(tmpChannel.ONMomentaryTime % 256);
                        if (HDLUDP.AddBufToSndList(ref sndBuf, 7284, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                        {
                            tmpChannel.isSaveONMomentaryTime = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                    //保存反向点动时间
                    if (PageIndex == DeviceReadPageDefine.AllInfo || tmpChannel.isSaveOFFMomentaryTime == true)
                    {
                        sndBuf = new byte[3];
                        sndBuf[0] = GetLoopID(tmpChannel.LoopID, false);
                        sndBuf[1] = (byte)(tmpChannel.OFFMomentaryTime / 256);
                        sndBuf[2] = (byte)(tmpChannel.OFFMomentaryTime % 256);
                        if (HDLUDP.AddBufToSndList(ref sndBuf, 7284, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                        {
                            tmpChannel.isSaveOFFMomentaryTime = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                }
                //正转ON延时时间
                if (PageIndex == DeviceReadPageDefine.AllInfo || tmpChannel.isSaveForwardOnDelay == true)
                {
                    sndBuf = new byte[3];
                    sndBuf[0] = GetLoopID(tmpChannel.LoopID, true);
                    sndBuf[1] = (byte)(tmpChannel.ForwardOnDelay  / 256);
                    sndBuf[2] = (byte)(tmpChannel.ForwardOnDelay % 256);
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 59399, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                    {
                        tmpChannel.isSaveForwardOnDelay = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                //反转ON延时时间
                if (PageIndex == DeviceReadPageDefine.AllInfo || tmpChannel.isSaveBackwardONDelay == true)
                {
                    sndBuf = new byte[3];
                    sndBuf[0] = GetLoopID(tmpChannel.LoopID, false);
                    sndBuf[1] = (byte)(tmpChannel.BackwardONDelay / 256);
                    sndBuf[2] = (byte)(tmpChannel.BackwardONDelay % 256);
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 59399, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                    {
                        tmpChannel.isSaveBackwardONDelay = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                // Types in NormalCurtainSpecialDeviceType707 have no OFF delay here, matching the
                // read, which also skips it.
                if (CurtainDeviceTypeList.NormalCurtainSpecialDeviceType707.Contains(DeviceType) == false)
                {
                    //正转OFF延时时间
                    if (PageIndex == DeviceReadPageDefine.AllInfo || tmpChannel.isSaveForwardOFFDelay == true)
                    {
                        sndBuf = new byte[3];
                        sndBuf[0] = GetLoopID(tmpChannel.LoopID, true);
                        sndBuf[1] = (byte)(tmpChannel.ForwardOFFDelay / 256);
                        sndBuf[2] = (byte)(tmpChannel.ForwardOFFDelay % 256);
                        if (HDLUDP.AddBufToSndList(ref sndBuf, 59403, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                        {
                            tmpChannel.isSaveForwardOFFDelay = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                    //反转OFF延时时间
                    if (PageIndex == DeviceReadPageDefine.AllInfo || tmpChannel.isSaveBackwardOFFDelay == true)
                    {
                        sndBuf = new byte[3];
                        sndBuf[0] = GetLoopID(tmpChannel.LoopID, false);
                        sndBuf[1] = (byte)(tmpChannel.BackwardOFFDelay / 256);
                        sndBuf[2] = (byte)(tmpChannel.BackwardOFFDelay % 256);
                        if (HDLUDP.AddBufToSndList(ref sndBuf, 59403, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                        {
                            tmpChannel.isSaveBackwardOFFDelay = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }
                }
            }
            // Cleared only when every channel and setting has been sent.
            isDeviceInfoChanged = false;
            sndBuf = null;
            OnProcess(100);
            return true;
        }
        /// <summary>
        /// 读取每个通道的信息
        /// </summary>
        public bool ReadChannelInfo()
        {
            byte[] sndBuf = null;
            // Walks slots 1 to twice intMaxValue. Odd i is the forward slot and even i the
            // backward slot of loop (i+1)/2. The read stops with false at the first failed
            // request.
            for (byte i = 1; i <= intMaxValue * 2; i++)
            {

                sndBuf = new byte[] { i };
                // A fresh channel is made each pass but is replaced if the search finds an
                // existing one with the same loop.
                CurtainChannel tmpChannel = new CurtainChannel(DeviceGuid, ProjectGuid);
                bool isNewChannel = true;
                for (int j = 0; j < myCurtainChannel.Count; j++)
                {
                    // Both halves of the test equal (i+1)/2. For example, i=5 and i=6 both match
                    // LoopID 3.
                    if ((i % 2 == 0 && myCurtainChannel[j].LoopID == (i / 2)) || (i % 2 != 0 && myCurtainChannel[j].LoopID == (i / 2 + 1)))
                    {
                        isNewChannel = false;
                        tmpChannel = myCurtainChannel[j];
                        break;
                    }
                }
                // Both slots of a loop set its ID, so the backward slot finds the channel its
                // forward slot added.
                tmpChannel.LoopID = (i + 1) / 2;
                //通道名字读取
                sndBuf = new byte[] { i };
                // The request carries only the slot number. AddBufToSndList returns the reply
                // through the ref buffer, and the data used here starts at index 26.
                if (HDLUDP.AddBufToSndList(ref sndBuf, 61454, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                {
                    byte[] tmpBuf = new byte[20];
                    for (int j = 0; j < 20; j++)
                    {
                        // Takes 20 name bytes from indices 26 to 45 of the reply.
                        tmpBuf[j] = sndBuf[22 + j + 4];
                    }
                    // Odd slots fill the forward fields and even slots the backward fields, and
                    // their save flags are cleared so a read does not mark them for saving.
                    if ((i - 1) % 2 == 0)
                    {
                        tmpChannel.Name = CommonFunction.Byte2String(tmpBuf);
                        tmpChannel.isSaveName = false;
                    }
                    else
                    {
                        tmpChannel.BackwardName = CommonFunction.Byte2String(tmpBuf);
                        tmpChannel.isSaveBackwardName = false;
                    }
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                //正转时间读取
                sndBuf = new byte[] { i };
                if (HDLUDP.AddBufToSndList(ref sndBuf, 59392, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                {
                    if ((i - 1) % 2 == 0)
                    {
                        // Two bytes, high then low: bytes 1 and 44 read back as 300.
                        tmpChannel.ForwardRunTime = sndBuf[22 + 4] * 256 + sndBuf[23 + 4];
                        tmpChannel.isSaveForwardRunTime = false;
                    }
                    else
                    {
                        tmpChannel.BackwardRunTime = sndBuf[22 + 4] * 256 + sndBuf[23 + 4];
                        tmpChannel.isSaveBackwardRunTime = false;
                    }
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
                //正转ON延时时间读取
                sndBuf = new byte[] { i };
                if (HDLUDP.AddBufToSndList(ref sndBuf, 59397, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                {
                    if ((i - 1) % 2 == 0)
                    {
                        tmpChannel.ForwardOnDelay = sndBuf[22 + 4] * 256 + sndBuf[23 + 4];
                        tmpChannel.isSaveForwardOnDelay = false;
                    }
                    else
                    {
                        tmpChannel.BackwardONDelay = sndBuf[22 + 4] * 256 + sndBuf[23 + 4];
                        tmpChannel.isSaveBackwardONDelay = false;
                    }
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;

                // OFF delays are read only for types outside NormalCurtainSpecialDeviceType707,
                // and jog times only for types in NormalCurtainHasjoggletime.
                if (CurtainDeviceTypeList.NormalCurtainSpecialDeviceType707.Contains(DeviceType) == false)
                {
                    //正转OFF延时时间
                    sndBuf = new byte[] { i };
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 59401, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                    {
                        if ((i - 1) % 2 == 0)
                        {
                            tmpChannel.ForwardOFFDelay = sndBuf[22 + 4] * 256 + sndBuf[23 + 4];
                            tmpChannel.isSaveForwardOFFDelay = false;
                        }
                        else
                        {
                            tmpChannel.BackwardOFFDelay = sndBuf[22 + 4] * 256 + sndBuf[23 + 4];
                            tmpChannel.isSaveBackwardOFFDelay = false;
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
                //正向点动时间
                if (CurtainDeviceTypeList.NormalCurtainHasjoggletime.Contains(DeviceType))
                {
                    sndBuf = new byte[] { i };
                    if (HDLUDP.AddBufToSndList(ref sndBuf, 7286, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this) == true)
                    {
                        if ((i - 1) % 2 == 0)
                        {
                            tmpChannel.ONMomentaryTime = sndBuf[22 + 4] * 256 + sndBuf[23 + 4];
                            tmpChannel.isSaveONMomentaryTime = false;
                        }
                        else
                        {
                            tmpChannel.OFFMomentaryTime = sndBuf[22 + 4] * 256 + sndBuf[23 + 4];
                            tmpChannel.isSaveOFFMomentaryTime = false;
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
                // A new channel is added at its forward slot, so each loop is added once with both
                // halves filled.
                if (isNewChannel)
                {
                    myCurtainChannel.Add(tmpChannel);

                }
                // Progress equals the slot number, so with intMaxValue 4 it runs from 1 to 8.
                // ReadDeviceConfig then sets it to 100.
                OnProcess(i);
            }
            return true;
        }
        /// <summary>
        /// 获取相应的通道ID
        /// </summary>
        private byte GetLoopID(int Temp, bool IsFisrt)
        {
            // Any loop number outside 1 to 4 in either direction falls through to slot 1.
            byte ret = 1;
            if (IsFisrt)
            {
                switch (Temp)
                {
                    case 1:
                        ret = 1;
                        break;
                    case 2:
                        ret = 3;
                        break;
                    case 3:
                        ret = 5;
                        break;
                    case 4:
                        ret = 7;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (Temp)
                {
                    case 1:
                        ret = 2;
                        break;
                    case 2:
                        ret = 4;
                        break;
                    case 3:
                        ret = 6;
                        break;
                    case 4:
                        ret = 8;
                        break;
                    default:
                        break;
                }
            }
            return ret;
        }

    }
}
