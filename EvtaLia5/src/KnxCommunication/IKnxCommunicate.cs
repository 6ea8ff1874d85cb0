/*
 * Defines the contract a KNX download backend meets, together with the argument types its events
 * carry. A caller subscribes to ProgressChanged and DownloadResult, sets IsSendReset, and then
 * calls DownloadInfoToDevice; StopDownload ends a running download. DownloadParams holds the same
 * arguments plus IsSendReset, so they can travel as one object.
 */
using System;
using System.Collections.Generic;
using EvtaLia._5;

namespace KnxCommunication
{
    /// <summary>
    /// KNX下载通讯接口
    /// </summary>
    public interface IKnxCommunicate
    {
        /// <summary>
        /// 下载进度发生改变
        /// </summary>
        event ProgressChangedHander ProgressChanged;
        /// <summary>
        /// 下载结束
        /// </summary>
        event DownloadResultHander DownloadResult;
        /// <summary>
        /// 下载完成后是否发送RESET
        /// </summary>
        bool IsSendReset { get; set; }
        /// <summary>
        /// Parameters match the DownloadParams properties one to one; IsSendReset is set on the
        /// backend rather than passed here.
        /// </summary>
        void DownloadInfoToDevice(int srcAddress, string dstAddress, byte[] downloadData, string downloadIP, int downloadPort, int startAddress, int deviceType, List<PicInfo> picInfos);
        void StopDownload();
    }

    public delegate void ProgressChangedHander(ProgressChangedEventArgs e);

    public delegate void DownloadResultHander(DownloadResultEventArgs e);

    /// <summary>
    /// 下载进度参数
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Progress is CurValue out of MaxValue, not a percentage. SrcInfo carries any extra
        /// context object.
        /// </summary>
        public int MaxValue { get; set; }
        public int CurValue { get; set; }
        public object SrcInfo { get; set; }
    }

    /// <summary>
    /// 下载结果参数
    /// </summary>
    public class DownloadResultEventArgs : EventArgs
    {
        /// <summary>
        /// Cancel is a separate outcome from Error; Info carries accompanying text.
        /// </summary>
        public CompleteStatus Result { get; set; }
        public string Info { get; set; }
    }

    /// <summary>
    /// 下载结果
    /// </summary>
    public enum CompleteStatus
    {
        /// <summary>
        /// As the first member, Success is the default value, so a DownloadResultEventArgs whose
        /// Result is never set reads as a success.
        /// </summary>
        Success,
        Error,
        Cancel
    }

    /// <summary>
    /// 下载参数
    /// </summary>
    public class DownloadParams
    {
        public int SrcAddress { get; set; }
        public string DstAddress { get; set; }
        public byte[] DownloadData { get; set; }
        public string DownloadIP { get; set; }
        public int DownloadPort { get; set; }
        public int StartAddress { get; set; }
        public int DeviceType { get; set; }
        public bool IsSendReset { get; set; }
        public List<PicInfo> picInfos { get; set; }
    }
}
