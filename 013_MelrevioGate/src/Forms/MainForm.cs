/*
 * Runs the gate's main window: a tree of device lines, optionally grouped by name, with the
 * terminals found on each line, a branch of connected clients, a detail pane and a log pane. The
 * owner Gate raises DeviceConnectionMsgHandler events, and each one is handed to
 * ControlUtils.BeginInvokeControlAction, where it becomes a tree insert, icon change or removal.
 * Most user actions instead edit the owner's GateSettings, by adding to AddedLineSettingList or
 * RemovedLineSettingList or by flipping flags, and then call Save. Every tree node carries its
 * model object in Tag, so selection, timers and menus read the Tag to decide what to show or
 * change. Two timers refresh the statistics of the selected line or client, and admin accounts are
 * checked and edited through an OleDb user database.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Melrevio.ARMForms.User;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.OscConv;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Common;
using Melrevio.Common.Controls;
using Melrevio.Gate.ClientConnection;
using Melrevio.Gate.DeviceConnection;
using PhysicalPort = Melrevio.Gate.DeviceConnection.PhysicalPort;
using Melrevio.Gate.DeviceConnection.PhysicalPort.COM;
using Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet;
using Melrevio.Gate.DeviceConnection.PhysicalPort.USB;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.Properties;
using Melrevio.Gate.ScanerService;
using Melrevio.Gate.NLogExtensions.Targets;
using Melrevio.UUtils;
using NLog;
using LogManager = NLog.LogManager;

namespace Melrevio.Gate.Forms
{
    /// <summary>
    /// The tree must start with exactly two designer-created root nodes: index 0 for lines and
    /// terminals and index 1 for clients; the constructor and UpdateContextMenu rely on that order.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Root of the clients branch (tree node 1); each child is tagged with a
        /// ClientConnectionObj, and the root's text carries the owner's client count.
        /// </summary>
        private readonly TreeNode _clientsNode;
        /// <summary>
        /// Root of the lines branch (tree node 0); its children are line nodes tagged with
        /// DeviceConnectionObj or untagged group nodes with the Group icon, and group nodes hold
        /// line nodes one level down. Its text shows the terminal count summed over all lines.
        /// </summary>
        private readonly TreeNode _terminalsNode;
        /// <summary>
        /// Gate instance whose settings, line list and client list this form reads and whose line
        /// events it listens to; it is set once in the constructor.
        /// </summary>
        private readonly Gate owner;
        /// <summary>
        /// Group id used to list admin users in ConnectUser, to place newly created admins, and to
        /// require group membership when AddAdmin verifies an account.
        /// </summary>
        private const int administratorGroupID = 748068744;
        /// <summary>
        /// Preferred admin name: ConnectUser takes this user from the admin group first and falls
        /// back to the first user of the group.
        /// </summary>
        private const string _userAdmin = "admin";

        private StatusStrip statusStrip;
        private SplitContainer splitContainer1;
        private TreeView treeViewLines;
        private DataGridView dataGridViewTermProps;
        private ImageList imageList1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripProgressBar toolStripProgressBar1;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem menuItemConnectLine;
        private ToolStripMenuItem menuItemDisconnectLine;
        private ToolStripMenuItem menuItemObjectProperties;
        private ToolStripMenuItem menuItemRemoveLine;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private SplitContainer splitContainer2;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripButton toolStripButtonOptions;
        private ToolStripButton toolStripButtonUsers;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonShowLog;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonClearLog;
        private RichTextBox richTextBoxLog;
        private ToolStripButton toolStripButtonClose;
        private PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.Timer timerLineStatistics;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnValue;
        private ToolStripButton toolStripButtonAutoScroll;
        private ToolStripDropDownButton toolStripDropDownButtonHelp;
        private ToolStripMenuItem ToolStripMenuItemHelp;
        private ToolStripMenuItem ToolStripMenuItemAbout;
        private WebBrowser webBrowser1;
        private System.Windows.Forms.Timer timerConnectionStatistics;
        private ToolStripMenuItem toolStripMenuItemNewGroup;
        private ToolStripMenuItem toolStripMenuItemUnGroup;
        private ToolStripMenuItem toolStripMenuItemDelGroup;
        private ToolStripMenuItem toolStripMenuItemRenameGroup;
        private ToolStripMenuItem ToolStripMenuItemProvideDcf;
        private OpenFileDialog openFileDialog;
        private ToolStripMenuItem menuItemAddBE2704Term;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem подключитьТерминалБЕ2704ToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItemDeleteAll;
        private ToolStripMenuItem MoveToGroupMenuItem;
        private CheckedComboBox cCBLogLevel;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStripMenuItem tstMenuItemSybenor200_100;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem ethernetToolStripMenuItem;
        private ToolStripMenuItem cOMToolStripMenuItem;
        private ToolStripMenuItem автоматическиToolStripMenuItem;
        private ToolStripMenuItem вруToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemSybenor100200;
        private ToolStripMenuItem cOMToolStripMenuItem1;
        private ToolStripMenuItem ethernetToolStripMenuItem1;
        private ToolStripMenuItem uSBToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItemAutoConnect;
        private ToolStripMenuItem вручнуюToolStripMenuItem;
        private ContextMenuStrip contextMenuStripTerminal;
        private ToolStripMenuItem toolStripMenuItemСheckConnectionLink;
        private ToolStripMenuItem menuItemClearData;

        private void menuItemDisconnectLine_Click(object sender, EventArgs e)
        {
            DisableSelectedDeviceConnection();
        }

        private void menuItemConnectLine_Click(object sender, EventArgs e)
        {
            EnableSelectedDeviceConnection();
        }

        /// <summary>
        /// Designer container that owns the timers, context menus and image list; Dispose releases
        /// it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Subscribes to the owner's line events, builds the designer controls, captures the two
        /// root tree nodes, fills the log level selector from the saved setting and applies the
        /// saved log pane visibility.
        /// </summary>
        public MainForm(Gate _owner)
        {
            Gate.Log.Debug(Resources.MainForm_MainForm_CreateMainWindow);

            owner = _owner;
            owner.DeviceConnectionMsgHandler += Owner_DeviceConnectionMsgHandler;

            InitializeComponent();

            // Root nodes come from the designer in a fixed order: index 0 is lines and terminals
            // and index 1 is clients, and they get icons 0 and 1.
            _terminalsNode = treeViewLines.Nodes[0];
            _terminalsNode.ImageIndex = 0;
            _terminalsNode.SelectedImageIndex = 0;
            _clientsNode = treeViewLines.Nodes[1];
            _clientsNode.ImageIndex = 1;
            _clientsNode.SelectedImageIndex = 1;

            // Items are added in the order Error, Info, Warn, and the check loop below walks them
            // by index, so each item's position lines up with its own check state.
            var logLevelItems = new List<LevelItem>();
            logLevelItems.AddRange(new[]
            {
                new LevelItem(LogLevel.Error, Resources.LevelErrors),
                new LevelItem(LogLevel.Info, Resources.LevelInfo),
                new LevelItem(LogLevel.Warn, Resources.LevelWarning)
            });

            cCBLogLevel.Items.AddRange(logLevelItems.ToArray());

            // The saved setting is a semicolon-separated list of NLog level names, and an item is
            // checked when its level's name appears in it. For "Error;Warn" the Error and Warn
            // items are checked and Info is not; an empty string checks nothing.
            var logLevels = owner.GateSettings.CommonSettingsObj.LogLevel.Value.Split(';');
            for (var i = 0; i < cCBLogLevel.Items.Count; i++)
            {
                cCBLogLevel.SetItemChecked(i,
                    logLevels.Contains((cCBLogLevel.Items[i] as LevelItem)?.Level.ToString()));
            }

            ShowLog(owner.GateSettings.CommonSettingsObj.ShowLog.Value);

            Gate.Log.Debug(Resources.MainForm_MainForm_SuccessCreateMainWindow);
            ARMLibOscillConverter.Init();
        }

        /// <summary>
        /// Opens the port dialog for a new line of the given type and, on OK, appends its settings
        /// to AddedLineSettingList and saves. No tree node is made here: AddDeviceConnection
        /// creates it when the owner reports the line. A port type with no dialog does nothing.
        /// </summary>
        private void AddNewDeviceConnection(PhysicalPort.PortType portType)
        {
            PortPropertiesBase propertiesBase = CreatePortPropertiesForm(portType);
            if (propertiesBase == null) return;

            // The ID is assigned before the dialog opens, so the dialog already shows it; with
            // existing IDs 1, 2 and 5 the new line gets 6.
            propertiesBase.LineSettings = new LineSettings(owner.GateSettings, portType) {PrtType = {Value = portType}};
            propertiesBase.LineSettings.ID.Value = GetNextFreeLineId();

            if (propertiesBase.ShowDialog(this) != DialogResult.OK) return;
            // Name and log prefix are derived from the ID after the dialog and overwrite whatever
            // Name held; for ID 6 the name is the resource line label followed by 6, and the log
            // prefix is that name followed by "|".
            string defaultLineName = Resources.Line + propertiesBase.LineSettings.ID.Value;
            propertiesBase.LineSettings.Name.Value = defaultLineName;
            propertiesBase.LineSettings.LogLevel.LogPrefix = defaultLineName + "|";
            // When a group node is selected, the new line is filed under it by storing the group's
            // text in the line's Group setting.
            if (treeViewLines.SelectedNode?.ImageIndex == ImageIndexOf.Group)
                propertiesBase.LineSettings.Group.Value = treeViewLines.SelectedNode.Text;
            owner.GateSettings.AddedLineSettingList.Add(propertiesBase.LineSettings);
            owner.GateSettings.Save();
        }

        /// <summary>
        /// Edits the selected line in place: the dialog receives the live LineOptions object, so on
        /// OK only a save and a node text refresh follow. Nodes without a DeviceConnectionObj tag
        /// are ignored, and the dialog is disposed at the end of the using block.
        /// </summary>
        private void EditSelectedDeviceConnection()
        {
            var deviceConnection = treeViewLines.SelectedNode.Tag as DeviceConnectionObj;
            if (deviceConnection == null) return;

            PortPropertiesBase propertiesBase = CreatePortPropertiesForm(deviceConnection.LineOptions.PrtType);
            if (propertiesBase == null) return;

            using (propertiesBase)
            {
                propertiesBase.LineSettings = deviceConnection.LineOptions;
                if (propertiesBase.ShowDialog() == DialogResult.OK)
                {
                    owner.GateSettings.Save();
                    // The label is rebuilt because it comes from port settings and protocol, and
                    // the dialog can change either.
                    treeViewLines.SelectedNode.Text = GetDeviceConnectionName(deviceConnection);
                }
            }
        }

        /// <summary>
        /// PLINQ ForAll runs each line's RefreshTerminals in parallel on pool threads and returns
        /// only after every line has finished, so these calls do not run on the UI thread.
        /// </summary>
        private void RefreshTerminals()
        {
            owner.DeviceConnections.AsParallel().ForAll(x => x.RefreshTerminals());
        }


        private void RemoveSelectedDeviceConnection()
        {
            RemoveDeviceConnectionTreeNode(treeViewLines.SelectedNode);
        }

        /// <summary>
        /// Queues a line for removal by adding its settings to RemovedLineSettingList and saving.
        /// The node stays in the tree until the owner reports DeviceRemoved, which
        /// RemoveDeviceConnectionNode handles. A null node or a node without a line tag is ignored.
        /// </summary>
        private void RemoveDeviceConnectionTreeNode(TreeNode node)
        {
            var deviceConnection = node?.Tag as DeviceConnectionObj;
            if (deviceConnection == null) return;

            owner.GateSettings.RemovedLineSettingList.Add(deviceConnection.LineOptions);
            owner.GateSettings.Save();
        }

        /// <summary>
        /// Turns a line off. Enabled is cleared before the port closes, so the icon computed next
        /// is the Off variant (closed and disabled) rather than Lost (closed but enabled). The flag
        /// is then saved.
        /// </summary>
        private void DisableSelectedDeviceConnection()
        {
            var node = treeViewLines.SelectedNode;
            var deviceConnection = node?.Tag as DeviceConnectionObj;
            if (deviceConnection == null) return;

            deviceConnection.LineOptions.Enabled.Value = false;
            deviceConnection.DevicePort.Close();
            node.ImageIndex = node.SelectedImageIndex = GetDeviceConnectionNodeImageIndex(deviceConnection);
            owner.GateSettings.Save();
        }

        /// <summary>
        /// Handles a dropped connection by refreshing only the line icon; the node and its terminal
        /// children stay where they are.
        /// </summary>
        private void DisconnectDeviceConnection(DeviceConnectionObj deviceConnection)
        {
            if (deviceConnection == null) return;

            var deviceConnectionNode = GetDeviceConnectionNode(deviceConnection);
            if (deviceConnectionNode != null)
                deviceConnectionNode.ImageIndex = deviceConnectionNode.SelectedImageIndex =
                    GetDeviceConnectionNodeImageIndex(deviceConnection);
        }

        /// <summary>
        /// Turns a line on and opens its port; if the port is still not open afterwards, the icon
        /// shows the Lost variant because Enabled is already true.
        /// </summary>
        private void EnableSelectedDeviceConnection()
        {
            var node = treeViewLines.SelectedNode;
            var deviceConnection = node?.Tag as DeviceConnectionObj;
            if (deviceConnection == null) return;

            deviceConnection.LineOptions.Enabled.Value = true;
            deviceConnection.DevicePort.Open();
            node.ImageIndex = node.SelectedImageIndex = GetDeviceConnectionNodeImageIndex(deviceConnection);
            owner.GateSettings.Save();
        }

        /// <summary>
        /// Fills the two-column grid for a line and runs again every 200 ms while the line is
        /// selected. Each type's row count must equal the rows written: one port row, then two rows
        /// for COM and USB (link and speed), one for TCP (host:port) and none for BE2704, then 13
        /// common rows. COM gives 1+2+13 = 16 and TCP gives 1+1+13 = 15. Any added row must raise
        /// these counts, or Rows[rowIndex] goes past the last row.
        /// </summary>
        private void UpdateDeviceConnectionInfo(DeviceConnectionObj deviceConnectionObj)
        {
            //Port info
            switch (deviceConnectionObj.LineOptions.PrtType.Value)
            {
                case PhysicalPort.PortType.COM:
                case PhysicalPort.PortType.USB:
                    dataGridViewTermProps.RowCount = 16;
                    break;
                case PhysicalPort.PortType.TCP:
                case PhysicalPort.PortType.BE2704:
                    dataGridViewTermProps.RowCount = 15;
                    break;
            }

            dataGridViewTermProps.ColumnCount = 2;

            int rowIndex = 0;
            // The first row, shown for every port type, holds the line's ListenerTCPPort value.
            dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateDeviceConnectionInfo_PortNumber,
                deviceConnectionObj.ListenerTCPPort);
            switch (deviceConnectionObj.LineOptions.PrtType.Value)
            {
                case PhysicalPort.PortType.COM:
                    var comPortSettings = (COMPortSettings) deviceConnectionObj.LineOptions.PortSettings;
                    dataGridViewTermProps.Rows[rowIndex++].SetValues(
                        Resources.MainForm_UpdateDeviceConnectionInfo_LinkThrow,
                        comPortSettings.Name);
                    dataGridViewTermProps.Rows[rowIndex++].SetValues(
                        Resources.MainForm_UpdateDeviceConnectionInfo_Speed, comPortSettings.Baudrate.Value);
                    break;
                case PhysicalPort.PortType.USB:
                    var usbSetting = (USBSettings) deviceConnectionObj.LineOptions.PortSettings;
                    // The USB link text is the display name, followed by the COM name in brackets
                    // when one is set; a device with ComName COM7 shows its name and then "
                    // [COM7]".
                    dataGridViewTermProps.Rows[rowIndex++].SetValues(
                        Resources.MainForm_UpdateDeviceConnectionInfo_LinkThrow,
                        usbSetting.DisplayName +
                        (string.IsNullOrEmpty(usbSetting.ComName.Value) ? "" : " [" + usbSetting.ComName.Value + "]"));
                    dataGridViewTermProps.Rows[rowIndex++].SetValues(
                        Resources.MainForm_UpdateDeviceConnectionInfo_Speed, usbSetting.Baudrate.Value);
                    break;
                case PhysicalPort.PortType.TCP:
                    var tcpSettings = (TCPSettings) deviceConnectionObj.LineOptions.PortSettings;
                    // The TCP link joins host and remote port with a colon, so host H on port 502
                    // shows as "H:502".
                    dataGridViewTermProps.Rows[rowIndex++].SetValues(
                        Resources.MainForm_UpdateDeviceConnectionInfo_LinkThrow,
                        tcpSettings.Host.Value + ":" + tcpSettings.RemotePort.Value);
                    break;
            }

            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_ResponceTime,
                deviceConnectionObj.LineOptions.Timeout.Value);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_SyncTerm,
                deviceConnectionObj.LineOptions.SyncTeminalListStr);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_SyncPeriod,
                deviceConnectionObj.LineOptions.SyncRequestPeiod);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_TerminalList,
                deviceConnectionObj.LineOptions.TeminalListStr);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_RequestPeriod,
                deviceConnectionObj.LineOptions.RequestPeiod);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_AllBytesWrittenCount,
                deviceConnectionObj.AllBytesWrittenCount);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_AllBytesReadCount,
                deviceConnectionObj.AllBytesReadCount);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_AllPacketsSentCount,
                deviceConnectionObj.AllPacketsSentCount);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_AllPacketsReceivedCount,
                deviceConnectionObj.AllPacketsReceivedCount);

            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_AllPacketsWithCRCErrorCount,
                deviceConnectionObj.AllPacketsWithCRCErrorCount);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_AllPacketsWithTimeoutErrorCount,
                deviceConnectionObj.AllPacketsWithTimeoutErrorCount);
            // The success share is (received − CRC errors − timeouts) × 100 / received, using
            // integer division that truncates. With 200 received, 5 CRC errors and 15 timeouts
            // this gives 180 × 100 / 200 = 90. With 199 received and 1 error it gives 19800 / 199
            // = 99. With nothing received the row shows "0" and the division is skipped.
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_SuccessPercent,
                deviceConnectionObj.AllPacketsReceivedCount > 0
                    ? ((deviceConnectionObj.AllPacketsReceivedCount
                        - deviceConnectionObj.AllPacketsWithCRCErrorCount
                        - deviceConnectionObj.AllPacketsWithTimeoutErrorCount) * 100U
                       / deviceConnectionObj.AllPacketsReceivedCount).ToString(CultureInfo.CurrentCulture)
                    : "0");
            // Average exchange time is the total receive time in milliseconds divided by the
            // packets received, so 1500 ms over 300 packets shows 5. The "0" branch avoids
            // dividing by zero before the first reply.
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateDeviceConnectionInfo_SendRecvTime,
                deviceConnectionObj.AllPacketsReceivedCount > 0
                    ? (deviceConnectionObj.AllPacketsReceivingTime.TotalMilliseconds /
                       deviceConnectionObj.AllPacketsReceivedCount).ToString(Features.DoubleParameterFormatN4)
                    : "0");

            // Columns are resized to fit their content on every refresh, so values stay readable
            // as the counters grow.
            dataGridViewTermProps.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>
        /// Shows a terminal's header data in nine rows, plus a leading cubicle-name row when the
        /// firmware version is at least 7.1.0.7. The nine rows assume PORT_TYPE is 0 to 3; for any
        /// other value no port row is written and the last grid row stays empty.
        /// </summary>
        private void UpdateTerminalInfo(GateTerminal gateTerminal)
        {
            dataGridViewTermProps.RowCount = 9;
            dataGridViewTermProps.ColumnCount = 2;
            int rowIndex = 0;


            // When CVER_ is at or above CZGVersion(7, 1, 0, 7), the grid grows by one row before
            // any row is written, so the cubicle name takes row 0 and every later row shifts down
            // by one.
            if ((CZGVersion) gateTerminal.TerminalInfo.CVER_ >= new CZGVersion(7, 1, 0, 7))
            {
                dataGridViewTermProps.RowCount++;
                dataGridViewTermProps.Rows[rowIndex++].SetValues(
                    Resources.MainForm_UpdateTerminalInfo_Наименование_шкафа,
                    gateTerminal.TerminalInfo.CUBICLE_NAME_);
            }

            dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_TerminalName,
                gateTerminal.TerminalInfo.NAME_);
            // HALF_ 0 shows the resource text for a single unit; any other value shows as two
            // digits, so 1 appears as "01".
            switch (gateTerminal.TerminalInfo.HALF_)
            {
                case 0:
                    dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_HalfPart,
                        Resources.MainForm_UpdateTerminalInfo_Single);
                    break;
                default:
                    dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_HalfPart,
                        gateTerminal.TerminalInfo.HALF_.ToString("00"));
                    break;
            }

            dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_TermAddr,
                gateTerminal.TerminalInfo.TERM_ID_);

            // PORT_TYPE 0 and 1 become COM port names numbered from one (0 gives COM1 and 1 gives
            // COM2), 2 shows "ServicePort" and 3 shows "Ethernet".
            switch (gateTerminal.TerminalInfo.PORT_TYPE)
            {
                case 0:
                case 1:
                    dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_TermPort,
                        $"COM{gateTerminal.TerminalInfo.PORT_TYPE + 1}");
                    break;
                case 2:
                    dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_TermPort,
                        "ServicePort");
                    break;
                case 3:
                    dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_TermPort,
                        "Ethernet");
                    break;
            }

            dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_Description,
                gateTerminal.TerminalInfo.CAPTION_);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_ProtectedObject,
                gateTerminal.TerminalInfo.PROTECT_OBJ_);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_FirmwareVersion,
                gateTerminal.TerminalInfo.CVER_);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(Resources.MainForm_UpdateTerminalInfo_ConfigFileName,
                gateTerminal.TerminalInfo.CZG_NAME_);
            dataGridViewTermProps.Rows[rowIndex++].SetValues(
                Resources.MainForm_UpdateTerminalInfo_Functionality_Code, gateTerminal.TerminalInfo.GetFuncCodeCaption());

            dataGridViewTermProps.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>
        /// Depth-first search of the whole subtree for the node tagged with this line. The ref
        /// result doubles as a stop flag: once it is set, the loop at every level breaks, so the
        /// first match in tree order is kept.
        /// </summary>
        private static void FindDeviceConnectionNode(DeviceConnectionObj deviceConnection, TreeNodeCollection nodes,
            ref TreeNode findNode)
        {
            foreach (TreeNode node in nodes)
            {
                if (findNode != null) break;

                if (node.Tag == deviceConnection)
                    findNode = node;
                else
                    FindDeviceConnectionNode(deviceConnection, node.Nodes, ref findNode);
            }
        }

        /// <summary>
        /// Removes the terminal's node from under its line when both are found, then recounts the
        /// terminals label from every line's TerminalList. The recount runs even when no node was
        /// found.
        /// </summary>
        private void LostTerminalFromLine(DeviceConnectionObj deviceConnection, GateTerminal term)
        {
            TreeNode terminalNode = null;
            TreeNode deviceConnectionNode = null;
            FindDeviceConnectionNode(deviceConnection, treeViewLines.Nodes, ref deviceConnectionNode);
            if (deviceConnectionNode != null)
                terminalNode = deviceConnectionNode.Nodes.Cast<TreeNode>()
                    .FirstOrDefault(childnode => childnode.Tag == term);
            terminalNode?.Remove();
            _terminalsNode.Text = string.Format(CultureInfo.CurrentCulture,
                Resources.MainForm_LostTerminalFromLine_Terminals___0__,
                owner.DeviceConnections.Sum(d => d.TerminalList.Count));
        }

        /// <summary>
        /// Adds a terminal node under its line, first creating the line node if the tree lacks it.
        /// A terminal already shown is left alone, with no beep and no recount. Otherwise the node
        /// gets the terminal context menu, the line icon is refreshed, the line is expanded and a
        /// 2304 Hz tone plays for 100 ms.
        /// </summary>
        private void AppendTerminalToLine(DeviceConnectionObj deviceConnection, GateTerminal terminal)
        {
            TreeNode deviceConnectionNode = GetDeviceConnectionNode(deviceConnection) ??
                                            AddDeviceConnection(deviceConnection);
            TreeNode terminalNode = GetTerminalNode(deviceConnection, terminal);
            if (terminalNode != null) return;
            terminalNode = deviceConnectionNode.Nodes.Add(terminal.TerminalInfo.NAME_);
            terminalNode.Tag = terminal;
            terminalNode.SelectedImageIndex = terminalNode.ImageIndex = ImageIndexOf.Terminal;
            terminalNode.ContextMenuStrip = contextMenuStripTerminal;
            deviceConnectionNode.SelectedImageIndex = deviceConnectionNode.ImageIndex =
                GetDeviceConnectionNodeImageIndex(deviceConnection);
            deviceConnectionNode.Expand();
            Console.Beep(2304, 100);
            _terminalsNode.Text = string.Format(CultureInfo.CurrentCulture,
                Resources.MainForm_LostTerminalFromLine_Terminals___0__,
                owner.DeviceConnections.Sum(d => d.TerminalList.Count));
        }

        /// <summary>
        /// Redraws a terminal node. A terminal without a DCF file name is drawn red with the
        /// resource note appended; otherwise it is drawn black with no note. If that node is
        /// selected, the grid is refilled too. Terminals not in the tree are ignored.
        /// </summary>
        private void UpdateTerminal(DeviceConnectionObj deviceConnection, GateTerminal terminal)
        {
            TreeNode terminalNode = GetTerminalNode(deviceConnection, terminal);
            if (terminalNode == null) return;
            var dcf = string.IsNullOrEmpty(terminal.DcfFileName) ? Resources.MainForm_UpdateTerminal : string.Empty;
            terminalNode.ForeColor = string.IsNullOrEmpty(terminal.DcfFileName) ? Color.Red : Color.Black;
            terminalNode.Text = string.Format("{0} {1}", terminal.TerminalInfo.NAME_, dcf);
            var terminalObj = terminalNode.Tag as GateTerminal;
            if (terminalNode == treeViewLines.SelectedNode && terminalObj != null) UpdateTerminalInfo(terminalObj);
        }

        /// <summary>
        /// Finds or creates the line's node and returns it. The search covers the top level and the
        /// children of group nodes. A new node is placed by the line's Group setting: if the
        /// setting is empty, the node goes under the selected group when a group is selected and
        /// otherwise at top level; if the setting names a group, the node goes under the top-level
        /// node with that text.
        /// </summary>
        private TreeNode AddDeviceConnection(DeviceConnectionObj deviceConnection)
        {
            TreeNode deviceConnectionNode = _terminalsNode.Nodes.Cast<TreeNode>()
                .FirstOrDefault(item => item.Tag == deviceConnection);

            if (deviceConnectionNode == null)
            {
                var groups = _terminalsNode.Nodes.Cast<TreeNode>().Where(tn => tn.ImageIndex == ImageIndexOf.Group);
                foreach (TreeNode group in groups)
                {
                    deviceConnectionNode = group.Nodes.Cast<TreeNode>().FirstOrDefault(item =>
                        item.Tag == deviceConnection);

                    if (deviceConnectionNode != null)
                    {
                        break;
                    }
                }
            }

            var deviceConnectionName = GetDeviceConnectionName(deviceConnection);

            if (deviceConnectionNode != null)
            {
                // An existing node is kept as is, so a DeviceConnected event after DeviceAdded
                // only refreshes the node's text, icon and the terminals count.
                deviceConnectionNode.Text = GetDeviceConnectionName(deviceConnection);
                dataGridViewTermProps.Invalidate();
            }
            else
            {
                if (string.IsNullOrEmpty(deviceConnection.LineOptions.Group.Value))
                {
                    if (treeViewLines.SelectedNode?.ImageIndex == ImageIndexOf.Group)
                        deviceConnectionNode = treeViewLines.SelectedNode.Nodes.Add(deviceConnectionName);
                    else
                        deviceConnectionNode = _terminalsNode.Nodes.Add(deviceConnectionName);
                }
                else
                {
                    var groupNode =
                        _terminalsNode.Nodes.Cast<TreeNode>().FirstOrDefault(item =>
                            item.Text == deviceConnection.LineOptions.Group.Value);
                    // Groups exist only as tree nodes named after the lines' Group values, so the
                    // first line that names a group with no node brings that group node into
                    // being.
                    groupNode = groupNode ?? CreateConnectionGroup(deviceConnection.LineOptions.Group.Value);
                    deviceConnectionNode = groupNode.Nodes.Add(deviceConnectionName);
                }

                deviceConnectionNode.Tag = deviceConnection;
            }

            deviceConnectionNode.ImageIndex = deviceConnectionNode.SelectedImageIndex =
                GetDeviceConnectionNodeImageIndex(deviceConnection);
            _terminalsNode.Text = string.Format(CultureInfo.CurrentCulture,
                Resources.MainForm_LostTerminalFromLine_Terminals___0__,
                owner.DeviceConnections.Sum(d => d.TerminalList.Count));
            // The lines root is expanded only when it has exactly one child, which happens right
            // after its first node is added.
            if (_terminalsNode.GetNodeCount(false) == 1) _terminalsNode.Expand();
            return deviceConnectionNode;
        }

        /// <summary>
        /// Builds the node label from the port identity (COM port name, TCP host, "USB (display
        /// name)" or the BE2704 DCF name) followed by the protocol in brackets; a TCP line to host
        /// H using ModbusTCP shows "H [ModbusTCP]". Name.Value is used only for a port type not
        /// listed here.
        /// </summary>
        private static string GetDeviceConnectionName(DeviceConnectionObj deviceConnection)
        {
            string deviceConnectionName = deviceConnection.LineOptions.Name.Value;

            switch (deviceConnection.LineOptions.PrtType.Value)
            {
                case PhysicalPort.PortType.COM:
                    deviceConnectionName = ((COMPortSettings) deviceConnection.LineOptions.PortSettings).Name.Value;
                    break;
                case PhysicalPort.PortType.TCP:
                    deviceConnectionName = ((TCPSettings) deviceConnection.LineOptions.PortSettings).Host.Value;
                    break;
                case PhysicalPort.PortType.USB:
                    deviceConnectionName = string.Format(CultureInfo.CurrentCulture, "USB ({0})",
                        ((USBSettings)deviceConnection.LineOptions.PortSettings).DisplayName.Value);
                    break;
                case PhysicalPort.PortType.BE2704:
                    deviceConnectionName = ((BE2704Settings) deviceConnection.LineOptions.PortSettings).Dcf.Value;
                    break;
            }

            deviceConnectionName = string.Format(CultureInfo.CurrentCulture, "{0} [{1}]",
                deviceConnectionName,
                deviceConnection.LineOptions.ProtocolType.Value);
            return deviceConnectionName;
        }

        /// <summary>
        /// Picks a line icon. An open port gets the plain icon of its type; a closed port gets the
        /// Lost icon while the line is enabled and the Off icon when it is disabled. A closed but
        /// enabled TCP line therefore gets 10 (TCPIPLost). An unlisted port type keeps 0, the
        /// lines-root icon.
        /// </summary>
        private static int GetDeviceConnectionNodeImageIndex(DeviceConnectionObj deviceConnection)
        {
            int imageIndex = 0;

            if (deviceConnection.DevicePort.IsOpen)
            {
                switch (deviceConnection.LineOptions.PrtType.Value)
                {
                    case PhysicalPort.PortType.COM:
                        imageIndex = ImageIndexOf.COMPort;
                        break;
                    case PhysicalPort.PortType.USB:
                        imageIndex = ImageIndexOf.USB;
                        break;
                    case PhysicalPort.PortType.TCP:
                        imageIndex = ImageIndexOf.TCPIP;
                        break;
                    case PhysicalPort.PortType.BE2704:
                        imageIndex = ImageIndexOf.BE2704;
                        break;
                }
            }
            else
            {
                var state = deviceConnection.LineOptions.Enabled;
                switch (deviceConnection.LineOptions.PrtType.Value)
                {
                    case PhysicalPort.PortType.COM:
                        imageIndex = state ? ImageIndexOf.COMPortLost : ImageIndexOf.COMPortOff;
                        break;
                    case PhysicalPort.PortType.USB:
                        imageIndex = state ? ImageIndexOf.USBLost : ImageIndexOf.USBOff;
                        break;
                    case PhysicalPort.PortType.TCP:
                        imageIndex = state ? ImageIndexOf.TCPIPLost : ImageIndexOf.TCPIPOff;
                        break;
                    case PhysicalPort.PortType.BE2704:
                        imageIndex = state ? ImageIndexOf.BE2704Lost : ImageIndexOf.BE2704Off;
                        break;
                }
            }

            return imageIndex;
        }

        /// <summary>
        /// Finds a line node at the top level or one level below it, inside a group, and returns
        /// null when there is none. Deeper nodes are not searched, unlike FindDeviceConnectionNode,
        /// which walks the whole tree.
        /// </summary>
        private TreeNode GetDeviceConnectionNode(DeviceConnectionObj deviceConnection)
        {
            var deviceConnectionNode = _terminalsNode.Nodes.Cast<TreeNode>()
                .FirstOrDefault(item => item.Tag == deviceConnection);

            if (deviceConnectionNode == null)
            {
                // Every top-level node is scanned as a possible group, including line nodes; their
                // children are terminals, whose tags are never the line, so they never match.
                foreach (TreeNode group in _terminalsNode.Nodes.Cast<TreeNode>())
                {
                    deviceConnectionNode = group.Nodes.Cast<TreeNode>().FirstOrDefault(item =>
                        item.Tag == deviceConnection);

                    if (deviceConnectionNode != null)
                    {
                        break;
                    }
                }
            }

            return deviceConnectionNode;
        }

        /// <summary>
        /// Looks for the terminal only among the direct children of its line's node; the result is
        /// null when either the line or the terminal is not in the tree.
        /// </summary>
        private TreeNode GetTerminalNode(DeviceConnectionObj deviceConnection, GateTerminal terminal)
        {
            TreeNode deviceConnectionNode = GetDeviceConnectionNode(deviceConnection);
            return deviceConnectionNode?.Nodes.Cast<TreeNode>().FirstOrDefault(item => item.Tag == terminal);
        }

        /// <summary>
        /// IDs are never reused: the next one is the largest ID in LineSettingList plus one, or 1
        /// when the list is empty. With IDs 1, 4 and 7 the result is 8, even though 2 is free.
        /// </summary>
        private int GetNextFreeLineId()
        {
            return owner.GateSettings.LineSettingList.Any()
                ? owner.GateSettings.LineSettingList.Select(item => item.ID.Value).Max() + 1
                : 1;
        }

        /// <summary>
        /// Maps a port type to its settings dialog; an unlisted type returns null, which callers
        /// treat as nothing to do.
        /// </summary>
        private static PortPropertiesBase CreatePortPropertiesForm(PhysicalPort.PortType portType)
        {
            PortPropertiesBase propertiesBase = null;
            switch (portType)
            {
                case PhysicalPort.PortType.COM:
                    propertiesBase = new PortPropertiesCOM();
                    break;
                case PhysicalPort.PortType.USB:
                    propertiesBase = new PortPropertiesUSB();
                    break;
                case PhysicalPort.PortType.TCP:
                    propertiesBase = new PortPropertiesTCP();
                    break;
                case PhysicalPort.PortType.BE2704:
                    propertiesBase = new PortPropertiesBE2704();
                    break;
            }

            return propertiesBase;
        }

        /// <summary>
        /// Handles DeviceRemoved: drops the line node together with its terminal children and
        /// recounts the terminals label. A line that is not in the tree only causes the recount.
        /// </summary>
        private void RemoveDeviceConnectionNode(DeviceConnectionObj deviceConnection)
        {
            var deviceConnectionNode = GetDeviceConnectionNode(deviceConnection);
            deviceConnectionNode?.Remove();
            _terminalsNode.Text = string.Format(CultureInfo.CurrentCulture,
                Resources.MainForm_LostTerminalFromLine_Terminals___0__,
                owner.DeviceConnections.Sum(d => d.TerminalList.Count));
        }

        /// <summary>
        /// Turns owner events into tree updates. Each update is handed to
        /// ControlUtils.BeginInvokeControlAction with this form as the target, so the handler
        /// itself only logs and passes the work on. DeviceAdded and DeviceConnected share
        /// AddDeviceConnection, which creates the node the first time and refreshes it afterwards.
        /// Unlisted message types are ignored.
        /// </summary>
        private void Owner_DeviceConnectionMsgHandler(object sender, DeviceConnectionMsgEventArgs e)
        {
            switch (e.DeviceMessageType)
            {
                case DeviceConnectionMsg.DeviceAdded:
                    Gate.Log.Info(Resources.MainForm_Owner_DeviceConnectionMsgHandler_AddedLine__0_, e.DeviceConnection.LineOptions.Name);
                    ControlUtils.BeginInvokeControlAction<MainForm>(this, form => form.AddDeviceConnection(e.DeviceConnection));
                    break;
                case DeviceConnectionMsg.DeviceConnected:
                    Gate.Log.Info(Resources.MainForm_Owner_DeviceConnectionMsgHandler_ConnectedLine__0_, e.DeviceConnection.LineOptions.Name);
                    ControlUtils.BeginInvokeControlAction<MainForm>(this, form => form.AddDeviceConnection(e.DeviceConnection));
                    break;
                case DeviceConnectionMsg.DeviceDisconnected:
                    Gate.Log.Info(Resources.MainForm_Owner_DeviceConnectionMsgHandler_ConnectionWithLineTerminated__0_, e.DeviceConnection.LineOptions.Name);
                    ControlUtils.BeginInvokeControlAction<MainForm>(this,
                        form => form.DisconnectDeviceConnection(e.DeviceConnection));
                    break;
                case DeviceConnectionMsg.DeviceRemoved:
                    Gate.Log.Info(Resources.MainForm_Owner_DeviceConnectionMsgHandler_DeletedLine__0_, e.DeviceConnection.LineOptions.Name);
                    ControlUtils.BeginInvokeControlAction<MainForm>(this,
                        form => form.RemoveDeviceConnectionNode(e.DeviceConnection));
                    break;
                // The log entry names the found terminal by its ID, its name and its configuration
                // file name.
                case DeviceConnectionMsg.TerminalFind:
                    Gate.Log.Info(Resources.MainForm_Owner_DeviceConnectionMsgHandler_FoundTerminal___0___1___2__, e.Term.TerminalInfo.TERM_ID_, e.Term.TerminalInfo.NAME_, e.Term.TerminalInfo.CZG_NAME_);
                    ControlUtils.BeginInvokeControlAction<MainForm>(this,
                        form => form.AppendTerminalToLine(e.DeviceConnection, e.Term));
                    break;
                case DeviceConnectionMsg.TerminalChanged:
                    ControlUtils.BeginInvokeControlAction<MainForm>(this,
                        form => form.UpdateTerminal(e.DeviceConnection, e.Term));
                    break;
                case DeviceConnectionMsg.TerminalLost:
                    Gate.Log.Info(Resources.MainForm_Owner_DeviceConnectionMsgHandler_LostTerminal__0_, e.Term.TerminalInfo.TERM_ID_);
                    // A lost terminal plays a 512 Hz tone for 400 ms inside the handler, before
                    // the tree update is handed off.
                    Console.Beep(512, 400);

                    ControlUtils.BeginInvokeControlAction<MainForm>(this,
                        form => form.LostTerminalFromLine(e.DeviceConnection, e.Term));
                    break;
            }
        }

        /// <summary>
        /// Adds a node for a client only once, labelled with the remote endpoint of the client's
        /// socket; a repeated call returns the existing node unchanged. A new node also updates the
        /// clients count and expands the branch.
        /// </summary>
        internal TreeNode AddClientConnectionNode(ClientConnectionObj clientConnection)
        {
            var clientConnectionNode = _clientsNode.Nodes.Cast<TreeNode>().FirstOrDefault(item => item.Tag == clientConnection);
            if (clientConnectionNode != null) return clientConnectionNode;
            var text = clientConnection.Protocol.Client.Client.RemoteEndPoint.ToString();
            clientConnectionNode = _clientsNode.Nodes.Add(text);
            clientConnectionNode.Tag = clientConnection;
            clientConnectionNode.ImageIndex = clientConnectionNode.SelectedImageIndex = ImageIndexOf.Client;
            _clientsNode.Text = string.Format(CultureInfo.CurrentCulture, Resources.MainForm_AddClientConnectionNode_Clients___0__, owner.ClientConnections.Count());
            if (!_clientsNode.IsExpanded)
                _clientsNode.Expand();
            return clientConnectionNode;
        }

        /// <summary>
        /// Removes the client's node if it is present and recounts from the owner's
        /// ClientConnections, so the label follows the owner's list rather than the tree.
        /// </summary>
        internal void RemoveClientConnectionNode(ClientConnectionObj clientConnection)
        {
            var clientConnectionNode =
                _clientsNode.Nodes.Cast<TreeNode>().FirstOrDefault(item => item.Tag == clientConnection);
            if (clientConnectionNode == null) return;
            _clientsNode.Nodes.Remove(clientConnectionNode);
            _clientsNode.Text = String.Format(CultureInfo.CurrentCulture, Resources.MainForm_AddClientConnectionNode_Clients___0__, owner.ClientConnections.Count());
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            RefreshTerminals();
        }

        private void toolStripButtonOptions_Click(object sender, EventArgs e)
        {
            using (var formOptions = new OptionsFormNew(owner.GateSettings))
            {
                formOptions.ShowDialog();
            }
        }

        /// <summary>
        /// Shows details for the selected node. Both detail views are hidden first; then the grid
        /// is shown for a terminal or a line, or the browser for a client. Root and group nodes
        /// have no Tag, so both views stay hidden for them. The context menu is refreshed in every
        /// case.
        /// </summary>
        private void treeViewLines_AfterSelect(object sender, TreeViewEventArgs e)
        {
            dataGridViewTermProps.Visible = webBrowser1.Visible = false;
            UpdateContextMenu(e.Node);

            if (e.Node.Tag == null) return;

            if (e.Node.Tag is GateTerminal)
            {
                UpdateTerminalInfo(e.Node.Tag as GateTerminal);
                dataGridViewTermProps.Visible = true;
            }
            else if (e.Node.Tag is DeviceConnectionObj)
            {
                UpdateDeviceConnectionInfo(e.Node.Tag as DeviceConnectionObj);
                dataGridViewTermProps.Visible = true;
            }
            else if (e.Node.Tag is ClientConnectionObj)
            {
                UpdateClientConnectionInfo(e.Node.Tag as ClientConnectionObj);
                webBrowser1.Visible = true;
            }
        }

        /// <summary>
        /// Loads the text from Statistic.GetData as the browser's document;
        /// timerConnectionStatistics repeats this every 3 seconds while a client is selected.
        /// </summary>
        private void UpdateClientConnectionInfo(ClientConnectionObj clientConnectionObj)
        {
            webBrowser1.DocumentText = clientConnectionObj.Statistic.GetData();
        }

        /// <summary>
        /// Adds BE2704 lines through the BE2704 dialog. With the all-files box unchecked, it adds
        /// one line named "Line" plus its ID, filed under the selected group if there is one. With
        /// the box checked, it adds one Iec61850 line for each entry of DcfFiles. In both cases the
        /// settings are saved once at the end, even when nothing was added.
        /// </summary>
        private void menuItemAddE1Term_Click(object sender, EventArgs e)
        {
            var PropertiesE1 = new PortPropertiesBE2704();
            PropertiesE1.LineSettings = new LineSettings(owner.GateSettings, PhysicalPort.PortType.BE2704) {PrtType = { Value = PhysicalPort.PortType.BE2704 }, ID = {Value = GetNextFreeLineId()}};
            if (PropertiesE1.ShowDialog(this) != DialogResult.OK) return;
            if (!PropertiesE1.checkBoxAll.Checked)
            {
                PropertiesE1.LineSettings.Name.Value = $"Line{PropertiesE1.LineSettings.ID.Value}";
                if (treeViewLines.SelectedNode?.ImageIndex == ImageIndexOf.Group)
                    PropertiesE1.LineSettings.Group.Value = treeViewLines.SelectedNode.Text;
                owner.GateSettings.AddedLineSettingList.Add(PropertiesE1.LineSettings);
            }
            else
            {
                
                foreach (var dcfFile in PropertiesE1.DcfFiles)
                {
                    // Each entry's key is the DCF name and its value the file path; an entry is
                    // skipped when an existing BE2704 line already uses that DCF name, or when no
                    // file exists at the path.
                    var  device = (BE2704Settings)owner.GateSettings.LineSettingList.Select(l => l.PortSettings)
                           .Where(s => s is BE2704Settings).FirstOrDefault(s => (string)((BE2704Settings) s).Dcf == dcfFile.Key);
                    if (device != null)
                    {
                        continue;
                    }

                    if (!File.Exists(dcfFile.Value))
                    {
                        continue;
                    }
                    var PropertiesE2 = new LineSettings(owner.GateSettings, PhysicalPort.PortType.BE2704) { ID = { Value = GetNextFreeLineId() } };
                    PropertiesE2.ProtocolType.Value = DevProtocolType.Iec61850;
                    var PortE2 = (BE2704Settings) PropertiesE2.PortSettings;
                    PortE2.Dcf.Value = dcfFile.Key;
                    PortE2.DcfPath.Value = dcfFile.Value;

                    owner.GateSettings.AddedLineSettingList.Add(PropertiesE2);

                }

               
            }
            owner.GateSettings.Save();
        }

        private void toolStripButtonUsers_Click(object sender, EventArgs e)
        {
            AddAdmin();
        }

        /// <summary>
        /// Makes sure an admin account with a strong password exists. It reads the admin group's
        /// users, prefers the one named admin, and returns true at once if that user's stored
        /// password matches the pattern. Otherwise it shows the user form: create mode when the
        /// group has no user, or edit mode with the name locked when the password is weak. The
        /// result is written with User.Add or User.Mod. It returns false only when the form is
        /// cancelled.
        /// </summary>
        public bool ConnectUser()
        {
            var conn = new OleDbConnection(owner.ConnectionString);
            conn.Open();
            var users = User.GetUsersByGroupID(conn, (UserFileds)15, administratorGroupID);
            var userRecord = users.FirstOrDefault(x => x.Name == _userAdmin) ?? users.FirstOrDefault();
            // The lookaheads require at least one digit, one lowercase letter, one uppercase
            // letter and one symbol from the listed set; the whole password must be at least 10
            // characters, all of them word characters or those symbols. "Abcdefg1!x" passes, while
            // "abcdefg1!x" fails for lack of an uppercase letter.
            var regex = new Regex(@"^(?=.*\d)(?=.*[a-z])(?=.*[A-Z])(?=.*[!?@#$%^&()_+\-*=\/\\|;:,.{}])[\w!?@#$%^&()_+\-*=\/\\|;:,.{}]{10,}$");
            if (userRecord != null && regex.IsMatch(userRecord.Password))
            {
                return true;
            }
            using (var admin = new UserForm(conn) { Owner = this })
            {
                admin.Style = FormStyle.Create;
                admin.Text = Resources.UserAdminForm_UserAdminCreated;
                admin.UserGroupID = administratorGroupID;
                admin.comboBoxGroup.Enabled = false;

                if (userRecord == null)
                {
                    MessageBox.Show(Resources.GateForm_UserAdminCreated);
                }
                else
                {
                    MessageBox.Show(Resources.GateForm_UserAdminPassChanged);
                    admin.Style = FormStyle.Edit;
                    admin.textBoxName.Text = userRecord.Name;
                    admin.textBoxName.Enabled = false;
                }
                if (admin.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                
                if (userRecord == null)
                    User.Add(conn, admin.userRecord);
                else
                {
                    // The stored record's Id is carried into the edited record, so User.Mod
                    // receives the same record identity with the new values.
                    admin.userRecord.Id = userRecord.Id;
                    User.Mod(conn, admin.userRecord);
                }
            }

            conn.Close();
            return true;
        }

        /// <summary>
        /// Opens user management after verifying an admin. The name and password entered in
        /// AdminVerify mode must match a stored user by name, and that user's password must equal
        /// the entered one and the user must belong to the admin group. A failed check shows an
        /// error and stops. The modes of the management form come from
        /// CommonFunctions.GetMainFormAllows for that user.
        /// </summary>
        public void AddAdmin()
        {
            var conn = new OleDbConnection(owner.ConnectionString);
            conn.Open();
            using (var admin = new UserForm(conn) {Owner = this})
            {
                admin.Style = FormStyle.AdminVerify;
                admin.Text = Resources.UserAdminForm_UserAdminCreated;
                if (admin.ShowDialog(this) != DialogResult.OK) return;

                var userRecord = User.FindByName(conn, admin.userRecord.Name);

                if (!(userRecord != null && admin.userRecord.Password == userRecord.Password &&
                      userRecord.GroupId == administratorGroupID))
                {
                    MessageBox.Show(Resources.MainForm_toolStripButtonUsers_Click_Введенная_комбинация_не_является_аккаунтом_администратора, Resources.MainForm_toolStripButtonUsers_Click_Ошибка_авторизации, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                FormAllows formAllows = CommonFunctions.GetMainFormAllows(conn, userRecord);

                using (var userManagerForm = new UserManagerForm(owner.ConnectionString, ListLayer.RootUserControl, userRecord))
                {
                    userManagerForm.WorkMode = formAllows.UserAdminMode;
                    userManagerForm.UserFormWorkMode = formAllows.UserEditFormMode;
                    userManagerForm.ShowDialog(this);
                }
            }
        }

        private void menuItemObjectProperties_Click(object sender, EventArgs e)
        {
            if (treeViewLines.SelectedNode.Tag is DeviceConnectionObj)
            {
                EditSelectedDeviceConnection();
            }
        }

        /// <summary>
        /// Only a close started by the user is handled. Unless ExitOnClose is set, the close is
        /// cancelled, the window is hidden and the owner shows its notice; otherwise the owner
        /// exits the application. Closes for any other reason pass through untouched.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing) return;
            if (!owner.GateSettings.CommonSettingsObj.ExitOnClose)
            {
                e.Cancel = true;
                Hide();
                owner.ShowCloseInfo();
            }
            else
            {
                owner.AppExit();
            }
        }

        /// <summary>
        /// Minimizing hides the window and shows the owner's notice, the same path as a cancelled
        /// close.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized) return;
            Hide();
            owner.ShowCloseInfo();
        }

        /// <summary>
        /// A right click first selects the node under the pointer, so the context menu and its
        /// handlers act on that node; a right click on empty space keeps the old selection but
        /// hides every item of the lines menu.
        /// </summary>
        private void treeViewLines_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button != MouseButtons.Right) return;

            var node = treeViewLines.GetNodeAt(e.Location);
            if (node != null) treeViewLines.SelectedNode = node;
            UpdateContextMenu(node);
        }

        /// <summary>
        /// The line is queued for removal only after the user confirms; its node disappears once
        /// the owner reports DeviceRemoved.
        /// </summary>
        private void menuItemRemoveLine_Click(object sender, EventArgs e)
        {
            if(Common.Common.ShowInfoYesNoWarning(Resources.DeletePortQuestion) == DialogResult.Yes)
            RemoveSelectedDeviceConnection();
        }

        /// <summary>
        /// Runs every 200 ms and refills the grid only while a line node is selected, so its
        /// counters update live.
        /// </summary>
        private void timerLineStatistics_Tick(object sender, EventArgs e)
        {
            if(treeViewLines.SelectedNode == null) return;

            var deviceConnection = treeViewLines.SelectedNode.Tag as DeviceConnectionObj;

            if (deviceConnection != null)
            {
                ControlUtils.InvokeControlAction<MainForm>(this, form => form.UpdateDeviceConnectionInfo(deviceConnection));
            }
        }

        /// <summary>
        /// Also wired to the log pane's close button. It flips the saved ShowLog flag, saves it and
        /// applies it, so the toolbar check state and the pane always change together.
        /// </summary>
        private void toolStripButtonShowLog_Click(object sender, EventArgs e)
        {
            owner.GateSettings.CommonSettingsObj.ShowLog.Value = !owner.GateSettings.CommonSettingsObj.ShowLog.Value;
            owner.GateSettings.Save();
            ShowLog(owner.GateSettings.CommonSettingsObj.ShowLog.Value);
        }

        private void ShowLog(bool show)
        {
            toolStripButtonShowLog.Checked = show;
            splitContainer2.Panel2Collapsed = !show;
        }

        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            var formAbout = new AboutForm();
            formAbout.ShowDialog();
        }

        private void toolStripButtonClearLog_Click(object sender, EventArgs e)
        {
            richTextBoxLog.Clear();
        }

        /// <summary>
        /// Flips AutoScroll on each RichTextBox target in the current NLog configuration; the
        /// button's own check state is toggled by CheckOnClick.
        /// </summary>
        private void toolStripButtonAutoScroll_Click(object sender, EventArgs e)
        {
            foreach (var target in NLog.LogManager.Configuration.AllTargets.Where(target => target is RichTextBoxTarget).Cast<RichTextBoxTarget>())
            {
                target.AutoScroll = !target.AutoScroll;
            }
        }

        /// <summary>
        /// Help is looked up by UI language. Russian uses default.html in the help folder itself,
        /// and any other language uses a subfolder named by its two-letter code, so "de" gives
        /// HelpFolder\de\default.html. Path.Combine skips the empty segment in the Russian case. If
        /// the file is missing, an error is shown instead of starting a process.
        /// </summary>
        private void MenuItemHelpClick(object sender, EventArgs e)
        {
            var dir = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower();
            var filename = Path.Combine(owner.GatePathSettings.HelpFolder, dir == "ru" ? "" : dir,"default.html");
            if (File.Exists(filename))
            {
                var processInfo = new ProcessStartInfo(filename);
                Process.Start(processInfo);
            }
            else Common.Common.ShowError(Resources.MainForm_HelpFileNotFound);
        }

        /// <summary>
        /// Runs every 3 seconds and refreshes the browser only while a client node is selected.
        /// </summary>
        private void timerConnectionStatistics_Tick(object sender, EventArgs e)
        {
            if (treeViewLines.SelectedNode == null) return;

            var connection = treeViewLines.SelectedNode.Tag as ClientConnectionObj;
            if (connection != null)
                ControlUtils.InvokeControlAction<MainForm>(this,
                    form => form.UpdateClientConnectionInfo(connection));
        }

        /// <summary>
        /// Creates a group with the resource default name and starts renaming it in place. The
        /// group holds no lines yet, so nothing is saved until a line is moved into it or it is
        /// renamed while it has children.
        /// </summary>
        private void toolStripMenuItemNewGroup_Click(object sender, EventArgs e)
        {
            CreateConnectionGroup(Resources.MainForm_toolStripMenuItemNewGroup).BeginEdit();
        }

        /// <summary>
        /// Groups are plain top-level nodes with the Group icon and no Tag, and the text also
        /// serves as the node key.
        /// </summary>
        private TreeNode CreateConnectionGroup(string text)
        {
            return _terminalsNode.Nodes.Add(text, text, ImageIndexOf.Group, ImageIndexOf.Group);
        }

        /// <summary>
        /// Returns the names of the top-level group nodes in tree order; they fill the
        /// move-to-group submenu and decide whether that item is enabled.
        /// </summary>
        private List<string> GetGroups()
        {
            return _terminalsNode.Nodes.OfType<TreeNode>()
                .Where(node => node.ImageIndex == ImageIndexOf.Group).Select(node => node.Text).ToList<string>();
        }

        private void toolStripMenuItemDelGroup_Click(object sender, EventArgs e)
        {
            DeleteSelectedConnectionGroup();
        }

        /// <summary>
        /// Deletes the selected group. A group with lines needs confirmation; then each of its
        /// lines is queued for removal, with a save for each one, and the group node is removed. An
        /// empty group is removed at once.
        /// </summary>
        private void DeleteSelectedConnectionGroup()
        {
            if (treeViewLines.SelectedNode == null) return;
            if (treeViewLines.SelectedNode.Nodes.Count > 0)
            {
                if (
                    MessageBox.Show(
                        Resources.MainForm_DeleteSelectedConnectionGroup_ConfirmMsg,
                        Resources.MainForm_DeleteSelectedConnectionGroup_Attencion, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The line nodes leave together with the group node, so when DeviceRemoved
                    // arrives later it finds no node and only recounts.
                    foreach (TreeNode node in treeViewLines.SelectedNode.Nodes)
                        RemoveDeviceConnectionTreeNode(node);

                    treeViewLines.SelectedNode.Remove();
                }
            }
            else
                treeViewLines.SelectedNode.Remove();
        }

        /// <summary>
        /// Moves every line out of the selected group to the group's parent and clears each line's
        /// Group setting, saving once per line. The child list is copied first because nodes are
        /// removed from the collection during the loop. The emptied group node stays in the tree.
        /// </summary>
        private void toolStripMenuItemUnGroup_Click(object sender, EventArgs e)
        {
            if (treeViewLines.SelectedNode == null) return;

            var node = treeViewLines.SelectedNode;

            foreach (TreeNode childNode in node.Nodes.Cast<TreeNode>().ToList())
            {
                childNode.Remove();
                var connection = childNode.Tag as DeviceConnectionObj;
                if (connection != null)
                {
                    connection.LineOptions.Group.Value = string.Empty;
                    owner.GateSettings.Save();
                }

                // For a top-level group the parent is the lines root; each line node is appended
                // there together with its terminal children.
                node.Parent.Nodes.Add(childNode);
            }
        }

        /// <summary>
        /// Only group nodes may be renamed; the labels of lines, terminals, clients and roots are
        /// locked.
        /// </summary>
        private void treeViewLines_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            e.CancelEdit = e.Node.ImageIndex != ImageIndexOf.Group;
        }

        /// <summary>
        /// A null label means the edit ended without a change. Group membership is stored by name
        /// in each line's settings, so the new name is written into every child line and saved;
        /// without this, the lines would still name the old group and AddDeviceConnection would
        /// file them under a node with that name.
        /// </summary>
        private void treeViewLines_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label == null) return;
            foreach (TreeNode childNode in e.Node.Nodes)
            {
                var connection = childNode.Tag as DeviceConnectionObj;
                if (connection != null)
                    connection.LineOptions.Group.Value = e.Label;
            }
            if (e.Node.Nodes.Count > 0)
                owner.GateSettings.Save();
        }

        private void toolStripMenuItemRenameGroup_Click(object sender, EventArgs e)
        {
            treeViewLines.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Sets context menu items for the given node, and a null node hides every item. For a
        /// line, Connect and Disconnect are enabled opposite to each other according to Enabled,
        /// and Clear data follows Enabled. The add-line items show on the lines root and on groups,
        /// and New group shows only on the lines root. The group actions show on groups. Move to
        /// group shows for lines and is disabled while no group exists.
        /// </summary>
        private void UpdateContextMenu(TreeNode node)
        {
            if (node == null)
            {
                foreach (ToolStripMenuItem item in contextMenuStrip.Items)
                {
                    item.Visible = false;
                }
            }
            else
            {
                var selNode = treeViewLines.SelectedNode;
                var deviceConnection = selNode?.Tag as DeviceConnectionObj;
                var isDeviceConnection = deviceConnection != null;
                // Image index 5 is ImageIndexOf.Group written as a literal, and Nodes[0] is the
                // lines root.
                var isTerminalsGroup = selNode != null && (selNode == treeViewLines.Nodes[0] || selNode.ImageIndex == 5);

                menuItemDisconnectLine.Visible = menuItemConnectLine.Visible =
                    menuItemObjectProperties.Visible = menuItemRemoveLine.Visible = menuItemClearData.Visible = isDeviceConnection;

                if (isDeviceConnection)
                {
                    menuItemDisconnectLine.Enabled = deviceConnection.LineOptions.Enabled;
                    menuItemConnectLine.Enabled = !deviceConnection.LineOptions.Enabled;
                    menuItemClearData.Enabled = deviceConnection.LineOptions.Enabled;
                }

                toolStripMenuItemSybenor100200.Visible = menuItemAddBE2704Term.Visible = isTerminalsGroup;
                // Only the top-level node at index 0, the lines root, offers New group.
                toolStripMenuItemNewGroup.Visible = selNode?.Parent == null && selNode?.Index == 0;
                toolStripMenuItemRenameGroup.Visible = toolStripMenuItemDelGroup.Visible =
                    toolStripMenuItemUnGroup.Visible = selNode?.ImageIndex == ImageIndexOf.Group;
                // Provide DCF belongs to the terminal menu and shows only for terminals whose
                // factory number is positive.
                ToolStripMenuItemProvideDcf.Visible = selNode != null && selNode.Tag is GateTerminal && ((GateTerminal) selNode.Tag).FactoryNumber > 0;
                ToolStripMenuItemDeleteAll.Enabled = owner.DeviceConnections.Any();
                ToolStripMenuItemDeleteAll.Visible = isDeviceConnection || isTerminalsGroup;
                MoveToGroupMenuItem.Visible = isDeviceConnection;
                MoveToGroupMenuItem.Enabled = GetGroups().Any();
            }
        }

        /// <summary>
        /// Lets the user pick a DCF file for the selected terminal, passes it to ProvideConfig and
        /// redraws the node through the terminal's owning line, so the node's colour and note then
        /// reflect the terminal's DCF name.
        /// </summary>
        private void ToolStripMenuItemProvideDcf_Click(object sender, EventArgs e)
        {
            if (treeViewLines.SelectedNode == null) return;
            
            var term = treeViewLines.SelectedNode.Tag as GateTerminal;
            if (term == null) return;

            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                term.ProvideConfig(openFileDialog.FileName);
                UpdateTerminal(term.Owner, term);
            }
        }

        /// <summary>
        /// Default message processing runs first; after it, every WM_ACTIVATEAPP message makes the
        /// owner open the window.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WindowsMessager.WM_ACTIVATEAPP)
                owner.OpenWindow();
        }

        /// <summary>
        /// Places the menu just below the selected node's bounds, and rebuilds the move-to-group
        /// submenu from the current groups each time it opens, so new, renamed and deleted groups
        /// are always listed correctly.
        /// </summary>
        private void contextMenuStrip_Opened(object sender, EventArgs e)
        {
            contextMenuStrip.Location = treeViewLines.PointToScreen(new Point(treeViewLines.SelectedNode.Bounds.Left, treeViewLines.SelectedNode.Bounds.Bottom));
            MoveToGroupMenuItem.DropDownItems.Clear();
            foreach (var group in GetGroups())
            {
                var prtItem = MoveToGroupMenuItem.DropDownItems.Add(group);
                prtItem.Click += MoveToGroupClick;
            }
        }

        /// <summary>
        /// The clicked item's text names the target group. The line takes that Group value and is
        /// saved, and its node moves under the group node together with its terminals.
        /// </summary>
        private void MoveToGroupClick(object sender, EventArgs eventArgs)
        {
            string group = ((ToolStripItem) sender).Text;
            TreeNode targetGroupNode = _terminalsNode.Nodes.OfType<TreeNode>().ToList().Where(n => n.ImageIndex == ImageIndexOf.Group).First(n => n.Text == group);
            TreeNode curNode = treeViewLines.SelectedNode;
            if(curNode != null && curNode.Tag is DeviceConnectionObj)
            {
                var connection = (DeviceConnectionObj) curNode.Tag;
                connection.LineOptions.Group.Value = group;
                owner.GateSettings.Save();
                curNode.Remove();
                targetGroupNode.Nodes.Add(curNode);
            }
        }

        /// <summary>
        /// After confirmation, every line is queued for removal and the settings are saved once;
        /// the nodes disappear as the owner reports DeviceRemoved for each line.
        /// </summary>
        private void deleteAllTermsMenuItem_Click(object sender, EventArgs e)
        {
            if (Common.Common.ShowInfoYesNoWarning(Resources.DeleteAllQuestion) == DialogResult.Yes)
            {
                foreach (var device in owner.DeviceConnections)
                    owner.GateSettings.RemovedLineSettingList.Add(device.LineOptions);

                owner.GateSettings.Save();
            }
        }

        /// <summary>
        /// Saves the checked levels when the drop-down closes and reconfigures logging from them.
        /// </summary>
        private void cCBLogLevel_DropDownClosed(object sender, EventArgs e)
        {
            var logLevels = Enumerable.Range(0, cCBLogLevel.Items.Count).Where(
                i=>cCBLogLevel.GetItemCheckState(i) == CheckState.Checked).Select(
                i => (cCBLogLevel.Items[i] as LevelItem)?.Level.ToString()).ToList();

            // The Aggregate lambda names its accumulator next and the element prev, so each step
            // builds element + ";" + accumulated and the names come out reversed: checking Error
            // and Warn saves "Warn;Error". Order does not matter because the constructor only
            // tests membership. Checking nothing saves an empty string.
            owner.GateSettings.CommonSettingsObj.LogLevel.Value = !logLevels.Any()
                ? "" : logLevels.Aggregate((next, prev) => { return prev + ";" + next; });
            owner.GateSettings.Save();
            LogUtil.ReConfigureLogging(owner);
        }

        private void cOMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddNewDeviceConnection(PhysicalPort.PortType.COM);
        }

        private void ToolStripMenuItem_ClickManual(object sender, EventArgs e)
        {
            AddNewDeviceConnection(PhysicalPort.PortType.TCP);
        }

        /// <summary>
        /// Searches for Ethernet terminals and adds one line per result. Before the form opens,
        /// existing ModbusTCP lines are flattened into (IP, terminal address) pairs, one pair for
        /// each address in each line's TeminalList, with the IP parsed from the line's host.
        /// </summary>
        private void ToolStripMenuItem_ClickAuto(object sender, EventArgs e)
        {
            using (var searchForm = new AutoAddingTerminalForm())
            {
                searchForm.AddedTerminalAddrInfos = owner.GateSettings.LineSettingList
                    .Where(line => line.ProtocolType.Value == DevProtocolType.ModbusTCP)
                    .SelectMany(line => line.TeminalList,
                        (line, address) =>
                            new TerminalAddrInfo(IPAddress.Parse(((TCPSettings) line.PortSettings).Host.Value),
                                address)).ToList();

                if (searchForm.ShowDialog() == DialogResult.OK)
                {
                    var terminalAddrInfo = searchForm.TerminalAddrInfos;

                    if (!terminalAddrInfo.Any()) return;

                    foreach (var addrInfo in terminalAddrInfo)
                    {
                        // Each result becomes its own TCP line using ModbusTCP, with the found
                        // address as both TeminalList and OscLoadTeminalListStr, pointing at the
                        // found IP. All new lines are saved once at the end; an empty result or a
                        // cancelled form saves nothing.
                        var properties = new LineSettings(owner.GateSettings, PhysicalPort.PortType.TCP)
                        { PrtType = { Value = PhysicalPort.PortType.TCP }, ID = { Value = GetNextFreeLineId() } };
                        properties.ProtocolType.Value = DevProtocolType.ModbusTCP;
                        properties.TeminalList.Clear();
                        properties.TeminalList.Add(addrInfo.NetAddress);
                        properties.OscLoadTeminalListStr = addrInfo.NetAddress.ToString();
                        var port = (TCPSettings) properties.PortSettings;
                        port.Host.Value = addrInfo.IP.ToString();
                        // 502 is the standard Modbus TCP port.
                        port.RemotePort.Value = 502;
                        owner.GateSettings.AddedLineSettingList.Add(properties);
                    }

                    owner.GateSettings.Save();
                }
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            AddNewDeviceConnection(PhysicalPort.PortType.USB);
        }

        /// <summary>
        /// Starts a lowest-priority thread that carries the current UI culture, and that thread
        /// runs OpenCheckConnectionLinkForm.
        /// </summary>
        private void toolStripMenuItemСheckConnectionLink_Click(object sender, EventArgs e)
        {
            new Thread(OpenCheckConnectionLinkForm)
            {
                Priority = ThreadPriority.Lowest,
                CurrentUICulture = Thread.CurrentThread.CurrentUICulture
            }.Start();
        }

        /// <summary>
        /// The dialog work is passed to InvokeControlAction on this form. The selected node must be
        /// a terminal whose parent node is its line, or nothing opens; the dialog receives the line
        /// and the terminal's ID.
        /// </summary>
        private void OpenCheckConnectionLinkForm()
        {
            ControlUtils.InvokeControlAction<MainForm>(this, () =>
            {
                var client = treeViewLines.SelectedNode.Parent.Tag as DeviceConnectionObj;
                var term = treeViewLines.SelectedNode.Tag as GateTerminal;
                if (client == null || term == null) return;
                using (var checkForm = new CheckConnectionLinkForm(client, term.TerminalInfo.TERM_ID_))
                {
                    checkForm.ShowDialog();
                }
            });
        }

        /// <summary>
        /// Resets the selected line's counters and records the reset in that line's log; the 200 ms
        /// timer then shows the zeroed values.
        /// </summary>
        private void menuItemClearData_Click(object sender, EventArgs e)
        {
            if (treeViewLines.SelectedNode.Tag is DeviceConnectionObj)
            {
                var deviceConnection = treeViewLines.SelectedNode.Tag as DeviceConnectionObj;
                deviceConnection.ResetStatistic();
                deviceConnection.AppendToLog(LogLevel.Info, Resources.MainForm_ResetStatistics);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The image list keys must stay in the order of ImageIndexOf, so key 5
        /// networkgroup.png is Group and key 10 tcpipLost.png is TCPIPLost. Several items share
        /// handlers: both COM items, both automatic and both manual Ethernet items, both BE2704
        /// items, and the log pane close button with Show log. Both statistics timers start
        /// enabled, at 200 ms and 3000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewLines = new System.Windows.Forms.TreeView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemSybenor100200 = new System.Windows.Forms.ToolStripMenuItem();
            this.cOMToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ethernetToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAutoConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.вручнуюToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uSBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddBE2704Term = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemConnectLine = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDisconnectLine = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRemoveLine = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemObjectProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClearData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemNewGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRenameGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUnGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemProvideDcf = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MoveToGroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.dataGridViewTermProps = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.richTextBoxLog = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonClearLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAutoScroll = new System.Windows.Forms.ToolStripButton();
            this.cCBLogLevel = new Melrevio.Common.Controls.CheckedComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUsers = new System.Windows.Forms.ToolStripButton();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tstMenuItemSybenor200_100 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ethernetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.автоматическиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.вруToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cOMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.подключитьТерминалБЕ2704ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonShowLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.timerLineStatistics = new System.Windows.Forms.Timer(this.components);
            this.timerConnectionStatistics = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripTerminal = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemСheckConnectionLink = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTermProps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.contextMenuStripTerminal.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.treeViewLines);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.webBrowser1);
            this.splitContainer1.Panel2.Controls.Add(this.dataGridViewTermProps);
            // 
            // treeViewLines
            // 
            resources.ApplyResources(this.treeViewLines, "treeViewLines");
            this.treeViewLines.ContextMenuStrip = this.contextMenuStrip;
            this.treeViewLines.ImageList = this.imageList1;
            this.treeViewLines.LabelEdit = true;
            this.treeViewLines.Name = "treeViewLines";
            this.treeViewLines.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewLines.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewLines.Nodes1")))});
            this.treeViewLines.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewLines_BeforeLabelEdit);
            this.treeViewLines.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewLines_AfterLabelEdit);
            this.treeViewLines.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLines_AfterSelect);
            this.treeViewLines.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewLines_MouseDown);
            // 
            // contextMenuStrip
            // 
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSybenor100200,
            this.menuItemAddBE2704Term,
            this.menuItemConnectLine,
            this.menuItemDisconnectLine,
            this.menuItemRemoveLine,
            this.menuItemObjectProperties,
            this.menuItemClearData,
            this.toolStripMenuItemNewGroup,
            this.toolStripMenuItemRenameGroup,
            this.toolStripMenuItemUnGroup,
            this.toolStripMenuItemDelGroup,
            this.ToolStripMenuItemDeleteAll,
            this.MoveToGroupMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Opened += new System.EventHandler(this.contextMenuStrip_Opened);
            // 
            // toolStripMenuItemSybenor100200
            // 
            resources.ApplyResources(this.toolStripMenuItemSybenor100200, "toolStripMenuItemSybenor100200");
            this.toolStripMenuItemSybenor100200.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cOMToolStripMenuItem1,
            this.ethernetToolStripMenuItem1,
            this.uSBToolStripMenuItem});
            this.toolStripMenuItemSybenor100200.Name = "toolStripMenuItemSybenor100200";
            // 
            // cOMToolStripMenuItem1
            // 
            resources.ApplyResources(this.cOMToolStripMenuItem1, "cOMToolStripMenuItem1");
            this.cOMToolStripMenuItem1.Name = "cOMToolStripMenuItem1";
            this.cOMToolStripMenuItem1.Click += new System.EventHandler(this.cOMToolStripMenuItem_Click);
            // 
            // ethernetToolStripMenuItem1
            // 
            resources.ApplyResources(this.ethernetToolStripMenuItem1, "ethernetToolStripMenuItem1");
            this.ethernetToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAutoConnect,
            this.вручнуюToolStripMenuItem});
            this.ethernetToolStripMenuItem1.Name = "ethernetToolStripMenuItem1";
            // 
            // ToolStripMenuItemAutoConnect
            // 
            resources.ApplyResources(this.ToolStripMenuItemAutoConnect, "ToolStripMenuItemAutoConnect");
            this.ToolStripMenuItemAutoConnect.Name = "ToolStripMenuItemAutoConnect";
            this.ToolStripMenuItemAutoConnect.Click += new System.EventHandler(this.ToolStripMenuItem_ClickAuto);
            // 
            // вручнуюToolStripMenuItem
            // 
            resources.ApplyResources(this.вручнуюToolStripMenuItem, "вручнуюToolStripMenuItem");
            this.вручнуюToolStripMenuItem.Name = "вручнуюToolStripMenuItem";
            this.вручнуюToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_ClickManual);
            // 
            // uSBToolStripMenuItem
            // 
            resources.ApplyResources(this.uSBToolStripMenuItem, "uSBToolStripMenuItem");
            this.uSBToolStripMenuItem.Name = "uSBToolStripMenuItem";
            this.uSBToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // menuItemAddBE2704Term
            // 
            resources.ApplyResources(this.menuItemAddBE2704Term, "menuItemAddBE2704Term");
            this.menuItemAddBE2704Term.Name = "menuItemAddBE2704Term";
            this.menuItemAddBE2704Term.Click += new System.EventHandler(this.menuItemAddE1Term_Click);
            // 
            // menuItemConnectLine
            // 
            resources.ApplyResources(this.menuItemConnectLine, "menuItemConnectLine");
            this.menuItemConnectLine.Name = "menuItemConnectLine";
            this.menuItemConnectLine.Click += new System.EventHandler(this.menuItemConnectLine_Click);
            // 
            // menuItemDisconnectLine
            // 
            resources.ApplyResources(this.menuItemDisconnectLine, "menuItemDisconnectLine");
            this.menuItemDisconnectLine.Name = "menuItemDisconnectLine";
            this.menuItemDisconnectLine.Click += new System.EventHandler(this.menuItemDisconnectLine_Click);
            // 
            // menuItemRemoveLine
            // 
            resources.ApplyResources(this.menuItemRemoveLine, "menuItemRemoveLine");
            this.menuItemRemoveLine.Name = "menuItemRemoveLine";
            this.menuItemRemoveLine.Click += new System.EventHandler(this.menuItemRemoveLine_Click);
            // 
            // menuItemObjectProperties
            // 
            resources.ApplyResources(this.menuItemObjectProperties, "menuItemObjectProperties");
            this.menuItemObjectProperties.Name = "menuItemObjectProperties";
            this.menuItemObjectProperties.Click += new System.EventHandler(this.menuItemObjectProperties_Click);
            // 
            // menuItemClearData
            // 
            resources.ApplyResources(this.menuItemClearData, "menuItemClearData");
            this.menuItemClearData.Name = "menuItemClearData";
            this.menuItemClearData.Click += new System.EventHandler(this.menuItemClearData_Click);
            // 
            // toolStripMenuItemNewGroup
            // 
            resources.ApplyResources(this.toolStripMenuItemNewGroup, "toolStripMenuItemNewGroup");
            this.toolStripMenuItemNewGroup.Name = "toolStripMenuItemNewGroup";
            this.toolStripMenuItemNewGroup.Click += new System.EventHandler(this.toolStripMenuItemNewGroup_Click);
            // 
            // toolStripMenuItemRenameGroup
            // 
            resources.ApplyResources(this.toolStripMenuItemRenameGroup, "toolStripMenuItemRenameGroup");
            this.toolStripMenuItemRenameGroup.Name = "toolStripMenuItemRenameGroup";
            this.toolStripMenuItemRenameGroup.Click += new System.EventHandler(this.toolStripMenuItemRenameGroup_Click);
            // 
            // toolStripMenuItemUnGroup
            // 
            resources.ApplyResources(this.toolStripMenuItemUnGroup, "toolStripMenuItemUnGroup");
            this.toolStripMenuItemUnGroup.Name = "toolStripMenuItemUnGroup";
            this.toolStripMenuItemUnGroup.Click += new System.EventHandler(this.toolStripMenuItemUnGroup_Click);
            // 
            // toolStripMenuItemDelGroup
            // 
            resources.ApplyResources(this.toolStripMenuItemDelGroup, "toolStripMenuItemDelGroup");
            this.toolStripMenuItemDelGroup.Name = "toolStripMenuItemDelGroup";
            this.toolStripMenuItemDelGroup.Click += new System.EventHandler(this.toolStripMenuItemDelGroup_Click);
            // 
            // ToolStripMenuItemProvideDcf
            // 
            resources.ApplyResources(this.ToolStripMenuItemProvideDcf, "ToolStripMenuItemProvideDcf");
            this.ToolStripMenuItemProvideDcf.Name = "ToolStripMenuItemProvideDcf";
            this.ToolStripMenuItemProvideDcf.Click += new System.EventHandler(this.ToolStripMenuItemProvideDcf_Click);
            // 
            // ToolStripMenuItemDeleteAll
            // 
            resources.ApplyResources(this.ToolStripMenuItemDeleteAll, "ToolStripMenuItemDeleteAll");
            this.ToolStripMenuItemDeleteAll.Name = "ToolStripMenuItemDeleteAll";
            this.ToolStripMenuItemDeleteAll.Click += new System.EventHandler(this.deleteAllTermsMenuItem_Click);
            // 
            // MoveToGroupMenuItem
            // 
            resources.ApplyResources(this.MoveToGroupMenuItem, "MoveToGroupMenuItem");
            this.MoveToGroupMenuItem.Name = "MoveToGroupMenuItem";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "terminals.png");
            this.imageList1.Images.SetKeyName(1, "clients.png");
            this.imageList1.Images.SetKeyName(2, "terminal.png");
            this.imageList1.Images.SetKeyName(3, "terminalDisconnected.png");
            this.imageList1.Images.SetKeyName(4, "client.png");
            this.imageList1.Images.SetKeyName(5, "networkgroup.png");
            this.imageList1.Images.SetKeyName(6, "comPort.png");
            this.imageList1.Images.SetKeyName(7, "comPortLost.png");
            this.imageList1.Images.SetKeyName(8, "comPortOff.png");
            this.imageList1.Images.SetKeyName(9, "tcpip.png");
            this.imageList1.Images.SetKeyName(10, "tcpipLost.png");
            this.imageList1.Images.SetKeyName(11, "tcpipOff.png");
            this.imageList1.Images.SetKeyName(12, "usb.png");
            this.imageList1.Images.SetKeyName(13, "usbLost.png");
            this.imageList1.Images.SetKeyName(14, "usbOff.png");
            this.imageList1.Images.SetKeyName(15, "2704.png");
            this.imageList1.Images.SetKeyName(16, "2704disabled.png");
            this.imageList1.Images.SetKeyName(17, "2704lost.png");
            this.imageList1.Images.SetKeyName(18, "2704off.png");
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Name = "webBrowser1";
            // 
            // dataGridViewTermProps
            // 
            resources.ApplyResources(this.dataGridViewTermProps, "dataGridViewTermProps");
            this.dataGridViewTermProps.AllowUserToDeleteRows = false;
            this.dataGridViewTermProps.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridViewTermProps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewTermProps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTermProps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnValue});
            this.dataGridViewTermProps.Name = "dataGridViewTermProps";
            this.dataGridViewTermProps.ReadOnly = true;
            this.dataGridViewTermProps.RowHeadersVisible = false;
            // 
            // ColumnName
            // 
            this.ColumnName.Frozen = true;
            resources.ApplyResources(this.ColumnName, "ColumnName");
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnValue
            // 
            this.ColumnValue.Frozen = true;
            resources.ApplyResources(this.ColumnValue, "ColumnValue");
            this.ColumnValue.Name = "ColumnValue";
            this.ColumnValue.ReadOnly = true;
            this.ColumnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.richTextBoxLog);
            this.splitContainer2.Panel2.Controls.Add(this.tableLayoutPanel1);
            // 
            // richTextBoxLog
            // 
            resources.ApplyResources(this.richTextBoxLog, "richTextBoxLog");
            this.richTextBoxLog.Name = "richTextBoxLog";
            this.richTextBoxLog.ReadOnly = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.cCBLogLevel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonClearLog,
            this.toolStripButtonClose,
            this.toolStripButtonAutoScroll});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonClearLog
            // 
            resources.ApplyResources(this.toolStripButtonClearLog, "toolStripButtonClearLog");
            this.toolStripButtonClearLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonClearLog.Name = "toolStripButtonClearLog";
            this.toolStripButtonClearLog.Click += new System.EventHandler(this.toolStripButtonClearLog_Click);
            // 
            // toolStripButtonClose
            // 
            resources.ApplyResources(this.toolStripButtonClose, "toolStripButtonClose");
            this.toolStripButtonClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClose.Image = global::Melrevio.Gate.Properties.Resources.ToolStripCloseImage;
            this.toolStripButtonClose.Name = "toolStripButtonClose";
            this.toolStripButtonClose.Click += new System.EventHandler(this.toolStripButtonShowLog_Click);
            // 
            // toolStripButtonAutoScroll
            // 
            resources.ApplyResources(this.toolStripButtonAutoScroll, "toolStripButtonAutoScroll");
            this.toolStripButtonAutoScroll.CheckOnClick = true;
            this.toolStripButtonAutoScroll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAutoScroll.Image = global::Melrevio.Gate.Properties.Resources.script;
            this.toolStripButtonAutoScroll.Name = "toolStripButtonAutoScroll";
            this.toolStripButtonAutoScroll.Click += new System.EventHandler(this.toolStripButtonAutoScroll_Click);
            // 
            // cCBLogLevel
            // 
            resources.ApplyResources(this.cCBLogLevel, "cCBLogLevel");
            this.cCBLogLevel.CheckOnClick = true;
            this.cCBLogLevel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cCBLogLevel.DropDownHeight = 1;
            this.cCBLogLevel.FormattingEnabled = true;
            this.cCBLogLevel.Name = "cCBLogLevel";
            this.cCBLogLevel.ValueSeparator = ", ";
            this.cCBLogLevel.DropDownClosed += new System.EventHandler(this.cCBLogLevel_DropDownClosed);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // toolStripProgressBar1
            // 
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            // 
            // toolStripButtonRefresh
            // 
            resources.ApplyResources(this.toolStripButtonRefresh, "toolStripButtonRefresh");
            this.toolStripButtonRefresh.Image = global::Melrevio.Gate.Properties.Resources.Refresh_32x32;
            this.toolStripButtonRefresh.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripButtonOptions
            // 
            resources.ApplyResources(this.toolStripButtonOptions, "toolStripButtonOptions");
            this.toolStripButtonOptions.Image = global::Melrevio.Gate.Properties.Resources.Config_32x32;
            this.toolStripButtonOptions.Name = "toolStripButtonOptions";
            this.toolStripButtonOptions.Click += new System.EventHandler(this.toolStripButtonOptions_Click);
            // 
            // toolStripButtonUsers
            // 
            resources.ApplyResources(this.toolStripButtonUsers, "toolStripButtonUsers");
            this.toolStripButtonUsers.Image = global::Melrevio.Gate.Properties.Resources.User_32x32;
            this.toolStripButtonUsers.Name = "toolStripButtonUsers";
            this.toolStripButtonUsers.Click += new System.EventHandler(this.toolStripButtonUsers_Click);
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip.BackgroundImage = global::Melrevio.Gate.Properties.Resources.toolbar_bg;
            this.toolStrip.CanOverflow = false;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripButtonRefresh,
            this.toolStripButtonOptions,
            this.toolStripButtonUsers,
            this.toolStripButtonShowLog,
            this.toolStripDropDownButtonHelp});
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripDropDownButton1
            // 
            resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tstMenuItemSybenor200_100,
            this.подключитьТерминалБЕ2704ToolStripMenuItem});
            this.toolStripDropDownButton1.Image = global::Melrevio.Gate.Properties.Resources.add;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // tstMenuItemSybenor200_100
            // 
            resources.ApplyResources(this.tstMenuItemSybenor200_100, "tstMenuItemSybenor200_100");
            this.tstMenuItemSybenor200_100.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.ethernetToolStripMenuItem,
            this.cOMToolStripMenuItem});
            this.tstMenuItemSybenor200_100.Name = "tstMenuItemSybenor200_100";
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // ethernetToolStripMenuItem
            // 
            resources.ApplyResources(this.ethernetToolStripMenuItem, "ethernetToolStripMenuItem");
            this.ethernetToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.автоматическиToolStripMenuItem,
            this.вруToolStripMenuItem});
            this.ethernetToolStripMenuItem.Name = "ethernetToolStripMenuItem";
            // 
            // автоматическиToolStripMenuItem
            // 
            resources.ApplyResources(this.автоматическиToolStripMenuItem, "автоматическиToolStripMenuItem");
            this.автоматическиToolStripMenuItem.Name = "автоматическиToolStripMenuItem";
            this.автоматическиToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_ClickAuto);
            // 
            // вруToolStripMenuItem
            // 
            resources.ApplyResources(this.вруToolStripMenuItem, "вруToolStripMenuItem");
            this.вруToolStripMenuItem.Name = "вруToolStripMenuItem";
            this.вруToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_ClickManual);
            // 
            // cOMToolStripMenuItem
            // 
            resources.ApplyResources(this.cOMToolStripMenuItem, "cOMToolStripMenuItem");
            this.cOMToolStripMenuItem.Name = "cOMToolStripMenuItem";
            this.cOMToolStripMenuItem.Click += new System.EventHandler(this.cOMToolStripMenuItem_Click);
            // 
            // подключитьТерминалБЕ2704ToolStripMenuItem
            // 
            resources.ApplyResources(this.подключитьТерминалБЕ2704ToolStripMenuItem, "подключитьТерминалБЕ2704ToolStripMenuItem");
            this.подключитьТерминалБЕ2704ToolStripMenuItem.Name = "подключитьТерминалБЕ2704ToolStripMenuItem";
            this.подключитьТерминалБЕ2704ToolStripMenuItem.Click += new System.EventHandler(this.menuItemAddE1Term_Click);
            // 
            // toolStripButtonShowLog
            // 
            resources.ApplyResources(this.toolStripButtonShowLog, "toolStripButtonShowLog");
            this.toolStripButtonShowLog.Checked = true;
            this.toolStripButtonShowLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonShowLog.Image = global::Melrevio.Gate.Properties.Resources.Log32x32;
            this.toolStripButtonShowLog.Name = "toolStripButtonShowLog";
            this.toolStripButtonShowLog.Click += new System.EventHandler(this.toolStripButtonShowLog_Click);
            // 
            // toolStripDropDownButtonHelp
            // 
            resources.ApplyResources(this.toolStripDropDownButtonHelp, "toolStripDropDownButtonHelp");
            this.toolStripDropDownButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemHelp,
            this.ToolStripMenuItemAbout});
            this.toolStripDropDownButtonHelp.Image = global::Melrevio.Gate.Properties.Resources.Help_32x32;
            this.toolStripDropDownButtonHelp.Name = "toolStripDropDownButtonHelp";
            // 
            // ToolStripMenuItemHelp
            // 
            resources.ApplyResources(this.ToolStripMenuItemHelp, "ToolStripMenuItemHelp");
            this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
            this.ToolStripMenuItemHelp.Click += new System.EventHandler(this.MenuItemHelpClick);
            // 
            // ToolStripMenuItemAbout
            // 
            resources.ApplyResources(this.ToolStripMenuItemAbout, "ToolStripMenuItemAbout");
            this.ToolStripMenuItemAbout.Name = "ToolStripMenuItemAbout";
            this.ToolStripMenuItemAbout.Click += new System.EventHandler(this.toolStripButtonAbout_Click);
            // 
            // printPreviewDialog1
            // 
            resources.ApplyResources(this.printPreviewDialog1, "printPreviewDialog1");
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            // 
            // timerLineStatistics
            // 
            this.timerLineStatistics.Enabled = true;
            this.timerLineStatistics.Interval = 200;
            this.timerLineStatistics.Tick += new System.EventHandler(this.timerLineStatistics_Tick);
            // 
            // timerConnectionStatistics
            // 
            this.timerConnectionStatistics.Enabled = true;
            this.timerConnectionStatistics.Interval = 3000;
            this.timerConnectionStatistics.Tick += new System.EventHandler(this.timerConnectionStatistics_Tick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "dcf";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStripTerminal
            // 
            resources.ApplyResources(this.contextMenuStripTerminal, "contextMenuStripTerminal");
            this.contextMenuStripTerminal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemСheckConnectionLink,
            this.ToolStripMenuItemProvideDcf});
            this.contextMenuStripTerminal.Name = "contextMenuStripTerminal";
            // 
            // toolStripMenuItemСheckConnectionLink
            // 
            resources.ApplyResources(this.toolStripMenuItemСheckConnectionLink, "toolStripMenuItemСheckConnectionLink");
            this.toolStripMenuItemСheckConnectionLink.Name = "toolStripMenuItemСheckConnectionLink";
            this.toolStripMenuItemСheckConnectionLink.Click += new System.EventHandler(this.toolStripMenuItemСheckConnectionLink_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.splitContainer2);
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTermProps)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenuStripTerminal.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// One choice in the log level combo box; ToString returns the localized Name that the
        /// combo shows, while Level gives the name that is saved.
        /// </summary>
        private class LevelItem
        {
            public LogLevel Level;
            public string Name;

            public override string ToString()
            {
                return Name;
            }

            public LevelItem(LogLevel level, string name)
            {
                Level = level;
                Name = name;
            }
        }

        /// <summary>
        /// Indices into imageList1 for tree icons; each value must match the key order set in
        /// InitializeComponent. GetDeviceConnectionNodeImageIndex picks from each port type's
        /// plain, Lost and Off icons.
        /// </summary>
        private static class ImageIndexOf
        {
            /// <summary>
            /// Индекс терминала в общем списке с иконками в TreeView
            /// </summary>
            public const int Terminal = 2;
            /// <summary>
            /// Индекс клиента в общем списке с иконками в TreeView
            /// </summary>
            public const int Client = 4;
            /// <summary>
            /// UpdateContextMenu also tests for the literal 5, so that literal and this value must
            /// stay equal.
            /// </summary>
            public const int Group = 5;
            public const int COMPort = 6;
            public const int COMPortLost = 7;
            public const int COMPortOff = 8;
            public const int TCPIP = 9;
            public const int TCPIPLost = 10;
            public const int TCPIPOff = 11;
            public const int USB = 12;
            public const int USBLost = 13;
            public const int USBOff = 14;
            public const int BE2704 = 15;
            public const int BE2704Disabled = 16;
            public const int BE2704Lost = 17;
            public const int BE2704Off = 18;
        }
    }
}
