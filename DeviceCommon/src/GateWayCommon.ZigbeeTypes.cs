/*
 * Declares the JSON message shapes for Zigbee gateway traffic as classes nested in GateWayCommon,
 * plus a gateway type enum and a device type list. Response types share ZigbeeResponDataHeader,
 * which holds device id, address, Epoint and data id. Operation types share
 * ZigbeeOprationDataHeader, which builds on ZigbeePrimordialBasic, and each subclass adds one data
 * member. Upgrade progress comes in two shapes: a header-based one with a numeric Percent, and a
 * TopicObj-based one whose percentage is a string. The types hold no logic, and Json.NET fills
 * them from message text and writes them back out.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace DeviceCommon
{
    public partial class GateWayCommon : DeviceBasic
    {
        public partial class ZigbeeAccessData
        {
            public int ZigbeeType { get; set; }
            public string Remark { get; set; }
        }

        [Serializable]
        public class ZigbeeResponDataHeader
        {
            public int Device_ID { get; set; }

            public string DeviceAddr { get; set; }

            public byte Epoint { get; set; }

            public int Data_ID { get; set; }
        }

        // 添加升级进度推送
        public class ZigbeeDeviceUpgradProcess : ZigbeeResponDataHeader
        {
            /// <summary>
            /// Nested data objects are created with the instance, so callers can set data fields
            /// without a null check. On read, Json.NET fills these existing objects unless the JSON
            /// holds null for them.
            /// </summary>
            public ZigbeeDeviceUpgradProcessData data = new ZigbeeDeviceUpgradProcessData();
        }

        // 连接升级进度推送
        public class ZigbeeLinkUpgradProcess : UploadProjectInfoToClound.TopicObj
        {
            public ZigbeeLinkUpgradProcessObject objects = new ZigbeeLinkUpgradProcessObject();
        }

        public class ZigbeeLinkUpgradProcessObject
        {
            /// <summary>
            /// Both values are strings, unlike the integer Percent of the device upgrade push, so
            /// callers must parse percentage before doing arithmetic with it.
            /// </summary>
            public string percentage { get; set; }
            public string message { get; set; }
        }

        public class ZigbeeDeviceUpgradProcessData
        {
            public int Result { get; set; }
            public int Flag { get; set; }
            public int Percent { get; set; }
            public string Size { get; set; }
            public string Remark { get; set; }
        }

        [Serializable]
        public class ZigbeeDeviceAttributRespon : ZigbeeResponDataHeader
        {
            public DeviceCommon.Zigbee.DeviceStatusReportData data = new DeviceCommon.Zigbee.DeviceStatusReportData();
        }

        [Serializable]
        public class ZigbeeGetDeviceBindListRespon : ZigbeeResponDataHeader
        {
            public ZigbeeDeviceBindListData data = new ZigbeeDeviceBindListData();
        }

        // 绑定设备列表推送
        [Serializable]
        public class ZigbeeBindDeviceList : ZigbeeOprationDataHeader
        {
            /// <summary>
            /// Bind and unbind pushes derive from the operation header rather than the response
            /// header, and the bind push shares its list data type with
            /// ZigbeeGetDeviceBindListRespon.
            /// </summary>
            public ZigbeeDeviceBindListData data = new ZigbeeDeviceBindListData();
        }

        // 解绑设备列表推送
        [Serializable]
        public class ZigbeeUnBindDeviceList : ZigbeeOprationDataHeader
        {
            public ZigbeeDeviceUnBindListData data = new ZigbeeDeviceUnBindListData();
        }

        [Serializable]
        public class ZigbeeDeviceBindListData
        {
            public int Result { get; set; }
            public string BindName { get; set; }
            /// <summary>
            /// BindList is a public field that starts as an empty list, so JSON without this key
            /// leaves it empty rather than null.
            /// </summary>
            public List<Zigbee.ZigbeeDeviceBasic.ZigbeeBindObject> BindList = new List<Zigbee.ZigbeeDeviceBasic.ZigbeeBindObject>();
        }

        [Serializable]
        public class ZigbeeDeviceUnBindListData
        {
            public List<Zigbee.ZigbeeDeviceBasic.ZigbeeBindObject> RemoveBindList = new List<Zigbee.ZigbeeDeviceBasic.ZigbeeBindObject>();
        }

        [Serializable]
        public class ZigbeeOprationDataHeader : ZigbeePrimordialBasic
        {
            public string DeviceAddr { get; set; }
            public byte Epoint { get; set; }
        }

        //从网闸读取
        [Serializable]
        public class ZigbeeDeviceAttributeRead : ZigbeeOprationDataHeader
        {
            public ZigbeeDeviceAttributeReadData data = new ZigbeeDeviceAttributeReadData();
        }

        [Serializable]
        public class ZigbeeDeviceAttributeSave : ZigbeeOprationDataHeader
        {
            public byte SendMode { get; set; }

            public ZigbeeDeviceAttributeSaveData data = new ZigbeeDeviceAttributeSaveData();
        }

        [Serializable]
        public class ZigbeeDeviceAttributeReadData
        {
            public List<ZigbeeDeviceAttributeDataAttriButeInfo> AttriBute = new List<ZigbeeDeviceAttributeDataAttriButeInfo>();
        }

        [Serializable]
        public class ZigbeeDeviceAttributeSaveData : Zigbee.ZigbeeDeviceBasic.AttributeObj
        {
            /// <summary>
            /// Adds Undivided and an integer AttributeData to the attribute fields inherited from
            /// AttributeObj.
            /// </summary>
            public byte Undivided { get; set; }
            public int AttributeData { get; set; }
        }

        [Serializable]
        public class ZigbeeDeviceAttributeDataAttriButeInfo
        {
            public int AttriButeId { get; set; }
        }

        //网关类型
        public enum GatewayTypeEnum
        {
            /// <summary>
            /// The values are explicitly 0 to 4, so casting a received number to this enum maps it
            /// by value. A number outside that range still casts without error but matches no named
            /// member.
            /// </summary>
            BUS = 0x00,
            KNX = 0x01,
            Zigbee = 0x02,
            AI = 0x03,
            ThirdPartDriver = 0x04,
        }
    }

    //设备类型列表
    public static class LinkGateWayDeviceTypeList
    {
        /// <summary>
        /// readonly stops the field from being reassigned, but any caller can still change the
        /// array's elements.
        /// </summary>
        public static readonly int[] RENVETOLinkGateWayDeviceTypeList = new int[]{ 0x11F7 };
    }
}
