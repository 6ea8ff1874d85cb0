/*
 * A grid of device functions, one row per channel. Hidden columns hold each row's function object,
 * device object and project object, and the handlers read them back from those cells. Editing a
 * cell copies the value to the other selected rows, and the channel name is written back to the
 * device or the function. A click on a zone cell opens a zone picker placed under the cell, and
 * confirming it sets the chosen room Guid on every selected row's function. A click on a test cell
 * goes through TestFunction to a type-specific TestChannel, and custom painting draws the
 * select-all box, the zone drop-down boxes and the row separators.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CommonUserControl.Properties;
using DeviceCommon;
using System.Drawing.Text;
using static DeviceCommon.SensorBasic;
using static DeviceCommon.SensorBasic.SensorLogic;

namespace DeviceCommon
{
    /// <summary>
    /// Handlers cast the hidden object cells directly, so whoever fills rows must put a
    /// FunctionBasic in clFunctionObj, a DeviceBasic in clFunctionDeviceObjec and, for zone
    /// editing, a project object in clProjectObj.
    /// </summary>
    [ToolboxItem(false)]
    public class FunctionDataGridView : CommonUserControl.BaseDataGirdViewControl
    {
        #region 登录器件主界面上的编辑属性

        /// <summary>
        /// 是否是新增器件选项
        /// </summary>
        public bool isAddDevice { get; set; }
        /// <summary>
        /// Columns are public so callers can reach cells by each column's Index; the order in which
        /// InitializeComponent adds them fixes those indexes (clFunctionTest is 12, the three
        /// object columns are 13 to 15).
        /// </summary>
        public DataGridViewTextBoxColumn clFunctionGuid;
        public CommonUserControl.CustomCheckBoxColumn clFunctionCheck;
        public DataGridViewTextBoxColumn clFunctionIndex;
        public DataGridViewTextBoxColumn clFunctionChannelRemark;
        public DataGridViewTextBoxColumn clFunctionZone;
        public DataGridViewTextBoxColumn clFunctionDeviceName;
        public DataGridViewTextBoxColumn clFunctionDeviceCatalog;
        public DataGridViewTextBoxColumn clFunctionType;
        public DataGridViewTextBoxColumn clFunctionSubID;
        public DataGridViewTextBoxColumn clFunctionDevID;
        public DataGridViewTextBoxColumn clFunctionLoop;
        public CommonUserControl.CustomComboBoxDatagridvieColumn clWallAppCurtainDirection;
        /// <summary>
        /// A click on a cell in this column tests that row's function, and the clicked cell is
        /// passed on to TestChannel.
        /// </summary>
        public CommonUserControl.DataGridViewImageTextColumn clFunctionTest;
        public DataGridViewTextBoxColumn clFunctionObj;//功能函数
        public DataGridViewTextBoxColumn clFunctionDeviceObjec;//器件函数
        public DataGridViewTextBoxColumn clProjectObj;//工程工具调用
        /// <summary>
        /// 是否显示区域控件
        /// </summary>
        private bool _isShowZoneChoose = true;
        /// <summary>
        /// When false, clicks on the zone column do nothing. It defaults to true.
        /// </summary>
        public bool isShowZoneChoose
        {
            get { return _isShowZoneChoose; }
            set { _isShowZoneChoose = value; }
        }
        /// <summary>
        /// 全选，还是全不选
        /// </summary>
        private bool _isSelectAll = false;
        /// <summary>
        /// Setting this writes the new value into the check cell of every row, so one header click
        /// checks or unchecks all rows. Within this class only the header click changes it.
        /// </summary>
        private bool isSelectAll
        {
            get { return _isSelectAll; }
            set
            {
                _isSelectAll = value;
                if (this != null)
                {
                    for (int i = 0; i < RowCount; i++)
                    {
                        this.Rows[i].Cells[clFunctionCheck.Index].Value = this._isSelectAll;
                    }
                }
            }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// Columns and event handlers are built before the shared text loader is called on this
        /// control.
        /// </summary>
        public FunctionDataGridView()
            : base()
        {
            InitializeComponent();
            
            CommonUserControl.LoadControlsText.DisplayTextToFormWhenFirstShow(this);
        }
        #endregion

        #region 界面上的控件

        /// <summary>
        /// 方法：初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.clFunctionGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionCheck = new CommonUserControl.CustomCheckBoxColumn();
            this.clFunctionIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionChannelRemark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionDeviceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionDeviceCatalog = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionSubID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionDevID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionLoop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clWallAppCurtainDirection = new CommonUserControl.CustomComboBoxDatagridvieColumn();
            this.clFunctionTest = new CommonUserControl.DataGridViewImageTextColumn();
            this.clFunctionObj = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionDeviceObjec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clProjectObj = new System.Windows.Forms.DataGridViewTextBoxColumn();

            // 
            // clFunctionGuid
            // 
            this.clFunctionGuid.HeaderText = "GUID";
            this.clFunctionGuid.Name = "clFunctionGuid";
            this.clFunctionGuid.ReadOnly = true;
            this.clFunctionGuid.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clFunctionGuid.Visible = false;
            // 
            // clFunctionCheck
            // 
            this.clFunctionCheck.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.clFunctionCheck.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.clFunctionCheck.FillWeight = 4F;
            this.clFunctionCheck.HeaderText = "All/None";
            this.clFunctionCheck.MinimumWidth = 40;
            this.clFunctionCheck.Name = "clFunctionCheck";
            this.clFunctionCheck.Resizable = DataGridViewTriState.True;
            this.clFunctionCheck.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clFunctionCheck.Visible = false;
            // 
            // clFunctionIndex
            // 
            this.clFunctionIndex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.clFunctionIndex.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.clFunctionIndex.FillWeight = 4.856F;
            this.clFunctionIndex.HeaderText = "No.";
            this.clFunctionIndex.MinimumWidth = 48;
            this.clFunctionIndex.Name = "clFunctionIndex";
            this.clFunctionIndex.ReadOnly = true;
            this.clFunctionIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clFunctionIndex.Width = 48;
            // 
            // clFunctionChannelRemark
            // 
            this.clFunctionChannelRemark.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(20, 0, 1, 0);
            this.clFunctionChannelRemark.FillWeight = 13.21F;
            this.clFunctionChannelRemark.HeaderText = "Channel name";
            this.clFunctionChannelRemark.Name = "clFunctionChannelRemark";
            this.clFunctionChannelRemark.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clFunctionZone
            // 
            this.clFunctionZone.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(17, 0, 30, 0);
            this.clFunctionZone.FillWeight = 13.21F;
            this.clFunctionZone.HeaderText = "Building";
            this.clFunctionZone.Name = "clFunctionZone";
            this.clFunctionZone.ReadOnly = true;
            this.clFunctionZone.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clFunctionDeviceName
            // 
            this.clFunctionDeviceName.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.clFunctionDeviceName.FillWeight = 13.21F;
            this.clFunctionDeviceName.HeaderText = "Device remark";
            this.clFunctionDeviceName.MaxInputLength = 20;
            this.clFunctionDeviceName.Name = "clFunctionDeviceName";
            this.clFunctionDeviceName.ReadOnly = true;
            this.clFunctionDeviceName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clFunctionDeviceCatalog
            // 
            this.clFunctionDeviceCatalog.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.clFunctionDeviceCatalog.FillWeight = 13.21F;
            this.clFunctionDeviceCatalog.HeaderText = "Device Type";
            this.clFunctionDeviceCatalog.Name = "clFunctionDeviceCatalog";
            this.clFunctionDeviceCatalog.ReadOnly = true;
            this.clFunctionDeviceCatalog.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clFunctionDeviceBox
            // 
            this.clFunctionType.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(8, 0, 1, 0);
            this.clFunctionType.FillWeight = 13.21F;
            this.clFunctionType.HeaderText = "Function";
            this.clFunctionType.Visible = false;
            this.clFunctionType.Name = "clFunctionDeviceBox";
            this.clFunctionType.ReadOnly = true;
            this.clFunctionType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clFunctionSubID
            // 
            this.clFunctionSubID.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.clFunctionSubID.FillWeight = 7.85F;
            this.clFunctionSubID.HeaderText = "Subnet ID";
            this.clFunctionSubID.MaxInputLength = 3;
            this.clFunctionSubID.Name = "clFunctionSubID";
            this.clFunctionSubID.ReadOnly = true;
            this.clFunctionSubID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clFunctionDevID
            // 
            this.clFunctionDevID.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.clFunctionDevID.FillWeight = 7.85F;
            this.clFunctionDevID.HeaderText = "Device ID";
            this.clFunctionDevID.MaxInputLength = 3;
            this.clFunctionDevID.Name = "clFunctionDevID";
            this.clFunctionDevID.ReadOnly = true;
            this.clFunctionDevID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clFunctionLoop
            // 
            this.clFunctionLoop.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.clFunctionLoop.FillWeight = 7.85F;
            this.clFunctionLoop.HeaderText = "CH No.";
            this.clFunctionLoop.Name = "clFunctionLoop";
            this.clFunctionLoop.ReadOnly = true;
            this.clFunctionLoop.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clWallAppCurtainDirection
            // 
            this.clWallAppCurtainDirection.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.clWallAppCurtainDirection.FillWeight = 8.85F;
            this.clWallAppCurtainDirection.HeaderText = "Icon";
            this.clWallAppCurtainDirection.Name = "clWallAppCurtainDirection";
            this.clWallAppCurtainDirection.Visible = false;
            this.clWallAppCurtainDirection.isDropDown = true;
            this.clWallAppCurtainDirection.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clFunctionTest
            // 
            this.clFunctionTest.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.clFunctionTest.FillWeight = 7.85F;
            this.clFunctionTest.HeaderText = "Test";
            this.clFunctionTest.Name = "clFunctionTest";
            this.clFunctionTest.ReadOnly = true;
            this.clFunctionTest.Resizable = DataGridViewTriState.True;
            // 
            // clFunctionObj
            // 
            this.clFunctionObj.HeaderText = "Objec";
            this.clFunctionObj.Name = "clFunctionObj";
            this.clFunctionObj.ReadOnly = true;
            this.clFunctionObj.Visible = false;

            this.clFunctionDeviceObjec.HeaderText = "Device Obj";
            this.clFunctionDeviceObjec.Name = "clFunctionDeviceObjec";
            this.clFunctionDeviceObjec.ReadOnly = true;
            this.clFunctionDeviceObjec.Visible = false;

            this.clProjectObj.HeaderText = "";
            this.clProjectObj.Name = "clProjectObj";
            this.clProjectObj.ReadOnly = true;
            this.clProjectObj.Visible = false;

            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeColumns = false;
            this.AllowUserToResizeRows = false;
            this.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.BackgroundColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.ColumnHeadersHeight = 46;
            this.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clFunctionGuid,
            this.clFunctionCheck,
            this.clFunctionIndex,
            this.clFunctionChannelRemark,
            this.clFunctionZone,
            this.clFunctionDeviceName,
            this.clFunctionDeviceCatalog,
            this.clFunctionType,     
            this.clFunctionSubID,
            this.clFunctionDevID,
            this.clFunctionLoop,
            this.clWallAppCurtainDirection,
            this.clFunctionTest,
            this.clFunctionObj,
            this.clFunctionDeviceObjec,
            this.clProjectObj});
            this.ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.ColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.EnableHeadersVisualStyles = false;
            this.GridColor = System.Drawing.Color.White;
            this.Location = new System.Drawing.Point(24, 6);
            this.Name = "FunctionMainGrid";
            this.RowHeadersVisible = false;
            this.RowHeadersWidth = 48;
            this.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.RowTemplate.Height = 40;
            this.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Size = new System.Drawing.Size(862, 247);
            this.TabIndex = 50;
            this.Tag = "0:755:12:20:12:50:40";
            this.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.FunctionMainGrid_CellMouseClick);
            this.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.FunctionMainGrid_CellPainting);
            this.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.FunctionMainGrid_CellValueChanged);
            this.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.FunctionMainGrid_RowsAdded);
            this.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(MainGrid_ColumnHeaderMouseClick);
        }

        #endregion
        #region 列头点击，选中或者取消 事件

        /// <summary>
        /// 选中或者取消 事件
        /// 列头点击 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a click inside the 16-pixel square at (10, 27) of the check column's header
            // toggles select-all. e.X and e.Y are relative to the header cell, and clicks
            // elsewhere are ignored.
            if (e.ColumnIndex == clFunctionCheck.Index)
            {
                Rectangle rect = new Rectangle(10, 27, 16, 16);
                if (rect.Contains(e.X, e.Y))
                {
                    this.isSelectAll = !this.isSelectAll;//点击是否选中
                    // Repaints so the header shows the Check or Uncheck image for the new state.
                    this.Invalidate();
                }
            }
        }
        #endregion
        #region 功能表格行数变化 事件

        private void FunctionMainGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            //隔行变色 
            if (e.RowIndex % 2 != 0)
            {
                // Rows at odd indexes, such as 1 and 3, get a light grey background. Even rows
                // keep the white template colour, which gives alternating stripes.
                this.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(241, 241, 241);
            }
        }
        #endregion

        #region 修改单元格 事件
        /// <summary>
        /// 修改单元格时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FunctionMainGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any exception, such as a failed cast of a hidden object cell, is only written to
            // debug output.
            try
            {
                if (this.isAddDevice) return;//是否是添加器件界面 是的话禁止在每个表格里面修改
                // Header cells (row index -1) raise no edits to handle.
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                // A null value is replaced by an empty string and the handler stops. That
                // assignment raises this event again, and the second run continues with the empty
                // string.
                if (this[e.ColumnIndex, e.RowIndex].Value == null)
                {
                    this[e.ColumnIndex, e.RowIndex].Value = "";
                    return;
                }

                // The name and check columns are edited per row. In any other column the new value
                // is copied to every selected row, so editing one of several selected rows changes
                // them all.
                if (e.ColumnIndex != clFunctionChannelRemark.Index && e.ColumnIndex != clFunctionCheck.Index)
                {
                    for (int i = 0; i < SelectedRows.Count; i++)
                    {
                        SelectedRows[i].Cells[e.ColumnIndex].Value = this[e.ColumnIndex, e.RowIndex].Value;
                    }
                }
                string value = this[e.ColumnIndex, e.RowIndex].Value.ToString();
                // The channel name is stored in the device's Remark for HVAC, roller curtain,
                // trietex curtain and music devices. For every other device it goes into the row
                // function's Name.
                if (e.ColumnIndex == clFunctionChannelRemark.Index)//名称
                {
                    DeviceBasic device = (DeviceBasic)this[clFunctionDeviceObjec.Index, e.RowIndex].Value;
                    if (device is HVAC || device is RollerCurtainModule || device is TrietexCurtainModule || device is Music)
                    {
                        device.Remark = value;
                    }
                    else
                    {
                        FunctionBasic function = (FunctionBasic)this[clFunctionObj.Index, e.RowIndex].Value;
                        function.Name = value;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }
        #endregion
        #region 绘制区域 事件

        /// <summary>
        /// Paints every cell in a fixed order: background, then per-column extras, then content,
        /// then the separator line. Handled is set at the end so the default painting does not run
        /// over this drawing.
        /// </summary>
        private void FunctionMainGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Check column cells stay white even when their row is selected.
            if (e.ColumnIndex == clFunctionCheck.Index)//不会变色
            {
                e.CellStyle.BackColor = Color.White;
                e.CellStyle.SelectionBackColor = Color.White;
            }
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.PaintBackground(e.CellBounds, true);
            // In the header row, the check column draws the select-all image. Other columns only
            // get a left padding that shifts their header text: 6 for index, icon, test and name,
            // 12 for channel number, 17 for subnet and device ID, and 20 for the rest.
            if (e.RowIndex < 0)
            {
                #region 表头 背景 样式
                if (e.ColumnIndex == clFunctionCheck.Index)//全选
                {
                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(51, 51, 51)))
                    {
                        // A 12-pixel bottom padding lifts the header text above the check image,
                        // which is drawn from y + 27 in the 46-pixel header.
                        e.CellStyle.Padding = new Padding(0, 0, 0, 12);
                        int x = e.CellBounds.X + 12;
                        int y = e.CellBounds.Y + 27;
                        if (this.isSelectAll)
                            e.Graphics.DrawImage(Resources.Check, x, y);
                        else
                            e.Graphics.DrawImage(Resources.Uncheck, x, y);
                    }
                }
                else if (e.ColumnIndex == clFunctionIndex.Index || e.ColumnIndex == clWallAppCurtainDirection.Index || e.ColumnIndex == clFunctionTest.Index)
                {
                    e.CellStyle.Padding = new Padding(6, 0, 0, 0);
                }
                else if (e.ColumnIndex == clFunctionChannelRemark.Index)
                {
                    e.CellStyle.Padding = new Padding(6, 0, 0, 0);
                }
                else if (e.ColumnIndex == clFunctionLoop.Index)
                {
                    e.CellStyle.Padding = new Padding(12, 0, 0, 0);
                }
                else if (e.ColumnIndex == clFunctionSubID.Index || e.ColumnIndex == clFunctionDevID.Index || e.ColumnIndex == clFunctionLoop.Index)
                {
                    e.CellStyle.Padding = new Padding(17, 0, 0, 0);
                }
                else e.CellStyle.Padding = new Padding(20, 0, 0, 0);
                #endregion
            }
            else
            {
                #region 内容 前景
                // Zone cells are drawn as a rounded white box with a grey border and a drop image,
                // so they look like a drop-down. Example: a 120-wide cell at (x, y) in a 40-pixel
                // row gives a box at (x+6, y+6), 107 wide and 28 high, with the image at (x+89,
                // y+10).
                if (e.ColumnIndex == clFunctionZone.Index)
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    Rectangle rect = new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, this.RowTemplate.Height);
                    rect.Offset(6, 6);
                    rect.Width -= 12 + 1;
                    rect.Height -= 12;
                    GraphicsPath path = CommonUserControl.ControlCommonFunction.GetRoundRectPath(rect, 4f);
                    using (Brush b = new SolidBrush(Color.White))
                        e.Graphics.FillPath(b, path);
                    using (Pen p = new Pen(Color.FromArgb(187, 187, 187)))
                        e.Graphics.DrawPath(p, path);
                    // The path is created by the helper and is freed here after filling and
                    // outlining.
                    path.Dispose();
                    e.Graphics.SmoothingMode = SmoothingMode.None;

                    RectangleF imageRect = new RectangleF(rect.X + rect.Width - 24, rect.Y + 4, 18, 18);
                    e.Graphics.DrawImage(Resources.Drop1, imageRect.X, imageRect.Y);
                }
            }
            // Content is drawn after the custom background so the zone text sits on top of the
            // white box.
            e.PaintContent(e.CellBounds);
            #endregion
            #region 画边线

            // showend is the index of the rightmost visible column. With the visibility set in
            // InitializeComponent this is clFunctionTest, index 12.
            int showend = 0;
            for (int i = this.Columns.Count - 1; i >= 0; i--)
            {
                if (this.Columns[i].Visible)
                {
                    showend = i;
                    break;
                }
            }
            //给每行的最后一列加一条单独的线
            if (e.ColumnIndex != showend && e.ColumnIndex != clFunctionCheck.Index)
            {
                CommonFunction.PaintLine(e.Graphics, e.CellBounds);
            }
            #endregion

            e.Handled = true;
        }

        #endregion

        #region 功能测试
        /// <summary>
        ///功能测试 
        /// </summary>
        /// <param name="temp">器件</param>
        /// <param name="tmp">功能</param>
        /// <param name="cell">选中的数据</param>
        public static void TestFunction(DeviceBasic temp, FunctionBasic tmp, DataGridViewCell cell)
        {
            // Tests run only when both objects are present and the device was added by online
            // search. The device type picks a branch, the function type picks which TestChannel
            // runs, and a pair with no match does nothing.
            if (temp != null && tmp != null && temp.DeviceAddType == CommonEnum.DeviceAddType.OnlineSearch)
            {
                if (temp is LightDeviceBasic)
                {
                    if (tmp is LightBasic)
                    {
                        (tmp as LightBasic).TestChannel(temp, cell);
                    }

                    // The LightBasic check above is separate from this one, so on a light device a
                    // function that matches both runs both tests.
                    if (temp is PanelBasic)
                    {
                        if (tmp is PanelAC)
                        {
                            (tmp as PanelAC).TestChannel(temp, cell);
                        }
                        else if (tmp is PanelFH)
                        {
                            (tmp as PanelFH).TestChannel(temp, cell);
                        }
                        else if (tmp is MusicPanel)
                        {
                            (tmp as MusicPanel).TestChannel(temp, cell);
                        }
                    }
                    else if (temp is DryContactCurtain)
                    {
                        if (tmp is CurtainChannel)
                        {
                            (tmp as CurtainChannel).TestChannel(temp, cell);
                        }
                    }
                }
                else if (temp is CurtainModule)
                {
                    if (tmp is CurtainChannel)
                        (tmp as CurtainChannel).TestChannel(temp, cell);
                }
                else if (temp is RollerCurtainModule)
                {
                    if (tmp is RollerCurtain)
                        (tmp as RollerCurtain).TestChannel(temp, cell);
                }
                else if (temp is TrietexCurtainModule)
                {
                    if (tmp is TrietexCurtain)
                        (tmp as TrietexCurtain).TestChannel(temp, cell);
                }
                else if (tmp is CurtainChannelBasic)
                {
                    (tmp as CurtainChannelBasic).TestChannel(temp, cell);
                }
                else if (temp is HVAC)
                {
                    if (tmp is HVACFunction)
                        (tmp as HVACFunction).TestChannel(temp, cell);
                }
                else if (temp is FHModule)
                {
                    if (tmp is FHModuleChannel)
                        (tmp as FHModuleChannel).TestChannel(temp, cell);
                }
                else if (temp is Music)
                {
                    if (tmp is MusicModule)
                        (tmp as MusicModule).TestChannel(temp, cell);
                }
                else if (temp is IRSenderBasic)
                {
                    // IR senders test either an IRCode or a LogicUVInfo function.
                    if (tmp is IRCode)
                        (tmp as IRCode).TestChannel(temp, cell);
                    else if (tmp is LogicUVInfo)
                        (tmp as LogicUVInfo).TestChannel(temp, cell);
                }
                else if (temp is RS232)
                {
                    if (tmp is BusToRS232)
                        (tmp as BusToRS232).TestChannel(temp, cell);
                }
                else if (temp is Logic)
                {
                    if (tmp is UniversalFunction)
                        (tmp as UniversalFunction).TestChannel(temp, cell);
                }
            }
        }
        #endregion
        /// <summary>
        /// 点击单元格时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FunctionMainGrid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A zone click first selects the row if needed. FunctionZone_SureEvent updates
                // only selected rows, so the clicked row must be among them.
                if (e.RowIndex >= 0 && e.ColumnIndex == clFunctionZone.Index)//更改区域
                {
                    if (this.isShowZoneChoose)
                    {
                        if (!this.Rows[e.RowIndex].Selected)
                        {
                            Rows[e.RowIndex].Selected = true;
                        }
                        // A project object in the hidden project column takes precedence. Failing
                        // that, a GVP in the device column is passed instead, and rows with
                        // neither open no picker.
                        if (this[clProjectObj.Index, e.RowIndex].Value != null && this[clProjectObj.Index, e.RowIndex].Value is ProjectStruct)
                        {
                            ProjectStruct tmpProject = (ProjectStruct)this[clProjectObj.Index, e.RowIndex].Value;
                            ShowFunctionZoneForm(tmpProject, e.ColumnIndex, e.RowIndex);
                        }
                        else if (this[clFunctionDeviceObjec.Index, e.RowIndex].Value != null && this[clFunctionDeviceObjec.Index, e.RowIndex].Value is GVP)
                        {
                            GVP tmpGVP = (GVP)this[clFunctionDeviceObjec.Index, e.RowIndex].Value;
                            ShowFunctionZoneForm(tmpGVP, e.ColumnIndex, e.RowIndex);
                        }
                    }
                }
                else if (e.RowIndex >= 0 && e.ColumnIndex == clFunctionTest.Index)
                {
                    // The test runs only when the row holds both a DeviceBasic and a
                    // FunctionBasic.
                    if (this.Rows[e.RowIndex].Cells[clFunctionDeviceObjec.Index].Value != null && this.Rows[e.RowIndex].Cells[clFunctionDeviceObjec.Index].Value is DeviceBasic)
                    {
                        DeviceBasic temp = (DeviceBasic)this.Rows[e.RowIndex].Cells[clFunctionDeviceObjec.Index].Value;
                        if (this.Rows[e.RowIndex].Cells[clFunctionObj.Index].Value != null && this.Rows[e.RowIndex].Cells[clFunctionObj.Index].Value is FunctionBasic)
                        {
                            FunctionBasic tmp = (FunctionBasic)this.Rows[e.RowIndex].Cells[clFunctionObj.Index].Value;
                            if (e.ColumnIndex == clFunctionTest.Index)
                            {
                                TestFunction(temp, tmp, this[clFunctionTest.Index, e.RowIndex]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only written to debug output, so a failed click leaves the grid
                // unchanged.
                Debug.WriteLine(ex.ToString());
            }
        }
        #region 显示功能区域

        /// <summary>
        /// 显示区域
        /// </summary>
        /// <param name="ProjectStructTmp"></param>
        /// <param name="rowindex"></param>
        private void ShowFunctionZoneForm(object ProjectStructTmp, int columnindex, int rowindex)
        {
            // Opens the zone picker without blocking, with the row function's current RoomGuid
            // preselected. A row without a function opens nothing.
            if (ProjectStructTmp != null)
            {
                FunctionBasic functionTmp = (FunctionBasic)this[clFunctionObj.Index, rowindex].Value;
                if (functionTmp != null)
                {
                    Guid zone = functionTmp.RoomGuid;
                    FrmNewChooseZone frmChooseZone = new FrmNewChooseZone(ProjectStructTmp, zone,1);
                    frmChooseZone.Owner = this.FindForm();
                    // The result arrives later through SureEvent, and closing the picker hands
                    // activation back to the owner form.
                    frmChooseZone.SureEvent += new FrmNewChooseZone.SureDelegate(FunctionZone_SureEvent);//确定事件
                    frmChooseZone.FormClosed += new FormClosedEventHandler(FrmZone_FormClosed);//关闭页面  
                    // The cell's top-left corner is converted to screen coordinates through the
                    // parent, then moved by the grid's Left and Top and one row height. Example:
                    // cell (100, 80), grid at (24, 6), parent origin (300, 200) gives pt (400,
                    // 280) and a location of (424, 326).
                    Point pt = this.Parent.PointToScreen(this.GetCellDisplayRectangle(columnindex, rowindex, false).Location);
                    frmChooseZone.Location = new Point(pt.X + this.Left, pt.Y + this.RowTemplate.Height + this.Top);
                    // If the form would reach below the primary screen's working area, it moves up
                    // by its own height plus the cell height and opens above the cell.
                    if (frmChooseZone.Top + frmChooseZone.Height > Screen.PrimaryScreen.WorkingArea.Height)
                    {
                        frmChooseZone.Top = frmChooseZone.Top - frmChooseZone.Height - this[columnindex, rowindex].Size.Height;
                    }
                    // Show does not block, so the rows still selected at confirmation are the ones
                    // updated.
                    frmChooseZone.Show();
                }
            }
        }
        /// <summary>
        /// 关闭区域选择框 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmZone_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (sender is Form)
            {
                if ((sender as Form).Owner != null)
                {
                    // Returns focus to the form that owned the closed picker.
                    CommonFunction.ActiveForm((sender as Form).Owner);
                }
            }
        }
        /// <summary>
        /// 失去焦点关闭页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Function_Deactivate(object sender, EventArgs e)
        {
            if (sender is Form)
            {
                (sender as Form).Close();
            }
        }
        /// <summary>
        /// 区域确定事件
        /// </summary>
        private void FunctionZone_SureEvent(Guid roomGuid)
        {
            // The confirmed room Guid goes to the function of every selected row, not only the
            // clicked one. Rows whose function cell is empty are skipped.
            for (int i = 0; i < RowCount; i++)
            {
                if (Rows[i].Selected)//选中的 
                {
                    FunctionBasic function = (FunctionBasic)this[clFunctionObj.Index, i].Value;
                    if (function != null)
                    {
                        function.RoomGuid = roomGuid;
                    }
                }
            }
        }
        #endregion


    }
}
