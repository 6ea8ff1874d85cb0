/*
 * Reads and writes a gateway device's own settings over HDLUDP request/response exchanges, on top
 * of the common panel settings handled by PanelBasic. ReadDeviceConfig and SaveDeviceConfig each
 * run the base common step first. They then work through sections chosen by the requested page and
 * by whether DeviceType appears in the GatewayDeviceTypeList arrays, report progress through
 * OnProcess, and return false at the first exchange that fails. Reads fill the properties and
 * clear the matching isSave flags. Saves send a section only on AllInfo or when its flag is set,
 * then clear that flag. The two observable collections feed their changes into
 * NotifyPropertyChanged so edits to lists and blocks reach listeners.
 */
using System;
using System.Linq;
using HDLDPSConfig.Networks;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace DeviceCommon
{
    [Serializable]
    public class GatewayStruct : PanelBasic
    {
        /// <summary>
        /// Filled by ReadDeviceConfig with one block per BlockID 0-15; a block already present with
        /// that BlockID is reused rather than added twice.
        /// </summary>
        public ObservableCollection<NetworkBlock> MyBlocks = new ObservableCollection<NetworkBlock>();      
        /// <summary>
        /// A read leaves exactly four 16-bit addresses here; the save path copies them into its
        /// payload only when the count is exactly four.
        /// </summary>
        public ObservableCollection<int> myRemoteAddressList = new ObservableCollection<int>();
        /// <summary>
        /// The handlers are attached at construction, so items added later, including those added
        /// by reads, raise notifications.
        /// </summary>
        public GatewayStruct()
        {
            MyBlocks.CollectionChanged += MyBlocks_CollectionChanged;
            myRemoteAddressList.CollectionChanged += MyRemoteAddressList_CollectionChanged;
        }
        private void MyRemoteAddressList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged(myRemoteAddressList, "myRemoteAddressList");
        }
        /// <summary>
        /// Only Add actions subscribe to the new blocks' PropertyChanged, so edits inside a block
        /// surface as a MyBlocks change; every action, Add or not, ends with the notification
        /// below.
        /// </summary>
        private void MyBlocks_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)             
            {
                foreach (var newItem in e.NewItems)
                {
                    if ((newItem != null)&& (newItem is NetworkBlock))
                    {
                        ((newItem as NetworkBlock)).PropertyChanged += MyBlocksItem_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }
        private void MyBlocksItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {           
            NotifyPropertyChanged(sender, "MyBlocks");
        }

        /// <summary>
        /// JsonProperty makes this private field part of the JSON output, so serialized data
        /// carries the fixed marker exposed read-only below.
        /// </summary>
        [JsonProperty]
        private string _GatewayStructJsonMark = "GatewayStruct";
        public string GatewayStructJsonMark
        {
            get { return _GatewayStructJsonMark; }
        }

        /// <summary>
        /// Filled from byte 26 of the 5815 reply and written back as a one-byte payload with 5817.
        /// </summary>
        private byte _RemoteControlWays;
        public byte RemoteControlWays
        {
            get { return _RemoteControlWays; }
            set { _RemoteControlWays = value; NotifyPropertyChanged(_RemoteControlWays, "RemoteControlWays"); }
        }

        /// <summary>
        /// Together with BusPassSubnetID this forms the two-byte payload saved with 7496; after a
        /// read, a value above 1 is reset to 0.
        /// </summary>
        private byte _MeshOrBridging;
        public byte MeshOrBridging
        {
            get { return _MeshOrBridging; }
            set { _MeshOrBridging = (byte)value; NotifyPropertyChanged(_RemoteControlWays, "SubnetIDFilter"); }
        }

        private byte _BusPassSubnetID;
        public byte BusPassSubnetID
        {
            get { return _BusPassSubnetID; }
            set { _BusPassSubnetID = (byte)value; NotifyPropertyChanged(_RemoteControlWays, "SubnetIDFilter"); }
        }

        /// <summary>
        /// Dirty flags: on a save other than AllInfo, a section is sent only when its flag is true.
        /// A successful read or save clears the flag, except when a read had to correct the filter
        /// values, which sets isSaveSubnetIDFilter so the corrected values get written.
        /// </summary>
        public bool isSaveSubnetIDFilter { get; set; }
        public bool isSaveRemoteControlWays { get; set; }
        public bool isSaveRemoteAddressList { get; set; }

        /// <summary>
        /// Returns true only if every exchange selected by PageIndex and DeviceType succeeds;
        /// skipped sections still move progress forward, which ends at 100.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            if (!ReadDeviceBasciCommonConfig(PageIndex)) return false;
            OnProcess(1);
            byte[] buffer = null;
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.GatewayBasic)
            {
                // Network info is re-read for AllInfo, on a refresh of the basic page, or when it
                // has not been read yet.
                if (PageIndex == DeviceReadPageDefine.AllInfo || (PageIndex == DeviceReadPageDefine.GatewayBasic && isRefresh) || PageIndex == DeviceReadPageDefine.GatewayBasic && !isReadNetworkInfo)
                {
                    if (!ReadNetworkInfo()) return false;
                }

                OnProcess(5);
                if (!ReadRemoteProjectInfo()) return false;
                OnProcess(10);
                if (!ReadRemoteServerInfo()) return false;
                if (GatewayDeviceTypeList.IPModuleWithNewMqttServerSet.Contains(DeviceType))
                {
                    if (!ReadMqttServerAdr()) return false;
                    ReadMQTTStatus();
                }
                if (GatewayDeviceTypeList.RFIpModuleDeviceType.Contains(DeviceType))
                {
                    buffer = null;
                    // The reply fields begin at byte 25: status; the SSID low byte first at 27-28
                    // (0x34 and 0x12 give 0x1234); gateway subnet and device IDs; band; frequency;
                    // then 16 password bytes from byte 33.
                    if (HDLUDP.AddBufToSndList(ref buffer, 7476, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        WirelessStatus = buffer[25];
                        WirelessSSID = (buffer[28] * 256) + buffer[27];
                        WirelessGateWaySubnetID = buffer[29];
                        WirelessGateWayDeviceID = buffer[30];
                        WirelessBand = buffer[31];
                        WirelessFrequency = buffer[32];
                        WirelessPassword.Clear();
                        for (int j = 0; j < 16; j++)
                            WirelessPassword.Add(buffer[33 + j]);
                        CommonFunction.TimeBetwnNext(10, this);
                        // The local values now match the device, so no wireless frequency save is
                        // pending.
                        isSaveWirelessFrequencyConfig = false;
                    }
                    else return false;
                }
             }
             OnProcess(15);
             if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.GatewayFilter)
              {
                if (GatewayDeviceTypeList.IPModuleHasBlockDeviceType.Contains(DeviceType))
                {
                    // Each block is read into an existing or new NetworkBlock. A new one is added
                    // only after its read succeeds, so a failed read leaves no partial entry, and
                    // progress runs from 20 to 35.
                    for (byte i = 0; i < 16; i++)
                    {
                        bool isNew = true;
                        NetworkBlock TempMyNetworkBlock = null;
                        if ((MyBlocks.Count > 0) && (MyBlocks.Where(p => p.BlockID == i).Count() > 0))
                        {
                            TempMyNetworkBlock = MyBlocks.Where(p => p.BlockID == i).FirstOrDefault();
                            isNew = false;
                        }
                        else
                        {
                            TempMyNetworkBlock = new NetworkBlock();
                            TempMyNetworkBlock.BlockID = i;
                        }

                        if (TempMyNetworkBlock.ReadRfBlockSetupInformation(SubnetID, DeviceID, DeviceIP, this))
                        {
                            if (isNew) MyBlocks.Add(TempMyNetworkBlock);
                        }
                        else return false;
                        OnProcess(20+i);
                    }
                }

                if (GatewayDeviceTypeList.RFIpModuleDeviceType.Contains(DeviceType))
                {
                    buffer = null;
                    if (HDLUDP.AddBufToSndList(ref buffer, 7494, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        MeshOrBridging = buffer[25];
                        BusPassSubnetID = buffer[26];
                        // Out-of-range values are corrected locally and flagged for saving; for
                        // example, a reply of 3 and 0 becomes 0 and 1 with isSaveSubnetIDFilter
                        // true.
                        if ((MeshOrBridging > 1) || (BusPassSubnetID == 0))
                        {
                            if (MeshOrBridging > 1) MeshOrBridging = 0;
                            if (BusPassSubnetID == 0) BusPassSubnetID = 1;
                            isSaveSubnetIDFilter = true;
                        }
                        else isSaveSubnetIDFilter = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
             }
             OnProcess(40);
             // The remote-control section needs both a device type with button settings and either
             // the AllInfo or the remote-control page.
             if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
              { 
                if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.GatewayRemoteControl)
                {
                    buffer = null;
                    if (HDLUDP.AddBufToSndList(ref buffer, 5815, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        RemoteControlWays = buffer[26];
                        isSaveRemoteControlWays = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                    OnProcess(41);
                    buffer = null;
                    if (HDLUDP.AddBufToSndList(ref buffer, 57360, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        myRemoteAddressList.Clear();
                        for (int i = 0; i < 4; i++)
                        {
                            // Addresses are high byte first from byte 28: address i takes byte
                            // 28+2i as high and 29+2i as low, so bytes 0x01 and 0x02 give 258.
                            int j = buffer[28 + 2 * i] * 256 + buffer[29 + 2 * i];
                            myRemoteAddressList.Add(j);
                        }
                        isSaveRemoteAddressList = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;                    
                    OnProcess(42);
                    for (byte i = 0; i < 4; i++)
                    {
                        if (!ReadButtonMode(i)) return false;
                        OnProcess(43+i);
                    }
                    for (byte i = 0; i < 4; i++)
                    {
                        if (!ReadButtonDimmingEnableAndDimmingMemoryEnable(i)) return false;
                        OnProcess(47 + i);
                    }

                    if (!ReadButtonRemark(50)) return false;

                    for (byte i = 0; i < myButtonList.Count; i++)
                    {
                        ButtonBasic myButton = myButtonList[i];
                        // On AllInfo every button's targets are read; otherwise only buttons whose
                        // Mode is in WirelessRemoteValidMode, and in both cases only for devices
                        // added by online search.
                        if ((PageIndex == DeviceReadPageDefine.AllInfo) || (WirelessRemoteValidMode.Contains(myButton.Mode)))
                        {
                            if (DeviceAddType == CommonEnum.DeviceAddType.OnlineSearch)
                            {
                                if (!myButton.ReadTargets(this)) return false;
                            }
                            // Progress spans 50 up to just under 60; with four buttons, i = 3
                            // gives 50 + 30/4 = 57 by integer division.
                            OnProcess(50 + i * 10 / myButtonList.Count);
                        }
                    }
                }
             }
             if (!ReadDeviceRemarkAddSetReadPages(PageIndex)) return false;
             OnProcess(100);
             return true;
        }

        /// <summary>
        /// The boolean result of the read is discarded, so the caller gets no report of a failure.
        /// </summary>
        public void ReadGatewayDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        /// <summary>
        /// Mirrors ReadDeviceConfig section by section. Network info is saved last, and
        /// isDeviceInfoChanged is cleared only after every selected section has succeeded.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            if (!SaveDeviceBasciCommonConfig(PageIndex)) return false;
            byte[] buffer = null;
            OnProcess(1);
            if (!SaveRemoteProjectInfo(PageIndex)) return false;
            OnProcess(2);
            if (!SaveRemoteServerInfo(PageIndex)) return false;
            OnProcess(3);
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveURLInfo)
            {
                // URL info applies only to ConnWorkType 3; the gateway ID below applies only to
                // ConnWorkType 4 and is saved whatever the page or flags.
                if (ConnWorkType == 3)
                    if (!SaveURLInfo()) return false;
            }

            OnProcess(4);
            if (ConnWorkType == 4)
                if (!SaveGateWayIdInfo()) return false;

            OnProcess(5);
            if (GatewayDeviceTypeList.IPModuleWithNewMqttServerSet.Contains(DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMqttServerAdr)
                    if (!SaveMqttServerAdr()) return false;
            }

            OnProcess(6);
            if (GatewayDeviceTypeList.RFIpModuleDeviceType.Contains(DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveWirelessFrequencyConfig)
                {
                    // A 7480 request with no payload must succeed before the configuration payload
                    // is built and sent with 7478.
                    if (HDLUDP.AddBufToSndList(ref buffer, 7480, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        // Same fields as the read reply, but the SSID goes low byte first at 1-2,
                        // then subnet, device, band and frequency, with the password from byte 7;
                        // 16 password bytes fill the 23 bytes exactly.
                        buffer = new byte[23];
                        buffer[0] = 0x01;
                        buffer[1] = (byte)(WirelessSSID % 256);
                        buffer[2] = (byte)(WirelessSSID / 256);
                        buffer[3] = WirelessGateWaySubnetID;
                        buffer[4] = WirelessGateWayDeviceID;
                        buffer[5] = WirelessBand;
                        buffer[6] = WirelessFrequency;
                        if (WirelessPassword.Count > 0) System.Array.Copy(WirelessPassword.ToArray(), 0, buffer, 7, WirelessPassword.Count);
                        if (HDLUDP.AddBufToSndList(ref buffer, 7478, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                        {
                            isSaveWirelessFrequencyConfig = false;
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                    }

                    else return false;
                }

                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveWirelessStatus)
                {
                    // Status 1 selects 7480, status 2 selects 7506, and any other value keeps
                    // 7482; the request carries no payload.
                    int subFunctionCode = 7482;
                    buffer = null;
                    if (WirelessStatus == 1)
                        subFunctionCode = 7480;
                    else if (WirelessStatus == 2)
                        subFunctionCode = 7506;
                    if (HDLUDP.AddBufToSndList(ref buffer, subFunctionCode, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        isSaveWirelessStatus = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
             }
             OnProcess(7);

            OnProcess(10);
            if (GatewayDeviceTypeList.IPModuleHasBlockDeviceType.Contains(DeviceType))
            {
                // Only blocks already in MyBlocks are written, so after a fresh start nothing is
                // saved here until a read has filled the list.
                for (int i = 0; i < MyBlocks.Count; i++)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || MyBlocks[i].isNeedSaveNetworkBlock)
                    {
                        if (!MyBlocks[i].ModifyfBlockSetupInformation(SubnetID, DeviceID, DeviceIP, this)) return false;
                        OnProcess(11+i);
                    }
                }
            }
            if (GatewayDeviceTypeList.RFIpModuleDeviceType.Contains(DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveSubnetIDFilter)
                {
                    buffer = new byte[] { (byte)MeshOrBridging, (byte)BusPassSubnetID };
                    if (HDLUDP.AddBufToSndList(ref buffer, 7496, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        isSaveSubnetIDFilter = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
             }
             OnProcess(30);
             if (GatewayDeviceTypeList.WirelessGatewayWithButtonSetting.Contains(DeviceType))
             {                            
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveRemoteControlWays)
                {
                    buffer = new byte[1];
                    buffer[0] = RemoteControlWays;
                    if (HDLUDP.AddBufToSndList(ref buffer, 5817, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        isSaveRemoteControlWays = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else return false;
                }
                OnProcess(31);
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveRemoteAddressList)
                {
                    // Bytes 0-2 stay zero and address i goes high byte first at 3+2i;
                    // Convert.ToByte throws OverflowException for an address above 65535 or a
                    // negative one.
                    buffer = new byte[11];
                    if(myRemoteAddressList.Count==4)
                    {
                        buffer[3] = Convert.ToByte(myRemoteAddressList[0] / 256); buffer[4] = Convert.ToByte(myRemoteAddressList[0] % 256); buffer[5] = Convert.ToByte(myRemoteAddressList[1] / 256); buffer[6] = Convert.ToByte(myRemoteAddressList[1] % 256);
                        buffer[7] = Convert.ToByte(myRemoteAddressList[2] / 256); buffer[8] = Convert.ToByte(myRemoteAddressList[2] % 256); buffer[9] = Convert.ToByte(myRemoteAddressList[3] / 256); buffer[10] = Convert.ToByte(myRemoteAddressList[3] % 256);
                    }
                    if (HDLUDP.AddBufToSndList(ref buffer, 57362, SubnetID, DeviceID, false, true, true, false, DeviceIP, this, false))
                    {
                        isSaveRemoteAddressList = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
                OnProcess(32);
                for (byte i = 0; i < 4; i++)
                {
                    // Since && binds tighter than ||, button i is saved on AllInfo or when its own
                    // numbered flag is set.
                    if (PageIndex == DeviceReadPageDefine.AllInfo || i == 0 && isSaveButtonMode1 || i == 1 && isSaveButtonMode2 || i == 2 && isSaveButtonMode3 || i == 3 && isSaveButtonMode4)
                        if (!SaveButtonMode(i)) return false;
                    OnProcess(33 + i);
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || i == 0 && isSaveButtonDimmingEnableAndMemory1 || i == 1 && isSaveButtonDimmingEnableAndMemory2 || i == 2 && isSaveButtonDimmingEnableAndMemory3 || i == 3 && isSaveButtonDimmingEnableAndMemory4)
                        if (!SaveButtonDimmingEnableAndDimmingMemoryEnable(i)) return false;                       
                    OnProcess(37 + i);
                }
                OnProcess(40);
                // Remarks follow the AllInfo-or-flag rule, but SaveTargets runs for every button
                // and receives PageIndex to make its own choice.
                for (byte i = 0; i < myButtonList.Count; i++)
                {
                    ButtonBasic myButton = myButtonList[i];
                    if (PageIndex == DeviceReadPageDefine.AllInfo || myButtonList[i].isSaveName)
                    {
                        if (!myButton.SaveRemark(this)) return false;

                    }
                    if (!myButton.SaveTargets(this, PageIndex)) return false;
                    OnProcess(40+i*10/myButtonList.Count);
                }
            }
            // Network info is saved after all gateway sections, so a failure earlier leaves it
            // unsent.
            if (!SaveNetworkInfo(PageIndex)) return false;
            isDeviceInfoChanged = false;
            OnProcess(100);
            return true;
        }
    }
}
