/*
 * Holds one air-conditioning function's settings and live status as bytes and exchanges them with
 * a device through HDLUDP.AddBufToSndList, using a paired opcode for each read and save. Read
 * methods take the reply frame back through the ref buffer, store selected offsets into the
 * collections and properties, and may then overwrite them with defaults when
 * device.isReadDefaultConfig is set. Save methods pack the same fields into a fresh byte buffer.
 * On success, every read waits 10 and every save waits 20 through CommonFunction.TimeBetwnNext,
 * then clears its matching isSave flag. Setters and collection handlers raise
 * NotifyPropertyChanged under group names such as "ACStatus" and "EnviroACSeting". The status read
 * and save pick both opcode and byte layout from the same device-type list tests.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;

namespace DeviceCommon
{
    /// <summary>
    /// NotifyPropertyChanged, LoopID and TestStatus are not declared here and are inherited through
    /// FunctionBasic.
    /// </summary>
    [Serializable()]
    public class ACCommon : FunctionBasic
    {
        /// <summary>
        /// Type mark for JSON, like the one on ResistanceTemperatureSensor.
        /// </summary>
        [JsonProperty()] private string _ACCommonJsonMask = "ACCommon";

        /// <summary>
        /// Five fan-speed bytes followed by six mode bytes form the 11-byte payload of the
        /// speed/mode save.
        /// </summary>
        public ObservableCollection<byte> FanSpeedChoose = new ObservableCollection<byte>();
        /// <summary>
        /// Filled with six entries by ReadACSpeedAndModeChoose and copied to buffer index 5 onward
        /// by SaveACSpeedAndModeChoose.
        /// </summary>
        public ObservableCollection<byte> ModeChoose = new ObservableCollection<byte>();
        /// <summary>
        /// Eight bytes expected: six min/max pairs and then two limit bytes;
        /// SavePanelTemperatureRange indexes up to 7.
        /// </summary>
        public ObservableCollection<byte> TeamperatureRange = new ObservableCollection<byte>();

        public ACCommon()
        {
            // Both constructors hook the collections, so deserialized and new instances raise the
            // same notifications.
            this.SetEvent();
        }

        /// <summary>
        /// Passes both identifiers straight to FunctionBasic before the collection handlers are
        /// attached.
        /// </summary>
        public ACCommon(Guid guid, Guid project)
            : base(guid, project) 
        {
            this.SetEvent();
        }



        /// <summary>
        /// Read-only, so the mark can only come from the field initializer or from JSON through the
        /// JsonProperty field.
        /// </summary>
        public string ACCommonJsonMask
        {
            get
            {
                return this._ACCommonJsonMask;
            }
        }
        //事件
        private void SetEvent()
        {
            // Each constructor calls this once; a second call on the same instance would attach
            // the handlers again and double every notification.
            FanSpeedChoose.CollectionChanged += new NotifyCollectionChangedEventHandler(FanSpeedChoose_CollectionChanged);
            ModeChoose.CollectionChanged += new NotifyCollectionChangedEventHandler(ModeChoose_CollectionChanged);
            // Besides the handlers, FhLowLimit and FhHighLimit also raise "TeamperatureRange"
            // directly, so listeners on that name see both kinds of change.
            TeamperatureRange.CollectionChanged += new NotifyCollectionChangedEventHandler(TeamperatureRange_CollectionChanged);
        }

        /// <summary>
        /// Calls NotifyPropertyChanged twice with the collection as sender, once per name, so
        /// listeners on the range alone and listeners on the combined environment settings both
        /// refresh.
        /// </summary>
        void TeamperatureRange_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Remove and Move raise nothing here.
            if (e.Action == NotifyCollectionChangedAction.Replace
                ||
                e.Action == NotifyCollectionChangedAction.Add
                ||
                e.Action == NotifyCollectionChangedAction.Reset
                )
            {
                this.NotifyPropertyChanged(this.TeamperatureRange, "TeamperatureRange");
                this.NotifyPropertyChanged(this.TeamperatureRange, "EnviroACSeting");
            }
        }

        /// <summary>
        /// ReadACSpeedAndModeChoose clears and then adds six modes, which raises one Reset and six
        /// Add events: seven rounds of three notifications, 21 in all. A default-config read
        /// repeats that round count.
        /// </summary>
        void ModeChoose_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace
                ||
                e.Action == NotifyCollectionChangedAction.Add
                ||
                e.Action == NotifyCollectionChangedAction.Reset
                )
            {
                this.NotifyPropertyChanged(this.ModeChoose, "ModeAndFanSpeedChoose");
                this.NotifyPropertyChanged(this.ModeChoose, "EnviroACSeting");
                this.NotifyPropertyChanged(this.ModeChoose, "MetalPanelModeChoose");
            }
        }

        /// <summary>
        /// A read clears the list and adds five speeds, giving six rounds of three notifications. A
        /// default-config read then clears it again and adds a count plus four speeds, another six
        /// rounds.
        /// </summary>
        void FanSpeedChoose_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace
               ||
               e.Action == NotifyCollectionChangedAction.Add
               ||
               e.Action == NotifyCollectionChangedAction.Reset
               )
            {
                this.NotifyPropertyChanged(this.FanSpeedChoose, "ModeAndFanSpeedChoose");
                this.NotifyPropertyChanged(this.FanSpeedChoose, "EnviroACSeting");
                this.NotifyPropertyChanged(this.FanSpeedChoose, "MetalPanelFanSpeedChoose");
            }
        }

        /// <summary>
        /// Default 5, restored when reading the default configuration.
        /// </summary>
        private byte _FhLowLimit = 5;//低限制，低于这个温度才显示制热模式
        /// <summary>
        /// The setter raises on every assignment, even when the value does not change.
        /// ReadPanelTemperatureRange assigns both limits on each successful read, and again when
        /// defaults apply.
        /// </summary>
        public byte FhLowLimit
        {
            get
            {
                return this._FhLowLimit;
            }
            set
            {
                this._FhLowLimit = value;
                // Raises the TeamperatureRange name, so range views also refresh when a limit
                // changes.
                this.NotifyPropertyChanged(this._FhLowLimit, "TeamperatureRange");
            }
        }
        /// <summary>
        /// Restored to 35 on a default-config read and sent as byte 10 of the panel range save.
        /// </summary>
        private byte _FhHighLimit = 35;//高限制，高于这个温度才显示制冷模式
        public byte FhHighLimit
        {
            get { return this._FhHighLimit; }
            set
            {
                this._FhHighLimit = value;
                this.NotifyPropertyChanged(this._FhHighLimit, "TeamperatureRange");
            }
        }

        /// <summary>
        /// Ten setters report under the single name "ACStatus": the four setpoints, Power,
        /// ModeAndSpeed, ACLock, ShaoFanMode, EnviroACMode and EnviroACFanSpeed. A listener on that
        /// name therefore fires up to ten times during one status read.
        /// </summary>
        private byte _CoolTemperature;
        public byte CoolTemperature
        {
            get { return this._CoolTemperature; }
            set
            {
                this._CoolTemperature = value;
                this.NotifyPropertyChanged(this._CoolTemperature, "ACStatus");
            }
        }

        /// <summary>
        /// Each status layout reads this from its own offset: 30 for the default layout, 28 for new
        /// Enviro panels and 29 for HVAC modules.
        /// </summary>
        private byte _HeatTemperature;
        public byte HeatTemperature
        {
            get { return this._HeatTemperature; }
            set
            {
                this._HeatTemperature = value;
                this.NotifyPropertyChanged(this._HeatTemperature, "ACStatus");
            }
        }

        private byte _AutoTemperature;
        public byte AutoTemperature
        {
            get { return this._AutoTemperature; }
            set
            {
                this._AutoTemperature = value;
                this.NotifyPropertyChanged(this._AutoTemperature, "ACStatus");
            }
        }

        /// <summary>
        /// Set to 20 with the other three setpoints when the default configuration is read.
        /// </summary>
        private byte _ChuShiTemperature;
        public byte ChuShiTemperature
        {
            get { return this._ChuShiTemperature; }
            set
            {
                this._ChuShiTemperature = value;
                this.NotifyPropertyChanged(this._ChuShiTemperature, "ACStatus");
            }
        }

        /// <summary>
        /// Read from offset 25 in the default layout, 26 for new Enviro panels and 33 for HVAC
        /// modules.
        /// </summary>
        private byte _Power;
        public byte Power
        {
            get { return this._Power; }
            set
            {
                this._Power = value;
                this.NotifyPropertyChanged(this._Power, "ACStatus");
            }
        }

        /// <summary>
        /// For HVAC modules, the status read packs mode and speed into this byte and the save
        /// unpacks them again. Other panels store and send the raw reply byte unchanged.
        /// </summary>
        private byte _ModeAndSpeed;
        public byte ModeAndSpeed
        {
            get { return this._ModeAndSpeed; }
            set
            {
                this._ModeAndSpeed = value;
                this.NotifyPropertyChanged(this._ModeAndSpeed, "ACStatus");
            }
        }

        /// <summary>
        /// Only the default status layout reads this at offset 28, and only the default save layout
        /// sends it, at index 3.
        /// </summary>
        private byte _ACLock;
        public byte ACLock
        {
            get { return this._ACLock; }
            set
            {
                this._ACLock = value;
                this.NotifyPropertyChanged(this._ACLock, "ACStatus");
            }
        }

        /// <summary>
        /// Read at offset 34 in the default layout and offset 33 for new Enviro panels; sent in all
        /// three save layouts.
        /// </summary>
        private byte _ShaoFanMode;
        public byte ShaoFanMode
        {
            get { return this._ShaoFanMode; }
            set
            {
                this._ShaoFanMode = value;
                this.NotifyPropertyChanged(this._ShaoFanMode, "ACStatus");
            }
        }
        /// <summary>
        /// Raises its own name rather than "ACStatus". ReadTemperatureType sets it, as does the
        /// HVAC-module status read from offset 26, so whichever read runs last wins.
        /// </summary>
        private byte _TemperatureType;
        public byte TemperatureType
        {
            get { return this._TemperatureType; }
            set
            {
                this._TemperatureType = value;
                this.NotifyPropertyChanged(this._TemperatureType, "TemperatureType");
            }
        }
        /// <summary>
        /// This and SwingEnable both raise "SavePowerAndSwing" and "EnviroACSeting", matching the
        /// two-byte save that sends them together.
        /// </summary>
        private byte _PowerSaveEnable;
        public byte PowerSaveEnable
        {
            get { return this._PowerSaveEnable; }
            set
            {
                this._PowerSaveEnable = value;
                this.NotifyPropertyChanged(this._PowerSaveEnable, "SavePowerAndSwing");
                this.NotifyPropertyChanged(this._PowerSaveEnable, "EnviroACSeting");
            }
        }
        private byte _SwingEnable;
        public byte SwingEnable
        {
            get { return this._SwingEnable; }
            set
            {
                this._SwingEnable = value;
                this.NotifyPropertyChanged(this._SwingEnable, "SavePowerAndSwing");
                this.NotifyPropertyChanged(this._SwingEnable, "EnviroACSeting");
            }
        }
        /// <summary>
        /// Used only for new Enviro panels: read from offset 31 and sent at index 6 of that save
        /// layout.
        /// </summary>
        private byte _EnviroACMode;
        public byte EnviroACMode
        {
            get { return this._EnviroACMode; }
            set
            {
                this._EnviroACMode = value;
                this.NotifyPropertyChanged(this._EnviroACMode, "ACStatus");
            }
        }
        /// <summary>
        /// Used only for new Enviro panels: read from offset 32 and sent at index 7.
        /// </summary>
        private byte _EnviroACFanSpeed;
        public byte EnviroACFanSpeed
        {
            get { return this._EnviroACFanSpeed; }
            set
            {
                this._EnviroACFanSpeed = value;
                this.NotifyPropertyChanged(this._EnviroACFanSpeed, "ACStatus");
            }
        }
        /// <summary>
        /// These plain properties raise no notification.
        /// </summary>
        public byte EnviroWorkingMode { get; set; }
        /// <summary>
        /// The EnviroWorking values are filled only from offsets 35 to 37 of the Enviro status
        /// reply and are never sent back.
        /// </summary>
        public byte EnviroWorkingWind { get; set; }
        public byte EnviroWorkingFan { get; set; }
        /// <summary>
        /// Filled only by the default status layout, from offset 31, and absent from every save
        /// layout.
        /// </summary>
        public byte CurrentRunningStatus { get; set; }
        /// <summary>
        /// Only the low 7 bits are sent in the HVAC-module save.
        /// </summary>
        public byte CurrentTemperature { get; set; }//base 0,F from low to high control failed
        
        //设定是否要保存
        #region Save
        [JsonProperty()]
        private bool _isSaveSpeedAndModeChoose = false;
        /// <summary>
        /// Within this class the flag is only ever cleared, after a successful read or save of the
        /// speed and mode choices. Setting it true is left to outside code.
        /// </summary>
        public bool isSaveSpeedAndModeChoose
        {
            get { return this._isSaveSpeedAndModeChoose; }
            set
            {
                this._isSaveSpeedAndModeChoose = value;
            }
        }
        [JsonProperty()]
        private bool _isSavePowerAndSwing = false;
        /// <summary>
        /// Cleared by both ReadACSavePowerAndSwing and SaveACSavePowerAndSwing on success.
        /// </summary>
        public bool isSavePowerAndSwing
        {
            get { return this._isSavePowerAndSwing; }
            set
            {
                this._isSavePowerAndSwing = value;
            }
        }
        [JsonProperty()]
        private bool _isSaveTemperatureRange = false;
        /// <summary>
        /// Cleared only on success of the panel range read or save; a failed send leaves it as it
        /// was.
        /// </summary>
        public bool isSaveTemperatureRange
        {
            get { return this._isSaveTemperatureRange; }
            set
            {
                this._isSaveTemperatureRange = value;
            }
        }
        [JsonProperty()]
        private bool _isSaveTemperatureType = false;
        /// <summary>
        /// Cleared by ReadTemperatureType and SaveTemperatureType only when the send succeeds.
        /// </summary>
        public bool isSaveTemperatureType
        {
            get { return this._isSaveTemperatureType; }
            set
            {
                this._isSaveTemperatureType = value;
            }
        }
        [JsonProperty()]
        private bool _isSaveACStatus = false;
        /// <summary>
        /// Cleared by ReadCurrentStatus and SaveCurrentStatus on success.
        /// </summary>
        public bool isSaveACStatus
        {
            get { return this._isSaveACStatus; }
            set
            {
                this._isSaveACStatus = value;
            }
        }
        #endregion

        #region 保存温度单位
        /// <summary>
        /// Sends no request payload. The reply is indexed from temp after the call, so success
        /// means the ref buffer now holds the returned frame; failure returns false and leaves
        /// TemperatureType untouched.
        /// </summary>
        public bool ReadTemperatureType(DeviceBasic device)
        {
            byte[] temp = null;
            // Response payload data begins at offset 25 of the returned frame; that index offset
            // is used by every reader here.
            if (HDLUDP.AddBufToSndList(ref temp, 57632, device.SubnetID, device.DeviceID, false, true, true,
               CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                // Only the single byte at offset 25 is kept; the rest of the frame is ignored.
                this.TemperatureType = temp[25];
                CommonFunction.TimeBetwnNext(10, device);
                this.isSaveTemperatureType = false;
            }
            else return false;
            return true;
        }
        /// <summary>
        /// Sends TemperatureType as a one-byte payload. The save opcode sits two above the read
        /// opcode, the same spacing as every other read and save pair in this class.
        /// </summary>
        public bool SaveTemperatureType(DeviceBasic device)
        {
            byte[] temp = new byte[] { this.TemperatureType };
            if (HDLUDP.AddBufToSndList(ref temp, 57634, device.SubnetID, device.DeviceID, false, true, true,
                CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                CommonFunction.TimeBetwnNext(20, device);
                this.isSaveTemperatureType = false;
            }
            else return false;
            return true;
        }
        #endregion
        #region 空调风速与模式选择
        /// <summary>
        /// Fills both collections from one reply. The isSave flag is cleared after the if block,
        /// which is reached only when the send succeeded.
        /// </summary>
        public bool ReadACSpeedAndModeChoose(DeviceBasic device)
        {
            byte[] temp = null;
            if (HDLUDP.AddBufToSndList(ref temp, 57636, device.SubnetID, device.DeviceID, false, true, true,
                CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                // Clearing first keeps repeated reads from piling up entries. Without it, the
                // save's CopyTo would overflow its 11-byte buffer.
                this.FanSpeedChoose.Clear();
                // Offsets 25 to 29 are fan speeds and 30 to 35 are modes, the same 5+6 layout that
                // the save sends.
                for (byte i = 0; i < 5; i++)
                {
                    this.FanSpeedChoose.Add(temp[25 + i]);
                }
                this.ModeChoose.Clear();
                for (byte i = 0; i < 6; i++)
                {
                    this.ModeChoose.Add(temp[30 + i]);
                }
                // Default config overrides the read values: a count followed by the entries, e.g.
                // fan speeds 4,0,1,2,3 and modes 5,0,1,2,3,4.
                if (device.isReadDefaultConfig)
                {
                    this.FanSpeedChoose.Clear();
                    this.FanSpeedChoose.Add(4);
                    for (byte i = 0; i < 4; i++)
                        this.FanSpeedChoose.Add(i);
                    this.ModeChoose.Clear();
                    this.ModeChoose.Add(5);
                    for (byte i = 0; i < 5; i++)
                        this.ModeChoose.Add(i);
                }

                // The wait happens before the flag is cleared. Both happen only on success.
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            this.isSaveSpeedAndModeChoose = false;
            return true;
        }
        //FanSpeedChoose
        //ModeChoose
        public bool SaveACSpeedAndModeChoose(DeviceBasic device)
        {
            // When a collection holds fewer entries than its slot, the trailing bytes stay zero.
            // For example, four fan speeds leave byte 4 at 0.
            byte[] bufferData = new byte[5 + 6];
            // CopyTo throws if FanSpeedChoose holds more than 5 bytes or ModeChoose more than 6,
            // since they share this 11-byte buffer.
            this.FanSpeedChoose.CopyTo(bufferData, 0);
            this.ModeChoose.CopyTo(bufferData, 5);
            //[SubnetID][DeviceID][Opcode Hight][opcode low][备用,总是是0]TD[C0][C1][C2][C3][C4][40][41][42][43][44][45]  控制
            if (HDLUDP.AddBufToSndList(ref bufferData, 57638, device.SubnetID, device.DeviceID, false, true, true,
                CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                // A failed send returns before the flag is cleared, so the pending-save mark
                // survives for a retry.
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            this.isSaveSpeedAndModeChoose = false;
            return true;
        }

        #endregion
        #region 空调面板温度范围设置
        /// <summary>
        /// Rebuilds TeamperatureRange as eight entries and loads both limits from one reply frame.
        /// </summary>
        public bool ReadPanelTemperatureRange(DeviceBasic device)
        {
            byte[] temp = null;
            if (HDLUDP.AddBufToSndList(ref temp, 6400, device.SubnetID, device.DeviceID, false, true, true,
                CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                // Clearing first keeps the list at exactly eight entries, the count the save
                // indexes into.
                this.TeamperatureRange.Clear();
                for (byte i = 0; i < 6; i++)
                {
                    this.TeamperatureRange.Add(temp[25 + i]);//制冷最低，制冷最高，制暖最低，制暖最高，送风最低，送风最高
                }

                // Offset 31 is skipped; 32 and 33 become entries 6 and 7, which are written back
                // to buffer bytes 7 and 8.
                this.TeamperatureRange.Add(temp[32]);//高限制 0~15
                this.TeamperatureRange.Add(temp[33]);//低限制 16~32

                // Each assignment raises "TeamperatureRange" through the limit setters, on top of
                // the collection events above.
                this.FhLowLimit = temp[34];
                this.FhHighLimit = temp[35];

                if (device.isReadDefaultConfig)
                {
                    // Default yields eight entries alternating 0 and 30, so indexes 0 to 7 stay
                    // valid for the save.
                    this.TeamperatureRange.Clear();
                    // Four passes of two Adds give 0,30,0,30,0,30,0,30. The read values are
                    // discarded.
                    for (int i = 0; i < 4; i++)
                    {
                        this.TeamperatureRange.Add(0);//制冷最低，制热最低，送风最低，制冷最高，制热最高, 送风最高
                        this.TeamperatureRange.Add(30);
                    }
                    this.FhLowLimit = 5;//低限制
                    this.FhHighLimit = 35;//高限制
                }
                // Reached only after a successful send, whether or not defaults were applied.
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            this.isSaveTemperatureRange = false;
            return true;
        }
        /// <summary>
        /// The unit comes from the caller rather than from TemperatureType. With the default-config
        /// values and unit 0, the buffer traced below is 0,30,0,30,0,30,0,0,30,5,35.
        /// </summary>
        public bool SavePanelTemperatureRange(byte TemperatureUnit, DeviceBasic device)
        {
            byte[] bufferData = new byte[5 + 6];
            // The unit sits at index 6, between the six range bytes at 0 to 5 and the limits at 7
            // to 10.
            bufferData[6] = TemperatureUnit;//摄氏温度0  华氏1 温度(四季温度)
            for (byte i = 0; i < 6; i++)
                bufferData[i] = this.TeamperatureRange[i];//制冷最低，制冷最高，制暖最低，制暖最高，送风最低，送风最高
            //15~0   0~15 even-addr是Low
            bufferData[7] = this.TeamperatureRange[6];
            bufferData[8] = this.TeamperatureRange[7];
            // The limits are sent last, in the same order they are read from offsets 34 and 35.
            bufferData[9] = this.FhLowLimit;
            bufferData[10] = this.FhHighLimit;
            //[SubnetID][DeviceID][Opcode Hight]	[opcode low]	[备用,总是是0]TD[MIN][MAX][LIMIT][U][C0][C1][C2][C1][h][l]	控制
            if (HDLUDP.AddBufToSndList(ref bufferData, 6402, device.SubnetID, device.DeviceID, false, true, true,
                CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                // Waits 20 before clearing the flag, as every save here does.
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            this.isSaveTemperatureRange = false;
            return true;
        }
        #endregion
        #region 空调温度控制节能和方向按钮
        /// <summary>
        /// Reads two bytes: power saving at offset 25 and swing at offset 26.
        /// </summary>
        public bool ReadACSavePowerAndSwing(DeviceBasic device)
        {
            byte[] temp = null;
            if (HDLUDP.AddBufToSndList(ref temp, 6415, device.SubnetID, device.DeviceID, false, true, true,
                CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                // Default config forces power saving on but keeps the device's swing value.
                this.PowerSaveEnable = temp[25];
                this.SwingEnable = temp[26];
                if (device.isReadDefaultConfig)
                    this.PowerSaveEnable = 1;
                // Here the flag is cleared before the wait rather than after; either way it
                // happens only on success.
                this.isSavePowerAndSwing = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            else return false;
            return true;
        }
        /// <summary>
        /// The payload order, power saving then swing, matches the offsets the read uses.
        /// </summary>
        public bool SaveACSavePowerAndSwing(DeviceBasic device)
        {
            byte[] tempData = new byte[2];
            tempData[0] = this.PowerSaveEnable;
            tempData[1] = this.SwingEnable;

            if (HDLUDP.AddBufToSndList(ref tempData, 6417, device.SubnetID, device.DeviceID, false, true, true,
                 CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                this.isSavePowerAndSwing = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }

        #endregion
        #region 空调当前状态控制&保存
        /// <summary>
        /// Sends the loop ID as a one-byte request. The opcode and the offsets parsed from the
        /// reply both depend on which device-type list contains device.DeviceType.
        /// </summary>
        public bool ReadCurrentStatus(DeviceBasic device)
        {
            // The loop ID is the request payload; reply offsets differ by panel family.
            byte[] bufferData = new byte[]
            {
                (byte) this.LoopID,
            };
            // Used for any device found in neither list below.
            int opcodeTemperature = 0x0000E0EC;//空调当前状态读取&控制

            // Opcode choice and the reply layout below must use the same device-type tests, in the
            // same order.
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(device.DeviceType))
                opcodeTemperature = 0x000019AE;
            else if (HVACDeviceTypeList.HDLHVACModuleDeviceTypeLists.Contains(device.DeviceType))
                opcodeTemperature = 0x00001938;
            // The reply replaces bufferData through the ref argument, so the offsets below index
            // the returned frame, not the one-byte request.
            if (HDLUDP.AddBufToSndList(ref bufferData, opcodeTemperature, device.SubnetID, device.DeviceID, false, false, true,
                CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(device.DeviceType))
                {
                    // In the new Enviro layout, offsets 25 and 34 are not read.
                    this.Power = bufferData[26];
                    this.CoolTemperature = bufferData[27];
                    this.HeatTemperature = bufferData[28];
                    this.AutoTemperature = bufferData[29];
                    this.ChuShiTemperature = bufferData[30];
                    this.EnviroACMode = bufferData[31];
                    this.EnviroACFanSpeed = bufferData[32];
                    this.ShaoFanMode = bufferData[33];
                    this.EnviroWorkingMode = bufferData[35];
                    this.EnviroWorkingWind = bufferData[36];
                    this.EnviroWorkingFan = bufferData[37];
                    this.CurrentTemperature = bufferData[38];
                }
                else if (HVACDeviceTypeList.HDLHVACModuleDeviceTypeLists.Contains(device.DeviceType))
                {
                    // In the HVAC-module layout, offset 32 is not read.
                    this.TemperatureType = bufferData[26];
                    this.CurrentTemperature = bufferData[27];
                    this.CoolTemperature = bufferData[28];
                    this.HeatTemperature = bufferData[29];
                    this.AutoTemperature = bufferData[30];
                    this.ChuShiTemperature = bufferData[31];
                    //先发风速在发模式
                    this.Power = bufferData[33];
                    // Packs the mode into the high nibble and the fan speed into the low nibble,
                    // e.g. mode 1, speed 2 gives 0x12.
                    this.ModeAndSpeed = Convert.ToByte(((bufferData[34] << 4) & 0xf0) + (bufferData[35] & 0x0f));
                }
                else
                {
                    // The default layout reads offsets 25 to 34 in one contiguous run.
                    this.Power = bufferData[25];
                    this.CoolTemperature = bufferData[26];
                    this.ModeAndSpeed = bufferData[27];
                    this.ACLock = bufferData[28];

                    this.CurrentTemperature = bufferData[29];
                    this.HeatTemperature = bufferData[30];
                    this.CurrentRunningStatus = bufferData[31];
                    this.AutoTemperature = bufferData[32];
                    this.ChuShiTemperature = bufferData[33];
                    this.ShaoFanMode = bufferData[34];
                }
                // Only the four setpoints are forced to 20. Power, mode, fan speed and the other
                // status bytes keep the values just read.
                if (device.isReadDefaultConfig)
                {
                    this.CoolTemperature = 20;
                    this.HeatTemperature = 20;
                    this.AutoTemperature = 20;
                    this.ChuShiTemperature = 20;
                }
                this.isSaveACStatus = false;
                CommonFunction.TimeBetwnNext(10, device);
            }
            // Returns false when the send fails, like the other readers.
            else return false;
            return true;
        }

        /// <summary>
        /// Flips the channel's test state, shows it in the grid cell and sends it. Returns nothing,
        /// so a failed send is not reported and the cell has already changed by then.
        /// </summary>
        public void TestChannel(DeviceBasic temp, DataGridViewCell cell)
        {
            // The payload is 0x03, the test status, the loop ID and then two bytes left at zero.
            byte[] SendCommandData = new byte[5];
            SendCommandData[0] = 0x03;
            // Toggles 0 to 1 and back; any other TestStatus value is sent unchanged, with the cell
            // left as it is.
            if (this.TestStatus == 0)
            {
                this.TestStatus = 1;
                cell.Value = Properties.Resources.ON;
            }
            else if (this.TestStatus == 1)
            {
                this.TestStatus = 0;
                cell.Value = Properties.Resources.OFF;
            }
            // When TestStatus was neither 0 nor 1, it is sent as is.
            SendCommandData[1] = this.TestStatus;
            SendCommandData[2] = (byte)this.LoopID;
            // Sent once, with no wait for a reply.
            HDLUDP.AddBufToSndList(ref SendCommandData, 58328, temp.SubnetID, temp.DeviceID, false, false, false, false, temp.DeviceIP, temp);
        }

        /// <summary>
        /// Builds the default eight-byte layout first, then replaces it for new Enviro panels or
        /// HVAC modules. The type tests and their order match ReadCurrentStatus.
        /// </summary>
        public bool SaveCurrentStatus(DeviceBasic device)
        {
            // Each default and per-type save opcode sits two above its status read opcode.
            int opcodeTemperature = 0x0000E0EE;
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(device.DeviceType))
                opcodeTemperature = 0x000019B0;
            else if (HVACDeviceTypeList.HDLHVACModuleDeviceTypeLists.Contains(device.DeviceType))
                opcodeTemperature = 0x0000193A;
            // The default layout leaves out CurrentTemperature and CurrentRunningStatus, which the
            // read takes from offsets 29 and 31, so its order differs from the reply.
            byte[] tempData = new byte[]
            {
               this.Power,
               this.CoolTemperature,//只控制制冷与送风温度
               this.ModeAndSpeed,
               this.ACLock,

               this.HeatTemperature,
               this.AutoTemperature,
               this.ChuShiTemperature,
               this.ShaoFanMode,
            };

            // The Enviro layout is ten bytes: the loop ID, the status values and TemperatureType
            // last.
            if (EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(device.DeviceType))
            {
                tempData = new byte[]
                {
                    (byte)this.LoopID,
                    this.Power,
                    this.CoolTemperature,
                    this.HeatTemperature,
                    this.AutoTemperature,
                    this.ChuShiTemperature,
                    this.EnviroACMode,
                    this.EnviroACFanSpeed,
                    this.ShaoFanMode,
                    this.TemperatureType,
                };
            }
            else if (HVACDeviceTypeList.HDLHVACModuleDeviceTypeLists.Contains(device.DeviceType))
            {
                // Thirteen bytes. Indexes 9 and 10 split ModeAndSpeed back into mode and speed, so
                // 0x31 gives mode 3 and speed 1, and index 11 then takes AutoTemperature.
                tempData = new byte[]
                {
                    (byte)this.LoopID,
                    this.TemperatureType,
                    Convert.ToByte(this.CurrentTemperature & 0x7F),
                    this.CoolTemperature,
                    this.HeatTemperature,
                    this.AutoTemperature,
                    this.ChuShiTemperature,
                    this.ModeAndSpeed,
                    this.Power,
                    Convert.ToByte((this.ModeAndSpeed & 0xf0) >> 4),
                    Convert.ToByte(this.ModeAndSpeed & 0x0f),
                    0x00,//温度，当前模式下对应温度
                    this.ShaoFanMode
                };
                // Mode 2 and unknown modes leave the setpoint byte at 0.
                if (tempData[9] == 0x00)
                    tempData[11] = this.CoolTemperature;
                else if (tempData[9] == 0x01)
                    tempData[11] = this.HeatTemperature;
                else if (tempData[9] == 0x03)
                    tempData[11] = this.AutoTemperature;
                else if (tempData[9] == 0x04)
                    tempData[11] = this.ChuShiTemperature;
            }
            // As in the read, the sixth argument is false here, while the configuration reads and
            // saves pass true.
            if (HDLUDP.AddBufToSndList(ref tempData, opcodeTemperature, device.SubnetID, device.DeviceID, false, false, true,
                CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                // The flag is cleared before the wait.
                this.isSaveACStatus = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            // Returns false and isSaveACStatus stays set when the send fails.
            else return false;
            return true;
        }
        #endregion

    }
}
