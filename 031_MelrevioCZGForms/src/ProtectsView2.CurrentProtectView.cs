/*
 * Refreshes the detail panels for the protect currently selected in the protects view.
 * UpdateCurrentProtectView reads CurrentProtect once and shows or hides each collapsible panel. It
 * then calls the per-section update methods in turn, and after each one resets that panel's
 * CollapsableHeight from its PreferredSize so the panel fits the content just filled. The
 * general-parameters and inputs grids are filled here: cell values come from the protect and its
 * LZG template, and combo-box choices come from CZGConfig lists with a "none" entry first. Whether
 * a cell can be edited depends on the generator-version flags.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGForms.Controls;

namespace Melrevio.CZGForms
{
public partial class ProtectsView2 : CzgDocumentView2
{
    //обновить интерфейс выбранной защиты
    #region функции обновления интерфейса выбранной защиты
    /// <summary>
    /// обновить интерфейс выбранной защиты
    /// </summary>
    private void UpdateCurrentProtectView()
    {
      // Row 2 holds the protect-group combo box filled in
      // UpdateCurrentProtectGeneralParametersView, and it is shown only when the configured CZG
      // version is at least 4.3.0.0.
      dtGrdVwGeneralParameters.Rows[2].Visible = CZGConfig.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] >= "4.3.0.0";
      
      // Read once, so every panel below is filled from the same protect object.
      CzgProtect2 currentProtect = CurrentProtect;
      toolStripMenuItemDuplicateProtect.Enabled = currentProtect != null;
      
      toolStripMenuItem_ProtectSettingsIndividual.Visible = ToolStripMenuItem_ProtectSettingsGeneral.Visible = currentProtect != null && CZGConfig.CzgVersion >= "4.5.0.7" && CZGConfig.SettingSuiteList.Count > 1;
      
      if (currentProtect != null)
      {
        collapsPnlProtectOutputs.Visible = true;
        collapsPnlProtectSettings.Visible = true;
        collapsPnlProtectInputs.Visible = true;
        // The discrete-inputs panel appears only when the protect has at least one logical input.
        collapsPnlProtectDiscreteInputs.Visible = currentProtect.LogicalInputs.Any();
        collapsPnlProtectWorkStateParameters.Visible = true;
        collapsPnlGeneralParameters.Visible = true;
        // The samples panel is hidden under any generator version not listed here.
        collapsPnlProtectSamples.Visible = IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeBCIntGeneratorVersion || IsFreeRPAIntGeneratorVersion || IsProGeneratorVersion;

        // Each section is filled before its panel's height is taken from PreferredSize; in the
        // other order the panel would keep the height of the previous protect's content.
        UpdateCurrentProtectGeneralParametersView(currentProtect);
        collapsPnlGeneralParameters.CollapsableHeight = collapsPnlGeneralParameters.PreferredSize.Height;

        this.UpdateCurrentProtectWorkStateParametersView(currentProtect);
        collapsPnlProtectWorkStateParameters.CollapsableHeight = collapsPnlProtectWorkStateParameters.PreferredSize.Height;

        this.UpdateCurrentProtectDiscreteInputsView(currentProtect);
        collapsPnlProtectDiscreteInputs.CollapsableHeight = collapsPnlProtectDiscreteInputs.PreferredSize.Height;

        this.UpdateCurrentProtectInputsView(currentProtect);
        collapsPnlProtectInputs.CollapsableHeight = collapsPnlProtectInputs.PreferredSize.Height;

        this.UpdateCurrentProtectSettingsView(currentProtect);
        collapsPnlProtectSettings.CollapsableHeight = collapsPnlProtectSettings.PreferredSize.Height;
        
        this.UpdateCurrentProtectOutputsView(currentProtect);
        collapsPnlProtectOutputs.CollapsableHeight = collapsPnlProtectOutputs.PreferredSize.Height;
        
        this.UpdateCurrentProtectSamplesView(currentProtect);
        collapsPnlProtectSamples.CollapsableHeight = collapsPnlProtectSamples.PreferredSize.Height; 

        // The called-function results panel is shown only if at least one called function has
        // oscillography enabled. Protect is assigned before reading PreferredSize because the
        // preferred height depends on the content.
        if (currentProtect.CalledFunctions.Any(item => item.OscillographyEnabled))
        {
          _protectCalledFunctionResultsView.Protect = currentProtect;
          _protectCalledFunctionResultsView.Height = _protectCalledFunctionResultsView.PreferredSize.Height;
          _protectCalledFunctionResultsViewPanel.CollapsableHeight = _protectCalledFunctionResultsViewPanel.PreferredSize.Height;
          _protectCalledFunctionResultsViewPanel.Visible = true;
        }
        else
        {
          _protectCalledFunctionResultsViewPanel.Visible = false;
        }

        // Same pattern as above, driven by whether the protect has any internal circuits.
        if (currentProtect.InternalCircuits.Any())
        {
          _protectInternalCircuitsResultsView.Protect = currentProtect;
          _protectInternalCircuitsResultsView.Height = _protectInternalCircuitsResultsView.PreferredSize.Height;
          _protectInternalCircuitsResultsViewPanel.CollapsableHeight = _protectInternalCircuitsResultsViewPanel.PreferredSize.Height;
          _protectInternalCircuitsResultsViewPanel.Visible = true;
        }
        else
        {
          _protectInternalCircuitsResultsViewPanel.Visible = false;
        }
      }
      else
      {
        // With no selection, every panel is hidden, including both results panels.
        collapsPnlProtectOutputs.Visible = false;
        collapsPnlProtectSettings.Visible = false;
        collapsPnlProtectWorkStateParameters.Visible = false;
        collapsPnlProtectDiscreteInputs.Visible = false;
        collapsPnlProtectInputs.Visible = false;
        collapsPnlGeneralParameters.Visible = false;
        collapsPnlProtectSamples.Visible = false;
        _protectCalledFunctionResultsViewPanel.Visible = false;
        _protectInternalCircuitsResultsViewPanel.Visible = false;
      }

      // Runs in both branches, with or without a selected protect.
      UpdatePhysSignals();
    }

    private void UpdateCurrentProtectGeneralParametersView(CzgProtect2 currentProtect)
    {
      // Column 1 holds the values: row 0 is the name, row 1 the template title, row 2 the group
      // combo and row 3 the description.
      dtGrdVwGeneralParameters[1, 0].Value = currentProtect.Name;
      dtGrdVwGeneralParameters[1, 1].Value = currentProtect.LzgProtect.Title;
      DataGridViewComboBoxCell comboBoxCell = (DataGridViewComboBoxCell)dtGrdVwGeneralParameters[1, 2];
      List<ComboBoxItemModel> comboBoxItem = new List<ComboBoxItemModel>();
      // The first item carries a null value so that a protect without a group has an entry to
      // match.
      comboBoxItem.Add(new ComboBoxItemModel(Resources.ProtectsView2_ProtectsView2__нет_, null));
      comboBoxItem.AddRange(CZGConfig.ProtectGroupList.Select(item => new ComboBoxItemModel(item.Name, item)).ToList());

      // The old value is cleared before the item list is replaced, so it is never checked against
      // the new list.
      comboBoxCell.Value = null;
      comboBoxCell.DataSource = comboBoxItem;
      // A group that is not in the configured group list is not shown, and the cell value stays
      // null.
      if (CZGConfig.ProtectGroupList.Contains(currentProtect.ProtectGroup)) comboBoxCell.Value = currentProtect.ProtectGroup;

      // The Pro version is absent from this list. Under Pro or any unlisted version, the group
      // cell becomes read-only, shows no drop-down and gets the read-only background.
      bool isEditable = IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeBCIntGeneratorVersion || IsFreeRPAIntGeneratorVersion;
      if (!isEditable)
      {
        comboBoxCell.ReadOnly = true;
        comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        comboBoxCell.Style.BackColor = Features.ReadOnlyCellBackColor;
      }
      // The description row is written only when the grid has more than three rows.
      if (dtGrdVwGeneralParameters.RowCount > 3) dtGrdVwGeneralParameters[1, 3].Value = currentProtect.Description;
      // The grid height is set to its content so the collapsible panel can measure it.
      dtGrdVwGeneralParameters.Height = dtGrdVwGeneralParameters.PreferredSize.Height;
    }

    //обновить интерфейс входов выбранной защиты
    private void UpdateCurrentProtectInputsView(CzgProtect2 currentProtect)
    {
      int protectInputListCount = currentProtect.Inputs.Count;
      // Rows are cleared only when the count changes; otherwise the existing rows are reused and
      // overwritten.
      if (dtGrdVwProtectInputs.RowCount != protectInputListCount) dtGrdVwProtectInputs.Rows.Clear();
      dtGrdVwProtectInputs.RowCount = protectInputListCount;
      CzgChainsList2 chainList = CZGConfig.ChainList;

      foreach (var protectInput in currentProtect.Inputs)
      {
        // An input that is not visible has its binding removed in the model itself, not just in
        // the grid.
        if (!protectInput.Visible && protectInput.Binding != null) protectInput.Binding = null;
        LzgProtectInput2 lzgInput = protectInput.LzgInput;

        // Rows are addressed by protectInput.Index, which must lie in 0..Count-1 to match the row
        // count set above.
        dtGrdVwProtectInputs[0, protectInput.Index].Value = lzgInput.TemplateName;

        dtGrdVwProtectInputs.Rows[protectInput.Index].Visible = protectInput.Visible;

        DataGridViewComboBoxCell comboBoxCell = (DataGridViewComboBoxCell)dtGrdVwProtectInputs[1, protectInput.Index];
        comboBoxCell.Value = null;
        var allowedSensorInputTypes = protectInput.AllowedBindingSensorInputTypes;
        var allowedChainModes = protectInput.AllowedBindingChainModes;
        List<ComboBoxItemModel> comboBoxItem = new List<ComboBoxItemModel>();
        comboBoxItem.Add(new ComboBoxItemModel(Resources.ProtectsView2_ProtectsView2__нет_, null));
        string comboBoxAddInfo = string.Empty;
        // A phase input binds to a whole chain group. Candidate groups must match an allowed
        // sensor type, match an allowed chain mode or be CombineIpAndInI, and pass the sensor-mode
        // check. They must also have exactly three chains, and each group is represented by its
        // first chain.
        if (lzgInput.PhaseUsing == ProtectInputPhaseUsingType.Phases)
        {
          List<CzgChain2> chainsForBinding = chainList.ChainGroups.Where(item =>
                                                                         item.HasChainType(allowedSensorInputTypes) &&
                                                                         (item.HasChainMode(allowedChainModes) ||
                                                                          item.ChainMode == CzgChainMode.CombineIpAndInI) &&
                                                                         (protectInput.HasСheckSensorInputMode == false ||
                                                                          protectInput.SensorInputMode == item.SensorInputMode ||
                                                                          item.HarmonicForCreatingVector > 0)).
                                                                 Where(item => item.Chains.Count == 3).
                                                                 Select(item => item.Chains.First()).ToList();
          // Without a sensor-mode check, or for IAllHarmonics, every chain of an I-type group in
          // Full mode is also offered.
          if (protectInput.HasСheckSensorInputMode == false || protectInput.SensorInputMode == InputSensorMode.IAllHarmonics)
            chainsForBinding.AddRange(chainList.Where(chain => chain.ChainGroup.ChainType == CzgChainType2.ChainGroupType_I).Where(item => item.ChainGroup.ChainMode == CzgChainMode.Full));

          // A current binding that is not among the candidates is still put at the top so the cell
          // can display it, and the cell's error text warns that the chain type does not fit.
          if (protectInput.Binding != null && chainsForBinding.Contains(protectInput.Binding) == false)
          {
            chainsForBinding.Insert(0, protectInput.Binding);
            comboBoxAddInfo = Resources.ProtectsView2_UpdateCurrentProtectInputsView_Привязанная_цепь_не_подходит_по_типу;
          }
          comboBoxItem.AddRange(chainsForBinding.Select(item => new ComboBoxItemModel(GetChainTitle(item.ChainGroup), item)).ToList());
        }
        else
        {
          // A non-phase input binds to single chains. Because && binds tighter than ||, each
          // three-term group is one alternative. For example, an MNoHarmonic chain with
          // HarmonicForCreatingVector 2 fits an INoHarmonic input, and one with 0 fits an
          // IAllHarmonics input.
          List<CzgChain2> chainsForBinding = chainList.Where(item => item.HasChainType(allowedSensorInputTypes) &&
                                                                     (item.HasChainMode(allowedChainModes) ||
                                                                      item.ChainGroup.ChainMode == CzgChainMode.CombineIpAndInI) &&
                                                                     (!protectInput.HasСheckSensorInputMode ||
                                                                      protectInput.SensorInputMode == item.SensorInputMode ||
                                                                      item.SensorInputMode == InputSensorMode.MNoHarmonic &&
                                                                      item.HarmonicForCreatingVector > 0 &&
                                                                      protectInput.SensorInputMode == InputSensorMode.INoHarmonic ||
                                                                      item.SensorInputMode == InputSensorMode.MNoHarmonic &&
                                                                      item.HarmonicForCreatingVector == 0 &&
                                                                      protectInput.SensorInputMode == InputSensorMode.IAllHarmonics)).ToList();
          if(protectInput.HasСheckSensorInputMode == false || protectInput.SensorInputMode == InputSensorMode.IAllHarmonics)
            chainsForBinding.AddRange(chainList.Where(chain => chain.ChainGroup.ChainType == CzgChainType2.ChainGroupType_I).
                                                Where(item => item.ChainGroup.ChainMode == CzgChainMode.Full));

          if (protectInput.Binding != null && chainsForBinding.Contains(protectInput.Binding) == false)
          {
            chainsForBinding.Insert(0, protectInput.Binding);
            comboBoxAddInfo = Resources.ProtectsView2_UpdateCurrentProtectInputsView_Привязанная_цепь_не_подходит_по_типу;
          }

          // Here entries are titled per chain phase rather than per chain group.
          comboBoxItem.AddRange(chainsForBinding.Select(item => new ComboBoxItemModel(GetChainPhaseTitle(item), item)).ToList());
        }
        // The item list is assigned before Value, so the binding can be found among the items.
        comboBoxCell.DataSource = comboBoxItem;
        comboBoxCell.Value = protectInput.Binding;
        // An empty string clears any warning left by the previous refresh.
        comboBoxCell.ErrorText = comboBoxAddInfo;
        // The cell is editable only when the version is neither Pro nor Free, the input is visible
        // and the grid is enabled. For example, under the Pro version even a visible input is
        // read-only.
        comboBoxCell.ReadOnly = !(!IsProGeneratorVersion && !IsFreeGeneratorVersion && protectInput.Visible) || !dtGrdVwProtectInputs.Enabled;
        // Read-only cells keep only the drop-down button and get the read-only background;
        // editable cells get a full combo box on white.
        comboBoxCell.DisplayStyle = comboBoxCell.ReadOnly ? DataGridViewComboBoxDisplayStyle.DropDownButton : DataGridViewComboBoxDisplayStyle.ComboBox;
        comboBoxCell.Style.BackColor = comboBoxCell.ReadOnly ? Features.ReadOnlyCellBackColor : Color.White;
      }
      dtGrdVwProtectInputs.Height = dtGrdVwProtectInputs.PreferredSize.Height;
      // Column 0 is sized to the template names in the currently displayed cells.
      dtGrdVwProtectInputs.Columns[0].Width = dtGrdVwProtectInputs.Columns[0].GetPreferredWidth(DataGridViewAutoSizeColumnMode.DisplayedCells, true);
    }
    #endregion
  }
}
