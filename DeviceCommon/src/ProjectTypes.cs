/*
 * Gathers shared project types: enums naming where a change comes from, project kinds, base types
 * and room kinds, two generic event delegates, small data holders, the BuildingStruct floor/room
 * node, and a WinForms dialog for picking a zone. BuildingStruct.GetZoneAllName walks ParentGuid
 * links through a building list to build a dash-joined path. FrmNewChooseZone lists those paths
 * from a ProjectCommon or GVP and keeps a parallel GUID list, so the chosen row maps back to a
 * GUID that SureEvent delivers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DeviceCommon
{
    /// <summary>
    /// 工程变化通知中标明变化来自哪一层
    /// </summary>
    public enum ProjectPropertieEnum
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so inserting or reordering a
        /// member changes the number behind every later name.
        /// </summary>
        Company,
        GVP,
        project,
        room,
        device,
        devicenode,
        TargetTemplate,
    }

    public enum CompanyProjectTypeEnum
    {
        LocalProject,
        LocalTemplate,
        CloundPersonalTemplate,
        CloundSharedTemplate,
        CoundProject,
    }

    public enum BaseType
    {
        L_Dimmer,
        LN_Dimmer,
        LN_Relay,
        LN_Relay_T,
    }

    public enum RoomType
    {
        FLOOR,
        ROOM,
    }

    /// <summary>
    /// sid的spk前缀
    /// </summary>
    public enum ControlSecondType
    {
        sensor,
    }

    /// <summary>
    /// Generic handlers that pass the affected item directly instead of wrapping it in EventArgs.
    /// </summary>
    public delegate void QueueChangedEventHandler<T>(object sender, T item);
    public delegate void ListChangedEventHandler<T>(object sender, T item);

    /// <summary>
    /// 设备子列表的表头项
    /// </summary>
    public class DeviceCatalog
    {
        public bool isSelected { get; set; }
    }

    /// <summary>
    /// 一个要绑定到按键/逻辑的目标：目标设备、功能、面板控制种类及参数
    /// </summary>
    public class TargetBindInfo
    {
        public DeviceBasic DeviceBasicTmp { get; set; }
        public FunctionBasic FunctionBasicTmp { get; set; }
        public CommonEnum.InvalidFunctionAndTargetAddDefine PanelControEnumTmp { get; set; }
        public bool isSetParam { get; set; }
        public int bytParam { get; set; }
    }

    public class UpgradeLog
    {
        public DateTime UpgradeDate { get; set; }
        public string VersionBeforeUpgrade { get; set; }
        public string UpgradedVersion { get; set; }
        public CommonEnum.UpgradStatus UpgradStatus { get; set; }
    }

    /// <summary>
    /// 工程中的楼层/房间
    /// </summary>
    [Serializable]
    public class BuildingStruct
    {
        /// <summary>
        /// This custom delegate passes the new value and the property name, unlike
        /// INotifyPropertyChanged's single-argument event.
        /// </summary>
        public delegate void PropertyChangeDelegate(object obj, object propervalue, string propertyname);
        public event PropertyChangeDelegate PropertyChanged;
        private void NotifyPropertyChanged(object value, string name)
        {
            // With no subscriber, the change is simply not reported.
            if (PropertyChanged != null) PropertyChanged(this, value, name);
        }

        private string _Room = "";
        private Guid _ParentGuid = Guid.Empty;
        private int _Level = 0;
        private RoomType _roomType = RoomType.ROOM;

        /// <summary>
        /// Each new instance gets a fresh GUID, which ParentGuid links and the zone dialog use to
        /// identify it.
        /// </summary>
        public Guid BuildingGuid { get; set; } = Guid.NewGuid();
        public string Room
        {
            get { return _Room; }
            set { _Room = value; NotifyPropertyChanged(value, "Room"); }
        }
        public Guid ParentGuid
        {
            get { return _ParentGuid; }
            set { _ParentGuid = value; NotifyPropertyChanged(value, "ParentGuid"); }
        }
        /// <summary>
        /// 0为楼层，1为房间
        /// </summary>
        public int Level
        {
            get { return _Level; }
            set { _Level = value; NotifyPropertyChanged(value, "Level"); }
        }
        public RoomType roomType
        {
            get { return _roomType; }
            set { _roomType = value; NotifyPropertyChanged(value, "roomType"); }
        }
        /// <summary>
        /// These state flags are plain auto-properties and trigger no PropertyChanged.
        /// </summary>
        public bool isSelected { get; set; }
        public bool isNewAdd { get; set; }
        public bool isModify { get; set; }
        public bool isDelet { get; set; }

        /// <summary>
        /// 从顶层到本区域用"-"连接的全名，如"Floor1-Kitchen"
        /// </summary>
        public static string GetZoneAllName(BuildingStruct building, ProjectCommon project)
        {
            return GetZoneAllName(building, project.myBuildingList);
        }
        public static string GetZoneAllName(BuildingStruct building, GVP gvp)
        {
            return GetZoneAllName(building, gvp.myBuildingList);
        }
        /// <summary>
        /// Worked case: Floor1 (GUID A, empty parent) and Kitchen (GUID B, parent A). For Kitchen,
        /// name starts as "Kitchen", A is found, the loop prepends "Floor1-", and A's empty parent
        /// ends the walk with "Floor1-Kitchen". If no parent is found, the zone's own Room is
        /// returned.
        /// </summary>
        internal static string GetZoneAllName(BuildingStruct building, IEnumerable<BuildingStruct> list)
        {
            string name = building.Room;
            // Visited GUIDs stop the walk if ParentGuid links form a cycle. For example, if A's
            // parent were B, the walk would stop on reaching B again instead of looping forever.
            List<Guid> visited = new List<Guid> { building.BuildingGuid };
            BuildingStruct parent = list.Where(p => p.BuildingGuid == building.ParentGuid).FirstOrDefault();
            // The check on the starting building's ParentGuid stops a root zone from matching a
            // list entry whose BuildingGuid happens to be Guid.Empty.
            while (parent != null && building.ParentGuid != Guid.Empty && !visited.Contains(parent.BuildingGuid))
            {
                visited.Add(parent.BuildingGuid);
                name = parent.Room + "-" + name;
                // With duplicate GUIDs, FirstOrDefault takes the first match in list order.
                parent = parent.ParentGuid == Guid.Empty ? null : list.Where(p => p.BuildingGuid == parent.ParentGuid).FirstOrDefault();
            }
            return name;
        }
    }

    /// <summary>
    /// 选择区域（房间）的弹出窗体，确定后通过SureEvent返回所选区域的Guid
    /// </summary>
    public class FrmNewChooseZone : Form
    {
        public delegate void SureDelegate(Guid roomGuid);
        public event SureDelegate SureEvent;

        private readonly ListBox lstZone = new ListBox();
        private readonly Button btnSure = new Button();
        private readonly List<Guid> zoneGuids = new List<Guid>();

        /// <summary>
        /// owner为ProjectStruct或GVP，列出其全部区域；mode为调用方的用途（1=功能所在区域）
        /// </summary>
        public FrmNewChooseZone(object owner, Guid currentZone, int mode)
        {
            // With a Manual start position, the form opens at its Location value instead of being
            // centered.
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Size = new System.Drawing.Size(260, 300);
            lstZone.Dock = DockStyle.Fill;
            btnSure.Dock = DockStyle.Bottom;
            btnSure.Text = "OK";
            Controls.Add(lstZone);
            Controls.Add(btnSure);
            // Any owner other than ProjectCommon or GVP yields null, which leaves the list box
            // empty.
            IEnumerable<BuildingStruct> buildings = owner is ProjectCommon ? (owner as ProjectCommon).myBuildingList : owner is GVP ? (owner as GVP).myBuildingList : null;
            if (buildings != null)
            {
                foreach (BuildingStruct building in buildings)
                {
                    zoneGuids.Add(building.BuildingGuid);
                    // Items and zoneGuids are appended in lockstep, so list row i always
                    // corresponds to zoneGuids[i].
                    lstZone.Items.Add(BuildingStruct.GetZoneAllName(building, buildings));
                }
            }
            // IndexOf returns -1 when currentZone is not listed, and a ListBox accepts -1 as "no
            // selection".
            lstZone.SelectedIndex = zoneGuids.IndexOf(currentZone);
            btnSure.Click += BtnSure_Click;
            lstZone.DoubleClick += BtnSure_Click;
        }

        private void BtnSure_Click(object sender, EventArgs e)
        {
            // Double-clicking a row takes the same path as OK. The form closes even when nothing
            // is selected or nobody listens, in which case no GUID is reported.
            if (lstZone.SelectedIndex >= 0 && SureEvent != null) SureEvent(zoneGuids[lstZone.SelectedIndex]);
            Close();
        }
    }
}
