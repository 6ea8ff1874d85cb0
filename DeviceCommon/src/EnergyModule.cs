/*
 * Models an energy-module device holding one energy meter per loop number and relaying each
 * meter's property changes as its own notifications. Reading config first reads the common base
 * settings, fills in missing meters, then runs the base read, reporting progress 1 and then 100.
 * Saving defers to the base save and clears the changed flag.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Collections.Specialized;
using System.Linq;
namespace DeviceCommon
{
    public class EnergyModule:DeviceBasic
    {
        /// <summary>
        /// JsonProperty makes Json.NET serialize this private field, so saved JSON carries the
        /// EnergyModule marker.
        /// </summary>
        [JsonProperty]
        private string _EnergyModuleJsonMark = "EnergyModule";
        public ObservableCollection<EnergyMeter> myEnergyMeterList = new ObservableCollection<EnergyMeter>();
        public EnergyModule()
            : base()
        {
            // Hooked in the constructor so every meter added later, including by ReadMeterList,
            // gets its changes forwarded.
            myEnergyMeterList.CollectionChanged += new NotifyCollectionChangedEventHandler(MyEnergyMeterList_CollectionChanged);

        }

        void MyEnergyMeterList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only added meters are subscribed; any other action still reaches the notification
            // below.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is EnergyMeter)
                    {
                        (item as EnergyMeter).PropertyChanged += new FunctionBasic.PropertyChangeDelegate(MyEnergyMeterList_PropertyChanged);
                        

                    }
                }
            }
            // Raised for every collection change, with an empty property name.
            NotifyPropertyChanged(this, "");
        }

        void MyEnergyMeterList_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            // A meter property X is reported as myEnergyMeterList_X.
            NotifyPropertyChanged(obj, propervalue, "myEnergyMeterList_" + propertyname);
        }
      
        public string EnergyModuleJsonMark
        {
            get
            {
                return _EnergyModuleJsonMark;
            }
        }


        public void ReadEnergyModuleDefaulConfig()
        {
            ReadDeviceConfig(DeviceReadPageDefine.AllInfo);
        }



        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // A failed common read stops before any meters are built or progress reported.
            if (!ReadDeviceBasciCommonConfig(PageIndex)) return false;
            byte[] RetBuff = null;
            // 读取
            OnProcess(1);
            ReadMeterList();
            if (!base.ReadDeviceConfig(PageIndex)) return false;
            OnProcess(100);

            RetBuff = null;
            return true;
        }
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            if (!base.SaveDeviceConfig(PageIndex)) return false;
            byte[] RetBuff = null;

            // Cleared only after the base save succeeds.
            isDeviceInfoChanged = false;


            RetBuff = null;

            OnProcess(100);
            return true;
        }

        public bool ReadMeterList()
        {

            // Loop IDs 1..intMaxValue: an existing meter with that LoopID is kept, otherwise one
            // is created. With intMaxValue 3 and meters for loops 1 and 3, only loop 2 is added,
            // so repeat calls make no duplicates.
            for(byte i=1;i<=this.intMaxValue;i++)
            {
                  EnergyMeter MyTemp = null;
                if (myEnergyMeterList.Count > 0 && myEnergyMeterList.Where(p => p.LoopID == i).Count() > 0)
                    MyTemp = myEnergyMeterList.Where(p => p.LoopID == i).FirstOrDefault();
                else
                {
                    MyTemp = new EnergyMeter(DeviceGuid, ProjectGuid);
                    MyTemp.LoopID = i;
                    myEnergyMeterList.Add(MyTemp);
                }
            }
            return true;
        }


    }
}
