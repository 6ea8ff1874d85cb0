/*
 * Reads and writes the configuration of a relay-type dry-contact module over HDLUDP, on top of the
 * DryContact base class. ReadDeviceConfig and SaveDeviceConfig each run the base operation first.
 * They then work through a fixed sequence of device requests, picking steps from the requested
 * page and from DryContactDeviceType lists that DeviceType is checked against. Per-channel names
 * live in the inherited myLightDimmerList, which the channel read fills with LightRelay objects
 * keyed by LoopID. Every failed request makes the method return false at once, and OnProcess
 * reports progress from 50 up to 100.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace DeviceCommon
{
    [Serializable]
    public class DryContact2R :DryContact
    {
        /// <summary>
        /// Private but tagged JsonProperty, so Newtonsoft.Json writes this fixed class name into
        /// the serialized object; it is exposed read-only below and nothing here reassigns it.
        /// </summary>
        [JsonProperty]
        private string _DryContact2RJsonMark = "DryContact2R";


        public DryContact2R()
        {
        }

        public string DryContact2RJsonMark { get { return _DryContact2RJsonMark; } }

        /// <summary>
        /// Performs a full AllInfo read, but the bool result of ReadDeviceConfig is dropped, so a
        /// failed read is not reported to the caller of this method.
        /// </summary>
        public void ReadDryContact2RDefaulConfig()
        {
            this.ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }

        /// <summary>
        /// Steps run in order and each returns false on failure, so after a failed read the
        /// settings fetched before the failing step hold fresh values and the later ones keep their
        /// previous values.
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            byte[] CmdBuffer = null;
            if (!base.ReadDeviceConfig(PageIndex))
                return false;
            OnProcess(50);
            #region 设备基本信息读取
            // Relay settings are fetched only for a full read or the relay-channel page; other
            // pages go straight to scenes and remarks.
            if (PageIndex == DeviceReadPageDefine.AllInfo
                || PageIndex == DeviceReadPageDefine.WirelessRelayChannel)
            {
                #region 读取继电器64个回路信息
                if (!ReadDryContact2RChannelInfo())
                    return false;
                #endregion

                #region 读取延时开启时间
                if (!ReadOnDelay())
                    return false;
                #endregion
                OnProcess(60);
                #region 读取延时关闭时间
                if (!ReadProtectDelay())
                    return false;
                #endregion
                OnProcess(61);
                #region 读取继电器OFF延时
                // The two OFF-delay reads are chosen independently, so a type can get either one,
                // both or neither depending on which lists contain it.
                if (!DryContactDeviceType.RelayWioutoffDelay.Contains(this.DeviceType))
                {
                    if (!ReadOFFDelay())
                        return false;
                }

                if (DryContactDeviceType.RelayWithoffProtectDealy.Contains(this.DeviceType))
                {
                    if (!ReadOFFProtectDelay())
                        return false;
                }
                #endregion
                OnProcess(62);
                #region 读取上电状态设置
                if (!DryContactDeviceType.RelayWithoutPoweron.Contains(this.DeviceType))
                {
                    CmdBuffer = null;//read restore device status
                    // The request carries no payload since CmdBuffer is null; on success the reply
                    // comes back in the same ref buffer, and the power-on setting is its byte at
                    // offset 25.
                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(61527),
                                this.SubnetID, this.DeviceID,
                                false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {

                        this.RestoreWhenPoweron = CmdBuffer[25];

                        // When isReadDefaultConfig is set, the value the device reported is
                        // replaced with 1.
                        if (this.isReadDefaultConfig)
                            RestoreWhenPoweron = 0x01;

                        // Clearing the dirty flag means a save of a page other than AllInfo will
                        // not resend this value unless it is changed again.
                        this.isRestoreWhenPoweron = false;
                    }
                    else
                        return false;
                }
                #endregion
                OnProcess(63);
                #region MS04A 楼梯灯
                if (DryContactDeviceType.MS04withStairLight.Contains(this.DeviceType))
                {
                    #region 启用楼梯灯
                    if (!ReadStairEnable())
                        return false;
                    OnProcess(64);
                    #endregion
                    #region 楼梯灯自动关闭时间
                    if (!ReadStairRuntime())
                        return false;
                    OnProcess(65);
                    #endregion
                }
                #endregion
            }
            #endregion
            // For scene-capable types, the area count is read only on the full, relay-channel or
            // scene pages, while ReadSceneInfo is called for every page with PageIndex and 65.
            if (DryContactDeviceType.DryContactWithLightSceneDeviceType.Contains(this.DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo
                   || PageIndex == DeviceReadPageDefine.WirelessRelayChannel
                   || PageIndex == DeviceReadPageDefine.GloadScene)
                {
                    if (!ReadTotalArea())
                        return false;
                }
                if (!ReadSceneInfo(PageIndex, 65))
                    return false;
            }

            // Remarks come last, so progress reaches 100 only after every relay and scene step has
            // succeeded.
            if (!base.ReadDeviceRemarkAddSetReadPages(PageIndex, false))
                return false;

            OnProcess(100);
            CmdBuffer = null;
            return true;
        }

        /// <summary>
        /// Outside AllInfo, only items whose dirty flag is set are written. Each flag is cleared
        /// right after its own write succeeds, so a save that stops midway leaves the unsent items
        /// flagged for the next attempt.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            #region 保存基本信息
            byte[] CmdBuffer = null;
            if (!base.SaveDeviceConfig(PageIndex))
            {
                return false;
            }

            OnProcess(50);
            #region 保存回路名字
            foreach (LightRelay obj in myLightDimmerList)
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || obj.isSaveName)
                {
                    // The 21-byte payload is the channel LoopID in byte 0, followed by the encoded
                    // name filling bytes 1 to 20.
                    CmdBuffer = new byte[21];
                    byte[] b = CommonFunction.StringToByte(obj.Name);
                    CmdBuffer[0] = (byte)obj.LoopID;
                    CommonFunction.CopyRemarkBufferToSendBuffer(b, CmdBuffer, 1, 20);
                    int CMDRelayName = 0x3318;
                    if (DryContactDeviceType.WirelessMS04WithRelayWithNewCMD.Contains(this.DeviceType))
                    {
                        CMDRelayName = 0xf010;
                    }
                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(CMDRelayName),
                                this.SubnetID, this.DeviceID,
                                false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        obj.isSaveName = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                    // Progress is 50 plus the channel number, for example 52 after channel 2.
                    OnProcess(50 + obj.LoopID);
                }
            }
            #endregion
            #region 保存继电器OFF延时
            if (!DryContactDeviceType.RelayWioutoffDelay.Contains(this.DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveOFFDelay)
                    if (!SaveOFFDelay())
                        return false;
            }
            #endregion
            OnProcess(60);
            #region 保存延时开启时间
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveOnDelay)
                if (!SaveOnDelay())
                    return false;
            #endregion
            OnProcess(61);
            #region 保存延时关闭时间
            if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveProtectDelay)
            {
                if (!SaveProtectDelay())
                    return false;
            }
            OnProcess(62);
            #endregion
            #region 保存上电状态
            if (!DryContactDeviceType.RelayWithoutPoweron.Contains(this.DeviceType))
            {
                if (PageIndex == DeviceReadPageDefine.AllInfo || isRestoreWhenPoweron)
                {
                    // The one-byte payload is the stored RestoreWhenPoweron value, the same byte
                    // the read takes from reply offset 25.
                    CmdBuffer = new byte[] { RestoreWhenPoweron };
                    if (HDLUDP.AddBufToSndList(ref CmdBuffer, Convert.ToUInt16(0xf053),this.SubnetID, this.DeviceID,
                               false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, false))
                    {
                        isRestoreWhenPoweron = false;
                        CommonFunction.TimeBetwnNext(10, this);
                    }
                    else
                        return false;
                }
            }
            #endregion
            OnProcess(63);
            #region 保存楼梯灯设置
            if (DryContactDeviceType.MS04withStairLight.Contains(this.DeviceType))
            {
                #region 启用楼梯灯
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveStairEnable)
                {
                    if (!SaveStairEnable())
                        return false;
                }
                OnProcess(64);
                #endregion
                #region 楼梯灯自动关闭时间
                if (PageIndex == DeviceReadPageDefine.AllInfo || isSaveStairAutoOFFDelay)
                {
                    if (!SaveStairRuntime())
                        return false;
                }
                OnProcess(65);
                #endregion
            }
            #endregion
            // SaveTotalArea runs on every save of a scene type, regardless of page or dirty flags.
            if (DryContactDeviceType.DryContactWithLightSceneDeviceType.Contains(this.DeviceType))
            {
                if (!SaveTotalArea())
                    return false;
                if (!SaveSceneInfo(PageIndex, 65))
                    return false;
                OnProcess(80);
            }

            CmdBuffer = null;
            // isDeviceInfoChanged is reset only here, after every step has succeeded; any earlier
            // false return leaves it set.
            isDeviceInfoChanged = false;
            OnProcess(100);
            #endregion
            return true;

        }
        #region 通道功能
        /// <summary>
        /// For each channel from 1 to MaxChannelCount, this requests the name with a one-byte
        /// payload holding the channel number. The name is then taken from the 20 reply bytes
        /// starting at offset 26, so the name flag is cleared because it now matches the device. A
        /// failure returns false at once, and channels already processed keep their new names.
        /// </summary>
        public bool ReadDryContact2RChannelInfo()
        {
            byte[] buffer = null;
            for (byte j = 1; j <= MaxChannelCount; j++)
            {
                LightRelay obj;
                // The LoopID lookup reuses an existing entry when the read is repeated, so the
                // list keeps one object per channel; a missing channel is created with this
                // device's and project's GUIDs.
                if (myLightDimmerList.Where(p => p.LoopID == j).FirstOrDefault() != null)
                    obj = (LightRelay)myLightDimmerList.Where(p => p.LoopID == j).FirstOrDefault();
                else
                {
                    obj = new LightRelay(DeviceGuid, ProjectGuid);
                    obj.LoopID = j;
                    myLightDimmerList.Add(obj);
                }
                buffer = new byte[1];
                buffer[0] = j;
                int CMD = 0x331A;
                if (DryContactDeviceType.WirelessMS04WithRelayWithNewCMD.Contains(this.DeviceType))
                    CMD = 0xf00E;

                // Unlike the other requests in this file, this call passes true and the requested
                // channel number as extra arguments.
                if (HDLUDP.AddBufToSndList(ref buffer, Convert.ToUInt16(CMD),
                        this.SubnetID, this.DeviceID,
                        false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), this.DeviceIP, this, true, buffer[0], false))
                {
                    byte[] b = new byte[20];
                    Array.Copy(buffer, 26, b, 0, b.Length);
                    obj.Name = CommonFunction.Byte2String(b);
                    obj.isSaveName = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                    return false;
                OnProcess(50 + j);
            }

            return true;
        }
        #endregion
    }
}
