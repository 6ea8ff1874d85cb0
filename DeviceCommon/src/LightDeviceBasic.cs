/*
 * Keeps the channel list, zones, scenes, sequences and restore data of a lighting-type device, and
 * moves each setting between these collections and the device as request frames passed to
 * HDLUDP.AddBufToSndList. A Read method sends a request and, when the call returns true, picks
 * values from fixed offsets in the reply that comes back in the same buffer variable. A Save
 * method packs the in-memory values into a payload and sends it. The matching isSave flag is
 * cleared only after a successful exchange, so a set flag marks an edit the device has not
 * received. Capacity properties such as MaxSceneCount, MaxZoneCount and MaxChannelCount pick
 * limits from device-type lists. The scene and sequence methods loop over zones 1 to TotalArea, so
 * TotalArea has to be set first by ReadTotalArea, SetTotalAreaCount or CheckZoneID.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace DeviceCommon
{
    /// <summary>
    /// Device-type checks throughout this class decide the frame layout. DMX 512 types use two-byte
    /// loop and scene numbers, which shifts the reply data one byte later. Hotel host types use
    /// their own function codes with a leading subcommand byte. RCU and mix module types share one
    /// function code for several delays and tell them apart with a subcommand. Any other type falls
    /// through to a default code with a bare list of bytes.
    /// </summary>
    [Serializable]
    public class LightDeviceBasic : NetworkDeviceBasic
    {
        private byte _BroadcastChannel;
        private byte _BroadcastChannelSeconds;
        public bool isHaveBroadcastChannel = true;
        private byte _VoltageType = 0;

        /// <summary>
        /// The save flags are serialised, so edits not yet written to the device survive saving and
        /// reloading the project.
        /// </summary>
        [JsonProperty]
        private bool _isSaveBroadcastChannel = false;
        [JsonProperty]
        private bool _isSaveLoadType = false;
        [JsonProperty]
        private bool _isSaveMinimum = false;
        [JsonProperty]
        private bool _isSaveMaxLimit = false;
        [JsonProperty]
        private bool _isSaveMaxLevel = false;
        [JsonProperty]
        private bool _isSaveOnDelay = false;
        [JsonProperty]
        private bool _isSaveOFFDelay = false;
        [JsonProperty]
        private bool _isSaveProtectDelay = false;
        [JsonProperty]
        private bool _isSaveOFFProtectDelay = false;
        [JsonProperty]
        private bool _isSaveStairEnable = false;
        [JsonProperty]
        private bool _isSaveStairAutoOFFDelay = false;
        [JsonProperty]
        private bool _isSavePowerOnRestoreFlag = false;
        [JsonProperty]
        private bool _isSaveCustomRestoreScene = false;
        [JsonProperty]
        private bool _isSaveMinnumWhenComDimming = false;
        [JsonProperty]
        private bool _isSaveLoadshort = false;
        [JsonProperty]
        private bool _isSaveExceedload = false;
        [JsonProperty]
        private bool _isSaveExceedCurrent = false;
        [JsonProperty]
        private bool _isSaveChannelLink = false;

        /// <summary>
        /// The channel list that nearly every read and save walks. Its order decides the byte order
        /// of most payloads and replies, so entry i usually pairs with reply byte base + i.
        /// ReadStairEnable, ReadStairRuntime and ReadTotalArea instead look channels up by LoopID.
        /// The current and alarm methods cast entries to LightRelay, and the combined-dimming
        /// methods filter for LightDimmer entries.
        /// </summary>
        public ObservableCollection<LightBasic> myLightDimmerList = new ObservableCollection<LightBasic>();
        public ObservableCollection<LightBasic> myExtendChannels = new ObservableCollection<LightBasic>();
        /// <summary>
        /// Zone items get their PropertyChanged hook and an "Add Channel Zone" notification only
        /// when added one by one. A Remove raises "Delete Channel Zone" for each removed item.
        /// </summary>
        public ObservableCollection<LightZoneClass> myLightZoneClass = new ObservableCollection<LightZoneClass>();
        /// <summary>
        /// Scenes are keyed by the pair ZoneID and LoopID. LoopID runs from 0 to MaxSceneCount
        /// inclusive. ReadSceneInfo adds any missing pair, and SaveSceneInfo writes only scenes
        /// whose zone lies between 1 and TotalArea.
        /// </summary>
        public ObservableCollection<LightSceneClass> myLightSceneClass = new ObservableCollection<LightSceneClass>();
        /// <summary>
        /// Sequences are keyed by ZoneID and LoopID, and LoopID starts at 1. ReadSequenInfo adds
        /// missing ones in mode 4, and resets stored ones numbered above the device's count.
        /// </summary>
        public ObservableCollection<LightSequenceClass> myLightSequenceClass = new ObservableCollection<LightSequenceClass>();
        /// <summary>
        /// 亮度及对应分区
        /// </summary>
        public ObservableCollection<byte> ZoneInfo = new ObservableCollection<byte>();
        /// <summary>
        /// Holds one byte per zone, with index i belonging to zone i + 1. ReadSceneInfo fills it
        /// from reply offset 25, and SaveSceneInfo pads or cuts it to TotalArea bytes.
        /// </summary>
        public ObservableCollection<byte> PowerOnRestoreFlag = new ObservableCollection<byte>();
        /// <summary>
        /// Holds one value per zone. It is an int collection so that the 16-bit restore scene
        /// numbers of DMX 512 devices fit. Other devices read and write only one byte per zone.
        /// </summary>
        public ObservableCollection<int> CustomRestoreScene = new ObservableCollection<int>();
        public ObservableCollection<DimmingCurveSetting> myDimmingCurveSetting = new ObservableCollection<DimmingCurveSetting>();
        public RelayCurrentDetection myRelayCurrentDetection = new RelayCurrentDetection();
        
        public ObservableCollection<byte> MutualExclusion = new ObservableCollection<byte>();

        /// <summary>
        /// Scene, sequence and zone items hook their PropertyChanged handlers only when they are
        /// added to a collection, so items must go through Add to be tracked.
        /// </summary>
        public LightDeviceBasic()
        {
            // The handlers are attached to the collection instances created by the field
            // initialisers above. If a new collection were later assigned to one of these public
            // fields, that new instance would have no handler and its changes would raise nothing.
            myLightSceneClass.CollectionChanged += myLightSceneClass_CollectionChanged;
            myLightSequenceClass.CollectionChanged += myLightSequenceClass_CollectionChanged;
            myLightZoneClass.CollectionChanged += myLightZoneClass_CollectionChanged;
            PowerOnRestoreFlag.CollectionChanged += PowerOnRestoreFlag_CollectionChanged;
            CustomRestoreScene.CollectionChanged += CustomRestoreScene_CollectionChanged;
            ZoneInfo.CollectionChanged += ZoneInfo_CollectionChanged;
        }

        /// <summary>
        /// The setter stores the value, clamps it, and only then raises the notification. Listeners
        /// therefore always see the clamped value, so setting 5 notifies 0.
        /// </summary>
        public byte BroadcastChannel
        {
            get
            {
                return _BroadcastChannel;
            }
            set
            {

                _BroadcastChannel = value;
                // Only 0 and 1 are accepted, and any larger value falls back to 0.
                if (_BroadcastChannel > 1)
                    _BroadcastChannel = 0;
                NotifyPropertyChanged(_BroadcastChannel, "BroadcastChannel");
            }
        }
        /// <summary>
        /// Stored exactly as given, with no range check, and never touched by the read or save
        /// methods in this class.
        /// </summary>
        public byte BroadcastChannelSeconds
        {
            get
            {
                return _BroadcastChannelSeconds;
            }
            set
            {

                _BroadcastChannelSeconds = value;
                NotifyPropertyChanged(_BroadcastChannelSeconds, "BroadcastChannel");
            }
        }
        public bool isHaveVoltageType { get; set; }
        public byte VoltageType
        {
            get
            {
                return _VoltageType;
            }
            set
            {

                _VoltageType = value;
                NotifyPropertyChanged(_VoltageType, "BroadcastChannel");
            }
        }
        /// <summary>
        /// Each isSave property here is a plain wrapper over its JsonProperty field and raises no
        /// notification. The Read and Save methods of this class set them to false after a
        /// successful exchange. A value of true therefore means an edit is still waiting to be
        /// written.
        /// </summary>
        public bool isSaveBroadcastChannel
        {
            get { return _isSaveBroadcastChannel; }
            set { _isSaveBroadcastChannel = value; }
        }
        /// <summary>
        /// Holds the highest zone number in use. It bounds the zone loops of the scene and sequence
        /// methods and sizes the restore payloads in SaveSceneInfo. ReadTotalArea sets it from the
        /// device, and SetTotalAreaCount and CheckZoneID recompute it from the channel zones.
        /// </summary>
        public byte TotalArea { get; set; }
        public bool isSaveLoadType
        {
            get { return _isSaveLoadType; }
            set { _isSaveLoadType = value; }
        }

        public bool isSaveMinimum
        {
            get { return _isSaveMinimum; }
            set { _isSaveMinimum = value; }
        }
        public bool isSaveMaxLimit
        {
            get { return _isSaveMaxLimit; }
            set { _isSaveMaxLimit = value; }
        }
        public bool isSaveMaxLevel
        {
            get { return _isSaveMaxLevel; }
            set { _isSaveMaxLevel = value; }
        }

        public bool isSaveOnDelay
        {
            get { return _isSaveOnDelay; }
            set { _isSaveOnDelay = value; }
        }
        public bool isSaveOFFDelay
        {
            get { return _isSaveOFFDelay; }
            set { _isSaveOFFDelay = value; }
        }
        public bool isSaveProtectDelay
        {
            get { return _isSaveProtectDelay; }
            set { _isSaveProtectDelay = value; }
        }
        public bool isSaveOFFProtectDelay
        {
            get { return _isSaveOFFProtectDelay; }
            set { _isSaveOFFProtectDelay = value; }
        }

        public bool isSaveStairEnable
        {
            get { return _isSaveStairEnable; }
            set { _isSaveStairEnable = value; }
        }
        public bool isSaveStairAutoOFFDelay
        {
            get { return _isSaveStairAutoOFFDelay; }
            set { _isSaveStairAutoOFFDelay = value; }
        }
        /// <summary>
        /// Scene capacity depends on the device type. The first matching list wins, and the default
        /// is 12.
        /// </summary>
        public int MaxSceneCount
        {
            get
            {
                var intTotalScenario = 12;
                // DMX types get 99. ReadSceneInfo runs scene numbers 0 to MaxSceneCount inclusive,
                // so a DMX device costs 100 scene reads per zone, each made up of several
                // requests.
                if (DeviceType.Contains(DMXDeviceTypeList.HDLDMXDeviceTypeList))
                    intTotalScenario = 99;
                else if (DeviceType.Contains(DimmerDeviceType.DALIDimmerDeviceTypeLists))
                {
                    // DALI types get 15, so each zone reads scenes 0 to 15, sixteen in all.
                    intTotalScenario = 15;
                }
                else if (DeviceType.Contains(DimmerDeviceType.DimmerModuleOldHighPerfoManceWith99Scene))
                {
                    // This dimmer list is tested only after DMX and DALI, so a type also found in
                    // one of those lists keeps the earlier count.
                    intTotalScenario = 99;
                }
                else if (DeviceType.Contains(RelayDeviceTypeList.RENVETORelayDeviceTypeList))
                {
                    // This relay family allows two scenes per channel slot.
                    intTotalScenario = intMaxValue * 2;
                }
                else if (DeviceType.Contains(MixMoudleDeviceType.MixMoudleDeviceType599))
                {
                    // With a count of 4, each zone of this mix module reads scenes 0 to 4, five
                    // scenes.
                    intTotalScenario = 4;
                }
                else if (DeviceType.Contains(HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList))
                {
                    // Second-generation hotel hosts get 50. A type matching none of the lists
                    // keeps 12, so each zone holds scenes 0 to 12, thirteen entries.
                    intTotalScenario = 50;
                }
                return intTotalScenario;
            }
        }
        /// <summary>
        /// The default is 2 sequences, and the more specific lists raise it.
        /// </summary>
        public int MaxSequenceCount
        {
            get
            {
                var intTotalSequence = 2;
                if (DeviceType.Contains(DMXDeviceTypeList.HDLDMXDeviceTypeList))
                    intTotalSequence = 99;
                else if (DeviceType.Contains(DimmerDeviceType.DimmerModuleWithOneSequence) && !DeviceType.Contains(DimmerDeviceType.Dimmer010V))
                {
                    intTotalSequence = 6;
                }
                return intTotalSequence;
            }
        }
        [JsonIgnore]
        public int MaxZoneCount
        {
            get
            {
                // The default is intMaxValue. SetTotalAreaCount uses this property as the upper
                // bound when it hands out a new zone number, and ReadTotalArea applies its own cap
                // of 48 instead.
                var intMaxZone = intMaxValue;
                if (DeviceType.Contains(DimmerDeviceType.DALIDimmerDeviceTypeLists))
                {
                    // DALI types allow zones 1 to 16.
                    intMaxZone = 16;
                }
                else if (DeviceType.Contains(DMXDeviceTypeList.DMXWith512DeviceType))
                {
                    // DMX 512 types allow zones 1 to 48. ReadTotalArea also rejects DMX zone bytes
                    // above 48.
                    intMaxZone = 48;
                }
                return intMaxZone;
            }

        }
        /// <summary>
        /// Channel capacity for dry-contact and panel devices comes from their type lists. All
        /// other devices use intMaxValue.
        /// </summary>
        public int MaxChannelCount
        {
            get
            {
                var MaxChannel = intMaxValue;
                // The dry-contact branch is chosen by the runtime type, not by DeviceType. A
                // DryContact whose type is in none of the lists below keeps intMaxValue.
                if (this is DryContact)
                {
                    if (DeviceType.Contains(IOUDeviceTypeList.RENVETOIouDeviceType))
                    {
                        MaxChannel = 12;
                    }
                    else if (DeviceType.Contains(BusRCUDeviceTypeList.HDLRCUDeviceTypeLists))
                    {
                        // The special type is checked inside the general RCU list, so it gets 20
                        // while every other RCU type gets 22.
                        if (DeviceType.Contains(BusRCUDeviceTypeList.HDLRCUDeviceTypeSpecial3537))
                        {
                            MaxChannel = 20;
                        }
                        else
                        {
                            MaxChannel = 22;
                        }

                    }
                    else if (DeviceType.Contains(DryContactDeviceType.WirelessMS04WithRelayChn) || DeviceType.Contains(DryContactDeviceType.DimmerWithDryContactDeviceType))
                    {
                        MaxChannel = 1;
                        // The nested checks refine the default of 1. They form an else-if chain,
                        // so the first count that matches wins. For example, a type found in both
                        // the 2-channel and the 4-channel relay lists ends up with 2.
                        if (DeviceType.Contains(DryContactDeviceType.WirelessMS04WithRelayWith2Chn) || DeviceType.Contains(DryContactDeviceType.RelayWith2ch) || DeviceType.Contains(DryContactDeviceType.DimmerWith2Ch))
                            MaxChannel = 2;
                        else if (DeviceType.Contains(DryContactDeviceType.RelayWith4ch))
                            MaxChannel = 4;
                        else if (DeviceType.Contains(DryContactDeviceType.RelayWith3ch))
                            MaxChannel = 3;
                        else if (DeviceType.Contains(DryContactDeviceType.RelayWith6ch))
                            MaxChannel = 6;
                        else if (DeviceType.Contains(DryContactDeviceType.RelayWith8ch))
                            MaxChannel = 8;
                        else if (DeviceType.Contains(DryContactDeviceType.RelayWith12ch))
                            MaxChannel = 12;
                    }
                    else if (DeviceType.Contains(DryContactDeviceType.WirelessMS04WithDimmerChn))
                    {
                        MaxChannel = 1;
                        // These two checks are separate ifs, so a type in both lists ends up with
                        // 2.
                        if (DeviceType.Contains(DryContactDeviceType.Wireless010VDimmerWithDimmerChn))
                            MaxChannel = 4;
                        if (DeviceType.Contains(DryContactDeviceType.DimmerWith2Ch))
                            MaxChannel = 2;
                    }
                    else if (DeviceType.Contains(HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists))
                    {
                        // Hotel host modules get 48. SaveAlarmSetting2 and SaveAlarmSetting3 size
                        // their frames from this value.
                        MaxChannel = 48;
                    }
                }
                else if (this is PanelBasic)
                {
                    // Panels default to 3 channels, and the NormalNewWIFIPanelDeviceType list
                    // raises that to 12.
                    MaxChannel = 3;
                    if (DeviceType.Contains(NormalPanelDeviceTypeList.NormalNewWIFIPanelDeviceType))
                        MaxChannel = 12;
                }
                return MaxChannel;
            }
        }

        /// <summary>
        /// Only element replacement is forwarded. Adds and clears from reads raise nothing here.
        /// </summary>
        private void ZoneInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                // The whole collection is passed as the changed value, not the replaced element,
                // so listeners must read the collection to learn what changed.
                NotifyPropertyChanged(ZoneInfo, "ZoneInfo");

            }
        }

        /// <summary>
        /// Replace means the user edited a value. Add or Reset come from a device read and are
        /// reported as a config read.
        /// </summary>
        private void CustomRestoreScene_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged("", "CustomRestoreScene");
            }
            else if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Reset)
            {
                // ReadSceneInfo calls Clear and then Add once per zone. A read with TotalArea 4
                // therefore raises this notification five times: once for the Reset and four times
                // for the adds.
                NotifyPropertyChanged("", "Read Device Config");
            }
        }

        /// <summary>
        /// Uses the same split as CustomRestoreScene_CollectionChanged. An edit raises
        /// PowerOnRestoreFlag, while the Clear and Add calls in ReadSceneInfo raise "Read Device
        /// Config". Remove and Move raise nothing.
        /// </summary>
        private void PowerOnRestoreFlag_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged("", "PowerOnRestoreFlag");

            }
            else if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Reset)
            {
                NotifyPropertyChanged("", "Read Device Config");
            }
        }

        /// <summary>
        /// Every collection change, whatever its kind, raises a whole-object notification after
        /// hooking new items.
        /// </summary>
        private void myLightSceneClass_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var value in e.NewItems)
                {
                    if (value != null && value is LightSceneClass)
                    {
                        (value as LightSceneClass).PropertyChanged += myLightSceneClass_PropertyChanged;
                    }
                }
            }
            // ReadSceneInfo adds missing scenes one at a time. A first read of 4 zones with the
            // default 13 scenes each therefore raises this whole-object notification 52 times.
            NotifyPropertyChanged(this, "");
        }
        /// <summary>
        /// Mirrors the scene handler. Added sequences are hooked, and then a whole-object
        /// notification is raised for every kind of collection change.
        /// </summary>
        private void myLightSequenceClass_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var value in e.NewItems)
                {
                    if (value != null && value is LightSequenceClass)
                    {
                        (value as LightSequenceClass).PropertyChanged += myLightSequenceClass_PropertyChanged;
                    }
                }

            }
            NotifyPropertyChanged(this, "");
        }
        /// <summary>
        /// Zone adds and removals are reported per item, so listeners can react to each channel
        /// zone separately.
        /// </summary>
        private void myLightZoneClass_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var value in e.NewItems)
                {
                    if (value != null && value is LightZoneClass)
                    {
                        (value as LightZoneClass).PropertyChanged += myLightZoneClass_PropertyChanged;
                        NotifyPropertyChanged(value as LightZoneClass, "Add Channel Zone");

                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Clear produces a Reset, which carries no OldItems and is not handled here.
                // Clearing the zone list therefore raises no "Delete Channel Zone" notifications;
                // only Remove does.
                foreach (var value in e.OldItems)
                {
                    if (value != null && value is LightZoneClass)
                    {
                        NotifyPropertyChanged(value as LightZoneClass, "Delete Channel Zone");
                    }
                }
            }
        }
        /// <summary>
        /// The child's property name is prefixed with the collection name, so listeners can tell
        /// scene, sequence and zone edits apart.
        /// </summary>
        private void myLightSceneClass_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            // Unlike the sequence and zone forwarders, this one drops the changed value and passes
            // only the object and the prefixed name. It therefore calls the two-argument
            // NotifyPropertyChanged overload.
            NotifyPropertyChanged(obj, "myLightSceneClass_" + propertyname);
        }
        private void myLightSequenceClass_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myLightSequenceClass_" + propertyname);
        }
        private void myLightZoneClass_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myLightZoneClass_" + propertyname);
        }
        public bool isSavePowerOnRestoreFlag
        {
            get { return _isSavePowerOnRestoreFlag; }
            set { _isSavePowerOnRestoreFlag = value; }
        }
        public bool isSaveCustomRestoreScene
        {
            get { return _isSaveCustomRestoreScene; }
            set { _isSaveCustomRestoreScene = value; }
        }

        public bool isSaveMinnumWhenComDimming
        {
            get { return _isSaveMinnumWhenComDimming; }
            set { _isSaveMinnumWhenComDimming = value; }
        }

        public bool isSaveLoadshort
        {
            get { return _isSaveLoadshort; }
            set { _isSaveLoadshort = value; }
        }
        public bool isSaveExceedload
        {
            get { return _isSaveExceedload; }
            set { _isSaveExceedload = value; }
        }
        public bool isSaveExceedCurrent
        {
            get { return _isSaveExceedCurrent; }
            set { _isSaveExceedCurrent = value; }
        }
        public bool isSaveChannelLink
        {
            get { return _isSaveChannelLink; }
            set { _isSaveChannelLink = value; }
        }
        /// <summary>
        /// 读取路数备注
        /// </summary>
        /// <param name="LightBasicTmp"></param>
        /// <returns></returns>
        public bool ReadChannelRemark(LightBasic LightBasicTmp)
        {
            // DMX 512 channels use a two-byte loop number, so the reply's name starts one byte
            // later, at 27 instead of 26.
            if (DeviceType.Contains(DMXDeviceTypeList.DMXWith512DeviceType) || DeviceType.Contains(DMXDeviceTypeList.DMXWith512NormalDeviceType))
            {
                // The 16-bit loop number goes high byte first, so LoopID 300 is sent as 1 then 44.
                var bytSend = new byte[2] { Convert.ToByte(LightBasicTmp.LoopID / 256), Convert.ToByte(LightBasicTmp.LoopID % 256) };

                // After a true return the code reads the reply from the same variable, here the
                // 20-byte name at offsets 27 to 46. The loop bytes are passed again after the flag
                // so the reply can be tied to this request.
                if (HDLUDP.AddBufToSndList(ref bytSend, 0xF00E, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[1]))
                {
                    byte[] bytchannelRemark = new byte[20];
                    for (int i = 0; i < 20; i++)
                    {
                        bytchannelRemark[i] = bytSend[27 + i];
                    }
                    // Byte2String converts the fixed 20-byte field, and Trim removes surrounding
                    // spaces. The name is then marked as matching the device, so it is not written
                    // back.
                    LightBasicTmp.Name = CommonFunction.Byte2String(bytchannelRemark).Trim();
                    bytchannelRemark = null;
                    LightBasicTmp.isSaveName = false;
                    // After each successful frame, reads in this class call TimeBetwnNext with 10
                    // and saves call it with 20.
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
            }
            else if (DeviceType.Contains(HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists))
            {
                // Hotel host modules start with function 0x204B and a two-byte request made of
                // marker 2 and the loop number. The generation-two branch below replaces both the
                // code and the request.
                int intFunctionCode = 0x204B;
                var bytSend = new byte[2] { 2, (byte)LightBasicTmp.LoopID };//id、序列
                // Second-generation hotel hosts return the whole channel function record. The
                // offsets after the name depend on LoadType.
                if (DeviceType.Contains(HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList))
                {
                    intFunctionCode = 0x8012;
                    // The generation-two request is marker 4, then 1, then the loop. The reply is
                    // tied to it by bytes 0 and 2, the marker and the loop, because byte 1 is
                    // passed over.
                    bytSend = new byte[3] { 4, 1, (byte)LightBasicTmp.LoopID };//id、序列
                    if (HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[2]))
                    {
                        // Reply layout: LoadType at 26, enable flag at 28, the 20-byte name at 29
                        // to 48, and the bound channel at 51. Bytes 49 and 50, and 52 onward,
                        // change meaning with LoadType.
                        LightBasicTmp.LoadType = bytSend[26];
                        LightBasicTmp.FunctionEnable = bytSend[28];
                        byte[] bytchannelRemark = new byte[20];
                        for (int i = 0; i < 20; i++)
                        {
                            bytchannelRemark[i] = bytSend[29 + i];
                        }

                        LightBasicTmp.Name = CommonFunction.Byte2String(bytchannelRemark).Trim();
                        bytchannelRemark = null;
                        LightBasicTmp.BindFunctionChannelID = bytSend[51];
                        // LoadTypes 2 and 4 carry a bound subnet and device in bytes 49 and 50,
                        // which pushes the delays further back.
                        if (LightBasicTmp.LoadType == 1)
                        {
                            // LoadType 1 is a plain switch, and its delays sit directly after the
                            // name at 49 and 50.
                            LightBasicTmp.Type = DeviceCommon.CommonEnum.FunctionList.LightSwitch;
                            LightBasicTmp.OnDelay = bytSend[49];
                            LightBasicTmp.OFFDelay = bytSend[50];

                        }
                        else if (LightBasicTmp.LoadType == 2)
                        {
                            LightBasicTmp.Type = DeviceCommon.CommonEnum.FunctionList.LightSwitch;
                            LightBasicTmp.SetBindFunctionSubnetIDAndDeviceID(bytSend[49], bytSend[50]);
                            LightBasicTmp.OnDelay = bytSend[52];
                            LightBasicTmp.OFFDelay = bytSend[53];
                        }
                        else if (LightBasicTmp.LoadType == 3)
                        {
                            // LoadType 3 keeps bytes 49 and 50 for Minimum and MaxLimit and adds
                            // DimmingMode at 52. Its delays therefore sit at 53 and 54, one byte
                            // further than LoadType 2.
                            LightBasicTmp.Type = DeviceCommon.CommonEnum.FunctionList.LightDimming;
                            LightBasicTmp.Minimum = bytSend[49];
                            LightBasicTmp.MaxLimit = bytSend[50];
                            LightBasicTmp.DimmingMode = bytSend[52];
                            LightBasicTmp.OnDelay = bytSend[53];
                            LightBasicTmp.OFFDelay = bytSend[54];
                        }
                        else if (LightBasicTmp.LoadType == 4)
                        {
                            // LoadType 4 combines both layouts: binding at 49 and 50, limits at 52
                            // and 53, and delays at 54 and 55. It has no dimming mode byte.
                            LightBasicTmp.Type = DeviceCommon.CommonEnum.FunctionList.LightDimming;
                            LightBasicTmp.SetBindFunctionSubnetIDAndDeviceID(bytSend[49], bytSend[50]);
                            LightBasicTmp.Minimum = bytSend[52];
                            LightBasicTmp.MaxLimit = bytSend[53];
                            LightBasicTmp.OnDelay = bytSend[54];
                            LightBasicTmp.OFFDelay = bytSend[55];
                        }
                        // isSaveName is cleared before the checks below, so it ends up set only if
                        // one of them corrects the channel.
                        LightBasicTmp.isSaveName = false;
                        // An enabled channel with a LoadType outside 1 to 4 is switched off. A
                        // disabled channel loses its binding. Either change marks the name as
                        // changed so the correction gets written back.
                        if (LightBasicTmp.FunctionEnable == 1)
                        {
                            if (LightBasicTmp.LoadType < 1 || LightBasicTmp.LoadType > 4)
                            {
                                LightBasicTmp.FunctionEnable = 0;
                                LightBasicTmp.isSaveName = true;
                            }
                        }
                        else
                        {
                            if (LightBasicTmp.BindFunctionChannelID != 0)
                            {
                                LightBasicTmp.BindFunctionChannelID = 0;
                                LightBasicTmp.isSaveName = true;
                            }
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                }
                else
                {
                    // The older hotel host reply carries the name at 27, as in the DMX branch.
                    // Only the name is read, and no other channel fields change.
                    if (HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[1]))
                    {
                        byte[] bytchannelRemark = new byte[20];
                        for (int i = 0; i < 20; i++)
                        {
                            bytchannelRemark[i] = bytSend[27 + i];
                        }
                        LightBasicTmp.Name = CommonFunction.Byte2String(bytchannelRemark).Trim();
                        bytchannelRemark = null;
                        LightBasicTmp.isSaveName = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                }
            }
            else
            {
                // Every other device sends a single loop byte, so the (byte) cast keeps only the
                // low 8 bits of LoopID. The name in the reply starts one byte earlier, at 26.
                var bytSend = new byte[1] { (byte)LightBasicTmp.LoopID };
                if (HDLUDP.AddBufToSndList(ref bytSend, 0xF00E, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0]))
                {
                    byte[] bytchannelRemark = new byte[20];
                    for (int i = 0; i < 20; i++)
                    {
                        bytchannelRemark[i] = bytSend[26 + i];
                    }
                    LightBasicTmp.Name = CommonFunction.Byte2String(bytchannelRemark).Trim();
                    bytchannelRemark = null;
                    LightBasicTmp.isSaveName = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
            }
            // Every branch returns false as soon as its request fails, before any field of
            // LightBasicTmp is changed. A failed read therefore leaves the channel exactly as it
            // was.
            return true;
        }
        /// <summary>
        /// 保存路数备注
        /// </summary>
        /// <param name="LightBasicTmp"></param>
        /// <returns></returns>
        public bool SaveChannelReamrk(LightBasic LightBasicTmp)
        {
            // The two-byte loop layout is chosen for DMXWith512DeviceType only. A type found only
            // in DMXWith512NormalDeviceType is written with the single-byte layout of the last
            // branch.
            if (DeviceType.Contains(DMXDeviceTypeList.DMXWith512DeviceType))
            {
                byte[] bytSend = new byte[22];
                // StringToByte gives the encoded name. The 22-byte frame is two loop bytes
                // followed by a 20-byte name field, so LoopID 513 goes out as 2, 1.
                byte[] bytChannelRemark = CommonFunction.StringToByte(LightBasicTmp.Name);
                bytSend[0] = Convert.ToByte(LightBasicTmp.LoopID / 256);
                bytSend[1] = Convert.ToByte(LightBasicTmp.LoopID % 256);
                // Names are cut to 20 bytes. Shorter names leave the rest of the field as zero
                // bytes.
                if (bytChannelRemark.Length > 20)
                {
                    Array.Copy(bytChannelRemark, 0, bytSend, 2, 20);
                }
                else
                {
                    Array.Copy(bytChannelRemark, 0, bytSend, 2, bytChannelRemark.Length);
                }

                if (HDLUDP.AddBufToSndList(ref bytSend, 0xF010, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[1]))
                {
                    LightBasicTmp.isSaveName = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                    return false;
            }
            else if (DeviceType.Contains(HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists))
            {
                if (DeviceType.Contains(HotelHostDeviceTypeList.RENVETOHotelHostGenerationTwoDeviceTypeList))
                {
                    // The fixed header is 24 bytes: marker, LoadType, loop, enable flag, then a
                    // 20-byte name. The tail length depends on LoadType, and types outside 1 to 4
                    // send the header only.
                    byte[] bytSend = new byte[24];
                    // This payload is the generation-two reply layout shifted down by 25. LoadType
                    // at payload 1 is reply 26, the enable flag at 3 is reply 28, the name at 4 is
                    // reply 29, and OnDelay for LoadType 1 at 24 is reply 49.
                    if (LightBasicTmp.LoadType == 1)
                    {
                        bytSend = new byte[27];
                        bytSend[24] = LightBasicTmp.OnDelay;
                        bytSend[25] = LightBasicTmp.OFFDelay;
                        bytSend[26] = (byte)LightBasicTmp.BindFunctionChannelID;
                    }
                    else if (LightBasicTmp.LoadType == 2)
                    {
                        bytSend = new byte[29];
                        bytSend[24] = LightBasicTmp.BindFunctionSubnetID;
                        bytSend[25] = LightBasicTmp.BindFunctionDeviceID;
                        bytSend[26] = (byte)LightBasicTmp.BindFunctionChannelID;
                        bytSend[27] = LightBasicTmp.OnDelay;
                        bytSend[28] = LightBasicTmp.OFFDelay;
                    }
                    else if (LightBasicTmp.LoadType == 3)
                    {
                        bytSend = new byte[30];
                        bytSend[24] = LightBasicTmp.Minimum;
                        bytSend[25] = LightBasicTmp.MaxLimit;
                        bytSend[26] = (byte)LightBasicTmp.BindFunctionChannelID;
                        bytSend[27] = LightBasicTmp.DimmingMode;
                        bytSend[28] = LightBasicTmp.OnDelay;
                        bytSend[29] = LightBasicTmp.OFFDelay;
                    }
                    else if (LightBasicTmp.LoadType == 4)
                    {
                        bytSend = new byte[31];
                        bytSend[24] = LightBasicTmp.BindFunctionSubnetID;
                        bytSend[25] = LightBasicTmp.BindFunctionDeviceID;
                        bytSend[26] = (byte)LightBasicTmp.BindFunctionChannelID;
                        bytSend[27] = LightBasicTmp.Minimum;
                        bytSend[28] = LightBasicTmp.MaxLimit;
                        bytSend[29] = LightBasicTmp.OnDelay;
                        bytSend[30] = LightBasicTmp.OFFDelay;
                    }
                    // The header is filled after the size is chosen because each LoadType branch
                    // above replaces bytSend with a new array, which would wipe any bytes written
                    // earlier.
                    bytSend[0] = 4;//id、序列
                    bytSend[1] = LightBasicTmp.LoadType;
                    bytSend[2] = (byte)LightBasicTmp.LoopID;
                    bytSend[3] = (byte)LightBasicTmp.FunctionEnable;
                    byte[] bytChannelRemark = CommonFunction.StringToByte(LightBasicTmp.Name);
                    if (bytChannelRemark.Length > 20)
                        Array.Copy(bytChannelRemark, 0, bytSend, 4, 20);
                    else
                        Array.Copy(bytChannelRemark, 0, bytSend, 4, bytChannelRemark.Length);

                    // 32784 is 0x8010 in hex, while the matching read in ReadChannelRemark uses
                    // 0x8012. The frame is tied to its reply by the marker and the loop.
                    if (HDLUDP.AddBufToSndList(ref bytSend, 32784, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[2]))
                    {
                        LightBasicTmp.isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;

                }
                else
                {
                    // Older hotel hosts send marker 2, the loop, and the 20-byte name with 0x204D.
                    // This mirrors the two-byte 0x204B request used to read the name.
                    byte[] bytSend = new byte[22];
                    byte[] bytChannelRemark = CommonFunction.StringToByte(LightBasicTmp.Name);
                    bytSend[0] = 2;
                    bytSend[1] = (byte)LightBasicTmp.LoopID;
                    if (bytChannelRemark.Length > 20)
                    {
                        Array.Copy(bytChannelRemark, 0, bytSend, 2, 20);
                    }
                    else
                    {
                        Array.Copy(bytChannelRemark, 0, bytSend, 2, bytChannelRemark.Length);
                    }
                    if (HDLUDP.AddBufToSndList(ref bytSend, 0x204D, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[1]))
                    {
                        LightBasicTmp.isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                }
            }
            else
            {
                // Default layout: one loop byte and then up to 20 name bytes, 21 bytes in all. A
                // 7-byte name leaves bytes 8 to 20 as zero.
                byte[] bytSend = new Byte[21];
                byte[] bytChannelRemark = CommonFunction.StringToByte(LightBasicTmp.Name);
                bytSend[0] = (byte)LightBasicTmp.LoopID;
                if (bytChannelRemark.Length > 20)
                {
                    Array.Copy(bytChannelRemark, 0, bytSend, 1, 20);
                }
                else
                {
                    Array.Copy(bytChannelRemark, 0, bytSend, 1, bytChannelRemark.Length);
                }
                // This wireless type is sent without the extra reply-matching byte that the other
                // branch passes.
                if (DeviceType.Contains(DryContactDeviceType.WirelessDimmerWithDryContact))
                {
                    if (HDLUDP.AddBufToSndList(ref bytSend, 0xF010, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        LightBasicTmp.isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                }
                else
                {
                    if (HDLUDP.AddBufToSndList(ref bytSend, 0xF010, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0]))
                    {
                        LightBasicTmp.isSaveName = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                }

            }
            // Reaching this line means the single frame of the chosen branch was accepted.
            // isSaveName is cleared only on that path.
            return true;
        }

        /// <summary>
        /// 读路数在混合情景下最小调光限制值
        /// </summary>
        /// <returns></returns>
        public bool ReadChannelMinnumWhenComDiming()
        {
            // The request carries no data of its own, because bytSend starts null. The reply comes
            // back in the same variable, and bytes from 26 hold the per-channel values.
            byte[] bytSend = null;
            if (HDLUDP.AddBufToSndList(ref bytSend, 0x3194, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                // On this RCU type only LightDimmer entries have a byte in the reply, so a
                // separate counter indexes the reply.
                if (DeviceType.Contains(BusRCUDeviceTypeList.HDLRCUDeviceTypeWithMinDimmingLimitWhenCombinaMode))
                {
                    byte transFormid = 0;
                    for (int i = 0; i < myLightDimmerList.Count; i++)
                    {
                        if (myLightDimmerList[i] is LightDimmer)
                        {
                            // When defaults are being read, the value is 100 no matter what the
                            // device returns. The value is also capped at 100.
                            if (isReadDefaultConfig)
                                myLightDimmerList[i].MinnumWhenComDimming = 100;
                            else
                                myLightDimmerList[i].MinnumWhenComDimming = bytSend[26 + transFormid];
                            if (myLightDimmerList[i].MinnumWhenComDimming > 100)
                                myLightDimmerList[i].MinnumWhenComDimming = 100;
                            transFormid++;
                        } 
                    }
                }
                else
                {
                    // Here reply bytes map one to one with list position from offset 26. With 4
                    // channels, bytes 26 to 29 are read, and a value of 120 is stored as 100.
                    for (int i = 0; i < myLightDimmerList.Count; i++)
                    {
                        if (isReadDefaultConfig)
                            myLightDimmerList[i].MinnumWhenComDimming = 100;
                        else
                            myLightDimmerList[i].MinnumWhenComDimming = bytSend[26 + i];
                        if (myLightDimmerList[i].MinnumWhenComDimming > 100)
                            myLightDimmerList[i].MinnumWhenComDimming = 100;
                    }
                }
                // The flag is cleared even when isReadDefaultConfig put 100 in place of the device
                // values. Defaults loaded this way are therefore not marked for writing.
                isSaveMinnumWhenComDimming = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            bytSend = null;
            return true;
        }

        /// <summary>
        /// 保存路数在混合情景下最小调光限制值
        /// </summary>
        /// <returns></returns>
        public bool SaveChannelMinnumWhenComDiming()
        {
            // The default frame is a count byte followed by one value per channel in list order.
            // With 6 channels it is 7 bytes, with the count 6 first.
            byte[] bytSend = new byte[myLightDimmerList.Count + 1];
            if (DeviceType.Contains(BusRCUDeviceTypeList.HDLRCUDeviceTypeWithMinDimmingLimitWhenCombinaMode))
            {
                // The count byte and the values cover LightDimmer entries only, in list order.
                // This matches the read in ReadChannelMinnumWhenComDiming.
                int intCount = myLightDimmerList.Where(p => p is LightDimmer).Count();
                // The buffer is replaced with one sized for the LightDimmer entries only. With 8
                // channels of which 5 are dimmers, it is 6 bytes: the count 5, then the five
                // values in list order.
                bytSend = new byte[intCount + 1];
                bytSend[0] = (byte)intCount;
                intCount = 0;
                for (int i = 0; i < myLightDimmerList.Count; i++)
                {
                    if (myLightDimmerList[i] is LightDimmer)
                    {
                        bytSend[1 + intCount] = myLightDimmerList[i].MinnumWhenComDimming;
                        intCount++;
                    }
                }
            }
            else
            {
                bytSend[0] = (byte)myLightDimmerList.Count;//路号
                for (int i = 0; i < myLightDimmerList.Count; i++)
                {
                    bytSend[1 + i] = myLightDimmerList[i].MinnumWhenComDimming;
                }
            }
            if (HDLUDP.AddBufToSndList(ref bytSend, 0x3196, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                isSaveMinnumWhenComDimming = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            bytSend = null;
            return true;
        }
        /// <summary>
        /// 读电流检测功能
        /// </summary>
        /// <returns></returns>
        public bool ReadCurrentDetact()
        {
            // Reads in four stages, reporting progress 31 to 34 in between: present current per
            // channel, load duration per channel, fault status bits, and then the alarm settings
            // through ReadRelayAlarmSetting. Any failed request returns false at once and leaves
            // the later stages unread.
            byte[] bytSend = null;
            if (HDLUDP.AddBufToSndList(ref bytSend, 0xE0D5, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                // The loop is 1-based so that reply byte 25 + i is the current of list entry i -
                // 1. With a reported count of 3, bytes 26 to 28 fill the first three entries.
                for (int i = 1; i <= myLightDimmerList.Count; i++)
                {
                    // Byte 25 holds the number of channels the device reports. Channels beyond it
                    // keep their previous current.
                    if (i <= bytSend[25])
                    {
                        ((myLightDimmerList[i - 1]) as LightRelay).Current = bytSend[25 + i];
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            OnProcess(31);
            for (byte bytI = 0; bytI < myLightDimmerList.Count; bytI++)
            {
                // Each channel gets its own 0xE0D1 request keyed by LoopID. The four bytes at 27
                // to 30 form a big-endian 32-bit duration, so 0, 1, 0, 0 reads as 65536.
                bytSend = new byte[1] { (byte)myLightDimmerList[bytI].LoopID };
                if (HDLUDP.AddBufToSndList(ref bytSend, 0xE0D1, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)myLightDimmerList[bytI].LoopID))
                {
                    ((myLightDimmerList[bytI]) as LightRelay).CurrentLoadDuration = bytSend[27] * 256 * 256 * 256 + bytSend[28] * 256 * 256 + bytSend[29] * 256 + bytSend[30];
                    ((myLightDimmerList[bytI]) as LightRelay).isSaveCurrentLoadDuration = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
            }
            OnProcess(32);
            // The status reply holds one byte per list entry from offset 27. Entry bytI - 1 reads
            // byte 26 + bytI, so the third channel reads byte 29.
            if (HDLUDP.AddBufToSndList(ref bytSend, 0xE0DB, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                for (byte bytI = 1; bytI <= myLightDimmerList.Count; bytI++)
                {
                    byte bytStatus = bytSend[26 + bytI];
                    // Bits 0, 1 and 2 of each status byte are short circuit, overload and
                    // overcurrent. A set bit shows text 192 and a clear bit shows text 193.
                    for (byte i = 0; i <= 2; i++)
                    {
                        // Bit i is isolated with a mask. A status byte of 5, binary 101, therefore
                        // flags short circuit and overcurrent but not overload.
                        int intValue = bytStatus & (1 << (i));
                        if (i == 0)
                        {
                            if (intValue == 0)
                            {
                                ((myLightDimmerList[bytI - 1]) as LightRelay).Loadshort = CommonUserControl.ControlCommonCscont.myLanguageList[193].CurrentDisplay;
                            }
                            else
                            {
                                ((myLightDimmerList[bytI - 1]) as LightRelay).Loadshort = CommonUserControl.ControlCommonCscont.myLanguageList[192].CurrentDisplay;
                            }
                        }
                        else if (i == 1)
                        {
                            if (intValue == 0)
                            {
                                ((myLightDimmerList[bytI - 1]) as LightRelay).Exceedload = CommonUserControl.ControlCommonCscont.myLanguageList[193].CurrentDisplay;
                            }
                            else
                            {
                                ((myLightDimmerList[bytI - 1]) as LightRelay).Exceedload = CommonUserControl.ControlCommonCscont.myLanguageList[192].CurrentDisplay;
                            }
                        }
                        else if (i == 2)
                        {
                            if (intValue == 0)
                            {
                                ((myLightDimmerList[bytI - 1]) as LightRelay).ExceedCurrent = CommonUserControl.ControlCommonCscont.myLanguageList[193].CurrentDisplay;
                            }
                            else
                            {
                                ((myLightDimmerList[bytI - 1]) as LightRelay).ExceedCurrent = CommonUserControl.ControlCommonCscont.myLanguageList[192].CurrentDisplay;
                            }
                        }
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            OnProcess(33);
            // The alarm settings are read last. If that read fails, the whole method fails after
            // progress 33 has been reported, and the stages read before it keep their new values.
            if (!ReadRelayAlarmSetting())
                return false;
            OnProcess(34);
            return true;
        }
        /// <summary>
        /// 读取继电器报警信息
        /// </summary>
        /// <returns></returns>
        public bool ReadRelayAlarmSetting()
        {
            byte[] bytSend = null;
            // Alarm types 1, 2 and 3 are short circuit, overload and overcurrent. Each is queried
            // with its own request.
            for (byte i = 1; i <= 3; i++)
            {
                bytSend = new byte[1] { i };
                if (HDLUDP.AddBufToSndList(ref bytSend, 0xE0D7, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, i))
                {
                    // Byte 27 is the channel count in this reply. Channels beyond it are left
                    // unchanged.
                    byte bytChannelNumber = bytSend[27];
                    if (i == 1)
                    {
                        //过载、过流、短路保护
                        for (byte bytI = 1; bytI <= myLightDimmerList.Count; bytI++)
                        {
                            // The mask byte is 28 + (LoopID - 1) / 8, and the bit is bytI - 1
                            // minus 8 times that quotient. With entries in LoopID order, LoopID 10
                            // reads byte 29, bit 1, and LoopID 3 reads byte 28, bit 2.
                            if (bytI <= bytChannelNumber)
                            {
                                (myLightDimmerList[bytI - 1] as LightRelay).LoadshortAlarm = CommonFunction.GetBit(bytSend[28 + (myLightDimmerList[bytI - 1].LoopID - 1) / 8], bytI - ((myLightDimmerList[bytI - 1].LoopID - 1) / 8) * 8 - 1) == 1;
                            }
                        }
                        isSaveLoadshort = false;
                    }
                    else if (i == 2)
                    {
                        for (byte bytI = 1; bytI <= myLightDimmerList.Count; bytI++)
                        {
                            if (bytI <= bytChannelNumber)
                            {
                                (myLightDimmerList[bytI - 1] as LightRelay).ExceedloadAlarm = CommonFunction.GetBit(bytSend[28 + (myLightDimmerList[bytI - 1].LoopID - 1) / 8], bytI - ((myLightDimmerList[bytI - 1].LoopID - 1) / 8) * 8 - 1) == 1;
                                (myLightDimmerList[bytI - 1] as LightRelay).ExceedloadLimit = bytSend[29 + (myLightDimmerList.Count - 1) / 8 + bytI - ((myLightDimmerList[bytI - 1].LoopID - 1) / 8) * 8 - 1];
                            }
                        }
                        isSaveExceedload = false;
                    }
                    else if (i == 3)
                    {
                        for (byte bytI = 1; bytI <= myLightDimmerList.Count; bytI++)
                        {
                            if (bytI <= bytChannelNumber)
                            {
                                (myLightDimmerList[bytI - 1] as LightRelay).ExceedCurrentAlarm = CommonFunction.GetBit(bytSend[28 + (myLightDimmerList[bytI - 1].LoopID - 1) / 8], bytI - ((myLightDimmerList[bytI - 1].LoopID - 1) / 8) * 8 - 1) == 1;
                                (myLightDimmerList[bytI - 1] as LightRelay).ExceedCurrentLimit1 = bytSend[29 + (myLightDimmerList.Count - 1) / 8 + bytI - ((myLightDimmerList[bytI - 1].LoopID - 1) / 8) * 8 - 1];
                                (myLightDimmerList[bytI - 1] as LightRelay).ExceedCurrentLimit2 = bytSend[29 + (myLightDimmerList.Count - 1) / 8 + bytChannelNumber + bytI - ((myLightDimmerList[bytI - 1].LoopID - 1) / 8) * 8 - 1];
                            }
                        }
                        isSaveExceedCurrent = false;
                    }
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
            }
            bytSend = null;
            return true;
        }
        /// <summary>
        /// 保存继电器负载持续时间
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public bool SaveCurrentLoadDuration(LightBasic temp)
        {
            byte[] bytSend = null;
            bytSend = new byte[5];
            bytSend[0] = (byte)temp.LoopID;
            // The duration is split high byte first, the reverse of the read in ReadCurrentDetact;
            // 258 goes out as 0, 0, 1, 2.
            bytSend[1] = Convert.ToByte(((temp as LightRelay).CurrentLoadDuration & 0xff000000) >> 24);
            bytSend[2] = Convert.ToByte(((temp as LightRelay).CurrentLoadDuration & 0xff0000) >> 16);
            bytSend[3] = Convert.ToByte(((temp as LightRelay).CurrentLoadDuration & 0xff00) >> 8);
            bytSend[4] = Convert.ToByte((temp as LightRelay).CurrentLoadDuration & 0xff);
            // 57555 is 0xE0D3 in hex, next to the 0xE0D1 code used to read durations. The frame is
            // the loop byte followed by the four duration bytes.
            if (HDLUDP.AddBufToSndList(ref bytSend, 57555, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                (temp as LightRelay).isSaveCurrentLoadDuration = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            return true;
        }
        /// <summary>
        /// 保存过载、过流、短路保护
        /// </summary>
        /// <returns></returns>
        public bool SaveAlarmSetting1()
        {
            int intSelectedState = 0;
            // The mask is built by LoopID, not by list position, so a channel missing from the
            // list leaves its bit clear. The cast to LightRelay assumes every entry is a relay.
            foreach (var temp1 in myLightDimmerList)
            {
                if ((temp1 as LightRelay).LoadshortAlarm)
                {
                    // Each channel sets bit LoopID - 1, so LoopID 1 is bit 0 and LoopID 10 is bit
                    // 9. Bit 9 ends up in the second mask byte as the value 2.
                    intSelectedState |= (1 << (int)(temp1.LoopID - 1));
                }
            }
            var bytSend = new byte[2];
            // With more than 8 channels the mask takes two bytes, low byte first. With 8 or fewer
            // it takes one byte, and Convert.ToByte throws if a LoopID above 8 has set a higher
            // bit.
            if (myLightDimmerList.Count > 8)
            {
                bytSend = new byte[3];
                bytSend[1] = Convert.ToByte(intSelectedState % 256);
                bytSend[2] = Convert.ToByte((intSelectedState / 256));
            }
            else
            {
                bytSend[1] = Convert.ToByte(intSelectedState);
            }
            // Byte 0 is the alarm type, the same type number ReadRelayAlarmSetting queries first.
            // 57561 is 0xE0D9, two above the 0xE0D7 read code, and all three alarm saves share it.
            bytSend[0] = 1;
            if (HDLUDP.AddBufToSndList(ref bytSend, 57561, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            bytSend = null;
            isSaveLoadshort = false;
            return true;
        }
        /// <summary>
        /// The type 2 frame is the type byte, one or two mask bytes, and then MaxChannelCount limit
        /// bytes. With 12 channels and a MaxChannelCount of 12, it is 3 + 12 = 15 bytes.
        /// </summary>
        public bool SaveAlarmSetting2()
        {
            int intSelectedState = 0;
            foreach (var temp1 in myLightDimmerList)
            {
                if ((temp1 as LightRelay).ExceedloadAlarm)
                {
                    intSelectedState |= (1 << (int)(temp1.LoopID - 1));
                }
            }
            // The length follows MaxChannelCount, while the choice of one or two mask bytes
            // follows the list count. A list of 8 on a 12-channel type gets a 14-byte frame with a
            // single mask byte.
            var bytSend = new byte[2 + MaxChannelCount];
            if (myLightDimmerList.Count > 8)
            {
                bytSend = new byte[3 + MaxChannelCount];
                bytSend[1] = Convert.ToByte(intSelectedState % 256);
                bytSend[2] = Convert.ToByte((intSelectedState / 256));
            }
            else
            {
                bytSend[1] = Convert.ToByte(intSelectedState);
            }
            bytSend[0] = 2;
            foreach (var temp1 in myLightDimmerList)
            {
                // A limit is written at 2 + (Count - 1) / 8 + LoopID - 1. With 12 channels, LoopID
                // 1 lands at index 3, right after the two mask bytes. With 8 channels it lands at
                // index 2.
                bytSend[2 + (myLightDimmerList.Count - 1) / 8 + temp1.LoopID - 1] = (temp1 as LightRelay).ExceedloadLimit;
            }
            if (HDLUDP.AddBufToSndList(ref bytSend, 57561, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            isSaveExceedload = false;
            bytSend = null;
            return true;
        }
        /// <summary>
        /// The type 3 frame is the type byte, the mask, and two blocks of MaxChannelCount limits.
        /// With 12 channels on a 12-channel type it is 3 + 24 = 27 bytes: LoopID 1's first limit is
        /// at byte 3 and its second at byte 15.
        /// </summary>
        public bool SaveAlarmSetting3()
        {
            int intSelectedState = 0;
            foreach (var temp1 in myLightDimmerList)
            {
                if ((temp1 as LightRelay).ExceedCurrentAlarm)
                {
                    intSelectedState |= (1 << (int)(temp1.LoopID - 1));
                }
            }
            var bytSend = new byte[2 + MaxChannelCount * 2];
            if (myLightDimmerList.Count > 8)
            {
                bytSend = new byte[3 + MaxChannelCount * 2];
                bytSend[1] = Convert.ToByte(intSelectedState % 256);
                bytSend[2] = Convert.ToByte((intSelectedState / 256));
            }
            else
            {
                bytSend[1] = Convert.ToByte(intSelectedState);
            }
            bytSend[0] = 3;
            foreach (var temp1 in myLightDimmerList)
            {
                bytSend[2 + (myLightDimmerList.Count - 1) / 8 + temp1.LoopID - 1] = (temp1 as LightRelay).ExceedCurrentLimit1;
                // The second limits start MaxChannelCount bytes after the first limits. The buffer
                // is sized for MaxChannelCount of each, so a LoopID above MaxChannelCount would
                // fall outside it.
                bytSend[2 + MaxChannelCount + (myLightDimmerList.Count - 1) / 8 + temp1.LoopID - 1] = (temp1 as LightRelay).ExceedCurrentLimit2;
            }
            if (HDLUDP.AddBufToSndList(ref bytSend, 57561, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            isSaveExceedCurrent = false;
            bytSend = null;
            return true;
        }


        /// <summary>
        /// 读路数开延时
        /// </summary>
        /// <returns></returns>
        public bool ReadOnDelay()
        {
            byte[] bytSend = null;
            // 0xF04D is the default code and carries no request data. The RCU, mix module and
            // hotel host branches replace it and add a subcommand byte.
            int intFunctionCode = 0xF04D;//开延时
            // RCU and mix modules use a shared function code with subcommand 3 for the on delay.
            // Hotel hosts use subcommand 1. These replies carry one extra byte, so the data starts
            // at 26 instead of 25.
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) || MixMoudleDeviceType.AllMixMoudleDeviceType.Contains(DeviceType))
            {
                bytSend = new byte[1] { 3 };
                intFunctionCode = 0xE908;
            }
            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                bytSend = new byte[1] { 01 };
                intFunctionCode = 0x2073;
            }
            if (HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) || MixMoudleDeviceType.AllMixMoudleDeviceType.Contains(DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                {
                    for (int i = 1; i <= myLightDimmerList.Count; i++)
                    {
                        myLightDimmerList[i - 1].OnDelay = bytSend[25 + i];
                    }
                }
                else
                {
                    for (int i = 1; i <= myLightDimmerList.Count; i++)
                    {
                        // Default reply: entry i - 1 reads byte 24 + i, so the first channel is at
                        // 25 and the fourth at 28.
                        myLightDimmerList[i - 1].OnDelay = bytSend[24 + i];
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            isSaveOnDelay = false;
            return true;
        }


        /// <summary>
        /// 保存路数开延时
        /// </summary>
        /// <returns></returns>
        public bool SaveOnDelay()
        {
            int intFunctionCode = 0xF04F;//开延时
            // The default payload is one delay per channel in list order, sent with 0xF04F. The
            // branches below rebuild it with a leading subcommand byte, 3 for RCU and mix modules
            // and 1 for hotel hosts, matching ReadOnDelay.
            var bytSend = new byte[myLightDimmerList.Count];
            for (int i = 0; i < myLightDimmerList.Count; i++)
            {
                bytSend[i] = myLightDimmerList[i].OnDelay;
            }
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) || MixMoudleDeviceType.AllMixMoudleDeviceType.Contains(DeviceType))
            {
                intFunctionCode = 0xE90A;
                bytSend = new byte[myLightDimmerList.Count + 1];
                bytSend[0] = 3;
                for (int i = 1; i <= myLightDimmerList.Count; i++)
                {
                    bytSend[i] = myLightDimmerList[i - 1].OnDelay;
                }
            }
            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                bytSend = new byte[1 + myLightDimmerList.Count];
                intFunctionCode = 0x2075;
                bytSend[0] = 01;
                for (int i = 1; i <= myLightDimmerList.Count; i++)
                {
                    bytSend[i] = myLightDimmerList[i - 1].OnDelay;
                }
            }
            if (!HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                return false;
            CommonFunction.TimeBetwnNext(20, this);
            isSaveOnDelay = false;
            return true;
        }

        /// <summary>
        /// 读路数关延时
        /// </summary>
        /// <returns></returns>
        public bool ReadOFFDelay()
        {
            byte[] bytSend = null;
            // OFF delays use one layout for every device type: 0xF084 with no subcommand, and
            // values from reply byte 25 in list order.
            if (HDLUDP.AddBufToSndList(ref bytSend, 0xF084, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                for (int i = 1; i <= myLightDimmerList.Count; i++)
                {

                    myLightDimmerList[i - 1].OFFDelay = bytSend[24 + i];
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            isSaveOFFDelay = false;
            return true;
        }

        /// <summary>
        /// 读路数保护延时
        /// </summary>
        /// <returns></returns>
        public bool ReadProtectDelay()
        {
            byte[] bytSend = null;
            int intFunctionCode = 0xF03F;//保护延时
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) || MixMoudleDeviceType.AllMixMoudleDeviceType.Contains(DeviceType))
            {
                // This is subcommand 4 on RCU and mix modules, or 2 on hotel hosts, for the
                // protect delay. The reply is shifted one byte, as in ReadOnDelay.
                bytSend = new byte[1] { 4 };
                intFunctionCode = 0xE908;
            }
            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                bytSend = new byte[1] { 2 };
                intFunctionCode = 0x2073;
            }
            if (HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) || MixMoudleDeviceType.AllMixMoudleDeviceType.Contains(DeviceType) || HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                {
                    for (int i = 1; i <= myLightDimmerList.Count; i++)
                    {
                        // Shifted layout: entry i - 1 reads byte 25 + i, so the first channel's
                        // protect delay is at 26.
                        myLightDimmerList[i - 1].ProtectDelay = bytSend[25 + i];
                    }
                }
                else
                {
                    for (int i = 1; i <= myLightDimmerList.Count; i++)
                    {
                        myLightDimmerList[i - 1].ProtectDelay = bytSend[24 + i];
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            isSaveProtectDelay = false;
            return true;
        }

        /// <summary>
        /// 保存路数保护延时
        /// </summary>
        /// <returns></returns>
        public bool SaveProtectDelay()
        {
            // The default payload is one protect delay per channel, sent with 0xF041. RCU and mix
            // modules prefix subcommand 4 and hotel hosts prefix 2, the same values
            // ReadProtectDelay sends.
            var bytSend = new byte[myLightDimmerList.Count];
            int intFunctionCode = 0xF041;//保护延时
            if (BusRCUDeviceTypeList.HDLRCUDeviceTypeLists.Contains(DeviceType) || MixMoudleDeviceType.AllMixMoudleDeviceType.Contains(DeviceType))
            {
                intFunctionCode = 0xE90A;
                bytSend = new byte[myLightDimmerList.Count + 1];
                bytSend[0] = 4;
                for (int i = 1; i <= myLightDimmerList.Count; i++)
                {
                    bytSend[i] = myLightDimmerList[i - 1].ProtectDelay;
                }
            }
            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                intFunctionCode = 0x2075;
                bytSend = new byte[myLightDimmerList.Count + 1];
                bytSend[0] = 2;
                for (int i = 1; i <= myLightDimmerList.Count; i++)
                {
                    bytSend[i] = myLightDimmerList[i - 1].ProtectDelay;
                }
            }
            else
            {
                for (int i = 0; i < myLightDimmerList.Count; i++)
                {
                    bytSend[i] = myLightDimmerList[i].ProtectDelay;
                }
            }
            if (!HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                return false;
            CommonFunction.TimeBetwnNext(20, this);
            isSaveProtectDelay = false;
            return true;
        }
        /// <summary>
        /// 保存路数关延时
        /// </summary>
        /// <returns></returns>
        public bool SaveOFFDelay()
        {
            // OFF delays use 0xF086 for every device type with a bare list of bytes, the
            // counterpart of the 0xF084 read.
            var bytSend = new byte[myLightDimmerList.Count];
            for (int i = 0; i < myLightDimmerList.Count; i++)
            {
                bytSend[i] = myLightDimmerList[i].OFFDelay;
            }
            if (!HDLUDP.AddBufToSndList(ref bytSend, 0xF086, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                return false;

            CommonFunction.TimeBetwnNext(20, this);
            isSaveOFFDelay = false;
            return true;
        }

        /// <summary>
        /// 读路数最小调光限制值
        /// </summary>
        /// <returns></returns>
        public bool ReadMinimum()
        {
            // The default request is a single zero byte, since a new byte[1] holds 0, and hotel
            // hosts send subcommand 1. ReadMaxLimit uses the same function codes with 1, or 2 on
            // hotel hosts, to pick the maximum instead.
            var bytSend = new byte[1];
            int intFunctionCode = 0xF016;
            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                intFunctionCode = 0x1108;
            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                intFunctionCode = 0x206F;
                bytSend = new byte[] { 01 };
            }
            // The fifth argument is true only for DMX 512 types, the same types whose replies are
            // read from offset 28 below.
            if (HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType), true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0]))
            {
                // DMX 512 replies put the data at offset 28, and values are not clamped, which
                // allows the full 0 to 255 range.
                if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                {
                    for (int i = 0; i < myLightDimmerList.Count; i++)
                    {
                        myLightDimmerList[i].Minimum = bytSend[28 + i];
                    }
                }
                else
                {
                    for (int i = 0; i < myLightDimmerList.Count; i++)
                    {
                        myLightDimmerList[i].Minimum = bytSend[26 + i];
                        // A minimum above 100 is reset to 0, while a maximum above 100 is capped
                        // to 100.
                        if (myLightDimmerList[i].Minimum > 100)
                            myLightDimmerList[i].Minimum = 0;
                    }
                }
                isSaveMinimum = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            bytSend = null;
            return true;
        }

        /// <summary>
        /// 保存路数最小调光限制值
        /// </summary>
        /// <returns></returns>
        public bool SaveMinimum()
        {
            // Byte 0 is left as 0 here, except for hotel hosts, which set it to 1. The loop below
            // fills the buffer again with the same values.
            var bytSend = new byte[1 + myLightDimmerList.Count];
            for (int i = 0; i < myLightDimmerList.Count; i++)
            {
                bytSend[1 + i] = myLightDimmerList[i].Minimum;
            }
            // The default code 0xF018 is shared with SaveMaxLimit, and byte 0 tells the two apart:
            // 0 here for the minimum, 1 there for the maximum. Hotel hosts use 1 and 2 under
            // 0x2071.
            int intFunctionCode = 0xF018;
            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                intFunctionCode = 0x110A;
            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                intFunctionCode = 0x2071;
                bytSend = new byte[1 + myLightDimmerList.Count];
                bytSend[0] = 01;
                for (int i = 0; i < myLightDimmerList.Count; i++)
                {
                    bytSend[1 + i] = myLightDimmerList[i].Minimum;
                }
            }
            // The fifth argument is true only when the payload exceeds 65 bytes. The reply-match
            // flag is off for this wireless dimmer type.
            if (HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, bytSend.Length > 65, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, !DryContactDeviceType.WirelessMS04WithDimmerChn.Contains(DeviceType), bytSend[0]))
            {
                isSaveMinimum = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            bytSend = null;
            return true;
        }

        /// <summary>
        /// 读路数最大调光限制值
        /// </summary>
        /// <returns></returns>
        public bool ReadMaxLimit()
        {
            var bytSend = new byte[] { 1 };
            int intFunctionCode = 0xF016;
            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                intFunctionCode = 0x1108;
            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                intFunctionCode = 0x206F;
                bytSend = new byte[] { 2 };
            }
            if (HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType), true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0]))
            {
                if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                {
                    for (int i = 0; i < myLightDimmerList.Count; i++)
                    {
                        // With isReadDefaultConfig the device reply is ignored and defaults are
                        // stored instead: 255 on DMX 512 types and 100 elsewhere. The read still
                        // has to succeed first.
                        if (isReadDefaultConfig)
                        {
                            myLightDimmerList[i].MaxLimit = 255;
                        }
                        else
                        {
                            myLightDimmerList[i].MaxLimit = bytSend[28 + i];
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < myLightDimmerList.Count; i++)
                    {
                        if (isReadDefaultConfig)
                        {
                            myLightDimmerList[i].MaxLimit = 100;
                        }
                        else
                        {
                            myLightDimmerList[i].MaxLimit = bytSend[26 + i];
                            // A device value of 150 is stored as 100. A default-config read skips
                            // this check because it already stores 100.
                            if (myLightDimmerList[i].MaxLimit > 100)
                                myLightDimmerList[i].MaxLimit = 100;
                        }
                    }
                }
                isSaveMaxLimit = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            bytSend = null;
            return true;
        }

        /// <summary>
        /// 保存路数最大调光限制值
        /// </summary>
        /// <returns></returns>
        public bool SaveMaxLimit()
        {
            // Subcommand 2 selects the maximum limit on hotel hosts, and 1 is used otherwise.
            var bytSend = new byte[1 + myLightDimmerList.Count];
            if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                bytSend[0] = 2;
            else
                bytSend[0] = 1;
            for (int i = 0; i < myLightDimmerList.Count; i++)
            {
                bytSend[1 + i] = myLightDimmerList[i].MaxLimit;
            }
            // DMX 512 types switch to 0x110A but keep byte 0 as 1. Only hotel hosts change byte 0
            // to 2.
            int intFunctionCode = 0xF018;
            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                intFunctionCode = 0x110A;
            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                intFunctionCode = 0x2071;
            if (HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, bytSend.Length > 65, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, !DryContactDeviceType.WirelessMS04WithDimmerChn.Contains(DeviceType), bytSend[0]))
            {
                isSaveMaxLimit = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            bytSend = null;
            return true;
        }

        /// <summary>
        /// 读路数开启光强限制值
        /// </summary>
        /// <returns></returns>
        public bool ReadMaxLevel()
        {
            // Default and DMX requests carry no data. Only hotel hosts send subcommand 3, after
            // the 1 and 2 used for the minimum and maximum limits.
            byte[] bytSend = null;
            int intFunctionCode = 0xF020;
            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                intFunctionCode = 0x110C;
            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                intFunctionCode = 0x206F;
                bytSend = new byte[] { 3 };
            }
            if (HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType), true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                {
                    for (int i = 0; i < myLightDimmerList.Count; i++)
                    {
                        if (isReadDefaultConfig)
                            myLightDimmerList[i].MaxLevel = 255;
                        else
                            myLightDimmerList[i].MaxLevel = bytSend[27 + i];

                    }
                }
                else
                {
                    // Hotel host replies have one extra byte before the data.
                    int intRP = 25;
                    if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
                    {
                        intRP = 26;
                    }
                    for (int i = 0; i < myLightDimmerList.Count; i++)
                    {
                        if (isReadDefaultConfig)
                            myLightDimmerList[i].MaxLevel = 100;
                        else
                            myLightDimmerList[i].MaxLevel = bytSend[intRP + i];
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
                isSaveMaxLevel = false;
            }
            else
                return false;
            bytSend = null;
            return true;
        }

        /// <summary>
        /// 保存路数开启光强限制值
        /// </summary>
        /// <returns></returns>
        public bool SaveMaxLevel()
        {
            // Default and DMX payloads are one level per channel with no leading byte. Only hotel
            // hosts prefix subcommand 3 and use 0x2071.
            var bytSend = new byte[myLightDimmerList.Count];
            for (int i = 0; i < myLightDimmerList.Count; i++)
            {
                bytSend[i] = myLightDimmerList[i].MaxLevel;
            }
            int intFunctionCode = 0xF022;
            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                intFunctionCode = 0x110E;
            else if (HotelHostDeviceTypeList.RENVETOHotelHostModuleDeviceTypeLists.Contains(DeviceType))
            {
                intFunctionCode = 0x2071;
                bytSend = new byte[1 + myLightDimmerList.Count];
                bytSend[0] = 3;
                for (int i = 0; i < myLightDimmerList.Count; i++)
                {
                    bytSend[i + 1] = myLightDimmerList[i].MaxLevel;
                }
            }
            // The threshold here is 64 bytes, not 65 as in the limit saves.
            if (HDLUDP.AddBufToSndList(ref bytSend, intFunctionCode, SubnetID, DeviceID, bytSend.Length > 64, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                CommonFunction.TimeBetwnNext(20, this);
                isSaveMaxLevel = false;
            }
            else
                return false;
            bytSend = null;
            return true;
        }

        /// <summary>
        /// 读可楼道功能设置
        /// </summary>
        /// <returns></returns>
        public bool ReadStairEnable()
        {
            byte[] bytSend = null;
            if (HDLUDP.AddBufToSndList(ref bytSend, 0xE0E4, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                // Channels are matched by LoopID, not by list position. A short reply leaves the
                // channel with staircase mode off.
                for (int intI = 1; intI <= MaxChannelCount; intI++)
                {
                    var transformLightZoneClasss = myLightDimmerList.Where(p => p.LoopID == intI).FirstOrDefault();
                    if (transformLightZoneClasss != null)
                    {
                        // Byte 24 + LoopID belongs to that channel. LoopID 3 reads byte 27 when
                        // the reply is at least 28 bytes long, and gets 0 otherwise.
                        if (bytSend.Length > 24 + intI)
                            transformLightZoneClasss.StairsEnable = bytSend[24 + intI];
                        else
                            transformLightZoneClasss.StairsEnable = 0;
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            isSaveStairEnable = false;
            return true;
        }

        /// <summary>
        /// 保存可楼道功能设置
        /// </summary>
        /// <returns></returns>
        public bool SaveStairEnable()
        {
            // Written in list order, while ReadStairEnable matches by LoopID. The two agree when
            // entry i has LoopID i + 1.
            var bytSend = new byte[myLightDimmerList.Count];
            for (int i = 0; i < myLightDimmerList.Count; i++)
            {
                bytSend[i] = myLightDimmerList[i].StairsEnable;
            }
            if (!HDLUDP.AddBufToSndList(ref bytSend, 0xE0E6, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                return false;

            CommonFunction.TimeBetwnNext(20, this);
            isSaveStairEnable = false;
            return true;
        }


        /// <summary>
        /// 读楼道总开关自动关闭时间
        /// </summary>
        /// <returns></returns>
        public bool ReadStairRuntime()
        {
            byte[] bytSend = null;
            if (HDLUDP.AddBufToSndList(ref bytSend, 0xE0E8, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                // Channels are looked up by LoopID across 1 to MaxChannelCount. A LoopID with no
                // list entry is skipped, but its two bytes still take their place in the reply
                // layout.
                for (int intI = 1; intI <= MaxChannelCount; intI++)
                {
                    var transformLightZoneClasss = myLightDimmerList.Where(p => p.LoopID == intI).FirstOrDefault();
                    if (transformLightZoneClasss != null)
                    {
                        // Each delay takes two bytes, high byte first, starting at offset 25.
                        // Channel 3 reads bytes 29 and 30, so 1 and 44 give 300.
                        transformLightZoneClasss.StairLightAutoCloseDelay = bytSend[25 + ((intI - 1) * 2)] * 256 + bytSend[26 + ((intI - 1) * 2)];
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            isSaveStairAutoOFFDelay = false;
            return true;
        }

        /// <summary>
        /// 保存楼道总开关自动关闭时间
        /// </summary>
        /// <returns></returns>
        public bool SaveStairRuntime()
        {
            var bytSend = new byte[myLightDimmerList.Count * 2];
            for (int i = 0; i < myLightDimmerList.Count; i++)
            {
                // The delay is written as two bytes, high byte first, in list order: 300 becomes
                // 1, 44.
                bytSend[i * 2] = (byte)(myLightDimmerList[i].StairLightAutoCloseDelay / 256);
                bytSend[i * 2 + 1] = (byte)(myLightDimmerList[i].StairLightAutoCloseDelay % 256);
            }
            if (!HDLUDP.AddBufToSndList(ref bytSend, 0xE0EA, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                return false;

            CommonFunction.TimeBetwnNext(20, this);
            isSaveStairAutoOFFDelay = false;
            return true;
        }

        /// <summary>
        /// 读路数关闭保护延时
        /// </summary>
        /// <returns></returns>
        public bool ReadOFFProtectDelay()
        {
            byte[] bytSend = null;
            if (HDLUDP.AddBufToSndList(ref bytSend, 0xF080, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                if (myLightDimmerList.Count > 0)
                {
                    for (int i = 1; i <= myLightDimmerList.Count; i++)
                    {
                        // Reply byte 24 + i goes to entry i - 1, the same layout as ReadOFFDelay.
                        myLightDimmerList[i - 1].OFFProtectDelay = bytSend[24 + i];
                    }
                }
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            isSaveOFFProtectDelay = false;
            return true;
        }

        /// <summary>
        /// 保存关闭保护延时
        /// </summary>
        /// <returns></returns>
        public bool SaveOFFProtectDelay()
        {
            // OFF protect delays use 0xF082, the counterpart of the 0xF080 read, with one byte per
            // channel in list order.
            var bytSend = new byte[myLightDimmerList.Count];
            for (int i = 0; i < myLightDimmerList.Count; i++)
            {
                bytSend[i] = myLightDimmerList[i].OFFProtectDelay;
            }
            if (!HDLUDP.AddBufToSndList(ref bytSend, 0xF082, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                return false;

            CommonFunction.TimeBetwnNext(20, this);
            isSaveOFFProtectDelay = false;
            return true;
        }

        /// <summary>
        /// 判断总区数是否为最高编号
        /// </summary>
        /// <param name="lightBasic"></param>
        /// <returns></returns>
        public void SetTotalAreaCount(LightBasic lightBasic)
        {
            // This flag stays set while zones and rooms are rewritten. It is cleared after the
            // catch, so it is reset even when an exception is swallowed.
            isSettingDeviceInfoAndNoChangeStatus = true;
            try
            {
                // For example, channels 2 and 3 share zone 5 with no room. When channel 1, in zone
                // 5 and room A, is reassigned, both take room A before channel 1's zone is
                // cleared.
                if (lightBasic.ZoneID != 0)
                {
                    // Before this channel leaves its zone, other channels with the same zone and
                    // no room take this channel's room.
                    var myDelLightZoneClass = myLightDimmerList.Where(p => p.LoopID != lightBasic.LoopID && p.ZoneID == lightBasic.ZoneID && p.RoomGuid == Guid.Empty && p.RoomGuid != lightBasic.RoomGuid).ToList();
                    foreach (var lightzoneclass in myDelLightZoneClass)
                    {
                        lightzoneclass.RoomGuid = lightBasic.RoomGuid;
                    }
                }
                // The zone is cleared first so that the searches below do not count this channel's
                // old zone.
                lightBasic.ZoneID = 0;
                if (lightBasic.RoomGuid != null && lightBasic.RoomGuid != Guid.Empty)
                {
                    // Max throws on an empty list, and the catch below then swallows the
                    // exception.
                    byte bytMaxzoneCount = myLightDimmerList.Select(p => p.ZoneID).Max();
                    // The partner is any other channel already in the same room. The first one
                    // found in list order decides which zone this channel joins.
                    var transformLightZoneClass = myLightDimmerList.Where(p => p.LoopID != lightBasic.LoopID && p.RoomGuid == lightBasic.RoomGuid).FirstOrDefault();
                    if (transformLightZoneClass != null)
                    {
                        // A channel joining a room takes the zone already used by another channel
                        // of that room. If that room has no zone yet, the whole room gets the next
                        // number after the current highest.
                        if (transformLightZoneClass.ZoneID != 0)
                            lightBasic.ZoneID = transformLightZoneClass.ZoneID;
                        else
                        {
                            var lightZoneZeroList = myLightDimmerList.Where(p => p.LoopID != lightBasic.LoopID && p.RoomGuid == lightBasic.RoomGuid && p.ZoneID == 0).ToList();
                            // A new zone for a whole room is created only while max + 1 stays
                            // below MaxZoneCount.
                            if (bytMaxzoneCount + 1 < MaxZoneCount)
                            {
                                // With a highest zone of 3 and a MaxZoneCount of 16, this channel
                                // and the room's zoneless channels all become zone 4.
                                foreach (var LightZoneClasss in lightZoneZeroList)
                                {
                                    LightZoneClasss.ZoneID = (byte)(bytMaxzoneCount + 1);
                                }
                                lightBasic.ZoneID = (byte)(bytMaxzoneCount + 1);
                            }
                        }
                    }
                    else
                    {
                        bool blFind = false;
                        // A channel with a room but no partner reuses the lowest zone number left
                        // unused between 1 and the current highest. If none is free, it gets max +
                        // 1, provided that stays within MaxZoneCount.
                        for (byte bytI = 1; bytI <= bytMaxzoneCount; bytI++)
                        {
                            // This channel's zone is already 0, so it does not occupy a number.
                            // With zones 1, 2 and 4 in use, 3 is the first free number, and the
                            // channel takes zone 3.
                            if (myLightDimmerList.Where(p => p.ZoneID == bytI).Count() <= 0)
                            {
                                blFind = true;
                                lightBasic.ZoneID = bytI;
                                break;
                            }
                        }
                        if (!blFind)
                        {
                            // With a highest zone of 15 and a MaxZoneCount of 16, the channel gets
                            // zone 16. With a highest zone of 16 it keeps zone 0.
                            if (bytMaxzoneCount + 1 <= MaxZoneCount)
                            {
                                lightBasic.ZoneID = (byte)(bytMaxzoneCount + 1);
                            }
                        }
                    }
                }
                else
                {
                    if (myLightDimmerList.Where(p => p.ZoneID != 0).Count() > 0)
                    {
                        // With no room, the zone numbers are compacted. Every zone above an unused
                        // number moves down by one, so zones 1, 3, 4 become 1, 2, 3.
                        for (byte bytI = 1; bytI <= MaxZoneCount; bytI++)
                        {
                            // The scan runs up to MaxZoneCount, past the highest zone. Numbers
                            // above the highest find no channels to move, so they change nothing.
                            if (myLightDimmerList.Where(p => p.ZoneID == bytI).Count() <= 0)
                            {
                                var lightList = myLightDimmerList.Where(p => p.ZoneID > bytI).ToList();
                                if (lightList != null && lightList.Count > 0)
                                    lightList.ForEach(t => t.ZoneID = Convert.ToByte(t.ZoneID - 1));
                            }
                        }
                    }
                }
                // On an empty list SetTotalArea leaves TotalArea alone, but the Max call below
                // throws. The scene and sequence room updates are then skipped through the catch.
                SetTotalArea();
                // The total zone count is the highest zone number in use. Gaps still count, so
                // zones 1 and 3 give 3.
                TotalArea = myLightDimmerList.Select(p => p.ZoneID).Max();
                // Scenes and sequences follow the room of the first channel that shares their
                // zone, with the excluded region label skipped.
                for (int i = 0; i < myLightSceneClass.Count; i++)
                {
                    var LightDimmerReadmyLightSceneClassByRoom = myLightDimmerList.Where(p => p.ZoneID == myLightSceneClass[i].ZoneID && p.strRegion != CommonUserControl.ControlCommonCscont.myLanguageList[155].CurrentDisplay).FirstOrDefault();
                    if (LightDimmerReadmyLightSceneClassByRoom != null && LightDimmerReadmyLightSceneClassByRoom.RoomGuid != myLightSceneClass[i].RoomGuid)
                        myLightSceneClass[i].RoomGuid = LightDimmerReadmyLightSceneClassByRoom.RoomGuid;
                }
                // DALI types keep their sequence rooms unchanged here, and only their scenes are
                // realigned.
                if (!DimmerDeviceType.DALIDimmerDeviceTypeLists.Contains(DeviceType))
                {
                    for (int i = 0; i < myLightSequenceClass.Count; i++)
                    {
                        var LightDimmerReadmyLightSequenceClassByRoom = myLightDimmerList.Where(p => p.ZoneID == myLightSequenceClass[i].ZoneID && p.strRegion != CommonUserControl.ControlCommonCscont.myLanguageList[155].CurrentDisplay).FirstOrDefault();
                        if (LightDimmerReadmyLightSequenceClassByRoom != null && LightDimmerReadmyLightSequenceClassByRoom.RoomGuid != myLightSequenceClass[i].RoomGuid)
                            myLightSequenceClass[i].RoomGuid = LightDimmerReadmyLightSequenceClassByRoom.RoomGuid;
                    }
                }
            }
            catch (Exception ee)
            {
                // The exception text goes only to the debug output. The method returns nothing, so
                // a caller cannot tell that the update stopped partway.
                Debug.WriteLine(ee.ToString());
            }
            isSettingDeviceInfoAndNoChangeStatus = false;
        }
        /// <summary>
        /// Realigns the rooms of channels carrying the label from entry 155. If any other channel
        /// has no zone, it renumbers every channel by region. It finally recomputes TotalArea
        /// through SetTotalArea.
        /// </summary>
        public void CheckZoneID()
        {
            //已设置分区ID
            List<LightBasic> myList = myLightDimmerList.Where(p => p.strRegion == CommonUserControl.ControlCommonCscont.myLanguageList[155].CurrentDisplay && p.ZoneID != 0).ToList();
            // Channels in the region labelled by entry 155 that already have a zone take the room
            // of another channel in that zone.
            if (myList.Count > 0)
            {
                foreach (var temp in myList)
                {
                    var LightDimmerReadmyLightSceneClassByRoom = myLightDimmerList.Where(p => p.strRegion != CommonUserControl.ControlCommonCscont.myLanguageList[155].CurrentDisplay && p.ZoneID == temp.ZoneID).FirstOrDefault();
                    if (LightDimmerReadmyLightSceneClassByRoom != null)
                    {
                        temp.RoomGuid = LightDimmerReadmyLightSceneClassByRoom.RoomGuid;
                    }
                }
            }
            //未设置分区ID
            List<LightBasic> myNoZoneIDLightZoneClassList = myLightDimmerList.Where(p => p.strRegion != CommonUserControl.ControlCommonCscont.myLanguageList[155].CurrentDisplay && p.ZoneID == 0).ToList();
            if (myNoZoneIDLightZoneClassList.Count > 0)
            {
                // If any channel lacks a zone, every channel is renumbered by region group,
                // starting above the current highest zone. With a highest zone of 3 and two
                // regions, the groups become zones 4 and 5.
                byte bytMaxAreaID = myLightDimmerList.Select(p => p.ZoneID).Max();
                var query = from d in myLightDimmerList
                            group d by d.strRegion;
                byte intAreaID = 1;
                // Groups come in order of each strRegion's first appearance in the list, so the
                // region of the first channel gets bytMaxAreaID + 1. Convert.ToByte throws if a
                // sum passes 255.
                foreach (var emp in query)
                {
                    foreach (var emp1 in emp)
                    {
                        emp1.ZoneID = Convert.ToByte(bytMaxAreaID + intAreaID);
                    }
                    intAreaID++;
                }
            }
            //设置总区数
            SetTotalArea();
        }
        /// <summary>
        /// SetTotalAreaCount and CheckZoneID use this to derive TotalArea from channel zones. Zones
        /// 0, 2 and 5 give 5.
        /// </summary>
        private void SetTotalArea()
        {
            // An empty list leaves TotalArea unchanged, because Max would throw on it.
            if (myLightDimmerList.Count > 0)
                TotalArea = myLightDimmerList.Select(p => p.ZoneID).Max();
        }

        /// <summary>
        /// Reads one link byte per channel, in list order, from reply offset 27 using 0x552E. With
        /// 12 channels, a value of 20 is stored as 1. Under isReadDefaultConfig every channel gets
        /// 1 without using the reply, and a value of 0 is kept as it is.
        /// </summary>
        public bool ReadChannelLink()
        {
            byte[] bytSendDelay = null;
            if (HDLUDP.AddBufToSndList(ref bytSendDelay, 0x552E, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                for (int i = 0; i < myLightDimmerList.Count; i++)
                {
                    if (isReadDefaultConfig)
                        myLightDimmerList[i].ChannelLink = 1;
                    else
                        myLightDimmerList[i].ChannelLink = bytSendDelay[27 + i];
                    // A link value above MaxChannelCount is replaced with 1.
                    if (myLightDimmerList[i].ChannelLink > MaxChannelCount)
                        myLightDimmerList[i].ChannelLink = 1;
                }
                isSaveChannelLink = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else
                return false;
            bytSendDelay = null;
            return true;
        }

        public bool SaveChannelLink()
        {
            // Byte 0 carries the channel count, and the link values follow in list order.
            var bytSendDelay = new byte[myLightDimmerList.Count + 1];
            bytSendDelay[0] = (byte)myLightDimmerList.Count;
            for (int i = 0; i < myLightDimmerList.Count; i++)
            {
                bytSendDelay[1 + i] = myLightDimmerList[i].ChannelLink;
            }
            if (HDLUDP.AddBufToSndList(ref bytSendDelay, 0x5530, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                isSaveChannelLink = false;
                CommonFunction.TimeBetwnNext(20, this);
            }
            else
                return false;
            bytSendDelay = null;
            return true;
        }


        /// <summary>
        /// 读总区数
        /// </summary>
        /// <returns></returns>
        public bool ReadTotalArea()
        {
            byte[] bytSend = null;
            // Reply layouts differ by type. DMX 512 has the total at 31 and zone bytes from 32.
            // DALI, read with function 4, has them at 25 and 26. Every other type, also read with
            // function 4, has them at 29 and 30.
            if (DeviceType.Contains(DMXDeviceTypeList.DMXWith512DeviceType) || DeviceType.Contains(DMXDeviceTypeList.DMXWith512NormalDeviceType))
            {
                if (HDLUDP.AddBufToSndList(ref bytSend, 0x1100, SubnetID, DeviceID, true, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    TotalArea = bytSend[31];
                    // A reply of 255 means no zones are set, and it is stored as 0.
                    if (TotalArea == 255)
                        TotalArea = 0;
                    // DMX 512 replies give one zone byte per channel, starting at 32, for all
                    // intMaxValue channels.
                    for (int intI = 0; intI < intMaxValue; intI++)
                    {
                        LightBasic EachLight = myLightDimmerList.Where(p => p.LoopID == intI + 1).FirstOrDefault();
                        if (EachLight != null)
                        {
                            // Only channels without a zone take the device's value, so zones set
                            // locally are kept. Values above 48, or above TotalArea, are ignored.
                            if (EachLight.ZoneID == 0)
                            {
                                // With a TotalArea of 4, a zone byte of 3 is taken, while 5 or 60
                                // is ignored and the channel stays at zone 0.
                                if (bytSend[32 + intI] <= 48)
                                {
                                    if (bytSend[32 + intI] <= TotalArea)
                                        EachLight.ZoneID = bytSend[32 + intI];
                                }
                            }
                        }
                    }
                }
                else
                    return false;
            }
            else
            {
                if (HDLUDP.AddBufToSndList(ref bytSend, 4, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    if (DeviceType.Contains(DimmerDeviceType.DALIDimmerDeviceTypeLists))
                    {
                        TotalArea = bytSend[25];
                        if (TotalArea == 255)
                            TotalArea = 0;
                        // These loops run over channel numbers and look each channel up by LoopID,
                        // so list order does not matter here. A number with no list entry is
                        // skipped.
                        for (int intI = 0; intI < MaxChannelCount; intI++)
                        {
                            LightBasic EachLight = myLightDimmerList.Where(p => p.LoopID == intI + 1).FirstOrDefault();
                            if (EachLight != null)
                            {
                                if (EachLight.ZoneID == 0)
                                {
                                    int intMax = MaxChannelCount;
                                    // Zone numbers read from the device are capped at 48, even on
                                    // devices with more channels.
                                    if (intMax > 48)
                                        intMax = 48;
                                    if (bytSend[26 + intI] <= intMax)
                                    {
                                        if (bytSend[26 + intI] <= TotalArea)
                                            EachLight.ZoneID = bytSend[26 + intI];
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        TotalArea = bytSend[29];
                        if (TotalArea == 255)
                            TotalArea = 0;
                        for (int intI = 0; intI < MaxChannelCount; intI++)
                        {
                            LightBasic EachLight = myLightDimmerList.Where(p => p.LoopID == intI + 1).FirstOrDefault();
                            if (EachLight != null)
                            {
                                if (EachLight.ZoneID == 0)
                                {
                                    int intMax = MaxChannelCount;
                                    if (intMax > 48)
                                        intMax = 48;
                                    if (bytSend[30 + intI] <= intMax)
                                    {
                                        if (bytSend[30 + intI] <= TotalArea)
                                            EachLight.ZoneID = bytSend[30 + intI];
                                    }
                                }
                            }
                        }
                    }
                }
                else
                    return false;
            }
            // TimeBetwnNext runs once at the end for both branches, after their single request.
            CommonFunction.TimeBetwnNext(10, this);
            return true;
        }
        /// <summary>
        /// 保存总区数
        /// </summary>
        /// <returns></returns>
        public bool SaveTotalArea()
        {
            if (DeviceType.Contains(DMXDeviceTypeList.DMXWith512DeviceType))
            {
                // The DMX 512 frame always carries intMaxValue zone bytes after the total, and
                // channels not in the list are sent as 0.
                var bytSend = new byte[intMaxValue + 1];
                bytSend[0] = TotalArea;
                // A total of 0 is sent as 1, so the device always gets at least one zone.
                if (bytSend[0] == 0)
                    bytSend[0] = 1;
                for (int i = 1; i <= myLightDimmerList.Count; i++)
                {
                    bytSend[i] = myLightDimmerList[i - 1].ZoneID;
                }
                if (HDLUDP.AddBufToSndList(ref bytSend, 0x1102, SubnetID, DeviceID, true, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                    return false;
            }
            else
            {
                // Frame: subnet, device, total, and then one zone per channel in list order. Three
                // channels make a 6-byte payload, sent with function code 6.
                var bytSend = new byte[myLightDimmerList.Count + 3];
                // This frame repeats the device's own subnet and device ID at the start of the
                // payload.
                bytSend[0] = SubnetID;
                bytSend[1] = DeviceID;
                bytSend[2] = TotalArea;
                if (bytSend[2] == 0)
                    bytSend[2] = 1;
                for (int i = 0; i < myLightDimmerList.Count; i++)
                {
                    bytSend[3 + i] = myLightDimmerList[i].ZoneID;
                }
                if (HDLUDP.AddBufToSndList(ref bytSend, 6, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 读情景
        /// </summary>
        /// <returns></returns>
        public bool ReadSceneInfo(DeviceReadPageDefine PageIndex, byte bytProcess)
        {
            // Does nothing and returns true unless PageIndex is All or GloadScene. For each zone
            // from 1 to TotalArea and each scene from 0 to MaxSceneCount, it reads the name, the
            // run time and the brightness, plus both colour halves on colour-temperature DALI
            // types. It then reads the power-on restore flags and the custom restore scenes.
            if (PageIndex == DeviceReadPageDefine.All || PageIndex == DeviceReadPageDefine.GloadScene)
            {
                byte[] bytSend = null;
                for (byte bytI = 1; bytI <= TotalArea; bytI++)
                {
                    // The scene numbers run from 0 to MaxSceneCount inclusive, so each zone holds
                    // MaxSceneCount + 1 entries, scene 0 included.
                    for (byte bytJ = 0; bytJ <= MaxSceneCount; bytJ++)
                    {
                        // A new LightSceneClass is built on every pass but kept only when no scene
                        // with this zone and number exists. Otherwise the existing scene is reused
                        // and updated in place.
                        var LightSceneClasss = new LightSceneClass(DeviceGuid, ProjectGuid);
                        if (myLightSceneClass.Where(p => p.ZoneID == bytI && p.LoopID == bytJ).Count() > 0)
                            LightSceneClasss = myLightSceneClass.Where(p => p.ZoneID == bytI && p.LoopID == bytJ).FirstOrDefault();
                        else
                        {
                            LightSceneClasss.LoopID = bytJ;
                            LightSceneClasss.ZoneID = bytI;
                            // The scene is added before its fields are read. The hook set by the
                            // collection handler is therefore already in place when the name and
                            // values are stored.
                            myLightSceneClass.Add(LightSceneClasss);
                        }
                        var transformLightZoneClasss = myLightDimmerList.Where(p => p.ZoneID == bytI && p.strRegion != CommonUserControl.ControlCommonCscont.myLanguageList[155].CurrentDisplay).FirstOrDefault();
                        if (transformLightZoneClasss != null)
                            LightSceneClasss.RoomGuid = transformLightZoneClasss.RoomGuid;
                        // DMX 512 scene numbers are sent as 16 bits, so the name in the reply
                        // starts at 28 instead of 27.
                        if (DeviceType.Contains(DMXDeviceTypeList.DMXWith512DeviceType) || DeviceType.Contains(DMXDeviceTypeList.DMXWith512NormalDeviceType))
                        {
                            //读情景名称
                            bytSend = new byte[3];
                            bytSend[0] = bytI;
                            bytSend[1] = Convert.ToByte(bytJ / 256);
                            bytSend[2] = Convert.ToByte(bytJ % 256);
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0xF024, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[1], bytSend[2]))
                            {
                                var bytName = new byte[20];
                                for (int i = 0; i < 20; i++)
                                {
                                    bytName[i] = bytSend[28 + i];
                                }
                                LightSceneClasss.isSaveName = false;
                                // Unlike channel names in ReadChannelRemark, scene names are
                                // stored without Trim.
                                LightSceneClasss.Name = CommonFunction.Byte2String(bytName);
                            }
                            else
                                return false;
                        }
                        else
                        {
                            //读情景名称
                            bytSend = new byte[2];
                            bytSend[0] = bytI;
                            bytSend[1] = bytJ;
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0xF024, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[1]))
                            {
                                var bytName = new byte[20];
                                for (int i = 0; i < 20; i++)
                                {
                                    bytName[i] = bytSend[27 + i];
                                }
                                LightSceneClasss.isSaveName = false;
                                LightSceneClasss.Name = CommonFunction.Byte2String(bytName);
                            }
                            else
                                return false;
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                        if (DeviceType.Contains(DMXDeviceTypeList.DMXWith512DeviceType) || DeviceType.Contains(DMXDeviceTypeList.DMXWith512NormalDeviceType))
                        {
                            bytSend = new byte[3];
                            bytSend[0] = bytI;
                            bytSend[1] = Convert.ToByte(bytJ / 256);
                            bytSend[2] = Convert.ToByte(bytJ % 256);
                            //读情景名运行时间
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0x10FE, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[1], bytSend[2]))
                            {
                                // The DMX run time is reply bytes 28 and 29, high byte first, so 2
                                // and 88 give 600.
                                LightSceneClasss.SceneRunTime = bytSend[28] * 256 + bytSend[29];
                                LightSceneClasss.isSaveSceneRunningTime = false;
                            }
                            else
                                return false;
                            CommonFunction.TimeBetwnNext(10, this);
                            //读情景名灯光亮度数据
                            bytSend = new byte[3];
                            bytSend[0] = bytI;
                            bytSend[1] = Convert.ToByte(bytJ / 256);
                            bytSend[2] = Convert.ToByte(bytJ % 256);
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0x1118, SubnetID, DeviceID, true, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                            {
                                // DMX 512 scenes store a brightness for all intMaxValue channels,
                                // starting at byte 32, without clamping.
                                LightSceneClasss.SceneBrightnessList.Clear();
                                for (int i = 0; i < intMaxValue; i++)
                                {
                                    LightSceneClasss.SceneBrightnessList.Add(bytSend[32 + i]);
                                }
                                LightSceneClasss.isSaveSceneLightBrightness = false;
                            }
                            else
                                return false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                        {
                            bytSend = new byte[2];
                            bytSend[0] = bytI;
                            bytSend[1] = bytJ;
                            //读情景名运行时间
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                            {
                                if (DeviceType.Contains(DimmerDeviceType.DALIDimmerDeviceTypeLists))
                                {
                                    // DALI replies give a one-byte run time at 27 and brightness
                                    // from 28. Other devices give a two-byte run time at 27 and 28
                                    // and brightness from 29.
                                    LightSceneClasss.DALIRunTime = bytSend[27];
                                    LightSceneClasss.SceneBrightnessList.Clear();
                                    // The list always gets MaxChannelCount entries, one per
                                    // channel rather than one per channel of this zone.
                                    // SaveSceneInfo indexes it by position in myLightDimmerList.
                                    for (int i = 0; i < MaxChannelCount; i++)
                                    {
                                        // Devices outside the 255-input list cap each brightness
                                        // at 100.
                                        if (!DMXDeviceTypeList.DMXDeviceTypeWith255InputList.Contains(DeviceType))
                                            if (bytSend[28 + i] > 100)
                                                bytSend[28 + i] = 100;
                                        LightSceneClasss.SceneBrightnessList.Add(bytSend[28 + i]);
                                    }
                                }
                                else
                                {
                                    LightSceneClasss.SceneRunTime = bytSend[27] * 256 + bytSend[28];
                                    LightSceneClasss.isSaveSceneRunningTime = false;
                                    LightSceneClasss.SceneBrightnessList.Clear();
                                    for (int i = 0; i < MaxChannelCount; i++)
                                    {
                                        // The cap writes into the reply buffer before the value is
                                        // added, so a reading of 180 enters the list as 100.
                                        if (!DMXDeviceTypeList.DMXDeviceTypeWith255InputList.Contains(DeviceType))
                                            if (bytSend[29 + i] > 100)
                                                bytSend[29 + i] = 100;
                                        LightSceneClasss.SceneBrightnessList.Add(bytSend[29 + i]);
                                    }
                                }
                                LightSceneClasss.isSaveSceneLightBrightness = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else
                                return false;
                        }
                        //从这里读色温
                        if (DeviceType.Contains(DimmerDeviceType.DALIDimmerDeviceTypeWithColorTemperature))
                        {
                            bytSend = new byte[3];
                            bytSend[0] = bytI;
                            bytSend[1] = bytJ;
                            // Colour temperatures come in two halves of 32 channels each. Half 0
                            // and half 1 together fill 64 entries, two bytes each, high byte
                            // first.
                            bytSend[2] = 0;//0～31路是0，31～63路是1
                            //读情景色温
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0x19DA, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)bytI, (byte)bytJ, 0x00))
                            {
                                // The list is cleared only before the first half, so the second
                                // half is appended after it and the total is 64.
                                LightSceneClasss.SceneColorTemperatureList.Clear();
                                for (int i = 0; i < 32; i++)
                                {
                                    // Each temperature is two bytes from 28, high byte first, so
                                    // bytes 10 and 140 give 2700.
                                    LightSceneClasss.SceneColorTemperatureList.Add(bytSend[28 + i * 2] * 256 + bytSend[29 + i * 2]);
                                }
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else
                                return false;
                            bytSend = new byte[3];
                            bytSend[0] = bytI;
                            bytSend[1] = bytJ;
                            bytSend[2] = 1;//0～31路是0，31～63路是1
                            //读情景色温
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0x19DA, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, (byte)bytI, (byte)bytJ, 0x01))
                            {
                                for (int i = 0; i < 32; i++)
                                {
                                    LightSceneClasss.SceneColorTemperatureList.Add(bytSend[28 + i * 2] * 256 + bytSend[29 + i * 2]);
                                }
                                CommonFunction.TimeBetwnNext(10, this);
                                // isSaveSceneColorTemperature is cleared only after the second
                                // half arrives. A failure between the two halves leaves it set and
                                // returns false.
                                LightSceneClasss.isSaveSceneColorTemperature = false;
                            }
                            else
                                return false;
                        }
                    }
                    // Progress moves from bytProcess up to bytProcess + 10 across the zones. With
                    // 4 zones it reports +2, +5, +7 and +10, using integer division.
                    OnProcess(bytProcess + bytI * 10 / TotalArea);
                }


                // The restore reads run once, after all zones, not once per zone. 61521 is 0xF051
                // in hex, and SaveSceneInfo writes the flags with 61523, which is 0xF053.
                bytSend = null;
                //读上电恢复标志
                if (HDLUDP.AddBufToSndList(ref bytSend, 61521, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    // Entry i is zone i + 1's flag, taken from reply byte 25 + i. With a TotalArea
                    // of 4, bytes 25 to 28 are read.
                    PowerOnRestoreFlag.Clear();
                    for (int i = 0; i < TotalArea; i++)
                    {
                        PowerOnRestoreFlag.Add(bytSend[25 + i]);
                    }
                    isSavePowerOnRestoreFlag = false;
                    CommonFunction.TimeBetwnNext(10, this);

                }
                else
                    return false;
                bytSend = null;


                if (HDLUDP.AddBufToSndList(ref bytSend, 0xF055, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    //读自定义恢复情景
                    CustomRestoreScene.Clear();
                    // When byte 16 of the reply is 0xFF, the restore-scene data starts two bytes
                    // later, at 27 instead of 25.
                    if (bytSend[16] == 0xff)
                    {
                        if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                        {
                            for (int i = 0; i < TotalArea; i++)
                            {
                                // On DMX 512 devices each restore scene is a 16-bit value, high
                                // byte first. Other devices use one byte per zone.
                                CustomRestoreScene.Add(bytSend[27 + 2 * i] * 256 + bytSend[28 + 2 * i]);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < TotalArea; i++)
                            {
                                // With a TotalArea of 3 and byte 16 equal to 0xFF, zones 1 to 3
                                // read bytes 27, 28 and 29.
                                CustomRestoreScene.Add(bytSend[27 + i]);
                            }
                        }
                    }
                    else
                    {
                        if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                        {
                            for (int i = 0; i < TotalArea; i++)
                            {
                                // DMX 512 without the marker: zone 1 reads bytes 25 and 26, so 0
                                // and 12 give scene 12.
                                CustomRestoreScene.Add(bytSend[25 + 2 * i] * 256 + bytSend[26 + 2 * i]);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < TotalArea; i++)
                            {
                                CustomRestoreScene.Add(bytSend[25 + i]);
                            }
                        }
                    }


                    CommonFunction.TimeBetwnNext(10, this);
                    isSaveCustomRestoreScene = false;

                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Walks every stored scene. For each, it writes the name when PageIndex is All or the name
        /// changed, then the run time and brightness, then both colour halves on colour-temperature
        /// DALI types. After the loop it writes the restore flags and the custom restore scenes. It
        /// runs for any PageIndex, and All forces every part to be sent.
        /// </summary>
        public bool SaveSceneInfo(DeviceReadPageDefine PageIndex, byte bytProcess)
        {
            byte[] bytSend = null;
            for (int sceneIndex = 0; sceneIndex < myLightSceneClass.Count; sceneIndex++)
            {
                var myEachLightSceneClass = myLightSceneClass[sceneIndex];
                // Scenes with a zone of 0, or above TotalArea, are skipped and never written.
                if (myEachLightSceneClass.ZoneID <= TotalArea && myEachLightSceneClass.ZoneID >= 1)
                {
                    if (PageIndex == DeviceReadPageDefine.All || myEachLightSceneClass.isSaveName)
                    {
                        if (DeviceType.Contains(DMXDeviceTypeList.DMXWith512DeviceType) || DeviceType.Contains(DMXDeviceTypeList.DMXWith512NormalDeviceType))
                        {
                            bytSend = new byte[23];
                            bytSend[0] = myEachLightSceneClass.ZoneID;
                            bytSend[1] = Convert.ToByte(myEachLightSceneClass.LoopID / 256);
                            bytSend[2] = Convert.ToByte(myEachLightSceneClass.LoopID % 256);
                            byte[] bytchannelRemark = CommonFunction.StringToByte(myEachLightSceneClass.Name);
                            // A name of 20 bytes or fewer is copied whole, and the rest of the
                            // field stays zero. A longer name is cut at 20 bytes.
                            if (bytchannelRemark.Length <= 20)
                                bytchannelRemark.CopyTo(bytSend, 3);
                            else
                                Array.Copy(bytchannelRemark, 0, bytSend, 3, 20);
                            //DMX512保存情景名称
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0xF026, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[1], bytSend[2]))
                            {
                                myEachLightSceneClass.isSaveName = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                                return false;
                        }
                        else
                        {
                            bytSend = new byte[22];
                            bytSend[0] = myEachLightSceneClass.ZoneID;
                            bytSend[1] = Convert.ToByte(myEachLightSceneClass.LoopID);
                            byte[] bytchannelRemark = CommonFunction.StringToByte(myEachLightSceneClass.Name);
                            if (bytchannelRemark.Length <= 20)
                                bytchannelRemark.CopyTo(bytSend, 2);
                            else
                                Array.Copy(bytchannelRemark, 0, bytSend, 2, 20);
                            //保存情景名称
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0xF026, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[1]))
                            {
                                myEachLightSceneClass.isSaveName = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                                return false;
                        }
                    }
                    if (DeviceType.Contains(DMXDeviceTypeList.DMXWith512DeviceType) || DeviceType.Contains(DMXDeviceTypeList.DMXWith512NormalDeviceType))
                    {
                        if (PageIndex == DeviceReadPageDefine.All || myEachLightSceneClass.isSaveSceneRunningTime || myEachLightSceneClass.isSaveSceneLightBrightness)
                        {
                            // The buffer is sized for intMaxValue channels, so it always has room
                            // for any zone's channel count.
                            bytSend = new byte[5 + intMaxValue];
                            bytSend[0] = myEachLightSceneClass.ZoneID;
                            bytSend[1] = Convert.ToByte(myEachLightSceneClass.LoopID / 256);
                            bytSend[2] = Convert.ToByte(myEachLightSceneClass.LoopID % 256);
                            // The run time goes out as two bytes, high byte first. byte.Parse
                            // throws if the run time is above 65535.
                            bytSend[3] = byte.Parse((myEachLightSceneClass.SceneRunTime / 256).ToString());
                            bytSend[4] = byte.Parse((myEachLightSceneClass.SceneRunTime % 256).ToString());
                            int intFormIndex = 0;
                            //分区路号
                            List<byte> myLightDimmerListZoneID = myLightDimmerList.Select(p => p.ZoneID).ToList();
                            // For example, with channels in list order in zones 1, 2 and 1, a zone
                            // 1 scene packs brightness entries 0 and 2 into bytes 5 and 6.
                            for (int channelIndex = 0; channelIndex < myLightDimmerListZoneID.Count; channelIndex++)
                            {
                                if (myLightDimmerListZoneID[channelIndex] == myEachLightSceneClass.ZoneID)
                                {
                                    // The brightness list is indexed by the channel's position in
                                    // myLightDimmerList. Only channels in this scene's zone are
                                    // packed, one after another, from byte 5.
                                    bytSend[5 + intFormIndex] = Convert.ToByte(myEachLightSceneClass.SceneBrightnessList[channelIndex]);
                                    intFormIndex++;
                                }
                            }
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0x111A, SubnetID, DeviceID, true, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                            {
                                myEachLightSceneClass.isSaveSceneLightBrightness = false;
                                myEachLightSceneClass.isSaveSceneRunningTime = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                                return false;
                        }
                    }
                    else
                    {
                        if (PageIndex == DeviceReadPageDefine.All || myEachLightSceneClass.isSaveSceneRunningTime || myEachLightSceneClass.isSaveSceneLightBrightness)
                        {
                            // Non-DALI frames are zone, scene, two run-time bytes and then
                            // brightness. The intMaxValue-sized tail leaves zero bytes after this
                            // zone's channels.
                            bytSend = new byte[4 + intMaxValue];
                            if (DeviceType.Contains(DimmerDeviceType.DALIDimmerDeviceTypeLists))
                            {
                                // DALI scenes carry a one-byte run time instead of two, so the
                                // channel data starts at 3 instead of 4.
                                bytSend = new byte[3 + MaxChannelCount];
                            }
                            bytSend[0] = myEachLightSceneClass.ZoneID;
                            bytSend[1] = Convert.ToByte(myEachLightSceneClass.LoopID);
                            if (DeviceType.Contains(DimmerDeviceType.DALIDimmerDeviceTypeLists))
                            {
                                bytSend[2] = myEachLightSceneClass.DALIRunTime;
                                int intFormIndex = 0;
                                //分区路号
                                List<byte> myLightDimmerListZoneID = myLightDimmerList.Select(p => p.ZoneID).ToList();
                                for (int channelIndex = 0; channelIndex < myLightDimmerListZoneID.Count; channelIndex++)
                                {
                                    if (myLightDimmerListZoneID[channelIndex] == myEachLightSceneClass.ZoneID)
                                    {
                                        bytSend[3 + intFormIndex] = Convert.ToByte(myEachLightSceneClass.SceneBrightnessList[channelIndex]);
                                        intFormIndex++;
                                    }
                                }
                            }
                            else
                            {
                                bytSend[2] = byte.Parse((myEachLightSceneClass.SceneRunTime / 256).ToString());
                                bytSend[3] = byte.Parse((myEachLightSceneClass.SceneRunTime % 256).ToString());
                                int intFormIndex = 0;
                                //分区路号
                                List<byte> myLightDimmerListZoneID = myLightDimmerList.Select(p => p.ZoneID).ToList();
                                for (int channelIndex = 0; channelIndex < myLightDimmerListZoneID.Count; channelIndex++)
                                {
                                    if (myLightDimmerListZoneID[channelIndex] == myEachLightSceneClass.ZoneID)
                                    {
                                        bytSend[4 + intFormIndex] = Convert.ToByte(myEachLightSceneClass.SceneBrightnessList[channelIndex]);
                                        intFormIndex++;
                                    }
                                }
                            }

                            // Function code 8 writes the same run time and brightness that the
                            // code 0 request in ReadSceneInfo returns.
                            if (HDLUDP.AddBufToSndList(ref bytSend, 8, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                            {
                                myEachLightSceneClass.isSaveSceneLightBrightness = false;
                                myEachLightSceneClass.isSaveSceneRunningTime = false;
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                                return false;
                        }
                    }
                    if (DeviceType.Contains(DimmerDeviceType.DALIDimmerDeviceTypeWithColorTemperature))
                    {
                        if (PageIndex == DeviceReadPageDefine.All || myEachLightSceneClass.isSaveSceneColorTemperature)
                        {
                            // The length is 3 header bytes plus 32 channels times two bytes, which
                            // makes 67. SceneColorTemperatureList must hold 64 entries before this
                            // runs.
                            bytSend = new byte[67];//前面000～031路，后面032～063路
                            bytSend[0] = myEachLightSceneClass.ZoneID;
                            bytSend[1] = (byte)myEachLightSceneClass.LoopID;
                            bytSend[2] = 0x00;//0～31路是0，31～63路是1
                            for (int intI = 0; intI < 32; intI++)
                            {
                                bytSend[3 + intI * 2] = Convert.ToByte(myEachLightSceneClass.SceneColorTemperatureList[intI] / 256);
                                bytSend[4 + intI * 2] = Convert.ToByte(myEachLightSceneClass.SceneColorTemperatureList[intI] % 256);
                            }
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0x19DC, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, myEachLightSceneClass.ZoneID, (byte)myEachLightSceneClass.LoopID, 0x00))
                            {
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else
                                return false;
                            bytSend = new byte[67];//前面000～031路，后面032～063路
                            bytSend[0] = myEachLightSceneClass.ZoneID;
                            bytSend[1] = (byte)myEachLightSceneClass.LoopID;
                            bytSend[2] = 0x01;//0～31路是0，31～63路是1
                            for (int intI = 0; intI < 32; intI++)
                            {
                                bytSend[3 + intI * 2] = Convert.ToByte(myEachLightSceneClass.SceneColorTemperatureList[32 + intI] / 256);
                                bytSend[4 + intI * 2] = Convert.ToByte(myEachLightSceneClass.SceneColorTemperatureList[32 + intI] % 256);
                            }
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0x19DC, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, myEachLightSceneClass.ZoneID, (byte)myEachLightSceneClass.LoopID, 0x01))
                            {
                                myEachLightSceneClass.isSaveSceneColorTemperature = false;
                                // The pause after the second half is 50, longer than the 20 used
                                // after the other writes.
                                CommonFunction.TimeBetwnNext(50, this);
                            }
                            else
                                return false;
                        }
                    }
                }
                // Progress is spread over the scene list, so it goes from bytProcess up to just
                // under bytProcess + 10.
                OnProcess(bytProcess + sceneIndex * 10 / myLightSceneClass.Count);
            }
            // The restore flags are padded or cut to TotalArea bytes. With 4 zones and 2 stored
            // flags, the frame is flag 1, flag 2, 0, 0.
            if (PageIndex == DeviceReadPageDefine.All || isSavePowerOnRestoreFlag)
            {
                // Zones with no stored flag are sent as 0.
                var bytFlage = new byte[TotalArea];
                for (int i = 0; i < TotalArea; i++)
                {
                    if (PowerOnRestoreFlag.Count > i)
                        bytFlage[i] = PowerOnRestoreFlag[i];
                }
                if (HDLUDP.AddBufToSndList(ref bytFlage, 61523, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    isSavePowerOnRestoreFlag = false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                    return false;
                bytFlage = null;
            }
            if (PageIndex == DeviceReadPageDefine.All || isSaveCustomRestoreScene)
            {
                bool blBig = false;
                if (DeviceType.Contains(DMXDeviceTypeList.DMXWith512DeviceType))
                {
                    // DMX 512 sends two bytes per zone, high byte first, so scene 300 goes out as
                    // 1, 44. From 34 zones, 68 bytes, the blBig flag below becomes true.
                    bytSend = new byte[TotalArea * 2];
                    for (int i = 0; i < TotalArea; i++)
                    {
                        if (CustomRestoreScene.Count > i)
                        {
                            bytSend[2 * i] = Convert.ToByte(CustomRestoreScene[i] / 256);
                            bytSend[2 * i + 1] = Convert.ToByte(CustomRestoreScene[i] % 256);
                        }
                    }
                }
                else
                {
                    // Only one byte is sent per zone here, so a restore scene above 255 keeps only
                    // its low byte.
                    bytSend = new byte[TotalArea];
                    for (int i = 0; i < TotalArea; i++)
                    {
                        if (CustomRestoreScene.Count > i)
                            bytSend[i] = (byte)CustomRestoreScene[i];
                    }
                }

                // The flag passed with the frame is set only when the payload exceeds 67 bytes.
                if (bytSend.Length > 67)
                    blBig = true;
                if (HDLUDP.AddBufToSndList(ref bytSend, 61527, SubnetID, DeviceID, blBig, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    CommonFunction.TimeBetwnNext(20, this);
                    isSaveCustomRestoreScene = false;
                }
                else
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Does nothing unless PageIndex is All or GloadSequence. For each zone it settles how many
        /// sequences to read, then reads the name, configuration and steps of each enabled one. It
        /// then resets stored sequences numbered above that count.
        /// </summary>
        public bool ReadSequenInfo(DeviceReadPageDefine PageIndex, byte bytProcess)
        {
            if (PageIndex == DeviceReadPageDefine.All || PageIndex == DeviceReadPageDefine.GloadSequence)
            {
                byte[] bytSend = null;
                for (byte intI = 1; intI <= TotalArea; intI++)
                {
                    // intZoneLightCount defaults to 2, and an empty StrIsSequence makes every
                    // sequence count as enabled. zoneID only matters in the one-sequence dimmer
                    // branch.
                    byte intZoneLightCount = 2;
                    string StrIsSequence = "";
                    byte zoneID = 1;
                    // These device types report how many sequences each zone holds and which ones
                    // are enabled. Every other type uses the fixed count of 2, or the count set
                    // below.
                    if (DMXDeviceTypeList.DMXHas99SerialDeviceTypeLists.Contains(DeviceType) || DimmerDeviceType.DimmerModuleOldHighPerfoMance.Contains(DeviceType))
                    {
                        bytSend = new byte[1] { intI };//分区ID
                        if (HDLUDP.AddBufToSndList(ref bytSend, 0xF067, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                        {
                            StrIsSequence = "";
                            // Reply byte 26 is this zone's sequence count, and the enable bitmap
                            // starts at byte 27.
                            intZoneLightCount = bytSend[26];
                            // One bit is read per sequence, so the byte count is rounded up: 10
                            // sequences need 2 bytes.
                            int intCount = intZoneLightCount, intLen = intCount / 8;
                            if (intCount % 8 != 0) intLen += 1;
                            byte[] bytSequence = new byte[intLen];
                            Array.Copy(bytSend, 27, bytSequence, 0, intLen);
                            for (int i = 0; i < intLen; i++)
                            {
                                // A byte of 5 becomes the text 101 and is taken as 00000101. Read
                                // from the right, StrIsSequence starts 1, 0, 1, so sequences 1 and
                                // 3 are enabled.
                                string strTemp = CommonFunction.AddLeftZero(Convert.ToString(bytSequence[i], 2), 8);
                                // The bits are appended from least significant to most, so
                                // character i of StrIsSequence is bit i of the bitmap, counting
                                // byte by byte.
                                for (int j = 7; j >= 0; j--)
                                {
                                    string strBit = strTemp.Substring(j, 1);
                                    StrIsSequence += strBit;
                                }
                            }
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else
                            return false;
                    }
                    else if (DimmerDeviceType.DimmerModuleWithOneSequence.Contains(DeviceType))
                    {
                        if (HDLUDP.AddBufToSndList(ref bytSend, 28, SubnetID, DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {

                            // This device reports a single zone, and only that zone's sequences
                            // are read. Every other zone is skipped.
                            zoneID = bytSend[25];
                            // Non-0-10V types in this list read 6 sequences, while 0-10V types
                            // keep the default of 2.
                            if (!DimmerDeviceType.Dimmer010V.Contains(DeviceType))
                            {
                                intZoneLightCount = 6;
                            }
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        // If the query fails, zoneID stays 1, so only zone 1 is read.
                        if (intI != zoneID)
                            continue;
                    }
                    // Sequence numbers on the wire are bytI + 1, so a count of 6 reads sequences 1
                    // to 6.
                    for (byte bytI = 0; bytI < intZoneLightCount; bytI++)
                    {
                        var LightSequenceClasss = new LightSequenceClass(DeviceGuid, ProjectGuid);
                        // Sequence LoopIDs start at 1, unlike scene numbers, which include 0.
                        if (myLightSequenceClass.Where(p => p.ZoneID == intI && p.LoopID == bytI + 1).Count() > 0)
                            LightSequenceClasss = myLightSequenceClass.Where(p => p.ZoneID == intI && p.LoopID == bytI + 1).FirstOrDefault();
                        else
                        {
                            // New entries start in mode 4, the same value used for reset or unset
                            // entries below.
                            LightSequenceClasss.SequenMode = 4;
                            LightSequenceClasss.ZoneID = intI;
                            LightSequenceClasss.LoopID = bytI + 1;
                            myLightSequenceClass.Add(LightSequenceClasss);
                        }
                        // A "0" bit means the sequence is off, and it is skipped without a read.
                        // An empty string, or a position past its end, counts as enabled.
                        if (StrIsSequence != "" && StrIsSequence.Length > bytI && StrIsSequence.Substring(bytI, 1) == "0")
                        {
                        }
                        else
                        {
                            // Only sequences that pass the bitmap are marked enabled. A sequence
                            // whose bit is "0" keeps whatever FunctionEnable it already had.
                            LightSequenceClasss.FunctionEnable = 1;
                            var transformLightZoneClasss = myLightDimmerList.Where(p => p.ZoneID == intI && p.strRegion != CommonUserControl.ControlCommonCscont.myLanguageList[155].CurrentDisplay).FirstOrDefault();
                            if (transformLightZoneClasss != null)
                                LightSequenceClasss.RoomGuid = transformLightZoneClasss.RoomGuid;
                            bytSend = new byte[2];
                            bytSend[0] = intI;
                            bytSend[1] = (byte)(bytI + 1);
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0xF028, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, intI, (byte)(bytI + 1), false))
                            {
                                byte[] bytSequeName = new byte[20];
                                for (int i = 0; i < 20; i++)
                                {
                                    bytSequeName[i] = bytSend[27 + i];
                                }
                                LightSequenceClasss.Name = CommonFunction.Byte2String(bytSequeName);
                                LightSequenceClasss.isSaveName = false;
                            }
                            else
                                return false;
                            CommonFunction.TimeBetwnNext(10, this);
                            bytSend = new byte[2];
                            //序列类型 总步数 运行次数
                            bytSend[0] = intI;
                            bytSend[1] = (byte)(bytI + 1);
                            if (HDLUDP.AddBufToSndList(ref bytSend, 18, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, intI, (byte)(bytI + 1), false))
                            {
                                // Reply bytes 27 to 29 are the mode, the total step count and the
                                // run count, in that order.
                                LightSequenceClasss.SequenMode = bytSend[27];
                                LightSequenceClasss.TotalStepCount = bytSend[28];
                                LightSequenceClasss.RunTimes = bytSend[29];
                                LightSequenceClasss.isSaveSequenConfig = false;
                                byte bytSeqCount = 99;
                                // A step count above 99, or 255, is treated as no steps. This
                                // keeps the step loop below from issuing up to 255 requests.
                                if (LightSequenceClasss.TotalStepCount > bytSeqCount || LightSequenceClasss.TotalStepCount == 255)
                                    LightSequenceClasss.TotalStepCount = 0;
                                // A mode of 255 is replaced with the default mode 4.
                                if (LightSequenceClasss.SequenMode == 255)
                                    LightSequenceClasss.SequenMode = 0x04;
                                CommonFunction.TimeBetwnNext(10, this);
                                // The step list is rebuilt from scratch on each read, so stored
                                // steps beyond the device's count are dropped.
                                LightSequenceClasss.mySequenStepSetting.Clear();
                                /*读取总步数*/
                                for (byte bytJ = 1; bytJ <= LightSequenceClasss.TotalStepCount; bytJ++)
                                {
                                    bytSend = new byte[3];
                                    bytSend[0] = intI;
                                    bytSend[1] = (byte)(bytI + 1);
                                    bytSend[2] = bytJ;
                                    // Each step request is zone, sequence and step, and the reply
                                    // is tied to it by all three values.
                                    if (HDLUDP.AddBufToSndList(ref bytSend, 20, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bytSend[0], bytSend[1], bytSend[2]))
                                    {
                                        var mySequenStepSetting = new LightSequenceClass.SequenStepSetting();
                                        mySequenStepSetting.SequenStepID = bytJ;
                                        if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType) || DMXDeviceTypeList.DMXWith512NormalDeviceType.Contains(DeviceType))
                                        {
                                            // DMX 512 devices send the step's scene as 16 bits,
                                            // high byte first, and the run time follows two bytes
                                            // later.
                                            int intSceneID = bytSend[28] * 256 + bytSend[29];
                                            // A scene number past MaxSceneCount is stored as 0.
                                            if (intSceneID > MaxSceneCount)
                                                intSceneID = 0;
                                            mySequenStepSetting.SequenStepID = bytJ;
                                            mySequenStepSetting.intRunTime = bytSend[30] * 256 + bytSend[31];
                                            mySequenStepSetting.StepSenceID = intSceneID;
                                        }
                                        else
                                        {
                                            byte intSceneID = bytSend[28];
                                            if (intSceneID > MaxSceneCount)
                                                intSceneID = 0;
                                            mySequenStepSetting.StepSenceID = intSceneID;
                                            // Non-DMX steps hold the scene at 28 and the run time
                                            // at 29 and 30, high byte first, so 0 and 50 give 50.
                                            // A scene of 120 with a MaxSceneCount of 12 is stored
                                            // as 0.
                                            mySequenStepSetting.intRunTime = bytSend[29] * 256 + bytSend[30];
                                        }
                                        LightSequenceClasss.mySequenStepSetting.Add(mySequenStepSetting);
                                        CommonFunction.TimeBetwnNext(10, this);
                                    }
                                    else
                                        return false;
                                }
                            }
                        }
                    }
                    // Sequences stored above the count the device reports are reset to disabled
                    // and empty. They are marked unchanged so that saving does not write them
                    // back.
                    foreach (LightSequenceClass sequence in myLightSequenceClass)
                    {
                        if (sequence.ZoneID == intI && sequence.LoopID > intZoneLightCount)
                        {
                            sequence.SequenMode = 4;
                            sequence.FunctionEnable = 0;
                            sequence.Name = "";
                            sequence.mySequenStepSetting.Clear();
                            sequence.isSaveSequenConfig = false;
                            sequence.isSaveName = false;
                        }
                    }
                    // Progress runs from bytProcess to bytProcess + 10 over the zones. With 3
                    // zones it reports +3, +6 and +10.
                    OnProcess(bytProcess + intI * 10 / TotalArea);
                }
            }
            return true;
        }

        /// <summary>
        /// 保存序列
        /// </summary>
        /// <returns></returns>
        public bool SaveSequenInfo(DeviceReadPageDefine PageIndex, byte bytProcess)
        {
            // First, on DMX 99-sequence and old high-performance types, each zone's device count
            // is compared with the highest enabled LoopID, and missing slots are created. Then
            // every stored sequence within range is written: name, configuration, then steps.
            byte[] bytSend = null;
            for (byte intI = 1; intI <= TotalArea; intI++)
            {
                if (DMXDeviceTypeList.DMXHas99SerialDeviceTypeLists.Contains(DeviceType) || DimmerDeviceType.DimmerModuleOldHighPerfoMance.Contains(DeviceType))
                {
                    byte intZoneLightCount = 2;
                    bytSend = new byte[1] { intI };
                    if (HDLUDP.AddBufToSndList(ref bytSend, 0xF067, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        intZoneLightCount = bytSend[26];
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                        return false;
                    //找出相同分区号最大的序列ID
                    int myMaxZoneLoop = myLightSequenceClass.Where(p => p.ZoneID == intI).Count();
                    // The count check keeps Max from running on a zone with no sequences.
                    // DefaultIfEmpty(0) covers a zone whose sequences are all disabled, giving 0.
                    if (myMaxZoneLoop > 0)
                        myMaxZoneLoop = myLightSequenceClass.Where(p => p.ZoneID == intI && p.FunctionEnable == 1).Select(p => p.LoopID).DefaultIfEmpty(0).Max();
                    // Slots between the device's current count and the highest enabled LoopID are
                    // created one at a time. Each new slot is then given a zeroed configuration
                    // frame.
                    if (myMaxZoneLoop > intZoneLightCount)
                    {
                        // Example: the device reports 2 and LoopID 5 is enabled. Slots 3, 4 and 5
                        // are created with 0xF069, each followed by a 5-byte code 24 frame of
                        // zone, slot and three zeros.
                        for (int i = 0; i < myMaxZoneLoop - intZoneLightCount; i++)
                        {
                            bytSend = new byte[2];
                            bytSend[0] = intI;
                            byte curLoop = Convert.ToByte(intZoneLightCount + 1 + i);
                            bytSend[1] = curLoop;
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0xF069, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                            {
                                CommonFunction.TimeBetwnNext(20, this);
                                bytSend = new byte[5];
                                bytSend[0] = intI;
                                bytSend[1] = curLoop;
                                if (HDLUDP.AddBufToSndList(ref bytSend, 24, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                                {
                                    CommonFunction.TimeBetwnNext(20, this);
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                    }
                }
            }
            foreach (LightSequenceClass myEachLightSequenceClass in myLightSequenceClass)
            {
                // Sequences whose zone is above TotalArea are skipped, but the progress call below
                // still runs for them.
                if (myEachLightSequenceClass.ZoneID <= TotalArea)
                {
                    if (DMXDeviceTypeList.DMXHas99SerialDeviceTypeLists.Contains(DeviceType) || DimmerDeviceType.DimmerModuleOldHighPerfoMance.Contains(DeviceType))
                    {
                        // On these types, disabled sequences are never written.
                        if (myEachLightSequenceClass.FunctionEnable != 1)
                            continue;
                    }
                    if (PageIndex == DeviceReadPageDefine.All || myEachLightSequenceClass.isSaveName)
                    {
                        byte[] bytSequeName = CommonFunction.StringToByte(myEachLightSequenceClass.Name);
                        //联动，型号，序列
                        bytSend = new byte[22];
                        bytSend[0] = myEachLightSequenceClass.ZoneID;
                        bytSend[1] = (byte)myEachLightSequenceClass.LoopID;
                        if (bytSequeName.Length > 20)
                            Array.Copy(bytSequeName, 0, bytSend, 2, 20);
                        else
                            Array.Copy(bytSequeName, 0, bytSend, 2, bytSequeName.Length);
                        if (HDLUDP.AddBufToSndList(ref bytSend, 0xF030, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                            myEachLightSequenceClass.isSaveName = false;
                        }
                        else
                            return false;
                    }
                    if (PageIndex == DeviceReadPageDefine.All || myEachLightSequenceClass.isSaveSequenConfig)
                    {
                        // The configuration frame mirrors the code 18 read: mode, total steps and
                        // run count after zone and sequence. Code 24 writes it.
                        bytSend = new byte[5];
                        bytSend[0] = myEachLightSequenceClass.ZoneID;
                        bytSend[1] = (byte)myEachLightSequenceClass.LoopID;
                        bytSend[2] = myEachLightSequenceClass.SequenMode;
                        bytSend[3] = myEachLightSequenceClass.TotalStepCount;
                        bytSend[4] = myEachLightSequenceClass.RunTimes;
                        if (HDLUDP.AddBufToSndList(ref bytSend, 24, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                            myEachLightSequenceClass.isSaveSequenConfig = false;
                        }
                        else
                            return false;
                    }
                    for (int stepIndex = 0; stepIndex < myEachLightSequenceClass.mySequenStepSetting.Count; stepIndex++)
                    {
                        if (PageIndex == DeviceReadPageDefine.All || myEachLightSequenceClass.mySequenStepSetting[stepIndex].isSaveSequenStepSetting)
                        {
                            bytSend = new byte[6];
                            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType) || DMXDeviceTypeList.DMXWith512NormalDeviceType.Contains(DeviceType))
                            {
                                bytSend = new byte[7];
                                bytSend[0] = myEachLightSequenceClass.ZoneID;
                                bytSend[1] = (byte)myEachLightSequenceClass.LoopID;
                                bytSend[2] = myEachLightSequenceClass.mySequenStepSetting[stepIndex].SequenStepID;
                                // DMX 512 step frames carry the scene in two bytes, so scene 257
                                // goes out as 1, 1, and the run time follows at bytes 5 and 6.
                                bytSend[3] = Convert.ToByte(myEachLightSequenceClass.mySequenStepSetting[stepIndex].StepSenceID / 256);
                                bytSend[4] = Convert.ToByte(myEachLightSequenceClass.mySequenStepSetting[stepIndex].StepSenceID % 256);
                                bytSend[5] = Convert.ToByte(myEachLightSequenceClass.mySequenStepSetting[stepIndex].intRunTime / 256);
                                bytSend[6] = Convert.ToByte(myEachLightSequenceClass.mySequenStepSetting[stepIndex].intRunTime % 256);
                            }
                            else
                            {
                                bytSend = new byte[6];
                                bytSend[0] = myEachLightSequenceClass.ZoneID;
                                bytSend[1] = (byte)myEachLightSequenceClass.LoopID;
                                bytSend[2] = myEachLightSequenceClass.mySequenStepSetting[stepIndex].SequenStepID;
                                // Other types send a one-byte scene, and Convert.ToByte throws if
                                // StepSenceID is above 255. A run time of 600 goes out as 2, 88.
                                bytSend[3] = Convert.ToByte(myEachLightSequenceClass.mySequenStepSetting[stepIndex].StepSenceID);
                                bytSend[4] = Convert.ToByte(myEachLightSequenceClass.mySequenStepSetting[stepIndex].intRunTime / 256);
                                bytSend[5] = Convert.ToByte(myEachLightSequenceClass.mySequenStepSetting[stepIndex].intRunTime % 256);
                            }
                            // 0x16 is 22 in decimal, the write code for steps that ReadSequenInfo
                            // reads with code 20.
                            if (HDLUDP.AddBufToSndList(ref bytSend, 0x16, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                            {
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }
                    }

                }
                // Progress here uses LoopID rather than the list position, so the value can go up
                // and down while the list is walked.
                OnProcess(bytProcess + myEachLightSequenceClass.LoopID * 10 / myLightSequenceClass.Count);
            }
            return true;
        }
    }
}
