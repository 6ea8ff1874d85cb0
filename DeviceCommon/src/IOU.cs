/*
 * Extends DryContact with curtain channels, an HVAC module and hotel LED indicator state, and
 * forwards changes in those sub-objects to its own listeners as property names with a prefix.
 * ReadDeviceConfig and SaveDeviceConfig first run the base-class step. They then exchange a fixed
 * sequence of HDLUDP requests, chosen by device-type lists and by the requested page, and parse
 * each reply at fixed byte offsets. A save step sends its block when the page is AllInfo or its
 * isSave flag is set, and clears the flag only after that send succeeds. Both methods stop with
 * false at the first failed exchange and report progress through OnProcess. The HVAC function and
 * doorbell button are created on demand before element 0 is indexed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using System.Data;
using System.ComponentModel;
using System.Collections.Specialized;

namespace DeviceCommon
{
    /// <summary>
    /// Serializable subclass of DryContact. The constructor hooks the curtain collection, the LED
    /// indicator status and the inherited MutualExclusion collection. HVAC events are hooked
    /// separately, by an explicit call.
    /// </summary>
    [Serializable]
    public class IOU : DryContact
    {
        /// <summary>
        /// Curtain functions keyed by LoopID. The read code looks each loop up and adds it only
        /// when missing, so a loop ID gets one entry from this class. The save step writes
        /// FunctionEnable at index LoopID - 1 of an array sized by Count, so loop IDs have to run
        /// from 1 with no gaps.
        /// </summary>
        public ObservableCollection<CurtainChannel> myCurtainChannel = new ObservableCollection<CurtainChannel>();
        /// <summary>
        /// Holds at most one HVACFunction, and only AddHVACFunction creates it. Its address fields
        /// are copied from this device by SetHVACSubnetIDAndDeviceID, and its change events reach
        /// this object's listeners only after SetIOUAdditionalDevoceNotify has been called.
        /// </summary>
        public HVAC myHVAC = new HVAC();
        /// <summary>
        /// Holds the per-ID LED colour lists for the on and off states, the indicator targets and
        /// PleaseWaitDelay. The constructor forwards its PropertyChanged events with the prefix
        /// "myHotelLEDIndicatorStatus_".
        /// </summary>
        public HotelLEDIndicatorStatus myHotelLEDIndicatorStatus = new HotelLEDIndicatorStatus();

        /// <summary>
        /// Newtonsoft.Json serializes this private field because of [JsonProperty]. No code here
        /// assigns it after initialization, and the public getter below is its only accessor.
        /// </summary>
        [JsonProperty]
        private string _IOUJsonMark = "IOUJsonMark";
        public string IOUJsonMark
        {
            get { return _IOUJsonMark; }
        }
        /// <summary>
        /// Subscriptions go on these particular instances. If another object is later assigned to
        /// myCurtainChannel, its items never pass through the Add hook below. The myHVAC events are
        /// left unhooked here.
        /// </summary>
        public IOU()
        {
            myCurtainChannel.CollectionChanged += new NotifyCollectionChangedEventHandler(myCurtainChannel_CollectionChanged);
            myHotelLEDIndicatorStatus.PropertyChanged += new PropertyChangedEventHandler(MyHotelLEDIndicatorStatus_PropertyChanged);
            MutualExclusion.CollectionChanged += new NotifyCollectionChangedEventHandler(MutualExclusion_CollectionChanged);
        }
        /// <summary>
        /// Each call adds one more handler, so calling this twice on the same instance forwards
        /// every HVAC change twice. Call it once, after myHVAC holds the instance that should be
        /// observed.
        /// </summary>
        public void SetIOUAdditionalDevoceNotify()
        {
            myHVAC.PropertyChanged += new PropertyChangeDelegate(MyHVAC_PropertyChanged);
        }
        /// <summary>
        /// Keeps the original sender, function and property objects, and only prefixes the name. An
        /// HVAC property reported as "X" reaches this device's listeners as "myHVAC_X".
        /// </summary>
        private void MyHVAC_PropertyChanged(object objDev, object objFunction, object objProperty, string propertyname)//IOU的子功能模块属性变更通知
        {
            NotifyPropertyChanged(objDev, objFunction, objProperty, "myHVAC_" + propertyname);
        }
        /// <summary>
        /// Passes the indicator-status object as the sender, so listeners can tell these events
        /// from the device's own changes by both sender and prefix.
        /// </summary>
        private void MyHotelLEDIndicatorStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myHotelLEDIndicatorStatus_" + e.PropertyName);
        }

        /// <summary>
        /// Only Replace actions are forwarded. Adding, removing, moving or resetting
        /// MutualExclusion entries raises no notification from this handler.
        /// </summary>
        void MutualExclusion_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(sender, "MutualExclusion");
            }
        }

        /// <summary>
        /// On Add, each new CurtainChannel gets its PropertyChanged hooked. Null items and items of
        /// any other type are skipped. Every action, including Remove and Reset, still notifies
        /// after this.
        /// </summary>
        void myCurtainChannel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)//监听窗帘加入集合事件
            {
                foreach (var item in e.NewItems)//新增的项中取窗帘按键
                {
                    if (item != null && item is CurtainChannel)
                    {
                        (item as CurtainChannel).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(myCurtainChannel_PropertyChanged);//监听窗帘功能块
                    }
                }
            }
            // Runs for every collection action, not just Add, so listeners hear about removals
            // too.
            NotifyPropertyChanged(this, "");//集合变化以后通知父类
        }
        /// <summary>
        /// Channel marks are recomputed before the notification goes out, so a listener reacting to
        /// a FunctionEnable change already sees updated isCombineAsCurtain flags on the light
        /// channels.
        /// </summary>
        private void myCurtainChannel_PropertyChanged(object sender, object propervalue, string propertyname)
        {
            // Matches the property by its string name. If the curtain raises the change under a
            // different name, the channel marks stop following the enable flag.
            if (sender is CurtainChannel && propertyname == "FunctionEnable")
            {
                //同步修改通道对应的属性
                CurtainChannel curtainChannel = (CurtainChannel)sender;
                SetRelayChannelCurtainStatus(curtainChannel);
            }
            NotifyPropertyChanged(sender, "myCurtainChannel_" + propertyname);
        }

        //通道与窗帘关联时，是否要标记通道为窗帘属性
        private void SetRelayChannelCurtainStatus(CurtainChannel temp)
        {
            // RENVETO IOU: curtain n takes channels 13-2n and 14-2n, so 1 takes 11 and 12, and 5
            // takes 3 and 4. Other loop IDs change nothing.
            if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(this.DeviceType))//是智客IOU 
            {
                // The mark is set only when FunctionEnable equals 1. Any other value clears it, so
                // disabling a curtain frees its two channels. Channels missing from
                // myLightDimmerList are skipped, because Where simply finds nothing.
                if (temp.LoopID == 1)//窗帘路数1对应通道LED12 LED11
                {
                    List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 12 || p.LoopID == 11).ToList();
                    alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                }
                else if (temp.LoopID == 2)//窗帘路数2对应通道LED10 LED9
                {
                    List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 10 || p.LoopID == 9).ToList();
                    alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                }
                else if (temp.LoopID == 3)//窗帘路数3对应通道LED8 LED7
                {
                    List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 8 || p.LoopID == 7).ToList();
                    alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                }
                else if (temp.LoopID == 4)//窗帘路数4对应通道LED6 LED5
                {
                    List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 6 || p.LoopID == 5).ToList();
                    alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                }
                else if (temp.LoopID == 5)//窗帘路数5对应通道LED4 LED3
                {
                    List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 4 || p.LoopID == 3).ToList();
                    alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                }
            }
            else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))//是2.0隔离带
            {
                // RCU mapping: curtain 1 uses channels 1 and 2, and curtain n from 2 to 8 uses
                // channels 2n and 2n+1. Curtain 3, for example, takes 6 and 7, and curtain 8 takes
                // 16 and 17. Channel 3 belongs to no curtain.
                switch (temp.LoopID)
                {
                    case 1://窗帘路数1对应通道LED1，LED2
                        {
                            List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 1 || p.LoopID == 2).ToList();
                            alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                        }
                        break;
                    case 2://窗帘路数2对应通道LED4，LED5
                        {
                            List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 4 || p.LoopID == 5).ToList();
                            alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                        }
                        break;
                    case 3://窗帘路数3对应通道LED6，LED7
                        {
                            List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 6 || p.LoopID == 7).ToList();
                            alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                        }
                        break;
                    case 4://窗帘路数4对应通道LED8，LED9
                        {
                            List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 8 || p.LoopID == 9).ToList();
                            alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                        }
                        break;
                    case 5://窗帘路数5对应通道LED10，LED11
                        {
                            List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 10 || p.LoopID == 11).ToList();
                            alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                        }
                        break;
                    case 6://窗帘路数6对应通道LED12，LED13
                        {
                            List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 12 || p.LoopID == 13).ToList();
                            alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                        }
                        break;
                    case 7://窗帘路数7对应通道LED14，LED15
                        {
                            List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 14 || p.LoopID == 15).ToList();
                            alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                        }
                        break;
                    case 8://窗帘路数8对应通道LED16，LED17
                        {
                            List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 16 || p.LoopID == 17).ToList();
                            alltemp.ForEach(t => t.isCombineAsCurtain = temp.FunctionEnable == 1);
                        }
                        break;
                    // Loop IDs outside 1 to 8 leave every channel unchanged. Device types in
                    // neither list are not touched by either branch.
                    default:
                        break;
                }

            }
        }
        /// <summary>
        /// On RCU types, the single HVAC function's enable flag marks channels 1 to 5 together:
        /// FunctionEnable 1 sets isCombineAsAC and any other value clears it. Other types are left
        /// as they are. The read path calls this right after loading the enable byte.
        /// </summary>
        private void SetRelayChannelACStaturs(HVACFunction temp)//空调的是否开启，和对应的通道对应！
        {
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))//是2.0隔离带
            {
                List<LightBasic> alltemp = myLightDimmerList.Where(p => p.LoopID == 1 || p.LoopID == 2 || p.LoopID == 3 || p.LoopID == 4 || p.LoopID == 5).ToList();
                alltemp.ForEach(t => t.isCombineAsAC = temp.FunctionEnable == 1);
            }
        }

        /// <summary>
        /// Starts at 3. The first matching branch wins: the 8-LED mix module or the 3521 RCU list
        /// gives 9, and the hotel host list gives 9 for generation-two types and 6 otherwise. The
        /// value bounds the IDs read in ReadLedStatusInfo and filters the IDs written in
        /// SaveLedStatusInfo.
        /// </summary>
        public byte MaxLEDStatusCount
        {
            get
            {
                byte maxledstatus = 3;
                if (IOUDeviceTypeList.MS04HotelMixModulewith8LED.Contains(this.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeSpecial3521.Contains(this.DeviceType))
                {
                    maxledstatus = 9;
                }
                else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(this.DeviceType))
                {
                    if (HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList.Contains(this.DeviceType))
                        maxledstatus = 9;
                    else
                        maxledstatus = 6;
                }
                return maxledstatus;
            }
        }
        private byte _DoorBellRunTime;
        /// <summary>
        /// The setter notifies with the new value as the sender but leaves isSaveDoorBellRunTime
        /// alone. Code that changes this value for saving also has to raise that flag.
        /// </summary>
        public byte DoorBellRunTime
        {
            get { return _DoorBellRunTime; }
            set
            {
                _DoorBellRunTime = value;
                NotifyPropertyChanged(_DoorBellRunTime, "DoorBellRunTime");
            }
        }

        /// <summary>
        /// Raised when the curtain enable bytes need writing. The curtain enable read clears it,
        /// and SaveDeviceConfig clears it after a successful send of the whole enable array.
        /// </summary>
        [JsonProperty]
        private bool _isSaveCurtainEnable = false;
        public bool isSaveCurtainEnable
        {
            get { return _isSaveCurtainEnable; }
            set { _isSaveCurtainEnable = value; NotifyPropertyChanged(_isSaveCurtainEnable, ""); }
        }
        /// <summary>
        /// Set by the read path when the device reports a run time above 100, so that the next save
        /// writes the corrected value. A successful save clears it.
        /// </summary>
        [JsonProperty]
        private bool _isSaveDoorBellRunTime = false;
        public bool isSaveDoorBellRunTime
        {
            get { return _isSaveDoorBellRunTime; }
            set { _isSaveDoorBellRunTime = value; NotifyPropertyChanged(_isSaveDoorBellRunTime, ""); }
        }
        private byte _VoltageAdjust = 0;
        /// <summary>
        /// Read from reply byte 25 and written as the only data byte of its request. Only types in
        /// MS04HotelMixModulewithVotalge read or write it.
        /// </summary>
        public byte VoltageAdjust
        {
            get { return _VoltageAdjust; }
            set
            {
                _VoltageAdjust = value;
                NotifyPropertyChanged(_VoltageAdjust, "VoltageAdjust");
            }
        }
        /// <summary>
        /// Cleared after a successful voltage read or write. Only types in
        /// MS04HotelMixModulewithVotalge look at it.
        /// </summary>
        [JsonProperty]
        private bool _isSaveVoltageAdjust = false;
        public bool isSaveVoltageAdjust
        {
            get { return _isSaveVoltageAdjust; }
            set { _isSaveVoltageAdjust = value; NotifyPropertyChanged(_isSaveVoltageAdjust, ""); }
        }

        /// <summary>
        /// One flag covers both the HVAC enable and the doorbell button enable, because they travel
        /// together in a single two-byte request.
        /// </summary>
        [JsonProperty]
        private bool _isSaveHVACAndDoorbellEnable = false;
        public bool isSaveHVACAndDoorbellEnable
        {
            get { return _isSaveHVACAndDoorbellEnable; }
            set { _isSaveHVACAndDoorbellEnable = value; NotifyPropertyChanged(_isSaveHVACAndDoorbellEnable, ""); }
        }

        /// <summary>
        /// Reads every section, since AllInfo passes each page check in ReadDeviceConfig.
        /// </summary>
        public void ReadIOUDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }
        /// <summary>
        /// isSettingDeviceInfoAndNoChangeStatus stays true while the ten assignments run and goes
        /// back to false afterwards. Run this before any myHVAC exchange so the HVAC function talks
        /// to this device's current address.
        /// </summary>
        public void SetHVACSubnetIDAndDeviceID()
        {
            //中央空调的SubnetID和DeviceID是没有界面修改入口的，跟随IOU一起修改
            isSettingDeviceInfoAndNoChangeStatus = true;
            myHVAC.DeviceAddType = DeviceAddType;
            myHVAC.SubnetID = SubnetID;
            myHVAC.DeviceID = DeviceID;
            myHVAC.OldSubnetID = OldSubnetID;
            myHVAC.OldDeviceID = OldDeviceID;
            myHVAC.DeviceType = DeviceType;
            myHVAC.isReadDefaultConfig = isReadDefaultConfig;
            myHVAC.DeviceGuid = DeviceGuid;
            myHVAC.ProjectGuid = ProjectGuid; 
            isSettingDeviceInfoAndNoChangeStatus = false;
        }

        /// <summary>
        /// Syncs the address first. It then makes sure exactly one function exists, with LoopID 1.
        /// Repeated calls add nothing, so callers can always index myHVACFunction[0] afterwards.
        /// </summary>
        private void AddHVACFunction()
        {
            SetHVACSubnetIDAndDeviceID();
            //IOU中只有一个HVAC功能模块
            if (!(myHVAC.myHVACFunction.Count > 0))
            {
                HVACFunction temphvacfunction = new HVACFunction(DeviceGuid, ProjectGuid);
                temphvacfunction.LoopID = 1;
                myHVAC.myHVACFunction.Add(temphvacfunction);
            }
        }

        /// <summary>
        /// Calls SetmyAdditionalNormalPanle before touching myAdditionalNormalPanle. It adds a
        /// button with LoopID 1 and PageID 1 only when the list is empty, so myButtonList[0] exists
        /// afterwards.
        /// </summary>
        public void AddDoorbellButton()
        {
            SetmyAdditionalNormalPanle();
            //IOU中只有一个6号门铃按键
            if (!(myAdditionalNormalPanle.myButtonList.Count > 0))
            {
                ButtonBasic tempbutton = new ButtonBasic(DeviceGuid, ProjectGuid);
                tempbutton.LoopID = 1;
                tempbutton.PageID = 1;
                myAdditionalNormalPanle.myButtonList.Add(tempbutton);
            }
        }


        /// <summary>
        /// Clears the local LED list first, so a failure partway through leaves only the entries
        /// read so far. For each ID from 1 to MaxLEDStatusCount it sends two requests, the second
        /// byte being 0 and then 1, and stores one entry per reply. A count of 3 means six
        /// requests, stored in the order ID1 on, ID1 off, ID2 on and so on. It then makes sure an
        /// indicator target exists for each ID.
        /// </summary>
        public bool ReadLedStatusInfo()
        {
            byte[] arayTmp = null;

            myHotelLEDIndicatorStatus.myDryContactLedConfig.Clear();
            #region 普通状态LED灯
            for (byte i = 1; i <= MaxLEDStatusCount; i++)
            {
                HotelLEDIndicatorStatus.DryContactLedConfig teleIndicatorConfig = new HotelLEDIndicatorStatus.DryContactLedConfig()
                {
                    ID = i,
                    OnOFFType = 0,//开状态
                };
                // Request data is the LED ID followed by the state byte, 0 here. The same two
                // bytes are also passed as separate arguments to the send call.
                arayTmp = new byte[2];
                arayTmp[0] = i;
                arayTmp[1] = 0;
                // arayTmp goes in by ref as the request data. On success the code reads it as the
                // reply, at indexes well beyond the two bytes that were sent.
                if (HDLUDP.AddBufToSndList(ref arayTmp, 8216, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, true, arayTmp[0], arayTmp[1], false)) //88 08 功能块 ID 数据类型0是普通灯状态 色彩列表类型0是on 1是off
                {
                    byte uvlistcountmax = 6;
                    // With isReadDefaultConfig set, the list length is fixed: 9 for the 8-LED mix
                    // module and 6 otherwise. Otherwise it is reply byte 16 minus 14. A byte 16 of
                    // 20 gives 6 values, copied from reply bytes 28 to 33. A byte below 14 would
                    // make Convert.ToByte throw OverflowException rather than return false.
                    if (isReadDefaultConfig)
                    {
                        uvlistcountmax = 6;
                        if (IOUDeviceTypeList.MS04HotelMixModulewith8LED.Contains(this.DeviceType))
                            uvlistcountmax = 9;
                    }
                    else
                    {
                        //读取2.0的设备UV列表项数
                        uvlistcountmax = Convert.ToByte(arayTmp[16] - 11 - 3);

                    }
                    for (int listIndex = 0; listIndex < uvlistcountmax; listIndex++)
                    {
                        teleIndicatorConfig.UVlistConfig.Add(arayTmp[28 + listIndex]);
                    }
                    CommonFunction.TimeBetwnNext(10, this);
                    // A freshly read entry matches the device, so it is marked clean. A later save
                    // for any page other than AllInfo skips it until something raises isSaveInfo
                    // again.
                    teleIndicatorConfig.isSaveInfo = false;
                    myHotelLEDIndicatorStatus.myDryContactLedConfig.Add(teleIndicatorConfig);
                }
                else
                    return false;

                HotelLEDIndicatorStatus.DryContactLedConfig teleIndicatorConfigNormal = new HotelLEDIndicatorStatus.DryContactLedConfig()
                {
                    ID = i,
                    OnOFFType = 1,//关状态
                };
                // Same request for the off state, with state byte 1. This second reply replaces
                // the first buffer before its colour list is parsed.
                arayTmp = new byte[2];
                arayTmp[0] = i;
                arayTmp[1] = 1;
                if (HDLUDP.AddBufToSndList(ref arayTmp, 8216, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, true, arayTmp[0], arayTmp[1], false)) //88 08 功能块 ID 数据类型0是普通灯状态 色彩列表类型0是on 1是off
                {
                    byte uvlistcountmax = 0;
                    if (isReadDefaultConfig)
                    {
                        uvlistcountmax = 6;
                        if (IOUDeviceTypeList.MS04HotelMixModulewith8LED.Contains(this.DeviceType))
                            uvlistcountmax = 9;
                    }
                    else
                    {
                        uvlistcountmax = Convert.ToByte(arayTmp[16] - 11 - 3);
                    }

                    for (int listIndex = 0; listIndex < uvlistcountmax; listIndex++)
                    {
                        teleIndicatorConfigNormal.UVlistConfig.Add(arayTmp[28 + listIndex]);
                    }
                    teleIndicatorConfigNormal.isSaveInfo = false;
                    myHotelLEDIndicatorStatus.myDryContactLedConfig.Add(teleIndicatorConfigNormal);
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;


                #region 门铃状态
                // Targets are looked up by LoopID, and one is created only when missing. Unlike
                // the LED list, the target list is never cleared, so existing targets keep their
                // data and every ID up to the maximum ends up with one.
                ButtonBasic tempLEDTargetConfig = null;
                if (myHotelLEDIndicatorStatus.myLEDIndicatorTargets.Count > 0 && myHotelLEDIndicatorStatus.myLEDIndicatorTargets.Where(p => p.LoopID == i).Count() > 0)
                {
                    tempLEDTargetConfig = myHotelLEDIndicatorStatus.myLEDIndicatorTargets.Where(p => p.LoopID == i).FirstOrDefault();
                }
                else
                {
                    tempLEDTargetConfig = new ButtonBasic(DeviceGuid, ProjectGuid) { LoopID = i };
                    myHotelLEDIndicatorStatus.myLEDIndicatorTargets.Add(tempLEDTargetConfig);
                }

                // The outer if has no braces and governs only the nested if. Device types outside
                // HotelHostWithDoorBellStatusTargetSetting keep the created target without reading
                // it from the device.
                if (HotelHostDeviceTypeList.HotelHostWithDoorBellStatusTargetSetting.Contains(this.DeviceType))
                    //退房模式是否带有门铃状态指示功能
                    if (!myHotelLEDIndicatorStatus.ReadLedIndicatorTargets(tempLEDTargetConfig, this))
                        return false;

                #endregion

            }
            #endregion

            return true;
        }

        /// <summary>
        /// Writes each LED entry as the ID, the on/off byte and then its colour list. ID 2 in the
        /// off state with six values becomes eight bytes: 2, 1, v0 to v5. Pages other than AllInfo
        /// send only entries with isSaveInfo set. Entries whose ID exceeds MaxLEDStatusCount stay
        /// local and are never sent.
        /// </summary>
        public bool SaveLedStatusInfo(DeviceReadPageDefine PageIndex)
        {
            byte[] arayTmp = null;
            for (byte i = 0; i < myHotelLEDIndicatorStatus.myDryContactLedConfig.Count; i++)
            {
                HotelLEDIndicatorStatus.DryContactLedConfig teleIndicatorConfigAN = myHotelLEDIndicatorStatus.myDryContactLedConfig[i];
                if (PageIndex != DeviceReadPageDefine.AllInfo)
                {
                    if (!teleIndicatorConfigAN.isSaveInfo)
                        continue;
                }
                if (teleIndicatorConfigAN.ID > MaxLEDStatusCount)
                {
                    continue;
                }
                // The buffer length follows the entry's own list, so entries read with 6 values
                // and with 9 values produce requests of different sizes.
                arayTmp = new byte[2 + teleIndicatorConfigAN.UVlistConfig.Count];
                arayTmp[0] = teleIndicatorConfigAN.ID;
                arayTmp[1] = teleIndicatorConfigAN.OnOFFType;
                Array.Copy(teleIndicatorConfigAN.UVlistConfig.ToArray(), 0, arayTmp, 2, teleIndicatorConfigAN.UVlistConfig.Count);
                //命令码，回复 88 0A ，设置 88 0A
                if (HDLUDP.AddBufToSndList(ref arayTmp, 8218, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                    // Cleared only after that entry's send succeeds. After a failure, the entries
                    // not yet sent keep their flags, and the next save retries them.
                    myHotelLEDIndicatorStatus.myDryContactLedConfig[i].isSaveInfo = false;
                }
                else
                    return false;

            }
            // Targets are saved after all LED entries, and only for types in
            // HotelHostWithDoorBellStatusTargetSetting. The target save is given PageIndex.
            if (HotelHostDeviceTypeList.HotelHostWithDoorBellStatusTargetSetting.Contains(this.DeviceType))
                if (!myHotelLEDIndicatorStatus.SaveLedIndicatorTargets(PageIndex, this))
                    return false;
            return true;
        }

        /// <summary>
        /// Reads the device in a fixed order with progress from 35 to 60, or 100 for RENVETO IOUs.
        /// It stops with false at the first failed step, so later fields keep their previous
        /// values.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            byte[] arayTmp = null;
            // The base class reads first, and when it fails nothing of this class is read.
            if (!base.ReadDeviceConfig(PageIndex))
                return false;

            OnProcess(35);
            // The channel, curtain and HVAC reads run only for the AllInfo or IOUChannel page, and
            // only for types in RENVETOIouDeviceType or HDLRCUDeviceTypeLists.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.IOUChannel)
            {
                if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(this.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))//只有u智客和12路RCU有VoltageType
                {

                    #region 读取广播通道和电压类型//40102
                    arayTmp = null;
                    // RCU types use the second command code, and their reply carries the broadcast
                    // channel at byte 26 and the voltage type at byte 27. The other types take
                    // only the voltage type, at byte 38. isSaveBroadcastChannel is cleared in both
                    // cases.
                    int cmdCode = 6146;
                    if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))//广播通道和电压类型 //RCU命令字（2145） 也使用2142命令
                        cmdCode = 6150;
                    if (HDLUDP.AddBufToSndList(ref arayTmp, cmdCode, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                    {
                        #region mark
                        if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))
                        {
                            BroadcastChannel = arayTmp[26];
                            VoltageType = arayTmp[27];
                        }
                        else
                        {
                            VoltageType = arayTmp[38];
                        }
                        #endregion
                        isSaveBroadcastChannel = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    #endregion
                    OnProcess(36);
                    #region 读取电压调节
                    //命令码40110 / at40110
                    //00 00 11 15 6E 06 (SN) 64 (APPID) 01 02 02 00 00 03 00 01 F0 8F 09
                    /// 发送：读取-电压调整
                    if (IOUDeviceTypeList.MS04HotelMixModulewithVotalge.Contains(this.DeviceType))
                    {
                        // Runs only for types in MS04HotelMixModulewithVotalge. arayTmp is passed
                        // as it is left by the previous exchange.
                        if (HDLUDP.AddBufToSndList(ref arayTmp, 12688, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                        {
                            // Assigned through the property, which raises its notification. The
                            // save flag is cleared after that assignment, because the setter does
                            // not touch it.
                            VoltageAdjust = arayTmp[25];
                            isSaveVoltageAdjust = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                            return false;
                    }
                    #endregion
                    OnProcess(37);

                    #region 读取通道类型
                    //智客IOU的LED1和LED2是强电触点不可配置，都在else内；其次12路隔离带还可扩建，2.0以上隔离带会显示最大路数，2.0及以下以路数判断直接赋值23！
                    if (ReadIOUChannelInfo() == false)
                        return false;
                    #endregion

                    OnProcess(38);

                    #region 通道调光最小值
                    if (IOUDeviceTypeList.MS04HotelMixModulewithMinDimming.Contains(this.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeWithMinDimmingLimitWhenCombinaMode.Contains(this.DeviceType))
                    {
                        if (ReadChannelMinnumWhenComDiming() == false)
                            return false;
                    }
                    #endregion

                    OnProcess(39);

                    #region 是否将通道开启为窗帘路数
                    // Number of curtain loops to read: the default is 1, two list-based types give
                    // 2 or 5, and RCU types take it from the enable reply. There, byte 16 of 15
                    // gives 4, 19 gives 8, and any other value keeps 1.
                    byte curtainchannelcount = 1;//先给一个默认值
                    if (IOUDeviceTypeList.MS04HotelMixModulewithTwoCurtain.Contains(this.DeviceType))//T2A
                        curtainchannelcount = 2;
                    else if (IOUDeviceTypeList.MS04HotelMixModulewithFiveCurtain.Contains(this.DeviceType))//T2B
                        curtainchannelcount = 5;
                    else if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))
                    {
                        #region mark
                        ///发送：读取-通道转换窗帘(0001,0007,F108)
                        // 00 00 11 4F 6E 06(SN) 64(appid) 01 02 02 00 00 03 00 01 F1 08 
                        arayTmp = null;
                        // This request passes false for the wireless argument, where the other
                        // requests pass the minAllWirelessDeviceType check.
                        if (HDLUDP.AddBufToSndList(ref arayTmp, 7960, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                        {
                            if (arayTmp[16] == 15)
                                curtainchannelcount = 4;
                            else if (arayTmp[16] == 19)
                                curtainchannelcount = 8;

                            // Curtain n takes its enable byte from reply byte 24 + n, so a count
                            // of 4 reads bytes 25 to 28. Adding a new curtain to the collection
                            // hooks its PropertyChanged before FunctionEnable is assigned.
                            for (int intI = 1; intI <= curtainchannelcount; intI++)                            {
                                //路数赋值问题
                                CurtainChannel tempcurtainchannel = new CurtainChannel(DeviceGuid, ProjectGuid);
                                if (myCurtainChannel.Where(p => p.LoopID == intI).Count() > 0)
                                {
                                    tempcurtainchannel = myCurtainChannel.Where(p => p.LoopID == intI).FirstOrDefault();
                                }
                                else
                                {
                                    tempcurtainchannel.LoopID = intI;
                                    myCurtainChannel.Add(tempcurtainchannel);
                                }
                                //路数赋值
                                tempcurtainchannel.FunctionEnable = arayTmp[24 + intI];
                            }
                        }
                        else
                            return false;
                        // After every enable byte is set, the channel marks are re-applied to each
                        // curtain, iterating over a snapshot taken with ToList. The marks are then
                        // right whether or not the FunctionEnable assignments raised change
                        // events.
                        myCurtainChannel.ToList().ForEach(t => SetRelayChannelCurtainStatus(t));//通道可用状态
                        isSaveCurtainEnable = false;
                        CommonFunction.TimeBetwnNext(10, this);
                        #endregion
                    }

                    // A second pass over loops 1 to the count. It finds or creates each curtain
                    // again, so device types that skipped the RCU enable block also get their
                    // entries here, before the non-RCU enable read below needs them.
                    for (byte tempLoopID = 1; tempLoopID <= curtainchannelcount; tempLoopID++)//发送：读取-通道窗帘
                    {
                        CurtainChannel tempcurtainchannel = new CurtainChannel(DeviceGuid, ProjectGuid);
                        if (myCurtainChannel.Where(p => p.LoopID == tempLoopID).Count() > 0)
                        {
                            tempcurtainchannel = myCurtainChannel.Where(p => p.LoopID == tempLoopID).FirstOrDefault();
                        }
                        else
                        {
                            tempcurtainchannel.LoopID = tempLoopID;
                            myCurtainChannel.Add(tempcurtainchannel);
                        }
                        ///发送：读取-通道正反向同时触发时间绝对值(0001,0103,F066)
                        /// 82 0A   00 00  11 50  11 15  6E(SN)  06  64(APPID)  01 02 02 00 00 03 00 01  F0 66  0002（功能块数，包含全局否）  00 00（功能块ID0）  00 00（功能块ID1路）
                        arayTmp = null;
                        arayTmp = new byte[1];
                        arayTmp[0] = tempLoopID;
                        if (HDLUDP.AddBufToSndList(ref arayTmp, 59392, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                        {
                            // A big-endian 16-bit value from bytes 26 and 27. Bytes 0x01 and 0x2C
                            // give 1 * 256 + 44 = 300.
                            tempcurtainchannel.ForwardRunTime = arayTmp[26] * 256 + arayTmp[27];
                            tempcurtainchannel.isSaveForwardRunTime = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                            return false;
                        //T2窗帘模式
                        if (IOUDeviceTypeList.MS04HotelMixModuleWithLockMode.Contains(this.DeviceType))
                        {
                            //发送：读取-触点模式(0002,0502,F02C)
                            /// 80 6c   00 00  11 50  11 15  6E(SN)  06  64(APPID)  01 02 02 00 00 03 00 01  F02C  0003（功能块数，包含全局否）  0000（ID0） 0002 （ID1）  00 （ID2）
                            arayTmp = new byte[3];
                            arayTmp[0] = 2;
                            arayTmp[1] = 2;
                            arayTmp[2] = tempLoopID;
                            if (HDLUDP.AddBufToSndList(ref arayTmp, 12044, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                            {
                                tempcurtainchannel.LockCurtain = arayTmp[28];
                                tempcurtainchannel.isSaveLockMode = false;
                            }
                            else
                                return false;
                        }
                    }
                    #endregion

                    OnProcess(40);

                    #region 读取触点启用
                    // For types other than RCU, each curtain already in the collection takes its
                    // enable byte from reply byte 24 + LoopID, so LoopID 2 reads byte 26. This
                    // must follow the loop above, which creates those curtains.
                    if (!BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))//RCU2.0的已经在上面赋值，不必再读取
                    {
                        arayTmp = null;
                        if (HDLUDP.AddBufToSndList(ref arayTmp, 7960, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                        {
                            myCurtainChannel.ToList().ForEach(t => t.FunctionEnable = arayTmp[24 + t.LoopID]);
                            myCurtainChannel.ToList().ForEach(t => SetRelayChannelCurtainStatus(t));//通道可用状态
                            isSaveCurtainEnable = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                            return false;
                    }
                    #endregion

                    OnProcess(41);

                    #region 最小值
                    // The six reads from here to the stair block run in a fixed order, and each
                    // returns false on the first failed exchange.
                    if (!ReadMinimum())
                        return false;
                    #endregion

                    OnProcess(42);

                    #region 最大值
                    if (!ReadMaxLevel())
                        return false;
                    #endregion

                    OnProcess(43);

                    #region 延时  DeviceType只有是敲击触发的IOU小智才读取在界面
                    if (!ReadOnDelay())
                        return false;
                    #endregion

                    OnProcess(44);

                    #region 调光极限
                    if (!ReadMaxLimit())
                        return false;
                    #endregion

                    OnProcess(45);

                    #region 返回保护时间
                    if (!ReadProtectDelay())
                        return false;
                    #endregion

                    OnProcess(46);
                    // Stair enable and run time are read only for types in
                    // HDLRCUDeviceTypeHasStairLists, enable first.
                    if (BusRCUDeviceTypeList.HDLRCUDeviceTypeHasStairLists.Contains(this.DeviceType))
                    {
                        #region 楼梯灯
                        if (!ReadStairEnable())
                            return false;
                        if (!ReadStairRuntime())
                            return false;
                        #endregion
                    }
                    if (BusRCUDeviceTypeList.HDLRCUDeviceTypeHasHVACLists.Contains(this.DeviceType))
                    {

                        #region 温度单位、通风、制冷温度
                        // Creates or reuses function 0 with the synced address. The reads below
                        // then run on it in order, and progress 47 is reported only when all of
                        // them succeed.
                        AddHVACFunction();
                        HVACFunction temphvacfun = myHVAC.myHVACFunction[0];
                        if (!temphvacfun.ReadTemperatureType(this))
                            return false;
                        #endregion

                        #region 风扇速度、默认模式、膳食状态制冷
                        if (!temphvacfun.ReadACSpeedAndModeChoose(this))
                            return false;
                        #endregion

                        #region 温度范围
                        if (!temphvacfun.ReadPanelTemperatureRange(this))
                            return false;
                        #endregion

                        #region 节能模式、摆风
                        if (!temphvacfun.ReadACSavePowerAndSwing(this))
                            return false;
                        #endregion

                        #region 读取输出状态
                        if (!temphvacfun.ReadCurrentStatus(this))
                            return false;
                        #endregion

                        #region 信号继电器状态
                        if (!temphvacfun.ReadHVACRelayStatus(this))
                            return false;
                        #endregion

                        #region 压机延时
                        if (!temphvacfun.ReadHVACCompressorDelay(this))
                            return false;
                        #endregion

                        #region 风机启用
                        if (!temphvacfun.ReadHVACHostFunction(this))
                            return false;
                        #endregion
                        #region 启用防冻
                        if (!temphvacfun.ReadHVACHeatProtection(this))
                            return false;
                        #endregion
                        #region 换气间隔时间
                        if (!temphvacfun.ReadHVACProtectionInterval(this))
                            return false;
                        #endregion
                        #region 室内低温制冷设置
                        if (!temphvacfun.ReadHVACCoolMode(this))
                            return false;
                        #endregion
                        #region 继电器恢复式
                        if (!temphvacfun.ReadHVACCoolModeRealyRestore(this))
                            return false;
                        #endregion
                        #region 复杂模式空调配置控制
                        if (!temphvacfun.ReadyHVACOperationComplexModeConfig(this))
                            return false;
                        #endregion
                        OnProcess(47);
                    }
                }
            }
            #region 场景区域参数
            // Types in RENVETOIouWithoutSceneDeviceType skip scenes entirely. For the rest, the
            // total area is read only on the three listed pages, while ReadSceneInfo is called for
            // every page and is given the page to act on.
            if (!IOUDeviceTypeList.RENVETOIouWithoutSceneDeviceType.Contains(this.DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.IOUChannel || PageIndex == DeviceReadPageDefine.GloadScene)
                {
                    if (!ReadTotalArea())
                        return false;
                }
                if (!ReadSceneInfo(PageIndex, 47))
                    return false;
            }
            #endregion

            #region 门铃灯
            OnProcess(57);
            
                if (BusRCUDeviceTypeList.HDLRCUDeviceTypeHasHVACLists.Contains(this.DeviceType) || BusRCUDeviceTypeList.HDLRCUhasDoorbellDeviceTypeLists.Contains(this.DeviceType))
                {
                    // One reply carries both enables: byte 26 is the HVAC function's enable, used
                    // only by HVAC types, and byte 27 is the doorbell button's enable, used by
                    // every type passing the outer check. The HVAC value is pushed straight to
                    // channels 1 to 5 through SetRelayChannelACStaturs.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.IOUChannel || PageIndex == DeviceReadPageDefine.IOUDoorbellPage)
                    {
                        #region HVAC启用、门铃按键启用
                        //发送：读取-按键启用
                        /// 82 0A  00 00  11 38  11 15  6E(SN)  06  64(appid)  01 02 02 00 00 03 00 01 F0 08（功能块数，包含全局否）  0000 0001 0502  0002 0001（功能块ID）
                        arayTmp = null;
                        if (HDLUDP.AddBufToSndList(ref arayTmp, 5896, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                        {
                            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeHasHVACLists.Contains(this.DeviceType))
                            {
                                AddHVACFunction();
                                myHVAC.myHVACFunction[0].FunctionEnable = arayTmp[26];
                                //通道转换窗帘的能否开启对应通道也需要同步修改
                                SetRelayChannelACStaturs(myHVAC.myHVACFunction[0]);
                            }

                            AddDoorbellButton();
                            myAdditionalNormalPanle.myButtonList[0].FunctionEnable = arayTmp[27];


                            isSaveHVACAndDoorbellEnable = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                            return false;
                        #endregion
                    }
                }

                // Runs for the AllInfo and IOUDoorbellPage pages only. ReadPleaseWaitDelay
                // performs its own device-type check and returns true for types it does not
                // handle.
                if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.IOUDoorbellPage)
                {
                    #region 请稍后
                    if (!ReadPleaseWaitDelay(PageIndex))
                        return false;
                    #endregion
                    if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(this.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))
                    {
                        #region 门铃状态灯
                        if (!ReadLedStatusInfo())
                            return false;
                        #endregion
                        OnProcess(58);
                        if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(this.DeviceType))
                        {
                            //发送：读取-门铃辅助输出(0002,05DE,F010)
                            /// 80 6c  00 00  11 50  11 15  6E(SN)  06  64(appid)  01 02 02 00 00 03 00 01  F010  0003（功能块数，包含全局否）   0000（ID0） 0002 （ID1）  01 （ID2）
                            arayTmp = null;
                            //命令字:F010(7970)
                            if (HDLUDP.AddBufToSndList(ref arayTmp, 7970, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                            {
                                // Values from 0 to 100 are kept. A larger byte, such as 150,
                                // becomes 0 and raises isSaveDoorBellRunTime, so the next save
                                // writes 0 to the device.
                                DoorBellRunTime = arayTmp[25];
                                if (DoorBellRunTime <= 100)
                                    isSaveDoorBellRunTime = false;
                                else
                                {
                                    DoorBellRunTime = 0;
                                    isSaveDoorBellRunTime = true;
                                }
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else
                                return false;
                        }
                        // For RCU types with a doorbell, the button mode is read first. Then each
                        // additional button has its remark, close delay and targets 1 to 5 read.
                        // Targets 50 to 54 are read only when the button's Mode is 14.
                        if (BusRCUDeviceTypeList.HDLRCUhasDoorbellDeviceTypeLists.Contains(this.DeviceType))
                        {
                            if (!myAdditionalNormalPanle.ReadButtonMode(0))
                                return false;
                            foreach (ButtonBasic tempAdditionalBtn in myAdditionalNormalPanle.myButtonList)
                            {
                                if (!tempAdditionalBtn.ReadRemark(this)) //按键名称
                                    return false;
                                if (!tempAdditionalBtn.ReadMechanicsModeDelay(this))//关闭延时
                                    return false;
                                if (!tempAdditionalBtn.ReadRCUDoorbellTargets(this, 1, 5))//门铃打开状态
                                    return false;
                                if (tempAdditionalBtn.Mode == 14)
                                {
                                    if (!tempAdditionalBtn.ReadRCUDoorbellTargets(this, 50, 54))//门铃关闭状态
                                        return false;
                                }
                            }
                        }
                        OnProcess(59);
                    }
                }

            #endregion
            OnProcess(60);
            #region 输出通道和继电器名称

            // RCU types skip the remark read. The nested if applies only when the outer type check
            // passes, and the false argument is passed through to the remark read.
            if (!BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))//注意隔离带不必读取继电器名称
                if (!ReadDeviceRemarkAddSetReadPages(PageIndex, false))//第二个参数方便jason数据转换粗发调用！
                    return false;
            #endregion
            // Only types in RENVETOIouDeviceType report 100 here. All other types finish at the 60
            // reported above.
            if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(this.DeviceType))
                OnProcess(100);
            arayTmp = null;
            return true;
        }
        /// <summary>
        /// Mirrors ReadDeviceConfig: the base save runs first, then the blocks are written in a
        /// fixed order with progress from 45 upward. Each block is sent when the page is AllInfo or
        /// its flag is set, and its flag is cleared after success. The first failed send returns
        /// false, and isDeviceInfoChanged is cleared only when every step succeeds.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            byte[] arayTmp = null;
            byte headLength = 12;
            //87 23 功能块 ID 9-10是 总线类型 Byte说明：Byte11  保留 Byte12   0x16为物理介质 RCU（0x04）、ARCU（0x06）、
            //0x11为物理介质 RCU2.0（0x02） 触点模式(0x01)普通模式(0x02) 回复：88 23 保留 0001
            //80 2D  功能块 命令码0023  参数码  默认值为：RCU：13   BusRCU 11 15 隔离带默认13 2.0 11 15
            //参数码：
            //   路数 0、1、2、3……（由于BusRCU物理模式根据扩建数量决定，故由应用层维护一个集合down下来集合的长度为路数参数长度，其值一一对应路数数组）
            //   电压类型 0是12v  1是 24v
            //   指拨方向 0是拨码到正向  1是拨码到反向
            //   固件标识 0是1.0 1是2.0
            if (!base.SaveDeviceConfig(PageIndex))
                return false;
            OnProcess(45);
            #region 广播通道
            // This block has no device-type check, so every type sends it when the page is AllInfo
            // or the flag is set.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveBroadcastChannel) //87 23 功能块 ID 9-10是 总线类型 Byte说明：Byte11  保留 Byte12   1是广播通道类型  2 是通风 0x16为物理介质 RCU（0x04）、ARCU（0x06） 回复：88 23 保留 0001
            {
                // A 14-byte request in which only index 13 holds a value, VoltageType. All the
                // other bytes stay zero.
                arayTmp = new byte[headLength + 2];
                
                arayTmp.SetValue(VoltageType, headLength+1);
                if (HDLUDP.AddBufToSndList(ref arayTmp, 6148, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                    isSaveBroadcastChannel = false;
                }
                else
                    return false;
            }
            #endregion

            #region 电压调整
            //AT40109
            //00 00 11 15 6E 06(SN) 64(APPID) 01 02 02 00 00 03 00 01 F0 8D 09 0001 00 01（电压1.0.1）
            if (IOUDeviceTypeList.MS04HotelMixModulewithVotalge.Contains(this.DeviceType))
            {
                // Only types in MS04HotelMixModulewithVotalge send the voltage adjustment, as one
                // data byte, and the flag is cleared once it is accepted.
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveVoltageAdjust)
                {
                    arayTmp = new byte[1];
                    arayTmp[0] = VoltageAdjust;//0是12V
                    if (HDLUDP.AddBufToSndList(ref arayTmp, 12690, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                    {
                        CommonFunction.TimeBetwnNext(20, this);
                        isSaveVoltageAdjust = false;
                    }
                    else
                        return false;
                }
            }
            #endregion
            OnProcess(46);
            // The channel, curtain, doorbell and LED sections apply only to RENVETO IOUs and
            // these RCU types.
            if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(this.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType))
            {
                #region 通道名称
                // Names are written one channel at a time, either every channel for AllInfo or
                // only channels whose isSaveName is set. The first channel that fails stops the
                // whole save.
                foreach (LightBasic tmp in myLightDimmerList)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || tmp.isSaveName)
                    {
                        if (!SaveChannelReamrk(tmp))
                            return false;
                    }
                }
                #endregion
                OnProcess(47);

                #region 最小值
                // Each of the next five inherited saves is skipped unless the page is AllInfo or
                // its own flag is set. Clearing the flags is left to those methods.
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMinimum)
                    if (!SaveMinimum())
                        return false;
                #endregion
                OnProcess(48);

                #region 最大值
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMaxLevel)
                    if (!SaveMaxLevel())
                        return false;
                #endregion
                OnProcess(49);

                #region 延时
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveOnDelay)
                    if (!SaveOnDelay())
                        return false;
                #endregion
                OnProcess(50);

                #region 调光极限
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMaxLimit)
                    if (!SaveMaxLimit())
                        return false;

                #endregion
                OnProcess(51);

                #region 保护延时
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveProtectDelay)
                    if (!SaveProtectDelay())
                        return false;
                #endregion

                #region 通道调光最小值
                if (IOUDeviceTypeList.MS04HotelMixModulewithMinDimming.Contains(this.DeviceType) || BusRCUDeviceTypeList.HDLRCUDeviceTypeWithMinDimmingLimitWhenCombinaMode.Contains(this.DeviceType))
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMinnumWhenComDimming)
                        if (!SaveChannelMinnumWhenComDiming())
                            return false;
                }
                #endregion
                OnProcess(52);
                // Stair enable and run time are written separately for types in
                // HDLRCUDeviceTypeHasStairLists, each with its own flag.
                if (BusRCUDeviceTypeList.HDLRCUDeviceTypeHasStairLists.Contains(this.DeviceType))
                {
                    #region 楼梯灯
                    if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveStairEnable)
                    {
                        if (!SaveStairEnable())
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveStairAutoOFFDelay)
                    {
                        if (!SaveStairRuntime())
                            return false;
                    }
                    #endregion
                }


                // Types in MS04HotelMixModulewithFiveCurtain skip both the curtain enable array
                // and the per-curtain run-time and lock-mode writes.
                if (!IOUDeviceTypeList.MS04HotelMixModulewithFiveCurtain.Contains(this.DeviceType))//不是T2B
                {
                    #region 开启通道窗帘
                    if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveCurtainEnable)
                    {
                        // One byte per curtain, placed by LoopID. Curtains 1 to 4 with enables 1,
                        // 0, 0, 1 send 1, 0, 0, 1, whatever order the collection holds them in.
                        arayTmp = new byte[myCurtainChannel.Count];
                        foreach (CurtainChannel tempCurtainChannel in myCurtainChannel)
                        {
                            arayTmp[tempCurtainChannel.LoopID - 1] = tempCurtainChannel.FunctionEnable;
                        }
                        if (HDLUDP.AddBufToSndList(ref arayTmp, 7968, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                        {
                            isSaveCurtainEnable = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else
                            return false;
                    }
                    #endregion
                    OnProcess(53);
                    foreach (CurtainChannel tempCurtainChannel in myCurtainChannel)
                    {
                        #region 正反向运行时间绝对值
                        if (PageIndex == DeviceReadPageDefine.AllInfo || tempCurtainChannel.isSaveForwardRunTime)
                        {
                            // The run time is split into a high and a low byte after the loop ID,
                            // so 300 becomes 2, 1, 44 for loop 2. Values from 0 to 65535 fit, and
                            // Convert.ToByte throws outside that range.
                            arayTmp = new byte[3];
                            arayTmp[0] = (byte)tempCurtainChannel.LoopID;
                            arayTmp[1] = Convert.ToByte(tempCurtainChannel.ForwardRunTime / 256);
                            arayTmp[2] = Convert.ToByte(tempCurtainChannel.ForwardRunTime % 256);
                            if (HDLUDP.AddBufToSndList(ref arayTmp, 59394, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                            {
                                tempCurtainChannel.isSaveForwardRunTime = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                                return false;
                        }
                        #endregion
                        if (IOUDeviceTypeList.MS04HotelMixModuleWithLockMode.Contains(this.DeviceType))
                        {
                            #region 触点模式
                            //80 6c 保留 0000   11 50  11 15  6E(SN)  06  64(appid)  01 02 02 00 00 03 00 01 命令字（F02C）
                            //编码    0003（属性个数）   0000 属性  0002 功能块个数  0002（ID1）  01（ID2）  数据：00
                            if (PageIndex == DeviceReadPageDefine.AllInfo || tempCurtainChannel.isSaveLockMode)
                            {
                                // Request data is 2, 2, the loop ID and the lock mode. The same
                                // bytes are also passed to the send overload as separate
                                // arguments.
                                arayTmp = new byte[4];
                                arayTmp[0] = 2;
                                arayTmp[1] = 2;
                                arayTmp[2] = (byte)tempCurtainChannel.LoopID;
                                arayTmp[3] = tempCurtainChannel.LockCurtain;
                                if (HDLUDP.AddBufToSndList(ref arayTmp, 12046, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, true, arayTmp[0], arayTmp[1], arayTmp[3], false))
                                {
                                    CommonFunction.TimeBetwnNext(20, this);
                                    tempCurtainChannel.isSaveLockMode = false;
                                }
                                else
                                    return false;
                            }
                            #endregion
                        }
                    }
                    OnProcess(54);
                }
                OnProcess(55);
                #region 门铃辅助输出时间
                // Sent for every RENVETO and RCU type when flagged or on AllInfo, even though the
                // read path loads this value only for RENVETO IOUs.
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveDoorBellRunTime)
                {
                    arayTmp = new byte[1];
                    arayTmp[0] = DoorBellRunTime;
                    if (HDLUDP.AddBufToSndList(ref arayTmp, 7972, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                    {
                        CommonFunction.TimeBetwnNext(20, this);
                        isSaveDoorBellRunTime = false;
                    }
                    else
                        return false;
                }
                #endregion
                OnProcess(56);
                if (BusRCUDeviceTypeList.HDLRCUhasDoorbellDeviceTypeLists.Contains(this.DeviceType))
                {
                    // Called before myAdditionalNormalPanle is used. The button mode is written
                    // first, then each button's name and close delay, when flagged.
                    // SaveRCUDoorbellTargets is called for every button and is given PageIndex.
                    SetmyAdditionalNormalPanle();
                    if (PageIndex == DeviceReadPageDefine.AllInfo || myAdditionalNormalPanle.isSaveButtonMode)
                    {
                        if (!myAdditionalNormalPanle.SaveButtonMode(0))
                            return false;
                    }
                    for (int tempAdditionalIndex = 0; tempAdditionalIndex < myAdditionalNormalPanle.myButtonList.Count; tempAdditionalIndex++)
                    {
                        ButtonBasic tempAdditionalBtn = myAdditionalNormalPanle.myButtonList[tempAdditionalIndex];
                        if (PageIndex == DeviceReadPageDefine.AllInfo || tempAdditionalBtn.isSaveName)
                        {
                            if (!tempAdditionalBtn.SaveRemark(this))
                                return false;
                        }
                        if (PageIndex == DeviceReadPageDefine.AllInfo || tempAdditionalBtn.isSaveOFFDelay)
                        {
                            if (!tempAdditionalBtn.SaveMechanicsModeDelay(this))
                                return false;
                        }
                        if (!tempAdditionalBtn.SaveRCUDoorbellTargets(this, PageIndex))
                            return false;
                    }
                }
                OnProcess(57);
                // The LED save and the please-wait save each check their own device type and
                // flags, so calling them here for every type in this branch is fine.
                if (!SaveLedStatusInfo(PageIndex))
                    return false;
                if (!SavePleaseWaitDelay(PageIndex))
                    return false;
                OnProcess(58);
            }
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeHasHVACLists.Contains(this.DeviceType) || BusRCUDeviceTypeList.HDLRCUhasDoorbellDeviceTypeLists.Contains(this.DeviceType))
            {
                #region HVAC启用、门铃按键启用
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveHVACAndDoorbellEnable)
                {
                    // Byte 0 is the HVAC function's enable and byte 1 is the first doorbell
                    // button's enable. Either stays 0 when its object does not exist yet.
                    arayTmp = new byte[2];
                    if (myHVAC.myHVACFunction.Count > 0)
                        arayTmp[0] = myHVAC.myHVACFunction[0].FunctionEnable;//0是不启用 1是启用
                    if (myAdditionalNormalPanle.myButtonList.Count > 0)
                    {
                        arayTmp[1] = myAdditionalNormalPanle.myButtonList[0].FunctionEnable;
                    }
                    if (HDLUDP.AddBufToSndList(ref arayTmp, 5898, SubnetID, DeviceID, false, true, true, (CsConst.minAllWirelessDeviceType.Contains(this.DeviceType)), DeviceIP, this, false))
                    {
                        CommonFunction.TimeBetwnNext(20, this);
                        isSaveHVACAndDoorbellEnable = false;
                    }
                    else
                        return false;
                }
                #endregion
            }

            OnProcess(59);
            //中央空调的SubnetID和DeviceID是没有界面修改入口的，跟随IOU一起修改
            SetHVACSubnetIDAndDeviceID();
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeHasHVACLists.Contains(this.DeviceType))
            {
                // AddHVACFunction makes sure function 0 exists before it is used here.
                AddHVACFunction();
                HVACFunction tempHVACFun = myHVAC.myHVACFunction[0];

                #region 温度单位
                // The first five HVAC writes are gated here by their flags. The rest receive
                // PageIndex and decide inside, except SaveCurrentStatus, which is called on every
                // save.
                if (PageIndex == DeviceReadPageDefine.AllInfo || tempHVACFun.isSaveTemperatureType)
                    if (!tempHVACFun.SaveTemperatureType(this))
                        return false;
                #endregion

                #region 风扇速度、默认模式、制冷行程的高风是否优先中速
                if (PageIndex == DeviceReadPageDefine.AllInfo || tempHVACFun.isSaveSpeedAndModeChoose)
                    if (!tempHVACFun.SaveACSpeedAndModeChoose(this))
                        return false;
                #endregion

                #region 设置温度范围
                if (PageIndex == DeviceReadPageDefine.AllInfo || tempHVACFun.isSaveTemperatureRange)
                {
                    // Passes the function's own TemperatureType along with the range.
                    if (!tempHVACFun.SavePanelTemperatureRange(tempHVACFun.TemperatureType, this))
                        return false;
                }
                #endregion

                #region 摆风、节能模式
                if (PageIndex == DeviceReadPageDefine.AllInfo || tempHVACFun.isSavePowerAndSwing)
                    if (!tempHVACFun.SaveACSavePowerAndSwing(this))
                        return false;
                #endregion

                #region 继电器测试
                if (PageIndex == DeviceReadPageDefine.AllInfo || tempHVACFun.isSaveRelayTestStatus)
                    if (!tempHVACFun.SaveHVACRelayStatus(SubnetID, DeviceID, DeviceIP, this))
                        return false;
                #endregion

                #region 压机延时时间
                if (!tempHVACFun.SaveHVACCompressorDelay(PageIndex, this))
                    return false;
                #endregion

                #region 风机启用
                if (!tempHVACFun.SaveHVACHostFunction(PageIndex, this))
                    return false;
                #endregion

                #region 启用防冻
                if (!tempHVACFun.SaveHVACHeatProtection(PageIndex, this))
                    return false;
                #endregion
                #region 换气间隔时间
                if (!tempHVACFun.SaveHVACProtectionInterval(PageIndex, this))
                    return false;
                #endregion
                #region 室内低温制冷设置
                if (!tempHVACFun.SaveHVACCoolMode(PageIndex, this))
                    return false;
                #endregion
                #region 继电器恢复式
                if (!tempHVACFun.SaveHVACCoolModeRealyRestore(PageIndex, this))
                    return false;
                #endregion
                #region 当前状态
                if (!tempHVACFun.SaveCurrentStatus(this))
                    return false;
                #endregion
                #region 复杂模式空调配置控制
                if (!tempHVACFun.SaveHVACOperationComplexModeConfig(PageIndex, this))
                    return false;
                #endregion
                OnProcess(60);
            }
            #region 场景
            // Unlike the read path, the total area is saved for every page. ReadSceneInfo's
            // counterpart, SaveSceneInfo, is given the page and the value 60.
            if (!IOUDeviceTypeList.RENVETOIouWithoutSceneDeviceType.Contains(this.DeviceType))
            {
                if (!SaveTotalArea())
                    return false;
                if (!SaveSceneInfo(PageIndex, 60))
                    return false;
                OnProcess(80);
            }
            #endregion
            arayTmp = null;
            // Reached only after all the steps above succeed, so a failed save leaves
            // isDeviceInfoChanged as it was.
            isDeviceInfoChanged = false;
            if (IOUDeviceTypeList.RENVETOIouDeviceType.Contains(this.DeviceType))
                OnProcess(100);
            return true;
        }
        /// <summary>
        /// Only RCU doorbell types and hotel hosts in HotelHostWithDoorBellSetting send the
        /// request. Any other type returns true and leaves PleaseWaitDelay untouched.
        /// </summary>
        public bool ReadPleaseWaitDelay(DeviceReadPageDefine PageIndex)
        {
            //设置广播
            //客人离开， 10 00 11 4F 6E 06 (SN) 64 01 00 02 00 00 00 15 00 03 00 01 F0 92 登出（时长低字节，时长高字节，温度显示，开关输出）
            //打扫请求， 10 00 11 4F 6E 06 (SN) 64 02 00 02 00 00 00 15 00 03 00 01 F0 92 打扫请求（时长低字节，时长高字节，温度显示，开关输出）
            //请稍后，   10 00 11 4F 6E 06 (SN) 64 04 00 02 00 00 00 15 00 03 00 01 F0 92 请稍后（时长低字节，时长高字节，温度显示，开关输出）
            //读取请求   10 00 15 83 6E 06 (SN) 64 00 00 02 00 00 04 04 00 03 00 01 D1 35
            if (BusRCUDeviceTypeList.HDLRCUhasDoorbellDeviceTypeLists.Contains(this.DeviceType) || HotelHostDeviceTypeList.HotelHostWithDoorBellSetting.Contains(this.DeviceType))
            {
                #region 请稍后
                byte[] arayTmp = null;
                if (HDLUDP.AddBufToSndList(ref arayTmp, 55885, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                {
                    // A big-endian value from reply bytes 25 and 26. Bytes 0x0E and 0x10 give
                    // 3600, which is kept. 3601 or more becomes 0 and raises
                    // isSavePleaseWaitDelay, so the next save writes 0.
                    myHotelLEDIndicatorStatus.PleaseWaitDelay = arayTmp[25] * 256 + arayTmp[26];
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
                else
                    return false;
                #endregion
            }
            return true;
        }
        /// <summary>
        /// Uses the same type check as the read. Sends the delay as a high byte and a low byte, so
        /// 3600 becomes 14, 16. Values above 65535 would make Convert.ToByte throw.
        /// </summary>
        public bool SavePleaseWaitDelay(DeviceReadPageDefine PageIndex)
        {
            if (BusRCUDeviceTypeList.HDLRCUhasDoorbellDeviceTypeLists.Contains(this.DeviceType) || HotelHostDeviceTypeList.HotelHostWithDoorBellSetting.Contains(this.DeviceType))
                if (PageIndex == DeviceReadPageDefine.AllInfo || myHotelLEDIndicatorStatus.isSavePleaseWaitDelay == true)
                {
                    byte[] arayTmp = new byte[2];
                    arayTmp[0] = Convert.ToByte(myHotelLEDIndicatorStatus.PleaseWaitDelay / 256);
                    arayTmp[1] = Convert.ToByte(myHotelLEDIndicatorStatus.PleaseWaitDelay % 256);
                    if (HDLUDP.AddBufToSndList(ref arayTmp, 55887, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        myHotelLEDIndicatorStatus.isSavePleaseWaitDelay = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                }
            return true;
        }
        /// <summary>
        /// For each loop from 1 to the inherited MaxChannelCount, finds the channel by LoopID or
        /// creates one. It then reads the remark for every channel, new or existing. Existing
        /// channels keep their object type even where the creation rule below would pick another.
        /// </summary>
        public bool ReadIOUChannelInfo()//读取IOU的通道参数信息
        {
            //智客IOU 2路前部继电器输出LED13 LED14；2路前部强电触点输入LED15 LED16；
            //智客IOU 最多12路LED调光器（光控调光，普通调光，RGB调光，CT色温调光） LED25 上面开始；1-12 从下往上
            // 隔离带 1-24 上面开始路数 1-24 从上往上
            //5路前部继电器输出LED3  LED4  LED5   LED6  LED7；
            //5路前部LED调光器输出LED11  LED12  LED13  LED24  LED15；（光控调光，普通调光，RGB调光，CT色温调光）
            //5路后部LED调光器输出，强电触点开关模式，窗帘单独控制模式，LED8  LED9  LED10
            for (byte i = 1; i <= MaxChannelCount; i++)
            {
                //数据编码1：Byte0-3：00 00 00，Byte4-7：00 00 11 15
                //数据编码2：Byte8-9：0xF0 0C，Byte10：00/01  00是回路、01是按键
                //数据编码3：LoopID           
                //与服务器通讯使用命令码：40012   F00C    88 0c  回路  11 15
                LightBasic tempLighting = null;

                if (myLightDimmerList.Count > 0 && myLightDimmerList.Where(p => p.LoopID == i).Count() > 0)
                {
                    tempLighting = myLightDimmerList.Where(p => p.LoopID == i).FirstOrDefault();
                }
                else
                {
                    // A LightRelay is the default, and the condition below replaces it with a
                    // LightDimmer. RCU loop 19 outside the 3537 list becomes a dimmer, and loop 3
                    // on a RENVETO IOU stays a relay.
                    tempLighting = new LightRelay(DeviceGuid, ProjectGuid);
                    // && binds tighter than ||. A dimmer is created for RENVETO loops 1 and 2, or
                    // for RCU loops 18 to 21 unless the type is in the 3537 list. Every other loop
                    // gets a relay.
                    if ((IOUDeviceTypeList.RENVETOIouDeviceType.Contains(this.DeviceType) && i <= 2) || BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType) && !BusRCUDeviceTypeList.HDLRCUDeviceTypeSpecial3537.Contains(this.DeviceType) && i >= 18 && i <= 21)//通道修改
                    {
                        //隔离带18，19，20，21支持3路
                        tempLighting = new LightDimmer(DeviceGuid, ProjectGuid);
                    }
                    tempLighting.LoopID = i;
                    // On RCU types outside the 3537 list, a newly created loop 22 is flagged as
                    // the doorbell channel. Channels loaded earlier keep whatever flag they
                    // already had.
                    if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(this.DeviceType) && !BusRCUDeviceTypeList.HDLRCUDeviceTypeSpecial3537.Contains(this.DeviceType) && tempLighting.LoopID == 22)
                    {
                        tempLighting.isDoorbellChannel = true;
                    }
                    myLightDimmerList.Add(tempLighting);
                }
                // Called for every loop, and the first failure aborts the rest. Channels created
                // before the failure stay in myLightDimmerList.
                if (!ReadChannelRemark(tempLighting))
                    return false;
            }
            return true;
        }
    }
}
