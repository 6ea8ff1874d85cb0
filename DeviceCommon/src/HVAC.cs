/*
 * Central air conditioner device that owns a list of HVACFunction items and reports both list
 * changes and item changes as its own property notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Newtonsoft.Json;

namespace DeviceCommon
{
    //中央空调 (IOU 的子设备, 地址跟随 IOU)
    [Serializable]
    public class HVAC : DeviceBasic
    {
        [JsonProperty]
        private string _HVACJsonMark = "HVAC";
        public string HVACJsonMark { get { return _HVACJsonMark; } }

        public ObservableCollection<HVACFunction> myHVACFunction = new ObservableCollection<HVACFunction>();

        public HVAC()
        {
            myHVACFunction.CollectionChanged += MyHVACFunction_CollectionChanged;
        }

        private void MyHVACFunction_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add hooks items; every action, Add or not, then raises "myHVACFunction" with
            // the whole list.
            if (e.Action == NotifyCollectionChangedAction.Add)
                foreach (var item in e.NewItems)
                    if (item is HVACFunction)
                        (item as HVACFunction).PropertyChanged += MyHVACFunction_PropertyChanged;
            NotifyPropertyChanged(myHVACFunction, "myHVACFunction");
        }

        private void MyHVACFunction_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            // Item changes are renamed with a prefix: a change of "X" arrives as
            // "myHVACFunction_X", with the item and value passed through.
            NotifyPropertyChanged(obj, propervalue, "myHVACFunction_" + propertyname);
        }
    }
}
