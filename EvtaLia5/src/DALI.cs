using System;
using System.Collections.Generic;
using System.Threading;
using EIBA.Interop.Falcon;
using KnxCommunication;
using Newtonsoft.Json;

namespace EvtaLia._5
{
    /// <summary>
    /// DALI网关模型。报文为14字节，以KNX组写发往Requeststring，网关在Responsestring上回复：
    /// 请求 0 命令 255 255 参数...；回复 0 命令 状态(0成功) 0 数据...
    /// </summary>
    public class DALI
    {
        #region 命令字
        private const byte CmdChangeAddress = 2;
        private const byte CmdSwapAddress = 23;
        private const byte CmdPowerOnLevel = 31;
        private const byte CmdFailureLevel = 33;
        private const byte CmdMinLevel = 35;
        private const byte CmdMaxLevel = 37;
        private const byte CmdReadInfo = 50;
        private const byte CmdReadGroup = 51;
        private const byte CmdWriteGroup = 52;
        private const byte CmdReadScene = 53;
        private const byte CmdWriteScene = 54;
        #endregion

        /// <summary>
        /// 请求组地址（如"1/0/1"）
        /// </summary>
        public string Requeststring = "";
        /// <summary>
        /// 回复组地址
        /// </summary>
        public string Responsestring = "";
        public string StrPerson = "";
        public byte bytCurrentDeviceType = 0;
        public bool isHaveColorTemperature = false;
        /// <summary>
        /// 读取地址信息时是否同时读取场景
        /// </summary>
        public bool isReadSceneInfo = false;
        public List<AddressInfo> addressinfo = new List<AddressInfo>();
        public List<GroupInfo> myGroupInfoList = new List<GroupInfo>();

        private IGroupDataTransfer groupDataTransfer = null;
        private IConnectionCustom connection = null;
        private readonly object waitLock = new object();
        private byte[] waitRequest = null;
        private byte[] waitReply = null;
        private volatile bool isStop = false;

        public DALI()
        {
            for (int i = 0; i < 64; i++)
                addressinfo.Add(new AddressInfo((byte)i));
            for (int i = 0; i < 16; i++)
                myGroupInfoList.Add(new GroupInfo((byte)(i + 1)));
        }

        /// <summary>
        /// 组数据收发对象，首次使用时打开KNX连接并开始接收回复
        /// </summary>
        [JsonIgnore]
        public IGroupDataTransfer _ptrGroupDataTransfer
        {
            get
            {
                if (groupDataTransfer == null) Open();
                return groupDataTransfer;
            }
        }

        private void Open()
        {
            ClassCreatorClass creator = new ClassCreatorClass();
            IConnectionCustom conn = (IConnectionCustom)creator.CreateInstanceLic("Falcon.ConnectionObject", tagCLSCTX.CLSCTX_LOCAL_SERVER, "", "Demo");
            FalconConnection falcon = MemorryReadAndWrite.ChosenInterface();
            if (conn.Open2(falcon.guidEdi, falcon.Parameters) != DeviceOpenError.DOE_ok)
                throw new InvalidOperationException("KNX interface \"" + falcon.Name + "\" cannot be opened");
            IGroupDataTransfer transfer = new GroupDataTransferClass();
            transfer.Connection = (IConnection)conn;
            transfer.GroupData += new GroupDataEventHandler(OnGroupData);
            connection = conn;
            groupDataTransfer = transfer;
        }

        /// <summary>
        /// 接收网关回复：置位界面等待的成功标志，并交给正在等待的读写过程
        /// </summary>
        private void OnGroupData(string sourceAddress, string groupAddress, byte[] data)
        {
            if (data == null || data.Length < 14 || groupAddress != Responsestring) return;
            if (data[2] == 0)
            {
                switch (data[1])
                {
                    case CmdChangeAddress: PublicVariable.IsAddressManageSuccess = true; break;
                    case CmdSwapAddress: PublicVariable.IsAddressManageSuccess3 = true; break;
                    case CmdMinLevel: PublicVariable.IsModifyMinLevelSuccess = true; break;
                    case CmdMaxLevel: PublicVariable.IsModifyMaxLevelSuccess = true; break;
                    case CmdPowerOnLevel: PublicVariable.IsModifyPowerOnLevelSuccess = true; break;
                    case CmdFailureLevel: PublicVariable.IsModifyFaiLureLevelSuccess = true; break;
                }
            }
            lock (waitLock)
            {
                // 读写命令的回复带回地址（及场景号），据此对应请求
                if (waitRequest != null && waitRequest[1] == data[1] && waitRequest[4] == data[4]
                    && (data[1] != CmdReadScene && data[1] != CmdWriteScene || waitRequest[5] == data[5]))
                {
                    waitReply = data;
                    Monitor.PulseAll(waitLock);
                }
            }
        }

        /// <summary>
        /// 发送请求并等待对应回复，超时重发；停止或失败返回null
        /// </summary>
        private byte[] SendAndWait(params byte[] request)
        {
            byte[] frame = new byte[14];
            frame[1] = request[0];
            frame[2] = 255;
            frame[3] = 255;
            Array.Copy(request, 1, frame, 4, Math.Min(request.Length - 1, 10));
            string[] parts = new string[14];
            for (int i = 0; i < 14; i++) parts[i] = frame[i].ToString();
            string text = string.Join(" ", parts);
            for (int retry = 0; retry < 3 && !isStop; retry++)
            {
                lock (waitLock)
                {
                    waitRequest = frame;
                    waitReply = null;
                    _ptrGroupDataTransfer.Write(Requeststring, Priority.Priority_Low, 6, false, text);
                    DateTime start = DateTime.Now;
                    while (waitReply == null && !isStop && PublicFunction.Compare(DateTime.Now, start) < 2000)
                        Monitor.Wait(waitLock, 100);
                    byte[] reply = waitReply;
                    waitRequest = null;
                    if (reply != null) return reply[2] == 0 ? reply : null;
                }
            }
            return null;
        }

        private bool Begin()
        {
            isStop = false;
            return !string.IsNullOrEmpty(Requeststring) && !string.IsNullOrEmpty(Responsestring);
        }

        private void Report(int done, int total)
        {
            if (PublicVariable.calculationWorker != null && PublicVariable.calculationWorker.WorkerReportsProgress && PublicVariable.calculationWorker.IsBusy && total > 0)
            {
                try { PublicVariable.calculationWorker.ReportProgress(Math.Min(100, done * 100 / total)); }
                catch (InvalidOperationException) { }
            }
        }

        /// <summary>
        /// 读取64个地址的参数、组信息（isReadSceneInfo时含场景）
        /// </summary>
        public bool readAddressInfoAsUSB()
        {
            try
            {
                if (!Begin()) return false;
                if (addressinfo.Count != 64)
                {
                    addressinfo.Clear();
                    for (int i = 0; i < 64; i++) addressinfo.Add(new AddressInfo((byte)i));
                }
                isHaveColorTemperature = false;
                for (byte addr = 0; addr < 64; addr++)
                {
                    byte[] info = SendAndWait(CmdReadInfo, addr);
                    if (info == null) return false;
                    AddressInfo a = addressinfo[addr];
                    a.IsExsit = info[5] == 1;
                    a.Isrepeation = false;
                    a.MAX_LEVEL_POS = info[6];
                    a.MIN_LEVEL_POS = info[7];
                    a.PHYSICAL_MIN_LEVEL_POS = info[8];
                    a.POWER_ON_LEVEL_POS = info[9];
                    a.SYSTEM_FAILURE_LEVEL_POS = info[10];
                    a.STATUS_INFORMATION_POS = info[11];
                    a.VERSION_NUMBER_POS = info[12];
                    a.bytLightType = info[13];
                    // DALI状态位：bit0控制装置（镇流器）故障，bit1灯故障
                    a.isBarretterBreak = (info[11] & 0x01) != 0;
                    a.isLampBreak = (info[11] & 0x02) != 0;
                    a.GroupInclude = new byte[16];
                    if (a.IsExsit)
                    {
                        byte[] grp = SendAndWait(CmdReadGroup, addr);
                        if (grp == null) return false;
                        int mask = grp[5] | (grp[6] << 8);
                        for (int g = 0; g < 16; g++)
                            a.GroupInclude[g] = (byte)((mask >> g) & 1);
                        a.bytPercent = LevelToPercent(grp[7]);
                        a.bytCurrentColorLightType = grp[8];
                        if (grp[8] == 0x20 || a.bytLightType == 8) isHaveColorTemperature = true;
                        if (isReadSceneInfo && !ReadScenes(a, true)) return false;
                    }
                    for (int g = 0; g < 16; g++)
                    {
                        PublicVariable.groupAddressInfo[g, addr] = a.GroupInclude[g];
                        PublicVariable.groupCheckNeedSendAddress[g, addr] = a.GroupInclude[g];
                    }
                    Report(addr + 1, 64);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 把各地址的GroupInclude写入网关（只写与设备中不同的地址）
        /// </summary>
        public bool DownInfotoDALIasUSB()
        {
            try
            {
                if (!Begin()) return false;
                for (byte addr = 0; addr < 64; addr++)
                {
                    AddressInfo a = addressinfo[addr];
                    bool changed = false;
                    for (int g = 0; g < 16; g++)
                        if (a.GroupInclude[g] != PublicVariable.groupCheckNeedSendAddress[g, addr]) changed = true;
                    if (a.IsExsit && changed)
                    {
                        int mask = 0;
                        for (int g = 0; g < 16; g++)
                            if (a.GroupInclude[g] == 1) mask |= 1 << g;
                        if (SendAndWait(CmdWriteGroup, addr, (byte)(mask & 0xFF), (byte)(mask >> 8)) == null) return false;
                        for (int g = 0; g < 16; g++)
                            PublicVariable.groupCheckNeedSendAddress[g, addr] = a.GroupInclude[g];
                    }
                    Report(addr + 1, 64);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 读取各地址的场景亮度
        /// </summary>
        public bool DownloadSceneInfo()
        {
            return ReadAllScenes(false);
        }

        /// <summary>
        /// 写入有修改的场景亮度
        /// </summary>
        public bool WriteSceneInfo()
        {
            return WriteAllScenes(false);
        }

        /// <summary>
        /// 读取各地址的场景亮度与色温/颜色
        /// </summary>
        public bool DownLoadSceneLevelAndColorTemperature()
        {
            return ReadAllScenes(true);
        }

        /// <summary>
        /// 写入有修改的场景亮度与色温/颜色
        /// </summary>
        public bool UploadSceneLevelAndColorTemperature()
        {
            return WriteAllScenes(true);
        }

        /// <summary>
        /// 停止当前读写
        /// </summary>
        public void StopDownload()
        {
            isStop = true;
            PublicVariable.DownLoadCancel = true;
            lock (waitLock) Monitor.PulseAll(waitLock);
        }

        private bool ReadAllScenes(bool withColor)
        {
            try
            {
                if (!Begin()) return false;
                for (int i = 0; i < addressinfo.Count; i++)
                {
                    if (addressinfo[i].IsExsit && !ReadScenes(addressinfo[i], withColor)) return false;
                    Report(i + 1, addressinfo.Count);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool ReadScenes(AddressInfo a, bool withColor)
        {
            for (byte s = 0; s < a.mySceneInfo.Count; s++)
            {
                byte[] r = SendAndWait(CmdReadScene, a.ID, s);
                if (r == null) return false;
                SceneInfo scene = a.mySceneInfo[s];
                scene.ScenePercent = r[6];
                scene.SceneOperation = new List<byte> { r[6] };
                scene.SceneRedoUndoIndex = 0;
                scene.isSaveScenePercent = false;
                if (withColor)
                {
                    scene.bytColorType = r[7];
                    scene.bytAryColor = new byte[6];
                    Array.Copy(r, 8, scene.bytAryColor, 0, 6);
                    scene.ColorTemperature = r[7] == 0x20 ? r[8] * 256 + r[9] : 65535;
                    scene.ColorTemperatureOperation = new List<int> { scene.ColorTemperature };
                    scene.ColorTemperatureRedoUndoIndex = 0;
                    scene.isSaveColorTemperature = false;
                }
            }
            return true;
        }

        private bool WriteAllScenes(bool withColor)
        {
            try
            {
                if (!Begin()) return false;
                for (int i = 0; i < addressinfo.Count; i++)
                {
                    AddressInfo a = addressinfo[i];
                    if (!a.IsExsit) continue;
                    foreach (SceneInfo scene in a.mySceneInfo)
                    {
                        bool colorChanged = withColor && scene.isSaveColorTemperature;
                        if (!scene.isSaveScenePercent && !colorChanged) continue;
                        byte[] color = new byte[6] { 255, 255, 255, 255, 255, 255 };
                        byte colorType = 255;
                        if (withColor)
                        {
                            colorType = scene.bytColorType;
                            if (scene.bytAryColor != null) Array.Copy(scene.bytAryColor, color, 6);
                            // 旧设备只有ColorTemperature，按色温(0x20)发送
                            if (bytCurrentDeviceType <= 13 && scene.ColorTemperature != 65535)
                            {
                                colorType = 0x20;
                                color[0] = (byte)(scene.ColorTemperature / 256);
                                color[1] = (byte)(scene.ColorTemperature % 256);
                            }
                        }
                        if (SendAndWait(CmdWriteScene, a.ID, scene.SceneID, scene.ScenePercent, colorType,
                            color[0], color[1], color[2], color[3], color[4], color[5]) == null) return false;
                        if (scene.isSaveScenePercent) AddOperation(scene.SceneOperation, scene.ScenePercent, ref scene.SceneRedoUndoIndex);
                        if (colorChanged) AddOperation(scene.ColorTemperatureOperation, scene.ColorTemperature, ref scene.ColorTemperatureRedoUndoIndex);
                        scene.isSaveScenePercent = false;
                        if (withColor) scene.isSaveColorTemperature = false;
                    }
                    Report(i + 1, addressinfo.Count);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 写入成功的值记入撤销/重做列表
        /// </summary>
        private static void AddOperation<T>(List<T> list, T value, ref int index)
        {
            if (index >= 0 && index < list.Count - 1) list.RemoveRange(index + 1, list.Count - index - 1);
            list.Add(value);
            index = list.Count - 1;
        }

        private static byte LevelToPercent(byte level)
        {
            if (level == 0) return 0;
            for (int p = 1; p <= 100; p++)
                if (PublicVariable.ArayDALIPercent[p * 255 / 100] >= level) return (byte)p;
            return 100;
        }

        /// <summary>
        /// DALI短地址信息
        /// </summary>
        public class AddressInfo
        {
            public byte ID;
            public bool IsExsit;
            public bool Isrepeation;
            public bool isLampBreak;
            public bool isBarretterBreak;
            public byte MAX_LEVEL_POS;
            public byte MIN_LEVEL_POS;
            public byte PHYSICAL_MIN_LEVEL_POS;
            public byte POWER_ON_LEVEL_POS;
            public byte SYSTEM_FAILURE_LEVEL_POS;
            public byte STATUS_INFORMATION_POS;
            public byte VERSION_NUMBER_POS;
            /// <summary>
            /// 16个组，1表示属于该组
            /// </summary>
            public byte[] GroupInclude = new byte[16];
            public byte bytLightType;
            /// <summary>
            /// 0x10 xy，0x20 色温，0x80 RGBWAF
            /// </summary>
            public byte bytCurrentColorLightType;
            public byte bytPercent;
            public int bytColorTemp;
            public byte[] bytAryColor = new byte[6];
            public List<SceneInfo> mySceneInfo = new List<SceneInfo>();

            public AddressInfo()
            {
                for (byte i = 0; i < 16; i++)
                    mySceneInfo.Add(new SceneInfo(i));
            }

            public AddressInfo(byte id) : this()
            {
                ID = id;
            }
        }

        /// <summary>
        /// DALI组信息
        /// </summary>
        public class GroupInfo
        {
            public byte ID;
            public byte bytPercent;
            public int bytColorTemp;
            public byte[] bytAryColor = new byte[6];

            public GroupInfo()
            {
            }

            public GroupInfo(byte id)
            {
                ID = id;
            }
        }

        /// <summary>
        /// 场景信息；ScenePercent为DALI等级，255表示不设定
        /// </summary>
        public class SceneInfo
        {
            public byte SceneID;
            public byte ScenePercent = 255;
            public int ColorTemperature = 65535;
            public byte bytColorType = 255;
            public byte[] bytAryColor = new byte[6];
            public bool isSaveScenePercent;
            public bool isSaveColorTemperature;
            public List<byte> SceneOperation = new List<byte>();
            public List<int> ColorTemperatureOperation = new List<int>();
            public int SceneRedoUndoIndex;
            public int ColorTemperatureRedoUndoIndex;

            public SceneInfo()
            {
            }

            public SceneInfo(byte id)
            {
                SceneID = id;
            }
        }
    }
}
