// Stand-in for the wall-panel app's model library (namespace Shared): the objects DeviceBusWallapp.cs
// serializes to JSON and uploads to the panel. Each carries the bus address, the name and the loop it shows.
using System.Collections.Generic;

namespace Shared
{
    /// <summary>Kind of panel object; serialized with each model so the panel knows what it receives.</summary>
    public enum DeviceType
    {
        OnePortBus,
        OnePortWirelessFR,
        LightDimming,
        LightSwitch,
        LightDALI,
        LightLogic,
        CurtainModel,
        CurtainRoller,
        CurtainTrietex,
        HVAC,
        ACInfrared,
        ACPanel,
        FoolHeat,
        FoolHeatPanel,
        MusicModel,
        FreshAir,
        UniversalDevice,
    }

    public abstract class PanelDevice
    {
        protected PanelDevice(DeviceType type) { Type = type; }
        public DeviceType Type { get; set; }
        public byte SubnetID { get; set; }
        public byte DeviceID { get; set; }
        public string Name { get; set; }
        public byte LoopID { get; set; }
    }

    public class OnePortBus : PanelDevice
    {
        public OnePortBus() : this(DeviceType.OnePortBus) { }
        protected OnePortBus(DeviceType type) : base(type) { }
        public string MAC { get; set; }
        public string Remote_GroupName { get; set; }
        public string Remote_ProjectName { get; set; }
        public string Remote_UserName { get; set; }
        public string Remote_Password { get; set; }
        public string Remote_IP1 { get; set; }
        public string Remote_IP1_Prot { get; set; }
        public string Remote_IP2 { get; set; }
        public string Remote_IP2_Prot { get; set; }
    }

    public class OnePortWirelessFR : OnePortBus
    {
        public OnePortWirelessFR() : base(DeviceType.OnePortWirelessFR) { }
    }

    public class LightDimming : PanelDevice
    {
        public LightDimming() : base(DeviceType.LightDimming) { }
        public int ImageIndex { get; set; }
    }

    public class LightSwitch : PanelDevice
    {
        public LightSwitch() : base(DeviceType.LightSwitch) { }
        public int ImageIndex { get; set; }
    }

    public class LightDALI : PanelDevice
    {
        public LightDALI() : base(DeviceType.LightDALI) { }
        public int ImageIndex { get; set; }
    }

    public class LightLogic : PanelDevice
    {
        public LightLogic() : base(DeviceType.LightLogic) { }
        public int ImageIndex { get; set; }
    }

    public class CurtainModel : PanelDevice
    {
        public CurtainModel() : base(DeviceType.CurtainModel) { }
        public int CurtainRunTime { get; set; }
        public int CurtainIcon { get; set; }
    }

    public class CurtainRoller : PanelDevice
    {
        public CurtainRoller() : base(DeviceType.CurtainRoller) { }
        public int CurtainIcon { get; set; }
    }

    public class CurtainTrietex : PanelDevice
    {
        public CurtainTrietex() : base(DeviceType.CurtainTrietex) { }
        public int CurtainIcon { get; set; }
    }

    public class HVAC : PanelDevice { public HVAC() : base(DeviceType.HVAC) { } }
    public class ACInfrared : PanelDevice { public ACInfrared() : base(DeviceType.ACInfrared) { } }
    public class ACPanel : PanelDevice { public ACPanel() : base(DeviceType.ACPanel) { } }
    public class FoolHeat : PanelDevice { public FoolHeat() : base(DeviceType.FoolHeat) { } }
    public class FoolHeatPanel : PanelDevice { public FoolHeatPanel() : base(DeviceType.FoolHeatPanel) { } }
    public class FreshAir : PanelDevice { public FreshAir() : base(DeviceType.FreshAir) { } }
    public class UniversalDevice : PanelDevice { public UniversalDevice() : base(DeviceType.UniversalDevice) { } }

    public class MusicModel : PanelDevice
    {
        public MusicModel() : base(DeviceType.MusicModel) { }
        public int MusicType { get; set; }
    }

    /// <summary>One scene target: obj1 = target type, obj2..obj5 = its four parameters.</summary>
    public class Common
    {
        public byte SubnetID { get; set; }
        public byte DeviceID { get; set; }
        public int obj1 { get; set; }
        public int obj2 { get; set; }
        public int obj3 { get; set; }
        public int obj4 { get; set; }
        public int obj5 { get; set; }
    }

    public class Scene
    {
        public bool busScene { get; set; }
        public string Name { get; set; }
        public int SceneImageIndex { get; set; }
        public string BackgroundImagePath { get; set; }
        public List<Common> GlobalSceneDeviceList { get; set; }
    }
}
