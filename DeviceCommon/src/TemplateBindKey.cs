/*
 * Records one binding of a template to a device function group, matched by device and function
 * guids, with a mode type and a logic block ID. TargetTemplate finds its bound keys by comparing
 * both guids. Only TargetModeType raises PropertyChanged, always under the name "TemplateBindKey",
 * which TargetTemplate passes on to its listeners.
 */
using System;
using System.ComponentModel;

namespace DeviceCommon
{
    [Serializable]
    public class TemplateBindKey : INotifyPropertyChanged
    {
        #region 绑定的ID关系
        /// <summary>
        /// 设备标志CheckCode
        /// </summary>
        public Guid DeviceGuid { get; set; }
    
        /// <summary>
        /// 功能组的Guid
        /// </summary>
        public Guid FunctionGuid { get; set; }
        /// <summary>
        /// 功能特定模式type 商业项目定制panel按键类型
        /// </summary>
        private byte _TargetModeType;
        public byte TargetModeType
        {
            get { return _TargetModeType; }
            // Every assignment raises the fixed name "TemplateBindKey", even when the value does
            // not change.
            set { _TargetModeType = value; NotifyPropertyChanged(); }
        }

        /// <summary>
        /// 逻辑表 功能 对指定逻辑块的绑定，实现更新
        /// 针对 逻辑控制器 的情况
        /// </summary>
        public byte LogicBlockID { get; set; }
        #endregion

        /// <summary>
        /// Keeps subscribed handlers, such as the forwarding handler in TargetTemplate, out of
        /// binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("TemplateBindKey"));
            }
        }
    }
}
