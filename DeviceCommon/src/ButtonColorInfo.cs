/*
 * Holds the colours of one panel button or local-colour slot, identified by PageID and LoopID.
 * Setting ONColor, OFFColor, ColorMode, ColorType or BackChannelColor through its property raises
 * PropertyChanged with that property's name. isSaveColor marks an entry that still has to be
 * written to the device: the panel read code creates entries with it false, and the save code
 * clears it after each successful send.
 */
using System;
using System.ComponentModel;
using System.Drawing;


namespace DeviceCommon
{
    [Serializable]
    public class ButtonColorInfo : INotifyPropertyChanged//INotifyPropertyChanged 面板颜色设置
    {
        /// <summary>
        /// All three colours start as White. Assigning these public fields directly bypasses the
        /// property setters, so no PropertyChanged is raised.
        /// </summary>
        public Color _ONColor  = Color.White;
        public Color _OFFColor = Color.White;
        public Color _BackChannelColor = Color.White;

        private byte _ColorMode;
        private byte _ColorType;
        /// <summary>
        /// PageID, LoopID and isSaveColor are plain auto-properties, so changing them raises no
        /// notification.
        /// </summary>
        public byte PageID { get; set; }
        /// <summary>
        /// 按键ID
        /// </summary>
        public byte LoopID { get; set; }

        public Color ONColor
        {
            get
            {
                return this._ONColor;
            }
            set
            {
                this._ONColor = value;
                this.NotifyPropertyChanged("ONColor");
            }
        }

        public Color OFFColor
        {
            get
            {
                return this._OFFColor;
            }
            set
            {
                this._OFFColor = value;
                this.NotifyPropertyChanged("OFFColor");
            }
        }

        public byte ColorMode
        {
            get
            {
                return _ColorMode;
            }
            set
            {
                _ColorMode = value;
                this.NotifyPropertyChanged("ColorMode");
            }
        }

        /// <summary>
        /// 圭庄面板的圭庄颜色2 3
        /// </summary>
        public byte ColorType
        {
            get
            {
                return _ColorType;
            }
            set
            {
                _ColorType = value;
                this.NotifyPropertyChanged("ColorType");
            }
        }

        /// <summary>
        /// 圭庄的背景通道色
        /// </summary>
        public Color BackChannelColor
        {
            get
            {
                return this._BackChannelColor;
            }
            set
            {
                this._BackChannelColor = value;
                this.NotifyPropertyChanged("BackChannelColor");
            }
        }

        /// <summary>
        /// 是否要保存
        /// </summary>
        public bool isSaveColor { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when there is a subscriber. Each setter calls this even when the
        /// new value equals the old one.
        /// </summary>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
