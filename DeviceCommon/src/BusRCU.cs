/*
 * Models a bus RCU device on top of IOU, with two sub-objects: an RS232 block for RS485 command
 * packets and a Logic block. ReadDeviceConfig and SaveDeviceConfig first run the IOU step. They
 * then walk the network/MQTT, RS485 and logic sections, each one gated by whether DeviceType is in
 * an array of BusRCUDeviceTypeList. Progress is reported through OnProcess, and both methods
 * return false at the first failed step. Before any RS232 or Logic call, SetmyRS232 or SetmyLogic
 * copies this device's address and identity into that sub-object. SetBusRCUAdditionalDevoceNotify
 * forwards the sub-objects' change events through this device's own notification.
 */
using Newtonsoft.Json;
using System;
using System.Linq;

namespace DeviceCommon
{
    /// <summary>
    /// The RS232 and Logic sub-objects are public fields created with the device, so they exist
    /// before any read or save.
    /// </summary>
    [Serializable]
    public class BusRCU : IOU
    {
        //RS485数据包 开始
        public RS232 myRS232 = new RS232();
        //RS485数据包 结束
        public Logic myLogic = new Logic();

        /// <summary>
        /// JsonProperty makes Newtonsoft.Json serialize this private field, so the fixed marker
        /// text is written into the device's JSON; the BusRCUJsonMark getter exposes it read-only.
        /// </summary>
        [JsonProperty]
        string _BusRCUJsonMark = "BusRCUJsonMark";
        public BusRCU()
        {
        }

        //兼容RCU，RCU进行485数据包管理
        public void SetBusRCUAdditionalDevoceNotify()
        {
            // This only subscribes; the handlers run later, when a sub-object raises
            // PropertyChanged.
            myRS232.PropertyChanged += MyRS232_PropertyChanged;
            myLogic.PropertyChanged += myLogic_PropertyChanged;
        }

        private void myLogic_PropertyChanged(object objDev, object objFunction, object objProperty, string propertyname)
        {
            // The "myLogic_" prefix lets listeners of this device tell a Logic change apart from
            // one raised by the device itself or by the RS232 block.
            NotifyPropertyChanged(objDev, objFunction, objProperty, "myLogic_" + propertyname);
        }

        private void MyRS232_PropertyChanged(object objDev, object objFunction, object objProperty, string propertyname)
        {
            // The "myRS232_" prefix tells listeners the change came from the RS232 block.
            NotifyPropertyChanged(objDev, objFunction, objProperty, "myRS232_" + propertyname);
        }
        public string BusRCUJsonMark
        {
            get
            {
                return _BusRCUJsonMark;
            }
        }

        /// <summary>
        /// Runs a full AllInfo read; the success flag from ReadDeviceConfig is not returned to the
        /// caller.
        /// </summary>
        public void ReadRCUDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        /// <summary>
        /// Each section runs only when PageIndex is AllInfo or that section's page. For example,
        /// type 3537 with AllInfo skips the network reads (it is in the no-network list) and the
        /// RS485 reads (it is not in the 485 list), but reads logic. Type 3536 reads network, MQTT
        /// and RS485 including the serial port, but not logic.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // The IOU base read must succeed first; on failure nothing below is read.
            if (base.ReadDeviceConfig(PageIndex) == false) return false;
            //网络信息
            OnProcess(55);
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.RCUNetworkInfo)
            {
                // Types in the no-network list skip both the network reads and the MQTT reads
                // nested inside them.
                if (BusRCUDeviceTypeList.HDLRCUDeviceTypeWithoutNetInfo.Contains(DeviceType) == false)
                {
                    if (ReadNetworkInfo() == false) return false;
                    if (ReadRemoteProjectInfo() == false) return false;
                    if (ReadRemoteServerInfo() == false) return false;
                    // The seven MQTT settings are read only for types in the MQTT list, here 3536,
                    // 3538 and 3543.
                    if (BusRCUDeviceTypeList.HDLRCUDeviceConnectionWayWithMQTT.Contains(DeviceType))
                    {
                        if (ReadCustomMqttServerAddress() == false) return false;
                        if (ReadCustomMqttServerClientID() == false) return false;
                        if (ReadCustomMQTTServerUserName() == false) return false;
                        if (ReadCustomMQTTServerPassword() == false) return false;
                        if (ReadCustomMQTTSubscribeInfo() == false) return false;
                        if (ReadCustomMQTTSecretKey() == false) return false;
                        if (ReadCustomMQTTPublishInfo() == false) return false;
                    }
                }
            }
            OnProcess(56);
            //RS485数据包 开始
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.RCURS485Page)
            {
                if (BusRCUDeviceTypeList.HDLRCUDeviceTypeHas485ToBus.Contains(DeviceType) == true)
                {
                    // The sub-object must carry the current address before it sends anything, so
                    // this copy comes before every RS232 call.
                    SetmyRS232();
                    // Only types in the 232-mode list read the serial-port setting; the two
                    // command-list reads run for every 485 type.
                    if (BusRCUDeviceTypeList.HDLRCUDeviceTypeWith232Mode.Contains(DeviceType))
                        if (myRS232.ReadRS485SerisPort() == false) return false;
                    //1、读取RS485->Bus的指令列表
                    if (myRS232.ReadRS485ToBusCommandList(56) == false) return false;
                    OnProcess(66);
                    //2、读取Bus->RS485的指令列表
                    if (myRS232.ReadBusToRS485CommandList(66) == false) return false;
                    OnProcess(76);
                }
            }
            //RS485数据包 结束

            //情景预案 开始
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.RCULogicPage)
            {
                if (BusRCUDeviceTypeList.HDLRCUDeviceTypeWithLogic.Contains(DeviceType) == true)
                {
                    // Copies the address into the Logic block before its reads, as SetmyRS232 does
                    // for RS232.
                    SetmyLogic();
                    if (myLogic.ReaSystemTime() == false) return false;
                    if (myLogic.ReadSystemTimeBroadcast() == false) return false;
                    if (myLogic.ReadEquipmentEnable() == false) return false;
                    if (myLogic.ReadPowerOnTrigger() == false) return false;
                    if (myLogic.ReadUVRestore() == false) return false;
                    OnProcess(77);
                    if (myLogic.ReadBlockInfo(77) == false) return false;
                    OnProcess(78);
                    if (myLogic.ReadUVList(78) == false) return false;
                }
            }
            //情景预案 结束
            if (ReadDeviceRemarkAddSetReadPages(PageIndex) == false) return false;
            OnProcess(100);
            return true;
        }

        /// <summary>
        /// Unlike the read, the sections here are not filtered by PageIndex. Each save method
        /// receives PageIndex and decides what to write. MQTT saves depend only on the MQTT list,
        /// not on the no-network list.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // If the IOU base save fails, nothing else is written and isDeviceInfoChanged stays
            // set.
            if (base.SaveDeviceConfig(PageIndex) == false) return false;

            OnProcess(60);
            //网络信息
            if (BusRCUDeviceTypeList.HDLRCUDeviceConnectionWayWithMQTT.Contains(DeviceType))
            {
                if (SaveCustomMqttServerAddress(PageIndex) == false) return false;
                if (SaveCustomMqttServerClientID(PageIndex) == false) return false;
                if (SaveCustomMQTTServerUserName(PageIndex) == false) return false;
                if (SaveCustomMQTTServerPassword(PageIndex) == false) return false;
                if (SaveCustomMQTTSubscribeInfo(PageIndex) == false) return false;
                if (SaveCustomMQTTSecretKey(PageIndex) == false) return false;
                if (SaveCustomMQTTPublishInfo(PageIndex) == false) return false;
            }
            //RS485数据包 开始
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeHas485ToBus.Contains(DeviceType))
            {
                SetmyRS232();
                if (BusRCUDeviceTypeList.HDLRCUDeviceTypeWith232Mode.Contains(DeviceType))
                    if (myRS232.SaveRS485SerisPort(PageIndex) == false) return false;
                // The RS485-to-bus list starts at progress 60 and the bus-to-RS485 list at 70,
                // before the jump to 80.
                if (myRS232.SaveRS485ToBusCommandList(PageIndex, 60) == false) return false;
                if (myRS232.SaveBusToRS485CommandList(PageIndex, 70) == false) return false;
            }

            //RS485数据包 结束
            OnProcess(80);
            //情景预案 开始
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeWithLogic.Contains(DeviceType) == true)
            {
                // Refreshes the Logic block's address before its seven saves.
                SetmyLogic();
                if (myLogic.SaveSystemTime(PageIndex) == false) return false;
                if (myLogic.SaveSystemTimeBroadcast(PageIndex) == false) return false;
                if (myLogic.SaveEquipmentEnable(PageIndex) == false) return false;
                if (myLogic.SavePowerOnTrigger(PageIndex) == false) return false;
                if (myLogic.SaveUVRestore(PageIndex) == false) return false;
                OnProcess(81);
                if (myLogic.SaveBlockInfo(PageIndex, 81) == false) return false;
                OnProcess(82);
                if (myLogic.SaveUVList(PageIndex, 82) == false) return false;

            }
            //情景预案 结束
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeWithoutNetInfo.Contains(DeviceType) == false)
            {
                // Remote project, remote server and network info are written after the RS485 and
                // logic sections, and only for types with network info.
                if (SaveRemoteProjectInfo(PageIndex) == false) return false;
                if (SaveRemoteServerInfo(PageIndex) == false) return false;
                if (SaveNetworkInfo(PageIndex) == false) return false;
            }
            // The changed flag is cleared only after every step succeeds; any earlier false return
            // leaves it set.
            isDeviceInfoChanged = false;
            OnProcess(100);
            return true;
        }
        /// <summary>
        /// Copies address, type, default-config flag, GUIDs and add type into the RS232 block. Call
        /// it again whenever these values change on this device.
        /// </summary>
        public void SetmyRS232()
        {
            // isSettingDeviceInfoAndNoChangeStatus is raised for the copy and lowered after it;
            // its effect lies in the base type.
            isSettingDeviceInfoAndNoChangeStatus = true;
            myRS232.SubnetID = SubnetID;
            myRS232.OldSubnetID = OldSubnetID;
            myRS232.DeviceID = DeviceID;
            myRS232.OldDeviceID = OldDeviceID;
            myRS232.DeviceType = DeviceType;
            myRS232.isReadDefaultConfig = isReadDefaultConfig;
            myRS232.DeviceGuid = DeviceGuid;
            myRS232.ProjectGuid = ProjectGuid;
            myRS232.DeviceAddType = DeviceAddType;
            isSettingDeviceInfoAndNoChangeStatus = false;
        }
        public void SetmyLogic()
        {
            isSettingDeviceInfoAndNoChangeStatus = true;
            myLogic.SubnetID = SubnetID;
            myLogic.OldSubnetID = OldSubnetID;
            myLogic.DeviceID = DeviceID;
            myLogic.OldDeviceID = OldDeviceID;
            myLogic.DeviceType = DeviceType;
            myLogic.isReadDefaultConfig = isReadDefaultConfig;
            myLogic.DeviceGuid = DeviceGuid;
            myLogic.ProjectGuid = ProjectGuid;
            myLogic.DeviceAddType = DeviceAddType;
            isSettingDeviceInfoAndNoChangeStatus = false;
        }
    }
    /// <summary>
    /// Static arrays of device type codes, checked with LINQ Contains by the RCU code. A type can
    /// be in several lists.
    /// </summary>
    [Serializable]
    public static class BusRCUDeviceTypeList
    {
        /// <summary>
        /// The first three arrays hold the same 23 codes.
        /// </summary>
        public readonly static int[] HDLRCUDeviceTypeLists = new int[] { 3501, 3502, 3505, 3506, 3508, 3509, 3516, 3521, 3522, 3523, 3527, 3528, 3529, 3530, 3532, 3533, 3534, 3535, 3536, 3538, 3539, 3543, 13509 };

        //拥有安全防范功能的ＲＣU
        public readonly static int[] RCUDeviceTypeWithSecurity = new int[] { 3501, 3502, 3505, 3506, 3508, 3509, 3516, 3521, 3522, 3523, 3527, 3528, 3529, 3530, 3532, 3533, 3534, 3535, 3536, 3538, 3539, 3543, 13509 };

        //小型化的RCU，拥有22路通道数
        public readonly static int[] RENVETO22ChannelRCUDeviceTypeList = new int[] { 3501, 3502, 3505, 3506, 3508, 3509, 3516, 3521, 3522, 3523, 3527, 3528, 3529, 3530, 3532, 3533, 3534, 3535, 3536, 3538, 3539, 3543, 13509 };


        //无网络信息的RCUＭ模块
        public readonly static int[] HDLRCUDeviceTypeWithoutNetInfo = new int[] { 3537 };

        //HVAC设备列表
        public readonly static int[] HDLRCUDeviceTypeHasHVACLists = new int[] { 3505, 3506, 3508, 3509, 3516, 3521, 3522, 3523, 3527, 3528, 3529, 3530, 3532, 3533, 3534, 3535, 3538, 3539, 13509 };

        //可将232模式切换到485模式的设备
        public readonly static int[] HDLRCUDeviceTypeWith232Mode = new int[] { 3508, 3509, 3521, 3522, 3523, 3533, 3534, 3536, 3538, 3543, 13509 };

        //可连接总线的485设备
        public readonly static int[] HDLRCUDeviceTypeHas485ToBus = new int[] { 3508, 3509, 3516, 3521, 3522, 3523, 3530, 3533, 3534, 3536, 3538, 3543, 13509 };

        //设备目标个数为48个
        public readonly static int[] HDLRCUMechineMaxTargetCountIs48 = new int[] { 3505, 3506, 3508, 3509, 3516, 3521, 3522, 3523, 3527, 3528, 3529, 3530, 3532, 3533, 3534, 3535, 3536, 3538, 3539, 3543, 13509 };

        //有门铃报警功能的RCU设备
        public readonly static int[] HDLRCUhasDoorbellDeviceTypeLists = new int[] { 3505, 3506, 3508, 3509, 3516, 3521, 3522, 3523, 3527, 3528, 3529, 3530, 3532, 3533, 3534, 3535, 3539, 13509 };

        //窗帘类型
        public readonly static int[] HDLRCUDeviceTypeCurtaiWitoutONOFFDelay = new int[] { 3537 };

        //特定设备类型3537
        public readonly static int[] HDLRCUDeviceTypeSpecial3537 = new int[] { 3537 };

        //组合模式VV变尾切有最大亮度限制的设备列表
        public readonly static int[] HDLRCUDeviceTypeWithMinDimmingLimitWhenCombinaMode = new int[] { 3523, 3527, 3528, 3529, 3532, 3535, 3539 };

        //特定设备类型4inRCUb 4机械8机械 2inRCUb 三路输入2+2+2路输出 8in8机械
        public readonly static int[] HDLRCUDeviceTypeSpecial3521 = new int[] { 3521, 3522, 3523, 3527, 3528, 3529, 3532, 3535, 3539 };

        //窗帘动作时间的设备类型范围
        public readonly static int[] HDLRCUCurtainTimeMs = new int[] { 3528, 3532, 3533, 3534, 3535, 3536, 3537, 3538, 3543, 3539 };

        //附加情景预案的设备
        public readonly static int[] HDLRCUDeviceTypeWithLogic = new int[] { 3527, 3528, 3529, 3532, 3535, 3537, 3539 };

        //固件校验案例ＣＲＣ出现差错的审核内容
        public readonly static int[] HasCheckCRCProblemRCUDeviceTypeList = new int[] { 3509 };

        //附加到达终点计数开关的设备
        public readonly static int[] HDLRCUDeviceTypeHasStairLists = new int[] { 3501, 3502, 3509, 3516, 3521, 3522, 3523, 3527, 3528, 3529, 3530, 3532, 3533, 3534, 3535, 3536, 3538, 3539, 3543, 13509 };

        /// <summary>
        /// 通过MQTT去连接服务器的设备
        /// </summary>
        public readonly static int[] HDLRCUDeviceConnectionWayWithMQTT = new int[] { 3536, 3538, 3543 };

    }
}
