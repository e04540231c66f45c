/*
 * A WinForms view that edits one configuration's list of electrical equipment, the analog chains
 * of the selected equipment, and a matrix mapping each IMOS setting row to seven category flags
 * plus a signal type. Every grid reads and writes one InfConfigurationViewModel, which
 * OnInitalizing creates and OnUpdatingView reloads from CZGConfig, so every handler assumes
 * OnInitalizing has already run. Selecting equipment, whether by click, keyboard or toolbar, ends
 * in setting SelectedEquipment; the handler attached in OnInitalizing then rebinds the chain grid.
 * In the matrix, clicks toggle flags and swap the signal-type drop-down list, painting redraws
 * ticks and restores that list, and formatting greys cells that are disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.Comtrade;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.LZG2;
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.Comtrade.ViewModels.Inf;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
  public sealed class InfView2 : CzgDocumentView2
  {
    /// <summary>
    /// Matrix coordinates differ from raw grid coordinates. The matrix events count flag columns
    /// from 0 to 6 and the signal type column as 7, and they count data rows from 0, with -1 as the
    /// header. The underlying DataGridView has one extra leading column (column 0, which holds the
    /// row name and tooltip) and one extra leading row, so matrix (r, c) is grid (r + 1, c + 1).
    /// </summary>
    const int SignalsRowIndexOfHeader = -1;
    const int SignalsColumnIndexOfIsRelayProtection = 0;
    const int SignalsColumnIndexOfIsEmergencyAutomation = 1;
    const int SignalsColumnIndexOfIsNetworkAutomation = 2;
    const int SignalsColumnIndexOfIsTechnicalAutomation = 3;
    const int SignalsColumnIndexOfIsSopt = 4;
    const int SignalsColumnIndexOfIsAutoRas = 5;
    const int SignalsColumnIndexOfIsOmp = 6;
    const int SignalsColumnIndexOfSignalType = 7;
    /// <summary>
    /// Raw grid column of the signal-type combo, which is the matrix column
    /// SignalsColumnIndexOfSignalType plus one.
    /// </summary>
    const int CellColumnIndexOfSignalType = 8;

    /// <summary>
    /// Columns of dgvChains, counted in the designer's order: number, chain name, dispatch name,
    /// chain type, chain selection combo.
    /// </summary>
    const int ColumnIndexOfDispatchName = 2;
    const int ColumnIndexOfAnalogSetting = 4;

    const int RowCurrentTransformerIndex = 0;
    const int RowVoltageTransformerIndex = 2;

    /// <summary>
    /// Columns of dgvElectricalEquipments, in the designer's order. Column 0 is the read-only Index
    /// column.
    /// </summary>
    const int ColumnIndexOfEquipmentName = 1;
    const int ColumnIndexOfEquipmentDispatchName = 2;
    const int ColumnIndexOfShortName = 3;
    const int ColumnIndexOfVoltageClass = 4;
    const int ColumnIndexOfEquipmentType = 5;

    /// <summary>
    /// Drop-down widths in pixels for the signal-type combo, one for each list that
    /// UpdateComboBoxDataSource can assign.
    /// </summary>
    const int TechAutoDropDownWidth = 570;
    const int SoptTypeDropDownWidth = 207;
    const int DefaultDropDownWidth = 370;

    /// <summary>
    /// The single source of state for all three grids. It stays null until OnInitalizing, so any
    /// handler that fires earlier would throw.
    /// </summary>
    private InfConfigurationViewModel _infViewModel;

    public InfView2()
    {
      InitializeComponent();
      Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dGVImosToInf, true);
    }
    private bool HasSelectedItem { get { return _infViewModel.SelectedEquipment != null; } }

    #region - Открытие/закрытие -

    /// <summary>
    /// Builds the view model, binds the equipment grid and lays out the matrix columns. All of this
    /// runs inside BeginUpdate/EndUpdate, so the matrix is not redrawn halfway through setup. The
    /// matrix handlers are attached only afterwards.
    /// </summary>
    protected override void OnInitalizing()
    {
      base.OnInitalizing();

      dGVImosToInf.BeginUpdate();
      try
      {
        _infViewModel = new InfConfigurationViewModel(false, CzgCommandManager);
        _infViewModel.Update(CZGConfig);

        // When the selection changes, the matrix is repainted, because its ticks and greyed cells
        // depend on the selection, and the chain grid is rebound to the new equipment's chains.
        _infViewModel.AfterSelectedEquipmentChanged += (s, e) =>
        {
          dGVImosToInf.Refresh();

          UpdateChains(e.EquipmentViewModel as InfElectricalEquipmentViewModel);
          dgvChains.Refresh();
        };

        dgvChains.AutoGenerateColumns = false;
        dgvElectricalEquipments.AutoGenerateColumns = false;

        dgvElectricalEquipments.DataSource = _infViewModel.ElectricalEquipments;

        // The seven headers are set at positions 0 to 6, matching the SignalsColumnIndexOf
        // constants. Reordering them here without changing the constants would make clicks toggle
        // the wrong flag.
        dGVImosToInf.MatrixColumnsCount = 7;
        dGVImosToInf.SetMatrixColumnHeader(0, Comtrade.Properties.Resources.HeaderOfRelayProtection, 0);
        dGVImosToInf.SetMatrixColumnHeader(1, Comtrade.Properties.Resources.HeaderOfEmergencyAutomation, 0);
        dGVImosToInf.SetMatrixColumnHeader(2, Comtrade.Properties.Resources.HeaderOfNetworkAutomation, 0);
        dGVImosToInf.SetMatrixColumnHeader(3, Comtrade.Properties.Resources.HeaderOfTechnicalAutomation, 0);
        dGVImosToInf.SetMatrixColumnHeader(4, Comtrade.Properties.Resources.HeaderOfSopt, 0);
        dGVImosToInf.SetMatrixColumnHeader(5, Comtrade.Properties.Resources.HeaderOfAutoRas, 0);
        dGVImosToInf.SetMatrixColumnHeader(6, Comtrade.Properties.Resources.HeaderOfOmp, 0);

        // The combo column is added after the seven flag columns, so it becomes matrix column 7
        // and raw grid column 8. It starts with the default list. Rows whose category needs
        // another list get it per cell later.
        var comboBoxColumn = dGVImosToInf.AddComboBoxColumn(Comtrade.Properties.Resources.HeaderOfSignalType);
        comboBoxColumn.DataSource = Comtrade.ViewModels.Inf.EquipmentImosSettingViewModel.DefaultSignalTypes;
        comboBoxColumn.DisplayMember = "Name";
        comboBoxColumn.ValueMember = "Value";
        comboBoxColumn.ReadOnly = false;

        comboBoxColumn.DropDownWidth = DefaultDropDownWidth;

        dGVImosToInf.DataGridView.ReadOnly = false;

        // For the equipment type combo, the stored value is the display name itself.
        // dgvElectricalEquipments_CellValueChanged therefore maps that name back to an
        // EquipmentType.
        ColumnEquipmentType.DataSource = Comtrade.ViewModels.Inf.InfElectricalEquipmentViewModel.EquipmentTypeDataSource;
        ColumnEquipmentType.ValueMember = ColumnEquipmentType.DisplayMember = "Name";
        ColumnEquipmentType.ReadOnly = false;

        if (dGVImosToInf.DataGridView.Rows.Count > 0) dGVImosToInf.DataGridView.Rows[0].Frozen = true;
      }
      finally
      {
        dGVImosToInf.EndUpdate();
      }

      // The handler is removed before it is added, so running initialization again leaves exactly
      // one subscription.
      dGVImosToInf.MatrixCellValueChanged -= DgvImosToInfMatrixCellValueChanged;
      dGVImosToInf.MatrixCellValueChanged += DgvImosToInfMatrixCellValueChanged;

      dGVImosToInf.MatrixCellClick -= DGvImosToInfMatrixCellClick;
      dGVImosToInf.MatrixCellClick += DGvImosToInfMatrixCellClick;

      // This sets tooltips on the name column (raw column 0). Raw row 0 is skipped, and raw row N
      // reads setting N - 1, which follows the one-row offset kept by RefreshImosRows.
      dGVImosToInf.DataGridView.CellFormatting += (sender, args) =>
      {
        if (args.ColumnIndex == 0 && args.RowIndex > 0)
        {
          var imosSetting = _infViewModel.EquipmentImosSettingViewModels[args.RowIndex - 1];
          var cell = dGVImosToInf.DataGridView.Rows[args.RowIndex].Cells[args.ColumnIndex];
          cell.ToolTipText = imosSetting.TooltipText;
        }
      };
    }
    /// <summary>
    /// Reloads everything from CZGConfig in order: equipment list, chain grid, then IMOS settings
    /// and matrix rows. The selection is always reset to the first equipment, or to null when the
    /// list is empty. The view model is rebuilt before its rows are recreated, so the matrix row
    /// count matches EquipmentImosSettingViewModels.
    /// </summary>
    protected override void OnUpdatingView()
    {
      _infViewModel.RefreshEquipments(CZGConfig);

      dgvElectricalEquipments.DataSource = _infViewModel.ElectricalEquipments;

      if (_infViewModel.SelectedEquipment != null && _infViewModel.ElectricalEquipments.Any())
        UpdateChains(_infViewModel.SelectedEquipment);
      else
        dgvChains.DataSource = null;

      dGVImosToInf.BeginUpdate();
      try
      {
        _infViewModel.UpdateImosSettings();

        RefreshImosRows();
      }
      finally
      {
        dGVImosToInf.EndUpdate();
      }

      _infViewModel.SelectedEquipment = _infViewModel.ElectricalEquipments.FirstOrDefault();

      dGVImosToInf.Refresh();
      dgvChains.Refresh();
      dgvElectricalEquipments.Refresh();
    }

    #endregion

    #region - Редактирование представления -

    /// <summary>
    /// An empty DataError handler suppresses the default DataGridView error dialog. Combo values
    /// that are missing from a cell's list are then silently ignored.
    /// </summary>
    private void dgvChains_DataError(object sender, DataGridViewDataErrorEventArgs e) { }

    /// <summary>
    /// Runs for every matrix cell paint. Ticked flag cells get a drawn check mark and also reset
    /// the row's combo list to that flag's category. For example, a ticked technical-automation
    /// cell switches the combo to TechAutoSignalTypes at width 570. Header rows are skipped, and so
    /// is all painting while the base view reports IsUpdating.
    /// </summary>
    private void dGVImosToHdr_MatrixCellContentPainting(object sender, MatrixCellContentPaintingEventArgs e)
    {
      if (e.RowIndex < 0 || IsUpdating) return;

      var needChecked = false;
      var imosViewModel = _infViewModel.EquipmentImosSettingViewModels[e.RowIndex];
      var comboboxCell = GetComboBoxCell(sender, e.RowIndex);
      var comboBoxDataSourceType = DataSourceType.Default;
      switch (e.ColumnIndex)
      {
        case SignalsColumnIndexOfIsRelayProtection:
          needChecked = imosViewModel.IsRelayProtection;
          comboBoxDataSourceType = DataSourceType.Default;
          break;
        case SignalsColumnIndexOfIsEmergencyAutomation:
          needChecked = imosViewModel.IsEmergencyAutomation;
          comboBoxDataSourceType = DataSourceType.Default;
          break;
        case SignalsColumnIndexOfIsNetworkAutomation:
          needChecked = imosViewModel.IsNetworkAutomation;
          comboBoxDataSourceType = DataSourceType.Default;
          break;
        case SignalsColumnIndexOfIsAutoRas:
          needChecked = imosViewModel.IsAutoRas;
          comboBoxDataSourceType = DataSourceType.Default;
          break;
        case SignalsColumnIndexOfIsOmp:
          needChecked = imosViewModel.IsOmp;
          comboBoxDataSourceType = DataSourceType.Default;
          break;
        case SignalsColumnIndexOfIsTechnicalAutomation:
          needChecked = imosViewModel.IsTechnicalAutomation;
          comboBoxDataSourceType = DataSourceType.TechAutomation;
          break;
        case SignalsColumnIndexOfIsSopt:
          needChecked = imosViewModel.IsSopt;
          comboBoxDataSourceType = DataSourceType.Sopt;
          break;
      }
      if (needChecked)
      {
        DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
        UpdateComboBoxDataSource(e.RowIndex, comboboxCell, comboBoxDataSourceType);
      }
      // When the combo column itself paints, it is re-synced to the view model's signal type. 0 is
      // written when the stored type has no value.
      if (e.ColumnIndex == SignalsColumnIndexOfSignalType)
      {
        dGVImosToInf.SetComboBoxValue(imosViewModel.SignalType.Value.GetValueOrDefault(), e.RowIndex);
      }
    }

    /// <summary>
    /// Here the raw grid coordinates arrive, so ColumnIndex - 1 == 7 picks the combo at raw column
    /// 8, and RowIndex - 1 picks the setting. The new cell value is looked up in whatever list the
    /// cell currently holds. If no entry matches, SignalType becomes null.
    /// </summary>
    private void DgvImosToInfMatrixCellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      //Обработка выбора при нажатии на один из Combobox
      if (e.ColumnIndex - 1 == SignalsColumnIndexOfSignalType && sender is DataGridViewMatrix dgvMatrix)
      {
        var imosViewModel = _infViewModel.EquipmentImosSettingViewModels[e.RowIndex - 1];

        if (!imosViewModel.Imos.OscillographyStartEnabled) return;

        if (dgvMatrix.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] is
            DataGridViewComboBoxCell comboboxCell &&
            comboboxCell.DataSource is IEnumerable<NameValueViewModel> dataSource)
        {
          imosViewModel.SignalType = dataSource.FirstOrDefault(s =>
              s.Value == (byte)dgvMatrix.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
        }
      }
    }
    /// <summary>
    /// Toggles one category flag when its matrix cell is clicked. Nothing happens for rows with
    /// oscillography start disabled, or for flag columns while there is no equipment. The
    /// &amp;&amp; binds tighter than ||, so an empty list still lets signal-type column clicks
    /// through, though the switch has no case for that column.
    /// </summary>
    private void DGvImosToInfMatrixCellClick(object sender, MatrixCellClickEventArgs e)
    {
      if (IsUpdating) return;

      var imosViewModel = _infViewModel.EquipmentImosSettingViewModels[e.RowIndex];
      if (!imosViewModel.Imos.OscillographyStartEnabled ||
          _infViewModel.ElectricalEquipments.IsEmpty() && e.ColumnIndex != SignalsColumnIndexOfSignalType) return;

      var comboboxCell = GetComboBoxCell(sender, e.RowIndex);
      switch (e.ColumnIndex)
      {
        case SignalsColumnIndexOfIsRelayProtection:
          if (!imosViewModel.IsRelayProtectionEnabled) return;
          imosViewModel.IsRelayProtection = !imosViewModel.IsRelayProtection;
          // Each toggle, on or off, swaps the combo to the category's list and resets its value to
          // 0. Any previously chosen signal type in that row is discarded.
          UpdateComboBoxAndReset(e.RowIndex, comboboxCell, DataSourceType.Default);
          break;
        case SignalsColumnIndexOfIsEmergencyAutomation:
          if (!imosViewModel.IsEmergencyAutomationEnabled) return;
          imosViewModel.IsEmergencyAutomation = !imosViewModel.IsEmergencyAutomation;
          UpdateComboBoxAndReset(e.RowIndex, comboboxCell, DataSourceType.Default);
          break;
        case SignalsColumnIndexOfIsNetworkAutomation:
          if (!imosViewModel.IsNetworkAutomationEnabled) return;
          imosViewModel.IsNetworkAutomation = !imosViewModel.IsNetworkAutomation;
          UpdateComboBoxAndReset(e.RowIndex, comboboxCell, DataSourceType.Default);
          break;
        case SignalsColumnIndexOfIsAutoRas:
          if (!imosViewModel.IsAutoRasEnabled) return;
          imosViewModel.IsAutoRas = !imosViewModel.IsAutoRas;
          UpdateComboBoxAndReset(e.RowIndex, comboboxCell, DataSourceType.Default);
          break;
        case SignalsColumnIndexOfIsOmp:
          if (!imosViewModel.IsOmpEnabled) return;
          imosViewModel.IsOmp = !imosViewModel.IsOmp;
          UpdateComboBoxAndReset(e.RowIndex, comboboxCell, DataSourceType.Default);
          break;
        case SignalsColumnIndexOfIsTechnicalAutomation:
          if (!imosViewModel.IsTechnicalAutomationEnabled) return;
          imosViewModel.IsTechnicalAutomation = !imosViewModel.IsTechnicalAutomation;
          UpdateComboBoxAndReset(e.RowIndex, comboboxCell, DataSourceType.TechAutomation);
          break;
        case SignalsColumnIndexOfIsSopt:
          if (!imosViewModel.IsSoptEnabled) return;
          imosViewModel.IsSopt = !imosViewModel.IsSopt;
          UpdateComboBoxAndReset(e.RowIndex, comboboxCell, DataSourceType.Sopt);
          break;
      }
    }

    #endregion

    #region - Выбор/добавление/удаление эл.оборудования -

    /// <summary>
    /// Clicks on the header (row -1) or on the row-header area (column -1) are ignored. The
    /// selection is assigned only when it actually changes, so clicking the same row again does not
    /// rebind the chains.
    /// </summary>
    private void dgvElectricalEquipments_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= _infViewModel.ElectricalEquipments.Count)
        return;

      if (_infViewModel.SelectedEquipment != _infViewModel.ElectricalEquipments[e.RowIndex])
      {
        _infViewModel.SelectedEquipment = _infViewModel.ElectricalEquipments[e.RowIndex];
      }
    }

    private void dgvElectricalEquipments_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= _infViewModel.ElectricalEquipments.Count) return;

      // The equipment type combo stores names, so the new text is matched case-insensitively
      // against EquipmentTypeDataSource. The enum is updated only when the match's value is a
      // defined EquipmentType. An unmatched name leaves the type unchanged.
      if (e.ColumnIndex == ColumnIndexOfEquipmentType &&
          sender is DataGridView view)
      {
        var value = (string)view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
        var eqipment = _infViewModel.ElectricalEquipments[e.RowIndex];
        var type = Comtrade.ViewModels.Inf.InfElectricalEquipmentViewModel.EquipmentTypeDataSource.FirstOrDefault(s =>
            string.Compare(s.Name, value, true, CultureInfo.InvariantCulture) == 0)?.Value;
        if (type != null && Enum.IsDefined(typeof(EquipmentType), type))
        {
          eqipment.EquipmentType = (EquipmentType)type.Value;
        }
      }
    }

    private void dgvElectricalEquipments_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= _infViewModel.ElectricalEquipments.Count ||
          !(sender is DataGridView view)) return;

      switch (e.ColumnIndex)
      {
        // Accepts a comma or a dot as the decimal separator and requires a value strictly between
        // 0.04 and 1150. For example, "110,5" becomes 110.5 and is stored as a double, while
        // "0,04" or "1150" fail. A failure reverts the edit with CancelEdit and shows an error,
        // instead of keeping the user in the cell, because e.Cancel is never set.
        case ColumnIndexOfVoltageClass:
          var str = (string)view.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue;
          if (double.TryParse(str.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) &&
              d > 0.04 && d < 1150.0)
          {
            view.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = string.Empty;
            view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = d;
          }
          else
          {
            dgvElectricalEquipments.CancelEdit();
            Common.Common.ShowError(string.Format(
                Comtrade.Properties.Resources.EquipmentVoltageClassValidationErrorMessage, string.Empty, 0.04,
                1150.0));
          }

          break;
        case ColumnIndexOfShortName:
          // Short names are limited to 64 characters, and names and dispatch names to 128, the
          // same limits as the designer's MaxInputLength.
          ValidateName(view, e, 64);
          break;
        case ColumnIndexOfEquipmentName:
        case ColumnIndexOfEquipmentDispatchName:
          ValidateName(view, e, 128);
          break;
      }
    }

    #endregion

    #region - Редактирование аналоговых цепочек оборудования -

    /// <summary>
    /// Column 4 is the chain combo, whose values are chain indexes written as invariant strings. ""
    /// (the Not selected entry) fails int.TryParse, so it clears SelectedChain. A number with no
    /// matching chain also yields null through FirstOrDefault. Grid row i is ChainsSettings[i]
    /// because the grid is bound to that list.
    /// </summary>
    private void dgvChains_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (!(sender is DataGridView view) ||
          e.ColumnIndex != ColumnIndexOfAnalogSetting ||
          e.RowIndex < 0)
        return;

      if (int.TryParse((string)view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, out int value))
      {
        _infViewModel.SelectedEquipment.ChainsSettings[e.RowIndex].SelectedChain =
            _infViewModel.SelectedEquipment.ChainsSettings[e.RowIndex]
                .DataSourceChains.FirstOrDefault(c => c.Index == value);
      }
      else
      {
        _infViewModel.SelectedEquipment.ChainsSettings[e.RowIndex].SelectedChain = null;
      }
    }

    /// <summary>
    /// Dispatch names can be edited only in rows up to RowCount - 4. For example, with 6 rows, rows
    /// 3 to 5 are locked. This matches the merged dispatch-name cells that SetUpChainRows builds at
    /// rows 0 and 2.
    /// </summary>
    private void dgvChains_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      if (sender is DataGridView dgv && e.ColumnIndex == ColumnIndexOfDispatchName)
        if (e.RowIndex > dgv.RowCount - 4)
          e.Cancel = true;
    }

    /// <summary>
    /// Whole rows are greyed when their chain's dispatch name is disabled. This only changes colour
    /// and does not block editing.
    /// </summary>
    private void dgvChains_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      if (!(sender is DataGridView dataGridView) || e.RowIndex < 0) return;

      if (dataGridView.Rows[e.RowIndex].DataBoundItem is InfChainViewModel vm && !vm.DispatchNameEnabled)
      {
        e.CellStyle.BackColor = SystemColors.Control;
      }
    }

    /// <summary>
    /// The selection and row-count checks keep ValidateName from indexing past the bound chain
    /// list.
    /// </summary>
    private void dgvChains_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      if (e.RowIndex < 0 || e.ColumnIndex < 0 ||
          _infViewModel.SelectedEquipment == null ||
          e.RowIndex >= _infViewModel.SelectedEquipment.ChainsSettings.Count()) return;

      switch (e.ColumnIndex)
      {
        case ColumnIndexOfDispatchName:
          if (sender is DataGridView view)
          {
            ValidateName(view, e, 128);
          }

          break;
      }
    }

    #endregion

    #region - Свои методы -

    private void dgvElectricalEquipments_DataError(object sender, DataGridViewDataErrorEventArgs e) { }

    /// <summary>
    /// Greys matrix cells that cannot be toggled. The header row (-1) passes the first check, so
    /// with no equipment it is greyed too, except the signal type column. Otherwise, a whole row is
    /// greyed when oscillography start is off, and single flag cells are greyed when their
    /// Is...Enabled property is false. The bounds check skips the header row here, since the header
    /// has no view model.
    /// </summary>
    private void dGVImosToHdr_MatrixCellFormatting(object sender, MatrixCellFormattingEventArgs e)
    {
      if (e.RowIndex < SignalsRowIndexOfHeader || IsUpdating) return;

      if (_infViewModel.ElectricalEquipments.IsEmpty() && e.ColumnIndex != SignalsColumnIndexOfSignalType)
        e.CellStyle.BackColor = SystemColors.Control;
      else if (e.RowIndex >= 0 && e.RowIndex < _infViewModel.EquipmentImosSettingViewModels.Count)
      {
        var imosViewModel = _infViewModel.EquipmentImosSettingViewModels[e.RowIndex];

        if (!imosViewModel.Imos.OscillographyStartEnabled)
          e.CellStyle.BackColor = SystemColors.Control;
        else
          switch (e.ColumnIndex)
          {
            case SignalsColumnIndexOfIsRelayProtection:
              if (!imosViewModel.IsRelayProtectionEnabled)
                e.CellStyle.BackColor = SystemColors.Control;
              break;
            case SignalsColumnIndexOfIsEmergencyAutomation:
              if (!imosViewModel.IsEmergencyAutomationEnabled)
                e.CellStyle.BackColor = SystemColors.Control;
              break;
            case SignalsColumnIndexOfIsNetworkAutomation:
              if (!imosViewModel.IsNetworkAutomationEnabled)
                e.CellStyle.BackColor = SystemColors.Control;
              break;
            case SignalsColumnIndexOfIsTechnicalAutomation:
              if (!imosViewModel.IsTechnicalAutomationEnabled)
                e.CellStyle.BackColor = SystemColors.Control;
              break;
            case SignalsColumnIndexOfIsSopt:
              if (!imosViewModel.IsSoptEnabled)
                e.CellStyle.BackColor = SystemColors.Control;
              break;
            case SignalsColumnIndexOfIsAutoRas:
              if (!imosViewModel.IsAutoRasEnabled)
                e.CellStyle.BackColor = SystemColors.Control;
              break;
            case SignalsColumnIndexOfIsOmp:
              if (!imosViewModel.IsOmpEnabled)
                e.CellStyle.BackColor = SystemColors.Control;
              break;
          }
      }
    }

    #endregion

    private void actAdd_Update(object sender, EventArgs e)
    {
      // While CZGConfig is null the handler returns without touching Enabled, so the action keeps
      // whatever state it had before.
      if (CZGConfig == null || !(sender is Crad.Windows.Forms.Actions.Action action)) return;

      //есть ограничение не более 10 присоединений
      action.Enabled = _infViewModel.ElectricalEquipments.Count < 10;
    }

    private void actDelete_Update(object sender, EventArgs e)
    {
      if (CZGConfig == null || !(sender is Crad.Windows.Forms.Actions.Action action)) return;

      action.Enabled = HasSelectedItem;
    }

    private void actUp_Update(object sender, EventArgs e)
    {
      if (CZGConfig == null || !(sender is Crad.Windows.Forms.Actions.Action action)) return;

      // Index is 1-based, because RefreshSelection maps it to row Index - 1. Index 1 is the top
      // row and cannot move up.
      action.Enabled = HasSelectedItem && _infViewModel.ElectricalEquipments.Count > 1 &&
                       (_infViewModel.SelectedEquipment?.Index ?? 0) > 1;
    }

    private void actDown_Update(object sender, EventArgs e)
    {
      if (CZGConfig == null || !(sender is Crad.Windows.Forms.Actions.Action action)) return;

      // Move down is disabled when the selected item has the same Index as the last item.
      action.Enabled = HasSelectedItem && _infViewModel.ElectricalEquipments.Count > 1 &&
                       _infViewModel.SelectedEquipment?.Index !=
                       _infViewModel.ElectricalEquipments.LastOrDefault()?.Index;
    }

    /// <summary>
    /// After CreateNew, selects the grid row of whatever item the view model reports as selected,
    /// converting its 1-based Index to a row. With no selection, null - 1 stays null and row 0 is
    /// used.
    /// </summary>
    private void actAdd_Execute(object sender, EventArgs e)
    {
      _infViewModel.CreateNew();

      SelectEquipment((_infViewModel.SelectedEquipment?.Index - 1) ?? 0);
    }

    /// <summary>
    /// After deletion, the first row is selected. If nothing is left, the chain grid is unbound,
    /// since no selection change would clear it.
    /// </summary>
    private void actDelete_Execute(object sender, EventArgs e)
    {
      _infViewModel.DeleteSelection();

      if (_infViewModel.ElectricalEquipments.Any())
        SelectEquipment(0);
      else
        dgvChains.DataSource = null;
    }

    private void actUp_Execute(object sender, EventArgs e)
    {
      _infViewModel.SwapWithPrevious();

      RefreshSelection();
    }

    private void actDown_Execute(object sender, EventArgs e)
    {
      _infViewModel.SwapWithNext();

      RefreshSelection();
    }
    /// <summary>
    /// A swap moves the selected item, so the grid highlight must follow its new Index. This
    /// changes only the grid's selection, not SelectedEquipment.
    /// </summary>
    private void RefreshSelection()
    {
      if (_infViewModel.SelectedEquipment == null) return;

      dgvElectricalEquipments.ClearSelection();
      dgvElectricalEquipments.Rows[_infViewModel.SelectedEquipment.Index - 1].Selected = true;
    }

    /// <summary>
    /// Marks the grid row first, then sets SelectedEquipment, so the handler from OnInitalizing
    /// rebinds the chains. Negative indexes and an empty list are rejected.
    /// </summary>
    private void SelectEquipment(int index)
    {
      if (index < 0 || index > _infViewModel.ElectricalEquipments.Count ||
          _infViewModel.ElectricalEquipments.IsEmpty()) return;
      dgvElectricalEquipments.Rows[index].Selected = true;
      _infViewModel.SelectedEquipment = _infViewModel.ElectricalEquipments[index];
    }

    /// <summary>
    /// Arrow keys move the selection through SelectEquipment, so the view model follows the
    /// keyboard. With one row or none, nothing is done. The code relies on SelectedRows[0]
    /// existing.
    /// </summary>
    private void dgvElectricalEquipments_KeyDown(object sender, KeyEventArgs e)
    {
      if (dgvElectricalEquipments.Rows.Count <= 1) return;
      switch (e.KeyCode)
      {
        case Keys.Up:
          if (dgvElectricalEquipments.SelectedRows[0].Index > 0 &&
              dgvElectricalEquipments.SelectedRows[0].Index < dgvElectricalEquipments.Rows.Count)
          {
            SelectEquipment(dgvElectricalEquipments.SelectedRows[0].Index - 1);
          }

          break;
        case Keys.Down:
          if (dgvElectricalEquipments.SelectedRows[0].Index >= 0 &&
              dgvElectricalEquipments.SelectedRows[0].Index <
              dgvElectricalEquipments.Rows.Count - 1)
          {
            SelectEquipment(dgvElectricalEquipments.SelectedRows[0].Index + 1);
          }

          break;
      }
    }

    /// <summary>
    /// Binds the chain grid to the equipment's chains and then fills each row's combo with its own
    /// list. That list starts with "Not selected" (value "") and adds one entry per available
    /// chain, whose value is the chain Index as an invariant string. The stored index is used only
    /// if it appears in the list, otherwise the value is "". This keeps the cell from holding a
    /// value the combo cannot show.
    /// </summary>
    private void UpdateChains(InfElectricalEquipmentViewModel selectedEquipment)
    {
      if (selectedEquipment == null) return;

      dgvChains.DataSource = selectedEquipment.ChainsSettings;

      selectedEquipment.RefreshChains();

      for (int i = 0; i < dgvChains.Rows.Count; i++)
      {
        var comboBox = (DataGridViewComboBoxCell)dgvChains.Rows[i].Cells["clmnThreePhaseChain"];
        comboBox.DisplayMember = "Name";
        comboBox.ValueMember = "Value";

        var vm = (InfChainViewModel)selectedEquipment.ChainsSettings[i];
        //ТТ и TTHP нулевая цепочка сохраняет всё таже форму и наименование
        var isZeroChain = vm.SettingType == AnalogType.TtZero ||
                          vm.SettingType == AnalogType.TtNp ||
                          vm.SettingType == AnalogType.TtHp ||
                          //для ТН заземля нулевая цепочка сохраняет всё таже форму и наименование
                          vm.SettingType == AnalogType.TnZero;

        // Zero-sequence chains are labelled "Index + 1: group name chain name". For example, Index
        // 2 in group G named N gives "3: G N". Other chains show only the group name.
        var chains = vm.DataSourceChains.Select(c =>
        {
          var e = new EnumWithValue();
          e.Name = isZeroChain
              ? string.Format(CultureInfo.CurrentCulture, "{0}: {1} {2}", c.Index + 1, c.ChainGroup.Name, c.Name)
              : c.ChainGroup.Name;
          e.Value = c.Index.ToString(CultureInfo.InvariantCulture);

          return e;
        }).ToList();
        chains.Insert(0,
            new EnumWithValue { Name = Comtrade.Properties.Resources.EnumSignalTypeName_NotSelected, Value = "" });
        comboBox.DataSource = chains;

        var indexes = chains.Select(e => e.Value).ToArray();
        comboBox.Value = indexes.Contains(vm.SelectedChainIndex) ? vm.SelectedChainIndex : "";
      }

      //кол-во строк в объединенных ячейках                                        
      SetUpChainRows(2);
    }

    /// <summary>
    /// Deletes raw rows from the last one down to row 1, walking backwards so the indexes stay
    /// valid. Row 0 is kept. One matrix row is then added per IMOS setting in list order, which
    /// keeps matrix row i tied to EquipmentImosSettingViewModels[i].
    /// </summary>
    private void RefreshImosRows()
    {
      for (int i = dGVImosToInf.DataGridView.Rows.Count - 1; i >= 1; dGVImosToInf.DataGridView.Rows.RemoveAt(i--)) ;
      foreach (var imos in _infViewModel.EquipmentImosSettingViewModels) dGVImosToInf.AddMatrixRow(imos.Name);
    }

    /// <summary>
    /// Changes the list before the value, so the value (0 by default) is applied against the list
    /// it belongs to.
    /// </summary>
    private void UpdateComboBoxAndReset(int rowIndex, DataGridViewCell combobox, DataSourceType dataSourceType,
        byte value = 0)
    {
      UpdateComboBoxDataSource(rowIndex, combobox, dataSourceType);
      dGVImosToInf.SetComboBoxValue(value, rowIndex);
    }

    /// <summary>
    /// Cells that are null or are not combo cells are ignored. Any type other than TechAutomation
    /// or Sopt falls back to the default list and width.
    /// </summary>
    private void UpdateComboBoxDataSource(int rowIndex, DataGridViewCell combobox, DataSourceType dataSourceType)
    {
      if (combobox != null && combobox as DataGridViewComboBoxCell is DataGridViewComboBoxCell cell)
      {
        switch (dataSourceType)
        {
          case DataSourceType.TechAutomation:
            cell.DataSource = Comtrade.ViewModels.Inf.EquipmentImosSettingViewModel.TechAutoSignalTypes;
            cell.DropDownWidth = TechAutoDropDownWidth;
            break;
          case DataSourceType.Sopt:
            cell.DataSource = Comtrade.ViewModels.Inf.EquipmentImosSettingViewModel.SoptTypeDataSource;
            cell.DropDownWidth = SoptTypeDropDownWidth;
            break;
          default:
            cell.DataSource = Comtrade.ViewModels.Inf.EquipmentImosSettingViewModel.DefaultSignalTypes;
            cell.DropDownWidth = DefaultDropDownWidth;
            break;
        }
      }
    }

    /// <summary>
    /// Converts a matrix row to raw grid row rowIndex + 1 and returns that row's signal-type cell
    /// at raw column 8. It returns null if the sender is not the matrix.
    /// </summary>
    private DataGridViewCell GetComboBoxCell(object sender, int rowIndex)
    {
      if (!(sender is DataGridViewMatrix dgvMatrix)) return null;

      return dgvMatrix.DataGridView.Rows[rowIndex + 1].Cells[CellColumnIndexOfSignalType];
    }

    /// <summary>
    /// Overlong text is truncated and an error mark is set, but the edit is not cancelled. For
    /// example, 130 characters with a 128 limit keeps the first 128. Text within the limit clears
    /// any earlier error.
    /// </summary>
    private void ValidateName(DataGridView gridView, DataGridViewCellValidatingEventArgs e, int maxChars)
    {
      if (gridView == null || e == null) return;

      var str = (string)gridView.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue;

      if (str != null && str.Length > maxChars)
      {
        gridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = str.Substring(0, maxChars);
        gridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText =
            string.Format(Comtrade.Properties.Resources.EquipmentNameValidationErrorMessage, string.Empty, maxChars);
      }
      else
      {
        gridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = string.Empty;
      }
    }

    /// <summary>
    /// Merges rows 0-1 and 2-3 of the number, dispatch name and chain name columns. The start rows
    /// are fixed, so dgvChains must have at least three rows. Each of these columns must use
    /// DataGridViewTextBoxCellEx cells for the cast in SetRowSpan.
    /// </summary>
    private void SetUpChainRows(int rowsToSpanCount = 2)
    {
      SetRowSpan(dgvChains, 0, ColumnNumber.Index, rowsToSpanCount);
      SetRowSpan(dgvChains, 2, ColumnNumber.Index, rowsToSpanCount);
      SetRowSpan(dgvChains, 0, ColumnDispatchName.Index, rowsToSpanCount);
      SetRowSpan(dgvChains, 0, ColumnChainDispName.Index, rowsToSpanCount);
      SetRowSpan(dgvChains, 2, ColumnDispatchName.Index, rowsToSpanCount);
      SetRowSpan(dgvChains, 2, ColumnChainDispName.Index, rowsToSpanCount);
    }

    /// <summary>
    /// Wrapping is turned on so that text in a cell spanning rows can flow over its full height.
    /// </summary>
    private void SetRowSpan(DataGridView gridView, int row, int column, int spanCount)
    {
      var cell = (DataGridViewTextBoxCellEx)gridView.Rows[row].Cells[column];
      cell.Style.WrapMode = DataGridViewTriState.True;
      cell.RowSpan = spanCount;
    }

    #region Component Designer generated code

    private IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls. It also wires the grid and action handlers, except the matrix
    /// value-changed and click handlers, which OnInitalizing attaches.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfView2));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
      this.splitContainer2 = new System.Windows.Forms.SplitContainer();
      this.panel1 = new System.Windows.Forms.Panel();
      this.dgvChains = new System.Windows.Forms.DataGridView();
      this.ColumnNumber = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
      this.ColumnChainDispName = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
      this.ColumnDispatchName = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
      this.ColumnChainType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmnThreePhaseChain = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.dgvElectricalEquipments = new System.Windows.Forms.DataGridView();
      this.ColumnEqNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnEqDispName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnVoltageClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnEquipmentType = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.toolStripElectricalEquipmentButtons = new System.Windows.Forms.ToolStrip();
      this.tsBtnAdd = new System.Windows.Forms.ToolStripButton();
      this.tsBtnDelete = new System.Windows.Forms.ToolStripButton();
      this.tsUp = new System.Windows.Forms.ToolStripButton();
      this.tsDown = new System.Windows.Forms.ToolStripButton();
      this.panel2 = new System.Windows.Forms.Panel();
      this.dGVImosToInf = new Melrevio.CZGForms.Controls.DataGridViewMatrixWithCombobox();
      this.toolStripFreeSpace = new System.Windows.Forms.ToolStrip();
      this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
      this.actAdd = new Crad.Windows.Forms.Actions.Action();
      this.actDelete = new Crad.Windows.Forms.Actions.Action();
      this.actUp = new Crad.Windows.Forms.Actions.Action();
      this.actDown = new Crad.Windows.Forms.Actions.Action();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvChains)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dgvElectricalEquipments)).BeginInit();
      this.toolStripElectricalEquipmentButtons.SuspendLayout();
      this.panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dGVImosToInf)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
      this.SuspendLayout();
      // 
      // splitContainer2
      // 
      resources.ApplyResources(this.splitContainer2, "splitContainer2");
      this.splitContainer2.Name = "splitContainer2";
      // 
      // splitContainer2.Panel1
      // 
      resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
      this.splitContainer2.Panel1.Controls.Add(this.panel1);
      // 
      // splitContainer2.Panel2
      // 
      resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
      this.splitContainer2.Panel2.Controls.Add(this.panel2);
      this.splitContainer2.Panel2.Controls.Add(this.toolStripFreeSpace);
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this.dgvChains);
      this.panel1.Controls.Add(this.dgvElectricalEquipments);
      this.panel1.Controls.Add(this.toolStripElectricalEquipmentButtons);
      this.panel1.Name = "panel1";
      // 
      // dgvChains
      // 
      resources.ApplyResources(this.dgvChains, "dgvChains");
      this.dgvChains.AllowUserToAddRows = false;
      this.dgvChains.AllowUserToDeleteRows = false;
      this.dgvChains.AllowUserToResizeRows = false;
      this.dgvChains.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvChains.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnNumber,
            this.ColumnChainDispName,
            this.ColumnDispatchName,
            this.ColumnChainType,
            this.clmnThreePhaseChain});
      this.dgvChains.MultiSelect = false;
      this.dgvChains.Name = "dgvChains";
      this.dgvChains.RowHeadersVisible = false;
      this.dgvChains.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvChains.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvChains_CellBeginEdit);
      this.dgvChains.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvChains_CellFormatting);
      this.dgvChains.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvChains_CellValidating);
      this.dgvChains.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChains_CellValueChanged);
      this.dgvChains.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvChains_DataError);
      // 
      // ColumnNumber
      // 
      this.ColumnNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnNumber.DataPropertyName = "Number";
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      this.ColumnNumber.DefaultCellStyle = dataGridViewCellStyle1;
      this.ColumnNumber.Frozen = true;
      resources.ApplyResources(this.ColumnNumber, "ColumnNumber");
      this.ColumnNumber.Name = "ColumnNumber";
      this.ColumnNumber.ReadOnly = true;
      this.ColumnNumber.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      // 
      // ColumnChainDispName
      // 
      this.ColumnChainDispName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnChainDispName.DataPropertyName = "ChainName";
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
      this.ColumnChainDispName.DefaultCellStyle = dataGridViewCellStyle2;
      this.ColumnChainDispName.Frozen = true;
      resources.ApplyResources(this.ColumnChainDispName, "ColumnChainDispName");
      this.ColumnChainDispName.Name = "ColumnChainDispName";
      this.ColumnChainDispName.ReadOnly = true;
      this.ColumnChainDispName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      // 
      // ColumnDispatchName
      // 
      this.ColumnDispatchName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnDispatchName.DataPropertyName = "DispatchName";
      this.ColumnDispatchName.Frozen = true;
      resources.ApplyResources(this.ColumnDispatchName, "ColumnDispatchName");
      this.ColumnDispatchName.Name = "ColumnDispatchName";
      this.ColumnDispatchName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      // 
      // ColumnChainType
      // 
      this.ColumnChainType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnChainType.DataPropertyName = "AnalogChainName";
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
      this.ColumnChainType.DefaultCellStyle = dataGridViewCellStyle3;
      this.ColumnChainType.Frozen = true;
      resources.ApplyResources(this.ColumnChainType, "ColumnChainType");
      this.ColumnChainType.Name = "ColumnChainType";
      this.ColumnChainType.ReadOnly = true;
      this.ColumnChainType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // clmnThreePhaseChain
      // 
      this.clmnThreePhaseChain.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.clmnThreePhaseChain.DataPropertyName = "SelectedSingleChainIndex";
      dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
      this.clmnThreePhaseChain.DefaultCellStyle = dataGridViewCellStyle4;
      resources.ApplyResources(this.clmnThreePhaseChain, "clmnThreePhaseChain");
      this.clmnThreePhaseChain.Name = "clmnThreePhaseChain";
      this.clmnThreePhaseChain.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      // 
      // dgvElectricalEquipments
      // 
      resources.ApplyResources(this.dgvElectricalEquipments, "dgvElectricalEquipments");
      this.dgvElectricalEquipments.AllowUserToAddRows = false;
      this.dgvElectricalEquipments.AllowUserToDeleteRows = false;
      this.dgvElectricalEquipments.AllowUserToResizeRows = false;
      this.dgvElectricalEquipments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvElectricalEquipments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEqNumber,
            this.Column3,
            this.ColumnEqDispName,
            this.ColumnShortName,
            this.ColumnVoltageClass,
            this.ColumnEquipmentType});
      this.dgvElectricalEquipments.MultiSelect = false;
      this.dgvElectricalEquipments.Name = "dgvElectricalEquipments";
      this.dgvElectricalEquipments.RowHeadersVisible = false;
      this.dgvElectricalEquipments.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvElectricalEquipments.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvElectricalEquipments_CellClick);
      this.dgvElectricalEquipments.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvElectricalEquipments_CellValidating);
      this.dgvElectricalEquipments.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvElectricalEquipments_CellValueChanged);
      this.dgvElectricalEquipments.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvElectricalEquipments_DataError);
      this.dgvElectricalEquipments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvElectricalEquipments_KeyDown);
      // 
      // ColumnEqNumber
      // 
      this.ColumnEqNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnEqNumber.DataPropertyName = "Index";
      dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
      this.ColumnEqNumber.DefaultCellStyle = dataGridViewCellStyle5;
      this.ColumnEqNumber.Frozen = true;
      resources.ApplyResources(this.ColumnEqNumber, "ColumnEqNumber");
      this.ColumnEqNumber.Name = "ColumnEqNumber";
      this.ColumnEqNumber.ReadOnly = true;
      this.ColumnEqNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column3
      // 
      this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.Column3.DataPropertyName = "Name";
      resources.ApplyResources(this.Column3, "Column3");
      this.Column3.MaxInputLength = 128;
      this.Column3.Name = "Column3";
      this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // ColumnEqDispName
      // 
      this.ColumnEqDispName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnEqDispName.DataPropertyName = "DispatchName";
      resources.ApplyResources(this.ColumnEqDispName, "ColumnEqDispName");
      this.ColumnEqDispName.MaxInputLength = 128;
      this.ColumnEqDispName.Name = "ColumnEqDispName";
      this.ColumnEqDispName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // ColumnShortName
      // 
      this.ColumnShortName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnShortName.DataPropertyName = "ShortName";
      resources.ApplyResources(this.ColumnShortName, "ColumnShortName");
      this.ColumnShortName.MaxInputLength = 64;
      this.ColumnShortName.Name = "ColumnShortName";
      this.ColumnShortName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // ColumnVoltageClass
      // 
      this.ColumnVoltageClass.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnVoltageClass.DataPropertyName = "VoltageClass";
      resources.ApplyResources(this.ColumnVoltageClass, "ColumnVoltageClass");
      this.ColumnVoltageClass.Name = "ColumnVoltageClass";
      this.ColumnVoltageClass.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // ColumnEquipmentType
      // 
      this.ColumnEquipmentType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.ColumnEquipmentType.DataPropertyName = "EquipmentTypeName";
      dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
      this.ColumnEquipmentType.DefaultCellStyle = dataGridViewCellStyle6;
      resources.ApplyResources(this.ColumnEquipmentType, "ColumnEquipmentType");
      this.ColumnEquipmentType.Name = "ColumnEquipmentType";
      this.ColumnEquipmentType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      // 
      // toolStripElectricalEquipmentButtons
      // 
      resources.ApplyResources(this.toolStripElectricalEquipmentButtons, "toolStripElectricalEquipmentButtons");
      this.toolStripElectricalEquipmentButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnAdd,
            this.tsBtnDelete,
            this.tsUp,
            this.tsDown});
      this.toolStripElectricalEquipmentButtons.Name = "toolStripElectricalEquipmentButtons";
      // 
      // tsBtnAdd
      // 
      resources.ApplyResources(this.tsBtnAdd, "tsBtnAdd");
      this.actionList1.SetAction(this.tsBtnAdd, this.actAdd);
      this.tsBtnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tsBtnAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
      this.tsBtnAdd.Name = "tsBtnAdd";
      // 
      // tsBtnDelete
      // 
      resources.ApplyResources(this.tsBtnDelete, "tsBtnDelete");
      this.actionList1.SetAction(this.tsBtnDelete, this.actDelete);
      this.tsBtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tsBtnDelete.Image = global::Melrevio.CZGForms.Properties.Resources.Wrong;
      this.tsBtnDelete.Name = "tsBtnDelete";
      // 
      // tsUp
      // 
      resources.ApplyResources(this.tsUp, "tsUp");
      this.actionList1.SetAction(this.tsUp, this.actUp);
      this.tsUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tsUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
      this.tsUp.Name = "tsUp";
      // 
      // tsDown
      // 
      resources.ApplyResources(this.tsDown, "tsDown");
      this.actionList1.SetAction(this.tsDown, this.actDown);
      this.tsDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tsDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
      this.tsDown.Name = "tsDown";
      // 
      // panel2
      // 
      resources.ApplyResources(this.panel2, "panel2");
      this.panel2.Controls.Add(this.dGVImosToInf);
      this.panel2.Name = "panel2";
      // 
      // dGVImosToInf
      // 
      resources.ApplyResources(this.dGVImosToInf, "dGVImosToInf");
      this.dGVImosToInf.Name = "dGVImosToInf";
      this.dGVImosToInf.MatrixCellContentPainting += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellContentPaintingEventArgs>(this.dGVImosToHdr_MatrixCellContentPainting);
      this.dGVImosToInf.MatrixCellFormatting += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellFormattingEventArgs>(this.dGVImosToHdr_MatrixCellFormatting);
      // 
      // toolStripFreeSpace
      // 
      resources.ApplyResources(this.toolStripFreeSpace, "toolStripFreeSpace");
      this.toolStripFreeSpace.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripFreeSpace.Name = "toolStripFreeSpace";
      // 
      // dataGridViewTextBoxColumn3
      // 
      dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle7.FormatProvider = new System.Globalization.CultureInfo("ru");
      dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle7;
      this.dataGridViewTextBoxColumn3.Frozen = true;
      resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
      this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
      this.dataGridViewTextBoxColumn3.ReadOnly = true;
      // 
      // dataGridViewTextBoxColumn1
      // 
      dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle8.FormatProvider = new System.Globalization.CultureInfo("ru");
      dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle8;
      this.dataGridViewTextBoxColumn1.Frozen = true;
      resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.ReadOnly = true;
      // 
      // dataGridViewTextBoxColumn2
      // 
      dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle9.FormatProvider = new System.Globalization.CultureInfo("ru");
      dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle9;
      this.dataGridViewTextBoxColumn2.Frozen = true;
      resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      // 
      // actionList1
      // 
      this.actionList1.Actions.Add(this.actAdd);
      this.actionList1.Actions.Add(this.actDelete);
      this.actionList1.Actions.Add(this.actUp);
      this.actionList1.Actions.Add(this.actDown);
      this.actionList1.ContainerControl = this;
      // 
      // actAdd
      // 
      resources.ApplyResources(this.actAdd, "actAdd");
      this.actAdd.Execute += new System.EventHandler(this.actAdd_Execute);
      this.actAdd.Update += new System.EventHandler(this.actAdd_Update);
      // 
      // actDelete
      // 
      resources.ApplyResources(this.actDelete, "actDelete");
      this.actDelete.Execute += new System.EventHandler(this.actDelete_Execute);
      this.actDelete.Update += new System.EventHandler(this.actDelete_Update);
      // 
      // actUp
      // 
      resources.ApplyResources(this.actUp, "actUp");
      this.actUp.Execute += new System.EventHandler(this.actUp_Execute);
      this.actUp.Update += new System.EventHandler(this.actUp_Update);
      // 
      // actDown
      // 
      resources.ApplyResources(this.actDown, "actDown");
      this.actDown.Execute += new System.EventHandler(this.actDown_Execute);
      this.actDown.Update += new System.EventHandler(this.actDown_Update);
      // 
      // InfView2
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.splitContainer2);
      this.Name = "InfView2";
      this.splitContainer2.Panel1.ResumeLayout(false);
      this.splitContainer2.Panel2.ResumeLayout(false);
      this.splitContainer2.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
      this.splitContainer2.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvChains)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dgvElectricalEquipments)).EndInit();
      this.toolStripElectricalEquipmentButtons.ResumeLayout(false);
      this.toolStripElectricalEquipmentButtons.PerformLayout();
      this.panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dGVImosToInf)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private System.Windows.Forms.SplitContainer splitContainer2;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    /// <summary>
    /// The matrix grid. Its matrix events use offset coordinates, while its DataGridView uses raw
    /// ones; see the constants at the top.
    /// </summary>
    private Melrevio.CZGForms.Controls.DataGridViewMatrixWithCombobox dGVImosToInf;
    private System.Windows.Forms.ToolStrip toolStripElectricalEquipmentButtons;
    private System.Windows.Forms.ToolStripButton tsBtnAdd;
    private System.Windows.Forms.ToolStripButton tsBtnDelete;
    private System.Windows.Forms.ToolStripButton tsUp;
    private System.Windows.Forms.ToolStripButton tsDown;
    private System.Windows.Forms.ToolStrip toolStripFreeSpace;
    private System.Windows.Forms.DataGridView dgvElectricalEquipments;
    private Crad.Windows.Forms.Actions.ActionList actionList1;
    private Crad.Windows.Forms.Actions.Action actAdd;
    private Crad.Windows.Forms.Actions.Action actDelete;
    private Crad.Windows.Forms.Actions.Action actUp;
    private Crad.Windows.Forms.Actions.Action actDown;
    /// <summary>
    /// Holds the chains of the selected equipment. It is rebound by UpdateChains and cleared when
    /// no equipment is left.
    /// </summary>
    private System.Windows.Forms.DataGridView dgvChains;
    private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx ColumnNumber;
    private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx ColumnChainDispName;
    private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx ColumnDispatchName;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnChainType;
    private System.Windows.Forms.DataGridViewComboBoxColumn clmnThreePhaseChain;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEqNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEqDispName;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnShortName;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVoltageClass;
    private System.Windows.Forms.DataGridViewComboBoxColumn ColumnEquipmentType;

    #endregion
  }
}
