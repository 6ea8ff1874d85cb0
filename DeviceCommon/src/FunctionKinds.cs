/*
 * Declares function classes for energy meters, fans, bus wall-app terminals, fresh air, music and
 * plain panels, each built on FunctionBasic or PanelBasic. Most add nothing but a fixed JSON mark
 * string, so a serialized object shows which class it came from. Only the fan class adds data of
 * its own: an on delay, an off delay and a list of light channel numbers, and it forwards in-place
 * channel changes as a property notification.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace DeviceCommon
{
    /// <summary>
    /// 能源功能基类
    /// </summary>
    [Serializable]
    public class EnergyFunctionBasic : FunctionBasic
    {
        public EnergyFunctionBasic() : base() { }
        /// <summary>
        /// Both constructors hand the device and project Guids straight to FunctionBasic and add no
        /// setup of their own.
        /// </summary>
        public EnergyFunctionBasic(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        /// <summary>
        /// The field is private, but [JsonProperty] makes Newtonsoft write it; its value never
        /// changes, so it only marks the class in the JSON.
        /// </summary>
        [JsonProperty]
        private string _EnergyFunctionBasicJsonMark = "EnergyFunctionBasic";
    }

    /// <summary>
    /// 电表回路
    /// </summary>
    [Serializable]
    public class EnergyMeter : EnergyFunctionBasic
    {
        public EnergyMeter() : base() { }
        public EnergyMeter(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _EnergyMeterJsonMark = "EnergyMeter";
    }

    /// <summary>
    /// 风机功能(酒店主机): 开/关延时 与 绑定的灯光回路
    /// </summary>
    [Serializable]
    public class FanFunctionBasic : FunctionBasic
    {
        /// <summary>
        /// Both constructors call SetEvent, so the channel list is hooked whichever one builds the
        /// object; the field initializer has already created the list by then.
        /// </summary>
        public FanFunctionBasic() : base() { SetEvent(); }
        public FanFunctionBasic(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { SetEvent(); }

        [JsonProperty]
        private string _FanFunctionBasicJsonMark = "FanFunctionBasic";

        private byte _FanOnDelay, _FanOffDelay;
        /// <summary>
        /// Each assignment notifies with the new value and the property name, even when the value
        /// is unchanged.
        /// </summary>
        public byte FanOnDelay { get { return _FanOnDelay; } set { _FanOnDelay = value; NotifyPropertyChanged(_FanOnDelay, nameof(FanOnDelay)); } }
        public byte FanOffDelay { get { return _FanOffDelay; } set { _FanOffDelay = value; NotifyPropertyChanged(_FanOffDelay, nameof(FanOffDelay)); } }

        // 风机占用的灯光回路号 (同 CurtainChannel.HotelHostCurtainChannelConfig)
        public ObservableCollection<byte> HotelHostFanChannelConfig = new ObservableCollection<byte>();

        private void SetEvent()
        {
            HotelHostFanChannelConfig.CollectionChanged += HotelHostFanChannelConfig_CollectionChanged;
        }

        /// <summary>
        /// Only Replace is forwarded; Add, Remove, Move and Reset raise nothing here. A channel
        /// change is seen only when an entry is overwritten by index, e.g.
        /// HotelHostFanChannelConfig[0] = 5.
        /// </summary>
        private void HotelHostFanChannelConfig_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Replace)
                NotifyPropertyChanged(HotelHostFanChannelConfig, nameof(HotelHostFanChannelConfig));
        }
    }

    /// <summary>
    /// 总线 Wallapp 终端功能 (只用 FunctionBasic 的成员)
    /// </summary>
    [Serializable]
    public class TerminalFunction : FunctionBasic
    {
        public TerminalFunction() : base() { }
        public TerminalFunction(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _TerminalFunctionJsonMark = "TerminalFunction";
    }

    /// <summary>
    /// 新风功能基类
    /// </summary>
    [Serializable]
    public class FreshAirBasic : FunctionBasic
    {
        public FreshAirBasic() : base() { }
        public FreshAirBasic(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _FreshAirBasicJsonMark = "FreshAirBasic";
    }

    /// <summary>
    /// 音乐功能基类
    /// </summary>
    [Serializable]
    public class MusicBasicFunction : FunctionBasic
    {
        public MusicBasicFunction() : base() { }
        public MusicBasicFunction(Guid deviceGuid, Guid projectGuid) : base(deviceGuid, projectGuid) { }

        [JsonProperty]
        private string _MusicBasicFunctionJsonMark = "MusicBasicFunction";
    }

    /// <summary>
    /// 普通面板 (附加在干接点/IOU/酒店主机上的按键面板，全部成员来自 PanelBasic)
    /// </summary>
    [Serializable]
    public class NormalPanle : PanelBasic
    {
        /// <summary>
        /// Only the parameterless constructor exists, so a panel is built empty and filled through
        /// PanelBasic members.
        /// </summary>
        public NormalPanle() : base() { }

        [JsonProperty]
        private string _NormalPanleJsonMark = "NormalPanle";
    }
}
