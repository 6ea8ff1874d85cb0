using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeviceCommon.Zigbee
{
    /// <summary>
    /// A Zigbee end point as the gateway reports it ("DeviceInfoRespon"), kept as a function block
    /// of the gateway (GateWayCommon.myZigbeeDeviceBasic).
    /// </summary>
    [Serializable]
    public class ZigbeeDeviceBasic : FunctionBasic
    {
        [JsonProperty]
        private string _ZigbeeDeviceBasicJsonMask = "ZigbeeDeviceBasic";
        public string ZigbeeDeviceBasicJsonMask
        {
            get { return _ZigbeeDeviceBasicJsonMask; }
        }

        // The code names these codes but never shows their values. Where a ZigBee Home Automation
        // code fits the name it is used; the others (WIN_COV, FREQUENCY_CONVERT, POSITION_LIGHT,
        // HAV_Cool, HAV_Hot) are unknown and only kept distinct.
        public enum ZLL_ProfileID
        {
            ZHA = 0x0104,
            WIN_COV = 0xFC01,
        }

        public enum ZLL_DeviceID
        {
            ONOFF_LIGHT = 0x0100,
            DIMMABLE_LIGHT = 0x0101,
            COLOUR_DIMMABLE_LIGHT = 0x0102,
            PLUG_OUTLET = 0x0009,
            SHADE = 0x0200,
            FREQUENCY_CONVERT = 0xFC01,
            POSITION_LIGHT = 0xFC02,
        }

        public enum ZLL_CluterID
        {
            Scene = 0x0005,
            Light = 0x0006,
            Dimmable = 0x0008,
            GREY_LOGIC_OUT = 0x0102,
            RGB = 0x0300,
            HAV_Cool = 0xFC01,
            HAV_Hot = 0xFC02,
        }

        public int Device_ID { get; set; }
        public string DeviceAddr { get; set; }
        public byte Epoint { get; set; }
        public DeviceInfoData data { get; set; }

        public ObservableCollection<ZigbeeBindObject> BindList = new ObservableCollection<ZigbeeBindObject>();
        public ObservableCollection<AttributeDataObj> myAttributeDataObjList = new ObservableCollection<AttributeDataObj>();
        [JsonIgnore]
        public bool isReadedBindList { get; set; } = false;

        public ZigbeeDeviceBasic()
        {
            BindList.CollectionChanged += List_CollectionChanged;
            myAttributeDataObjList.CollectionChanged += List_CollectionChanged;
        }

        /// <summary>
        /// Reported as a change of the list it came from, with the list as value.
        /// </summary>
        private void List_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, sender == BindList ? "BindList" : "myAttributeDataObjList");
        }

        /// <summary>
        /// One binding of the end point. Fields the code does not name are kept as received, so
        /// an entry read from the gateway goes back to it unchanged.
        /// </summary>
        [Serializable]
        public class ZigbeeBindObject
        {
            [JsonExtensionData]
            private IDictionary<string, JToken> _BindData = new Dictionary<string, JToken>();
            public bool isDelete { get; set; } = false;
            public bool isNewAdd { get; set; } = false;
            public bool isChanged { get; set; } = false;
        }

        [Serializable]
        public class AttributeObj
        {
            public int AttributeId { get; set; }
            public int AttriButeDataType { get; set; }
        }

        [Serializable]
        public class AttributeDataObj : AttributeObj
        {
            public int AttriButeData { get; set; }
            public string AttriButeDataHex { get; set; }
            public int AttriButeDataLength { get; set; }
            public bool isSaveInfo { get; set; } = false;
        }
    }

    /// <summary>
    /// "data" of a device information report.
    /// </summary>
    [Serializable]
    public class DeviceInfoData
    {
        public int Profile { get; set; }
        /// <summary>
        /// Number of devices the gateway reports in all.
        /// </summary>
        public int TotalNum { get; set; }
        public List<OutClusterObj> OutClusterList { get; set; }
    }

    [Serializable]
    public class OutClusterObj
    {
        public int OutCluster { get; set; }
    }

    /// <summary>
    /// "data" of a status (attribute) report.
    /// </summary>
    [Serializable]
    public class DeviceStatusReportData
    {
        public List<ZigbeeDeviceBasic.AttributeDataObj> AttriBute = new List<ZigbeeDeviceBasic.AttributeDataObj>();
    }

    public class ZigbeeEnum
    {
        /// <summary>
        /// Requests; the name is the topic key KNXUDP sends them under.
        /// </summary>
        public enum ZigbeeTopDefine
        {
            SearchNewDevice,
            GetDeviceInfo,
            GetDeviceStatus,
            SetWritableValue,
            GetDeviceBind,
            SetBind,
            RemoveBind,
            ClearBindInfo,
        }

        /// <summary>
        /// Replies; the name is the text a gateway reply starts with.
        /// </summary>
        public enum ZigbeeTopResponDefine
        {
            DeviceInfoRespon,
            SetWritableValue_Respon,
            SetBind_Respon,
            RemoveBind_Respon,
            GetDeviceBind_Respon,
            DeviceStatusReport,
            DeviceAnnounce_Respon,
            ClearBindInfo_Respon,
        }
    }
}
