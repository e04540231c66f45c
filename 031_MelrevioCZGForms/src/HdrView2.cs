/*
 * Lets the user edit per-equipment settings through an equipment list grid, two per-equipment
 * combo grids (chains and imoses) and a checkbox matrix of imos settings. Clicking an equipment
 * row sets the view model's SelectedEquipment, and the AfterSelectedEquipmentChanged handler
 * rebinds the chain and imos grids and rebuilds their per-row combo lists. The matrix has one row
 * per imos setting, 25 flag columns drawn as checkmarks and one signal-type combo column. Clicks
 * toggle flags in the view model, and formatting greys cells that cannot be edited. OnInitalizing
 * must run first, because it creates the _hdrViewModel that every other member reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.LZG2;
using Melrevio.Comtrade.Properties;
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.Comtrade.ViewModels.Hdr;
using Melrevio.Common;
using Action = Crad.Windows.Forms.Actions.Action;

namespace Melrevio.CZGForms
{
    public sealed partial class HdrView2 : CzgDocumentView2
    {
        /// <summary>
        /// Created in OnInitalizing and used by every handler; it holds the equipment list, the
        /// current selection and the imos setting rows shown in the matrix.
        /// </summary>
        private HdrConfigurationViewModel _hdrViewModel;

        /// <summary>
        /// Matrix row index of the header row. Data rows start at 0, so the formatting handler uses
        /// this value to let the header through while still rejecting anything below it.
        /// </summary>
        private const int ImosesRowIndexOfHeader = -1;
        /// <summary>
        /// Matrix column indices 0 to 24 are the flag columns; the painting, click and formatting
        /// switches map each one to the view-model property of the same name.
        /// </summary>
        private const int ImosesColumnIndexOfIsUDirectMax = 0;
        private const int ImosesColumnIndexOfIsUDirectMin = 1;
        private const int ImosesColumnIndexOfIsUReverseMax = 2;
        private const int ImosesColumnIndexOfIsUReverseMin = 3;
        private const int ImosesColumnIndexOfIsThreeUZeroMax = 4;
        private const int ImosesColumnIndexOfIsThreeUZeroMin = 5;
        private const int ImosesColumnIndexOfIsIDirectMax = 6;
        private const int ImosesColumnIndexOfIsIDirectMin = 7;
        private const int ImosesColumnIndexOfIsIReverseMax = 8;
        private const int ImosesColumnIndexOfIsIReverseMin = 9;
        private const int ImosesColumnIndexOfIsThreeIZeroMax = 10;
        private const int ImosesColumnIndexOfIsThreeIZeroMin = 11;
        private const int ImosesColumnIndexOfIsFDirectMax = 12;
        private const int ImosesColumnIndexOfIsFDirectMin = 13;
        private const int ImosesColumnIndexOfActuationReturn = 14;
        private const int ImosesColumnIndexOfSwitchOn = 15;
        private const int ImosesColumnIndexOfSwitchPhaseAOn = 16;
        private const int ImosesColumnIndexOfSwitchPhaseBOn = 17;
        private const int ImosesColumnIndexOfSwitchPhaseCOn = 18;
        private const int ImosesColumnIndexOfSwitchOff = 19;
        private const int ImosesColumnIndexOfSwitchPhaseAOff = 20;
        private const int ImosesColumnIndexOfSwitchPhaseBOff = 21;
        private const int ImosesColumnIndexOfSwitchPhaseCOff = 22;
        private const int ImosesColumnIndexOfManualStart = 23;
        private const int ImosesColumnIndexOfNormalState = 24;
        /// <summary>
        /// The signal-type combo column is added after the 25 flag columns, so the handlers treat
        /// it as matrix column 25.
        /// </summary>
        private const int ImosesColumnIndexOfSignalType = 25;

        /// <summary>
        /// Number of checkbox columns (indices 0 to 24). The signal-type column is not counted
        /// because AddComboBoxColumn adds it separately.
        /// </summary>
        private const int ImosesColumnsCount = 25;

        private const int ColumnIndexOfSetting = 1;

        /// <summary>
        /// Width, in pixels, of the open drop-down list of the signal-type combo column.
        /// </summary>
        private const int DefaultDropDownWidth = 140;

        public HdrView2()
        {
            InitializeComponent();
            // Double buffering lowers flicker on the matrix, which is repainted per cell through
            // MatrixCellContentPainting.
            SetControlDoubleBuffered.SetDoubleBufferedValue(dGVImosToHdr, true);
        }

        /// <summary>
        /// True once an equipment is selected; the delete, up and down actions use it to enable
        /// themselves.
        /// </summary>
        private bool HasSelectedItem
        {
            get
            {
                return _hdrViewModel.SelectedEquipment != null;
            }
        }

        /// <summary>
        /// Builds the view model and sets up the matrix columns. It also subscribes the handlers
        /// that keep the grids in step with the selected equipment.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            // The matrix setup runs between BeginUpdate and EndUpdate, and the finally block makes
            // sure EndUpdate is reached even if the view model or a resource lookup throws.
            dGVImosToHdr.BeginUpdate();
            try
            {
                _hdrViewModel = new HdrConfigurationViewModel(false, CzgCommandManager);
                _hdrViewModel.Update(CZGConfig);
                // When the selection changes, the matrix is repainted and the chain and imos grids
                // are rebound to the new equipment, then redrawn so their combo cells show the
                // fresh lists.
                _hdrViewModel.AfterSelectedEquipmentChanged +=
                    (s, e) =>
                        {
                            dGVImosToHdr.Refresh();
                            UpdateChains(e.EquipmentViewModel);
                            UpdateImoses(e.EquipmentViewModel);
                            dgvChains.Refresh();
                            dgvImoses.Refresh();
                        };

                dgvElectricalEquipments.AutoGenerateColumns = false;
                dgvChains.AutoGenerateColumns = false;
                dgvImoses.AutoGenerateColumns = false;

                dgvElectricalEquipments.DataSource = _hdrViewModel.ElectricalEquipments;

                // Setting the count first creates flag columns 0 to 24. The headers below must use
                // indices inside that range.
                dGVImosToHdr.MatrixColumnsCount = ImosesColumnsCount;

                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsUDirectMax, Resources.HeaderOfU1max);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsUDirectMin, Resources.HeaderOfU1min);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsUReverseMax, Resources.HeaderOfU2max);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsUReverseMin, Resources.HeaderOfU2min);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsThreeUZeroMax, Resources.HeaderOf3U0max);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsThreeUZeroMin, Resources.HeaderOf3U0min);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsIDirectMax, Resources.HeaderOfI1max);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsIDirectMin, Resources.HeaderOfI1min);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsIReverseMax, Resources.HeaderOfI2max);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsIReverseMin, Resources.HeaderOfI2min);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsThreeIZeroMax, Resources.HeaderOf3I0max);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsThreeIZeroMin, Resources.HeaderOf3I0min);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsFDirectMax, Resources.HeaderOfFmax);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfIsFDirectMin, Resources.HeaderOfFmin);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfActuationReturn, Resources.HeaderOfActuationReturn);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfSwitchOn, Resources.HeaderOfSwitchOn);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfSwitchPhaseAOn, Resources.HeaderOfSwitchPhaseAOn);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfSwitchPhaseBOn, Resources.HeaderOfSwitchPhaseBOn);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfSwitchPhaseCOn, Resources.HeaderOfSwitchPhaseCOn);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfSwitchOff, Resources.HeaderOfSwitchOff);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfSwitchPhaseAOff, Resources.HeaderOfSwitchPhaseAOff);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfSwitchPhaseBOff, Resources.HeaderOfSwitchPhaseBOff);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfSwitchPhaseCOff, Resources.HeaderOfSwitchPhaseCOff);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfManualStart, Resources.HeaderOfManualStart);
                dGVImosToHdr.SetMatrixColumnHeader(ImosesColumnIndexOfNormalState, Resources.HeaderOfNormalState);

                // The combo column's list comes from the view model's shared signal-type source.
                // Entries show Name and store Value, and the painting and value-changed handlers
                // use Value for matching.
                var signalColumn = dGVImosToHdr.AddComboBoxColumn(Resources.HeaderOfSignalType);
                signalColumn.DataSource = EquipmentImosSettingViewModel.SignalTypeDataSource;
                signalColumn.DisplayMember = "Name";
                signalColumn.ValueMember = "Value";
                signalColumn.ReadOnly = false;
                signalColumn.DropDownWidth = DefaultDropDownWidth;
                // The whole grid is made editable so the combo column can take input. The flag
                // columns are toggled through MatrixCellClick rather than edited in place.
                dGVImosToHdr.DataGridView.ReadOnly = false;


                // Freezing raw row 0 keeps it in view while the imos rows scroll. The check avoids
                // indexing a grid that has no rows yet.
                if (dGVImosToHdr.DataGridView.Rows.Count > 0)
                {
                    dGVImosToHdr.DataGridView.Rows[0].Frozen = true;
                }
            }
            finally
            {
                dGVImosToHdr.EndUpdate();
            }

            // Removing each handler before adding it leaves exactly one subscription even if
            // OnInitalizing runs again.
            dGVImosToHdr.MatrixCellValueChanged -= DGVImosToHdr_MatrixCellValueChanged;
            dGVImosToHdr.MatrixCellValueChanged += DGVImosToHdr_MatrixCellValueChanged;

            dGVImosToHdr.MatrixCellClick -= dGVImosToHdr_MatrixCellClick;
            dGVImosToHdr.MatrixCellClick += dGVImosToHdr_MatrixCellClick;

            // This handler works in raw grid coordinates, where column 0 holds the row names and
            // row 0 is the frozen row. The imos for raw row r is therefore item r - 1; for
            // example, raw row 3 shows the tooltip of item 2.
            dGVImosToHdr.DataGridView.CellFormatting += (sender, args) =>
            {
                if (args.ColumnIndex == 0 && args.RowIndex > 0)
                {
                    var imos = _hdrViewModel.EquipmentImosSettingViewModels[args.RowIndex - 1];
                    var cell = dGVImosToHdr.DataGridView.Rows[args.RowIndex].Cells[args.ColumnIndex];
                    cell.ToolTipText = imos.TooltipText;
                }
            };
        }

        /// <summary>
        /// Reloads the equipments from CZGConfig and rebinds every grid. It also rebuilds the
        /// matrix rows and then selects the first equipment.
        /// </summary>
        protected override void OnUpdatingView()
        {
            _hdrViewModel.RefreshEquipments(CZGConfig);
            dgvElectricalEquipments.DataSource = _hdrViewModel.ElectricalEquipments;

            // The chain and imos grids are rebuilt only when a selection exists in a non-empty
            // list; otherwise both are unbound so they do not show stale rows.
            if (_hdrViewModel.SelectedEquipment != null && _hdrViewModel.ElectricalEquipments.Any())
            {
                UpdateChains(_hdrViewModel.SelectedEquipment);
                UpdateImoses(_hdrViewModel.SelectedEquipment);
            }
            else
            {
                dgvChains.DataSource = dgvImoses.DataSource = null;
            }

            // Matrix rows are rebuilt in update mode so the painting and formatting handlers,
            // which return while IsUpdating is set, do not read setting rows that are half
            // replaced.
            dGVImosToHdr.BeginUpdate();

            try
            {
                _hdrViewModel.UpdateImosSettings();
                RefreshImosRows();
            }
            finally
            {
                dGVImosToHdr.EndUpdate();
            }

            // FirstOrDefault gives null for an empty list, which leaves nothing selected;
            // otherwise the first equipment becomes current.
            _hdrViewModel.SelectedEquipment = _hdrViewModel.ElectricalEquipments.FirstOrDefault();

            dGVImosToHdr.Refresh();
            dgvChains.Refresh();
            dgvImoses.Refresh();
            dgvElectricalEquipments.Refresh();
        }

        #region Events

        /// <summary>
        /// The empty DataError handlers stop the grid from showing its default error dialog, for
        /// example when a combo cell holds a value that is missing from its list.
        /// </summary>
        private void dgvChains_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        void dgvImoses_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Paints a checkmark in every flag cell whose view-model property is true. For the
        /// signal-type column, it also pushes the row's stored signal type into the combo.
        /// </summary>
        private void dGVImosToHdr_MatrixCellContentPainting(object sender, MatrixCellContentPaintingEventArgs e)
        {
            // Row -1 is the header row, which has no imos setting behind it; during updates the
            // setting rows may be rebuilding.
            if (e.RowIndex < 0 || IsUpdating) return;

            var drawCheckbox = false;
            // Matrix row indices match EquipmentImosSettingViewModels one to one because
            // RefreshImosRows adds one matrix row per item in list order.
            var im = _hdrViewModel.EquipmentImosSettingViewModels[e.RowIndex];

            switch (e.ColumnIndex)
            {
                case ImosesColumnIndexOfIsUDirectMax:
                    drawCheckbox = im.IsUDirectMax;
                    break;
                case ImosesColumnIndexOfIsUDirectMin:
                    drawCheckbox = im.IsUDirectMin;
                    break;
                case ImosesColumnIndexOfIsUReverseMax:
                    drawCheckbox = im.IsUReverseMax;
                    break;
                case ImosesColumnIndexOfIsUReverseMin:
                    drawCheckbox = im.IsUReverseMin;
                    break;
                case ImosesColumnIndexOfIsThreeUZeroMax:
                    drawCheckbox = im.IsThreeUZeroMax;
                    break;
                case ImosesColumnIndexOfIsThreeUZeroMin:
                    drawCheckbox = im.IsThreeUZeroMin;
                    break;
                case ImosesColumnIndexOfIsIDirectMax:
                    drawCheckbox = im.IsIDirectMax;
                    break;
                case ImosesColumnIndexOfIsIDirectMin:
                    drawCheckbox = im.IsIDirectMin;
                    break;
                case ImosesColumnIndexOfIsIReverseMax:
                    drawCheckbox = im.IsIReverseMax;
                    break;
                case ImosesColumnIndexOfIsIReverseMin:
                    drawCheckbox = im.IsIReverseMin;
                    break;
                case ImosesColumnIndexOfIsThreeIZeroMax:
                    drawCheckbox = im.IsThreeIZeroMax;
                    break;
                case ImosesColumnIndexOfIsThreeIZeroMin:
                    drawCheckbox = im.IsThreeIZeroMin;
                    break;
                case ImosesColumnIndexOfIsFDirectMax:
                    drawCheckbox = im.IsFDirectMax;
                    break;
                case ImosesColumnIndexOfIsFDirectMin:
                    drawCheckbox = im.IsFDirectMin;
                    break;
                case ImosesColumnIndexOfActuationReturn:
                    drawCheckbox = im.ActuationReturn;
                    break;
                case ImosesColumnIndexOfSwitchOn:
                    drawCheckbox = im.SwitchOn;
                    break;
                case ImosesColumnIndexOfSwitchPhaseAOn:
                    drawCheckbox = im.SwitchPhaseAOn;
                    break;
                case ImosesColumnIndexOfSwitchPhaseBOn:
                    drawCheckbox = im.SwitchPhaseBOn;
                    break;
                case ImosesColumnIndexOfSwitchPhaseCOn:
                    drawCheckbox = im.SwitchPhaseCOn;
                    break;
                case ImosesColumnIndexOfSwitchOff:
                    drawCheckbox = im.SwitchOff;
                    break;
                case ImosesColumnIndexOfSwitchPhaseAOff:
                    drawCheckbox = im.SwitchPhaseAOff;
                    break;
                case ImosesColumnIndexOfSwitchPhaseBOff:
                    drawCheckbox = im.SwitchPhaseBOff;
                    break;
                case ImosesColumnIndexOfSwitchPhaseCOff:
                    drawCheckbox = im.SwitchPhaseCOff;
                    break;
                case ImosesColumnIndexOfManualStart:
                    drawCheckbox = im.ManualStart;
                    break;
                case ImosesColumnIndexOfNormalState:
                    drawCheckbox = im.NormalState;
                    break;
            }

            if (drawCheckbox)
            {
                DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
            }

            // The signal-type value is written into the combo on every paint of that cell, so the
            // combo follows the view model. GetValueOrDefault gives 0 when the stored value is
            // empty.
            if (e.ColumnIndex == ImosesColumnIndexOfSignalType)
            {
                dGVImosToHdr.SetComboBoxValue(im.SignalType.Value.GetValueOrDefault(), e.RowIndex);
            }
        }

        /// <summary>
        /// Copies a signal-type choice made in the combo back into the imos setting. It works in
        /// raw grid coordinates, so both indices are one higher than the matrix ones.
        /// </summary>
        private void DGVImosToHdr_MatrixCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewMatrix dgvMatrix;

            // Raw column 26 is matrix column 25, the signal-type column, because raw column 0
            // holds the row names. Every other column is ignored here.
            if (e.ColumnIndex - 1 == ImosesColumnIndexOfSignalType && (dgvMatrix = sender as DataGridViewMatrix) != null)
            {
                var im = _hdrViewModel.EquipmentImosSettingViewModels[e.RowIndex - 1];
                // Rows whose imos has oscillography start disabled keep their signal type.
                if (!im.Imos.OscillographyStartEnabled) return;
                // The unboxing cast needs the cell to hold a boxed byte. A value with no matching
                // entry in the source sets SignalType to null.
                im.SignalType = EquipmentImosSettingViewModel.SignalTypeDataSource.FirstOrDefault(s => s.Value == (byte)dgvMatrix.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
        }

        /// <summary>
        /// Toggles one flag of the clicked imos setting, but only when that flag's Enabled property
        /// allows it, so greyed cells do not change.
        /// </summary>
        private void dGVImosToHdr_MatrixCellClick(object sender, MatrixCellClickEventArgs e)
        {
            // The bound check also rejects the header row (-1) and any row past the setting list.
            if (e.RowIndex < 0 || e.RowIndex >= _hdrViewModel.EquipmentImosSettingViewModels.Count) return;
            var im = _hdrViewModel.EquipmentImosSettingViewModels[e.RowIndex];
            // Clicks are ignored while updating and for imoses with oscillography start disabled.
            // With no equipments, only the signal-type and normal-state columns stay clickable.
            if (IsUpdating || !im.Imos.OscillographyStartEnabled || (_hdrViewModel.ElectricalEquipments.IsEmpty() &&
                e.ColumnIndex != ImosesColumnIndexOfSignalType && e.ColumnIndex != ImosesColumnIndexOfNormalState))
                return;

            // The signal-type column has no case because its value changes through the combo and
            // DGVImosToHdr_MatrixCellValueChanged.
            switch (e.ColumnIndex)
            {
                case ImosesColumnIndexOfIsUDirectMax:
                    if (!im.IsUDirectMaxEnabled) break;
                    im.IsUDirectMax = !im.IsUDirectMax;
                    break;
                case ImosesColumnIndexOfIsUDirectMin:
                    if (!im.IsUDirectMinEnabled) break;
                    im.IsUDirectMin = !im.IsUDirectMin;
                    break;
                case ImosesColumnIndexOfIsUReverseMax:
                    if (!im.IsUReverseMaxEnabled) break;
                    im.IsUReverseMax = !im.IsUReverseMax;
                    break;
                case ImosesColumnIndexOfIsUReverseMin:
                    if (!im.IsUReverseMinEnabled) break;
                    im.IsUReverseMin = !im.IsUReverseMin;
                    break;
                case ImosesColumnIndexOfIsThreeUZeroMax:
                    if (!im.IsThreeUZeroMaxEnabled) break;
                    im.IsThreeUZeroMax = !im.IsThreeUZeroMax;
                    break;
                case ImosesColumnIndexOfIsThreeUZeroMin:
                    if (!im.IsThreeUZeroMinEnabled) break;
                    im.IsThreeUZeroMin = !im.IsThreeUZeroMin;
                    break;
                case ImosesColumnIndexOfIsIDirectMax:
                    if (!im.IsIDirectMaxEnabled) break;
                    im.IsIDirectMax = !im.IsIDirectMax;
                    break;
                case ImosesColumnIndexOfIsIDirectMin:
                    if (!im.IsIDirectMinEnabled) break;
                    im.IsIDirectMin = !im.IsIDirectMin;
                    break;
                case ImosesColumnIndexOfIsIReverseMax:
                    if (!im.IsIReverseMaxEnabled) break;
                    im.IsIReverseMax = !im.IsIReverseMax;
                    break;
                case ImosesColumnIndexOfIsIReverseMin:
                    if (!im.IsIReverseMinEnabled) break;
                    im.IsIReverseMin = !im.IsIReverseMin;
                    break;
                case ImosesColumnIndexOfIsThreeIZeroMax:
                    if (!im.IsThreeIZeroMaxEnabled) break;
                    im.IsThreeIZeroMax = !im.IsThreeIZeroMax;
                    break;
                case ImosesColumnIndexOfIsThreeIZeroMin:
                    if (!im.IsThreeIZeroMinEnabled) break;
                    im.IsThreeIZeroMin = !im.IsThreeIZeroMin;
                    break;
                case ImosesColumnIndexOfIsFDirectMax:
                    if (!im.IsFDirectMaxEnabled) break;
                    im.IsFDirectMax = !im.IsFDirectMax;
                    break;
                case ImosesColumnIndexOfIsFDirectMin:
                    if (!im.IsFDirectMinEnabled) break;
                    im.IsFDirectMin = !im.IsFDirectMin;
                    break;
                case ImosesColumnIndexOfActuationReturn:
                    if (!im.ActuationReturnEnabled) break;
                    im.ActuationReturn = !im.ActuationReturn;
                    break;
                case ImosesColumnIndexOfSwitchOn:
                    if (!im.SwitchOnEnabled) break;
                    im.SwitchOn = !im.SwitchOn;
                    break;
                case ImosesColumnIndexOfSwitchPhaseAOn:
                    if (!im.SwitchPhaseAOnEnabled) break;
                    im.SwitchPhaseAOn = !im.SwitchPhaseAOn;
                    break;
                case ImosesColumnIndexOfSwitchPhaseBOn:
                    if (!im.SwitchPhaseBOnEnabled) break;
                    im.SwitchPhaseBOn = !im.SwitchPhaseBOn;
                    break;
                case ImosesColumnIndexOfSwitchPhaseCOn:
                    if (!im.SwitchPhaseCOnEnabled) break;
                    im.SwitchPhaseCOn = !im.SwitchPhaseCOn;
                    break;
                case ImosesColumnIndexOfSwitchOff:
                    if (!im.SwitchOffEnabled) break;
                    im.SwitchOff = !im.SwitchOff;
                    break;
                case ImosesColumnIndexOfSwitchPhaseAOff:
                    if (!im.SwitchPhaseAOffEnabled) break;
                    im.SwitchPhaseAOff = !im.SwitchPhaseAOff;
                    break;
                case ImosesColumnIndexOfSwitchPhaseBOff:
                    if (!im.SwitchPhaseBOffEnabled) break;
                    im.SwitchPhaseBOff = !im.SwitchPhaseBOff;
                    break;
                case ImosesColumnIndexOfSwitchPhaseCOff:
                    if (!im.SwitchPhaseCOffEnabled) break;
                    im.SwitchPhaseCOff = !im.SwitchPhaseCOff;
                    break;
                case ImosesColumnIndexOfManualStart:
                    if (!im.ManualStartEnabled) break;
                    im.ManualStart = !im.ManualStart;
                    break;
                case ImosesColumnIndexOfNormalState:
                    if (!im.NormalStateEnabled) break;
                    im.NormalState = !im.NormalState;
                    break;
            }
        }

        /// <summary>
        /// Selecting a row in the equipment grid makes that equipment current. The guards drop
        /// header clicks (row or column -1) and rows beyond the bound list.
        /// </summary>
        private void dgvElectricalEquipments_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The assignment happens only when the selection really changes, so clicking the
            // current row again does not rebuild the chain and imos grids.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < _hdrViewModel.ElectricalEquipments.Count)
                if (_hdrViewModel.SelectedEquipment != _hdrViewModel.ElectricalEquipments[e.RowIndex])
                    _hdrViewModel.SelectedEquipment = _hdrViewModel.ElectricalEquipments[e.RowIndex];
        }

        /// <summary>
        /// Writes the chain picked in the combo column back to the selected equipment's chain
        /// setting for that row. The check accepts only rows 0 to 3.
        /// </summary>
        private void dgvChains_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv;
            if (e.ColumnIndex == 1 && (dgv = sender as DataGridView) != null && e.RowIndex.In(0, 1, 2, 3))
            {
                int index;
                var equipment = _hdrViewModel.SelectedEquipment;
                // Each combo value is a chain Index written as an invariant string by
                // UpdateChains. For example, "2" selects the chain whose Index is 2, while the
                // empty "not selected" entry fails to parse and clears the choice.
                if (int.TryParse((string)dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, out index))
                {
                    equipment.ChainsSettings[e.RowIndex].SelectedChain =
                        equipment.ChainsSettings[e.RowIndex].DataSourceChains.FirstOrDefault(c => c.Index == index);
                }
                else
                {
                    equipment.ChainsSettings[e.RowIndex].SelectedChain = null;
                }
            }
        }

        /// <summary>
        /// Writes the imos picked in the combo column back to the selected equipment's setting for
        /// that row. The check accepts only rows 0 to 4.
        /// </summary>
        private void dgvImoses_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv;
            if (e.ColumnIndex == 1 && (dgv = sender as DataGridView) != null && e.RowIndex >= 0 &&
                e.RowIndex.In(0, 1, 2, 3, 4))
            {
                int index;
                var equipment = _hdrViewModel.SelectedEquipment;
                if (equipment == null) return;

                // As with chains, the value is an imos Index as an invariant string, and the empty
                // "not selected" entry fails to parse and clears the selection.
                if (int.TryParse((string)dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, out index))
                {
                    equipment.ImosesApvSettings[e.RowIndex].SelectedImos = equipment.ImosesApvSettings[e.RowIndex].DataSourceImoses.FirstOrDefault(i => i.Index == index);
                    // Rebuilding the lists after a pick removes that imos from the options of the
                    // other non-last rows (see UpdateImoses).
                    UpdateImoses(equipment);
                }
                else
                {
                    equipment.ImosesApvSettings[e.RowIndex].SelectedImos = null;
                }
            }
        }

        private void dgvElectricalEquipments_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Greys matrix cells that cannot be edited. It uses the same rules as the click handler,
        /// so a grey cell never toggles.
        /// </summary>
        private void dGVImosToHdr_MatrixCellFormatting(object sender, MatrixCellFormattingEventArgs e)
        {
            // Only rows below the header (-1) are skipped, so the header row can still be greyed
            // when there are no equipments.
            if (e.RowIndex < ImosesRowIndexOfHeader || IsUpdating) return;

            // With no equipments, every column except signal type and normal state is greyed,
            // matching the columns the click handler refuses.
            if (_hdrViewModel.ElectricalEquipments.IsEmpty() && (e.ColumnIndex != ImosesColumnIndexOfSignalType) && (e.ColumnIndex != ImosesColumnIndexOfNormalState))
            {
                e.CellStyle.BackColor = SystemColors.Control;
            }
            else if (e.RowIndex >= 0 && e.RowIndex < _hdrViewModel.EquipmentImosSettingViewModels.Count)
            {
                var im = _hdrViewModel.EquipmentImosSettingViewModels[e.RowIndex];

                // An imos with oscillography start disabled has every cell greyed, including the
                // signal-type combo.
                if (!im.Imos.OscillographyStartEnabled)
                {
                    e.CellStyle.BackColor = SystemColors.Control;
                    return;
                }

                var isEnabled = true;

                switch (e.ColumnIndex)
                {
                    case ImosesColumnIndexOfIsUDirectMax:
                        isEnabled = im.IsUDirectMaxEnabled;
                        break;
                    case ImosesColumnIndexOfIsUDirectMin:
                        isEnabled = im.IsUDirectMinEnabled;
                        break;
                    case ImosesColumnIndexOfIsUReverseMax:
                        isEnabled = im.IsUReverseMaxEnabled;
                        break;
                    case ImosesColumnIndexOfIsUReverseMin:
                        isEnabled = im.IsUReverseMinEnabled;
                        break;
                    case ImosesColumnIndexOfIsThreeUZeroMax:
                        isEnabled = im.IsThreeUZeroMaxEnabled;
                        break;
                    case ImosesColumnIndexOfIsThreeUZeroMin:
                        isEnabled = im.IsThreeUZeroMinEnabled;
                        break;
                    case ImosesColumnIndexOfIsIDirectMax:
                        isEnabled = im.IsIDirectMaxEnabled;
                        break;
                    case ImosesColumnIndexOfIsIDirectMin:
                        isEnabled = im.IsIDirectMinEnabled;
                        break;
                    case ImosesColumnIndexOfIsIReverseMax:
                        isEnabled = im.IsIReverseMaxEnabled;
                        break;
                    case ImosesColumnIndexOfIsIReverseMin:
                        isEnabled = im.IsIReverseMinEnabled;
                        break;
                    case ImosesColumnIndexOfIsThreeIZeroMax:
                        isEnabled = im.IsThreeIZeroMaxEnabled;
                        break;
                    case ImosesColumnIndexOfIsThreeIZeroMin:
                        isEnabled = im.IsThreeIZeroMinEnabled;
                        break;
                    case ImosesColumnIndexOfIsFDirectMax:
                        isEnabled = im.IsFDirectMaxEnabled;
                        break;
                    case ImosesColumnIndexOfIsFDirectMin:
                        isEnabled = im.IsFDirectMinEnabled;
                        break;
                    case ImosesColumnIndexOfActuationReturn:
                        isEnabled = im.ActuationReturnEnabled;
                        break;
                    case ImosesColumnIndexOfSwitchOn:
                        isEnabled = im.SwitchOnEnabled;
                        break;
                    case ImosesColumnIndexOfSwitchPhaseAOn:
                        isEnabled = im.SwitchPhaseAOnEnabled;
                        break;
                    case ImosesColumnIndexOfSwitchPhaseBOn:
                        isEnabled = im.SwitchPhaseBOnEnabled;
                        break;
                    case ImosesColumnIndexOfSwitchPhaseCOn:
                        isEnabled = im.SwitchPhaseCOnEnabled;
                        break;
                    case ImosesColumnIndexOfSwitchOff:
                        isEnabled = im.SwitchOffEnabled;
                        break;
                    case ImosesColumnIndexOfSwitchPhaseAOff:
                        isEnabled = im.SwitchPhaseAOffEnabled;
                        break;
                    case ImosesColumnIndexOfSwitchPhaseBOff:
                        isEnabled = im.SwitchPhaseBOffEnabled;
                        break;
                    case ImosesColumnIndexOfSwitchPhaseCOff:
                        isEnabled = im.SwitchPhaseCOffEnabled;
                        break;
                    case ImosesColumnIndexOfManualStart:
                        isEnabled = im.ManualStartEnabled;
                        break;
                    case ImosesColumnIndexOfNormalState:
                        isEnabled = im.NormalStateEnabled;
                        break;
                }

                // Columns with no case (the signal-type column) keep isEnabled true and their
                // normal colour.
                if (!isEnabled)
                {
                    e.CellStyle.BackColor = SystemColors.Control;
                }
            }
        }

        /// <summary>
        /// Action Update handlers set Enabled for the bound toolbar buttons. Each one does nothing
        /// until a configuration is loaded.
        /// </summary>
        private void actAdd_Update(object sender, EventArgs e)
        {
            Action action;
            if (CZGConfig == null || (action = sender as Action) == null) return;
            // Adding is allowed while fewer than 10 equipments exist; the limit is the value 10
            // held by ImosesColumnIndexOfIsThreeIZeroMax. For example, 9 items enable Add and 10
            // disable it.
            action.Enabled = _hdrViewModel.ElectricalEquipments.Count < ImosesColumnIndexOfIsThreeIZeroMax;
        }

        private void actDelete_Update(object sender, EventArgs e)
        {
            Action action;
            if (CZGConfig == null || (action = sender as Action) == null) return;
            action.Enabled = HasSelectedItem;
        }

        /// <summary>
        /// Equipment Index is 1-based (RefreshSelection uses Index - 1 as the grid row), so Index
        /// greater than 1 means the item is not first.
        /// </summary>
        private void actUp_Update(object sender, EventArgs e)
        {
            Action action;
            if (CZGConfig == null || (action = sender as Action) == null) return;
            action.Enabled = HasSelectedItem && _hdrViewModel.ElectricalEquipments.Count > 1 &&
                             _hdrViewModel.SelectedEquipment.Index > 1;
        }

        private void actDown_Update(object sender, EventArgs e)
        {
            Action action;
            if (CZGConfig == null || (action = sender as Action) == null) return;

            // The null-conditional gives null for an empty list, but HasSelectedItem and the count
            // check have already disabled the action in that case. For Index values 1 to 3,
            // selecting 3 disables Down.
            var lastIndex = _hdrViewModel.ElectricalEquipments.LastOrDefault()?.Index;
            action.Enabled = HasSelectedItem && _hdrViewModel.ElectricalEquipments.Count > 1 &&
                             _hdrViewModel.SelectedEquipment.Index != lastIndex;
        }

        /// <summary>
        /// After the first equipment is created, row 0 is selected so the chain and imos grids get
        /// something to show.
        /// </summary>
        private void actAdd_Execute(object sender, EventArgs e)
        {
            _hdrViewModel.CreateNew();
            if (_hdrViewModel.ElectricalEquipments.Count == 1) SelectEquipment(0);
        }

        /// <summary>
        /// After a delete, the first remaining equipment becomes selected. When none remain, both
        /// per-equipment grids are unbound.
        /// </summary>
        private void actDelete_Execute(object sender, EventArgs e)
        {
            _hdrViewModel.DeleteSelection();
            if (_hdrViewModel.ElectricalEquipments.Any()) SelectEquipment(0);
            else
                dgvChains.DataSource = dgvImoses.DataSource = null;
        }

        /// <summary>
        /// After the swap, the selected equipment has a new Index, and RefreshSelection moves the
        /// grid highlight to its row.
        /// </summary>
        private void actUp_Execute(object sender, EventArgs e)
        {
            _hdrViewModel.SwapWithPrevious();
            RefreshSelection();
        }

        private void actDown_Execute(object sender, EventArgs e)
        {
            _hdrViewModel.SwapWithNext();
            RefreshSelection();
        }

        /// <summary>
        /// Arrow keys move the selection, and SelectEquipment updates the view model along with the
        /// highlighted row. Grids with at most one row are skipped because there is nowhere to
        /// move.
        /// </summary>
        private void dgvElectricalEquipments_KeyDown(object sender, KeyEventArgs e)
        {
            if (dgvElectricalEquipments.Rows.Count <= 1) return;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // The check keeps the target inside the grid. For example, with 3 rows and row
                    // 0 selected, Up does nothing, while Down selects row 1.
                    if (dgvElectricalEquipments.SelectedRows[0].Index > 0 &&
                        dgvElectricalEquipments.SelectedRows[0].Index < dgvElectricalEquipments.Rows.Count)
                        SelectEquipment(dgvElectricalEquipments.SelectedRows[0].Index - 1);
                    break;
                case Keys.Down:
                    if (dgvElectricalEquipments.SelectedRows[0].Index >= 0 &&
                        dgvElectricalEquipments.SelectedRows[0].Index < dgvElectricalEquipments.Rows.Count - 1)
                        SelectEquipment(dgvElectricalEquipments.SelectedRows[0].Index + 1);
                    break;
            }
        }


        /// <summary>
        /// Selects both the grid row and the matching equipment so the two stay in step.
        /// </summary>
        private void SelectEquipment(int index)
        {
            // An empty list makes every index out of range, so the method returns without touching
            // the grid.
            if (((index < 0 || index >= _hdrViewModel.ElectricalEquipments.Count)) &&
                _hdrViewModel.ElectricalEquipments.IsEmpty())
                return;
            dgvElectricalEquipments.Rows[index].Selected = true;
            _hdrViewModel.SelectedEquipment = _hdrViewModel.ElectricalEquipments[index];
        }

        /// <summary>
        /// Highlights the grid row of the selected equipment after a reorder. Index is 1-based, so
        /// Index 2 maps to row 1.
        /// </summary>
        private void RefreshSelection()
        {
            if (_hdrViewModel.SelectedEquipment == null) return;
            // Clearing first leaves a single highlighted row even if the grid's selection mode
            // would allow more.
            dgvElectricalEquipments.ClearSelection();
            dgvElectricalEquipments.Rows[_hdrViewModel.SelectedEquipment.Index - 1].Selected = true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Rebuilds the matrix rows from EquipmentImosSettingViewModels so matrix row i matches
        /// item i.
        /// </summary>
        private void RefreshImosRows()
        {
            // Removing from the end down to raw row 1 keeps raw row 0, the frozen row, and avoids
            // index shifts while deleting.
            for (int i = dGVImosToHdr.DataGridView.Rows.Count - 1; i >= 1; i--) dGVImosToHdr.DataGridView.Rows.RemoveAt(i);

            foreach (var im in _hdrViewModel.EquipmentImosSettingViewModels) dGVImosToHdr.AddMatrixRow(im.Name);
        }

        /// <summary>
        /// Refreshes the selected equipment's chain settings, binds them and fills each row's combo
        /// with that setting's candidate chains plus a leading "not selected" entry.
        /// </summary>
        private void UpdateChains(HdrElectricalEquipmentViewModel selectedEquipment)
        {
            if (selectedEquipment == null) return;

            selectedEquipment.RefreshChains();

            dgvChains.DataSource = selectedEquipment.ChainsSettings;
            for (int i = 0; i < dgvChains.Rows.Count; i++)
            {
                // Each row has its own list, so DisplayMember, ValueMember and DataSource are set
                // per cell rather than on the column.
                var cellChain = (DataGridViewComboBoxCell)dgvChains.Rows[i].Cells["clmnThreePhaseChain"];
                cellChain.DisplayMember = "Name";
                cellChain.ValueMember = "Value";

                // The cast requires every chain setting of the equipment to be a
                // ChainApvViewModel.
                var chainViewModel = (ChainApvViewModel)selectedEquipment.ChainsSettings[i];

                // The two zero-sequence setting types get fuller labels. For example, a chain with
                // Index 0, group "G" and name "A" reads "1: G A", while other types show only the
                // group name. In both cases the stored value is "0".
                var isZeroChain =
                    chainViewModel.ApvSettingType == ApvSettingType.ServiceBreakoutThreePhaseShortCircuitZero ||
                    chainViewModel.ApvSettingType ==
                    ApvSettingType.ServiceBreakoutThreePhaseShortCircuitTransferFromLineZero;

                var dataSource = chainViewModel.DataSourceChains.Select(c =>
                {
                    var enumItem = new EnumWithValue();
                    enumItem.Name = isZeroChain
                        ? $"{c.Index + 1}: {c.ChainGroup.Name + " " + c.Name}"
                        : c.ChainGroup.Name;
                    enumItem.Value = c.Index.ToString(CultureInfo.InvariantCulture);
                    return enumItem;
                }).ToList();

                // The empty-valued first entry lets the user clear the choice; the value-changed
                // handler turns it into a null chain.
                dataSource.Insert(0, new EnumWithValue { Name = Resources.EnumSignalTypeName_NotSelected, Value = string.Empty });

                cellChain.DataSource = dataSource;
                var chainValues = dataSource.Select(e => e.Value).ToArray();
                // A value missing from the cell's list would raise DataError, so a stored index
                // that is not among the candidates is shown as "not selected".
                cellChain.Value = chainValues.Contains(chainViewModel.SelectedChainIndex)
                    ? chainViewModel.SelectedChainIndex
                    : string.Empty;
            }
        }

        /// <summary>
        /// Binds the selected equipment's imos settings and gives each row a combo list of
        /// candidate imoses. For every row except the last, imoses already picked in the other
        /// non-last rows are left out.
        /// </summary>
        private void UpdateImoses(HdrElectricalEquipmentViewModel selectedEquipment)
        {
            if (selectedEquipment == null) return;

            dgvImoses.DataSource = selectedEquipment.ImosesApvSettings;

            for (var i = 0; i < dgvImoses.Rows.Count; i++)
            {
                var cellImos = (DataGridViewComboBoxCell)dgvImoses.Rows[i].Cells["clmnLogicalSignal"];
                cellImos.DisplayMember = "Name";
                cellImos.ValueMember = "Value";
                // Labels come from each imos's ToString, and values are Index strings that
                // dgvImoses_CellValueChanged parses back to find the imos.
                var dataSource = new List<EnumWithValue>();
                dataSource.AddRange(selectedEquipment.ImosesApvSettings[i].DataSourceImoses.Select((imos) => new EnumWithValue()
                {
                    Name = imos.ToString(),
                    Value = imos.Index.ToString(CultureInfo.InvariantCulture)
                }));

                dataSource.Insert(0, new EnumWithValue { Name = Resources.EnumSignalTypeName_NotSelected, Value = string.Empty });

                cellImos.Value = selectedEquipment.ImosesApvSettings[i].SelectedImosIndex;

                // The last row keeps the full list, and its choice is not removed from the others.
                if (i < dgvImoses.Rows.Count - 1)
                {
                    // These are the indices picked in other non-last rows. For example, if row 0
                    // holds "3" and row 1 holds "5", row 0's list drops "5" and keeps its own "3",
                    // while row 1's list drops "3".
                    var selectedImosOfCurrentApv = selectedEquipment.ImosesApvSettings
                        .Where(im => !im.Equals(selectedEquipment.ImosesApvSettings.Last()) &&
                                     !string.IsNullOrEmpty(im.SelectedImosIndex) &&
                                     im.SelectedImosIndex != selectedEquipment.ImosesApvSettings[i].SelectedImosIndex)
                        .Select(im => im.SelectedImosIndex);

                    // FirstOrDefault finds the entry whose value matches. If none matches, Remove
                    // gets null and the list stays as it was.
                    selectedImosOfCurrentApv.Each(imos => dataSource.Remove(dataSource.FirstOrDefault(v => v.Value.Equals(imos))));
                }

                // The list is assigned only after filtering, so the combo shows the reduced set of
                // candidates.
                cellImos.DataSource = dataSource;
            }
        }

        #endregion

    }
}
