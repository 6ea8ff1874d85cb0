using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace DeviceCommon
{
    /// <summary>
    /// Data module for roller module
    /// </summary>
    [Serializable]
    public class RollerCurtainModule : CurtainBasic
    {
        /// <summary>
        /// Json mark
        /// </summary> 
        [Newtonsoft.Json.JsonProperty]
        private string _RollerCurtainModuleJsonMark = "RollerCurtainModule";
        public string RollerCurtainModuleJsonMark { get { return _RollerCurtainModuleJsonMark; } } 
        /// <summary>
        /// Observable collection of RollerCurtain
        /// </summary>
        public ObservableCollection<RollerCurtain> myRollerCurtain = new ObservableCollection<RollerCurtain>();
        /// <summary>
        /// instantiate object and  add event to collection changed event
        /// </summary>
        public RollerCurtainModule()
        {
            myRollerCurtain.CollectionChanged += MyRollerCurtain_CollectionChanged;
        }
        /// <summary>
        /// Collection changed event handler, subscribes to property changes of added roller curtains
        /// </summary>
        private void MyRollerCurtain_CollectionChanged(object sender,
                 System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is RollerCurtain)
                    {
                        (item as RollerCurtain).PropertyChanged += myRollerCurtain_PropertyChanged;
                    };
                }
            }
            // Every collection change, not only Add, raises a blank property change; items that
            // are removed keep their handler.
            NotifyPropertyChanged(this, "");
        }
        /// <summary>
        /// When rollercurtain property changed, this method is called
        /// </summary>
        /// <param name="sender">Object of rollercurtain</param>
        /// <param name="propervalue">Property value</param>
        /// <param name="propertyname">property name</param>
        private void myRollerCurtain_PropertyChanged(object sender, object propervalue, string propertyname)
        {
            // The prefix keeps channel property names apart from the module's own property names
            // for listeners.
            NotifyPropertyChanged(sender, "myRollerCurtain_" + propertyname);
        }
        /// <summary>
        /// Read default data
        /// </summary>
        public void ReadRollerCurtainDefaulConfig()
        {
            ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo);
        }

        /// <summary>
        /// Read channel info of the roller curtain
        /// </summary>
        public bool ReadChannelInfo()
        {
            byte[] msgBufRcv = null;
            // The first channel is reused if present; otherwise a fresh channel is added, which
            // raises CollectionChanged so it is hooked for property events before it is filled.
            RollerCurtain mRollerCurtain = new RollerCurtain(DeviceGuid,ProjectGuid);
            if (myRollerCurtain.Count > 0)
            {
                mRollerCurtain = myRollerCurtain[0];
            }
            else
            {
                myRollerCurtain.Add(mRollerCurtain);
            }
            // Only the two curtain families listed get a bus read; any other device type leaves
            // the channel untouched and still returns true.
            if (CurtainDeviceTypeList.RENVETORollerCurtainDeviceType.Contains(DeviceType))
            {
                if (HDLUDP.AddBufToSndList(ref msgBufRcv, 0x1f02, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    mRollerCurtain.MotorRotation = msgBufRcv[25];
                    mRollerCurtain.isSaveBasicInfo = false;
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
            }
            else if(CurtainDeviceTypeList.ChuangMingRollerCurtainDeviceType.Contains(DeviceType))
            {
                if (HDLUDP.AddBufToSndList(ref msgBufRcv, 0x7032, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                {
                    mRollerCurtain.isSaveChuangMingInfo = false;
                    mRollerCurtain.ChuangMingMotorInfo = msgBufRcv[25];
                    // When reading defaults, the motor info from the device is replaced with 1.
                    if (isReadDefaultConfig) mRollerCurtain.ChuangMingMotorInfo = 1;       
                    CommonFunction.TimeBetwnNext(10, this);
                }
                else
                {
                    return false;
                }
            }
            OnProcess(2);
            return true;
        }
        /// <summary>
        ///Read device's all page config based on page index given 
        ///override base method, base also been called
        /// </summary>
        /// <param name="PageIndex">Enum value of page index</param>
        /// <returns>Success or failed</returns>
        public override bool ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            // The order matters: the base page goes first, then the channel, then the remarks, and
            // the first failure stops the rest so progress never reaches 100.
            if (!base.ReadDeviceConfig(PageIndex)) return false;
            OnProcess(1);
            if (!ReadChannelInfo()) return false;
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex, true)) return false;
            OnProcess(100);
            return true;
        }
        /// <summary>
        /// Save all configurations of device based on PageIndex
        /// </summary>
        /// <returns>Success or failed</returns>
        public override bool SaveDeviceConfig(DeviceBasic.DeviceReadPageDefine PageIndex)
        {
            byte[] msgBuf = null;
            if (!base.SaveDeviceConfig(PageIndex)) return false;
            OnProcess(1);
            for (int i = 0; i < myRollerCurtain.Count; i++)
            {
                RollerCurtain mrollerCurtain = myRollerCurtain[i];
                // This tests the RENVETO motor list, while ReadChannelInfo tests the RENVETO
                // roller list, so a type on only one list is read without being saved or saved
                // without being read.
                if (CurtainDeviceTypeList.RENVETOMotorCurtainDeviceType.Contains(DeviceType))
                {
                    msgBuf = new byte[9];
                    msgBuf[0] = mrollerCurtain.MotorRotation;
                    // Bytes 3 to 8 hold three fixed 16-bit values of 1 * 256 + 244 = 500, which
                    // the Trietex layout reads as 5 * 100, in place of the drag lengths a roller
                    // curtain does not keep.
                    msgBuf[3] = byte.Parse(1.ToString());
                    msgBuf[4] = byte.Parse(244.ToString());
                    msgBuf[5] = byte.Parse(1.ToString());
                    msgBuf[6] = byte.Parse(244.ToString());
                    msgBuf[7] = byte.Parse(1.ToString());
                    msgBuf[8] = byte.Parse(244.ToString());
                    if (HDLUDP.AddBufToSndList(ref msgBuf, 0x1f00, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        mrollerCurtain.isSaveBasicInfo = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (CurtainDeviceTypeList.ChuangMingRollerCurtainDeviceType.Contains(DeviceType))
                {
                    msgBuf = new byte[3];
                    msgBuf[0] = mrollerCurtain.ChuangMingMotorInfo;
                    if (HDLUDP.AddBufToSndList(ref msgBuf, 0x7030, SubnetID, DeviceID, false, true, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, this, false))
                    {
                        mrollerCurtain.isSaveChuangMingInfo = false;
                        CommonFunction.TimeBetwnNext(20, this);
                    }
                    else
                    {
                        return false;
                    }
                }
                // Progress advances by one per channel, starting at 2 after the base save reported
                // 1.
                OnProcess(2 + i);
            }
            // The unsaved-change flag is cleared only once every channel has been sent; any failed
            // send returns early and leaves it set.
            isDeviceInfoChanged = false;
            msgBuf = null;
            OnProcess(100);
            return true;
        }
    }
}
