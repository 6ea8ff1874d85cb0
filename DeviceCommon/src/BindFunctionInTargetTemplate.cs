/*
 * Holds one function bound into a target template: the device and function group it belongs to, an
 * integer parameter, a mode-selection value, optional per-bit bytes, a loop ID and a gateway
 * sensor type. Only Param1, TargetChooseBitEnable and ChooseBitParam raise PropertyChanged, each
 * with its own property name. TargetTemplate in this document subscribes to every item added to
 * its BindFunctionGuidList and re-raises any of these changes as "BindFunctionGuidList".
 */
using System;
using System.ComponentModel;

namespace DeviceCommon
{
    [Serializable]
    public class BindFunctionInTargetTemplate : INotifyPropertyChanged
    {
        /// <summary>
        /// 参数1 可能会存在特定的参数限制，暂时没有进行有效限制SetTargetParam函数
        /// </summary>
        private int _Param1;
        public int Param1
        {
            get { return _Param1; }
            // Raises "Param1" on every assignment, even when the new value equals the old one.
            set { _Param1 = value; NotifyPropertyChanged("Param1"); }
        }

        /// <summary>
        /// 设备标志CheckCode
        /// </summary>
        public Guid DeviceGuid { get; set; }
        /// <summary>
        /// 功能组的Guid
        /// </summary>
        public Guid FunctionGuid { get; set; }

        /// <summary>
        /// 调光灯面板 模式切换集合
        /// </summary>
        private int _TargetChooseBitEnable = 0x08;
        /// <summary>
        /// Starts at 0x08 unless a caller assigns another value; each assignment raises
        /// "TargetChooseBitEnable".
        /// </summary>
        public int TargetChooseBitEnable
        {
            get { return _TargetChooseBitEnable; }
            set { _TargetChooseBitEnable = value; NotifyPropertyChanged("TargetChooseBitEnable"); }
        }

        /// <summary>
        /// 定制共用相同代码 该数组为控制器 区域控制 逻辑 高级区域控制 逻辑 对应targets参数集合 对某些走场景特定的逻辑控制器可能用不到
        /// 不满足的 给默认值即可
        /// </summary>
        public CommonEnum.InvalidFunctionAndTargetAddDefine PanelControEnumTmp { get; set; }

        /// <summary>
        /// 定制共用相同代码 仅再特定面板中存在 面板中的一个按键功能对应居多操作
        /// </summary>
        private byte[] _ChooseBitParam { get; set; }
        /// <summary>
        /// The setter stores the array reference as given, so writing into its elements raises no
        /// event; only assigning a new array notifies listeners.
        /// </summary>
        public byte[] ChooseBitParam { get { return _ChooseBitParam; } set { _ChooseBitParam = value; NotifyPropertyChanged("ChooseBitParam"); } }

        /// <summary>
        /// 高级网关 Rs232 指定传感器类型 
        /// </summary>
        public CommonEnum.AdvanceGatewaySensorEnum AdvanceGatewaySensorEnumTmp { get; set; }

        /// <summary>
        /// Like DeviceGuid, FunctionGuid and the two enum properties, LoopID raises no change
        /// event, so listeners are not told when it changes.
        /// </summary>
        public int LoopID { get; set; }
        /// <summary>
        /// Keeps the subscribed handlers out of binary serialization, so serializing this object
        /// does not try to serialize its listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            // The null check skips the raise when nothing is subscribed; otherwise invoking the
            // null delegate would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
