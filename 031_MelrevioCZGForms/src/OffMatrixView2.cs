/*
 * Shows the off-matrix grid (IMOS rows against off-circuit columns) and, when the configuration
 * has several setting groups without a common matrix, adds a tab strip so that each group's values
 * can be viewed and edited. SelectedGroupIndex carries the chosen group into value reads, writes
 * and cell colouring, with -1 meaning no group. OnUpdatingView keeps the tab pages in step with
 * SettingSuiteList. UpdateOffImosList picks the row set from the state of the mode toggle button.
 * A context-menu item copies the current cell's value from the selected group to every group, and
 * its Opening and Click handlers repeat the same guards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Syrotec.AltFXtension;

using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGForms.Properties;
using Melrevio.Common;

namespace Melrevio.CZGForms
{
  public partial class OffMatrixView2 : CZGMatrixOffForm
  {
    /// <summary>
    /// Hides the base property and casts its value to CzgConfig2, so a configuration of any other
    /// type throws InvalidCastException here.
    /// </summary>
    public CzgConfig2 CZGConfig
    {
      get { return (CzgConfig2)base.CZGConfig; }
    }

    private bool IsGroupsMoreThanOne { get { return CZGConfig.SettingSuiteList.Count > 1; } }
    private bool IsCzgVersion4507 { get { return CZGConfig.CzgVersion >= "4.5.0.7"; } }

    /// <summary>
    /// Используем вкладки для переключения групп уставок в случае, если для группы НЕ задана единая матрица для всех групп
    /// </summary>
    public bool NeedDisplayMatrixesForGroups { get { return IsGroupsMoreThanOne && !CZGConfig.SettingSuiteList.CommonMatrixForAllSettingGroups; } }

    /// <summary>
    /// Номер выбранной группы уставок
    /// </summary>
    public int SelectedGroupIndex
    {
      // Returns the position in the tabPages list, not in the tab control, so the result is the
      // group number even if pages were removed and re-added in another order. It returns -1 when
      // groups are not shown separately or no tab is selected.
      get
      {
				if (!NeedDisplayMatrixesForGroups)
					return -1;

        if (tabControlSelectSettingsGroup.TabPages.Count > 0
					  && tabControlSelectSettingsGroup.SelectedTab != null)
					return tabPages.IndexOf(tabControlSelectSettingsGroup.SelectedTab);

        return -1;
      }
    }

    /// <summary>
    /// Group pages sit at positions 0 to MaxGroupsCount-1 in group order, and any pages from the
    /// designer follow them.
    /// </summary>
    private List<TabPage> tabPages = new List<TabPage>();

    private readonly ToolStripMenuItem toolStripMenuItemApplyValueToAllGroups =
      new ToolStripMenuItem(Resources.OffMatrixView2_ApplyValueToAllGroups);

    public OffMatrixView2()
    {
      InitializeComponent();
	    // Takes over tableLayoutPanel1's z-order slot before docking to the top, because WinForms
	    // docks controls in reverse z-order.
	    Controls.SetChildIndex(tabControlSelectSettingsGroup, Controls.IndexOf(tableLayoutPanel1));
	    tabControlSelectSettingsGroup.Dock = DockStyle.Top;
      // A right-click must select the cell under the mouse before the context menu opens, since
      // both menu handlers read CurrentCellAddress.
      dtGrdVwOffMatrix.MouseDown += DgViewOnMouseDown;
      ///создаем вкладки для выбора группы уставок
      Enumerable.Range(1, Features.MaxGroupsCount)
                .Each(index => tabPages.Add(new TabPage() { Name = "tabPageGroup" + index, Text = "Group" + index, UseVisualStyleBackColor = true }));
      // Appended after the group pages so that group pages keep indexes equal to their group
      // numbers.
      foreach (var tabPage in tabControlSelectSettingsGroup.TabPages)
        tabPages.Add(tabPage as TabPage);
      contextMenuStrip1.Items.Add(toolStripMenuItemApplyValueToAllGroups);
      contextMenuStrip1.Opening += ContextMenuStrip1OnOpening;
      toolStripMenuItemApplyValueToAllGroups.Click += ContextMenuStrip1OnClick;
    }

    protected override void OnWiringCzgEvents()
    {
      BaseOnWiringCzgEvents();
    }

    protected override void OnUnwiringCzgEvents()
    {
      BaseOnUnwiringCzgEvents();
    }

    /// <summary>
    /// Casts imos to CzgImos2 and the block to CzgDigitalBlock, so other types throw. A block with
    /// no matrix values counts as unchanged.
    /// </summary>
    protected bool MatrixValueChanged(ICzgImos imos, ICzgOutputBlockCircuit circuit, int group)
    {
      if (imos == null || circuit == null)
        return false;

      var matrixValues = ((CzgImos2)imos).MatrixRow.GetBlockMatrixValues((CzgDigitalBlock)circuit.Block);
      return matrixValues != null && matrixValues.BitValueChanged(circuit.Index, group);
    }

    /// <summary>
    /// True only when matrix values exist for the block and BitValueIsAllEquals holds for the
    /// circuit's bit index.
    /// </summary>
    protected bool MatrixValueIsAllEquals(ICzgImos imos, ICzgOutputBlockCircuit circuit)
    {
      if (imos == null || circuit == null)
        return false;

      var matrixValues = ((CzgImos2)imos).MatrixRow.GetBlockMatrixValues((CzgDigitalBlock)circuit.Block);
      return matrixValues != null && matrixValues.BitValueIsAllEquals(circuit.Index);
    }

    protected override bool MatrixValueChanged(ICzgImos imos, ICzgOutputBlockCircuit circuit)
    {
      return MatrixValueChanged(imos, circuit, -1); // -1 - значит не учитывать группу
    }

    /// <summary>
    /// Every circuit is editable here. The diagnostic-LED row and the inactive-group tabs are
    /// blocked separately.
    /// </summary>
    protected override bool IsCircuitAllowedToChange(CZGOffMatrixOutput offCircuit)
    {
      return true;
    }

    protected override CZGIMOSEditorForm CreateImosEditorForm()
    {
      return new CzgImosEditor2();
    }

    /// <summary>
    /// Removing the handler before adding it keeps exactly one subscription when this method runs
    /// more than once.
    /// </summary>
    protected override void ApplyLicensePermissions()
    {
      base.ApplyLicensePermissions();

      toolStripButtonModeActive.Click -= toolStripButtonModeActive_Click;
      toolStripButtonModeActive.Click += toolStripButtonModeActive_Click;
    }

    protected override void OnUpdatingView()
    {
      base.OnUpdatingView();

      // With no columns or no rows there is nothing to switch between, so the tabs are hidden.
      if (!OffMatrix.Any() || !_offImosList.Any())
      {
        tabControlSelectSettingsGroup.Visible = false;
        return;
      }

      dtGrdVwOffMatrix.Enabled = !IsUpdating;
      if (NeedDisplayMatrixesForGroups)
      {
        // With three groups, for example, pages 0 to 2 are added if missing and renamed with the
        // group name, plus the active-group suffix on the active one. Every later page is removed.
        for (int i = 0; i < tabPages.Count; i++)
        {
          if (CZGConfig.SettingSuiteList.Count > i)
          {
            if (!tabControlSelectSettingsGroup.TabPages.Contains(tabPages[i]))
              tabControlSelectSettingsGroup.TabPages.Add(tabPages[i]);
            // In these modes the selected tab follows the active group, which is the only group
            // that can be edited.
            if ((IsInArmOrArmLAPNU || IsArmUpask) && i == CZGConfig.SettingSuiteList.ActiveSettingsIndex)
              tabControlSelectSettingsGroup.SelectedTab = tabPages[i];
            tabPages[i].Text = CZGConfig.SettingSuiteList[i].Name
              + (CZGConfig.SettingSuiteList.ActiveSettingsIndex == i ? Resources.ActiveSettingTitle : string.Empty);
          }
          else
          {
            if (tabControlSelectSettingsGroup.TabPages.Contains(tabPages[i]))
              tabControlSelectSettingsGroup.TabPages.Remove(tabPages[i]);
          }
        }
        tabControlSelectSettingsGroup.Visible = true;
      }
      else
        tabControlSelectSettingsGroup.Visible = false;
      // Repaints so that cell formatting runs again for the current group.
      dtGrdVwOffMatrix.Invalidate();
    }

    protected override void UpdateOffImosList()
    {
      _offImosList.Clear();
      _offImosList.AddRange(toolStripButtonModeActive.Checked ? GetImoses() // используется ОМ, но включены все группы уставок
          : Matrix.GetImosUsedByOffMatrix()); // только ОМ используемые текущей группой, либо ОМ для всех групп уставок
    }

    protected override void SetCellBackColor(DataGridViewCellFormattingEventArgs e)
    {
      // The grid has three header rows and two leading columns. RowIndex 5 maps to IMOS 2, and
      // ColumnIndex 4 maps to off circuit 2.
      var row = e.RowIndex - 3;
      if (row >= _offImosList.Count)
        return;
      var imos = _offImosList[row];
      var column = e.ColumnIndex - 2;
      if (column >= OffMatrix.Count)
        return;
      var offCircuit = OffMatrix[column];
      // A cell counts as changed if any of its circuits changed in the selected group, and as
      // uniform only if every circuit's bit is equal.
      var valueChanged = offCircuit.BlockCircuits.Any(circuit => MatrixValueChanged(imos, circuit, SelectedGroupIndex));
      var valueIsAllEquals = offCircuit.BlockCircuits.All(circuit => MatrixValueIsAllEquals(imos, circuit));
      var allowedToChange = IsCircuitAllowedToChange(offCircuit);

      // The diagnostic-LED row is never editable.
      var diagnosticLEDsImos = Matrix is CzgMatrix2 ? (Matrix as CzgMatrix2).GetImosDiagnosticLEDs() : null;
      if (imos == diagnosticLEDsImos)
        allowedToChange = false;
      
      // In these modes a tab other than the active group's tab is shown read-only.
      if (NeedDisplayMatrixesForGroups && (IsInArmOrArmLAPNU || IsArmUpask) && SelectedGroupIndex != CZGConfig.SettingSuiteList.ActiveSettingsIndex)
        allowedToChange = false;

      // Priority runs from changed, then individual per-group value, then not editable, then
      // default. A changed cell whose values are not uniform gets ChangedIndParamColor.
      if (valueChanged)
        e.CellStyle.BackColor = valueIsAllEquals ? ChangedCellBackColor : Settings.Default.ChangedIndParamColor;
      else if (!valueIsAllEquals)
        e.CellStyle.BackColor = Settings.Default.IndividualParamColor;
      else if (!allowedToChange)
        e.CellStyle.BackColor = DisabledCellBackColor;
      else
        e.CellStyle.BackColor = dtGrdVwOffMatrix.DefaultCellStyle.BackColor;
    }

    protected override CZGOffMatrixValue OffMatrixGetValue(ICzgImos imos, CZGOffMatrixOutput offCircuit)
    {
      // Passes -1 when tabs are not in use, so the value read does not depend on a group.
      return OffMatrix.GetValue(imos, offCircuit, SelectedGroupIndex);
    }

    protected override void OffMatrixSetValue(ICzgImos imos, CZGOffMatrixOutput offCircuit, bool newValue)
    {
      OffMatrix.SetValue(imos, offCircuit, newValue, SelectedGroupIndex);
    }

    /// <summary>
    /// Uses the same guard as the mouse handler. While updating, or while viewing a non-active
    /// group in these modes, keys are ignored.
    /// </summary>
    protected override void dataGridView1_KeyDown(object sender, KeyEventArgs e)
    {
      ////нельзя выполнять действия в режиме воспроизведения
      if (IsUpdating || (NeedDisplayMatrixesForGroups && (IsInArmOrArmLAPNU || IsArmUpask) && SelectedGroupIndex != CZGConfig.SettingSuiteList.ActiveSettingsIndex))
        return;
      base.dataGridView1_KeyDown(sender, e);
    }

    protected override void dtGrdVwOffMatrix_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
      ////нельзя выполнять действия в режиме воспроизведения
      if (IsUpdating || (NeedDisplayMatrixesForGroups && (IsInArmOrArmLAPNU || IsArmUpask) && SelectedGroupIndex != CZGConfig.SettingSuiteList.ActiveSettingsIndex))
        return;
      base.dtGrdVwOffMatrix_CellMouseDown(sender, e);
    }

    /// <summary>
    /// Copies each circuit's value from the selected group to groups 0 to Count-1 inside
    /// ExecuteCommand, then refreshes the cell and the view.
    /// </summary>
    private void ContextMenuStrip1OnClick(object sender, EventArgs eventArgs)
    {
      ////нельзя выполнять действия когда загружаю по FTP
      if (UserAccessMode == CzgViewUserAccessMode.None)
        return;

      if (contextMenuStrip1.SourceControl is DataGridView)
      {
        var dataGridView = contextMenuStrip1.SourceControl as DataGridView;
        // Header rows and leading columns hold no matrix values.
        if (dataGridView.CurrentCellAddress.X < 2 || dataGridView.CurrentCellAddress.Y < 3)
          return;
        int row = dataGridView.CurrentCellAddress.Y - 3;
        var imos = _offImosList[row];
        int column = dataGridView.CurrentCellAddress.X - 2;
        // Column indexes are resolved against the configuration's CZGOffMatrix component, using
        // the same offset of two.
        var offMatrix2 = CZGConfig.GetComponent<CZGOffMatrix>();
        if (offMatrix2 == null)
          return;
        var offCircuit = offMatrix2[column];
        if (!IsCircuitAllowedToChange(offCircuit))
          return;

        var diagnosticLEDsImos = Matrix is CzgMatrix2 ? (Matrix as CzgMatrix2).GetImosDiagnosticLEDs() : null;
        if (diagnosticLEDsImos != null && imos == diagnosticLEDsImos)
          return;

        ExecuteCommand(Resources.OffMatrixEditing, () =>
              {
                foreach (ICzgOutputBlockCircuit circuit in offCircuit.BlockCircuits)
                {
                  // If the selected group holds true for this circuit and there are three groups,
                  // groups 0, 1 and 2 all get true, including the group it was read from.
                  var newValue = Matrix.GetMatrixValue(imos, circuit, SelectedGroupIndex);
                  for (int i = 0; i < CZGConfig.SettingSuiteList.Count; i++)
                    Matrix.SetMatrixValue(imos, circuit, newValue, i);
                }
              });
        dataGridView.InvalidateCell(dataGridView.CurrentCell);
        OnUpdatingView();
      }
    }

    /// <summary>
    /// Clicking outside a cell sets CurrentCell to null, so CurrentCellAddress becomes (-1, -1) and
    /// the Opening handler hides the menu item.
    /// </summary>
    private void DgViewOnMouseDown(object sender, MouseEventArgs mouseEventArgs)
    {
      var dataGridView = sender as DataGridView;
      if (dataGridView != null && mouseEventArgs.Button == MouseButtons.Right)
      {
        DataGridView.HitTestInfo hitTestInfo = dataGridView.HitTest(mouseEventArgs.X, mouseEventArgs.Y);
        dataGridView.CurrentCell = hitTestInfo.Type == DataGridViewHitTestType.Cell
                                     ? dataGridView[hitTestInfo.ColumnIndex, hitTestInfo.RowIndex]
                                     : null;
      }
    }

    /// <summary>
    /// Cancels the menu for sources other than a DataGridView. The item is shown only in generator
    /// mode with per-group tabs on a data cell, and it is disabled by the same conditions that make
    /// Click return early.
    /// </summary>
    private void ContextMenuStrip1OnOpening(object sender, CancelEventArgs cancelEventArgs)
    {
      var toolStrip = sender as ContextMenuStrip;
      if (toolStrip != null && toolStrip.SourceControl is DataGridView)
      {
        var dataGridView = toolStrip.SourceControl as DataGridView;
        if (dataGridView != null && NeedDisplayMatrixesForGroups && IsInGenerator && dataGridView.CurrentCellAddress.X >= 2 && dataGridView.CurrentCellAddress.Y >= 3)
        {
          toolStripMenuItemApplyValueToAllGroups.Visible = true;
					if (UserAccessMode == CzgViewUserAccessMode.None) {
						toolStripMenuItemApplyValueToAllGroups.Enabled = false;
						return;
					}
					int row = dataGridView.CurrentCellAddress.Y - 3;
					var imos = _offImosList[row];
					int column = dataGridView.CurrentCellAddress.X - 2;
					
					var offMatrix2 = CZGConfig.GetComponent<CZGOffMatrix>();
					if (offMatrix2 == null)
						return;
					
					var offCircuit = offMatrix2[column];
					if (!IsCircuitAllowedToChange(offCircuit)) {
						toolStripMenuItemApplyValueToAllGroups.Enabled = false;
						return;
					}
        					
					var diagnosticLEDsImos = Matrix is CzgMatrix2 ? (Matrix as CzgMatrix2).GetImosDiagnosticLEDs() : null;
					if (diagnosticLEDsImos != null && imos == diagnosticLEDsImos) {
						toolStripMenuItemApplyValueToAllGroups.Enabled = false;
						return;
					}
        					
					toolStripMenuItemApplyValueToAllGroups.Enabled = true;
        }
        else
          toolStripMenuItemApplyValueToAllGroups.Visible = false;
      }
      else
        cancelEventArgs.Cancel = true;
    }
         
    /// <summary>
    /// UpdateOffImosList reads Checked to choose the row set, so the toggle is followed by a view
    /// update.
    /// </summary>
    protected void toolStripButtonModeActive_Click(object sender, EventArgs e)
    {
      toolStripButtonModeActive.Checked = !toolStripButtonModeActive.Checked;
      OnUpdatingView();
    }

   /// <summary>
   /// With tabs, keeps an IMOS if any off circuit is Off in any shown group, using the tab's
   /// position in the control as the group index. Without tabs, the value is read without a group.
   /// </summary>
   private IEnumerable<ICzgImos> GetImoses() {
     if (NeedDisplayMatrixesForGroups) {
       return Matrix.GetImosUsedByOffMatrix().Where(imos => tabControlSelectSettingsGroup.TabPages.Cast<TabPage>().Any(i => OffMatrix.Any(offCircuit => OffMatrix.GetValue(imos, offCircuit, tabControlSelectSettingsGroup.TabPages.IndexOf(i)).Equals(CZGOffMatrixValue.Off)))).ToList();
     }
     return Matrix.GetImosUsedByOffMatrix().Where(imos => OffMatrix.Any(offCircuit => OffMatrix.GetValue(imos, offCircuit).Equals(CZGOffMatrixValue.Off))).ToList();
   }

    private void tabControlSelectSettingsGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Refresh repaints at once, so cell formatting picks up the new SelectedGroupIndex.
      dtGrdVwOffMatrix.Refresh();
    }

    /// <summary>
    /// The tab control uses OwnerDrawFixed, so headers are painted only by this shared helper.
    /// </summary>
    private void tabControlSelectSettingsGroup_DrawItem(object sender, DrawItemEventArgs e)
      => Common.Common.DrawTabItem(sender, e, tabControlSelectSettingsGroup);
  }
}
