/*
 * Keeps the analog inputs form in step with the loaded configuration. OnInitalizing recomputes
 * stale vector data and fills the chain, sensor and vector-function combo boxes and context
 * submenus. It then loads the chain and vector lists and selects the first vector.
 * OnWiringCzgEvents subscribes handlers to configuration lists, and OnUnwiringCzgEvents removes
 * the same set. Those handlers never touch controls; they pass a named view update action to
 * RequestViewUpdateAction. UpdateCurrentChainView shows and fills the group boxes that match the
 * current chain's type and the configuration version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Utils;
using System.Globalization;
using Melrevio.UUtils;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.CZGForms
{
    public partial class AnalogInputsForm : CZGDocumentView
    {
        /// <summary>
        /// Shared cell validation for an operand grid, with the caller supplying the message box
        /// caption in message. Only column 1 is checked, and only when that cell is a text box
        /// cell, so combo cells in that column always pass. A value DataParser.TryParseDouble
        /// rejects shows the error and sets e.Cancel, which in WinForms keeps the user in the cell
        /// until it is corrected.
        /// </summary>
        private void dtGrdFunctionOperands_CellValidating(object sender, DataGridViewCellValidatingEventArgs e, string message)
        {
            if (e.ColumnIndex == 1)
            {
                DataGridView view = (DataGridView)sender;
                string errorMessage = string.Empty;
                if (view[e.ColumnIndex, e.RowIndex] is DataGridViewTextBoxCell)
                {
                    double val;
                    if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out val))
                    {
                        errorMessage = Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_dtGrdVectorFunctionOperands_CellValidating_Operand_value_entered_incorrectly_Insert_number;
                    }
                }
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    MessageBox.Show(errorMessage, message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
            }
        }

        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            // Each entry's Index and Name go into the log text. For example, an entry with Index 0
            // and Name "Ua" becomes the line "1: Ua", so indices are shown one-based.
            var tr = GetCalcVectorsNeedForRecomputingNominalOrTaransformation();
            if (tr.Count > 0)
            {
                string str = string.Empty;
                foreach (var item in tr)
                {
                    str += string.Format("{0}: {1}\n", item.Index + 1, item.Name);
                }
                // The names are collected first and then all vectors are recomputed, not only the
                // listed ones. The log therefore names exactly the vectors that triggered the
                // recomputation.
                RecomputeNominalAndTransformationOfAllVectors();
                LogInfo(Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_OnInitalizing_ + str);
            }
            // Protect vectors are checked only when the configuration's CZG version compares at
            // least 4.0.3.0. Each one is recomputed only if the protect list reports that it must
            // be, and each recomputation is logged with the vector's name.
            if (CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.3.0")
            {
                foreach (CZGProtectVector v in CZGConfig.VectorList.OfType<CZGProtectVector>())
                {
                    var pl = CZGConfig.ProtectList;
                    if (pl.ParametersOfProtectVectorMustBeRecomputed(v))
                    {
                        pl.RecomputeParametersOfProtectVector(v);
                        LogInfo(String.Format(CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_OnInitalizing_Параметры_защитного_вектора__0__были_пересчитаны, v.Name));
                    }
                }
            }

            var chainFuncList = CZGConfig.LZGConfig.ChainFunctionList;
            // The chain function combo lists the functions in configuration order, each wrapped
            // with its name as display text and the function as value.
            this.cmbBxChainFunction.DataSource = (from item in chainFuncList
                          select new DisplayValuePair<string, LZGChainFunction>(item.Name, item)).ToList();

            // Every chain function also becomes an entry in the add-calculated-chain submenu. The
            // function is stored in Tag, which ChainFuncItem_Click casts back, so Tag must hold an
            // LZGChainFunction.
            foreach (LZGChainFunction item in chainFuncList)
            {
                var tsi = tlStrpCntxtMnuItmAddCalculatedChain.DropDownItems.Add(item.Name);
                tsi.Tag = item;
                tsi.Click += this.ChainFuncItem_Click;
            }

            // The sensors are sorted in a copied list, so the configuration's own sensor list
            // keeps its order. The comparison uses the current culture on names.
            var lzgSensorList = new List<LZGSensor>(CZGConfig.LZGConfig.SensorList);
            lzgSensorList.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCulture));
            this.cmbBxSensor.DataSource = (from item in lzgSensorList
                          select new DisplayValuePair<string, LZGSensor>(item.Name, item)).ToList();
            // With no sensors the combo is disabled rather than left empty and selectable.
            this.cmbBxSensor.Enabled = this.cmbBxSensor.Items.Count > 0;

            ReloadChains();

            // Получили расчетные функции по векторам
            var vectorFuncList = from item in CZGConfig.LZGConfig.VectorFunctionList
                                 where item.ResultType == VectorFunctionResultType.Vector
                                 select item;
            // These member names must match the properties of DisplayValuePair for the combo to
            // show names and return the LZGVectorFunction itself as its value.
            cmbBxVectorFunction.DisplayMember = "Display";
            cmbBxVectorFunction.ValueMember = "Value";
            cmbBxVectorFunction.DataSource = (from item in vectorFuncList
                                              select new DisplayValuePair<string, LZGVectorFunction>(item.Name, item)).ToList();
           
            // The submenu is emptied before it is filled, so it ends up holding exactly the
            // vector-result functions from the query below. The query is deferred and runs again
            // here, applying the same ResultType filter.
            tlStrpCntxtMnuItmAddCalculatedVector.DropDownItems.Clear();
            foreach (LZGVectorFunction item in vectorFuncList)
            {
                var tsi = tlStrpCntxtMnuItmAddCalculatedVector.DropDownItems.Add(item.Name);
                tsi.Tag = item;
                tsi.Click += this.VectorFuncItem_Click;
            }

            ReloadVectors();
            // The first vector becomes current, or null for an empty list. This is set before the
            // view updates below, which read CurrentVector.
            CurrentVector = CZGConfig.VectorList.Count > 0 ? CZGConfig.VectorList[0] : null;

            // Настройка для версии 4.0.2
            tlStrpBtnChainFrequencyGroups.Visible = CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0";

            UpdateCurrentChainView();
            UpdateCurrentVectorView();
            UpdateChainsCommandsEnable();
            UpdateVectorsCommandsEnable();
        }

        /// <summary>
        /// A click is ignored while no chains are selected, because the calculated chain is built
        /// from the selection.
        /// </summary>
        private void ChainFuncItem_Click(object sender, EventArgs e)
        {
            if (SelectedChains.Length == 0) return;
            LZGChainFunction func = (LZGChainFunction)((ToolStripItem)sender).Tag;
            AddCalcChainFromSelectedChains(func);
        }

        /// <summary>
        /// The function comes from the Tag set in OnInitalizing, and the new calculated vector is
        /// built from the currently selected vectors.
        /// </summary>
        private void VectorFuncItem_Click(object sender, EventArgs e)
        {
            ToolStripItem item = (ToolStripItem)sender;
            LZGVectorFunction vectFunc = (LZGVectorFunction)item.Tag;
            CreateCalcVectorFromSelectedVectors(vectFunc);
        }

        private void ellpsCellNominalGroup_EllipsisClick(object sender, EventArgs e)
        {
            EditVectorsGroups();
        }

        /// <summary>
        /// Every subscription here has a matching removal in OnUnwiringCzgEvents. Adding a handler
        /// without its removal would leave the form attached to the configuration lists. The base
        /// is called first here and last in unwiring, mirroring the order.
        /// </summary>
        protected override void OnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();

            // Adding, removing and moving a chain all map to one handler that reloads the whole
            // chain list.
            CZGConfig.ChainList.ChainAdded += ChainList_ChainAddedOrRemoved;
            CZGConfig.ChainList.ChainRemoved += ChainList_ChainAddedOrRemoved;
            CZGConfig.ChainList.ChainMoved += ChainList_ChainAddedOrRemoved;
            CZGConfig.ChainList.ElementCzgParamenterChanged += ChainList_ElementCzgParamenterChanged; ;
            CZGConfig.ChainList.ElementNameChanged += ChainList_ElementNameChanged;
            CZGConfig.FrequecyGroupList.FrequencyGroupAdded += FrequencyGroupList_FrequencyGroupAddedOrRemoved;
            CZGConfig.FrequecyGroupList.FrequencyGroupRemoved += FrequencyGroupList_FrequencyGroupAddedOrRemoved;
            CZGConfig.AnalogInputs.AnalogInputAdded += AnalogInputs_AnalogInputAdded;
            CZGConfig.AnalogInputs.AnalogInputRemoved += AnalogInputs_AnalogInputRemoved;
            CZGConfig.AnalogInputs.AnalogInputNameChanged += AnalogInputs_AnalogInputNameChanged;

            CZGConfig.VectorList.ElementCzgParamenterChanged += VectorList_ElementCzgParamenterChanged; ;
            CZGConfig.VectorList.ElementNameChanged += VectorList_ElementNameChanged;
            CZGConfig.VectorList.VectorAdded += VectorList_VectorAdded;
            CZGConfig.VectorList.VectorRemoved += VectorList_VectorRemoved;
            CZGConfig.VectorList.VectorMoved += VectorList_VectorMoved;
        }

        protected override void OnUnwiringCzgEvents()
        {
            CZGConfig.ChainList.ElementCzgParamenterChanged -= ChainList_ElementCzgParamenterChanged;
            CZGConfig.ChainList.ChainAdded -= ChainList_ChainAddedOrRemoved;
            CZGConfig.ChainList.ChainRemoved -= ChainList_ChainAddedOrRemoved;
            CZGConfig.ChainList.ChainMoved -= ChainList_ChainAddedOrRemoved;
            CZGConfig.ChainList.ElementNameChanged -= ChainList_ElementNameChanged;
            CZGConfig.FrequecyGroupList.FrequencyGroupAdded -= FrequencyGroupList_FrequencyGroupAddedOrRemoved;
            CZGConfig.FrequecyGroupList.FrequencyGroupRemoved -= FrequencyGroupList_FrequencyGroupAddedOrRemoved;
            CZGConfig.AnalogInputs.AnalogInputAdded -= AnalogInputs_AnalogInputAdded;
            CZGConfig.AnalogInputs.AnalogInputRemoved -= AnalogInputs_AnalogInputRemoved;
            CZGConfig.AnalogInputs.AnalogInputNameChanged -= AnalogInputs_AnalogInputNameChanged;

            CZGConfig.VectorList.ElementCzgParamenterChanged -= VectorList_ElementCzgParamenterChanged;
            CZGConfig.VectorList.ElementNameChanged -= VectorList_ElementNameChanged;
            CZGConfig.VectorList.VectorAdded -= VectorList_VectorAdded;
            CZGConfig.VectorList.VectorRemoved -= VectorList_VectorRemoved;
            CZGConfig.VectorList.VectorMoved -= VectorList_VectorMoved;
            base.OnUnwiringCzgEvents();
        }

        /// <summary>
        /// Parameter changes matter only for the chain being displayed. Changes to other chains are
        /// ignored, since the list shows only titles.
        /// </summary>
        private void ChainList_ElementCzgParamenterChanged(object sender, CzgElementEventArgs<ICzgElement> e)
        {
            if (e.Element == CurrentChain)
            {
                RequestViewUpdateAction(ViewUpdateAction_UpdateCurrentChainView);
            }
        }

        private void ChainList_ChainAddedOrRemoved(object sender, CzgElementEventArgs<CZGChain> e)
        {
            RequestViewUpdateAction(ViewUpdateAction_ReloadChains);
        }

        /// <summary>
        /// A renamed chain only needs its title refreshed in the list, not a full reload.
        /// </summary>
        private void ChainList_ElementNameChanged(object sender, CzgElementEventArgs<ICzgElement> e)
        {
            RequestViewUpdateAction(ViewUpdateAction_UpdateChainsTitlesInChainsList);
        }

        /// <summary>
        /// Frequency groups feed only the FrequencyGroup row of a real chain. Other chain types
        /// therefore skip the refresh.
        /// </summary>
        private void FrequencyGroupList_FrequencyGroupAddedOrRemoved(object sender, CzgFrequencyGroupEventArgs e)
        {
            if (CurrentChain != null && CurrentChain.ChainType == CZGChainType.Real)
            {
                RequestViewUpdateAction(ViewUpdateAction_UpdateCurrentChainView);
            }
        }

        /// <summary>
        /// Analog inputs are shown only for real chains, in the grid and its combo column. Adding,
        /// removing or renaming one refreshes the view only while a real chain is current.
        /// </summary>
        private void AnalogInputs_AnalogInputRemoved(object sender, CzgElementEventArgs<CzgAnalogInput> e)
        {
            if (CurrentChain != null && CurrentChain.ChainType == CZGChainType.Real)
            {
                RequestViewUpdateAction(ViewUpdateAction_UpdateCurrentChainView);
            }
        }

        private void AnalogInputs_AnalogInputAdded(object sender, CzgElementEventArgs<CzgAnalogInput> e)
        {
            if (CurrentChain != null && CurrentChain.ChainType == CZGChainType.Real)
            {
                RequestViewUpdateAction(ViewUpdateAction_UpdateCurrentChainView);
            }
        }


        private void AnalogInputs_AnalogInputNameChanged(object sender, CzgElementEventArgs<CzgAnalogInput> e)
        {
            if (CurrentChain != null && CurrentChain.ChainType == CZGChainType.Real)
            {
                RequestViewUpdateAction(ViewUpdateAction_UpdateCurrentChainView);
            }
        }

        /// <summary>
        /// Only a parameter change on the displayed vector refreshes the vector view.
        /// </summary>
        private void VectorList_ElementCzgParamenterChanged(object sender, CzgElementEventArgs<ICzgElement> e)
        {
            if (e.Element == CurrentVector)
            {
                RequestViewUpdateAction(ViewUpdateAction_UpdateCurrentVectorView);
            }
        }

        private void VectorList_VectorAdded(object sender, CzgElementEventArgs<CZGVector> e)
        {
            var v = e.Element;
            if (v.Owner.Owner.Versions[CZGVersionType.CZG] >= "4.0.2.0") v.Owner.UpdateVectorsSamples();
            RequestViewUpdateAction(ViewUpdateAction_ReloadVectors);
        }

        /// <summary>
        /// Removal reuses the add handler, so it gets the same sample update and list reload.
        /// </summary>
        private void VectorList_VectorRemoved(object sender, CzgElementEventArgs<CZGVector> e)
        {
            VectorList_VectorAdded(sender, e);
        }

        /// <summary>
        /// A move only reorders the list, so it requests a reload without the sample update that
        /// add and remove perform.
        /// </summary>
        private void VectorList_VectorMoved(object sender, CzgElementEventArgs<CZGVector> e)
        {
            RequestViewUpdateAction(ViewUpdateAction_ReloadVectors);
        }

        private void VectorList_ElementNameChanged(object sender, CzgElementEventArgs<ICzgElement> e)
        {
            RequestViewUpdateAction(ViewUpdateAction_UpdateVectorsTitlesInVectorsList);
        }

        /// <summary>
        /// A general view update rebuilds both lists. The current chain and vector panels are left
        /// to their own update actions.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            ReloadChains();
            ReloadVectors();
        }

        /// <summary>
        /// Rebuilds the right-hand panel for CurrentChain. With no chain, all five group boxes are
        /// hidden and nothing is filled.
        /// </summary>
        private void UpdateCurrentChainView()
        {
            var chain = CurrentChain;
            if (chain == null)
            {
                grpBxChainParameters.Visible = false;
                grpBxRealChainSignalSource.Visible = false;
                grpBxRealChainAnalogInputs.Visible = false;
                grpBxChainCalculate.Visible = false;
                grpBxDecimationChain.Visible = false;
            }
            else
            {
                currentChainViewModel.Chain = chain;

                bool needToUpdateFrequencyGroupInChain = chain.ChainType == CZGChainType.Real && CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0";
                var item = propVwChainGeneralParameters.Items["FrequencyGroup"];
                item.Visible = needToUpdateFrequencyGroupInChain;

                propVwChainGeneralParameters.Height = propVwChainGeneralParameters.PreferredSize.Height;
                grpBxChainParameters.Height = grpBxChainParameters.PreferredSize.Height;

                switch (chain.ChainType)
                {
                    case CZGChainType.Real:
                        {
                            var realChain = (CZGRealChain)chain;
                            // The sensor input combo lists the inputs of the sensor behind the
                            // chain's current sensor input. A chain without a sensor input gets a
                            // null data source, which empties the combo.
                            var sensorInputs = realChain.SensorInput != null ? realChain.SensorInput.Sensor.Inputs : null;
                            this.cmbBxSensorInput.DataSource = sensorInputs != null ? (from i in sensorInputs
                                                       select new DisplayValuePair<string, LZGSensorInput>(i.Name, i)).ToList() : null;

                            var frequencyGroupList = (PropertiesViewComboBoxItem)propVwChainGeneralParameters.Items["FrequencyGroup"];
                            // The frequency group choices are the indices 0 to Count-1, with the
                            // same value for display and value. For example, three groups give 0,
                            // 1 and 2.
                            frequencyGroupList.DataSource = (from i in Enumerable.Range(0, CZGConfig.FrequecyGroupList.Count)
                                                             select new DisplayValuePair<int, int>(i, i)).ToList();

                            var dataGridViewComboBoxColumn = (DataGridViewComboBoxColumn)dtGrdVwAnalogInputs.Columns[1];
                            dataGridViewComboBoxColumn.DisplayMember = "Display";
                            dataGridViewComboBoxColumn.ValueMember = "Value";

                            // Column 1 offers every analog input in the configuration, titled
                            // through GetAnalogInputTitle. This lets the cell values set below,
                            // which are CzgAnalogInput objects, match an item's Value.
                            dataGridViewComboBoxColumn.DataSource = (from i in CZGConfig.AnalogInputs
                                                            select new DisplayValuePair<string, CzgAnalogInput>(GetAnalogInputTitle(i), i)).ToList();

                            // RowCount is set before the loop so every indexed cell below exists.
                            // There is one row per analog input slot of the chain.
                            dtGrdVwAnalogInputs.RowCount = realChain.AnalogInputs.Count;
                            for (int i = 0; i < realChain.AnalogInputs.Count; i++)
                            {
                                var aiTemplateName = realChain.AnalogInputs.GetAnalogInputTemplateName(i);
                                // The template name labels the row. When it is null or empty, a
                                // resource text is shown instead.
                                dtGrdVwAnalogInputs[0, i].Value = !string.IsNullOrEmpty(aiTemplateName) ? aiTemplateName : Melrevio.CZGForms.Properties.Resources.AnalogInputsForm_UpdateCurrentChainView_Аналоговый_вход;

                                dtGrdVwAnalogInputs[1, i].Value = realChain.AnalogInputs[i];
                            }
                            // The grid and its group box are resized after filling so all rows
                            // show without a scrollbar gap.
                            dtGrdVwAnalogInputs.Height = dtGrdVwAnalogInputs.PreferredSize.Height;
                            grpBxRealChainAnalogInputs.Height = grpBxRealChainAnalogInputs.PreferredSize.Height;

                            currentRealChainViewModel.Chain = realChain;
                        }
                        break;

                    case CZGChainType.Calculated:
                        UpdateCalcChainFunctionView((CZGCalculatedChain)chain);
                        break;

                    case CZGChainType.Decimation:
                        UpdateDecimationChainDecimationView((CZGDecimationChain)chain);
                        break;
                }

                grpBxChainParameters.Visible = true;
                grpBxRealChainSignalSource.Visible = chain.ChainType == CZGChainType.Real;
                grpBxRealChainAnalogInputs.Visible = chain.ChainType == CZGChainType.Real && CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.5.0";
                grpBxChainCalculate.Visible = chain.ChainType == CZGChainType.Calculated;
                grpBxDecimationChain.Visible = chain.ChainType == CZGChainType.Decimation;
            }
        }
    }
}
