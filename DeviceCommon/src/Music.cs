/*
 * Marks a DeviceBasic as a background-music device by adding one fixed JSON marker field.
 */
using System;
using Newtonsoft.Json;

namespace DeviceCommon
{
    //背景音乐设备
    [Serializable]
    public class Music : DeviceBasic
    {
        [JsonProperty]
        private string _MusicJsonMark = "Music";
        public string MusicJsonMark { get { return _MusicJsonMark; } }
    }
}
