/*
 * Holds one button icon's image bytes, together with its page, button, icon type, width, height
 * and an isSaveIcon flag. Any change to the ImageData collection, such as an add, remove or clear,
 * raises PropertyChanged with the name "Info".
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DeviceCommon
{
        [Serializable]
        /// <summary>
        /// 图标
        /// </summary>
        public class IconInfo : INotifyPropertyChanged
        {
            //图片数据
            public ObservableCollection<byte> ImageData = new ObservableCollection<byte>();

            /// <summary>
            /// The handler is attached only to the collection created with this object. A different
            /// collection later assigned to the public ImageData field is not watched.
            /// </summary>
            public IconInfo()
            {
                this.ImageData.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ImageData_CollectionChanged);
            }

            /// <summary>
            /// This fires once per collection change, so adding image bytes one at a time raises
            /// one "Info" notification per byte.
            /// </summary>
            void ImageData_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                this.NotifyPropertyChanged("Info");
            }

            public byte PageID { get; set; }
            /// <summary>
            /// 按键ID
            /// </summary>
            public int LoopID { get; set; }

            /// <summary>
            /// 按键的图标类型
            /// </summary>
            public byte IconType { get; set; }

            /// <summary>
            /// 是否需要保存
            /// </summary>
            public bool isSaveIcon { get; set; }

            public Int32 Width { get; set; }

            public Int32 Height { get; set; }


            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    
}
