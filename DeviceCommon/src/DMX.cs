/*
 * Models a DMX lighting device for configuration software: it reads the device's settings into
 * properties and observable collections, then writes changed parts back. Each read or write builds
 * a byte buffer and passes it to HDLUDP.AddBufToSndList with a command number and the device's
 * SubnetID and DeviceID. Values are taken from fixed offsets of the buffer that call hands back,
 * with CommonFunction.TimeBetwnNext pausing between requests. ReadDeviceConfig and
 * SaveDeviceConfig run the steps for a page, choose branches by which DMXDeviceTypeList sets hold
 * DeviceType, report progress through OnProcess, and return false at the first failed request.
 * Handlers wired in the constructor turn collection and item edits into NotifyPropertyChanged
 * calls, and the isSave flags pick what a non-AllInfo save sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;



namespace DeviceCommon
{
    /// <summary>
    /// Extends LightDeviceWithZoneScene with DMX routing (DMXPath), per-channel attributes
    /// (ChangeAttridu), network settings, custom dimming curves and logic lights. It layers these
    /// reads and writes around the base class's ReadDeviceConfig and SaveDeviceConfig.
    /// </summary>
    [Serializable]
    public class DMX : LightDeviceWithZoneScene
    {
       /// <summary>
       /// Private but tagged JsonProperty, so Newtonsoft writes it into saved JSON; the fixed value
       /// "DMX" is exposed read-only through DMXJsonMark.
       /// </summary>
       [Newtonsoft.Json.JsonProperty] private string _DMXJsonMark = "DMX";
        /// <summary>
        /// These save flags are private and serialized with the object; when PageIndex is not
        /// AllInfo, SavePath, SaveDMXAttribute and SaveDeviceConfig consult them to decide whether
        /// to send their part.
        /// </summary>
        [Newtonsoft.Json.JsonProperty] private bool _isSaveDMXPath = false;
        [Newtonsoft.Json.JsonProperty] private bool _isSaveChangeAttridu = false;
        [Newtonsoft.Json.JsonProperty] private bool _isSaveLogicLight = false;
        /// <summary>
        /// Public fields, so Newtonsoft serializes them by default; ReadPath fills DMXPath with 512
        /// or 1024 bytes depending on device type, and ReadDMXAttribute fills ChangeAttridu with
        /// 512 or intMaxValue bytes.
        /// </summary>
        public ObservableCollection<byte> DMXPath = new ObservableCollection<byte>();
        public ObservableCollection<byte> ChangeAttridu = new ObservableCollection<byte>();
        public ObservableCollection<LogicLight> myLogicLight = new ObservableCollection<LogicLight>();
        /// <summary>
        /// Subscribes to changes on the two inherited lists and the three lists declared here, so
        /// items added later get their PropertyChanged forwarded through this device's
        /// NotifyPropertyChanged.
        /// </summary>
        public DMX()
            : base()
        {
            myLightDimmerList.CollectionChanged += new NotifyCollectionChangedEventHandler(myLightDimmerList_CollectionChanged);
            myDimmingCurveSetting.CollectionChanged += new NotifyCollectionChangedEventHandler(myDimmingCurveSetting_CollectionChanged);
            DMXPath.CollectionChanged += new NotifyCollectionChangedEventHandler(DMXPath_CollectionChanged);
            ChangeAttridu.CollectionChanged += new NotifyCollectionChangedEventHandler(ChangeAttridu_CollectionChanged);
            myLogicLight.CollectionChanged += new NotifyCollectionChangedEventHandler(myLogicLight_CollectionChanged);
        }


        /// <summary>
        /// On Add, each new LogicLight is hooked so that its own property edits are reported as
        /// "myLogicLight"; Remove raises a notice with a null sender, while Clear (a Reset action)
        /// raises nothing here.
        /// </summary>
        void myLogicLight_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Object ob in e.NewItems)
                {
                    if (ob != null && ob is LogicLight)
                    {
                        (ob as LogicLight).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(myLogicLight_PropertyChanged);
                    }
                }
                // Sender is the device itself with an empty property name, so listeners see a
                // general change rather than a named one.
                NotifyPropertyChanged(this, "");
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                NotifyPropertyChanged(null, "myLogicLight");
            }
        }

        /// <summary>
        /// Drops the changed value and property name and reports the logic light itself as sender
        /// under the single name "myLogicLight".
        /// </summary>
        private void myLogicLight_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, "myLogicLight");
        }

        /// <summary>
        /// Only index assignments (Replace) raise a notice; the Add calls and Clear done by
        /// ReadDMXAttribute stay silent, so bulk reloads don't fire one event per byte.
        /// </summary>
        void ChangeAttridu_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(ChangeAttridu, "ChangeAttridu");
            }
        }

        /// <summary>
        /// Same rule as ChangeAttridu: Replace alone notifies, so ReadPath's Clear and up to 1024
        /// Adds produce no events.
        /// </summary>
        void DMXPath_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                NotifyPropertyChanged(DMXPath, "DMXPath");
            }
        }

        /// <summary>
        /// Unlike the byte lists, this raises a general notice on every action, including the Clear
        /// done at the start of ReadCustomCurve.
        /// </summary>
        void myDimmingCurveSetting_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Object ob in e.NewItems)
                {
                    if (ob != null && ob is DimmingCurveSetting)
                    {
                        (ob as DimmingCurveSetting).PropertyChanged += new PropertyChangedEventHandler(myDimmingCurveSetting_PropertyChanged);
                    }
                }
            }
            // Runs for every action, not just Add.
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Hooks each added LightDimmer, including the ones ReadDimmerChannelRemark creates for
        /// missing loops, then notifies for every action.
        /// </summary>
        void myLightDimmerList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Object ob in e.NewItems)
                {
                    if (ob is LightDimmer)
                    {
                        (ob as LightDimmer).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(myLightDimmerList_PropertyChanged);
                    }
                }
            }
            NotifyPropertyChanged(this, "");
        }

        /// <summary>
        /// Prefixes the inner name, so a dimmer's "Name" change reaches listeners as
        /// "myLightDimmerList_Name" with the dimmer as sender.
        /// </summary>
        void myLightDimmerList_PropertyChanged(object sender, object property, string propertyname)
        {
            NotifyPropertyChanged(sender, "myLightDimmerList_" + propertyname);
        }

        /// <summary>
        /// Uses the standard PropertyChangedEventArgs, unlike the dimmer and logic-light handlers,
        /// and also prefixes the name, e.g. "myDimmingCurveSetting_CurveData".
        /// </summary>
        void myDimmingCurveSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "myDimmingCurveSetting_" + e.PropertyName);
        }
       public string DMXJsonMark { get { return _DMXJsonMark; } }
        /// <summary>
        /// Each flag setter passes the new bool itself as sender with an empty name, so listeners
        /// learn only that something changed.
        /// </summary>
        public bool isSaveDMXPath
        {
            get { return _isSaveDMXPath; }
            set
            {
                _isSaveDMXPath = value; NotifyPropertyChanged(_isSaveDMXPath, "");
            }
        }
        public bool isSaveChangeAttridu
        {
            get { return _isSaveChangeAttridu; }
            set
            {
                _isSaveChangeAttridu = value; NotifyPropertyChanged(_isSaveChangeAttridu, "");
            }
        }

        public bool isSaveLogicLight
        {
            get { return _isSaveLogicLight; }
            set
            {
                _isSaveLogicLight = value; NotifyPropertyChanged(_isSaveLogicLight, "");
            }
        }
        /// <summary>
        /// Rebuilds the four curves with IDs 1 to 4, fetching each one in two requests: the first
        /// supplies 50 points and the second 51, for 101 points per curve. It only runs for device
        /// types in DMXHasDimmingProfileDeviceTypeList; other types end up with an empty curve list
        /// and true.
        /// </summary>
        public bool ReadCustomCurve()
        {
            byte[] bufbyte = null;
            // Cleared before the type check and before any request, so a failure part-way leaves
            // only the curves finished so far.
            myDimmingCurveSetting.Clear();
            if (DMXDeviceTypeList.DMXHasDimmingProfileDeviceTypeList.Contains(DeviceType))
            {
                for (byte n = 1; n <= 4; n++)
                {
                    DimmingCurveSetting dimmingcurve = new DimmingCurveSetting();

                    dimmingcurve.ID = n;
                    bufbyte = new byte[2];//读调光曲线CSID：0xE600
                    bufbyte[0] = n;
                    bufbyte[1] = 0x01;
                    if (HDLUDP.AddBufToSndList(ref bufbyte, 0xE600, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        // Points are read from offset 27 of the returned buffer, so the reply must
                        // hold at least 77 bytes for this half.
                        for (byte i = 0; i <= 49; i++)
                        {
                            // With isReadDefaultConfig set, the reply is still required but
                            // ignored and a straight line is built instead. This half covers i =
                            // 0..49, giving 255*i/100, e.g. i = 10 gives 25 and i = 49 gives 124.
                            if(isReadDefaultConfig)
                                dimmingcurve.CurveData.Add((byte)(255 * (i) / 100));
                            else
                                dimmingcurve.CurveData.Add(bufbyte[27 + i]);
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;

                    bufbyte = new byte[2];//读调光曲线CSID：0xE600
                    bufbyte[0] = n;
                    bufbyte[1] = 0x02;
                    if (HDLUDP.AddBufToSndList(ref bufbyte, 0xE600, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        // The second half covers percent 50..100 and continues the default line,
                        // e.g. i = 0 gives 255*50/100 = 127 and i = 50 gives 255.
                        for (byte i = 0; i <= 50; i++)
                        {
                            if(isReadDefaultConfig)
                                dimmingcurve.CurveData.Add((byte)(255 * (50 + i) / 100));
                            else
                                dimmingcurve.CurveData.Add(bufbyte[27 + i]);
                        }
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                    // A freshly read curve matches the device, so it is marked unchanged before
                    // being added; adding it hooks its PropertyChanged through the constructor's
                    // handler.
                    dimmingcurve.isSaveCurve = false;
                    myDimmingCurveSetting.Add(dimmingcurve);
                }
                bufbyte = null;
            }
            return true;
        }
        /// <summary>
        /// Writes each curve whose isSaveCurve flag is set, or all curves when PageIndex is
        /// AllInfo, splitting the points the same way ReadCustomCurve reads them. Each curve needs
        /// at least 101 entries in CurveData, or Array.Copy throws.
        /// </summary>
        public bool SaveCustomCurve(DeviceReadPageDefine PageIndex)
        {
            byte[] bufbyte = null;
            if (DMXDeviceTypeList.DMXHasDimmingProfileDeviceTypeList.Contains(DeviceType))
            {
                for (byte i = 0; i <myDimmingCurveSetting .Count; i++)
                {
                    DimmingCurveSetting myCurveSetting = myDimmingCurveSetting[i];

                    if (PageIndex == DeviceReadPageDefine.AllInfo || myCurveSetting.isSaveCurve)
                    {
                        bufbyte = new byte[52];//写调光曲线CSID：0xE602
                        bufbyte[0] = myCurveSetting.ID;
                        bufbyte[1] = 0x01;
                        // First packet is 52 bytes: the curve ID, part number 1, then points 0..49
                        // at offsets 2..51.
                        Array.Copy(myCurveSetting.CurveData.ToArray(),0,bufbyte,2,50);
                        if (HDLUDP.AddBufToSndList(ref bufbyte, 0xE602, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;

                        bufbyte = new byte[53];//写调光曲线CSID：0xE602
                        bufbyte[0] = myCurveSetting.ID;
                        bufbyte[1] = 0x02;
                        // Second packet is 53 bytes: the curve ID, part number 2, then points
                        // 50..100 at offsets 2..52.
                        Array.Copy(myCurveSetting.CurveData.ToArray(), 50, bufbyte, 2, 51);
                        if (HDLUDP.AddBufToSndList(ref bufbyte, 0xE602, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {
                            CommonFunction.TimeBetwnNext(20, this);
                        }
                        else return false;
                        // The flag is cleared only after both halves are sent, so a failed send
                        // leaves the curve marked for the next save.
                        myCurveSetting.isSaveCurve = false;
                    }
                }
                bufbyte = null;
            }
            return true;
        }
        /// <summary>
        /// Reads one load-type byte per dimmer, assigned by list position rather than by LoopID.
        /// Types in DMXWith512DeviceType use a different command with the fourth AddBufToSndList
        /// argument set to true, and their values start at offset 27 instead of 25.
        /// </summary>
        public bool ReadLoadType()
        {
            byte[] bufbyte = null;
            bool isCircumapses = false;
            int cSID = 0xF012;//读每个回路类型CSID：0xF012
            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
            { isCircumapses = true; cSID = 0x1104; }

            if (HDLUDP.AddBufToSndList(ref bufbyte, cSID, SubnetID, DeviceID, isCircumapses, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
                {
                    // Needs a reply holding at least 27 + myLightDimmerList.Count bytes.
                    for (int i = 0; i < myLightDimmerList.Count; i++)
                    {
                        myLightDimmerList[i].LoadType = bufbyte[27 + i];
                    }
                }
                else
                {
                    for (int i = 0; i < myLightDimmerList.Count; i++)
                    {
                        myLightDimmerList[i].LoadType = bufbyte[25 + i];
                    }
                }

                // Sets the inherited flag so a later non-AllInfo save skips load types until
                // something changes them.
                isSaveLoadType = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// Sends load types in a buffer of intMaxValue bytes, with dimmer i's value at index i.
        /// Slots past the dimmer count stay zero, and more dimmers than intMaxValue would overflow
        /// the buffer.
        /// </summary>
        public bool SaveLoadType()
        {
            byte[] bufbyte = new byte[intMaxValue];
            bool isCircumapses = false;
            int cSID = 0xF014;//设置每个回路类型CSID：0xF014
            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType))
            { isCircumapses = true; cSID = 0x1106; }

            for (int i = 0; i < myLightDimmerList.Count; i++)
            {
                bufbyte[i] = myLightDimmerList[i].LoadType;
            }

            if (HDLUDP.AddBufToSndList(ref bufbyte, cSID, SubnetID, DeviceID, isCircumapses, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
            {
                isSaveLoadType = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Decodes fixed offsets of the reply: IP at 25..28, router IP at 29..32, MAC at 33..38 as
        /// two-digit hex, then Port, DMXChannel and DMXPort. Here the wireless argument is always
        /// false and DeviceIP is not passed, unlike the channel and curve requests.
        /// </summary>
        public bool ReadDMXNetworkInfo()
        {
            byte[] bufbyte = null;

            if (HDLUDP.AddBufToSndList(ref bufbyte, CmdReadNetworkInfo, SubnetID, DeviceID, false, true, true, false, this, false))
            {
                IP = bufbyte[25].ToString() + "." + bufbyte[26].ToString() + "." + bufbyte[27].ToString() + "." + bufbyte[28].ToString();
                RouterIP = bufbyte[29].ToString() + "." + bufbyte[30].ToString() + "." + bufbyte[31].ToString() + "." + bufbyte[32].ToString();
                IPMac = bufbyte[33].ToString("X2") + "." + bufbyte[34].ToString("X2") + "." + bufbyte[35].ToString("X2") + "." + bufbyte[36].ToString("X2") + "." + bufbyte[37].ToString("X2") + "." + bufbyte[38].ToString("X2");
                // Two-byte values are high byte first, e.g. bytes 0x17 and 0x70 give 23*256 + 112
                // = 6000.
                Port = bufbyte[39] * 256 + bufbyte[40];

                DMXChannel = bufbyte[41];
                DMXPort = bufbyte[42] * 256 + bufbyte[43];
                // The subnet mask is read only when the reply is longer than 46 bytes; otherwise
                // SubnetMaskIP keeps its previous value.
                if (bufbyte.Length > 46)
                {
                    SubnetMaskIP = bufbyte[44].ToString() + "." + bufbyte[45].ToString() + "." + bufbyte[46].ToString() + "." + bufbyte[47].ToString();
                }
                isSaveNetworkInfo = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// Packs the network settings into 23 bytes: IP at 0..3, router at 4..7, MAC at 8..13, port
        /// at 14..15, DMX channel at 16, DMX port at 17..18 and mask at 19..22. IP, RouterIP and
        /// SubnetMaskIP must be dotted decimal with at least four parts, and IPMac must have six
        /// dot-separated hex parts. Otherwise Byte.Parse or the split indexing throws before
        /// anything is sent.
        /// </summary>
        public bool SaveDMXNetworkInfo()
        {
            byte[] bufbyte = new byte[23];
            for (int i = 0; i < 4; i++)
            {
                bufbyte[i] = Byte.Parse(IP.Split('.')[i]);
            }
            for (int i = 0; i < 4; i++)
            {
                bufbyte[i + 4] = Byte.Parse(RouterIP.Split('.')[i]);
            }
            for (int i = 8; i < 14; i++)
            {
                bufbyte[i] = Convert.ToByte(IPMac.Split('.')[i - 8], 16);
            }
            bufbyte[14] = 0x17;//端口：6000
            bufbyte[15] = 0x70;
            bufbyte[16] = DMXChannel;
            // High byte first, mirroring the read, e.g. DMXPort 6454 gives 6454/256 = 25 and
            // 6454%256 = 54. Convert.ToByte throws if DMXPort is 65536 or more.
            bufbyte[17] = Convert.ToByte(DMXPort / 256);
            bufbyte[18] = Convert.ToByte(DMXPort % 256);

            for (int i = 0; i < 4; i++)
            {
                bufbyte[i + 19] = byte.Parse(SubnetMaskIP.Split('.')[i]);
            }

            if (HDLUDP.AddBufToSndList(ref bufbyte, CmdWriteNetworkInfo, SubnetID, DeviceID, false, true, true, false, this, false))
            {
                isSaveNetworkInfo = false;
                CommonFunction.TimeBetwnNext(10, this);
            }
            else return false;
            
            return true;
        }

        /// <summary>
        /// Walks loops 1..intMaxValue, reusing the dimmer with that LoopID or creating and adding
        /// one, so afterwards every loop in that range has a dimmer. A new dimmer is added before
        /// its remark is read, so a failure can leave it in the list.
        /// </summary>
        public bool ReadDimmerChannelRemark()
        {
            for (int loopid = 1; loopid <= intMaxValue; loopid++)
            {
                LightDimmer ldim = null;
                if (myLightDimmerList.Count > 0 && myLightDimmerList.Where(p => p.LoopID == loopid).Count() > 0) ldim = myLightDimmerList.Where(p => p.LoopID == loopid).FirstOrDefault() as LightDimmer;
                else
                {
                    ldim = new LightDimmer(DeviceGuid, ProjectGuid);
                    ldim.LoopID = loopid; myLightDimmerList.Add(ldim);
                }
                if (!ReadChannelRemark(ldim)) return false;
                // Integer progress from 0 to 10, e.g. loop 24 of 48 reports 24*10/48 = 5;
                // ReadChannelInfo then continues from 10.
                OnProcess(loopid * 10 / intMaxValue);
            }
            return true;
        }
        /// <summary>
        /// Runs the channel reads in a fixed order, with progress 10..14 between steps, and returns
        /// false at the first one that fails.
        /// </summary>
        public bool ReadChannelInfo()
        {
            if (!ReadDimmerChannelRemark()) return false;
            OnProcess(10);
            if (!ReadMinimum())return false;
            OnProcess(11);
            if (!ReadMaxLimit()) return false;
            OnProcess(12);
            if (!ReadMaxLevel()) return false;
            OnProcess(13);
            if (!ReadPath()) return false;
            OnProcess(14);
            if (!ReadDMXAttribute()) return false;
            if (!ReadLoadType()) return false;
            
            return true;
        }
        /// <summary>
        /// Loads the DMX routing table. The 512 types use a single request whose reply has 1024
        /// bytes at offset 27. The others use eight paged requests of 64 bytes each, 512 in all.
        /// </summary>
        public bool ReadPath()
        {
            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType) ||DMXDeviceTypeList.DMXWith512NormalDeviceType.Contains(DeviceType))
            {
                // Clear raises a Reset, and the Adds that follow raise Add;
                // DMXPath_CollectionChanged ignores both, so the reload makes no notifications.
                DMXPath.Clear();
                byte[] bufbyte = null;
                if (HDLUDP.AddBufToSndList(ref bufbyte, 0x1114, SubnetID, DeviceID, true, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP,this, false))
                {
                    for (int i = 0; i < 1024; i++)
                        DMXPath.Add(bufbyte[27 + i]);
                }
                else return false;
            }
            else
            {
                DMXPath.Clear();

                // The page number j goes into the second request byte after a fixed first byte,
                // and each reply's 64 entries start at offset 26, unlike the 27 used elsewhere.
                for (int j = 0; j < 8; j++)
                {
                    byte[] snd = new byte[2];
                    snd[0] = 0x01; snd[1] = (byte)j;
                    if (HDLUDP.AddBufToSndList(ref snd, 0xF059, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP,this, false))
                    {
                        for (int i = 0; i < 64; i++)
                        {
                            DMXPath.Add(snd[26 + i]);
                        }
                    }
                    else return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Sends DMXPath only when PageIndex is AllInfo or isSaveDMXPath is set, using the same
        /// layout ReadPath reads.
        /// </summary>
        public bool SavePath(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveDMXPath)
            {
                if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType) || DMXDeviceTypeList.DMXWith512NormalDeviceType.Contains(DeviceType))
                {
                    // For the 512 types the whole table is sent in one packet, whatever its
                    // length.
                    byte[] bufbyte = new byte[DMXPath.Count];
                    DMXPath.CopyTo(bufbyte, 0);
                    if (!HDLUDP.AddBufToSndList(ref bufbyte, 0x1116, SubnetID, DeviceID, true, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false)) return false;
                    CommonFunction.TimeBetwnNext(20, this);
                }
                else
                {
                    // Paged write: each 65-byte packet holds the page number and then 64 entries,
                    // e.g. page 3 carries DMXPath[192..255]. DMXPath must hold at least 512
                    // entries or Array.Copy throws.
                    for (byte j = 0; j < 8; j++)
                    {
                        byte[] snd = new byte[65];
                        snd[0] = j;
                        Array.Copy(DMXPath.ToArray(), j * 64, snd, 1, 64);
                        if (!HDLUDP.AddBufToSndList(ref snd, 0xF05B, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false)) return false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Loads per-channel attributes into ChangeAttridu. The 512 types get 512 bytes from offset
        /// 27. Other types get intMaxValue bytes from offset 25, but only if they are in
        /// DMXHas99SerialDeviceTypeLists and not in old48DMXDeviceTypeLists.
        /// </summary>
        public bool ReadDMXAttribute()
        {
            // Cleared up front, so device types that match neither branch end with an empty list
            // and still return true.
            ChangeAttridu.Clear();
            if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType) || DMXDeviceTypeList.DMXWith512NormalDeviceType.Contains(DeviceType))
            {
                byte[] bufbyte = null;
                if (HDLUDP.AddBufToSndList(ref bufbyte, 0x1110, SubnetID, DeviceID, true, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    for (int i = 0; i < 512; i++)
                    {
                        ChangeAttridu.Add(bufbyte[27 + i]);
                    }
                    // The setter also raises a general property notice, since it calls
                    // NotifyPropertyChanged.
                    isSaveChangeAttridu = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else return false;
            }
            else
            {
                if (DMXDeviceTypeList.DMXHas99SerialDeviceTypeLists.Contains(DeviceType))
                {
                    if (!DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType) && !DMXDeviceTypeList.DMXWith512NormalDeviceType.Contains(DeviceType) && !DMXDeviceTypeList.old48DMXDeviceTypeLists.Contains(DeviceType))
                    {
                        byte[] bufbyte = null;
                        if (HDLUDP.AddBufToSndList(ref bufbyte, 0x1802, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {
                            for (int i = 0; i < intMaxValue; i++)
                            {
                                ChangeAttridu.Add(bufbyte[25 + i]);
                            }
                            isSaveChangeAttridu = false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Writes ChangeAttridu back with the same type rules as ReadDMXAttribute, sending exactly
        /// as many bytes as the list holds. The flag is cleared only after a successful send.
        /// </summary>
        public bool SaveDMXAttribute(DeviceReadPageDefine PageIndex)
        {
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveChangeAttridu)
            {
                if (DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType) || DMXDeviceTypeList.DMXWith512NormalDeviceType.Contains(DeviceType))
                {
                    byte[] bufbyte = new byte[ChangeAttridu.Count];
                    ChangeAttridu.CopyTo(bufbyte, 0);
                    if (HDLUDP.AddBufToSndList(ref bufbyte, 0x1112, SubnetID, DeviceID, true, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        isSaveChangeAttridu = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else return false;
                }
                else
                {
                    if (DMXDeviceTypeList.DMXHas99SerialDeviceTypeLists.Contains(DeviceType))
                    {
                        if (!DMXDeviceTypeList.DMXWith512DeviceType.Contains(DeviceType) && !DMXDeviceTypeList.DMXWith512NormalDeviceType.Contains(DeviceType) && !DMXDeviceTypeList.old48DMXDeviceTypeLists.Contains(DeviceType))
                        {
                            byte[] bufbyte = new byte[ChangeAttridu.Count];
                            ChangeAttridu.CopyTo(bufbyte, 0);
                            if (HDLUDP.AddBufToSndList(ref bufbyte, 0x1804, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                            {
                                isSaveChangeAttridu = false;
                                CommonFunction.TimeBetwnNext(10, this);
                            }
                            else return false;
                        }
                    }

                }
            }
            return true;
        }
        /// <summary>
        /// Reads every page and drops the result, so the caller cannot tell whether the read
        /// succeeded.
        /// </summary>
        public void ReadDMXDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }
        /// <summary>
        /// Reads the common settings first and then the DMX parts this PageIndex covers. Devices in
        /// LEDDimmerSpecialDevice648 skip the network, channel, curve, area, scene and sequence
        /// reads. The base class's ReadDeviceConfig runs last, and progress moves through 20, 21,
        /// 22, 23, 30, 40 and 100.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            if (!ReadDeviceBasciCommonConfig(PageIndex))
                return false;
            byte[] bufbyte = null;
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.DMXChannel)
            {
                if (!DMXDeviceTypeList.LEDDimmerSpecialDevice648.Contains(DeviceType))
                {
                    if (!ReadDMXNetworkInfo())
                        return false;
                    if (!ReadChannelInfo())
                        return false;
                    if (!ReadCustomCurve())
                        return false;
                }
            }
            OnProcess(20);
            // Zone data is needed by the channel page and by the scene and sequence pages.
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.DMXChannel || PageIndex == DeviceReadPageDefine.GloadScene|| PageIndex==DeviceReadPageDefine.GloadSequence)
            {
                if (!DMXDeviceTypeList.LEDDimmerSpecialDevice648.Contains(DeviceType))
                {
                    if (!ReadTotalArea())
                        return false;
                }
            }
            if (PageIndex == DeviceReadPageDefine.AllInfo || PageIndex == DeviceReadPageDefine.DMXLogicLight)
            {
                // Logic lights are read for AllInfo or DMXLogicLight pages, and only for types in
                // HDLDMXDeviceTypeWithLogicChannel.
                if (DMXDeviceTypeList.HDLDMXDeviceTypeWithLogicChannel.Contains(DeviceType))
                {
                    if (DMXDeviceTypeList.LEDDimmerSpecialDevice648.Contains(DeviceType))
                    {
                        // The 648 type has a single logic light with LoopID 1, created with
                        // constructor argument 3 if it doesn't exist yet; only its remark is read
                        // here.
                        LogicLight loghtsp = new LogicLight(DeviceGuid, ProjectGuid, 3);
                        if (myLogicLight.Where(p => p.LoopID == 1).Count() > 0) loghtsp = myLogicLight.Where(p => p.LoopID == 1).FirstOrDefault();
                        else
                        {
                            loghtsp.LoopID = 1;
                            myLogicLight.Add(loghtsp);
                        }
                        if (!ReadChannelRemark(loghtsp)) return false;
                    }
                    else
                    {
                        // The reply's 48 bytes from offset 27 map physical positions 1..48 to
                        // logic LoopIDs, with 0 meaning unassigned. The first position seen for
                        // each new LoopID in 1..48 creates a LogicLight.
                        if (HDLUDP.AddBufToSndList(ref bufbyte, 0x3017, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                        {
                            byte[] snd = new byte[48];
                            for (int i = 0; i < snd.Length; i++)
                            {
                                snd[i] = bufbyte[27 + i];
                            }
                            for (byte i = 0; i < snd.Length; i++)
                            {
                                if (snd[i] != 0x00 && snd[i] <= 48 && !myLogicLight.Select(P => P.LoopID).ToList().Contains(snd[i]))
                                {
                                    // The type counts how many of the next four positions repeat
                                    // this LoopID, giving 1..5. Only those exact offsets are
                                    // checked, so positions need not be contiguous. Example:
                                    // [5,5,5,0,…] at i = 0 gives 3, with StarPhysicalAddress 1; at
                                    // i = 1, LoopID 5 is already in the list and is skipped.
                                    byte lgtype = 1;
                                    if (i + 1 < snd.Length && snd[i + 1] == snd[i])
                                    {
                                        lgtype++;
                                    }
                                    if (i + 2 < snd.Length && snd[i + 2] == snd[i])
                                    {
                                        lgtype++;
                                    }
                                    if (i + 3 < snd.Length && snd[i + 3] == snd[i])
                                    {
                                        lgtype++;
                                    }
                                    if (i + 4 < snd.Length && snd[i + 4] == snd[i])
                                    {
                                        lgtype++;
                                    }
                                    LogicLight lgt = new LogicLight(DeviceGuid, ProjectGuid, lgtype);
                                    lgt.DeviceGuid = DeviceGuid;
                                    lgt.StarPhysicalAddress = (byte)(i + 1);
                                    lgt.LoopID = snd[i];

                                    LogicLight dr = myLogicLight.Where(p => p.LoopID == snd[i]).FirstOrDefault();
                                    if (dr == null)
                                    {
                                        myLogicLight.Add(lgt);
                                    }
                                    else
                                    {
                                        myLogicLight.ToList().Find(p => p.LoopID == snd[i]).DeviceGuid = lgt.DeviceGuid;
                                        myLogicLight.ToList().Find(p => p.LoopID == snd[i]).StarPhysicalAddress = lgt.StarPhysicalAddress;
                                    }
                                }
                            }
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                        else return false;
                        OnProcess(21);
                        // Reads a 20-byte name for each logic light, taken from offset 27 of the
                        // reply. The LoopID is passed again after the this argument, which differs
                        // from the plain calls.
                        for (int i = 0; i < myLogicLight.Count; i++)
                        {
                            bufbyte = new byte[1];
                            bufbyte[0] = (byte)myLogicLight[i].LoopID;
                            if (HDLUDP.AddBufToSndList(ref bufbyte, 0x301B, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bufbyte[0], false))
                            {
                                byte[] snd = new byte[20];
                                for (int j = 0; j < 20; j++)
                                {
                                    snd[j] = bufbyte[27 + j];
                                }
                                myLogicLight[i].Name = CommonFunction.Byte2String(snd);

                            }
                            else return false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }

                    }

                    OnProcess(22);

                    // Rebuilds each light's library from scratch, sending one request per slot: 4
                    // slots per light, or 1 on the 648 type. Each reply gives the entry ID at
                    // offset 26 and five parameters at 28..32; offset 27 is not read.
                    foreach (LogicLight lg in myLogicLight)
                    {
                        lg.myLogicLightLibrary.Clear();
                        int loghtSum = 4; if (DMXDeviceTypeList.LEDDimmerSpecialDevice648.Contains(DeviceType)) loghtSum = 1;
                        for (byte i = 1; i <=loghtSum; i++)
                        {
                            bufbyte = new byte[2];
                            bufbyte[0] = (byte)lg.LoopID;
                            bufbyte[1] = i;
                            if (HDLUDP.AddBufToSndList(ref bufbyte, 0x3047, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bufbyte[0], bufbyte[1], false))
                            {
                                LogicLightLibrary lgLib = new LogicLightLibrary();
                                lgLib.ID = bufbyte[26];
                                lgLib.Param1 = bufbyte[28];
                                lgLib.Param2 = bufbyte[29];
                                lgLib.Param3 = bufbyte[30];
                                lgLib.Param4 = bufbyte[31];
                                lgLib.Param5 = bufbyte[32];
                                lg.myLogicLightLibrary.Add(lgLib);
                            }
                            else return false;
                            CommonFunction.TimeBetwnNext(10, this);
                        }
                    }
                    OnProcess(23);
                }
            }
            OnProcess(30);
            // Scene and sequence reads receive 30 and 40 as their progress starting points.
            if (!DMXDeviceTypeList.LEDDimmerSpecialDevice648.Contains(DeviceType))
            {
                if (!ReadSceneInfo(PageIndex, 30)) return false;
                OnProcess(40);
                if (!ReadSequenInfo(PageIndex, 40)) return false;
            }
            if (!base.ReadDeviceConfig(PageIndex))
                return false;
            OnProcess(100);
            bufbyte = null;
            return true;

        }
        /// <summary>
        /// Runs the base class's save first, then the DMX parts. Most steps run when PageIndex is
        /// AllInfo or when the matching isSave flag is set. Channel-level settings are sent only
        /// for types outside HDLDMXDeviceTypeWithLogicChannel, while logic lights are sent only for
        /// types inside it.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            byte[] bufbyte = null;
            if (!base.SaveDeviceConfig(PageIndex)) return false;
            OnProcess(1);
            if (!DMXDeviceTypeList.HDLDMXDeviceTypeWithLogicChannel.Contains(DeviceType))
            {
                // The flag check and the call form one nested if, so network info is sent only for
                // AllInfo or when isSaveNetworkInfo is set.
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveNetworkInfo)
                    if (!SaveDMXNetworkInfo())
                        return false;
                OnProcess(2);
                foreach (LightBasic lg in myLightDimmerList)
                {
                    if (PageIndex == DeviceReadPageDefine.AllInfo || lg.isSaveName)
                    {

                        bufbyte = new byte[21];
                        if (!SaveChannelReamrk(lg)) return false;
                    }
                    // Progress runs from 2 to 12 by LoopID, e.g. LoopID 48 of 48 gives 2 + 480/48
                    // = 12, matching the OnProcess(12) that follows.
                    OnProcess(2 + lg.LoopID * 10 / intMaxValue);
                }
                OnProcess(12);
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMinimum)
                {
                    if (!SaveMinimum())
                        return false;
                }
                OnProcess(13);
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMaxLimit)
                {
                    if (!SaveMaxLimit())
                        return false;
                }
                OnProcess(14);
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveMaxLevel)
                {
                    if (!SaveMaxLevel())
                        return false;
                }
                OnProcess(15);
                // SavePath, SaveDMXAttribute and SaveCustomCurve get PageIndex themselves and
                // apply their own save flags.
                if (!SavePath(PageIndex)) return false;
                OnProcess(16);
                if (!SaveDMXAttribute(PageIndex)) return false;
                OnProcess(17);
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveLoadType)
                {
                    if (!SaveLoadType())
                        return false;
                }
                OnProcess(18);
                if (!SaveCustomCurve(PageIndex)) return false;
            }
            // The whole logic-light block, names and libraries alike, depends on AllInfo or
            // isSaveLogicLight. Per-light isSaveName then narrows only the name writes.
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveLogicLight)
            {

                if (DMXDeviceTypeList.HDLDMXDeviceTypeWithLogicChannel.Contains(DeviceType))
                {
                    OnProcess(22);
                    foreach (LogicLight lg in myLogicLight)
                    {
                        if (DMXDeviceTypeList.HDLDMXDeviceTypeWithLogicChannel.Contains(DeviceType))
                        {
                            if (PageIndex == DeviceReadPageDefine.AllInfo || lg.isSaveName)
                                if (!SaveChannelReamrk(lg))
                                    return false;
                        }
                        for (byte n = 0; n <lg.myLogicLightLibrary.Count; n++)
                        {
                            // One 8-byte packet per library entry: LoopID, entry ID, the light's
                            // LogicType, then Param1..Param5. Unlike the read, LogicType is sent
                            // for every entry.
                            bufbyte = new byte[8];
                            bufbyte[0] = (byte)lg.LoopID;
                            bufbyte[1] = lg.myLogicLightLibrary[n].ID;
                            bufbyte[2] = lg.LogicType;
                            bufbyte[3] = lg.myLogicLightLibrary[n].Param1;
                            bufbyte[4] = lg.myLogicLightLibrary[n].Param2;
                            bufbyte[5] = lg.myLogicLightLibrary[n].Param3;
                            bufbyte[6] = lg.myLogicLightLibrary[n].Param4;
                            bufbyte[7] = lg.myLogicLightLibrary[n].Param5;
                            if (HDLUDP.AddBufToSndList(ref bufbyte, 0x3049, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, true, bufbyte[0], bufbyte[1], false))
                            {
                                CommonFunction.TimeBetwnNext(20, this);
                            }
                            else return false;
                        }
                    }
                    OnProcess(23);
                }
            }
            OnProcess(30);

            // Zone, scene and sequence are saved only for types without logic channels;
            // SaveTotalArea runs for every page, while the scene and sequence saves take
            // PageIndex.
            if (!DMXDeviceTypeList.HDLDMXDeviceTypeWithLogicChannel.Contains(DeviceType))
            {
                if (!SaveTotalArea())
                    return false;
                if (!SaveSceneInfo(PageIndex, 30)) return false;
                OnProcess(40);
                if (!SaveSequenInfo(PageIndex, 40)) return false;
            }

            // The changed flag is cleared only after every step succeeds, so an early false leaves
            // the device marked as changed.
            isDeviceInfoChanged = false;
            bufbyte = null;
            OnProcess(100);
            return true;
        }
    }
}
