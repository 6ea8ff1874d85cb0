/*
 * Holds the shared numeric codes used by the device classes: upgrade results, UI language,
 * function element kinds, add modes, target control types, gateway sensor kinds, per-category
 * configuration type and property codes, invalid-target definitions, sidebar actions and offline
 * device groups. All of them are nested inside one class, so callers write CommonEnum.FunctionList
 * and similar. Each enum is int-based. Where members carry explicit hex values, those numbers, not
 * their declaration order, are what casts to and from integers produce. Enums without explicit
 * values number their members from 0 in declaration order.
 */
namespace DeviceCommon
{
    /// <summary>
    /// Acts purely as a container: it has no fields or methods, and the nested types are its only
    /// content.
    /// </summary>
    public class CommonEnum
    {
        /// <summary>
        /// Success is 0, which is also default(UpgradStatus), so an unset status reads as Success.
        /// </summary>
        public enum UpgradStatus
        {
            Success = 0x0,
            Failed = 0x1,
            /// <summary>
            /// Fail is an alias with the same integer 1 as Failed, so any comparison with one also
            /// matches the other. Enum.GetName or ToString on 1 is not guaranteed to return a
            /// particular one of the two names.
            /// </summary>
            Fail = Failed,
        }
        /// <summary>
        /// 与ControlCommonCscont.LanguageID的取值一致
        /// </summary>
        public enum LanguageID
        {
            /// <summary>
            /// Casting a stored number gives English for 0 and Chinese for 1. Any other int still
            /// casts without error but matches no named member.
            /// </summary>
            English = 0,
            Chinese = 1,
        }
        /// <summary>
        /// The high byte of most members groups them: 0x01xx lighting, 0x02xx curtains, 0x04xx dry
        /// contact and buttons, 0x05xx sensors, 0x07xx air conditioning, 0x08xx floor heating,
        /// 0x09xx audio. These high bytes equal the matching LargeType values, e.g. LightDimming
        /// 0x0100 &gt;&gt; 8 = 0x01 = LargeType.light. UnKown 0xffff and Other 0xfffe fall in no
        /// group. Declaration order does not follow numeric order (CurtainShutters 0x0203 is listed
        /// before CurtainTrietex 0x0200), so sorting by value reorders members.
        /// </summary>
        public enum FunctionList
        {
            /// <summary>
            ///无效功能元件
            /// </summary>
            UnKown = 0xffff,
            /// <summary>
            ///其他设备
            /// </summary>
            Other = 0xfffe,

            /// <summary>
            ///调光元件 
            /// </summary>
            LightDimming = 0x0100,
            /// <summary>
            ///继电器元件 
            /// </summary>
            LightSwitch = 0x0101,
            /// <summary>
            ///色温功能元件 
            /// </summary>
            LightCCT = 0x0102,
            /// <summary>
            ///RGB彩灯功能元件 
            /// </summary>
            LightRGB = 0x0103,
            /// <summary>
            ///RGBW彩灯功能元件 
            /// </summary>
            LightRGBW = 0x0104,
            /// <summary>
            ///RGBWY彩灯功能元件 
            /// </summary>
            LightRGBWY = 0x0105,
            /// <summary>
            ///DALI功能元件
            /// </summary>
            LightDALI = 0x0107,
            /// <summary>
            ///双通道电流检测功能块
            /// </summary>
            LightCurrentDetaction = 0x010C,
            


            /// <summary>
            ///窗帘通用 ///按键的元件对断电电机几乎没啥用，而按键对同一通道的继电器模块却是刚好相反
            /// </summary>
            CurtainShutters = 0x0203,

            /// <summary>
            ///窗帘模块（百分比控制，顺逆时针计时）
            /// </summary>
            CurtainModule = 0x0202,

            /// <summary>
            ///窗帘element_curtain_1
            /// </summary>
            CurtainTrietex = 0x0200,

            /// <summary>
            ///窗帘element_curtain_2
            /// </summary>
            CurtainRoller = 0x0201,

            /// <summary>
            /// 干接点区分
            /// </summary>
            DryContact = 0x0400,
            /// <summary>
            ///按键元件(元件27)
            /// </summary>
            Button = 0x0401,

            /// <summary>
            ///空调元件
            /// </summary>
            HVAC = 0x0700,
            /// <summary>
            ///红外转发
            /// </summary>
            IRAC = 0x0702,
            /// <summary>
            ///空调面板
            /// </summary>
            ACPanel = 0x0703,

            /// <summary>
            ///地暖元件
            /// </summary>
            FoolHeat = 0x0800,
            /// <summary>
            ///地暖面板
            /// </summary>
            FoolHeatPanel = 0x0801,

            /// <summary>
            ///音频模块
            /// </summary>
            MusicModel = 0x0900,
            /// <summary>
            ///第三方音频
            /// </summary>
            ThirdPartMusic = 0x0901,                        
            /// <summary>
            ///音频控制面板
            /// </summary>
            MusicPanel = 0x0902,                        
            /// <summary>
            /// Written as 0x903, this is the same value as 0x0903. The audio members from 0x0900 to
            /// 0x0906 run without gaps.
            /// </summary>
            CustomMusic = 0x903,

            /// <summary>
            /// Like its neighbours, 0x0904 has high byte 0x09, so any check that classifies
            /// elements by value &gt;&gt; 8 puts it with the audio group.
            /// </summary>
            HomePlayMusic = 0x0904,                        
            SpeakMusic = 0x0905,

            /// <summary>
            /// HopeMusic (0x0906) differs from HomePlayMusic (0x0904) by two, and from SpeakMusic
            /// (0x0905) by one, so the three cannot be told apart by their names alone.
            /// </summary>
            HopeMusic = 0x0906,



            /// <summary>
            ///安防模块元件
            /// </summary>
            SecurityModule = 0xA00,

            /// <summary>
            /// 电表的功能元件
            /// </summary>
            EnergyMeter = 0xD00,

            /// <summary>
            /// 风机控制
            /// </summary>
            FanControl = 0x1000,

            /// <summary>
            /// 新风
            /// </summary>
            FreshAir = 0x1300,

            /// <summary>
            /// 金茂新风
            /// </summary>
            AlteVoFreshAir = 0x1301,
            /// <summary>
            /// 红外遥控按键
            /// </summary>
            IRKey = 0x0300,
            /// <summary>
            /// uv元件
            /// </summary>
            UV = 0x6400,
            /// <summary>
            /// 设备场景
            /// </summary>
            DeviceScene = 0x1100,
            /// <summary>
            /// 浴室元件
            /// </summary>
            Bathroom = 0x1400,


            /// <summary>
            ///干接点传感器
            /// </summary>
            DryContactSensor = 0x0500,
            /// <summary>
            ///人体传感器
            /// </summary>
            MovtionSensor = 0x0501,
            /// <summary>
            ///温度传感器
            /// </summary>
            TemperatureSensor = 0x0502,
            /// <summary>
            ///湿度传感器
            /// </summary>
            HumiditySensor = 0x0503,
            /// <summary>
            ///照度传感器
            /// </summary>
            LuxSensor = 0x0504,
            /// <summary>
            ///TVOC传感器
            /// </summary>
            TVOCSensor = 0x0505,
            /// <summary>
            ///PM25传感器
            /// </summary>
            PM25Sensor = 0x0506,
            /// <summary>
            ///CO2传感器
            /// </summary>
            CO2Sensor = 0x0507,
            /// <summary>
            ///可燃气传感器
            /// </summary>
            GasSensor = 0x050a,
            /// <summary>
            ///烟感传感器
            /// </summary>
            SmokerSensor = 0x050b,
            /// <summary>
            ///漏水传感器
            /// </summary>
            WaterSensor = 0x0519,
            /// <summary>
            ///门磁传感器
            /// </summary>
            DoorWindSensor = 0x051a,
            /// <summary>
            ///紧急按钮传感器
            /// </summary>
            EmergencyHelpSensor = 0x051b,
            /// <summary>
            ///栅栏传感器
            /// </summary>
            ShanlanSensor = 0x051e,
            /// <summary>
            ///对射传感器
            /// </summary>
            DuisheSensor = 0x051f,
            /// <summary>
            ///超声波/红外对射传感器
            /// </summary>
            UltrasonicSensor = 0x0520,
        }



        /// <summary>
        /// Numbering starts at 1, so default(DeviceAddType), which is 0, has no name. An
        /// uninitialised field of this type therefore matches none of the three modes.
        /// </summary>
        public enum DeviceAddType
        {
            /// <summary>
            /// 搜索设备
            /// </summary>
            OnlineSearch = 1,
            /// <summary>
            /// 离线添加
            /// </summary>
            OffLineAdd = 2,
            /// <summary>
            /// 创建虚拟设备
            /// </summary>
            VirtualAdd = 3,
        }

        /// <summary>
        /// Apart from Invalid, the codes run from 0x55 to 0x74 with gaps: 0x5A, 0x5B, 0x5D, 0x61 to
        /// 0x63 and 0x71 are not defined. A byte in a gap still casts to this enum, so
        /// Enum.IsDefined is what separates known codes from unknown ones. Every defined value fits
        /// in one byte.
        /// </summary>
        public enum TargetControlType
        {
            /// <summary>
            /// Zero is also default(TargetControlType), so an unset target reads as Invalid.
            /// </summary>
            Invalid = 0x00,//无效目标确认
            Scene = 0x55,
            Sequence = 0x56,
            TimerSwitch = 0x57,
            UniversalSwitch = 0x58,
            SingleChannelControl = 0x59,
            CurtainSwitch = 0x5C,
            GPRSControl = 0x5E,
            PanelControl = 0x5F,
            PressKeyContinuously = 0x60,
            BroadcastScene = 0x64,
            BroadcastChannel = 0x65,
            SecurityModule = 0x66,
            MusicControl = 0x67,
            UniversalControl = 0x68,
            LinkPage = 0x69,
            DALIAreaDimmer = 0x6a,
            RGBAjust = 0x6b,
            InfraredControl = 0x6c,
            LogicLightControl = 0x6d,
            LogicScene = 0x6e,
            Valid_InValid= 0x6f,
            /// <summary>
            /// This is the same number, 0x70, as InvalidFunctionAndTargetAddDefine.LCD_LEDSleep, so
            /// a raw 0x70 maps to a member of that name in either enum.
            /// </summary>
            LCD_LEDSleep = 0x70,
            GroupControl = 0x72,
            RGBControl = 0x73,
            FreshAirControl = 0x74,

        }

        /// <summary>
        /// Sensor kinds are numbered 1 to 19 with no gaps, so a valid code satisfies 1 ≤ n ≤ 19.
        /// These numbers are independent of the 0x05xx sensor values in FunctionList: the movement
        /// sensor is 1 here but 0x0501 there.
        /// </summary>
        public enum AdvanceGatewaySensorEnum
        {
            /// <summary>
            /// None uses 0xffff rather than 0, so default(AdvanceGatewaySensorEnum) is 0, which is
            /// neither None nor any sensor.
            /// </summary>
            None = 0xffff,
            /// <summary>
            /// 人体传感器
            /// </summary>
            Sensor_Movement = 1,
            /// <summary>
            /// 温度传感器
            /// </summary>
            Sensor_Temperature = 2,
            /// <summary>
            /// 湿度传感器
            /// </summary>
            Sensor_Humidity = 3,
            /// <summary>
            /// 光照度传感器
            /// </summary>
            Sensor_Light = 4,
            /// <summary>
            /// tvoc传感器
            /// </summary>
            Sensor_TVOC = 5,
            /// <summary>
            /// PM25传感器
            /// </summary>
            Sensor_PM25 = 6,
            /// <summary>
            /// co2传感器
            /// </summary>
            Sensor_CO2 = 7,
            /// <summary>
            /// 毫米波传感器
            /// </summary>
            Sensor_Millimeter = 8,
            /// <summary>
            /// 烟雾传感器
            /// </summary>
            Sensor_Smoke = 9,
            /// <summary>
            /// 干节点传感器
            /// </summary>
            Sensor_Drycontact = 10,
            /// <summary>
            /// 大面积毫米波传感器
            /// </summary>
            Sensor_Megascopic_Millimeter_Wave = 11,
            /// <summary>
            /// 一键求助
            /// </summary>
            Sensor_Help = 12,
            /// <summary>
            /// 漏水传感器
            /// </summary>
            Sensor_Water = 13,
            /// <summary>
            /// 可燃气传感器
            /// </summary>
            Sensor_Gas = 14,
            /// <summary>
            /// 超声波传感器
            /// </summary>
            Sensor_Ultrasonic = 15,
            /// <summary>
            /// PIR传感器
            /// </summary>
            Sensor_PIR = 16,
            /// <summary>
            /// 门磁传感器
            /// </summary>
            Sensor_DoorWindow = 17,
            /// <summary>
            /// 栅栏传感器
            /// </summary>
            Sensor_Shanlan = 18,
            /// <summary>
            /// 对射传感器
            /// </summary>
            Sensor_Duishe = 19,
        }
        /// <summary>
        /// For each category in LargeType, this class nests a small-type enum and a property enum.
        /// Property numbers restart at 0x00 in each category (remark is 0x00 in every property enum
        /// except BasicInfoProertie). A property code therefore only identifies a field together
        /// with its large and small type.
        /// </summary>
        public class DeviceConfigLargeAndSmallType
        {
            /// <summary>
            /// These values match the high byte of the corresponding FunctionList members: light
            /// 0x01 ↔ 0x01xx, curtain 0x02 ↔ 0x02xx, freshair 0x13 ↔ FreshAir 0x1300. The values
            /// 0x03, 0x06 and 0x0A to 0x12 are not defined.
            /// </summary>
            public enum LargeType
            {
                basicInfo = 0x00,
                light = 0x01,
                curtain = 0x02,
                button = 0x04,
                sensor = 0x05,
                ac = 0x07,
                fh = 0x08,
                music = 0x09,
                freshair = 0x13,
                thethirdpart = 0x14,
            }

            public enum BasicInfoSmallType
            {
                basicInfo = 0x00,
            }
            /// <summary>
            /// Codes start at 0x05 rather than 0x00. The values 0x00 to 0x04, 0x08 and 0x0A to 0x0D
            /// are not defined, and from 0x0E up to 0x21 the codes are contiguous.
            /// </summary>
            public enum BasicInfoProertie
            {
                Backlight = 0x05,
                /// <summary>
                /// TemperatureType is 0x06 here, but 0x02 in ACPropertie and FHPropertie and 0x03
                /// in FreshAirPropertie. A name cannot be carried from one enum to another by
                /// casting its value.
                /// </summary>
                TemperatureType = 0x06,
                TemperatureBroadcast = 0x07,
                ShowTimeAndDateDisplayMode = 0x09,
                ShortCut = 0x0E,
                LinkPage = 0x0F,
                StandbyTime = 0x10,
                SceenTime = 0x11,
                UIStyle = 0x12,
                Language = 0x13,
                PageEnable = 0x14,
                Enviroment = 0x15,
                DateAndTime = 0x16,
                CurrentVoltage = 0x17,
                SleepEnable = 0x18,
                HumidityCompensation = 0x19,
                EnviromentTargetDevice = 0x1A,
                PasswordConfiguration = 0x1B,           
                TemperatureHighPrecision = 0x1C,
                SleepBrightness = 0x1D,
                ReadVersion= 0x1E,
                BackLightRgb= 0x1F,
                WhiteBalanceRgb= 0x20,
                TemperatureAccuracy = 0x21,

            }

            /// <summary>
            /// Each category has a single small type, except music with three and third party with
            /// two. LightSmallType.button is 0x0C while ButtonSmallType.button is 0x01, so equal
            /// names do not mean equal codes.
            /// </summary>
            public enum LightSmallType
            {
                button = 0x0C,
            }
            /// <summary>
            /// Light properties are contiguous from 0x00 to 0x0A, so any byte in that range names a
            /// member.
            /// </summary>
            public enum LightPropetie
            {
                remark = 0x00,
                LoadMinLimit = 0x01,
                LoadMaxLimit = 0x02,
                LoadMaxLevel = 0x03,
                Curve = 0x04,
                SwitchDelay = 0x05,
                ProtectDelay = 0x06,
                Power = 0x07,
                Button = 0x08,
                Temperature = 0x09,
                IconType = 0x0A,
            }
            

            public enum CurtainSmallType
            {
                button = 0x03,
            }
            /// <summary>
            /// Curtain properties are contiguous from 0x00 to 0x05.
            /// </summary>
            public enum CurtainPropertie
            {
                remark = 0x00,
                runtime = 0x01,
                Motordirection = 0x02,
                JobTime = 0x03,
                Button = 0x04,
                IconType = 0x05,
            }
            public enum ButtonSmallType
            {
                button = 0x01,
            }
            /// <summary>
            /// The value 0x06 is skipped: statuslightcolor is 0x05 and TargetValid is 0x07.
            /// Iterating the numbers 0 to 8 therefore hits an undefined value at 6.
            /// </summary>
            public enum ButtonPropertie
            {
                remark = 0x00,
                mode = 0x01,
                dimmingenable =0x02,
                savedimming =0x03,
                statuslight =0x04,
                statuslightcolor=0x05,
                TargetValid = 0x07,
                IconType = 0x08,

            }
            public enum SensorSmallType
            {
                motion = 0x01,
            }
            /// <summary>
            /// Only 0x00 to 0x02 are defined for sensors.
            /// </summary>
            public enum SensorPropertie
            {
                remark = 0x00,
                enable = 0x01,
                sensitivity = 0x02,
            }
            public enum ACSmallType
            {
                HVAC = 0x00,
            }
            /// <summary>
            /// The first six codes, remark through TemperatureCompensate (0x00 to 0x05), match
            /// FHPropertie name for name. After that the two enums diverge: 0x06 is Fan here but
            /// FHControlType there.
            /// </summary>
            public enum ACPropertie
            {
                remark = 0x00,
                mode = 0x01,
                TemperatureType = 0x02,
                TemperatureRange = 0x03,
                TemperatureSource = 0x04,
                TemperatureCompensate = 0x05,
                Fan = 0x06,
                SwingFan = 0x07,
                OperationType = 0x08,
                SaveEnergy = 0x09,
                Propertie = 0x0A,
                /// <summary>
                /// Environment temperature is 0x0B here but 0x0E in FHPropertie.
                /// </summary>
                EnviroTemperature = 0x0B,            
            }

            public enum FHSmallType
            {
                FHPanle = 0x02,
            }
            /// <summary>
            /// Floor-heating properties are contiguous from 0x00 to 0x0F.
            /// </summary>
            public enum FHPropertie
            {
                remark = 0x00,
                mode = 0x01,
                TemperatureType = 0x02,
                TemperatureRange = 0x03,
                TemperatureSource = 0x04,
                TemperatureCompensate = 0x05,
                FHControlType = 0x06,
                FHCycle = 0x07,
                pmw = 0x08,
                speed = 0x09,
                Propertie = 0x0A,
                fhmode = 0x0B,
                timmer = 0x0C,
                relaychannel = 0x0D,
                EnviroTemperature=0x0E,
                ModeTempreture=0x0F,
            }


            public enum MusicSmallType
            {
                /// <summary>
                /// Music is the one category with three small types, numbered 0x00 to 0x02.
                /// </summary>
                musicmodule = 0x00,
                ThirdPart = 0x01,
                musicPanle = 0x02,
            }


            public enum MusicPropertie
            {
                /// <summary>
                /// Music properties run 0x00 to 0x03 without gaps.
                /// </summary>
                remark = 0x00,
                SourceEnable = 0x01,
                SourceChoose = 0x02,
                Porpertie = 0x03,
            }

            public enum FreshAirSmallType
            {
                freshairsys = 0x00,
            }

            /// <summary>
            /// The temperature fields are ordered differently from ACPropertie. Here
            /// TemperatureType is 0x03, TemperatureRange 0x04 and TemperatureSource 0x06, against
            /// 0x02, 0x03 and 0x04 there. TemperatureCompensate is 0x05 in both.
            /// </summary>
            public enum FreshAirPropertie
            {
                remark = 0x00,
                mode = 0x01,
                Fan = 0x02,
                TemperatureType = 0x03,
                TemperatureRange = 0x04,
                TemperatureCompensate = 0x05,
                TemperatureSource = 0x06,
                Propertie = 0x07,
                display = 0x08,
                EnvironmentalParametersSource = 0x09,
                TimedQueryStatus = 0x0A,
            }

            /// <summary>
            /// RS232 is 0 and RS485 is 1, so default(TheThirdPartSmallType) reads as RS232.
            /// </summary>
            public enum TheThirdPartSmallType
            {
                RS232 = 0x00,
                RS485 = 0x01,
            }
        }
        /// <summary>
        /// Codes 0x00 to 0x1E are contiguous, followed by 0x70, 0x101 and 0x102. The last two
        /// exceed a byte, and casting them to byte keeps only the low byte. For example,
        /// (byte)PanelAC = 0x01, the same as IR_function.
        /// </summary>
        public enum InvalidFunctionAndTargetAddDefine
        {
            /// <summary>
            /// Zero is also default(InvalidFunctionAndTargetAddDefine), so an unset value reads as
            /// Invalid.
            /// </summary>
            Invalid = 0x00,
            /// <summary>
            /// 红外设备
            /// </summary>
            IR_function = 0x01,
            /// <summary>
            /// 面板按键锁 
            /// </summary>
            Lock_key_of_panel = 0x02,
            /// <summary>
            /// 空调开关键
            /// </summary>
            AC_power = 0x03,
            /// <summary>
            /// 制冷温度
            /// </summary>
            Cooling_temp = 0x04,
            /// <summary>
            /// 调节风速 
            /// </summary>
            FAN_speed = 0x05,
            /// <summary>
            /// 调节空调模式
            /// </summary>
            AC_mode = 0x06,
            /// <summary>
            /// 制热温度
            /// </summary>
            AC_heating_temp = 0x07,
            /// <summary>
            /// 自动温度
            /// </summary>
            AC_auto_temp = 0x08,
            /// <summary>
            /// 升温度
            /// </summary>
            AC_rise_temp = 0x09,
            /// <summary>
            /// 降温度
            /// </summary>
            AC_decrese_temp = 0x0a,
            /// <summary>
            /// 控制液晶背光开关
            /// </summary>
            LCD_backlight_status = 0x0b,
            /// <summary>
            /// 锁住空调面板
            /// </summary>
            Lock_AC = 0x0c,
            /// <summary>
            /// 面板背光
            /// </summary>
            Backlight = 0x0d,
            /// <summary>
            /// 面板指示灯 
            /// </summary>
            Status_lights = 0x0e,
            /// <summary>
            /// 面板按键屏蔽 
            /// </summary>
            Shield_button = 0x0f,
            /// <summary>
            /// 面板页面屏蔽  
            /// </summary>
            Shield_page = 0x10,
            /// <summary>
            /// 控制面板上面的控制按键开关状态
            /// </summary>
            Control_button_status = 0x11,
            /// <summary>
            /// 控制面板上面的控制按键  
            /// </summary>
            Control_button = 0x12,
            /// <summary>
            /// 除湿温度
            /// </summary>
            AC_dry_temp = 0x13,
            /// <summary>
            /// 地暖开关键
            /// </summary>
            FH_power = 0x14,
            /// <summary>
            /// 地暖模式控制
            /// </summary>
            FH_mode = 0x15,
            /// <summary>
            /// 地暖升温键
            /// </summary>
            FH_rise_temp = 0x16,
            /// <summary>
            /// 地暖降温键
            /// </summary>
            FH_decrese_temp = 0x17,
            /// <summary>
            /// 锁住设置页面按键
            /// </summary>
            Lock_setup_page = 0x18,
            /// <summary>
            /// 地暖预设温度
            /// </summary>
            FH_normal_temp = 0x19,
            /// <summary>
            /// 地暖白天温度
            /// </summary>
            FH_day_temp = 0x1A,
            /// <summary>
            /// 地暖夜间温度
            /// </summary>
            FH_night_temp = 0x1B,
            /// <summary>
            /// 地暖离家温度
            /// </summary>
            FH_away_temp = 0x1C,
            /// <summary>
            /// 控制面板上面选项卡  
            /// </summary>
            Choose_page = 0x1D,
            /// <summary>
            /// 界面上所有的红外设备关键字   
            /// </summary>
            IR_trigger_key_targets = 0x1E,
            /// <summary>
            /// LCD休眠时指示灯状态控制
            /// </summary>
            LCD_LEDSleep = 0x70,
            /// <summary>
            /// 风机面板
            /// </summary>
            PanelAC = 0x101,
            /// <summary>
            /// 地暖面板
            /// </summary>
            PanelFH = 0x102,
        }

        /// <summary>
        /// No explicit values are given: HouseAreaDragOver is 0, UnallocatedNodeDragOver 1 and
        /// myBuildingList 2. Inserting a member earlier would shift the numbers of every member
        /// after it.
        /// </summary>
        public enum SysSidFunctionEnum
        {
            HouseAreaDragOver,
            UnallocatedNodeDragOver,
            myBuildingList,//新增的栏目

        }
        /// <summary>
        /// 离线类型
        /// </summary>
        public enum OFFlineDeviceClassify
        {
            /// <summary>
            /// mesh
            /// </summary>
            Mesh,
            /// <summary>
            /// 灯盒，dimmer
            /// </summary>
            Dimmer,
            /// <summary>
            /// 继电
            /// </summary>
            Relay,
            /// <summary>
            /// 窗帘
            /// </summary>
            Curtain,
            /// <summary>
            /// 按键面板
            /// </summary>
            Panle,
            /// <summary>
            /// 音频
            /// </summary>
            Music,
            /// <summary>
            /// 感应器
            /// </summary>
            Sensor,
            /// <summary>
            /// 干结点
            /// </summary>
            DryContact,
            /// <summary>
            /// 红外
            /// </summary>
            IR,
            /// <summary>
            /// 空调
            /// </summary>
            HVAC,
            /// <summary>
            /// 地暖
            /// </summary>
            FH,
            /// <summary>
            /// 系统设置
            /// </summary>
            SystemDevice,
            /// <summary>
            /// 门口按键
            /// </summary>
            DoorBell,
            /// <summary>
            /// 刷卡器
            /// </summary>
            CardReader,
            /// <summary>
            /// 酒店主机
            /// </summary>
            HotelHost,
            /// <summary>
            /// FreshAir has no explicit value and follows HotelHost, so it is 15, counting Mesh as
            /// 0.
            /// </summary>
            FreshAir,
            /// <summary>
            /// Overview is pinned at 0xFE. SpecialFirmware below is 0x10 = 16, one above FreshAir,
            /// so the explicit values do not collide with the implicit ones.
            /// </summary>
            Overview=0xFE,
            /// <summary>
            /// 特殊固件
            /// </summary>
            SpecialFirmware = 0x10,
            /// <summary>
            /// None is 0xFF, while default(OFFlineDeviceClassify) is 0, which is Mesh. An unset
            /// field therefore reads as Mesh, not None.
            /// </summary>
            None = 0xFF,
        }
    }
}
