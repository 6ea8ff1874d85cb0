/*
 * Keeps a wall panel device's room, function and scene lists, and uploads them to the panel as
 * JSON over HTTP on port 6001 at the device's DeviceIP. The constructor subscribes to the
 * building, function and global scene collections, so that adding items, or changing them later,
 * raises this device's own change notifications. SaveDeviceConfig drives the upload in a fixed
 * order: StartUpload, the per-room function and scene files, the room list, each room's device
 * list, the global scenes, an optional gateway file, and then FinishUpload. Every upload step
 * returns false on the first failed send, which stops the rest of the save. Two static type tables
 * at the end decide which device types get the gateway step and whose FinishUpload result counts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Shared;

namespace DeviceCommon
{
    /// <summary>
    /// 适用控制单元
    /// </summary>
    [Serializable()]
    public partial class BusWallapp : DeviceBasic
    {
        /// <summary>
        /// 用于json识别的特征码
        /// 如果与类名重复，在Newtonsoft.Json序列化时会缺失首尾的{}
        /// </summary>
        [JsonProperty]
        private string _BusWallappJsonMark = "BusWallapp";

        /// <summary>
        /// Only the building, function and global scene collections are wired here. myRoomScene has
        /// no handler, so adding room scenes raises no notification from this device.
        /// </summary>
        public BusWallapp()
        {
            // Wiring in the constructor means items created by the field initializers are watched
            // from the start. Items only get their own PropertyChanged subscription when they are
            // added after this point.
            myBuildingList.CollectionChanged += myBuildingList_CollectionChanged;
            myFunctionList.CollectionChanged += myFunctionList_CollectionChanged;
            myGloadbleScene.CollectionChanged += myGloadbleScene_CollectionChanged;
        }

        /// <summary>
        /// Runs on every collection change of myGloadbleScene. Only Add actions subscribe the new
        /// RoomScene items, but the collection-level notification at the end fires for every
        /// action, including Remove, Replace and Reset.
        /// </summary>
        private void myGloadbleScene_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // NewItems is only read for Add, because it is null for Remove and Reset actions.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object item in e.NewItems)
                {
                    // Entries that are null or not RoomScene are skipped, so one bad entry does
                    // not stop the rest of the batch from being subscribed.
                    if (item != null && item is RoomScene)
                    {
                        ((RoomScene)item).PropertyChanged += myGloadbleScene_PropertyChanged;
                    }
                }
            }
            // Passes the collection itself as the sender with an empty property name. Listeners
            // therefore learn that the list changed, but not which item changed.
            NotifyPropertyChanged(myGloadbleScene, "");
        }

        /// <summary>
        /// Relays a change inside one RoomScene upward, tagged "myGloadbleScene_Info". The changed
        /// scene is passed as the sender, so a listener can tell which scene changed.
        /// </summary>
        private void myGloadbleScene_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The original property name in e is dropped, so listeners only see this fixed tag.
            NotifyPropertyChanged(sender, "myGloadbleScene_Info");
        }

        /// <summary>
        /// Same pattern as the global scene handler, but for TerminalFunction items. It subscribes
        /// new functions on Add and then reports the whole function list as changed.
        /// </summary>
        private void myFunctionList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object item in e.NewItems)
                {
                    // TerminalFunction's PropertyChanged takes the three-argument handler below,
                    // not the standard PropertyChangedEventHandler.
                    if (item != null && item is TerminalFunction)
                    {
                        ((TerminalFunction)item).PropertyChanged += myFunctionList_PropertyChanged;
                    }
                }
            }
            // Fires for every collection action, not just Add, with the list as the sender.
            NotifyPropertyChanged(myFunctionList, "");
        }

        /// <summary>
        /// Forwards a function's changed value with the tag "myFunctionList_Info". The incoming
        /// property name is not passed on.
        /// </summary>
        private void myFunctionList_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myFunctionList_Info");
        }

        /// <summary>
        /// Subscribes BuildingStruct items added to myBuildingList, then raises one notification
        /// named "myBuildingList_CollectionChanged".
        /// </summary>
        private void myBuildingList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object item in e.NewItems)
                {
                    if (item != null && item is BuildingStruct)
                    {
                        ((BuildingStruct)item).PropertyChanged += myBuildingList_PropertyChanged;
                    }
                }
            }
            // Unlike the other two collection handlers, this one passes null as the sender, so
            // listeners must go by the name alone.
            NotifyPropertyChanged(null, "myBuildingList_CollectionChanged");
        }

        /// <summary>
        /// Forwards a building or room change, with its value, under the tag "myBuildingList_Info".
        /// </summary>
        private void myBuildingList_PropertyChanged(object obj, object propervalue, string propertyname)
        {
            NotifyPropertyChanged(obj, propervalue, "myBuildingList_Info");
        }

        /// <summary>
        /// 楼层列表
        /// </summary>
        public ObservableCollection<BuildingStruct> myBuildingList = new ObservableCollection<BuildingStruct>();

        /// <summary>
        /// 功能列表
        /// </summary>
        public ObservableCollection<TerminalFunction> myFunctionList = new ObservableCollection<TerminalFunction>();

        /// <summary>
        /// 全局合集
        /// </summary>
        public ObservableCollection<RoomScene> myGloadbleScene = new ObservableCollection<RoomScene>();
        /// <summary>
        /// 房间合集
        /// </summary>
        public ObservableCollection<RoomScene> myRoomScene = new ObservableCollection<RoomScene>();
        
        /// <summary>
        /// 获取BusWallapp的唯一json特征码
        /// </summary>
        public string BusWallappJsonMark { get { return _BusWallappJsonMark; } }

        /// <summary>
        /// 读取BusWallapp默认配置信息
        /// </summary>
        public void ReadBusWallappDefaulConfig()
        {
            // Sets only the IP address that every HTTP upload in this class is built from. No
            // other setting is reset.
            DeviceIP = "192.168.10.250";
        }

        /// <summary>
        /// 读取设备配置信息
        /// </summary>
        /// <returns></returns>
        public override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Progress goes from 1 straight to 100, because reading is a single step. If
            // ReadDeviceRemarkAddSetReadPages returns false, progress stays at 1 and the read
            // reports failure.
            OnProcess(1);
            if (!ReadDeviceRemarkAddSetReadPages(PageIndex, true)) return false;
            OnProcess(100);
            return true;
        }

        /// <summary>
        /// 保存设备配置信息
        /// </summary>
        /// <returns></returns>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
            // Each OnProcess value marks a finished stage, so a failure leaves the progress at the
            // last stage that completed.
            OnProcess(1);
            // Tells the panel an upload is starting. Its return value is ignored, so the save
            // continues even if this post fails.
            StartUploadProjectInformation();
            OnProcess(2);
            //处理文件
            if (!UploadSimpleListConvertToJsonString()) return false;
            // The room list is sent only after every per-room function and room scene file has
            // gone through.
            OnProcess(3);
            if (!UpLoadRoomList()) return false;
            OnProcess(10);
            if (!UpLoadRoomDeviceList()) return false;
            OnProcess(20);
            // Global scenes go last among the data uploads. A failure here skips both the gateway
            // step and FinishUpload.
            if (!UpLoadGlobalScene()) return false;
            OnProcess(30);
            //如果是BusWallApp,就要去判断是否有RF的485，如果有，就要去配置一份Gateway的json
            //为了兼容以前的版本，在以前版本的系统里只能连一个dyna1.4,这里默认去找第一个dyna1.4设备
            if (!BusWallappDeviceTypeList.WallappDeviceTypeList.Contains(this.DeviceType))
            {
                // This block runs only for device types that are not in WallappDeviceTypeList,
                // such as 30001. It finds the first project whose device list contains this device
                // instance. When none is found, oProject is null and the block does nothing.
                ProjectStruct oProject = CsConst.myProjectList.Where(p => p.myDeviceList.Contains(this)).FirstOrDefault();
                // The gateway must be an online-searched GatewayStruct with ConnWorkType 2. The
                // same filter is run again on the next line to fetch it, so the Count check
                // guarantees oGwTemp is not null there.
                if (oProject != null && oProject.myDeviceList.Where(p => p.DeviceAddType == CommonEnum.DeviceAddType.OnlineSearch && p is GatewayStruct
                    && ((GatewayStruct)p).ConnWorkType == 2).Count() > 0)
                {
                    GatewayStruct oGwTemp = (GatewayStruct)oProject.myDeviceList.Where(p => p.DeviceAddType == CommonEnum.DeviceAddType.OnlineSearch && p is GatewayStruct
                        && ((GatewayStruct)p).ConnWorkType == 2).FirstOrDefault();
                    // The gateway's DeviceType chooses the payload class. Types in
                    // RFIpModuleDeviceType get OnePortWirelessFR, and every other matching gateway
                    // gets OnePortBus. Both are filled from the same gateway fields, in the same
                    // way.
                    if (GatewayDeviceTypeList.RFIpModuleDeviceType.Contains(oGwTemp.DeviceType))
                    {
                        OnePortWirelessFR oRF = new OnePortWirelessFR();
                        oRF.SubnetID = oGwTemp.SubnetID;
                        oRF.DeviceID = oGwTemp.DeviceID;
                        oRF.Name = oGwTemp.Remark;
                        // The loop number is fixed at 1 in both branches. The server ports are
                        // sent as strings.
                        oRF.LoopID = 1;
                        oRF.MAC = oGwTemp.MAC;
                        oRF.Remote_GroupName = oGwTemp.GroupName;
                        oRF.Remote_ProjectName = oGwTemp.ProjectName;
                        oRF.Remote_UserName = oGwTemp.UserName;
                        oRF.Remote_Password = oGwTemp.Password;
                        oRF.Remote_IP1 = oGwTemp.ServerIP1;
                        oRF.Remote_IP1_Prot = oGwTemp.ServerPort1.ToString();
                        oRF.Remote_IP2 = oGwTemp.ServerIP2;
                        oRF.Remote_IP2_Prot = oGwTemp.ServerPort2.ToString();
                        // A failed send here ends the whole save with false, before HomeInfo is
                        // posted and before FinishUpload.
                        if (!FileUtils.SendJsonString(oRF, this.DeviceIP)) return false;
                    }
                    else
                    {
                        OnePortBus oRF = new OnePortBus();
                        oRF.SubnetID = oGwTemp.SubnetID;
                        oRF.DeviceID = oGwTemp.DeviceID;
                        oRF.Name = oGwTemp.Remark;
                        oRF.LoopID = 1;
                        oRF.MAC = oGwTemp.MAC;
                        oRF.Remote_GroupName = oGwTemp.GroupName;
                        oRF.Remote_ProjectName = oGwTemp.ProjectName;
                        oRF.Remote_UserName = oGwTemp.UserName;
                        oRF.Remote_Password = oGwTemp.Password;
                        oRF.Remote_IP1 = oGwTemp.ServerIP1;
                        oRF.Remote_IP1_Prot = oGwTemp.ServerPort1.ToString();
                        oRF.Remote_IP2 = oGwTemp.ServerIP2;
                        oRF.Remote_IP2_Prot = oGwTemp.ServerPort2.ToString();
                        if (!FileUtils.SendJsonString(oRF, this.DeviceIP)) return false;
                    }
                    string sRet = "";
                    HomeInfo homeInfo = new HomeInfo();
                    // Removes dots and commas from the gateway MAC and upper-cases it, so
                    // "ab.cd,ef" becomes "ABCDEF". The result is serialized as a HomeInfo object.
                    homeInfo.MAC = oGwTemp.MAC.Replace(".", "").Replace(",", "").ToUpper();
                    sRet = JsonConvert.SerializeObject(homeInfo);
                    string strURL = string.Format("http://{0}:6001/?Command=NewUploadHomeInfo", this.DeviceIP);
                    // The result of this post is discarded, so a failed HomeInfo upload does not
                    // fail the save.
                    HTTPTransfer.PostMothsApp(strURL, sRet, false);
                }
            }
            OnProcess(40);
            // EndUploadProjectInformation returns true only for Wallapp types, and only when that
            // post succeeds. For every other type it returns false, so the second condition is
            // what keeps non-Wallapp devices from failing here.
            if (!EndUploadProjectInformation() && BusWallappDeviceTypeList.WallappDeviceTypeList.Contains(this.DeviceType)) return false;
            // Cleared only after every required step has succeeded. Any early return leaves the
            // device marked as changed.
            isDeviceInfoChanged = false;
            OnProcess(100);
            return true;
        }

        /// <summary>
        /// End上传工程信息
        /// </summary>
        /// <returns></returns>
        public bool EndUploadProjectInformation()
        {
            // Starts as false and is only overwritten in the Wallapp branch. Callers must
            // therefore check the device type before treating false as a failure.
            bool bRet = false;
            if (BusWallappDeviceTypeList.WallappDeviceTypeList.Contains(this.DeviceType))
            {
                string link = String.Format("http://{0}:6001/?Command=FinishUpload", this.DeviceIP);
                // Both branches post the same FinishUpload command and differ only in the third
                // argument to PostMothsApp. Only the Wallapp branch keeps the result.
                bRet = HTTPTransfer.PostMothsApp(link, "test", true);
            }
            else
            {
                string link = String.Format("http://{0}:6001/?Command=FinishUpload", this.DeviceIP);
                HTTPTransfer.PostMothsApp(link, "test", false);
            }
            return bRet;
        }

        /// <summary>
        /// Start上传工程信息
        /// </summary>
        /// <returns></returns>
        public bool StartUploadProjectInformation()
        {
            // Posts a fixed body to the StartUpload command and returns whether the post
            // succeeded. SaveDeviceConfig calls it first but does not check the result.
            string link = String.Format("http://{0}:6001/?Command=StartUpload", this.DeviceIP);
            return HTTPTransfer.PostMothsApp(link, "test", false);
        }

        /// <summary>
        /// 上传简单列表
        /// </summary>
        /// <returns></returns>
        public bool UploadSimpleListConvertToJsonString()
        {
            //房间内单独设备控制界面内容信息转换
            StringBuilder sb = new StringBuilder();
            // For each ROOM-type building entry, sends every TerminalFunction whose RoomGuid
            // matches that room, one JSON payload at a time. It then posts that room's scenes.
            // Entries of other room types are skipped, and the first failed send returns false,
            // leaving earlier payloads already sent.
            foreach (BuildingStruct oBuildingTemp in myBuildingList)
            {
                if (oBuildingTemp.roomType == RoomType.ROOM)
                {
                    foreach (TerminalFunction temp in myFunctionList)
                    {
                        if (temp.RoomGuid == oBuildingTemp.BuildingGuid)
                        {
                            // oFunTemp is initialized to null here and is not assigned anywhere
                            // later in this loop.
                            FunctionBasic oFunTemp = null;
                            byte bSubnetID = temp.BindFunctionSubnetID;
                            byte bDeviceID = temp.BindFunctionDeviceID;
                            // The channel is kept as an int and cast to byte at each send. The
                            // cast keeps the low eight bits, so 257 would be sent as loop 1.
                            int nChannelID = temp.BindFunctionChannelID;

                            // The function's Type picks one payload class. Types that match none
                            // of these branches send nothing and raise no error.
                            if (temp.Type == CommonEnum.FunctionList.LightDimming)
                            {
                                LightDimming lihgt = new LightDimming();
                                lihgt.SubnetID = bSubnetID;
                                lihgt.DeviceID = bDeviceID;
                                lihgt.Name = temp.Name;
                                lihgt.LoopID = (byte)nChannelID;
                                lihgt.ImageIndex = temp.IconType;
                                if (!FileUtils.SendJsonString(lihgt, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.LightSwitch)
                            {
                                LightSwitch lihgt = new LightSwitch();
                                lihgt.SubnetID = bSubnetID;
                                lihgt.DeviceID = bDeviceID;
                                lihgt.Name = temp.Name;
                                lihgt.LoopID = (byte)nChannelID;
                                lihgt.ImageIndex = temp.IconType;
                                if (!FileUtils.SendJsonString(lihgt, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.LightCCT)
                            {
                                LightDALI light = new LightDALI();
                                // Light CCT functions are sent as a LightDALI object, with its
                                // Type set explicitly to LightDALI.
                                light.Type = Shared.DeviceType.LightDALI;
                                light.SubnetID = bSubnetID;
                                light.DeviceID = bDeviceID;
                                light.Name = temp.Name;
                                light.LoopID = (byte)nChannelID;
                                light.ImageIndex = temp.IconType;
                                if (!FileUtils.SendJsonString(light, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.LightRGB)
                            {
                                LightLogic light = new LightLogic();
                                // RGB functions are sent as a LightLogic object, with its Type set
                                // explicitly.
                                light.Type = Shared.DeviceType.LightLogic;
                                light.SubnetID = bSubnetID;
                                light.DeviceID = bDeviceID;
                                light.Name = temp.Name;
                                light.LoopID = (byte)nChannelID;
                                light.ImageIndex = temp.IconType;
                                if (!FileUtils.SendJsonString(light, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.CurtainTrietex)
                            {
                                CurtainTrietex curtai = new CurtainTrietex();
                                curtai.SubnetID = bSubnetID;
                                curtai.DeviceID = bDeviceID;
                                curtai.Name = temp.Name;
                                DeviceBasic BusDevice = null;
                                // Looks up the function's project by PorjectGuid, then the bound
                                // bus device in that project by BindFunctionDeviceGuid. If either
                                // lookup finds nothing, BusDevice stays null and the channel
                                // number is used instead.
                                if (CsConst.myProjectList.Where(p => p.ProjectGuid == temp.PorjectGuid).Count() > 0)
                                {
                                    ProjectStruct oTmpProject = CsConst.myProjectList.Where(p => p.ProjectGuid == temp.PorjectGuid).FirstOrDefault();
                                    BusDevice = oTmpProject.myDeviceList.Where(p => p.DeviceGuid == temp.BindFunctionDeviceGuid).FirstOrDefault();
                                }
                                // For a bound device whose type is in
                                // NormalMotorCurtainDeviceType, the loop is fixed at 17 whatever
                                // the configured channel is. Other devices keep their own channel.
                                if (BusDevice != null && CurtainDeviceTypeList.NormalMotorCurtainDeviceType.Contains(BusDevice.DeviceType))
                                    curtai.LoopID = 17;
                                else
                                    curtai.LoopID = (byte)nChannelID;
                                curtai.CurtainIcon = temp.IconType;
                                if (!FileUtils.SendJsonString(curtai, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.CurtainRoller)
                            {
                                CurtainRoller curtai = new CurtainRoller();
                                curtai.SubnetID = bSubnetID;
                                curtai.DeviceID = bDeviceID;
                                curtai.Name = temp.Name;
                                DeviceBasic BusDevice = null;
                                if (CsConst.myProjectList.Where(p => p.ProjectGuid == temp.PorjectGuid).Count() > 0)
                                {
                                    ProjectStruct oTmpProject = CsConst.myProjectList.Where(p => p.ProjectGuid == temp.PorjectGuid).FirstOrDefault();
                                    BusDevice = oTmpProject.myDeviceList.Where(p => p.DeviceGuid == temp.BindFunctionDeviceGuid).FirstOrDefault();
                                }
                                // The same lookup as the Trietex branch, but checked against
                                // RollerCurtainDeviceType. A match also forces loop 17.
                                if (BusDevice != null && CurtainDeviceTypeList.RollerCurtainDeviceType.Contains(BusDevice.DeviceType))
                                    curtai.LoopID = 17;
                                else
                                    curtai.LoopID = (byte)nChannelID;
                                curtai.CurtainIcon = temp.IconType;
                                if (!FileUtils.SendJsonString(curtai, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.CurtainModule)
                            {
                                CurtainModel cur = new CurtainModel();
                                cur.SubnetID = bSubnetID;
                                cur.DeviceID = bDeviceID;
                                cur.Name = temp.Name;
                                cur.LoopID = (byte)nChannelID;
                                // Copies ForwardRunTime into the payload only when oFunTemp is a
                                // CurtainChannel.
                                if (oFunTemp != null && oFunTemp is CurtainChannel)
                                {
                                    cur.CurtainRunTime = ((CurtainChannel)oFunTemp).ForwardRunTime;
                                }
                                // Curtain payloads take the icon through CurtainIcon, whereas the
                                // light payloads use ImageIndex.
                                cur.CurtainIcon = temp.IconType;
                                if (!FileUtils.SendJsonString(cur, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.HVAC)
                            {
                                // The HVAC, IR AC, AC panel, floor heat, fresh air and UV branches
                                // below all send only the address, name and loop number. No icon
                                // is included.
                                Shared.HVAC curtai = new Shared.HVAC();
                                curtai.SubnetID = bSubnetID;
                                curtai.DeviceID = bDeviceID;
                                curtai.Name = temp.Name;
                                curtai.LoopID = (byte)nChannelID;
                                if (!FileUtils.SendJsonString(curtai, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.IRAC)
                            {
                                ACInfrared ir = new ACInfrared();
                                ir.SubnetID = bSubnetID;
                                ir.DeviceID = bDeviceID;
                                ir.Name = temp.Name;
                                ir.LoopID = (byte)nChannelID;
                                if (!FileUtils.SendJsonString(ir, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.ACPanel)
                            {
                                ACPanel curtai = new ACPanel();
                                curtai.SubnetID = bSubnetID;
                                curtai.DeviceID = bDeviceID;
                                curtai.Name = temp.Name;
                                curtai.LoopID = (byte)nChannelID;
                                if (!FileUtils.SendJsonString(curtai, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.FoolHeat)
                            {
                                FoolHeat curtai = new FoolHeat();
                                curtai.SubnetID = bSubnetID;
                                curtai.DeviceID = bDeviceID;
                                curtai.Name = temp.Name;
                                curtai.LoopID = (byte)nChannelID;
                                if (!FileUtils.SendJsonString(curtai, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.FoolHeatPanel)
                            {
                                FoolHeatPanel curtai = new FoolHeatPanel();
                                curtai.SubnetID = bSubnetID;
                                curtai.DeviceID = bDeviceID;
                                curtai.Name = temp.Name;
                                curtai.LoopID = (byte)nChannelID;
                                if (!FileUtils.SendJsonString(curtai, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.MusicModel)
                            {
                                MusicModel curtai = new MusicModel();
                                curtai.SubnetID = bSubnetID;
                                curtai.DeviceID = bDeviceID;
                                curtai.Name = temp.Name;
                                curtai.LoopID = (byte)nChannelID;
                                // Every music payload is sent with MusicType fixed at 1.
                                curtai.MusicType = 1;
                                if (!FileUtils.SendJsonString(curtai, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.FreshAir)
                            {
                                FreshAir curtai = new FreshAir();
                                curtai.SubnetID = bSubnetID;
                                curtai.DeviceID = bDeviceID;
                                curtai.Name = temp.Name;
                                curtai.LoopID = (byte)nChannelID;
                                if (!FileUtils.SendJsonString(curtai, this.DeviceIP)) return false;
                            }
                            else if (temp.Type == CommonEnum.FunctionList.UV)
                            {
                                UniversalDevice curtai = new UniversalDevice();
                                curtai.SubnetID = bSubnetID;
                                curtai.DeviceID = bDeviceID;
                                curtai.Name = temp.Name;
                                curtai.LoopID = (byte)nChannelID;
                                if (!FileUtils.SendJsonString(curtai, this.DeviceIP)) return false;
                            }
                        }

                    }
                    // Room scenes are matched to the room by BuildingGuid. Each scene is posted to
                    // its own command, whose name joins the room's Room value and the scene name,
                    // for example UploadRoomScene_101_Night.
                    foreach (RoomScene RoomSceneRTmp in myRoomScene)
                    {
                        if (RoomSceneRTmp.BuildingGuid == oBuildingTemp.BuildingGuid)
                        {
                            Scene Scene = new Scene();
                            Scene.busScene = true;
                            Scene.Name = RoomSceneRTmp.Name;
                            Scene.GlobalSceneDeviceList = new List<Common>();
                            Scene.SceneImageIndex = RoomSceneRTmp.SceneImageIndex;
                            // A scene with no control targets is still uploaded, with an empty
                            // GlobalSceneDeviceList.
                            if (RoomSceneRTmp.myControlTargets != null && RoomSceneRTmp.myControlTargets.Count > 0)
                            {
                                foreach (ControlTargets scene in RoomSceneRTmp.myControlTargets)
                                {
                                    // Each control target is flattened into a Common entry. Type
                                    // goes to obj1 and Param1 to Param4 go to obj2 to obj5, in
                                    // order.
                                    Common tmp = new Common();
                                    tmp.obj1 = scene.Type;
                                    tmp.SubnetID = scene.SubnetID;
                                    tmp.DeviceID = scene.DeviceID;
                                    tmp.obj2 = scene.Param1;
                                    tmp.obj3 = scene.Param2;
                                    tmp.obj4 = scene.Param3;
                                    tmp.obj5 = scene.Param4;
                                    Scene.GlobalSceneDeviceList.Add(tmp);
                                }
                            }
                            //上传场景
                            string strFilePath = string.Format("http://{0}:6001/?Command=UploadRoomScene_{1}", this.DeviceIP, oBuildingTemp.Room + "_" + Scene.Name);
                            string openFileName = JsonConvert.SerializeObject(Scene);
                            if (openFileName != null && openFileName != "")
                            {
                                // A failed scene post aborts the whole simple-list upload,
                                // including any later rooms.
                                if (!HTTPTransfer.PostMothsApp(strFilePath, openFileName, false)) return false;
                            }
                        }
                    }
                }

            }
            return true;
        }

        //上传房间信息
        public bool UpLoadRoomList()
        {
            // Posts to the same UploadRoomList command once for each ROOM-type entry. Each post
            // carries the full array built by IlifeRoomListConvertToJsonString. No post is made
            // when there are no rooms or when that array comes back empty.
            foreach (BuildingStruct oBuildingTemp in myBuildingList)
            {
                if (oBuildingTemp.roomType == RoomType.ROOM)
                {
                    string strFilePath = string.Format("http://{0}:6001/?Command=UploadRoomList", this.DeviceIP);
                    string openFileName = IlifeRoomListConvertToJsonString();
                    if (openFileName != null && openFileName != "")
                    {
                        if (!HTTPTransfer.PostMothsApp(strFilePath, openFileName, false)) return false;
                    }
                }
            }
            return true;
        }
        //上传每个房间的设备
        public bool UpLoadRoomDeviceList()
        {
            // Posts one payload per ROOM-type entry to a command named after the entry's Room
            // value. The payload is built by IlifeRoomDeviceListConvertToJsonString for that room,
            // and an empty or null payload is skipped without failing.
            foreach (BuildingStruct oBuildingTemp in myBuildingList)
            {
                if (oBuildingTemp.roomType == RoomType.ROOM)
                {
                    string strFilePath = string.Format("http://{0}:6001/?Command=UploadRoom_{1}", this.DeviceIP, oBuildingTemp.Room);
                    string openFileName = IlifeRoomDeviceListConvertToJsonString(oBuildingTemp);
                    if (openFileName != null && openFileName != "")
                    {
                        if (!HTTPTransfer.PostMothsApp(strFilePath, openFileName, false)) return false;
                    }
                }
            }
            return true;
        }
        public bool UpLoadGlobalScene()
        {
            // Each global scene goes to its own command, named after the scene's Name. Two scenes
            // with the same name therefore post to the same command.
            for (int iRoomSceneIndex = 0; iRoomSceneIndex < myGloadbleScene.Count; iRoomSceneIndex++)
            {
                string strFilePath = string.Format("http://{0}:6001/?Command=UploadGlobalScene_{1}", this.DeviceIP, myGloadbleScene[iRoomSceneIndex].Name);
                string openFileName = IlifeGlobalSceneInfoToJsonString(myGloadbleScene[iRoomSceneIndex]);
                if (openFileName != null && openFileName != "")
                {
                    if (!HTTPTransfer.PostMothsApp(strFilePath, openFileName, false)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the JSON for one global scene in the same shape as the room scenes. It also adds
        /// a default background image path when the new Scene has none.
        /// </summary>
        public string IlifeGlobalSceneInfoToJsonString(RoomScene RoomSceneRTmp)
        {
            string sRet = "";
            Scene Scene = new Scene();
            Scene.busScene = true;
            Scene.Name = RoomSceneRTmp.Name;
            Scene.SceneImageIndex = RoomSceneRTmp.SceneImageIndex;
            // The check runs on a freshly built Scene, so the default is applied whenever the
            // Scene class leaves BackgroundImagePath null or empty.
            if (Scene.BackgroundImagePath == null || Scene.BackgroundImagePath == "")
                Scene.BackgroundImagePath = "Scene/s1.png";
            Scene.GlobalSceneDeviceList = new List<Common>();
            if (RoomSceneRTmp.myControlTargets != null && RoomSceneRTmp.myControlTargets.Count > 0)
            {
                foreach (ControlTargets scene in RoomSceneRTmp.myControlTargets)
                {
                    Common tmp = new Common();
                    tmp.obj1 = scene.Type;
                    tmp.SubnetID = scene.SubnetID;
                    tmp.DeviceID = scene.DeviceID;
                    tmp.obj2 = scene.Param1;
                    tmp.obj3 = scene.Param2;
                    tmp.obj4 = scene.Param3;
                    tmp.obj5 = scene.Param4;
                    Scene.GlobalSceneDeviceList.Add(tmp);
                }
            }
            sRet = JsonConvert.SerializeObject(Scene);
            return sRet.ToString();
        }

        /// <summary>
        /// Builds a JSON array of room names as strings prefixed with "Room_". For ROOM entries
        /// "101", "FavoriteRoom" and " 102 ", it returns ["Room_101","Room_102"].
        /// </summary>
        public string IlifeRoomListConvertToJsonString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("[");
                foreach (BuildingStruct oTmpRoom in myBuildingList)
                {
                    if (oTmpRoom.roomType == RoomType.ROOM)
                    {
                        // The comparison is made after trimming and is case-sensitive, so only the
                        // exact name FavoriteRoom is left out of the list.
                        if (oTmpRoom.Room.Trim().Equals("FavoriteRoom"))
                        {
                        }
                        else
                        {
                            sb.Append("\"Room_" + oTmpRoom.Room.Trim() + "\",");
                        }
                    }
                }
                // A length of 1 means only "[" was written, so no room qualified. In that case the
                // method returns an empty string instead of "[]", and UpLoadRoomList then skips
                // the post.
                if (sb.Length > 1)
                {
                    // Removes the trailing comma left after the last room name before the array is
                    // closed.
                    sb.Remove(sb.Length - 1, 1);
                    sb.Append("]");
                    return sb.ToString();
                }
                return string.Empty;
            }
            catch
            {
                // If an exception is thrown, whatever was built so far is returned as is, which
                // may be an unclosed array.
                return sb.ToString();
            }
        }

        /// <summary>
        /// Payload posted with the NewUploadHomeInfo command. Newtonsoft serializes it as an object
        /// with a single MAC property.
        /// </summary>
        [Serializable()]
        public class HomeInfo
        {
            public string MAC { get; set; }
        }
    }

    /// <summary>
    /// AllBusWallappDeviceTypeList covers both listed types, and WallappDeviceTypeList holds only
    /// 58038. SaveDeviceConfig and EndUploadProjectInformation branch on the narrower list. A type
    /// in only the wider list therefore gets the gateway step and ignores FinishUpload's result.
    /// </summary>
    public class BusWallappDeviceTypeList
    {
        /// <summary>
        /// 全部的BusWallapp设备类型列表 
        /// </summary>
        public static readonly int[] AllBusWallappDeviceTypeList = new int[]{
            58038,//(10.1寸 2.2 BusWallapp)
            30001,//(10.1 2.2)
        };
        /// <summary>
        /// 仅1.4壁板机(10.1寸 2.2 BusWallapp)
        /// </summary>
        public static readonly int[] WallappDeviceTypeList = new int[] { 
            58038,//(10.1寸 2.2 BusWallapp)
        };
    }

    /// <summary>
    /// Device types handled as energy devices. Only one type is listed at present.
    /// </summary>
    public class EnergyDeviceTypeList
    {
        public static readonly int[] AllEnergyDeviceTypeList = new int[]{
            4700,//智慧用电
            };//注意：此处追加设备类型需要同时修改DevicConfigHelper.cs/InitDeviceInformation()函数
    }
}
