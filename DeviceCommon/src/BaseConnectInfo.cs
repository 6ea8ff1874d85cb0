using System;


namespace DeviceCommon
{
    /// <summary>
    /// 基本信息
    /// </summary>
    [Serializable]
    public class BaseConnectInfo
    {
        /// <summary>
        /// 编号
        /// </summary>
        public byte ID { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public BaseType myBaseType { get; set; }

        /// <summary>
        /// /是否上线
        /// </summary>
        public bool isConnected { get; set; }

        /// <summary>
        /// 通道数量
        /// </summary>
        public byte ChannelCount { get; set; }

        /// <summary>
        /// 网关MAC
        /// </summary>
        public string MAC { get; set; }

    }
}
