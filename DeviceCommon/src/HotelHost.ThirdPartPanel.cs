/*
 * Holds one third-party dry-contact panel entry of a hotel host as a nested, bindable record. Each
 * of the four settings raises the standard PropertyChanged event on every assignment, even when
 * the value is unchanged. isSaveInfo is a plain flag that raises nothing.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace DeviceCommon
{
    public partial class HotelHost
    {
        /// <summary>
        /// 第三方干接点面板 (25866 读使能, 25870 读地址/端口)
        /// </summary>
        [Serializable]
        public class HotelHosteThirdPartPanel : INotifyPropertyChanged
        {
            /// <summary>
            /// Json.NET writes this private field because of JsonProperty, so every serialized
            /// panel carries this fixed marker string.
            /// </summary>
            [JsonProperty]
            private string _HotelHosteThirdPartPanelJsonMark = "HotelHosteThirdPartPanel";

            private byte _ID, _Enable, _Port;
            private int _Address;
            public byte ID { get { return _ID; } set { _ID = value; NotifyPropertyChanged(nameof(ID)); } }
            public byte Enable { get { return _Enable; } set { _Enable = value; NotifyPropertyChanged(nameof(Enable)); } }
            public int Address { get { return _Address; } set { _Address = value; NotifyPropertyChanged(nameof(Address)); } }
            public byte Port { get { return _Port; } set { _Port = value; NotifyPropertyChanged(nameof(Port)); } }
            public bool isSaveInfo { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;
            protected void NotifyPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
