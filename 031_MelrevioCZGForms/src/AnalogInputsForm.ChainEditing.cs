/*
 * Edits the chains and vectors of the loaded configuration from this form and keeps the vector
 * panel in step with the current vector. UpdateCurrentVectorView fills a 14-row parameter grid
 * from CurrentVector, then sets per-row read-only state and visibility. It also shows only the
 * group boxes that fit the vector's type. Chain edits (add, remove, rename, rebind, move) first
 * return early when nothing would change. Otherwise they build a descriptive name from resource
 * strings and route the mutation through ExecuteCommand rather than assigning directly. After
 * adding chains, the methods set CurrentChain, CurrentVector or SelectedChains so the lists point
 * at the new items.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Units;
using System.Windows.Forms;
using System.Globalization;
using Melrevio.CZGLib.LZG;
using System.Linq;

namespace Melrevio.CZGForms
{
    public partial class AnalogInputsForm : CZGDocumentView
    {
        /// <summary>
        /// Rebuilds the vector panel from CurrentVector. Changes to the grid's editable or visible
        /// rows must respect the fixed 14-row layout used by both masks below.
        /// </summary>
        private void UpdateCurrentVectorView()
        {
            // With no current vector there is nothing to show, so every vector group box is hidden
            // and the grid is left untouched.
            if (CurrentVector == null)
            {
                grpBxVectorParameters.Visible = false;
                grpBxRealVectorSourceChain.Visible = false;
                grpBxSamples.Visible = false;
                grpBxVectorCalculate.Visible = false;
                grpBxSourceVector.Visible = false;
                return;
            }

            // Per-row masks for the value column, both starting at true. Row 1 holds the vector
            // type, which is only displayed and never edited here.
            bool[] cellsAreEditable = Enumerable.ToArray(Enumerable.Repeat(true, 14));
            cellsAreEditable[1] = false;
            bool[] rowsAreVisible = Enumerable.ToArray(Enumerable.Repeat(true, 14));

            {
                var currentCalcVector = CurrentVector;
                dataGrdVwVectorParameters.Rows[0].Cells[1].Value = currentCalcVector.Name;

                string vectorTypeStr = string.Empty;
                switch (currentCalcVector.VectorType)
                {
                    case CZGVectorType.Real:
                        vectorTypeStr = Properties.Resources.AnalogInputsForm_UpdateCurrentVectorView_Реальный;
                        break;
                    case CZGVectorType.Calculated:
                        vectorTypeStr = Properties.Resources.AnalogInputsForm_UpdateCurrentVectorView_Вычисляемый;
                        break;
                    case CZGVectorType.Protect:
                        vectorTypeStr = Properties.Resources.AnalogInputsForm_UpdateCurrentVectorView_Защитный;
                        break;
                    case CZGVectorType.Average:
                        vectorTypeStr = Properties.Resources.AnalogInputsForm_UpdateCurrentVectorView_Средний;
                        break;
                    case CZGVectorType.Virtual:
                        vectorTypeStr = Properties.Resources.AnalogInputsForm_UpdateCurrentVectorView_Виртуальный;
                        break;
                }
                dataGrdVwVectorParameters.Rows[1].Cells[1].Value = vectorTypeStr;

                // The nominal label in column 0 gets the measurand unit name appended when one
                // exists, e.g. a unit named "V" turns the label into "<nominal>, V".
                dataGrdVwVectorParameters[0, 2].Value = Properties.Resources.AnalogInputsForm_AnalogInputsForm_Номинал;
                var mUnit = currentCalcVector.MeasurandUnit;
                if (mUnit != null)
                    dataGrdVwVectorParameters[0, 2].Value += string.Format(CultureInfo.CurrentCulture, ", {0}", mUnit.Name);

                // When nominal and transformation are derived from argument vectors, rows 2 and 3
                // become read-only and their value cells carry an explanatory tooltip.
                if (IsNominalAndTransformationOfVectorAutoComputed(currentCalcVector))
                {
                    cellsAreEditable[2] = cellsAreEditable[3] = false;
                    var vectorNominalHeaderCell = dataGrdVwVectorParameters[1, 2];
                    string toolTipText;
                    dataGrdVwVectorParameters[1, 3].ToolTipText = toolTipText = Properties.Resources.AnalogInputsForm_UpdateCurrentVectorView_Вычисляется_исходя_из_параметров_векторов_аргументов;
                    vectorNominalHeaderCell.ToolTipText = toolTipText;
                }
                else
                {
                    // Tooltips are cleared explicitly because the same cells may still hold the
                    // auto-computed tooltip from a previously shown vector.
                    var vectorNominalHeaderCell = dataGrdVwVectorParameters[1, 2];
                    string toolTipText;
                    dataGrdVwVectorParameters[1, 3].ToolTipText = toolTipText = string.Empty;
                    vectorNominalHeaderCell.ToolTipText = toolTipText;
                }

                dataGrdVwVectorParameters.Rows[2].Cells[1].Value = currentCalcVector.Nominal;
                dataGrdVwVectorParameters.Rows[3].Cells[1].Value = currentCalcVector.Transformation;
                dataGrdVwVectorParameters.Rows[4].Cells[1].Value = currentCalcVector.NominalGroup;
                dataGrdVwVectorParameters.Rows[5].Cells[1].Value = currentCalcVector.ARMVisible;

                // Type-specific panels follow. Each branch casts CurrentVector to the class
                // matching its VectorType, so the type value and the runtime class must agree.
                if (currentCalcVector.VectorType == CZGVectorType.Real)
                {
                    var currentRealVector = (CZGRealVector)currentCalcVector;
                    // The combo box only ever holds the vector's current source chain, formatted
                    // as a 1-based index and colon padded to four characters plus the name. For
                    // example, index 0 named "Ua" gives "1:   Ua".
                    cmbBxRealVectorSourceChain.Items.Clear();
                    cmbBxRealVectorSourceChain.Items.Add(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            "{0,-4} {1}",
                            (currentRealVector.SourceChain.Index + 1).ToString(CultureInfo.CurrentCulture) + ":",
                            currentRealVector.SourceChain.Name));
                    cmbBxRealVectorSourceChain.SelectedIndex = 0;
                    cmbBxRealVectorHarmonicNumber.Text = currentRealVector.HarmonicNumber.ToString(CultureInfo.CurrentCulture);
                    // The samples view and its setting rule are refreshed only for real vectors in
                    // this branch.
                    UpdateCurrentVectorSamplesView();
                    UpdateCurrentVectorSamplesSettingRuleView();
                }
                else if (currentCalcVector.VectorType == CZGVectorType.Calculated)
                {
                    var currentCalcedVector = (CZGCalculatedVector)currentCalcVector;
                    UpdateCalcVectorView(currentCalcedVector);
                }
                else if (currentCalcVector.VectorType == CZGVectorType.Protect)
                {
                    CZGProtectList protList = CZGConfig.ProtectList;
                    CZGProtectVector currentProtectVector = (CZGProtectVector)currentCalcVector;

                    UpdateProtectVectorView(currentProtectVector);

                    if (CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.3.0" && protList.VectorIsMeasuringOfIpWithDtr(currentProtectVector))
                    {
                        foreach (var item in new[] { 
                            2, 
                            3,
                            6, 
                            7, 
                            9,
                            ProtectVectorSensorMaxValueRowIndex,
                            ProtectVectorIndicationCoeffRowIndex,
                            ProtectVectorDecimationCountRowIndex,
                            ProtectVectorHurmonicNumberRowIndex
                        })
                        {
                            cellsAreEditable[item] = false;
                        }
                    }
                }
                else if (currentCalcVector.VectorType == CZGVectorType.Average)
                {
                    // Average and virtual vectors share the same source-vector combo box, which is
                    // refilled with just the vector's own source so index 0 can be selected.
                    cmbBxSourceVector.Items.Clear();
                    cmbBxSourceVector.Items.Add(GetVectorTitle((currentCalcVector as CZGAverageVector).SourceVector));
                    cmbBxSourceVector.SelectedIndex = 0;
                }
                else if (currentCalcVector.VectorType == CZGVectorType.Virtual)
                {
                    cmbBxSourceVector.Items.Clear();
                    cmbBxSourceVector.Items.Add(GetVectorTitle((currentCalcVector as CZGVirtualVector).SourceVector));
                    cmbBxSourceVector.SelectedIndex = 0;
                }

                // Applies the editable mask to column 1. Read-only cells get the shared read-only
                // background, and editable ones fall back to the column's inherited colour so a
                // previously locked cell loses its grey.
                for (var i = 0; i < 14; i++)
                {
                    if (cellsAreEditable[i])
                    {
                        dataGrdVwVectorParameters[1, i].ReadOnly = false;
                        dataGrdVwVectorParameters[1, i].Style.BackColor = dataGrdVwVectorParameters.Columns[1].InheritedStyle.BackColor;
                    }
                    else
                    {
                        dataGrdVwVectorParameters[1, i].ReadOnly = true;
                        dataGrdVwVectorParameters[1, i].Style.BackColor = Melrevio.CZGLib.Features.ReadOnlyCellBackColor;
                    }
                }

                // Rows 6 through the harmonic-number row are protect-specific and are shown only
                // when the vector is a protect vector, overriding the all-true default.
                for (var i = 6; i <= ProtectVectorHurmonicNumberRowIndex; i++)
                    rowsAreVisible[i] = (currentCalcVector.VectorType == CZGVectorType.Protect);

                for (var i = 0; i < 14; i++)
                {
                    dataGrdVwVectorParameters.Rows[i].Visible = rowsAreVisible[i];
                }

                // Heights are recomputed after the row visibility changes so the grid and its
                // group box shrink or grow to fit only the visible rows.
                dataGrdVwVectorParameters.Height = dataGrdVwVectorParameters.PreferredSize.Height;
                grpBxVectorParameters.Height = grpBxVectorParameters.PreferredSize.Height;

                // Layout of the right-hand panel is suspended while several group boxes toggle
                // visibility, so it is laid out once on ResumeLayout instead of after each change.
                splitContainerVectors.Panel2.SuspendLayout();

                grpBxVectorParameters.Visible = true;
                grpBxRealVectorSourceChain.Visible = currentCalcVector.VectorType == CZGVectorType.Real;
                grpBxSamples.Visible = (currentCalcVector.VectorType == CZGVectorType.Real) ||
                    ((currentCalcVector.VectorType == CZGVectorType.Calculated) && (CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0"));
                grpBxVectorCalculate.Visible = currentCalcVector.VectorType == CZGVectorType.Calculated;
                grpBxSourceVector.Visible =
                    (currentCalcVector.VectorType == CZGVectorType.Virtual) ||
                    (currentCalcVector.VectorType == CZGVectorType.Average);

                splitContainerVectors.Panel2.ResumeLayout();
            }
        }

        /// <summary>
        /// Refreshes each list item's text from the CZGVector stored in its Tag, e.g. after a
        /// rename changes what GetVectorTitle returns.
        /// </summary>
        private void UpdateVectorsTitlesInVectorList()
        {
            foreach (ListViewItem vectorViewItem in lstVwVectors.Items)
                vectorViewItem.Text = GetVectorTitle(vectorViewItem.Tag as CZGVector);
        }

        /// <summary>
        /// The chain view is refreshed only when a chain is selected, while the vector view is
        /// always refreshed because it handles a null CurrentVector itself.
        /// </summary>
        protected override void OnDocumentViewActivated()
        {
            if (lstVwChains.SelectedItems.Count > 0)
                UpdateCurrentChainView();
            UpdateCurrentVectorView();
        }

        /// <summary>
        /// The idle handler is attached once the form is visible and detached in OnFormClosed.
        /// Application.Idle is a static event, so leaving it attached would keep calling into a
        /// closed form and keep it referenced.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Application.Idle += Application_Idle;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Application.Idle -= Application_Idle;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Always reports true for this form.
        /// </summary>
        public override bool IsCzgCommandsTemplateRealized
        {
            get { return true; }
        }

        /// <summary>
        /// Hands the configuration to NewRealChainForm together with this form's command manager,
        /// so chains it creates go through the same command manager. The using block disposes the
        /// dialog afterwards.
        /// </summary>
        private void AddRealChains()
        {
            using (var realChainCreatingForm = new NewRealChainForm())
            {
                realChainCreatingForm.CommandManager = CzgCommandManager;

                realChainCreatingForm.Execute(CZGConfig);
            }
        }

        /// <summary>
        /// Creates a calculated chain named after the first selected chain plus "_", plus a real
        /// vector sourced from it. Both are built up front but are added to the lists only inside
        /// the command action.
        /// </summary>
        private void AddCalcChainFromSelectedChains(LZGChainFunction chainFunc)
        {
            var curSelectedChains = SelectedChains;
            if (curSelectedChains.Length == 0) return;

            var firstSelectedChain = curSelectedChains[0];
            var newCalcChainName = firstSelectedChain.Name + "_";
            var newCalcChain = CZGConfig.ChainList.CreateCalculatedChain(newCalcChainName);

            // Chain operands consume the selected chains in order, and the index stops advancing
            // at the last one. With three chain operands and two selected chains A and B, the
            // operands are A, B, B.
            var firstOperandIndex = 0;

            object[] operands = new object[chainFunc.OperandsCount];
            for (int i = 0; i < chainFunc.OperandsCount; i++)
            {
                if (chainFunc.GetOperandType(i) == ChainFunctionOperandType.Chain)
                {
                    operands[i] = curSelectedChains[firstOperandIndex];
                    if (firstOperandIndex < curSelectedChains.Length - 1)
                        firstOperandIndex++;
                }
                else
                {
                    // Every non-chain operand starts at 1.0.
                    operands[i] = 1.0;
                }

            }
            newCalcChain.SetFunction(chainFunc, operands);
            // Oscillography is switched on for the new chain before it is added.
            newCalcChain.Oscillography = true;

            var newVector = CZGConfig.VectorList.CreateRealVector(newCalcChain.Name);
            newVector.SourceChain = newCalcChain;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_AddCalcChainFromSelectedChains_Добавление_вычисляемой_цепи__0__из_цепей_с_добавлением_реального_вектора__1_, newCalcChain.Name, newVector.Name);
            var action = new Action(() =>
            {
                CZGConfig.ChainList.AddChain(newCalcChain);
                CZGConfig.VectorList.Add(newVector);
            });

            ExecuteCommand(commandName, action);

            // After the command runs, the new chain and vector become current so the form shows
            // them.
            CurrentChain = newCalcChain;
            CurrentVector = newVector;
        }

        /// <summary>
        /// Adds one decimation chain per selected chain, each named after its source plus "_", with
        /// a decimation step of 1 and oscillography on.
        /// </summary>
        private void AddDecimationChainFromSelectedChains()
        {
            var selectedChains = SelectedChains;
            if (selectedChains.Length == 0) return;
            var chainNames = string.Empty;

            // Joins the selected names with ", ". For A, B, C this gives "A, B, C", and a single
            // chain gives just its name. The length check above guarantees at least one element.
            for (int i = 0; ; i++)
            {
                chainNames += selectedChains[i].Name;
                if (i >= selectedChains.Length - 1)
                    break;
                chainNames += ", ";
            }

            // The new chains are created eagerly by ToArray before the command. The Cast to
            // CZGChain gives an array that can be assigned to SelectedChains afterwards.
            var newDecimationChains = Enumerable.ToArray(
                Enumerable.Cast<CZGChain>(
                    Enumerable.Select(selectedChains,
                        chainItem =>
                            {
                                var newDecimationChain = CZGConfig.ChainList.CreateDecimationChain(chainItem.Name + "_");
                                newDecimationChain.DecimationChain = chainItem;
                                newDecimationChain.DecimationCount = 1;
                                newDecimationChain.Oscillography = true;
                                return newDecimationChain;
                            })));

            // The chain list and the new chains are passed as command arguments, and the action
            // adds each chain to the list in selection order.
            ExecuteCommand(Properties.Resources.AnalogInputsForm_AddDecimationChainFromSelectedChains_Создание_прореживаемых_цепей_из_цепей__0_, chainNames)
                .WithArguments(CZGConfig.ChainList, newDecimationChains)
                .Action((chainList, addingChainList) =>
                    {
                        foreach (var item in addingChainList)
                        {
                            chainList.AddChain(item);
                        }
                    });

            // Selection moves to the newly created decimation chains.
            SelectedChains = newDecimationChains;
        }

        /// <summary>
        /// Removes every selected chain in one command, or none at all. If any selected chain is
        /// restricted by the integrity manager because other configuration items depend on it, an
        /// error names that chain and nothing is removed.
        /// </summary>
        private void RemoveSelectedChains()
        {
            var removingChains = SelectedChains;
            if (removingChains.Length == 0) return;

            foreach (var chain in removingChains)
                if (((CzgConfigIntegrityManager) CZGConfig.IntegrityManager).IsChainRestricted(chain))
                {
                    MessageBox.Show(
                        string.Format(CultureInfo.CurrentCulture,
                                      Properties.Resources.AnalogInputsForm_RemoveSelectedChains_Ошибка_удаления_цепи__Цепь__0__не_может_быть_удалена__так_как_от_неё_зависят_другие_элементы_конфигурации_,
                                      GetChainTitle(chain)),
                        Properties.Resources.AnalogInputsForm_RemoveSelectedChains_CZG_генератор__Удаление_цепи_,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

            var chainNames = string.Empty;

            // Builds the comma-separated name list for the command description, in the same way as
            // in AddDecimationChainFromSelectedChains.
            for (int i = 0; ; i++)
            {
                chainNames += removingChains[i].Name;
                if (i >= removingChains.Length - 1)
                    break;
                chainNames += ", ";
            }

            var chainList = CZGConfig.ChainList;

            // Built as an explicit CzgCommand object instead of a plain action so a BeforeExecute
            // handler can be attached before it runs.
            var cmd =
            new CzgServices.TransactionService.CzgCommand
            (
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_RemoveSelectedChains_Удаление_цепей___0_, chainNames),
                () =>
                {
                    foreach (var chain in removingChains)
                    {
                        chainList.RemoveChain(chain);
                    }
                }
            );

            // Before removal the doomed chains are dropped from the selection, so the selection
            // does not refer to chains that are about to leave the list.
            cmd.BeforeExecute += (sender, e) =>
                {
                    SelectedChains = Enumerable.ToArray(Enumerable.Except(SelectedChains, removingChains));
                };

            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Renaming does nothing for a null chain or an identical name. The comparison is ordinal,
        /// so a change of case alone still counts as a rename.
        /// </summary>
        private void ChangeChainName(CZGChain chain, string newName)
        {
            var currentChain = chain;
            if (currentChain == null) return;
            if (string.CompareOrdinal(newName, currentChain.Name) == 0) return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_ChangeChainName_Переименование_цепи__0__на__1_, currentChain.Name, newName);
            var action = new Action(() => { currentChain.Name = newName; });

            ExecuteCommand(commandName, action);
        }

        /// <summary>
        /// The command description is formatted from the chain name plus the old and new
        /// oscillography flags.
        /// </summary>
        private void ChangeChainOscillography(CZGChain chain, bool newOscill)
        {
            if (chain == null) return;
            if (chain.Oscillography == newOscill) return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_ChangeChainOscillography_Изменение_осциллографирования_цепи, chain.Name, chain.Oscillography, newOscill);
            var action = new Action(() => { chain.Oscillography = newOscill; });

            ExecuteCommand(commandName, action);
        }

        /// <summary>
        /// No command is issued when the frequency group is unchanged. The description includes the
        /// old and new group numbers.
        /// </summary>
        private void ChangeRealChainFreqGroup(CZGRealChain chain, int newFreqGroup)
        {
            var currentChain = chain;
            if (currentChain == null) return;
            if (currentChain.FrequencyGroup == newFreqGroup) return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_ChangeRealChainFreqGroup_Изменение_частотной_группы_цепи, currentChain.Name, currentChain.FrequencyGroup, newFreqGroup);
            var action = new Action(() => { currentChain.FrequencyGroup = newFreqGroup; });

            ExecuteCommand(commandName, action);
        }

        /// <summary>
        /// Sensor inputs are compared by reference. Old and new bindings are described as
        /// "Sensor(Input)", or by the "none" resource string when the value is null.
        /// </summary>
        private void ChangeRealChainSensorInput(CZGRealChain chain, LZGSensorInput newSensorInput)
        {
            var currentChain = chain;
            if (currentChain == null) return;
            if (newSensorInput == currentChain.SensorInput) return;

            var oldDescription = currentChain.SensorInput != null ? string.Format(CultureInfo.CurrentCulture, "{0}({1})", currentChain.SensorInput.Sensor.Name, currentChain.SensorInput.Name) : Properties.Resources.AnalogInputsForm_AnalogInputsForm__нет_;
            var newDescription = newSensorInput != null ? string.Format(CultureInfo.CurrentCulture, "{0}({1})", newSensorInput.Sensor.Name, newSensorInput.Name) : Properties.Resources.AnalogInputsForm_AnalogInputsForm__нет_;
            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_ChangeRealChainSensorInput_Изменение_выхода_датчика_цепи, currentChain.Name, oldDescription, newDescription);
            var action = new Action(() => { currentChain.SensorInput = newSensorInput; });

            ExecuteCommand(commandName, action);
        }

        /// <summary>
        /// The block and both channels are compared together, and the command is skipped only when
        /// all three match. Otherwise all three are assigned in one action so they change as a
        /// unit.
        /// </summary>
        private void ChangeRealChainAdcBlockBinding(CZGRealChain chain, int adcBlock, int precAdcChannel, int roughAdcChannel)
        {
            var currentChain = chain;
            if (currentChain == null) return;
            if (adcBlock == currentChain.ADCBlock && precAdcChannel == currentChain.PreciseADCChannel && roughAdcChannel == currentChain.RoughADCChannel) return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_ChangeRealChainAdcBlockBinding_Изменение_привязки_реальной_цепи__0__к_блокам_АЦП, currentChain.Name);
            var action = new Action(() =>
            {
                currentChain.ADCBlock = adcBlock;
                currentChain.PreciseADCChannel = precAdcChannel;
                currentChain.RoughADCChannel = roughAdcChannel;
            });

            ExecuteCommand(commandName, action);
        }

        /// <summary>
        /// Replaces one slot of the chain's analog inputs, skipping the command when that slot
        /// already holds the same object. This method does not check chain for null.
        /// </summary>
        private void ChangeRealChainAnalogInput(CZGRealChain chain, int analogInputIndex, CzgAnalogInput analogInput)
        {
            if (chain.AnalogInputs[analogInputIndex] == analogInput) return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_ChangeRealChainAnalogInput_Изменение_аналоговых_выходов_цепи__0_, GetChainTitle(chain));
            var redoAction = new Action(() => chain.AnalogInputs[analogInputIndex] = analogInput);

            ExecuteCommand(commandName, redoAction);
        }

        /// <summary>
        /// Skips the command only when both the function and every operand are the same. Chain
        /// operands are compared by reference, while double operands count as changed when they
        /// differ by more than double.Epsilon.
        /// </summary>
        private void ChangeCalcChainFunction(CZGCalculatedChain chain, LZGChainFunction func, object[] funcParams)
        {
            var currentChain = chain;
            if (currentChain == null) return;

            if (currentChain.Function.LZGFunction == func)
            {
                var allParamsAreEqual = true;

                // The loop runs over the current function's operand count and indexes funcParams
                // by the same position, so funcParams must have at least that many entries in
                // matching order.
                for (int operandNum = 0; operandNum < currentChain.Function.OperandsCount; operandNum++)
                {
                    var currentFuncOperand = currentChain.Function.GetOperand(operandNum);
                    if (currentFuncOperand.OperandType == ChainFunctionOperandType.Chain)
                    {
                        if (funcParams[operandNum] != currentFuncOperand.Value)
                        {
                            allParamsAreEqual = false;
                            break;
                        }
                    }
                    else if (currentFuncOperand.OperandType == ChainFunctionOperandType.Double)
                    {
                        if (Math.Abs((double)funcParams[operandNum] - (double)currentFuncOperand.Value) > double.Epsilon)
                        {
                            allParamsAreEqual = false;
                            break;
                        }
                    }
                }

                if (allParamsAreEqual)
                    return;
            }

            // Uses the fluent ExecuteCommand form. SetFunction receives the new function and
            // parameter array exactly as passed in.
            ExecuteCommand(string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_ChangeCalcChainFunction_Изменение_функции_вычисления_цепи__0_, currentChain.Name))
                .Action(() => currentChain.SetFunction(func, funcParams));
        }

        /// <summary>
        /// The decimated source is compared by reference, and the command runs only when a
        /// different chain is chosen.
        /// </summary>
        private void ChangeDecimationChainDecimatedChain(CZGDecimationChain chain, CZGChain decimatedChain)
        {
            var currentChain = chain;
            if (currentChain == null) return;
            if (currentChain.DecimationChain == decimatedChain) return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_ChangeDecimationChainDecimatedChain_Изменение_прореживаемой_цепи_у_цепи__0_, currentChain.Name);

            var action = new Action(() => { currentChain.DecimationChain = decimatedChain; });

            ExecuteCommand(commandName, action);
        }

        /// <summary>
        /// Changes the decimation step through a command only when the new value differs from the
        /// current DecimationCount.
        /// </summary>
        private void ChangeDecimationChainDecimationStep(CZGDecimationChain chain, int decStep)
        {
            var currentChain = chain;
            if (currentChain == null) return;
            if (currentChain.DecimationCount == decStep) return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.AnalogInputsForm_ChangeDecimationChainDecimationStep_Изменение_шага_прореживания_у_цепи__0_, currentChain.Name);
            var action = new Action(() => { currentChain.DecimationCount = decStep; });

            ExecuteCommand(commandName, action);

        }

        /// <summary>
        /// Moves every selected chain one position up, using the chain directly above the first
        /// selected chain as the one being jumped over.
        /// </summary>
        private void MoveUpSelectedChains()
        {
            var selectedChains = SelectedChains;
            if (!selectedChains.Any()) return;

            var overChain = CZGConfig.ChainList[selectedChains[0].Index - 1];
            // Dependent chains must stay below the chains they depend on, so if any selected chain
            // depends on the chain above, a warning is shown and nothing moves.
            if (selectedChains.Any(item => item.DependsOnChain(overChain)))
            {
                MessageBox.Show(Properties.Resources.AnalogInputsForm_MoveUpSelectedChains_Перемещение_цепей_невозможно__зависимые_цепи_должны_находиться_ниже_цепи__от_которой_они_зависят,
                                    Properties.Resources.AnalogInputsForm_MoveUpSelectedChains_CZG_generator__Перемещение_цепей_,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // Each selected chain is moved to its current index minus one, in selection order,
                // inside a single command.
                ExecuteCommand(Properties.Resources.AnalogInputsForm_MoveUpSelectedChains_Перемещение_цепей_вверх).Action(() => { foreach (var chain in selectedChains) { CZGConfig.ChainList.MoveTo(chain, chain.Index - 1); } });
            }
            catch (Exception ex)
            {
                // Any exception raised while running the move command is shown as an error message
                // box instead of propagating.
                MessageBox.Show(ex.Message,
                                Properties.Resources.AnalogInputsForm_MoveUpSelectedChains_CZG_generator__Перемещение_цепей_,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }
    }
}
