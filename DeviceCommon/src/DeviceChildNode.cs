/*
 * Represents a named, guid-identified node shown in a tree view, with view-only flags and drawing
 * rectangles. A JSON round trip drops every member marked JsonIgnore, so a clone keeps the name
 * and guid but has all flags cleared, empty rectangles and an empty catalog list. Changes to Name
 * are reported under a name that carries the node's guid.
 */
using CommonUserControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DeviceCommon
{
    [Serializable]
    public class DeviceChildNode : INotifyPropertyChanged
    {
   
        /// <summary>
        /// 显示名称
        /// </summary>
        private string _Name = ControlCommonCscont.myLanguageList[1440].CurrentDisplay;
        /// <summary>
        /// The default display name is read from entry 1440 of the shared language list when the
        /// node is constructed.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; NotifyPropertyChanged(_Name, "Name"); }
        }

        /// <summary>
        /// These flags are view state only; JsonIgnore drops them from JSON output, so Clone and
        /// any JSON save reset them to false.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool isExtend { get; set; }//展开标志
        [Newtonsoft.Json.JsonIgnore]
        public bool isSelected { get; set; }//选中在整个工程中唯一存在点击的时候需要清空其他所有
        [Newtonsoft.Json.JsonIgnore]
        public bool isModify { get; set; }//修改界面图
       [Newtonsoft.Json.JsonIgnore]
        public bool isNewAdd { get; set; }//新添加
        /// <summary>
        /// 本身展示的界面矩形 此处为了优化从存贮位置迁出
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Drawing.RectangleF CurrentRectangele { get; set; }
        /// <summary>
        /// 伸缩点击矩形 此处为了优化从存贮位置迁出
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Drawing.RectangleF ExtendRectangleF { get; set; }


        /// <summary>
        /// 设备的唯一标志
        /// </summary>
        public Guid DeviceChildNodeGuid { get; set; }
        /// <summary>
        /// Marked JsonIgnore, so a clone gets the fresh empty list created by this initializer
        /// instead of the source node's entries.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<DeviceCatalog> DeviceCatalogList = new List<DeviceCatalog>();//子列表数据增加表头
        /// <summary>
        /// Json.NET can use this parameterless constructor when Clone deserializes the copy.
        /// </summary>
        public DeviceChildNode() { }
        /// <summary>
        /// 深度克隆
        /// </summary>
        /// <returns></returns>
        public DeviceChildNode Clone()
        {
            // Clone copies by serializing and deserializing, so nested members are new objects
            // rather than shared references, limited to what Json.NET writes.
            string str = Newtonsoft.Json.JsonConvert.SerializeObject(this);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DeviceChildNode>(str);
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged(object proertyValue, string propertyName)
        {
            if (PropertyChanged != null)
            {
                // The event name is the property name, an underscore and the node guid, for
                // example "Name_" followed by the guid string, so one shared handler can tell
                // which node changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName + "_" + DeviceChildNodeGuid.ToString()));
            }
        }
    }
}
