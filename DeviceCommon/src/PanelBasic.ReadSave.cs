/*
 * Reads a panel's configuration from the device and writes it back step by step, either for the
 * whole device or for one editor page chosen by DeviceReadPageDefine. Each step is gated by
 * device-type lists. On save, most steps also need either page All or that feature's isSave flag.
 * The first step that returns false ends the whole read or save with false, and later steps are
 * not attempted. Reads start with the common configuration and saves with base.SaveDeviceConfig;
 * both end with the base info. Progress goes to OnProcess with values that never decrease.
 */
using CommonUserControl;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace DeviceCommon
{
    public partial class PanelBasic : LightDeviceBasic
    {
        /// <summary>
        /// Returns true only if every applicable step succeeds. PanelBasic and All read the basic
        /// settings and button colours, PanelButton and All read the buttons and their targets,
        /// PanelPageOverview and All read the page layout, and PanelBase and All read the base
        /// info.
        /// </summary>
        public  override bool ReadDeviceConfig(DeviceReadPageDefine PageIndex)
        {
          #region 读取公共配置
            // The common configuration is read for every page and must succeed before any
            // panel-specific step runs.
            if (!this.ReadDeviceBasciCommonConfig(PageIndex))
              {
                  return false;
              }
         #endregion   
              // This buffer is shared by the analog reads and the local-colour requests below.
              // Each use assigns a fresh array first.
              byte[] bytes = null;
              //读本地情景开关和场景情景开关
              if ((NormalPanelDeviceTypeList.minPanelHasSleepFunPanelDeviceType.Contains(DeviceType)) || (DLPPanelDeviceTypeList.minPanelWithSleepMode.Contains(DeviceType)) || (EnviroPanelDeviceTypeList.EnviroPanelWithSleepFunction.Contains(DeviceType)))
              {
                  // Sleep groups are read for panel types that have the function, whatever page
                  // was requested, and before progress 1 is reported.
                  if (!ReadSleepGroup())
                  {
                      return false;
                  }
              }

              this.OnProcess(1);
              // Everything up to progress 10 belongs to the PanelBasic page; other single pages
              // skip it.
              if ((DeviceReadPageDefine)PageIndex == DeviceReadPageDefine.All || PageIndex == DeviceReadPageDefine.PanelBasic)
              {
             #region //读背光亮度等级
                  if (!this.ReadPanelBrightness())
                  {
                      return false;
                  }
              #endregion 

                  this.OnProcess(2);
            #region //读长按延时
                  if (!this.ReadPanelPressTime())
                  {
                      return false;
                  }
            #endregion 
                  this.OnProcess(3);

            #region //广播环境温度
                  // This step depends on the isHasBroadcastTemperature flag, not on the
                  // device-type lists.
                  if (isHasBroadcastTemperature == true)
                  {
                      if (!this.ReadBroadcastTemperature())
                      {
                          return false;
                      }
                  }
            #endregion 
                  this.OnProcess(4);

            #region //读取待机设置
                  if ((DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType)) || NormalPanelDeviceTypeList.WirelessSimpleFloorHeatingDeviceTypeList.Contains(DeviceType) || NormalPanelDeviceTypeList.KMLSpeicalBigButtonPanelDeviceType.Contains(DeviceType) || NormalPanelDeviceTypeList.WithStandbyFunctionPanleDeviceType.Contains(DeviceType) || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
                  {

                      if (!this.ReadStandbySetting())
                          return false;
                  }
                  //OLED背光备用亮度等级
                  if ((NormalPanelDeviceTypeList.minHasLEDSleepModePanleDeviceType.Contains(DeviceType)))
                  {

                      // This check is independent of the one above, so a device type listed in
                      // both lists gets both standby reads.
                      if (!this.ReadStandbySettingForOLED())
                          return false;
                  }        
            #endregion 

                  this.OnProcess(5);
          #region //读取面板模拟量功能及广播设置
                  if (CsConst.AddAnalogValueFunctionDeviceType.Contains(DeviceType))
                  {
                      // Each analog read gets its own new {2, 0} array. Because arrays are passed
                      // by reference, the second call does not see anything the first call wrote
                      // into its buffer.
                      bytes = new byte[2]{2,0};
                      if (!this.ReadAnalogInfo(bytes))
                      {
                          return false;
                      }
                      bytes = new byte[2]{2,0};
                      if (!this.ReadAnalogBroadcastSetting(bytes))
                          return false;
                  }
                #endregion 

                  this.OnProcess(6);

            #region //读摄氏度华氏度
                  if ((NormalPanelDeviceTypeList.WirelessSimpleFloorHeatingDeviceTypeList.Contains(DeviceType) || NormalPanelDeviceTypeList.minWirelessOLEDDeviceType.Contains(DeviceType) || DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType)) || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
                  {

                      if (!this.ReadTemperatureUnit())
                          return false;
                  }
              #endregion 
                  this.OnProcess(7);


            #region //读时间格式 24小时还是12小时

                  if (((DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType)) || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType)))
                  {

                      if (!this.ReadPanelTimeFormat())
                          return false;
                  }
             
              #endregion 

                  this.OnProcess(8);

            #region //读取当前选择的面板语言

                  // The language read has no device-type condition, so it runs for every panel on
                  // the PanelBasic or All page.
                  if (!this.ReadFZPanelLanguage())
                      return false;

             #endregion 

                  this.OnProcess(9);

            #region //圭庄面板显示湿度,温度开关//显示湿度温度类型：0-温度.湿度同时显示，1-温度湿度交互显示

                  // For these types both the display enable and the display type must be read
                  // successfully.
                  if (DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType) || DLPPanelDeviceTypeList.mintDLPWithHumidity.Contains(DeviceType))
                  {

                      if (!this.ReadFYPanelTempAndHumidityDisplayEnable())
                          return false;

                      if (!this.ReadFYPanelTempAndHumidityDisplayType())
                          return false;

                  }

                  ///读取17801采暖屏温度约定单位
                  if (DLPPanelDeviceTypeList.mintDLPWithTemperatureUnitDisplayTypeDeviceType.Contains(DeviceType))
                  {
                      if (!this.ReadTemperatureDisplayType(this))
                          return false;
                  }
            #endregion 
              }


              this.OnProcess(10);
              // The whole button section, including progress 30, is skipped for the listed Enviro
              // and tile types.
              if (!EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType) && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType))
              {
            #region //读取按钮列表
                  // && binds tighter than ||, so the list is read for All, for PanelButton when
                  // isRefresh is true, or for PanelButton when the list has not been read yet. A
                  // PanelButton visit that already has the list and no refresh keeps the current
                  // myButtonList.
                  if ((PageIndex == DeviceReadPageDefine.All || PageIndex == DeviceReadPageDefine.PanelButton && this.isRefresh == true) || (PageIndex == DeviceReadPageDefine.PanelButton && this.isReadedButtonList == false))
                  {
                      if (!this.ReadButtonList())
                      {
                          return false;
                      }
                  }
            #endregion 

                  #region //读取情景10组合信息
                      // Button groups, images and targets are read for All and PanelButton even
                      // when the button list itself was not re-read above.
                      if (PageIndex == DeviceReadPageDefine.All || PageIndex == DeviceReadPageDefine.PanelButton)
                      {
                           //读城步按钮缩放;
                           if (NormalPanelDeviceTypeList.minWithButtonGroupPanelDeviceType.Contains(DeviceType))
                           {
                               if (!this.ReadFangYueButtonGroup())
                               {
                                   return false;
                               }
                           }
                        #region//在线搜索读取面板图标，后台读取对应的图标
                            // Panel images are read only for devices added by online search.
                            if (DeviceAddType == CommonEnum.DeviceAddType.OnlineSearch)
                            {
                                if (!this.ReadPanelImage(PageIndex, 5, 10))
                                   return false;
                            }
                        #endregion 
                          // When the list is empty the loop does not run, so the progress division
                          // below never divides by a zero count.
                          for (byte i = 0; i < this.myButtonList.Count; i++)
                          {
                              ButtonBasic button = myButtonList[i];
                              // With All, every button qualifies. With PanelButton, only buttons
                              // whose PageID equals CurrentSeletedPageIndex qualify, or every
                              // button when that index is 255.
                              if (PageIndex == DeviceReadPageDefine.All || (PageIndex == DeviceReadPageDefine.PanelButton && button.PageID == CurrentSeletedPageIndex) || (PageIndex == DeviceReadPageDefine.PanelButton && CurrentSeletedPageIndex == 255))
                              {
                                  // Targets are fetched from the device only for online-searched
                                  // devices; otherwise the loop just reports progress and records
                                  // the page.
                                  if (DeviceAddType == CommonEnum.DeviceAddType.OnlineSearch)
                                  {
                                      // On a full read of these DLP types, buttons on a disabled
                                      // page are skipped. Pages are 1-based, so PageEnableList
                                      // holds page n at index n-1. For example, PageID 3 with
                                      // PageEnableList[2] equal to 0 is skipped. PageID 0, or a
                                      // page beyond the end of the list, is not skipped. A skipped
                                      // button also gets no progress update.
                                      if ((PageIndex == DeviceReadPageDefine.All && (DLPPanelDeviceTypeList.min8ButtonDLPDeviceType.Contains(DeviceType) || DLPPanelDeviceTypeList.min14ButtonDLPDeviceType.Contains(DeviceType) || DLPPanelDeviceTypeList.minFZDLPDeviceType.Contains(DeviceType))) && (button.PageID >= 1 && PageEnableList.Count > button.PageID - 1 && !(PageEnableList[button.PageID - 1] == 1)))
                                      {
                                          continue;
                                      }

                                      if (!button.ReadTargets(this, 0))
                                      {
                                          return false;
                                      }
                                  }

                                  // Progress runs from 20 to 29 across the buttons. For example,
                                  // with 12 buttons, i = 6 gives 60 / 12 + 20 = 25.
                                  this.OnProcess((UInt16)((i * 10) / myButtonList.Count + 20));

                                  //目的文件使用过的页面
                                  if (PageIndex != DeviceReadPageDefine.All)
                                  {
                                      // Partial reads record the selected page once, without
                                      // duplicates, so ReadTargetPageList lists each page whose
                                      // targets have been read.
                                      if(!ReadTargetPageList.Contains(CurrentSeletedPageIndex))
                                          ReadTargetPageList.Add(CurrentSeletedPageIndex);
                                  }
                              }
                          }
                      }

        #endregion 
                      this.OnProcess(30);
              }




            #region //读按钮颜色,灵敏度,RGB动态效果,节能效果
              // Button colour, touch sensitivity, RGB backlight and eco settings are read in this
              // order for All and PanelBasic; any failure stops the read.
              if (PageIndex == DeviceReadPageDefine.All || PageIndex == DeviceReadPageDefine.PanelBasic)
              {

                  if (!this.ReadPanelButtonColor())
                      return false;

                  if (!this.ReadTouchPanelSensitivity())
                      return false;

                  if (!this.ReadBacklightRGBInfo())
                      return false;

                  if (!this.ReadBacklightEcoInfo())
                      return false;

                  //圭庄面板局部色显示
                  if (NormalPanelDeviceTypeList.minWithLocalColorPanelDeviceType.Contains(DeviceType))
                  {
                      // The list is cleared before refilling so that repeated reads do not stack
                      // entries. After a complete read it holds 13 entries, whose positions equal
                      // their LoopID.
                      FyPanelLocalColor.Clear();

                      // Entries 0 to 12 are requested one by one. If any request fails, the method
                      // returns false and FyPanelLocalColor keeps only the entries read so far.
                      for (byte i = 0; i < 13; i++)
                      {
                          bytes = new byte[] { i };
                          // Each request carries the entry index as its single payload byte. The
                          // code reads the colours from bytes after the call, with ON RGB at
                          // offsets 26–28 and OFF RGB at offsets 29–31.
                          if (HDLUDP.AddBufToSndList(ref bytes, (ushort)0x3553,
                                  SubnetID, DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, (DeviceBasic)this, true, i, false))
                          {
                              ButtonColorInfo mButtonColor = new ButtonColorInfo();
                              mButtonColor.LoopID = i;
                              // When reading the default configuration, entries 0–7 get a fixed
                              // palette instead of device values, while entries 8–12 always come
                              // from the reply. For example, i = 3 with isReadDefaultConfig true
                              // gives Green for both ON and OFF, and i = 9 still uses bytes 26–31.
                              if (isReadDefaultConfig == false || i > 7)
                              {
                                  mButtonColor.ONColor = Color.FromArgb(bytes[26], bytes[27], bytes[28]);
                                  mButtonColor.OFFColor = Color.FromArgb(bytes[29], bytes[30], bytes[31]);
                              }
                              else //如果读默认配置，对8个按钮进行默认赋值
                              {
                                  switch (i)
                                  {
                                      case 0:
                                          mButtonColor.ONColor = Color.Red;
                                          mButtonColor.OFFColor = Color.Red;
                                          break;
                                      case 1:
                                          mButtonColor.ONColor = Color.Orange;
                                          mButtonColor.OFFColor = Color.Orange;
                                          break;
                                      case 2:
                                          mButtonColor.ONColor = Color.Yellow;
                                          mButtonColor.OFFColor = Color.Yellow;
                                          break;
                                      case 3:
                                          mButtonColor.ONColor = Color.Green;
                                          mButtonColor.OFFColor = Color.Green;
                                          break;
                                      case 4:
                                          mButtonColor.ONColor = Color.Blue;
                                          mButtonColor.OFFColor = Color.Blue;
                                          break;
                                      case 5:
                                          mButtonColor.ONColor = Color.Indigo;
                                          mButtonColor.OFFColor = Color.Indigo;
                                          break;
                                      case 6:
                                          mButtonColor.ONColor = Color.Purple;
                                          mButtonColor.OFFColor = Color.Purple;
                                          break;
                                      case 7:
                                          mButtonColor.ONColor = Color.White;
                                          mButtonColor.OFFColor = Color.White;
                                          break;

                                  }

                              }
                              // Freshly read entries are not flagged, so a partial save skips them
                              // until isSaveColor is set.
                              mButtonColor.isSaveColor = false;
                              FyPanelLocalColor.Add(mButtonColor);
                              // The code pauses through CommonFunction.TimeBetwnNext before
                              // sending the next request.
                              CommonFunction.TimeBetwnNext(10, this);

                          }
                          else
                          {
                              return false;
                          }
                      }


                  }

              }
              #endregion 
              this.OnProcess(31);
                  



              // The page layout is read only for HDL DLP types that are not tile types, and only
              // on the All or PanelPageOverview page.
              if (PageIndex == DeviceReadPageDefine.All || PageIndex == DeviceReadPageDefine.PanelPageOverview)
              {
                  //读页面排版
                  if ((DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType)))
                  {
                      if (!this.ReadPageEnableList())
                          return false;
                  }
              }
              this.OnProcess(32);

              if (PageIndex == DeviceReadPageDefine.All || PageIndex == DeviceReadPageDefine.PanelBase)
              {
                  // The base info is read last. A failure here still returns false, even though
                  // everything else was already read.
                  if (!this.ReadBaseInfo(32))
                      return false;

              }

              return true;
        }

        /// <summary>
        /// For All, every applicable setting is written. For a single page, mostly only settings
        /// whose isSave flag is set are written. The base save runs first, and its failure stops
        /// the method before anything panel-specific is sent.
        /// </summary>
        public override bool SaveDeviceConfig(DeviceReadPageDefine PageIndex)
        {
        #region //保存按钮说明和保存情景10名称
              if (!base.SaveDeviceConfig(PageIndex))
              {
                  return false;
              }
              byte[] bytes = null;
              this.OnProcess(1);

              // Button remarks are written for every button on All, and otherwise only for buttons
              // with isSaveName set. Progress goes from 1 to 10; for example, with 5 buttons, i =
              // 4 gives 40 / 5 + 1 = 9.
              for (int i = 0; i < myButtonList.Count; i++)
              {
                  if (PageIndex == DeviceReadPageDefine.All || myButtonList[i].isSaveName)
                  {
                      if (!myButtonList[i].SaveRemark(this))
                      {
                          return false;
                      }

                  }
                  this.OnProcess((UInt16)((i * 10) / myButtonList.Count + 1));
              }
              this.OnProcess(10);
        #endregion

            #region //保存本地情景开关和场景情景开关
              if ((NormalPanelDeviceTypeList.minPanelHasSleepFunPanelDeviceType.Contains(DeviceType)) || (DLPPanelDeviceTypeList.minPanelWithSleepMode.Contains(DeviceType)) || (EnviroPanelDeviceTypeList.EnviroPanelWithSleepFunction.Contains(DeviceType)))
              {
                  // PageIndex is passed on rather than checked here, so SaveSleepGroup itself
                  // decides what to write.
                  if (!SaveSleepGroup(PageIndex))
                  {
                      return false;
                  }
              }
             #endregion

            #region //保存情景10自定义按钮和图标
              if (NormalPanelDeviceTypeList.minWithButtonGroupPanelDeviceType.Contains(DeviceType))
              {
                  if (!SaveFangYueButtonGroup(PageIndex))
                  {
                      return false;
                  }
              }
            #endregion 

            #region //保存圭庄面板 温度湿度显示功能开关//显示湿度温度类型：0-温度.湿度同时显示，1-温度湿度交互显示.

              if (DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType) || DLPPanelDeviceTypeList.mintDLPWithHumidity.Contains(DeviceType))
              {

                  if (PageIndex == DeviceReadPageDefine.All || isSaveFYPanleTempAndHumidityDisplayEnable)
                  {
                      if (!this.SaveFYPanelTempAndHumidityDisplayEnable())
                          return false;
                  }
                  if (PageIndex == DeviceReadPageDefine.All || isSaveFYPanleTempAndHumidityDisplayType)
                  {
                      if (!this.SaveFYPanelTempAndHumidityDisplayType())
                          return false;
                  }
              }
             #endregion 
            #region //保存面板语言选择
                  // The language save has no device-type condition, so it is attempted for every
                  // panel when the page is All or the flag is set.
                  if (PageIndex == DeviceReadPageDefine.All || isSaveFZLanguageChoose)
                  {
                      if (!this.SaveFZPanelLanguage())
                          return false;
                  }


             #endregion 

              this.OnProcess(11);
             #region //保存按钮模式
              // Button mode is not saved for the server-type normal panels or the tile types.
              if (!NormalPanelDeviceTypeList.minNormalPanleWithServerTypeDeviceType.Contains(DeviceType) && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType))
              {
                  if (PageIndex == DeviceReadPageDefine.All || isSaveButtonMode)
                  {
                      if (!this.SaveButtonMode(0))
                          return false;
                  }
              }
            #endregion
              this.OnProcess(12);
                #region //保存按钮指示灯工作状态
                  // The LED status save is skipped for Enviro new panels, doorbells, the listed
                  // card readers and tile types.
                  if (!EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType) && !DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType) && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType))
                  {
                      if (PageIndex == DeviceReadPageDefine.All || isSaveButtonLEDStatus)
                      {
                          if (!this.SaveButtonLEDStatus())
                              return false;
                      }
                  }
            #endregion
              this.OnProcess(13);

            #region //保存允许调光/记忆
              if (!DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
              {
                  if (PageIndex == DeviceReadPageDefine.All || isSaveButtonDimmingEnableAndMemory)
                  {
                      if (!this.SaveButtonDimmingEnableAndDimmingMemoryEnable(0))
                          return false;
                  }
              }
             #endregion 

              #region //保存10场景组合情景信息
                  // The button combination save has no device-type condition; only the page and
                  // the isSaveButtonCombination flag decide it.
                  if (PageIndex == DeviceReadPageDefine.All || isSaveButtonCombination)
                  {
                      if (!this.SaveButtonCombinationInfo())
                          return false;
                  }
                #endregion 
              this.OnProcess(14);
            #region //保存按钮互斥开关
              if (!DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
              {
                  if (PageIndex == DeviceReadPageDefine.All || isSaveButtonMutex)
                  {
                      if (!this.SaveButtonMutex())
                          return false;
                  }
              }
             #endregion
              this.OnProcess(15);

            #region //保存是否相互关联
              // The button link is not saved for HDL DLP types, the listed Enviro types, doorbells
              // or the listed card readers.
              if (!DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) && !EnviroPanelDeviceTypeList.EnviroNewPanelWithouButtonLink.Contains(DeviceType) && !DoorbellDeviceTypeList.minDoorBellDeviceType.Contains(DeviceType) && !HotelCardReaderDeviceTypeList.RENVETOCardReaderDeviceType.Contains(DeviceType))
              {
                  if (PageIndex == DeviceReadPageDefine.All || isSaveButtonLink)
                  {
                      if (!this.SaveButtonLink())
                          return false;
                  }
              }
              #endregion
              //保存设置17801和12013的温度单位
              if (DLPPanelDeviceTypeList.mintDLPWithTemperatureUnitDisplayTypeDeviceType.Contains(DeviceType))
              {
                  if (!this.SaveTemperatureDisplayType(PageIndex,this))
                      return false;
              }
            #region //保存背景亮度设置
              this.OnProcess(16);
              if (PageIndex == DeviceReadPageDefine.All || isSavePanelBrightness)
              {
                  if (!this.SavePanelBrightness())
                  {
                      return false;
                  }
              }
             #endregion
              this.OnProcess(17);
            #region //保存广播温度
              // Unlike the neighbouring steps, the All page does not force this save; only
              // isSaveBroadcastTemperature does.
              if (isHasBroadcastTemperature == true)
              {
                  if (isSaveBroadcastTemperature)
                  {
                      if (!this.SaveBroadcastTemperature())
                      {
                          return false;
                      }
                  }
              }
             #endregion
              
              this.OnProcess(18);
            #region //保存长按时间
              if (!DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType))
              {
                  if (PageIndex == DeviceReadPageDefine.All || isSavePanelPressTime)
                  {
                      if (!this.SavePanelPressTime())
                      {
                          return false;
                      }
                  }
              }
             #endregion
              this.OnProcess(19);
            #region //保存面板模拟量功能设置和广播设置
              // Only the analog broadcast setting is written here. The read side fetches both the
              // analog info and the broadcast setting.
              if (CsConst.AddAnalogValueFunctionDeviceType.Contains(DeviceType))
              {
                  if (PageIndex == DeviceReadPageDefine.All || isSaveAnalogInfoBroadcastsetting)
                  {
                      if (!this.SaveAnalogBroadcastSetting())
                          return false;

                  }
              }       
                #endregion
                 this.OnProcess(20);

            #region //保存待机设置/进入待机时的背光等级/退出待机启动时，不亮显示的时间
              if ((DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType)) || NormalPanelDeviceTypeList.WirelessSimpleFloorHeatingDeviceTypeList.Contains(DeviceType) || NormalPanelDeviceTypeList.KMLSpeicalBigButtonPanelDeviceType.Contains(DeviceType) || NormalPanelDeviceTypeList.WithStandbyFunctionPanleDeviceType.Contains(DeviceType) || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
              {

                  if (PageIndex == DeviceReadPageDefine.All || isSaveStandbySetting)
                  {
                      if (!this.SaveStandbySetting())
                          return false;
                  }
              }
            //OLED背光备用亮度等级
                  if ((NormalPanelDeviceTypeList.minHasLEDSleepModePanleDeviceType.Contains(DeviceType)))
                  {

                      if (PageIndex == DeviceReadPageDefine.All || isSaveStandbySettingForOLED)
                      {
                          if (!this.SaveStandbySettingForOLED())
                              return false;
                      }
                  }
            #endregion
                  this.OnProcess(21);

                   // Button colour, RGB backlight and eco settings receive PageIndex and decide
                   // for themselves what to write.
                   if (!SavePanelButtonColor(PageIndex))
                        return false;

                   if (!this.SaveBacklightRGBInfo(PageIndex))
                       return false;
                   if (!this.SaveBacklightEcoInfo(PageIndex))
                       return false;


                   //保存局部色
                   if (NormalPanelDeviceTypeList.minWithLocalColorPanelDeviceType.Contains(DeviceType))
                   {
                       // Each flagged entry is sent as a 7-byte payload of LoopID, ON RGB and OFF
                       // RGB. For example, LoopID 2 with ON Color.Red and OFF Color.Blue gives {2,
                       // 255, 0, 0, 0, 0, 255}.
                       for (byte i = 0; i < this.FyPanelLocalColor.Count; i++)
                       {
                           ButtonColorInfo mButtonColor = FyPanelLocalColor[i];
                           if (PageIndex == DeviceReadPageDefine.All || mButtonColor.isSaveColor)
                           {
                               bytes = new byte[1 + 3 + 3];
                               bytes[0] = mButtonColor.LoopID;
                               bytes[1] = mButtonColor.ONColor.R;
                               bytes[2] = mButtonColor.ONColor.G;
                               bytes[3] = mButtonColor.ONColor.B;
                               bytes[4] = mButtonColor.OFFColor.R;
                               bytes[5] = mButtonColor.OFFColor.G;
                               bytes[6] = mButtonColor.OFFColor.B;
                               if (HDLUDP.AddBufToSndList(ref bytes, (ushort)0x3551,
                                SubnetID, DeviceID, false, false, true, CsConst.minAllWirelessDeviceType.Contains(DeviceType), DeviceIP, (DeviceBasic)this, true, i, false))
                               {
                                   // The flag is cleared only after a successful send. On failure
                                   // the method returns at once, and that entry and any later
                                   // flagged entries stay flagged.
                                   mButtonColor.isSaveColor = false;
                                   CommonFunction.TimeBetwnNext(20, this);
                               }
                               else
                               {
                                   return false;
                               }
                           }


                       }
                   }
                   this.OnProcess(22);

                 for (int i = 0; i < myButtonList.Count; i++)
                 {
                     foreach (ControlTargets mControlTarget in myButtonList[i].KeyTargets)
                     {
                         if (!myButtonList[i].SaveTargets(this, PageIndex))
                         {
                             return false;
                         }
                     }

                     // Progress runs from 22 to 31 across the buttons. For example, with 4
                     // buttons, i = 3 gives 30 / 4 = 7 with integer division, plus 22, which is
                     // 29.
                     this.OnProcess((UInt16)((i * 10) / myButtonList.Count + 22));
                 }

            #region //面板图片
                 if (!this.SavePanelImage(PageIndex, 10, 22))
                     return false;

             #endregion 
                 this.OnProcess(32);
             #region //保存页面排版
                  // The temperature unit is saved for the listed types, and progress 33 is
                  // reported only inside this branch.
                  if ((DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) || NormalPanelDeviceTypeList.WirelessSimpleFloorHeatingDeviceTypeList.Contains(DeviceType) || NormalPanelDeviceTypeList.minWirelessOLEDDeviceType.Contains(DeviceType) || NormalPanelDeviceTypeList.KMLSpeicalBigButtonPanelDeviceType.Contains(DeviceType)) || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
              {
                  
                  //保存面板温度单位
                  if (PageIndex == DeviceReadPageDefine.All || isSaveTemperatureUnit)
                  {
                      if (!this.SaveTemperatureUnit())
                      {
                          return false;
                      }
                  }
                  this.OnProcess(33);
              }

                  // The page layout is saved under the same type condition the read uses: HDL DLP
                  // types that are not tile types.
                  if (DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType))
                  {
                      if (PageIndex == DeviceReadPageDefine.All || isSavePageEnableList)
                      {
                          if (!this.SavePageEnableList())
                              return false;
                      }
                  }
              this.OnProcess(34);

                //保存时间格式
              if ((DLPPanelDeviceTypeList.HDLDLPPanelDeviceTypeList.Contains(DeviceType) && !DLPPanelDeviceTypeList.minTileOlePanelDeviceType.Contains(DeviceType)) || EnviroPanelDeviceTypeList.EnviroNewPanelDeviceTypeList.Contains(DeviceType))
              {
                  if (PageIndex == DeviceReadPageDefine.All || isSaveTimeAndDate)
                  {
                      if (!this.SavePanelTimeFormat())
                          return false;
                  }
              }


              // The base info is written last. A failure here returns false after all the earlier
              // settings have already been sent.
              if (!this.SaveBaseInfo(PageIndex, 34))
                  return false;

            #endregion 


              return true;
        }
    }
}
