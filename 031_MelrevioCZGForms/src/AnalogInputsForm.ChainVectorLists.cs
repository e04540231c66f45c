/*
 * Keeps the chain and vector parts of the analog inputs form in step with the configuration held
 * in CZGConfig. ReloadChains and ReloadVectors rebuild the two list views, keep the selection and
 * scroll position, then call the current-item view updates. The per-type Update methods fill the
 * detail panels and operand grids for calculated, decimation and protect items. The sample helpers
 * read and write each vector's sample indices, including the automatic patterns. The two
 * CommandsEnable methods recompute toolbar and menu states from the current selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGForms
{
    public partial class AnalogInputsForm : CZGDocumentView
    {
        /// <summary>
        /// Gives the one-based index followed by a colon, left-aligned in five characters, then the
        /// name. For example, Index 2 with name "Ua" gives "3:    Ua". A null chain gives the
        /// placeholder resource string instead.
        /// </summary>
        private static string GetChainTitle(CZGChain chain)
        {
            return chain == null
                ? Resources.AnalogInputsForm_AnalogInputsForm__нет_
                : String.Format(CultureInfo.CurrentCulture, "{0,-5} {1}", (chain.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", chain.Name);
        }

        private static CZGChain GetListItemChain(ListViewItem chainItem)
        {
            // The Tag holds the chain set by ReloadChains. A null item, such as a missing TopItem,
            // maps to null, which GetChainTitle can accept.
            return chainItem == null ? null : (CZGChain)chainItem.Tag;
        }

        private void ReloadChains()
        {
            // The flag stays raised for the whole rebuild and is cleared before
            // UpdateCurrentChainView runs.
            _reloadingChains = true;

            CZGChainList chainList = CZGConfig.ChainList;
            // The selection is kept as chain objects, not item indices, so it can be put back
            // after the items are recreated.
            CZGChain[] oldSelectedChains = SelectedChains;
            SelectedChains = Enumerable.Empty<CZGChain>().ToArray();

            // The scroll position is remembered by index; -1 stands for no top item.
            int listViewTopItemIndex = lstVwChains.TopItem != null ? lstVwChains.TopItem.Index : -1;

            lstVwChains.BeginUpdate();
            lstVwChains.Items.Clear();
            // Every item is rebuilt from scratch, with the chain in Tag and the icons and colour
            // picked from its type.
            lstVwChains.Items.AddRange((from chain in chainList
                                        select
                                            new ListViewItem
                                                {
                                                    Text = GetChainTitle(chain),
                                                    Tag = chain,
                                                    ImageIndex = (int) chain.ChainType - 1,
                                                    StateImageIndex = (int) chain.ChainType - 1,
                                                    ForeColor = GetChainColor(chain.ChainType)
                                                }).ToArray());
            lstVwChains.EndUpdate();

            SelectedChains = oldSelectedChains;

            // If none of the old chains could be reselected, for example after they were deleted,
            // the first chain is selected so the detail view has something to show.
            if (SelectedChains.Length == 0 && CZGConfig.ChainList.Count > 0)
            {
                SelectedChains = new[] { CZGConfig.ChainList[0] };
            }

            // ElementAtOrDefault gives null for -1 or for an index past a shortened list, so the
            // scroll position falls back to none instead of throwing.
            lstVwChains.TopItem = Enumerable.Cast<ListViewItem>(lstVwChains.Items).ElementAtOrDefault(listViewTopItemIndex);

            _reloadingChains = false;

            UpdateCurrentChainView();
        }

        /// <summary>
        /// Analog chains and unknown types are black, Discet chains red and Calculated chains blue.
        /// </summary>
        private static Color GetChainColor(CZGChainType chainType)
        {
            switch (chainType)
            {
                case CZGChainType.Analog:
                    return Color.Black;
                case CZGChainType.Discet:
                    return Color.Red;
                case CZGChainType.Calculated:
                    return Color.Blue;
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// Only chains with a lower index are offered as the source. A decimation chain at index 3
        /// can pick chains 0 to 2, and one at index 0 gets an empty list. The list positions in
        /// ChainList are taken to equal the chain indices.
        /// </summary>
        private void UpdateDecimationChainDecimationView(CZGDecimationChain decChain)
        {
            cmbBxDecimationChain.DataSource =
                Enumerable.Range(0, decChain.Index)
                    .Select(i => CZGConfig.ChainList[i])
                    .Select(item => new DisplayValuePair<string, CZGChain>(GetChainTitle(item), item))
                    .ToList();

            currentDecimationChainViewModel.Chain = decChain;
        }

        private void UpdateCalcChainFunctionView(CZGCalculatedChain chain)
        {
            // The null check comes before anything is changed, so a bad call leaves the view as it
            // was.
            if (chain == null) throw new ArgumentNullException("chain");

            currentCalculatedChainViewModel.Chain = chain;

            // The grid gets one row per operand. Column 0 holds a one-based label and column 1
            // holds an editor chosen by operand type.
            dtGrdChainFunctionOperands.RowCount = chain.Function.OperandsCount;
            for (int i = 0; i < chain.Function.OperandsCount; i++)
            {
                dtGrdChainFunctionOperands[0, i].Value =
                    String.Format(CultureInfo.CurrentCulture, Resources.AnalogInputsForm_UpdateCalcChainFunctionView_Операнд__0_, i + 1);

                CZGChainFunctionOperand operand = chain.Function.GetOperand(i);
                if (operand.OperandType == ChainFunctionOperandType.Chain)
                {
                    // The existing cell is reused when it is already a combo box. Otherwise the
                    // old cell is disposed and replaced, so switching a row between operand kinds
                    // never leaves a cell of the wrong type behind.
                    DataGridViewComboBoxCell cell = dtGrdChainFunctionOperands.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (cell == null)
                    {
                        dtGrdChainFunctionOperands[1, i].Dispose();
                        cell = new DataGridViewComboBoxCell { DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox };
                        dtGrdChainFunctionOperands[1, i] = cell;
                    }

                    cell.DisplayMember = "Display";
                    cell.ValueMember = "Value";
                    // As with decimation chains, an operand may only refer to a chain with a lower
                    // index. The items are DisplayValuePair objects, which is why DisplayMember
                    // and ValueMember are set before DataSource.
                    cell.DataSource = Enumerable.Range(0, chain.Index)
                        .Select(chainIndex => CZGConfig.ChainList[chainIndex])
                        .Select(item => new DisplayValuePair<string, CZGChain>(GetChainTitle(item), item))
                        .ToList();
                    // The operand value must be a chain from this list, or null, for the cell to
                    // show it.
                    cell.Value = operand.Value;
                }
                else
                {
                    DataGridViewTextBoxCell cell = dtGrdChainFunctionOperands.Rows[i].Cells[1] as DataGridViewTextBoxCell;
                    if (cell == null)
                    {
                        dtGrdChainFunctionOperands[1, i].Dispose();
                        cell = new DataGridViewTextBoxCell();
                        dtGrdChainFunctionOperands[1, i] = cell;
                        // The type and N4 format are set only when the cell is created; a reused
                        // text cell keeps them.
                        cell.ValueType = typeof (double);
                        cell.Style.Format = Features.DoubleParameterFormatN4;
                    }

                    // Non-chain operands are unboxed as double, so their stored value must be a
                    // boxed double.
                    cell.Value = (double)operand.Value;
                }
            }

            lblChainFunctionDescription.Text = GetChainFunctionDescription(chain.Function);

            // Both heights are recomputed after the rows change, so the grid and its group box
            // grow or shrink with the operand count.
            dtGrdChainFunctionOperands.Height = dtGrdChainFunctionOperands.PreferredSize.Height;
            grpBxChainCalculate.Height = grpBxChainCalculate.PreferredSize.Height;
        }

        private static string GetChainFunctionDescription(CZGChainFunction chainFunction)
        {
            // Only the subtraction and nominal functions carry an explanatory note; every other
            // function gets an empty description.
            switch (chainFunction.LZGFunction.Index)
            {
                case LZGChainFunctionList.SubFunctionIndex:
                    return Resources.AnalogInputsForm_GetChainFunctionDescription_Примечание__Из_первой_цепи_вычитается_вторая_;
                case LZGChainFunctionList.NominalationFunctionIndex:
                    return Resources.AnalogInputsForm_GetChainFunctionDescription_Примечание__Вторая_цепь_приводится_к_номиналу_первой_;
            }

            return string.Empty;
        }

        private static string GetAnalogInputTitle(CzgAnalogInput analogInput)
        {
            // Unlike the chain and vector titles, there is no padding: index 0 named "A" gives "1:
            // A".
            return string.Format(CultureInfo.CurrentCulture, "{0}: {1}", analogInput.Index + 1, analogInput.Name);
        }

        /// <summary>
        /// Updates only the text of the existing items, which is enough after a rename or
        /// renumbering that does not change the set or order of chains.
        /// </summary>
        private void UpdateChainsTitlesInChainsList()
        {
            foreach (ListViewItem item in lstVwChains.Items)
            {
                item.Text = GetChainTitle(GetListItemChain(item));
            }
        }

        private static CZGVector GetListItemVector(ListViewItem vectorItem)
        {
            return vectorItem == null ? null : (CZGVector)vectorItem.Tag;
        }

        /// <summary>
        /// A linear search that compares Tag by object reference. It returns null when the vector
        /// is no longer listed, and TopItem then falls back to none.
        /// </summary>
        private ListViewItem GetVectorListItem(CZGVector vector)
        {
            foreach (ListViewItem item in lstVwVectors.Items)
                if (item.Tag == vector)
                    return item;

            return null;
        }

        /// <summary>
        /// Unlike ReloadChains, the items are reused. The list is trimmed or padded to the vector
        /// count and each item is then rewritten in place.
        /// </summary>
        private void ReloadVectors()
        {
            _reloadingVectors = true;

            CZGVector[] oldSelectedVectors = SelectedVectors;
            // The scroll position is remembered by vector object rather than by index, so it
            // follows the vector if its position changes.
            CZGVector listViewTopItemVector = GetListItemVector(lstVwVectors.TopItem);
            
            lstVwVectors.BeginUpdate();
            SelectedVectors = null;

            // Extra items are removed from the end and blank ones appended. After both loops the
            // item count equals VectorList.Count.
            while (lstVwVectors.Items.Count > CZGConfig.VectorList.Count)
                lstVwVectors.Items.RemoveAt(lstVwVectors.Items.Count - 1);
            while (lstVwVectors.Items.Count < CZGConfig.VectorList.Count)
                lstVwVectors.Items.Add(string.Empty);
            
            foreach (CZGVector vector in CZGConfig.VectorList)
            {
                // Vector types without a case below keep the list's default text colour.
                Color vectorColor = lstVwVectors.ForeColor;
                
                switch (vector.VectorType)
                {
                    case CZGVectorType.DiffCurrentProjection:
                        vectorColor = Color.Red;
                        break;
                    case CZGVectorType.Virtual:
                        vectorColor = Color.Blue;
                        break;
                    case CZGVectorType.OtherProtect:
                        vectorColor = Color.Green;
                        break;
                    case CZGVectorType.Average:
                        vectorColor = Color.Gray;
                        break;
                }

                // Each vector is written to the item at its own Index, so indices must run from 0
                // to Count-1.
                ListViewItem item = lstVwVectors.Items[vector.Index];
                item.Text = GetVectorTitle(vector);
                item.Tag = vector;
                // The icon alternates by type parity: type value 1 gives image 3, 2 gives 4, and 3
                // gives 3 again.
                item.ImageIndex = 3 + ((int)vector.VectorType - 1) % 2;
                item.StateImageIndex = 3 + ((int)vector.VectorType - 1) % 2;
                item.ForeColor = vectorColor;
            }
            lstVwVectors.EndUpdate();

            lstVwVectors.TopItem = GetVectorListItem(listViewTopItemVector);
            
            SelectedVectors = oldSelectedVectors;

            // If nothing from the old selection survived, the first vector becomes current, or
            // null when the list is empty.
            if (SelectedVectors.Length == 0)
            {
                CurrentVector = CZGConfig.VectorList.FirstOrDefault();
            }
            
            _reloadingVectors = false;

            UpdateCurrentVectorView();
        }

        private void UpdateCurrentVectorSamplesView()
        {
            // The explicit cast throws if the current vector does not carry samples, so callers
            // must only use this for such vectors.
            var currVector = (CZGVectorWithSamples) CurrentVector;
            
            lblVectorSamplesCount.Text = currVector.Samples.Count.ToString(CultureInfo.CurrentCulture);
            
            // The ItemCheck handler is detached while the boxes are set here, so these changes do
            // not go back through it into the vector.
            BeginEditVectorSamplesControl();
            
            // Every box from 0 to CountSamples-1 is cleared first, then only the stored sample
            // indices are checked. Each stored index must be below the number of list items.
            for (int i = 0; i < CZGConfig.WorkingFrequency.CountSamples; i++)
                chkLstBxSamples.SetItemChecked(i, false);

            foreach (int sampleIndex in currVector.Samples)
                chkLstBxSamples.SetItemChecked(sampleIndex, true);
            
            EndEditVectorSamplesControl();
        }

        private void UpdateCurrentVectorSamplesSettingRuleView()
        {
            var currVector = (CZGVectorWithSamples)CurrentVector;
            
            if (CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0")
            {
                rdBtnVectorSamplesAutoSetting.Checked = currVector.SamplesSettingRule == CZGVectorSamplesSettingRule.Auto;
                rdBtnVectorSamplesManualSetting.Checked = currVector.SamplesSettingRule == CZGVectorSamplesSettingRule.Manual;

                chkBxVectorSamplesDiffProtectUsing.Visible = false;
            }
            else
            {
                // For older versions an Auto rule is kept only when the samples match one of the
                // two automatic patterns. The check box shows which pattern matched.
                if (currVector.SamplesSettingRule == CZGVectorSamplesSettingRule.Auto)
                {
                    if (IsVectorSamplesAutoSetForDiffProtect((CZGVectorWithSamples)CurrentVector))
                    {
                        rdBtnVectorSamplesAutoSetting.Checked = true;
                        chkBxVectorSamplesDiffProtectUsing.Checked = true;
                    }
                    else if (IsVectorSamplesAutoSetForNotDiffProtect((CZGVectorWithSamples)CurrentVector))
                    {
                        rdBtnVectorSamplesAutoSetting.Checked = true;
                        chkBxVectorSamplesDiffProtectUsing.Checked = false;
                    }
                    else
                    {
                        // Samples that match neither pattern turn the vector's rule to Manual in
                        // the configuration itself, so showing the view can change the document.
                        CZGConfig.VectorList.SetVectorSampleSettingRule(currVector, CZGVectorSamplesSettingRule.Manual);
                    }
                }

                // This is checked after the step above, so a rule just turned to Manual also
                // selects the manual radio button.
                if (currVector.SamplesSettingRule == CZGVectorSamplesSettingRule.Manual)
                {
                    rdBtnVectorSamplesManualSetting.Checked = true;
                }

                chkBxVectorSamplesDiffProtectUsing.Visible = rdBtnVectorSamplesAutoSetting.Checked;
            }

            // Samples can be edited by hand only while the manual rule is selected.
            chkLstBxSamples.Enabled = rdBtnVectorSamplesManualSetting.Checked;
        }

        private void UpdateCalcVectorView(CZGCalculatedVector calcVector)
        {
            // The function combo is selected by its LZG function object.
            cmbBxVectorFunction.SelectedValue = calcVector.Function.LZGFunction;

            dtGrdVectorFunctionOperands.RowCount = calcVector.Function.OperandsCount;
            for (int i = 0; i < calcVector.Function.OperandsCount; i++)
            {
                dtGrdVectorFunctionOperands.Rows[i].Cells[0].Value =
                    String.Format(CultureInfo.CurrentCulture, Resources.AnalogInputsForm_UpdateCalcChainFunctionView_Операнд__0_, i + 1);

                var operand = calcVector.Function.GetOperand(i);
                // This mirrors the chain operand grid. Manual operands are edited as doubles, and
                // Vector operands pick from vectors with a lower index. Operands of any other type
                // leave column 1 as it is.
                if (operand.OperandType == VectorFunctionOperandType.Manual)
                {
                    var cell = dtGrdVectorFunctionOperands.Rows[i].Cells[1] as DataGridViewTextBoxCell;
                    if (cell == null)
                    {
                        dtGrdVectorFunctionOperands.Rows[i].Cells[1].Dispose();
                        cell = new DataGridViewTextBoxCell();
                        dtGrdVectorFunctionOperands.Rows[i].Cells[1] = cell;
                        cell.Style.Format = Features.DoubleParameterFormatN4;
                        cell.ValueType = typeof (double);
                    }

                    cell.Value = (double)operand.Value;
                }
                else if (operand.OperandType == VectorFunctionOperandType.Vector)
                {
                    var cell = dtGrdVectorFunctionOperands.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (cell == null)
                    {
                        dtGrdVectorFunctionOperands.Rows[i].Cells[1].Dispose();
                        cell = new DataGridViewComboBoxCell { DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox };
                        dtGrdVectorFunctionOperands.Rows[i].Cells[1] = cell;
                    }

                    // The value is cleared before the items, so the cell never holds a title that
                    // is no longer among its items.
                    cell.Value = null;
                    cell.Items.Clear();
                    for (int j = 0; j < calcVector.Index; j++)
                        cell.Items.Add(GetVectorTitle(CZGConfig.VectorList[j]));

                    // Vector operands are stored in the cell as title strings, not as vector
                    // objects, so the saved value is matched by its title text.
                    cell.Value = operand.Value != null ? GetVectorTitle((CZGVector)operand.Value) : null;
                }
            }

            dtGrdVectorFunctionOperands.Height = dtGrdVectorFunctionOperands.PreferredSize.Height;
            grpBxVectorCalculate.Height = grpBxVectorCalculate.PreferredSize.Height;

            // Calculated vectors also carry samples, so the samples list and its rule are
            // refreshed last.
            UpdateCurrentVectorSamplesView();
            UpdateCurrentVectorSamplesSettingRuleView();
        }

        private void UpdateProtectVectorView(CZGProtectVector protectVector)
        {
            // The parameter grid uses fixed row positions: rows 6 to 9 by number and the rest
            // through named constants.
            dataGrdVwVectorParameters.Rows[6].Cells[1].Value = protectVector.SensorInputValue;
            dataGrdVwVectorParameters.Rows[7].Cells[1].Value = protectVector.SensorOutputValue;
            var cell = (DataGridViewComboBoxCell) dataGrdVwVectorParameters.Rows[8].Cells[1];
            // The sensor type's enum value is used as a position in the combo's items, so the item
            // order must follow the enum.
            cell.Value = cell.Items[(int) protectVector.SensorType];
            dataGrdVwVectorParameters.Rows[9].Cells[1].Value = protectVector.SensorMinValue;
            dataGrdVwVectorParameters.Rows[ProtectVectorSensorMaxValueRowIndex].Cells[1].Value = protectVector.SensorMaxValue;
            dataGrdVwVectorParameters.Rows[ProtectVectorIndicationCoeffRowIndex].Cells[1].Value = protectVector.IndicationCoeff;
            dataGrdVwVectorParameters.Rows[ProtectVectorDecimationCountRowIndex].Cells[1].Value = protectVector.DecimationCount;
            dataGrdVwVectorParameters.Rows[ProtectVectorHurmonicNumberRowIndex].Cells[1].Value = protectVector.HarmonicNumber;
        }

        private static string GetVectorTitle(CZGVector vector)
        {
            return vector == null
                ? Resources.AnalogInputsForm_AnalogInputsForm__нет_
                : String.Format(CultureInfo.CurrentCulture, "{0,-5} {1}", (vector.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", vector.Name);
        }

        /// <summary>
        /// Each sample index sets one bit, so order and duplicates do not matter. Samples {1, 3},
        /// for example, give 0b1010. The result is compared with a fixed bit pattern.
        /// </summary>
        private static bool IsVectorSamplesAutoSetForDiffProtect(CZGVectorWithSamples vector)
        {
            uint hexSamples = 0;
            foreach (int item in vector.Samples)
                hexSamples |= (uint)(1 << item);

            return hexSamples == 0xAAAAAA;
        }

        /// <summary>
        /// Every vector with samples in the same nominal group gets the same set: every second
        /// sample starting at 1. With 8 samples per period this gives 1, 3, 5 and 7.
        /// </summary>
        private void AutoSetVectorSamplesForDiffProtect(CZGVectorWithSamples vector)
        {
            const int period = 2;

            foreach (CZGVector curVector in CZGConfig.VectorList.GetVectorsOfTheSameNominalGroup(vector))
            {
                var curVectorAsVectorWithSamples = curVector as CZGVectorWithSamples;
                if (curVectorAsVectorWithSamples != null)
                {
                    curVectorAsVectorWithSamples.Samples.Clear();

                    for (int i = period - 1; i < CZGConfig.WorkingFrequency.CountSamples; i += period)
                    {
                        curVectorAsVectorWithSamples.Samples.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Same bit folding as the diff-protect check, compared with a different fixed pattern.
        /// </summary>
        private static bool IsVectorSamplesAutoSetForNotDiffProtect(CZGVectorWithSamples vector)
        {
            uint hexSamples = 0;
            foreach (int item in vector.Samples)
                hexSamples |= (uint)(1 << item);

            return hexSamples == 0x444444;
        }

        /// <summary>
        /// The pattern is every fourth sample starting at 2, applied to the whole nominal group.
        /// With 8 samples this gives 2 and 6, which fold to the mask 0x44.
        /// </summary>
        private void AutoSetVectorSamplesForNotDiffProtect(CZGVectorWithSamples vector)
        {
            const int period = 4;

            foreach (CZGVector curVector in CZGConfig.VectorList.GetVectorsOfTheSameNominalGroup(vector))
            {
                var curVectorAsVectorWithSamples = curVector as CZGVectorWithSamples;
                if (curVectorAsVectorWithSamples != null)
                {
                    curVectorAsVectorWithSamples.Samples.Clear();

                    for (int i = period - 2; i < CZGConfig.WorkingFrequency.CountSamples; i += period)
                    {
                        curVectorAsVectorWithSamples.Samples.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Must be paired with EndEditVectorSamplesControl. Removing a handler that is not attached
        /// does nothing, but two End calls would attach it twice.
        /// </summary>
        private void BeginEditVectorSamplesControl()
        {
            chkLstBxSamples.ItemCheck -= chkLstBxSamples_ItemCheck;
        }

        private void EndEditVectorSamplesControl()
        {
            chkLstBxSamples.ItemCheck += chkLstBxSamples_ItemCheck;
        }

        private void UpdateChainsCommandsEnable()
        {
            CZGChain[] selectedChains = SelectedChains;

            bool deleteChainEnable = selectedChains.Length != 0;
            tlStrpBtnDeleteChain.Enabled = deleteChainEnable;
            tlStrpCntxtMnuItmDeleteChain.Enabled = deleteChainEnable;

            // Adding a real chain does not depend on the selection.
            bool addRealChainEnable = true;
            tlStrpCntxtMnuItmAddRealChain.Enabled = addRealChainEnable;
            tlStrpMnuItmAddRealChain.Enabled = addRealChainEnable;

            // A calculated chain needs at least one selected chain, and every selected chain must
            // be Analog or Discet.
            bool addCalcChainEnable = GetCalcChainAddCommandEnable();
            tlStrpCntxtMnuItmAddCalculatedChain.Enabled = addCalcChainEnable;

            bool addDecChainEnable = selectedChains.Length != 0;
            tlStrpCntxtMnuItmAddDecimationChain.Enabled = addDecChainEnable;

            // Only the first selected chain is checked for moving up and only the last for moving
            // down, so SelectedChains is taken to be in index order.
            bool moveChainUpEnable = GetChainsMoveUpCommandEnable();
            tlStrpBtnUpChain.Enabled = moveChainUpEnable;

            bool moveChainDownEnable = GetChainsMoveDownCommandEnable();
            tlStrpBtnDownChain.Enabled = moveChainDownEnable;

            bool addVectorFromChainsEnable = selectedChains.Length != 0;
            cntxtMnuItmAddRealVectorsFromChains.Enabled = addVectorFromChainsEnable;
        }

        private bool GetCalcChainAddCommandEnable()
        {
            CZGChain[] selectedChains = SelectedChains;
            if (selectedChains.Length == 0) return false;
            foreach (var curSelectedChain in selectedChains)
                if (curSelectedChain.ChainType != CZGChainType.Analog && curSelectedChain.ChainType != CZGChainType.Discet)
                    return false;

            return true;
        }

        private bool GetChainsMoveUpCommandEnable()
        {
            return SelectedChains.Length != 0 && SelectedChains[0].Index != 0;
        }

        private bool GetChainsMoveDownCommandEnable()
        {
            CZGChain[] selectedChains = SelectedChains;
            if (selectedChains.Length == 0) return false;
            CZGChain lastSelectedChain = selectedChains[selectedChains.Length - 1];
            return lastSelectedChain.Index != CZGConfig.ChainList.Count - 1;
        }

        private void UpdateVectorsCommandsEnable()
        {
            CZGVector[] selectedVectors = SelectedVectors;
            // The distinct types of the selection, used by several rules below.
            var selectedVectorTypes = new List<CZGVectorType>(GetVectorTypes(selectedVectors));

            bool deleteVectorEnable = selectedVectors.Length != 0;
            tlStrpBtnRemoveProtect.Enabled = deleteVectorEnable;
            cntxtMnuItmDeleteVector.Enabled = deleteVectorEnable;

            bool addCalcVectorEnable = selectedVectors.Length != 0;
            // A calculated vector may be added only when every selected vector is a diff or
            // restrain current projection. Removing those two types must leave no other type.
            if (selectedVectors.Length != 0)
            {
                var selectedVectorTypesA = new List<CZGVectorType>(selectedVectorTypes);
                selectedVectorTypesA.Remove(CZGVectorType.DiffCurrentProjection);
                selectedVectorTypesA.Remove(CZGVectorType.RestrainCurrentProjection);

                addCalcVectorEnable = selectedVectorTypesA.Count == 0;
            }
            tlStrpCntxtMnuItmAddCalculatedVector.Enabled = addCalcVectorEnable;

            // An average vector needs a selection made only of restrain current projections.
            bool isAddAvarageVectorEnabled = selectedVectors.Length != 0 && selectedVectorTypes.Count == 1 && selectedVectorTypes[0] == CZGVectorType.RestrainCurrentProjection;
            tlStrpCntxtMnuItmAddAvarageVector.Enabled = isAddAvarageVectorEnabled;

            bool addVirtVectorEnable = selectedVectors.Length != 0;
            tlStrpCntxtMnuItmAddVirtualVector.Enabled = addVirtVectorEnable;

            // A move is allowed only for a selection of one non-Virtual type whose neighbour in
            // that direction has the same type, so vectors stay inside the block of their own
            // type.
            bool moveChainUpEnable = selectedVectors.Length != 0 && selectedVectorTypes.Count == 1 && selectedVectorTypes[0] != CZGVectorType.Virtual && 
                selectedVectors[0].Index > 0 && selectedVectors[0].VectorType == CZGConfig.VectorList[selectedVectors[0].Index - 1].VectorType;
            tlStrpBtnUpVector.Enabled = moveChainUpEnable;

            bool moveChainDownEnable = selectedVectors.Length != 0 && selectedVectorTypes.Count == 1 && selectedVectorTypes[0] != CZGVectorType.Virtual && 
                selectedVectors[selectedVectors.Length - 1].Index != CZGConfig.VectorList.Count - 1 && selectedVectors[selectedVectors.Length - 1].VectorType == CZGConfig.VectorList[selectedVectors[selectedVectors.Length - 1].Index + 1].VectorType;
            tlStrpBtnDownVector.Enabled = moveChainDownEnable;
        }

        /// <summary>
        /// Returns each type once, in the order first met; an empty input gives an empty array.
        /// </summary>
        private static CZGVectorType[] GetVectorTypes(IEnumerable<CZGVector> vectorList)
        {
            var vectorTypes = new List<CZGVectorType>();
            foreach (var curVector in vectorList)
                if (!vectorTypes.Contains(curVector.VectorType))
                    vectorTypes.Add(curVector.VectorType);
            return vectorTypes.ToArray();
        }
    }
}
