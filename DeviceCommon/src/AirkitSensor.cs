/*
 * Defines an Airkit sensor device on top of SensorBasic, adding a JSON-serialized marker string, a
 * default-config read and overrides that chain to the base read and save. ReadDeviceConfig runs
 * the base read and then ReadDeviceRemarkAddSetReadPages, and returns false at the first step that
 * fails. SaveDeviceConfig runs the base save and then clears isDeviceInfoChanged.
 */
using CommonUserControl;
using Newtonsoft.Json;
using System;
using System.Windows.Forms;
using System.Net.Sockets;

namespace DeviceCommon
{
    [Serializable]
    public class AirkitSensor : SensorBasic
    {
        /// <summary>
        /// JsonProperty makes Json.NET include this private field when the object is serialized or
        /// deserialized.
        /// </summary>
        [JsonProperty]
        //智能家居Airkit传感器 JSON标记
        private string _AirkitSensorJsonMark = "AirkitSensorJsonMark";

        public AirkitSensor()
        {
        }

        /// <summary>
        /// 智能家居Airkit传感器 JSON标记
        /// </summary>
        public string AirkitSensorJsonMark
        {
            get { return _AirkitSensorJsonMark; }
        }

        //读取Airkit传感器默认配置
        public void ReadAirkitSensorDefaulConfig()
        {
            // isReadDefaultConfig is true only while the full AllInfo read runs, and is set back
            // to false as soon as it returns.
            isReadDefaultConfig = true;
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
            isReadDefaultConfig = false;
        }

        /// <summary>
        /// 从设备读取出相关数据
        /// </summary>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            switch (PageIndex)
            {
                // Each switch has only a default branch, so every page index takes the same path.
                default:
                    if (!base.ReadDeviceConfig(PageIndex)) return false;
                    break;
            }

            //备注名和部署、读取文件名
            switch (PageIndex)
            {
                default:
                    if (!ReadDeviceRemarkAddSetReadPages(PageIndex, false)) return false;
                    break;
            }

            OnProcess(100);
            return true;
        }

        /// <summary>
        /// 保存数据和创建保存文件
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            switch (PageIndex)
            {
                default:
                    if (!base.SaveDeviceConfig(PageIndex)) return false;
                    break;
            }

            OnProcess(1);
            // The change flag is cleared only after the base save returns true; a failed save
            // returns early and leaves it set.
            isDeviceInfoChanged = false;
            OnProcess(100);
            return true;
        }
    }

    //设备类型列表
    public static class AirkitSensorDeviceTypeList
    {
        public static readonly int[] AllAirkitSensorDeviceTypeList = new int[] { 0x0000015A, 0x0000015B };
    }
}
