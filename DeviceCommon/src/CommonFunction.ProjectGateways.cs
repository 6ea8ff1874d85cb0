/*
 * Links a project's gateways to its devices and functions through each gateway's oid and sid
 * lists. GetProjectGatewayList collects the gateways. GetOidString finds a device's oid in one
 * gateway. GetSidObject and SysGatewaySidAndFunctionName both turn that oid into a sid with
 * GateWayCommon.FormingNewSid: the first builds a new sid entry, and the second renames an entry
 * that already exists. AddEmptyProject creates a new project and registers it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceCommon
{
    public partial class CommonFunction
    {
        /// <summary>
        /// 工程中的所有网关：主MQTT网关及设备列表中的网关（不重复）
        /// </summary>
        public static List<GateWayCommon> GetProjectGatewayList(ProjectStruct project)
        {
            List<GateWayCommon> gateways = new List<GateWayCommon>();
            // A null project gives an empty list rather than null, so callers can loop over the
            // result without checking it.
            if (project == null) return gateways;
            if (project.GateWayCommonForMQTTGateway != null) gateways.Add(project.GateWayCommonForMQTTGateway);
            foreach (GateWayCommon gateway in project.myDeviceList.OfType<GateWayCommon>())
            {
                // Contains uses the list's equality check, so the MQTT gateway is not added a
                // second time when it also appears among the devices.
                if (!gateways.Contains(gateway)) gateways.Add(gateway);
            }
            return gateways;
        }

        /// <summary>
        /// 设备在网关组网列表中的oid：先按设备Guid找，再按MAC找；不在该网关下返回""
        /// </summary>
        public static string GetOidString(GateWayCommon gateway, DeviceBasic device)
        {
            if (gateway == null || device == null || gateway.OidLists == null) return "";
            GateWayCommon.oidObject oid = gateway.OidLists.objects.Where(p => p.DeviceGuid == device.DeviceGuid).FirstOrDefault();
            if (oid == null && !string.IsNullOrEmpty(device.MAC))
            {
                // The MAC comparison ignores dots, commas and case, so "aa.bb,cc" matches
                // "AABBCC".
                string mac = device.MAC.Replace(".", "").Replace(",", "").ToUpper();
                oid = gateway.OidLists.objects.Where(p => p.device_mac != null && p.device_mac.Replace(".", "").Replace(",", "").ToUpper() == mac).FirstOrDefault();
            }
            return oid == null ? "" : oid.oid;
        }

        /// <summary>
        /// 新建功能的sid对象（不加入网关列表）；设备不在网关下时返回null
        /// </summary>
        public static GateWayCommon.sidObject GetSidObject(ProjectStruct project, GateWayCommon gateway, DeviceBasic device, FunctionBasic function, int IsensorID)
        {
            string strOID = GetOidString(gateway, device);
            string sSid = GateWayCommon.FormingNewSid(strOID, function, device, IsensorID);
            // An empty string from FormingNewSid is the only failure signal checked here.
            if (sSid == "") return null;
            GateWayCommon.sidObject sid = new GateWayCommon.sidObject();
            sid.oid = strOID;
            sid.sid = sSid;
            // When function is null, the name comes from device.Remark, so device must not be null
            // in that case.
            sid.name = function != null ? function.Name : device.Remark;
            GateWayCommon.SetSidSrcWhenEmpty(project.ProjectGuid, sid);
            return sid;
        }

        /// <summary>
        /// 功能改名后同步到网关中对应sid的名称
        /// </summary>
        public static void SysGatewaySidAndFunctionName(ProjectStruct project, GateWayCommon gateway, DeviceBasic device, FunctionBasic function, CommonEnum.SysSidFunctionEnum SysSidFunctionTmp)
        {
            if (project == null || gateway == null || function == null) return;
            // The sid is rebuilt with sensor ID 0 and the extra argument 1, so only a sid formed
            // with those same arguments will be found and renamed.
            string sSid = GateWayCommon.FormingNewSid(GetOidString(gateway, device), function, device, 0, 1);
            if (sSid == "") return;
            GateWayCommon.sidObject sid = gateway.SidLists.objects.Where(p => p.sid == sSid).FirstOrDefault();
            if (sid != null && sid.name != function.Name)
            {
                project.isSerializabling = true;
                sid.name = function.Name;
                project.isSerializabling = false;
            }
        }

        /// <summary>
        /// 给公司工程添加一个空的房屋工程，并登记到已打开的工程列表
        /// </summary>
        public static ProjectStruct AddEmptyProject(CompanyProject company)
        {
            ProjectStruct project = new ProjectStruct();
            project.ProjectGuid = Guid.NewGuid();
            // The project joins the company list and AddProjectChangeAndSysGatewayspace runs
            // before the project is put first in CsConst.myProjectList. isSerializabling is
            // cleared last.
            company.ProjectStructList.Add(project);
            AddProjectChangeAndSysGatewayspace(project);
            CsConst.myProjectList.Insert(0, project);
            project.isSerializabling = false;
            return project;
        }
    }
}
