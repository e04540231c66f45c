/*
 * Shows and edits the settings of a loaded CZG configuration on tabbed pages: software versions,
 * client and cabinet data, project file names, serial interfaces and terminal address, time
 * synchronization, remote reset and software checks. OnUpdatingView copies the model into the
 * controls, and it picks rows, columns, panels and tabs by comparing the CZG version against fixed
 * version strings. User edits arrive through Validated, SelectionChangeCommitted, Click and
 * CellEndEdit handlers, which parse the input and call a Change method. Each Change method skips
 * unchanged values; otherwise it wraps the assignment in a CzgCommand run by ExecuteCommand, whose
 * AfterExecute and AfterUndo handlers read the model back into the control. Model events wired in
 * OnWiringCzgEvents refresh single controls or the whole view, and ApplyUserPermissions decides
 * which tabs and editors are available.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Common;
using Melrevio.CZGForms.Properties;

using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Controls;

namespace Melrevio.CZGForms
{
    public partial class CZGConfigPropertiesForm : CZGDocumentView
    {
        /// <summary>
        /// Column positions in dtGrdVwInterfaces follow the order in which InitializeComponent adds
        /// the columns: number, name, enabled, write enabled, speed, delay. Reordering the grid
        /// columns means updating these constants too.
        /// </summary>
        private const int InterfaceNumber_ColumnIndex = 0;
        private const int InterfaceName_ColumnIndex = 1;
        private const int InterfaceEnabled_ColumnIndex = 2;
        private const int InterfaceWriteEnabled_ColumnIndex = 3;
        private const int InterfaceSpeed_ColumnIndex = 4;
        private const int InterfaceDelay_ColumnIndex = 5;
        /// <summary>
        /// Holds every tab page in InitializeComponent order. It is captured before any page is
        /// removed, so ApplyUserPermissions can put the full set back.
        /// </summary>
        private readonly TabPage[] _tabPages;
        /// <summary>
        /// The only pages shown when IsAllGeneratorVersion is false.
        /// </summary>
        private readonly TabPage[] _limitedModeVisibleTabPages;

        /// <summary>
        /// Holds the enabled interfaces in the same order as the items of
        /// cmbBxSoftwareSyncInterface, so a combo index is also an index into this list.
        /// OnUpdatingView rebuilds both together.
        /// </summary>
        private readonly List<CZGInterface> _enabledIntefaces = new List<CZGInterface>();

        /// <summary>
        /// Cleared when the terminal address or an interface delay fails validation and set again
        /// when validation passes. Destroy hands it on as the Destroyed result.
        /// </summary>
        private bool CanDestroy = true;

        public CZGConfigPropertiesForm()
        {
            InitializeComponent();
            ViewName = Resources.CZGConfigPropertiesForm_CZGConfigPropertiesForm_Параметры_конфигурации;
            // Speed and delay cells are typed as int so the unboxing casts in
            // dtGrdVwInterfaces_CellEndEdit receive integers rather than edited strings.
            dtGrdVwInterfaces.Columns[InterfaceSpeed_ColumnIndex].ValueType = typeof(int);
            dtGrdVwInterfaces.Columns[InterfaceDelay_ColumnIndex].ValueType = typeof(int);
            // Taken here, while the tab control still holds all seven pages added by
            // InitializeComponent.
            _tabPages = tabControl.TabPages.Cast<TabPage>().ToArray();

            _limitedModeVisibleTabPages = new TabPage[] { tbPgInterfaces, tbPgTimeSync, tbPgASU };
        }

        #region CzView

        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            // The checks control gets the same command manager as this view, so its edits are
            // issued through it too. OnUninitalizing clears it before the base class tears down.
            czgChecksControl.CzgCommandsManager = CzgCommandManager;
        }

        protected override void OnUninitalizing()
        {
            czgChecksControl.CzgCommandsManager = null;
            base.OnUninitalizing();
        }

        protected override void OnWiringCzgEvents()
        {
            // Base wiring runs first. OnUnwiringCzgEvents removes exactly these four handlers
            // before calling its base, which mirrors this order.
            base.OnWiringCzgEvents();

            CZGConfig.FileNameChanged += CZGConfig_FileNameChanged;
            CZGConfig.Project.LogicFileNameChanged += CZGConfig_LogicFileNameChanged;
            CZGConfig.InterfaceList.InterfaceEnabledChanged += InterfaceList_InterfaceEnabledChanged;
            CZGConfig.InterfaceList.InterfaceSyncChanged += InterfaceList_InterfaceSyncChanged;
        }

        protected override void OnUnwiringCzgEvents()
        {
            CZGConfig.FileNameChanged -= CZGConfig_FileNameChanged;
            CZGConfig.Project.LogicFileNameChanged -= CZGConfig_LogicFileNameChanged;
            CZGConfig.InterfaceList.InterfaceEnabledChanged -= InterfaceList_InterfaceEnabledChanged;
            CZGConfig.InterfaceList.InterfaceSyncChanged -= InterfaceList_InterfaceSyncChanged;
            base.OnUnwiringCzgEvents();
        }

        private void CZGConfig_FileNameChanged(object sender, CzgEventArgs e)
        {
            // Only the last part of the path is shown; for example, a path ending in \cfg\a.czg
            // displays as a.czg.
            txtBxCZGFileName.Text = System.IO.Path.GetFileName(CZGConfig.FileName);
        }

        private void CZGConfig_LogicFileNameChanged(object sender, CzgEventArgs e)
        {
            txtBxLogicFileName.Text = CZGConfig.Project.LogicFileName;
        }

        private void InterfaceList_InterfaceEnabledChanged(object sender, CzgElementEventArgs<CZGInterface> e)
        {
            // Enabling or disabling an interface changes row visibility and the list behind the
            // sync-interface combo. That is why the whole view is rebuilt instead of a single
            // cell.
            UpdateView();
        }

        private void InterfaceList_InterfaceSyncChanged(object sender, CzgElementEventArgs<CZGInterface> e)
        {
            // IndexOf returns −1 when the sync interface is null or not among the enabled ones,
            // and index −1 leaves the combo with no selection.
            cmbBxSoftwareSyncInterface.SelectedIndex = _enabledIntefaces.IndexOf(CZGConfig.InterfaceList.SyncInterface);
        }

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            // 1. Версии ПО.
            txtBxCZGVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.CZG).ToString();
            txtBxLZGVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.LZG).ToString();
            txtBxDZGVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.DZG).ToString();
            txtBxOscillVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.Oscill).ToString();
            txtBxRegVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.Reg).ToString();
            txtBxDSPVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.DSP).ToString();
            txtBxADVVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.ADV).ToString();
            txtBxSwitchRegVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.SwReg).ToString();

            txtBxDZGVersion.Visible = label3.Visible = CZGConfig.Versions[CZGVersionType.CZG] <= "4.0.2.0";

            txtBxSwitchRegVersion.Visible = label31.Visible = CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.3.0";
            // 2. Конфигурация.
            // Информация о Проекте.
            txtBxCZGFileName.Text = CZGConfig.CzgFileName;
            txtBxDZGFileName.Text = CZGConfig.Project.DZGFileName;
            txtBxLogicFileName.Text = CZGConfig.Project.LogicFileName;
            txtBxEightFile.Text = CZGConfig.Project.FileName8Log;

            pnlDzgFile.Visible = CZGConfig.Versions[CZGVersionType.CZG] <= "4.0.2.0";

            pnlEightFile.Visible = CZGConfig.Versions[CZGVersionType.CZG] < "4.0.2.0";

            // Информация о Клиенте.
            txtBxDeliveryName.Text = CZGConfig.Client.DeliveryName;
            txtBxProtectObject.Text = CZGConfig.Client.ProtectObject;
            txtBxCabinetName.Text = CZGConfig.Client.Name;
            // The combo index is the numeric value of Client.Half, so the EHalf values must match
            // the positions 0 to 2 of the three combo items.
            cmbBxHalfSet.SelectedIndex = (int)CZGConfig.Client.Half;
            txtBxCabinetNumber.Text = CZGConfig.Client.Num.ToString(CultureInfo.CurrentCulture);
            txtBxUniqCabinetNumber.Text = CZGConfig.Client.UniqueNum.ToString(CultureInfo.CurrentCulture);
            // Each protect object becomes one line of the rich text box;
            // richTxtBxProtectObjectList_Validated sends the lines back.
            richTxtBxProtectObjectList.Lines = CZGConfig.Client.ProtectObjectList.Select(x => x.Name).ToArray();

            // портов и терминала.
            txtBxTerminalNetworkAddress.Text = CZGConfig.Soft.TerminalAddress.ToString(CultureInfo.CurrentCulture);
            // The delay column exists only from CZG 4.0.1.2.
            dtGrdVwInterfaces.Columns[InterfaceDelay_ColumnIndex].Visible = CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.1.2";
            if (CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.1.3")
            {
                dtGrdVwInterfaces.RowCount = CZGConfig.InterfaceList.Count;
                dtGrdVwInterfaces.Columns[InterfaceEnabled_ColumnIndex].Visible = true;
                dtGrdVwInterfaces.Columns[InterfaceWriteEnabled_ColumnIndex].Visible = true;

                foreach (CZGInterface interf in CZGConfig.InterfaceList)
                {
                    // The displayed number is one-based: interface index 0 shows as 1.
                    dtGrdVwInterfaces[InterfaceNumber_ColumnIndex, interf.Index].Value = interf.Index + 1;
                    dtGrdVwInterfaces[InterfaceName_ColumnIndex, interf.Index].Value = interf.Name;
                    dtGrdVwInterfaces[InterfaceEnabled_ColumnIndex, interf.Index].Value = interf.Enable;
                    dtGrdVwInterfaces[InterfaceWriteEnabled_ColumnIndex, interf.Index].Value = interf.ServiceEnable;
                    var speedCell = (DataGridViewComboBoxCell)dtGrdVwInterfaces[InterfaceSpeed_ColumnIndex, interf.Index];
                    // скрываем интерфейсы, отличные от первых двух
                    if (interf.Index != 0 && interf.Index != 1)
                    {
                        // Interfaces after the first two have no editable speed or delay. Their
                        // cells are emptied, made read-only and greyed, and the whole row is
                        // hidden while the interface is disabled.
                        speedCell.Value = null;
                        speedCell.Items.Clear();
                        speedCell.ReadOnly = true;
                        speedCell.Style.BackColor = SystemColors.GrayText;
                        speedCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        dtGrdVwInterfaces[InterfaceDelay_ColumnIndex, interf.Index].Value = null;
                        dtGrdVwInterfaces[InterfaceDelay_ColumnIndex, interf.Index].ReadOnly = true;
                        dtGrdVwInterfaces[InterfaceDelay_ColumnIndex, interf.Index].Style.BackColor = SystemColors.GrayText;
                        dtGrdVwInterfaces.Rows[interf.Index].Visible = interf.Enable;
                    }
                }
            }
            else
            {
                // Older configurations show just two fixed rows named COM1 and COM2 and hide the
                // enabled and write-enabled columns.
                dtGrdVwInterfaces.RowCount = 2;
                dtGrdVwInterfaces.Columns[InterfaceEnabled_ColumnIndex].Visible = false;
                dtGrdVwInterfaces.Columns[InterfaceWriteEnabled_ColumnIndex].Visible = false;

                for (var i = 0; i <= 1; i++)
                {
                    dtGrdVwInterfaces[InterfaceNumber_ColumnIndex, i].Value = i + 1;
                    dtGrdVwInterfaces[InterfaceName_ColumnIndex, i].Value =
                        string.Format(CultureInfo.CurrentCulture, @"COM{0}", i + 1);
                }
            }
            // In both branches above, the first two rows take their speed and delay from the two
            // COM ports of the Soft block.
            for (var i = 0; i <= 1; i++)
            {
                var speedCell = (DataGridViewComboBoxCell)dtGrdVwInterfaces[InterfaceSpeed_ColumnIndex, i];
                // The cell value is cleared before the item list is emptied, and the list is
                // refilled before the new value is set. This way the cell never holds a value
                // missing from its items.
                speedCell.Value = null;
                speedCell.Items.Clear();
                for (var j = 0; j < CZGComPort.AvailableComPortSpeeds.Count; j++)
                    speedCell.Items.Add(CZGComPort.AvailableComPortSpeeds[j]);

                speedCell.Value = CZGConfig.Soft.GetComPort((COMPortIndex)i).Speed;
                dtGrdVwInterfaces[InterfaceDelay_ColumnIndex, i].Value = CZGConfig.Soft.GetComPort((COMPortIndex)i).ModbusDelay;
            }

            // Синхронизация.
            if (CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.1.3")
            {
                // The sync page appears only from 4.0.1.3. Add appends it, so a page restored this
                // way lands after the pages already present.
                if (!tabControl.TabPages.Contains(tbPgTimeSync))
                    tabControl.TabPages.Add(tbPgTimeSync);
                var isNotVer101 = CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0";
                pnlHardwareSync.Visible = isNotVer101;
                label22.Visible = isNotVer101;
                cmbBxSoftwareSyncInterface.Visible = isNotVer101;
            }
            else
            {
                tabControl.TabPages.Remove(tbPgTimeSync);
            }

            // Rebuilt on every refresh so that combo positions and list positions stay aligned.
            _enabledIntefaces.Clear();
            _enabledIntefaces.AddRange(CZGConfig.InterfaceList.Where(interf => interf.Enable));

            // The selection is dropped before Items is cleared and refilled. It is restored below
            // only when a sync interface is set.
            cmbBxSoftwareSyncInterface.SelectedIndex = -1;
            cmbBxSoftwareSyncInterface.Items.Clear();

            foreach (var interf in _enabledIntefaces)
                cmbBxSoftwareSyncInterface.Items.Add(interf.Name);

            var syncInterface = CZGConfig.InterfaceList.SyncInterface;

            if (syncInterface != null)
                cmbBxSoftwareSyncInterface.SelectedIndex = _enabledIntefaces.IndexOf(syncInterface);

            UpdateSoftwareTimeSyncCorrectionValue();

            chkBxHardwareSyncEnabled.Checked = CZGConfig.Soft.HardwareSynchronization.SyncEnable;

            cmbBxHardwareSyncReceptCircuit.Items.Clear();
            // Item 0 is the "none" title, so item i + 1 stands for ReceptCircuits[i].
            // cmbBxHardwareSyncReceptCircuit_SelectionChangeCommitted subtracts one to go back.
            cmbBxHardwareSyncReceptCircuit.Items.Add(GetReceptCircuitTitle(null));

            for (var i = 0; i < CZGConfig.BlockList.ReceptCircuits.Count; i++)
            {
                var receptCircuit = CZGConfig.BlockList.ReceptCircuits[i];
                cmbBxHardwareSyncReceptCircuit.Items.Add(GetReceptCircuitTitle(receptCircuit));
            }

            // The item is chosen by matching title text, so GetReceptCircuitTitle must produce the
            // same text here as when the list was filled.
            cmbBxHardwareSyncReceptCircuit.Text = GetReceptCircuitTitle(CZGConfig.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit);

            // The fix edge enum maps onto the two combo items by position.
            cmbBxHardwareSyncFixEdge.SelectedIndex = (int)CZGConfig.Soft.HardwareSynchronization.FixSyncSignalEdge;
            // These values must lie within the control ranges set in InitializeComponent, 10..500
            // for the delay and −10000..10000 for calibration; NumericUpDown throws for a Value
            // outside Minimum and Maximum.
            numUpDnHardwareSyncTimeDelay.Value = CZGConfig.Soft.HardwareSynchronization.TimeDelay;
            numUpDnHardwareSyncCalibratingValue.Value = CZGConfig.Soft.HardwareSynchronization.Calibration;

            // АСУ/Сброс.
            if (CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0")
            {
                if (!tabControl.TabPages.Contains(tbPgASU))
                    tabControl.TabPages.Add(tbPgASU);
                chkBxResetFromASUEnable.Checked = CZGConfig.Soft.RemoteResetFromASUEnable;
            }
            else
            {
                tabControl.TabPages.Remove(tbPgASU);
            }

            // Проверки ПО и ПЧ
            czgChecksControl.CZGConfig = CZGConfig;
        }

        /// <summary>
        /// Splits the millisecond value Soft.SoftwareSynchronization.TimeCorrection into whole
        /// hours plus a seconds remainder in −1800..1800, rounding to the nearest hour so the ±1800
        /// seconds control is enough. For example, 6,300,000 ms (1 h 45 min) gives 1 hour and 2700
        /// s; since 2700 &gt; 1800 this becomes 2 h and −900 s. −6,300,000 gives −2 h and +900 s.
        /// Leftover milliseconds are dropped by the integer division.
        /// </summary>
        private void UpdateSoftwareTimeSyncCorrectionValue()
        {
            // The sign is split off and reapplied at the end so the division and modulo work on a
            // non-negative value.
            var sign = Math.Sign(CZGConfig.Soft.SoftwareSynchronization.TimeCorrection);
            var correctionInMsec = Math.Abs(CZGConfig.Soft.SoftwareSynchronization.TimeCorrection);
            var valueInHours = correctionInMsec / 1000 / 3600;
            var valueInSeconds = correctionInMsec / 1000 % 3600;
            // Если по модулю больше получаса, то условно меняется знак
            if (valueInSeconds > 1800)
            {
                valueInHours++;
                valueInSeconds -= 3600;
            }
            valueInHours *= sign;
            valueInSeconds *= sign;
            numUpDnSoftwareSyncCorrection.Value = valueInHours;
            numUpDownSoftSyncTimeCorrectionInSeconds.Value = valueInSeconds;
        }

        /// <summary>
        /// Builds a combo title from the one-based index and a colon, left-aligned in a
        /// three-character field, followed by a space and the name. The circuit at index 4 named X
        /// gives "5:  X", and index 11 gives "12: X". Null gives the resource "none" title.
        /// </summary>
        private string GetReceptCircuitTitle(CZGReceptCircuit circuit)
        {
            return circuit != null
                ? string.Format(CultureInfo.CurrentCulture, "{0,-3} {1}", (CZGConfig.BlockList.IndexOfReceptCircuit(circuit) + 1).ToString(CultureInfo.CurrentCulture) + ":", circuit.Name)
                : Resources.CZGConfigPropertiesForm_GetReceptCircuitTitle__нет_;
        }

        /// <summary>
        /// Rebuilds the tab set from scratch: the full snapshot when IsAllGeneratorVersion is true,
        /// otherwise only the interface, sync and ASU pages. In limited mode the write-enabled and
        /// delay columns also become read-only. In ReadOnly access mode the address box and the
        /// grid are read-only, and all sync and reset editors are disabled.
        /// </summary>
        protected override void ApplyUserPermissions()
        {
            base.ApplyUserPermissions();
            var isAllGeneratorVersion = IsAllGeneratorVersion;
            // Clearing first makes the page order follow the chosen array, whatever pages
            // OnUpdatingView had added or removed.
            tabControl.TabPages.Clear();
            tabControl.TabPages.AddRange(isAllGeneratorVersion ? _tabPages : _limitedModeVisibleTabPages);

            dtGrdVwInterfaces.Columns[InterfaceWriteEnabled_ColumnIndex].ReadOnly = !isAllGeneratorVersion;
            dtGrdVwInterfaces.Columns[InterfaceDelay_ColumnIndex].ReadOnly = !isAllGeneratorVersion;

            txtBxTerminalNetworkAddress.ReadOnly = UserAccessMode == CzgViewUserAccessMode.ReadOnly;
            dtGrdVwInterfaces.ReadOnly = UserAccessMode == CzgViewUserAccessMode.ReadOnly;
            cmbBxSoftwareSyncInterface.Enabled = UserAccessMode != CzgViewUserAccessMode.ReadOnly;
            numUpDnSoftwareSyncCorrection.Enabled = UserAccessMode != CzgViewUserAccessMode.ReadOnly;
            numUpDownSoftSyncTimeCorrectionInSeconds.Enabled = UserAccessMode != CzgViewUserAccessMode.ReadOnly;

            chkBxHardwareSyncEnabled.Enabled = UserAccessMode != CzgViewUserAccessMode.ReadOnly;
            cmbBxHardwareSyncReceptCircuit.Enabled = UserAccessMode != CzgViewUserAccessMode.ReadOnly;
            cmbBxHardwareSyncFixEdge.Enabled = UserAccessMode != CzgViewUserAccessMode.ReadOnly;
            numUpDnHardwareSyncTimeDelay.Enabled = UserAccessMode != CzgViewUserAccessMode.ReadOnly;
            numUpDnHardwareSyncCalibratingValue.Enabled = UserAccessMode != CzgViewUserAccessMode.ReadOnly;

            chkBxResetFromASUEnable.Enabled = UserAccessMode != CzgViewUserAccessMode.ReadOnly;
        }

        /// <summary>
        /// Reports true unconditionally; every edit on this form goes out as a CzgCommand through
        /// ExecuteCommand.
        /// </summary>
        public override bool IsCzgCommandsTemplateRealized
        {
            get { return true; }
        }
        #endregion

        #region Private Data

        #region Обработка изменения параметров конфигурации

        /// <summary>
        /// All Change methods share this pattern. They return early when the value equals the
        /// model, so no empty command is issued. Otherwise the command's Action writes the model,
        /// and AfterExecute and AfterUndo copy the model's current value back into the control, so
        /// the control follows whatever undo or redo left there. CompareOrdinal treats a change of
        /// letter case alone as a change.
        /// </summary>
        private void ChangeDeliveryName(string newValue)
        {
            if (String.CompareOrdinal(newValue, CZGConfig.Client.DeliveryName) == 0)
                return;
            string title = String.Format(CultureInfo.CurrentCulture,
                                         Resources.
                                             CZGConfigPropertiesForm_ChangeDeliveryName_Изменение_имени_поставки,
                                         @"");
            var command = new CzgCommand(title)
                              {
                                  Action = () => CZGConfig.Client.DeliveryName = newValue
                              };
            command.AfterExecute += (sender, e) => txtBxDeliveryName.Text = CZGConfig.Client.DeliveryName;

            string oldValue = CZGConfig.Client.DeliveryName;
            command.AfterUndo += (sender, e) => txtBxDeliveryName.Text = CZGConfig.Client.DeliveryName;
            ExecuteCommand(command);
        }

        /// <summary>
        /// Same pattern as ChangeDeliveryName, applied to the protect object text.
        /// </summary>
        private void ChangeProtectObject(string newValue)
        {
            if (String.CompareOrdinal(newValue, CZGConfig.Client.ProtectObject) == 0)
                return;
            string title =
                String.Format(CultureInfo.CurrentCulture,
                              Resources.CZGConfigPropertiesForm_ChangeProtectObject_Изменение_защищаемых_объектов,
                              @"");
            var command = new CzgCommand(title)
                              {
                                  Action = () => CZGConfig.Client.ProtectObject = newValue
                              };
            command.AfterExecute += (sender, e) => txtBxProtectObject.Text = CZGConfig.Client.ProtectObject;

            string oldValue = CZGConfig.Client.ProtectObject;
            command.AfterUndo += (sender, e) => txtBxProtectObject.Text = CZGConfig.Client.ProtectObject;
            ExecuteCommand(command);
        }

        /// <summary>
        /// Same pattern, applied to the cabinet name.
        /// </summary>
        private void ChangeCabinetName(string newValue)
        {
            if (String.CompareOrdinal(newValue, CZGConfig.Client.Name) == 0)
                return;
            string title = String.Format(CultureInfo.CurrentCulture,
                                         Resources.
                                             CZGConfigPropertiesForm_ChangeCabinetName_Изменение_имени_шкафа, @"");
            var command = new CzgCommand(title)
                              {
                                  Action = () => CZGConfig.Client.Name = newValue
                              };
            command.AfterExecute += (sender, e) => txtBxCabinetName.Text = CZGConfig.Client.Name;

            string oldValue = CZGConfig.Client.Name;
            command.AfterUndo += (sender, e) => txtBxCabinetName.Text = CZGConfig.Client.Name;
            ExecuteCommand(command);
        }

        /// <summary>
        /// Same pattern for the half-set enum; the refresh maps the enum back to the combo index.
        /// </summary>
        private void ChangeEHalf(EHalf newValue)
        {
            if (newValue == CZGConfig.Client.Half)
                return;
            string title = String.Format(CultureInfo.CurrentCulture,
                                         Resources.
                                             CZGConfigPropertiesForm_ChangeEHalf_Изменение_полукомплекта,
                                         @"");
            var command = new CzgCommand(title)
                              {
                                  Action = () => CZGConfig.Client.Half = newValue
                              };
            command.AfterExecute += (sender, e) => cmbBxHalfSet.SelectedIndex = (int)CZGConfig.Client.Half;

            EHalf oldValue = CZGConfig.Client.Half;
            command.AfterUndo += (sender, e) => cmbBxHalfSet.SelectedIndex = (int)CZGConfig.Client.Half;
            ExecuteCommand(command);
        }

        /// <summary>
        /// Receives a number already parsed and checked non-negative by
        /// txtBxCabinetNumber_Validated.
        /// </summary>
        private void ChangeCabinetNumber(int newValue)
        {
            if (newValue == CZGConfig.Client.Num)
                return;
            string title = String.Format(CultureInfo.CurrentCulture,
                                         Resources.
                                             CZGConfigPropertiesForm_ChangeCabinetNumber_Изменение_номера_шкафа,
                                         @"");
            var command = new CzgCommand(title)
                              {
                                  Action = () => CZGConfig.Client.Num = newValue
                              };
            command.AfterExecute += (sender, e) => txtBxCabinetNumber.Text = CZGConfig.Client.Num.ToString();

            int oldValue = CZGConfig.Client.Num;
            command.AfterUndo += (sender, e) => txtBxCabinetNumber.Text = CZGConfig.Client.Num.ToString();
            ExecuteCommand(command);
        }

        /// <summary>
        /// Same pattern for the unique cabinet number, fed by txtBxUniqCabinetNumber_Validated.
        /// </summary>
        private void ChangeUniqCabinetNumber(int newValue)
        {
            if (newValue == CZGConfig.Client.UniqueNum)
                return;
            string title = String.Format(CultureInfo.CurrentCulture,
                                         Resources.
                                             CZGConfigPropertiesForm_ChangeUniqCabinetNumber_Изменение_уникального_номера_шкафа,
                                         @"");
            var command = new CzgCommand(title)
                              {
                                  Action = () => CZGConfig.Client.UniqueNum = newValue
                              };
            command.AfterExecute +=
                (sender, e) => txtBxUniqCabinetNumber.Text = CZGConfig.Client.UniqueNum.ToString();

            int oldValue = CZGConfig.Client.UniqueNum;
            command.AfterUndo += (sender, e) => txtBxUniqCabinetNumber.Text = CZGConfig.Client.UniqueNum.ToString();
            ExecuteCommand(command);
        }

        /// <summary>
        /// Counts as unchanged only when the lines equal the current names one by one, in the same
        /// order. Reordering lines or adding an empty line therefore produces a command, while an
        /// empty box against an empty list does not.
        /// </summary>
        private void ChangeProtectObjectList(string[] protectObjectList)
        {
            if (protectObjectList.SequenceEqual(CZGConfig.Client.ProtectObjectList.Select(x => x.Name)))
                return;
            string title =
                String.Format(CultureInfo.CurrentCulture,
                              Resources.
                                  CZGConfigPropertiesForm_ChangeProtectObjectList_Изменение_списка_защищаемых_объектов,
                              @"");
            var command = new CzgCommand(title)
                              {
                                  Action =
                                      () =>
                                          {
                                              // Clear comes before AddRange so the list ends up
                                              // holding exactly the edited lines.
                                              CZGConfig.Client.ProtectObjectList.Clear();
                                              CZGConfig.Client.ProtectObjectList.AddRange(protectObjectList);
                                          }
                              };
            command.AfterExecute +=
                (sender, e) =>
                richTxtBxProtectObjectList.Lines = CZGConfig.Client.ProtectObjectList.Select(x => x.Name).ToArray();

            ExecuteCommand(command);
        }

        /// <summary>
        /// The address arrives already clamped to 1..247 by txtBxTerminalNetworkAddress_Validating.
        /// </summary>
        private void ChangeTerminalNetworkAddress(int newValue)
        {
            if (newValue == CZGConfig.Soft.TerminalAddress)
                return;
            string title = String.Format(CultureInfo.CurrentCulture,
                                         Resources.
                                             CZGConfigPropertiesForm_ChangeTerminalNetworkAddress_Изменение_сетевого_адреса_терминала,
                                         @"");
            var command = new CzgCommand(title)
                              {
                                  Action = () => CZGConfig.Soft.TerminalAddress = newValue
                              };
            command.AfterExecute +=
                (sender, e) => txtBxTerminalNetworkAddress.Text = CZGConfig.Soft.TerminalAddress.ToString();

            int oldValue = CZGConfig.Soft.TerminalAddress;
            command.AfterUndo +=
                (sender, e) => txtBxTerminalNetworkAddress.Text = CZGConfig.Soft.TerminalAddress.ToString();
            ExecuteCommand(command);
        }

        /// <summary>
        /// Sets ServiceEnable on one interface; the write-enabled cell in that interface's row is
        /// refreshed from the model.
        /// </summary>
        private void ChangeInterfaceWriteEnabled(CZGInterface interf, bool newValue)
        {
            if (newValue == interf.ServiceEnable)
                return;
            string title = String.Format(CultureInfo.CurrentCulture,
                                         Resources.
                                             CZGConfigPropertiesForm_ChangeInterfaceWriteEnabled_Изменение_разрешения_записи_через_интерфейс__0_,
                                         interf.Name);
            var command = new CzgCommand(title)
                              {
                                  Action = () => interf.ServiceEnable = newValue
                              };
            command.AfterExecute +=
                (sender, e) =>
                dtGrdVwInterfaces[InterfaceWriteEnabled_ColumnIndex, interf.Index].Value = interf.ServiceEnable;

            bool oldValue = interf.ServiceEnable;
            command.AfterUndo +=
                (sender, e) =>
                dtGrdVwInterfaces[InterfaceWriteEnabled_ColumnIndex, interf.Index].Value = interf.ServiceEnable;
            ExecuteCommand(command);
        }

        /// <summary>
        /// The interface index doubles as the COM port index, so this is only called for rows 0 and
        /// 1. The speed cell is refreshed from the port after execute or undo.
        /// </summary>
        private void ChangeInterfaceSpeed(CZGInterface interf, int newValue)
        {
            if (newValue == CZGConfig.Soft.GetComPort((COMPortIndex)interf.Index).Speed)
                return;
            string title = String.Format(CultureInfo.CurrentCulture,
                                         Resources.
                                             CZGConfigPropertiesForm_ChangeInterfaceSpeed_Изменение_скорости_интерфейса__0_,
                                         interf.Name);
            var command = new CzgCommand(title)
                              {
                                  Action =
                                      () =>
                                      CZGConfig.Soft.GetComPort((COMPortIndex)interf.Index).Speed = newValue
                              };
            command.AfterExecute +=
                (sender, e) =>
                dtGrdVwInterfaces[InterfaceSpeed_ColumnIndex, interf.Index].Value =
                CZGConfig.Soft.GetComPort((COMPortIndex)interf.Index).Speed;

            int oldValue = CZGConfig.Soft.GetComPort((COMPortIndex)interf.Index).Speed;
            command.AfterUndo +=
                (sender, e) =>
                dtGrdVwInterfaces[InterfaceSpeed_ColumnIndex, interf.Index].Value =
                CZGConfig.Soft.GetComPort((COMPortIndex)interf.Index).Speed;
            ExecuteCommand(command);
        }

        /// <summary>
        /// Same as ChangeInterfaceSpeed, but for the Modbus delay of the port.
        /// </summary>
        private void ChangeInterfaceDelay(CZGInterface interf, int newValue)
        {
            if (newValue == CZGConfig.Soft.GetComPort((COMPortIndex)interf.Index).ModbusDelay)
                return;
            string title = String.Format(CultureInfo.CurrentCulture,
                                         Resources.
                                             CZGConfigPropertiesForm_ChangeInterfaceDelay_Изменение_задержки_интерфейса__0_,
                                         interf.Name);
            var command = new CzgCommand(title)
                              {
                                  Action =
                                      () =>
                                      CZGConfig.Soft.GetComPort((COMPortIndex)interf.Index).ModbusDelay = newValue
                              };
            command.AfterExecute +=
                (sender, e) =>
                dtGrdVwInterfaces[InterfaceDelay_ColumnIndex, interf.Index].Value =
                CZGConfig.Soft.GetComPort((COMPortIndex)interf.Index).ModbusDelay;
            int oldValue = CZGConfig.Soft.GetComPort((COMPortIndex)interf.Index).ModbusDelay;
            command.AfterUndo +=
                (sender, e) =>
                dtGrdVwInterfaces[InterfaceDelay_ColumnIndex, interf.Index].Value =
                CZGConfig.Soft.GetComPort((COMPortIndex)interf.Index).ModbusDelay;
            ExecuteCommand(command);
        }

        /// <summary>
        /// Compared by reference. Null means no sync interface, and the combo shows no selection
        /// when the model's interface is missing from _enabledIntefaces.
        /// </summary>
        private void ChangeSoftwareSyncInterface(CZGInterface newValue)
        {
            if (CZGConfig.InterfaceList.SyncInterface == newValue)
                return;
            var title = string.Format(CultureInfo.CurrentCulture,
                                      Resources.
                                          CZGConfigPropertiesForm_ChangeSoftwareSyncInterface_Изменение_интерфейса_программной_синхронизации,
                                      "");
            var command = new CzgCommand(title)
            {
                Action = () => CZGConfig.InterfaceList.SyncInterface = newValue
            };
            command.AfterExecute += (sender, e) => cmbBxSoftwareSyncInterface.SelectedIndex = _enabledIntefaces.IndexOf(CZGConfig.InterfaceList.SyncInterface);

            var oldValue = CZGConfig.InterfaceList.SyncInterface;
            command.AfterUndo += (sender, e) => cmbBxSoftwareSyncInterface.SelectedIndex = _enabledIntefaces.IndexOf(CZGConfig.InterfaceList.SyncInterface);

            ExecuteCommand(command);
        }

        /// <summary>
        /// Takes the full correction in milliseconds. After execute or undo,
        /// UpdateSoftwareTimeSyncCorrectionValue splits the model value again, so the two numeric
        /// controls may show a renormalised pair: 1 h + 2700 s entered comes back as 2 h − 900 s.
        /// </summary>
        private void ChangeSoftwareSyncTimeCorrection(int newValue)
        {
            if (newValue == CZGConfig.Soft.SoftwareSynchronization.TimeCorrection)
                return;

            var title = string.Format(CultureInfo.CurrentCulture,
                                      Resources.
                                          CZGConfigPropertiesForm_ChangeSoftwareSyncTimeCorrection_Изменение_корректировки_программной_синхронизации,
                                      "");

            var command = new CzgCommand(title)
            {
                Action = () => CZGConfig.Soft.SoftwareSynchronization.TimeCorrection = newValue
            };
            command.AfterExecute += (sender, e) => UpdateSoftwareTimeSyncCorrectionValue();

            int oldValue = CZGConfig.Soft.SoftwareSynchronization.TimeCorrection;
            command.AfterUndo += (sender, e) => UpdateSoftwareTimeSyncCorrectionValue();

            ExecuteCommand(command);
        }

        /// <summary>
        /// Same pattern, applied to the hardware synchronization enable flag shown by the check
        /// box.
        /// </summary>
        private void ChangeHardwareSyncEnable(bool newValue)
        {
            if (newValue == CZGConfig.Soft.HardwareSynchronization.SyncEnable)
                return;

            var title = string.Format( CultureInfo.CurrentCulture,
                                       Resources.
                                           CZGConfigPropertiesForm_ChangeHardwareSyncEnable_Изменение_разрешения_аппаратной_синхронизации,
                                       "");
            var command = new CzgCommand(title)
            {
                Action = () => CZGConfig.Soft.HardwareSynchronization.SyncEnable = newValue
            };
            command.AfterExecute += (sender, e) => chkBxHardwareSyncEnabled.Checked = CZGConfig.Soft.HardwareSynchronization.SyncEnable;

            var oldValue = CZGConfig.Soft.HardwareSynchronization.SyncEnable;
            command.AfterUndo += (sender, e) => chkBxHardwareSyncEnabled.Checked = CZGConfig.Soft.HardwareSynchronization.SyncEnable;

            ExecuteCommand(command);
        }

        /// <summary>
        /// Null stands for "none". The combo is refreshed by title text through
        /// GetReceptCircuitTitle.
        /// </summary>
        private void ChangeHardwareSyncReceptCircuit(CZGReceptCircuit newValue)
        {
            if (newValue == CZGConfig.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit)
                return;

            var title = string.Format(
                CultureInfo.CurrentCulture,
                Resources.CZGConfigPropertiesForm_ChangeHardwareSyncReceptCircuit_Изменение_приёмной_цепи_аппаратной_синхронизации,
                "");
            var command = new CzgCommand(title)
            {
                Action = () => CZGConfig.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit = newValue
            };
            command.AfterExecute +=
                (sender, e) =>
                cmbBxHardwareSyncReceptCircuit.Text = GetReceptCircuitTitle(CZGConfig.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit);

            var oldValue = CZGConfig.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit;
            command.AfterUndo +=
                (sender, e) =>
                cmbBxHardwareSyncReceptCircuit.Text = GetReceptCircuitTitle(CZGConfig.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit);

            ExecuteCommand(command);
        }

        /// <summary>
        /// Same pattern; the edge enum is shown as the combo index.
        /// </summary>
        private void ChangeHardwareSyncFixEdge(HardwareSyncSignalEdge newValue)
        {
            if (newValue == CZGConfig.Soft.HardwareSynchronization.FixSyncSignalEdge)
                return;

            var title = string.Format(CultureInfo.CurrentCulture,
                                      Resources.
                                          CZGConfigPropertiesForm_ChangeHardwareSyncFixEdge_Изменение_фиксируемого_перехода_сигнала_от_ПрЦ_аппаратной_синхронизации,
                                      "");
            var command = new CzgCommand(title)
            {
                Action = () => CZGConfig.Soft.HardwareSynchronization.FixSyncSignalEdge = newValue
            };
            command.AfterExecute += (sender, e) => cmbBxHardwareSyncFixEdge.SelectedIndex = (int)CZGConfig.Soft.HardwareSynchronization.FixSyncSignalEdge;

            var oldValue = CZGConfig.Soft.HardwareSynchronization.FixSyncSignalEdge;
            command.AfterUndo += (sender, e) => cmbBxHardwareSyncFixEdge.SelectedIndex = (int)CZGConfig.Soft.HardwareSynchronization.FixSyncSignalEdge;

            ExecuteCommand(command);
        }

        /// <summary>
        /// Same pattern for the hardware sync delay shown in the numeric control.
        /// </summary>
        private void ChangeHardwareSyncTimeDelay(int newValue)
        {
            if (newValue == CZGConfig.Soft.HardwareSynchronization.TimeDelay)
                return;

            var title = string.Format(CultureInfo.CurrentCulture,
                                      Resources.
                                          CZGConfigPropertiesForm_ChangeHardwareSyncTimeDelay_Изменение_задержки_аппаратной_синхронизации,
                                      "");
            var command = new CzgCommand(title)
            {
                Action = () => CZGConfig.Soft.HardwareSynchronization.TimeDelay = newValue
            };
            command.AfterExecute += (sender, e) => numUpDnHardwareSyncTimeDelay.Value = CZGConfig.Soft.HardwareSynchronization.TimeDelay;

            var oldValue = CZGConfig.Soft.HardwareSynchronization.TimeDelay;
            command.AfterUndo += (sender, e) => numUpDnHardwareSyncTimeDelay.Value = CZGConfig.Soft.HardwareSynchronization.TimeDelay;

            ExecuteCommand(command);
        }

        /// <summary>
        /// Same pattern for the hardware sync calibration value.
        /// </summary>
        private void ChangeHardwareSyncCalibratingValue(int newValue)
        {
            if (newValue == CZGConfig.Soft.HardwareSynchronization.Calibration)
                return;

            var title = string.Format(CultureInfo.CurrentCulture,
                                      Resources.
                                          CZGConfigPropertiesForm_ChangeHardwareSyncCalibratingValue_Изменение_калибровочного_значения_аппаратной_синхронизации,
                                      "");
            var command = new CzgCommand(title)
            {
                Action = () => CZGConfig.Soft.HardwareSynchronization.Calibration = newValue
            };
            command.AfterExecute += (sender, e) => numUpDnHardwareSyncCalibratingValue.Value = CZGConfig.Soft.HardwareSynchronization.Calibration;

            var oldValue = CZGConfig.Soft.HardwareSynchronization.Calibration;
            command.AfterUndo += (sender, e) => numUpDnHardwareSyncCalibratingValue.Value = CZGConfig.Soft.HardwareSynchronization.Calibration;

            ExecuteCommand(command);
        }

        /// <summary>
        /// Same pattern for the remote reset flag on the ASU page.
        /// </summary>
        private void ChangeResetFromASUEnable(bool newValue)
        {
            if (newValue == CZGConfig.Soft.RemoteResetFromASUEnable)
                return;

            var title = string.Format(CultureInfo.CurrentCulture,
                                      Resources.
                                          CZGConfigPropertiesForm_ChangeResetFromASUEnable_Изменение_разрешения_удалённого_сброса,
                                      "");
            var command = new CzgCommand(title)
            {
                Action = () => CZGConfig.Soft.RemoteResetFromASUEnable = newValue
            };
            command.AfterExecute += (sender, e) => chkBxResetFromASUEnable.Checked = CZGConfig.Soft.RemoteResetFromASUEnable;

            var oldValue = CZGConfig.Soft.RemoteResetFromASUEnable;
            command.AfterUndo += (sender, e) => chkBxResetFromASUEnable.Checked = CZGConfig.Soft.RemoteResetFromASUEnable;

            ExecuteCommand(command);
        }



        #endregion

        #region Обработка событий элементов управления

        private void txtBxDeliveryName_Validated(object sender, EventArgs e)
        {
            // Специально для дизайнера формы
            if (CZGConfig == null)
                return;
            // The sender cast ties this handler to TextBox controls.
            ChangeDeliveryName(((TextBox)sender).Text);
        }

        private void txtBxProtectObject_Validated(object sender, EventArgs e)
        {
            // Специально для дизайнера формы
            if (CZGConfig == null)
                return;
            ChangeProtectObject(((TextBox)sender).Text);
        }

        private void txtBxCabinetName_Validated(object sender, EventArgs e)
        {
            // Специально для дизайнера формы
            if (CZGConfig == null)
                return;
            ChangeCabinetName(((TextBox)sender).Text);
        }

        private void cmbBxHalfSet_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The selected index is cast straight to EHalf, the inverse of the mapping in
            // OnUpdatingView.
            ChangeEHalf((EHalf)((ComboBox)sender).SelectedIndex);
        }

        private void txtBxCabinetNumber_Validated(object sender, EventArgs e)
        {
            // Специально для дизайнера формы
            if (CZGConfig == null)
                return;
            var textBox = (TextBox)sender;
            int intValue;
            // Accepts only integers of zero or above: "12" passes, while "-3" and "abc" fail. A
            // pass clears the error icon; a failure leaves the model unchanged and shows the
            // message next to the box.
            if (int.TryParse(textBox.Text, out intValue) && intValue >= 0)
            {
                errorProvider1.SetError(textBox, "");
                ChangeCabinetNumber(intValue);
            }
            else
            {
                errorProvider1.SetError(textBox,
                                        Resources.
                                            CZGConfigPropertiesForm_txtBxCabinetNumber_Validated_Неверно_введён_номер_шкафа__Введите_целое_положительное_число_);
            }
        }

        private void txtBxCabinetNumber_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape puts the model's value back into the box without issuing any command.
            if (e.KeyCode == Keys.Escape)
                ((TextBox)sender).Text = CZGConfig.Client.Num.ToString(CultureInfo.CurrentCulture);
        }

        private void txtBxUniqCabinetNumber_Validated(object sender, EventArgs e)
        {
            // Специально для дизайнера формы
            if (CZGConfig == null)
                return;
            var textBox = (TextBox)sender;
            int intValue;
            // Same rules as the cabinet number: a non-negative integer, or an error icon with the
            // model left unchanged.
            if (int.TryParse(textBox.Text, out intValue) && intValue >= 0)
            {
                errorProvider1.SetError(textBox, "");
                ChangeUniqCabinetNumber(intValue);
            }
            else
            {
                errorProvider1.SetError(textBox,
                                        Resources.CZGConfigPropertiesForm_txtBxUniqCabinetNumber_Validated_Неверно_введён_уникальный_номер_шкафа__Введите_целое_положительное_число_);
            }
        }

        private void txtBxUniqCabinetNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                ((TextBox)sender).Text = CZGConfig.Client.UniqueNum.ToString(CultureInfo.CurrentCulture);
        }

        private void richTxtBxProtectObjectList_Validated(object sender, EventArgs e)
        {
            // Специально для дизайнера формы
            if (CZGConfig == null)
                return;
            var rTextBox = (RichTextBox)sender;
            // Lines splits the text at line breaks, one protect object name per line.
            ChangeProtectObjectList(rTextBox.Lines);
        }

        #endregion

        #region CZGViewBase

        public override void Destroy()
        {
            // Destroy is declined while the last address or delay validation failed, so the view
            // stays open for correction.
            Destroyed = CanDestroy;
        }

        #endregion

        #endregion

        private void txtBxTerminalNetworkAddress_Validating(object sender, CancelEventArgs e)
        {
            var textBox = sender as TextBox;

            // A sender that is not a TextBox cancels validation.
            if (textBox == null)
            {
                e.Cancel = true;
            }
            else
            {
                int newValue;

                // The text is parsed with the current culture. On failure Cancel keeps focus in
                // the box, so the user must correct it.
                if (!int.TryParse(textBox.Text, out newValue))
                {
                    // Моветон, конечно, но что поделать, нужно, чтобы всплывшее сообщение не закрылось
                    // Если используем errorProvider, то сообщение закрывается.
                    MessageBox.Show(Resources.CZGConfigPropertiesForm_txtBxTerminalNetworkAddress_Validating_Неверно_введено_значене_адреса_терминала__Введите_неотрицательное_целое_число_,
                                    Resources.CZGConfigPropertiesForm_txtBxTerminalNetworkAddress_Validating_CZG_генератор__Редактирование_адреса_терминала_,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    e.Cancel = true;
                }

                if (!e.Cancel)
                    textBox.Text = Math.Min(247, Math.Max(1, newValue)).ToString();

                CanDestroy = !e.Cancel;
            }
        }

        private void txtBxTerminalNetworkAddress_Validated(object sender, EventArgs e)
        {
            // Специально для дизайнера формы
            if (CZGConfig == null)
                return;
            // Validated follows only a Validating that was not cancelled, so the text here is the
            // clamped integer written above.
            ChangeTerminalNetworkAddress(int.Parse(((TextBox)sender).Text, CultureInfo.CurrentCulture));
        }

        private void txtBxTerminalNetworkAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                ((TextBox)sender).Text = CZGConfig.Soft.TerminalAddress.ToString(CultureInfo.CurrentCulture);
        }
        

        private void dtGrdVwInterfaces_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            var dGV = sender as DataGridView;
            // Only the delay column of the first two rows is checked; every other cell passes.
            if (e.ColumnIndex == InterfaceDelay_ColumnIndex)
            {
                if (e.RowIndex == 0 || e.RowIndex == 1)
                {
                    int value;
                    // Rejects when the cell has no stored value, or when the edited text is not an
                    // integer or is negative: "-5" and "x" fail, "0" passes. Cancel keeps the cell
                    // in edit mode.
                    if (dGV[e.ColumnIndex, e.RowIndex].Value == null
                        || !int.TryParse(e.FormattedValue.ToString(), out value) || value < 0)
                    {
                        // Моветон, конечно, но что поделать, нужно, чтобы всплывшее сообщение не закрылось
                        // Если используем errorProvider, то сообщение закрывается.
                        MessageBox.Show(Resources.CZGConfigPropertiesForm_dtGrdVwInterfaces_CellValidating_Неверно_введено_значене_задержки__Введите_неотрицательное_целое_число_,
                                        Resources.
                                            CZGConfigPropertiesForm_dtGrdVwInterfaces_CellValidating_CZG_генератор__Редактирвоание_интерфейсов_,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                }
            }
            // Every cell validation sets CanDestroy, so a later valid cell after a failure lets
            // Destroy proceed again.
            CanDestroy = !e.Cancel;
        }

        private void dtGrdVwInterfaces_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells arrive with index −1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            var dGV = (DataGridView)sender;
            var index = e.RowIndex; // для вычисления индекса интерфейса список интерфейсов можно не пробегать

            if (e.ColumnIndex == InterfaceWriteEnabled_ColumnIndex)
            {
                var interf = CZGConfig.InterfaceList[index];
                // The check box cell value is unboxed as bool.
                ChangeInterfaceWriteEnabled(interf, (bool)dGV[e.ColumnIndex, e.RowIndex].Value);
            }
            else if (e.ColumnIndex == InterfaceSpeed_ColumnIndex && (index == 0 || index == 1))
            {
                var interf = CZGConfig.InterfaceList[index];
                // The int cast relies on the ValueType set in the constructor.
                ChangeInterfaceSpeed(interf, (int)dGV[e.ColumnIndex, e.RowIndex].Value);
            }
            else if (e.ColumnIndex == InterfaceDelay_ColumnIndex && (index == 0 || index == 1))
            {
                var interf = CZGConfig.InterfaceList[index];
                ChangeInterfaceDelay(interf, (int)dGV[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        private void cmbBxSoftwareSyncInterface_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var comboBox = (ComboBox)sender;
            // Index −1 gives null, meaning no sync interface; any other index is a position in
            // _enabledIntefaces.
            ChangeSoftwareSyncInterface(comboBox.SelectedIndex != -1 ? _enabledIntefaces[comboBox.SelectedIndex] : null);
        }

        /// <summary>
        /// Wired to both the hours and the seconds control. It combines hours × 3,600,000 + seconds
        /// × 1000, so 2 h and −900 s give 7,200,000 − 900,000 = 6,300,000 ms. The extremes, 24 h +
        /// 1800 s = 88,200,000 ms, fit in an int.
        /// </summary>
        private void numUpDnSoftwareSyncCorrection_Validated(object sender, EventArgs e)
        {
            // Специально для дизайнера формы
            if (CZGConfig == null)
                return;

            var newValueInMsec = Convert.ToInt32((numUpDnSoftwareSyncCorrection.Value * 3600 * 1000)) + Convert.ToInt32(numUpDownSoftSyncTimeCorrectionInSeconds.Value * 1000);
            ChangeSoftwareSyncTimeCorrection(newValueInMsec);
        }

        private void chkBxHardwareSyncEnabled_Click(object sender, EventArgs e)
        {
            // Click is raised after Checked has toggled, so Checked already holds the new value.
            ChangeHardwareSyncEnable(((CheckBox)sender).Checked);
        }

        private void cmbBxHardwareSyncReceptCircuit_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Subtracts one because item 0 is "none"; any index below zero becomes null.
            var index = ((ComboBox)sender).SelectedIndex - 1;
            var newValue = index >= 0 ? CZGConfig.BlockList.ReceptCircuits[index] : null;
            ChangeHardwareSyncReceptCircuit(newValue);
        }

        private void cmbBxHardwareSyncFixEdge_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The item position is cast to the edge enum, the inverse of OnUpdatingView.
            ChangeHardwareSyncFixEdge((HardwareSyncSignalEdge)((ComboBox)sender).SelectedIndex);
        }

        private void numUpDnHardwareSyncTimeDelay_Validated(object sender, EventArgs e)
        {
            // Специально для дизайнера формы
            if (CZGConfig == null)
                return;
            // The decimal value is converted to int; the control limits it to 10..500.
            ChangeHardwareSyncTimeDelay(Convert.ToInt32(((NumericUpDown)sender).Value));
        }

        private void numUpDnHardwareSyncCalibratingValue_Validated(object sender, EventArgs e)
        {
            // Специально для дизайнера формы
            if (CZGConfig == null)
                return;
            // The decimal value is converted to int; the control limits it to −10000..10000.
            ChangeHardwareSyncCalibratingValue(Convert.ToInt32(((NumericUpDown)sender).Value));
        }

        private void chkBxResetFromASUEnable_Click(object sender, EventArgs e)
        {
            // Reads the field directly; Checked has already toggled when Click is raised.
            ChangeResetFromASUEnable(chkBxResetFromASUEnable.Checked);
        }

        private void txtBxLogicFileName_TextChanged(object sender, EventArgs e)
        {
            // Writes straight into the model on every text change without a CzgCommand, so these
            // edits don't pass through ExecuteCommand.
            CZGConfig.Project.LogicFileName = txtBxLogicFileName.Text;
        }

        private void txtBxDZGFileName_TextChanged(object sender, EventArgs e)
        {
            // Same direct write for the DZG file name.
            CZGConfig.Project.DZGFileName = txtBxDZGFileName.Text;
        }

        private void txtBxEightFile_TextChanged(object sender, EventArgs e)
        {
            // Same direct write for the eight-file name.
            CZGConfig.Project.FileName8Log = txtBxEightFile.Text;
        }

        private void txtBxDZGVersion_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }

        private void label5_Click(object sender, EventArgs e)
        {

        }

        private void txtBxADVVersion_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }
    }
}
