/*
 * Groups functions into a reusable target template and records which device keys or logic tables
 * are bound to it. The constructor hooks both collections so that added items, and later changes
 * to those items, are re-raised through the inherited NotifyPropertyChanged under prefixed names.
 * SysProjectDeviceScenario writes the template's targets into one device. For panel buttons and
 * dry-contact keys bound to the template, it renames the key, clears its targets in the template's
 * ID range and adds the template functions again. For logic tables it clears the bound table and
 * its chained tables, then spreads the targets over as many tables as needed. The device's three
 * sync flags let a running sync be stopped and restarted once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace DeviceCommon
{
    [Serializable]
    public class TargetTemplate : FunctionBasic
    {
        //所有模板均放置再控制器 只是辅助工具 作用在原来对应的 编辑设备或者场景模式中
        //模板在通讯上传时 会以控制器（群组）为单位上传模板 存在控制器内的模板和导出后对目标设备的使用不是同一类
        //执行两个算法时 要注意两者区别
        //存储在控制器内的模板主要是为了点击 类似逻辑场景模式 执行顺序
        //系统导出 对已添加该模板的 各个设备 进行目标遍历查找
        #region 本模板的绑定关系列表，本模板，绑定的表中
        /// <summary>
        /// 该模板库所绑定的有效对象
        /// </summary>
        public ObservableCollection<TemplateBindKey> TemplateBindKeyList = new ObservableCollection<TemplateBindKey>();
        #endregion
        /// <summary>
        /// 该模板绑定的功能列表
        /// </summary>
        public ObservableCollection<BindFunctionInTargetTemplate> BindFunctionGuidList = new ObservableCollection<BindFunctionInTargetTemplate>();
        /// <summary>
        /// Handlers are attached only here, so they act only on items added after construction;
        /// items already in a collection at that point get no property handler.
        /// </summary>
        public TargetTemplate()
        {
            BindFunctionGuidList.CollectionChanged += BindFunctionGuidList_CollectionChanged;
            TemplateBindKeyList.CollectionChanged += TemplateBindKeyList_CollectionChanged;
        }

        /// <summary>
        /// Only Add actions are handled: each added TemplateBindKey has its PropertyChanged
        /// forwarded, and an "TemplateBindKeyList_Add" notice is raised with the added key as
        /// sender. Remove, Replace and Reset raise nothing from this list.
        /// </summary>
        private void TemplateBindKeyList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var temp in e.NewItems)
                {
                    if (temp != null && temp is TemplateBindKey)
                    {
                        (temp as TemplateBindKey).PropertyChanged += TargetTemplate_PropertyChanged;
                        NotifyPropertyChanged(temp,"TemplateBindKeyList_Add");
                    }
                }
            }
        }

        /// <summary>
        /// The forwarded name is the inner name with a prefix; TemplateBindKey always reports
        /// "TemplateBindKey", so listeners receive "TemplateBindKeyList_TemplateBindKey" with the
        /// key as sender.
        /// </summary>
        private void TargetTemplate_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "TemplateBindKeyList_" + e.PropertyName);
        }

        /// <summary>
        /// Unlike the bind-key handler, this raises "BindFunctionGuidList" for every kind of
        /// collection change, removals included, with the template as sender.
        /// </summary>
        private void BindFunctionGuidList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var temp in e.NewItems)
                {
                    if (temp != null && temp is BindFunctionInTargetTemplate)
                    {
                        (temp as BindFunctionInTargetTemplate).PropertyChanged += BindFunctionInTargetTemplate_PropertyChanged;
                    }
                }
            }
            NotifyPropertyChanged(this, "BindFunctionGuidList");
        }

        /// <summary>
        /// Any property change of a bound function, for example Param1, surfaces to listeners as a
        /// plain "BindFunctionGuidList" change.
        /// </summary>
        private void BindFunctionInTargetTemplate_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(this, "BindFunctionGuidList");
        }


        public void SysProjectDeviceScenario(ProjectStruct project,DeviceBasic temp)
        {
            // Clears any earlier stop request and marks the device as syncing; every loop below
            // checks isStopSysDeviceTarget before each item, so setting it during the run ends the
            // work early.
            temp.isStopSysDeviceTarget = false;
            temp.isSysingDeviceTarget = true;
            //防止调用逻辑的地方写的不规范，没有根据设备类型调用，所以这里直接强制判断

            if (temp is PanelBasic || temp is DryContact || temp is Logic || temp is GateWayCommon)
            {
                // Devices of other types, and gateways inside this branch, get no target changes,
                // only the flag handling after the branch.
                if (temp is PanelBasic)
                {
                    foreach (var tmp in (temp as PanelBasic).myButtonList)
                    {
                        if (temp.isStopSysDeviceTarget) break;
                        //满足条件
                        if (this.TemplateBindKeyList.Where(p => p.FunctionGuid == tmp.FunctionGuid && p.DeviceGuid == temp.DeviceGuid).Count() > 0)
                        {
                            //            //满足生成条件
                            tmp.Name = this.Name;
                            // Marks the renamed key so its name is saved along with its targets.
                            tmp.isSaveName = true;
                            //先清理按键targets的与这个模板 功能组 对应的功能
                            //游泳目标 选择bit位 导出时也要用 而且可能有多个模式 所以仅清理下对应bit位的目标
                            TemplateBindKey bindTmp= this.TemplateBindKeyList.Where(p => p.FunctionGuid == tmp.FunctionGuid && p.DeviceGuid == temp.DeviceGuid).FirstOrDefault();
                            // The match uses the same predicate as the Count check above, so
                            // FirstOrDefault cannot return null here. The two range ends come from
                            // the device type and the binding's mode type.
                            byte ID_Range1 = tmp.GetTargetIDRange1(temp.DeviceType, bindTmp.TargetModeType);//可能是不完整值

                            byte ID_Range2 = tmp.GetTargetIDRange2(temp.DeviceType, bindTmp.TargetModeType);//可能是不完整值
                         
                            // Targets are reset in place rather than removed, so the key keeps its
                            // number of target slots.
                            for (int i = tmp.KeyTargets.Count - 1; i >= 0; i--)
                            {
                                if (temp.isStopSysDeviceTarget) break;
                                ControlTargets tmpTarget = tmp.KeyTargets[i];
                                // Panels clear every target whose ID lies in the inclusive range;
                                // dry contacts below also require FunctionID to equal the
                                // binding's mode type.
                                if (ID_Range1 <= tmpTarget.ID && tmpTarget.ID <= ID_Range2)
                                {
                                    // A zero type with zero parameters leaves the slot empty, and
                                    // isSaveTargets marks it to be saved.
                                    tmpTarget.Type = 0;
                                    tmpTarget.Param1 = 0;
                                    tmpTarget.Param2 = 0;
                                    tmpTarget.Param3 = 0;
                                    tmpTarget.Param4 = 0;
                                    tmpTarget.isSaveTargets = true;
                                }
                            }
                            //添加所有根据该模板控制器添加的导出功能要添加到对应按键的目标中
                            //该模式 对应目标设备的对应 按键 调光类 的是 模式0 ON的模式
                            CommonFunction.AddFunctionToKey(project, temp, ControlTargets.TargetValueEnum.ON, tmp, null, this,
                            CommonEnum.InvalidFunctionAndTargetAddDefine.Invalid, bindTmp.TargetModeType);
                        }

                    }
                }
                else if (temp is DryContact)//不区分场景还是逻辑的绑定
                {
                    foreach (var tmp in (temp as DryContact).myDryContactKey)
                    {
                        if (temp.isStopSysDeviceTarget) break;

                        //满足条件
                        if (this.TemplateBindKeyList.Where(p => p.FunctionGuid == tmp.FunctionGuid && p.DeviceGuid == temp.DeviceGuid).Count() > 0)
                        {
                            //            //满足生成条件
                            tmp.Name = this.Name;
                            tmp.isSaveName = true;
                            //先清理
                            //先清理按键targets的与这个模板 功能组 对应的功能
                            //调色系 更新功能  预留多模式绑定功能
                            TemplateBindKey bindTmp = this.TemplateBindKeyList.Where(p => p.FunctionGuid == tmp.FunctionGuid && p.DeviceGuid == temp.DeviceGuid).FirstOrDefault();
                            // Same range lookup as for panel buttons, using the binding's mode
                            // type.
                            byte ID_Range1 = tmp.GetTargetIDRange1(temp.DeviceType, bindTmp.TargetModeType);//可能是不完整值

                            byte ID_Range2 = tmp.GetTargetIDRange2(temp.DeviceType, bindTmp.TargetModeType);//可能是不完整值

                            for (int i = tmp.KeyTargets.Count - 1; i >= 0; i--)
                            {
                                if (temp.isStopSysDeviceTarget) break;
                                ControlTargets tmpTarget = tmp.KeyTargets[i];
                                if (ID_Range1 <= tmpTarget.ID && tmpTarget.ID <= ID_Range2 && tmpTarget.FunctionID == bindTmp.TargetModeType)
                                {
                                    tmpTarget.Type = 0;
                                    tmpTarget.Param1 = 0;
                                    tmpTarget.Param2 = 0;
                                    tmpTarget.Param3 = 0;
                                    tmpTarget.Param4 = 0;
                                    tmpTarget.isSaveTargets = true;
                                }
                            }
                            //添加所有根据该模板控制器添加的导出功能要添加到对应按键的目标中
                            CommonFunction.AddFunctionToKey(project, temp, ControlTargets.TargetValueEnum.ON, tmp, null, this,
                            CommonEnum.InvalidFunctionAndTargetAddDefine.Invalid, bindTmp.TargetModeType);
                        }

                    }
                }
                else if (temp is Logic)
                {
                    // Each logic block is handled on its own; chained tables are looked up only
                    // within the same block.
                    foreach (Logic.LogicBlock logicBlocktmp in (temp as Logic).myLogicBlock)
                    {
                        if (temp.isStopSysDeviceTarget) break;
                        //该逻辑面板内 所有链接关系表
                        List<Logic.LogicTableInfo> logicTable = logicBlocktmp.TableList.ToList();

                        //先进行该可能修改存储的表 是否用于模板链接对象 如果是主动跳过 下一张
                        foreach (Logic.LogicTableInfo tmp in logicTable)//遍历列表中的所有按键 对应标号的表 ，根据标号，查找表中已存在的内容，判断相应的位置
                        {
                            // The loop runs over the logicTable copy, so tables appended to the
                            // block below are not visited in this run.
                            if (temp.isStopSysDeviceTarget) break;
                            #region   判断该表是否被模板链接了
                            bool isTableBindTemplate = false;
                            // Checks four link slots eight bytes apart, starting at
                            // Logic.Table_Link_Template_Byte_Index; a 1 in any slot that exists
                            // marks the table as one chained to a template, and such a table is
                            // skipped as a source.
                            for (byte k = 0; k < 4; k++)
                            {
                                if (temp.isStopSysDeviceTarget) break;
                                byte kkBytIndex = (byte)(Logic.Table_Link_Template_Byte_Index + k * 8);
                                if (tmp.TableInfo.Count > kkBytIndex && tmp.TableInfo[kkBytIndex] == 1)
                                {
                                    isTableBindTemplate = true;
                                    break;
                                }
                            }
                            #endregion
                            if (isTableBindTemplate) continue;//跳过所有与 模板绑定的表
                            else if (this.TemplateBindKeyList.Where(p => p.FunctionGuid == tmp.FunctionGuid && p.DeviceGuid == temp.DeviceGuid).Count() > 0)
                            {
                                TemplateBindKey bindKey = this.TemplateBindKeyList.Where(p => p.FunctionGuid == tmp.FunctionGuid && p.DeviceGuid == temp.DeviceGuid).FirstOrDefault();
                                // Collects this block's tables, with more than 43 info bytes, in
                                // which a link slot holds 1 and the next byte equals the source
                                // table's LoopID, sorted by LoopID; these are the tables that
                                // continue this one.
                                List<Logic.LogicTableInfo> tableList = ((from p in logicBlocktmp.TableList
                                                                         where (p.TableInfo.Count > 43 && (p.TableInfo[Logic.Table_Link_Template_Byte_Index] == 1 && p.TableInfo[Logic.Table_Link_Template_Byte_Index + 1] == tmp.LoopID || p.TableInfo[Logic.Table_Link_Template_Byte_Index + 8] == 1 && p.TableInfo[Logic.Table_Link_Template_Byte_Index + 8 + 1] == tmp.LoopID || p.TableInfo[Logic.Table_Link_Template_Byte_Index + 16] == 1 && p.TableInfo[Logic.Table_Link_Template_Byte_Index + 16 + 1] == tmp.LoopID || p.TableInfo[Logic.Table_Link_Template_Byte_Index + 24] == 1 && p.TableInfo[Logic.Table_Link_Template_Byte_Index + 24 + 1] == tmp.LoopID))
                                                                         select p).OrderBy(p => p.LoopID)).ToList();
                                // The source table and all its chained tables are emptied before
                                // any target is written, so no old targets remain.
                                tmp.Targets.Clear();
                                if (tableList != null)
                                    foreach (Logic.LogicTableInfo tablemp in tableList)
                                    {
                                        if (temp.isStopSysDeviceTarget) break;
                                        //下面算法 优化
                                        tablemp.Targets.Clear();
                                    }
                                //根据目标位数判断 追加新表的数量
                                //重新根据指定模式获取目标设备
                                //addTargets

                                List<TargetBindInfo> targetBindInfos = CommonFunction.GetTargetBindInfo(project, null, this);
                                // If all targets fit in one table, the Logic helper fills the
                                // source table and no extra table is used; chained tables found
                                // above stay in the block but stay empty.
                                if (targetBindInfos.Count <= ((Logic)temp).MaxTargetCount)
                                {
                                    Logic.AddFunctionToKey(project, (temp as Logic), tmp, null, this, CommonEnum.InvalidFunctionAndTargetAddDefine.Invalid, ControlTargets.TargetValueEnum.ON);
                                    continue;
                                }
                                //自动添加了新表
                                for (int i = 0; i < ((temp as Logic).MaxTargetCount); i++)
                                {
                                    if (temp.isStopSysDeviceTarget) break;
                                    // The first MaxTargetCount entries go into the source table
                                    // itself.
                                    TargetBindInfo targetInfoTmp = targetBindInfos[i];
                                    Logic.SetTargetParam(temp as Logic, tmp, targetInfoTmp.DeviceBasicTmp
                                    , targetInfoTmp.FunctionBasicTmp, targetInfoTmp.PanelControEnumTmp,
                                    ControlTargets.TargetValueEnum.ON, targetInfoTmp.isSetParam, targetInfoTmp.bytParam);
                                }

                                // The number of extra tables is the ceiling of the overflow
                                // divided by the table size; for example with a maximum of 20 and
                                // 45 targets, the overflow is 25, giving 1 with remainder 5, so 2
                                // extra tables.
                                int addCount = (targetBindInfos.Count - (temp as Logic).MaxTargetCount) / (temp as Logic).MaxTargetCount;
                                if ((targetBindInfos.Count - (temp as Logic).MaxTargetCount) % (temp as Logic).MaxTargetCount != 0) addCount++;
                                for (int i = 0; i < addCount; i++)
                                {
                                    if (temp.isStopSysDeviceTarget) break;
                                    Logic.LogicTableInfo tableTmp = null;
                                    // Existing chained tables are reused in LoopID order before
                                    // any new table is created.
                                    if (tableList.Count > i)

                                        tableTmp = tableList[i];
                                    else
                                    {
                                        tableTmp = Logic.CreatTableStruct(temp as Logic, 2, logicBlocktmp);
                                        //自己新建表 添加入口跳转2标志
                                        if (tableTmp != null)
                                        {
                                            // A new table is marked as chained by setting byte 18
                                            // to 1 and byte 19 to the source table's LoopID.
                                            tableTmp.TableInfo[18] = 0x01;

                                            tableTmp.TableInfo[19] = (byte)tmp.LoopID;

                                            // Appending does not disturb the outer loop, which
                                            // enumerates the logicTable copy.
                                            logicBlocktmp.TableList.Add(tableTmp);
                                        }
                                    }
                                    //有剩余

                                    if (tableTmp != null)
                                    {
                                        for (int j = 0; j < (temp as Logic).MaxTargetCount; j++)
                                        {
                                            if (temp.isStopSysDeviceTarget) break;
                                            // Extra table i takes entries (i+1)*MaxTargetCount to (i+2)*MaxTargetCount-1.
                                            // For example, with a maximum of 20, i = 1 reads entries 40 to 59.
                                            if (targetBindInfos.Count > ((i + 1) * (temp as Logic).MaxTargetCount + j))//存在
                                            {
                                                TargetBindInfo targetInfoTmp = targetBindInfos[(i + 1) * (temp as Logic).MaxTargetCount + j];
                                                Logic.SetTargetParam(temp as Logic, tableTmp, targetInfoTmp.DeviceBasicTmp
                                                , targetInfoTmp.FunctionBasicTmp, targetInfoTmp.PanelControEnumTmp, ControlTargets.TargetValueEnum.ON, targetInfoTmp.isSetParam, targetInfoTmp.bytParam);
                                            }
                                        }
                                    }
                                }
                            }
                        }


                    }
                }
                else if (temp is GateWayCommon)
                {
                    //不能发
                }
            }
            // Syncing ends here whether the run finished or stopped early.
            temp.isSysingDeviceTarget = false;
            // When the run was stopped and a new sync was requested meanwhile, the request flag is
            // cleared and the whole sync runs once more from the start; that run clears the stop
            // flag again at its start.
            if (temp.isStopSysDeviceTarget && temp.isStarNewSysDeviceTarget)
            {
                temp.isStarNewSysDeviceTarget = false;
                SysProjectDeviceScenario(project, temp);
            }

        }
    }
}
