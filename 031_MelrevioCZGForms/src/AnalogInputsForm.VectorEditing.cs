/*
 * Implements the form's editing operations on analog-input chains and vectors: moving chains,
 * creating real, calculated, average and virtual vectors, removing and reordering vectors, and
 * changing a vector's name, nominal, transformation, ARM visibility, sample rule, samples and
 * harmonic. Most methods follow the same path. They read the current selection or current vector
 * and return at once if there is nothing to act on or nothing would change. They then check a
 * precondition such as free vector memory, dependency order or an integrity restriction, showing a
 * message box and stopping if it fails. Otherwise they wrap the change in a named command and pass
 * it to ExecuteCommand, with AfterExecute and BeforeUndo handlers restoring the selection.
 * Vector-group editing and the sample-rule change alter the configuration first, then take a
 * memento, and the command restores that memento.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Properties;


namespace Melrevio.CZGForms
{
    public partial class AnalogInputsForm : CZGDocumentView
    {
        #region Свойства


        
        #endregion // Свойства

        #region Методы        
        #region Цепи аналоговых входов
        /// <summary>
        /// Shifts the whole selected block of chains down by one position. The code treats the last
        /// element of SelectedChains as the lowest chain in the block, because it takes that
        /// chain's Index + 1 as the chain directly below.
        /// </summary>
        private void MoveDownSelectedChains()
        {
            CZGChain[] movingChains = SelectedChains;
            if (movingChains.Length == 0) return;

            // After the move, the chain now below the block ends up above every moved chain. If it
            // depends on any of them, dependents would no longer sit below the chains they depend
            // on, so the move is refused with a warning.
            CZGChain nextBelowChain = CZGConfig.ChainList[movingChains[movingChains.Length - 1].Index + 1];
            if (movingChains.Any(nextBelowChain.DependsOnChain))
            {
                MessageBox.Show(
                    Properties.Resources.AnalogInputsForm_MoveUpSelectedChains_Перемещение_цепей_невозможно__зависимые_цепи_должны_находиться_ниже_цепи__от_которой_они_зависят,
                    Properties.Resources.AnalogInputsForm_MoveUpSelectedChains_CZG_generator__Перемещение_цепей_, 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }
            else
            {
                // Any exception raised while building or running the command is shown as an error
                // message instead of propagating out of the form.
                try
                {
                    ExecuteCommand(Properties.Resources.AnalogInputsForm_MoveDownSelectedChains_Перемещение_цепей_вниз)
                        .WithArguments(CZGConfig.ChainList, movingChains)
                        .Action((chainList, chains) =>
                            {
                                // The loop moves chains from the bottom of the block upward, and
                                // each chain's Index is read at the moment it moves. Example:
                                // chains A at 3 and B at 4, with C at 5. Moving B to 5 shifts C to
                                // 4, then moving A to 4 shifts C to 3, giving C, A, B. Going
                                // top-first, A would first swap with B and B would then swap back.
                                for (int i = chains.Length - 1; i >= 0; i--)
                                {
                                    CZGChain chain = chains[i];
                                    chainList.MoveTo(chain, chain.Index + 1);
                                }
                            }
                        );
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Properties.Resources.AnalogInputsForm_MoveUpSelectedChains_CZG_generator__Перемещение_цепей_, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The dialog receives this view's command manager, so any changes it makes go through the
        /// same command history. The using block disposes the dialog once Execute returns.
        /// </summary>
        private void EditChainsFrequencyGroups()
        {
            using (FrequencyGroupForm frequencyGroupForm = new FrequencyGroupForm())
            {
                frequencyGroupForm.CommandManager = CzgCommandManager;
                frequencyGroupForm.Execute(CZGConfig, CurrentChain);
            }
        }
        #endregion // Цепи аналоговых входов

        #region Вектора        
        /// <summary>
        /// Creates one real vector per selected chain, named after that chain and bound to it as
        /// its source.
        /// </summary>
        private void CreateRealVectorsFromSelectedChains()
        {
            CZGChain[] chains = SelectedChains;
            if (chains.Length == 0) return;

            // The memory check multiplies the per-vector memory cost of CZG_VECTOR_GENERATED by
            // the number of chains. Example: 3 chains at a cost of 10 need at least 30 free,
            // otherwise nothing is created.
            if (CZGConfig.FreeVectorMemorySpace < chains.Length * CZGConfig.VectorList.GetVectorMemory(CZGVectorType.CZG_VECTOR_GENERATED))
            {
                MessageBox.Show(
                    Properties.Resources.AnalogInputsForm_CreateRealVectorsFromSelectedChains_Ошибка_создания_реальных_векторов__превышен_предел_памяти_векторов_,
                    Properties.Resources.AnalogInputsForm_CreateRealVectorsFromSelectedChains_CZG_generator__Создание_реальных_векторов_,
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error
                );
                
                return;
            }

            // The vectors are built before the command and only added to VectorList inside the
            // action. Every run of the action therefore adds the same objects, and AfterExecute
            // selects exactly those objects.
            CZGVector[] newVectors = new CZGVector[chains.Length];

            for (int chainIndex = 0; chainIndex < chains.Length; chainIndex++)
            {
                CZGRealVector vector = CZGConfig.VectorList.CreateRealVector(chains[chainIndex].Name);
                vector.SourceChain = chains[chainIndex];
                newVectors[chainIndex] = vector;
            }

            string operationName = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.AnalogInputsForm_CreateRealVectorsFromSelectedChains_Создание_реальных_векторов_из_выделенных_цепей
            );

            CzgCommand command = new CzgCommand(operationName);
            command.Action = () =>
                {
                    foreach (CZGVector newVector in newVectors)
                    {
                        CZGConfig.VectorList.Add(newVector);
                    }
                };
            command.AfterExecute += (sender, e) => { SelectedVectors = newVectors; };
            
            ExecuteCommand(command);
        }

        /// <summary>
        /// Builds one calculated vector from the selection using the given function. The new
        /// vector's name is the first selected vector's name followed by an underscore.
        /// </summary>
        private void CreateCalcVectorFromSelectedVectors(LZGVectorFunction func)
        {
            CZGVector[] selVectors = SelectedVectors;
            if (selVectors.Length == 0) return;

            // Only one calculated vector is created, so the free-memory check covers the cost of a
            // single Calculated vector regardless of how many vectors are selected.
            if (CZGConfig.FreeVectorMemorySpace < CZGConfig.VectorList.GetVectorMemory(CZGVectorType.Calculated))
            {
                MessageBox.Show(
                    Properties.Resources.AnalogInputsForm_CreateRealVectorsFromSelectedChains_Ошибка_создания_реальных_векторов__превышен_предел_памяти_векторов_,
                    Properties.Resources.AnalogInputsForm_CreateRealVectorsFromSelectedChains_CZG_generator__Создание_реальных_векторов_,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );

                return;
            }

            CZGCalculatedVector newCalcVector = CZGConfig.VectorList.CreateCalculatedVector(selVectors[0].Name + "_");
            object[] operands = new object[func.OperandsCount];
            int selIdx = 0;
            // Coefficient operands default to 1.0. Vector operands take the selected vectors in
            // order, and once the selection runs out the last selected vector is reused. Example:
            // with three vector operands and A, B selected, the operands become A, B, B.
            for (int i = 0; i < func.OperandsCount; i++)
            {
                if (func.GetOperandType(i) == VectorFunctionOperandType.Coefficient)
                    operands[i] = 1.0;
                else if (func.GetOperandType(i) == VectorFunctionOperandType.Vector)
                {
                    operands[i] = selVectors[selIdx];
                    if (selIdx < (selVectors.Length - 1)) selIdx++;
                }
            }
            newCalcVector.SetFunction(func, operands);
            // The nominal and transformation are computed from the operands before the vector is
            // added, so it enters the list with consistent values.
            RecomputeNominalAndTransformationOfCalcVector(newCalcVector);
            string operationName = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.AnalogInputsForm_CreateCalcVectorFromSelectedVectors_Создание_вычисляемого_вектора,
                ""
            );

            CzgCommand command = new CzgCommand(operationName);
            command.Action = () => CZGConfig.VectorList.Add(newCalcVector);
            // After execution the new vector becomes current. Before undo the original selection
            // is restored, so it does not point at a vector about to be removed.
            command.AfterExecute += (sender, e) => { CurrentVector = newCalcVector; };
            command.BeforeUndo += (sender, e) => { SelectedVectors = selVectors; };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Creates one average vector per selected vector. Each is named after its source vector
        /// with an underscore appended, and reads from that source. Memory is checked as the count
        /// times the CZG_VECTOR_INTEGRAL cost.
        /// </summary>
        private void CreateAverageVectorsFromSelectedVectors()
        {
            CZGVector[] selVectors = SelectedVectors;
            if (selVectors.Length == 0) return;

            if (CZGConfig.FreeVectorMemorySpace < selVectors.Length * CZGConfig.VectorList.GetVectorMemory(CZGVectorType.CZG_VECTOR_INTEGRAL))
            {
                MessageBox.Show(
                    Properties.Resources.AnalogInputsForm_CreateRealVectorsFromSelectedChains_Ошибка_создания_реальных_векторов__превышен_предел_памяти_векторов_,
                    Properties.Resources.AnalogInputsForm_CreateRealVectorsFromSelectedChains_CZG_generator__Создание_реальных_векторов_,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );

                return;
            }
            
            CZGAverageVector[] newVectors = new CZGAverageVector[selVectors.Length];

            for (int i = 0; i < selVectors.Length; i++)
            {
                 newVectors[i] = CZGConfig.VectorList.CreateAverageVector((selVectors[i].Name) + "_");
                 newVectors[i].SourceVector = selVectors[i];
            }

            string operationName = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.AnalogInputsForm_CreateAverageVectorsFromSelectedVectors_Создание_средних_векторов,
                ""
            );

            CzgCommand command = new CzgCommand(operationName);
            // The action adds the pre-built vectors in selection order. AfterExecute selects them,
            // and BeforeUndo puts back the vectors that were selected when the command was built.
            command.Action = () =>
                { 
                    foreach (CZGAverageVector newVector in newVectors)
                    {
                        CZGConfig.VectorList.Add(newVector);
                    }
                };
            command.AfterExecute += (sender, e) => { SelectedVectors = newVectors; };
            command.BeforeUndo += (sender, e) => { SelectedVectors = selVectors; };
            ExecuteCommand(command);
        }

        /// <summary>
        /// Works like the average-vector creation but creates virtual vectors. Each takes one
        /// selected vector as its source, and the memory cost is that of the Virtual type per
        /// vector.
        /// </summary>
        private void CreateVirtualVectorsFromSelectedVectors()
        {
            CZGVector[] selVectors = SelectedVectors;
            if (selVectors.Length == 0) return;

            if (CZGConfig.FreeVectorMemorySpace < selVectors.Length * CZGConfig.VectorList.GetVectorMemory(CZGVectorType.Virtual))
            {
                MessageBox.Show(
                    Properties.Resources.AnalogInputsForm_CreateRealVectorsFromSelectedChains_Ошибка_создания_реальных_векторов__превышен_предел_памяти_векторов_,
                    Properties.Resources.AnalogInputsForm_CreateRealVectorsFromSelectedChains_CZG_generator__Создание_реальных_векторов_,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );

                return;
            }

            CZGVirtualVector[] newVectors = new CZGVirtualVector[selVectors.Length];

            for (int i = 0; i < selVectors.Length; i++)
            {   
                newVectors[i] = CZGConfig.VectorList.CreateVirtualVector((selVectors[i].Name) + "_");
                newVectors[i].SourceVector = selVectors[i];
            }

            string operationName = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.AnalogInputsForm_CreateVirtualVectorsFromSelectedVectors_Создание_виртуальных_векторов
            );

            CzgCommand command = new CzgCommand(operationName);
            command.Action = () =>
                {
                    foreach (CZGVirtualVector newVector in newVectors)
                    {
                        CZGConfig.VectorList.Add(newVector);
                    }
                };
            command.AfterExecute += (sender, e) => { SelectedVectors = newVectors; };
            command.BeforeUndo += (sender, e) => { SelectedVectors = selVectors; };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Removes all selected vectors in one command, or none at all. If the integrity manager
        /// reports any selected vector as restricted, a single error is shown and nothing is
        /// removed.
        /// </summary>
        private void RemoveSelectedVectors()
        {
            CZGVector[] removingVectors = SelectedVectors;
            if (removingVectors.Length == 0) return;
            
            // The cast requires CZGConfig.IntegrityManager to be a CzgConfigIntegrityManager; any
            // other type makes the cast throw.
            foreach (CZGVector vector in removingVectors)
                if (((CzgConfigIntegrityManager) CZGConfig.IntegrityManager).IsVectorRestricted(vector))
                {
                    MessageBox.Show(
                        Properties.Resources.AnalogInputsForm_RemoveSelectedVectors_Ошибка_удаления_вектора__Заданный_вектор_не_может_быть_удален__так_как_от_него_зависят_другие_элементы_конфигурации_, 
                        Properties.Resources.AnalogInputsForm_RemoveSelectedVectors_CZG_генератор__Удаление_вектора_, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error
                    );
                    
                    return;
                }

            string operationName = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.AnalogInputsForm_RemoveSelectedVectors_Удаление_выделенных_векторов,
                ""
            );

            Action action = () =>
                {
                    foreach (CZGVector vector in removingVectors)
                    {
                        CZGConfig.VectorList.Remove(vector);
                    }
                };

            CzgCommand command = CreateCommand(operationName, action);
            // Before removal runs, the vectors being removed are dropped from the selection so it
            // never refers to vectors that are no longer in the list.
            command.BeforeExecute += (sender, e) => { SelectedVectors = SelectedVectors.Except(removingVectors).ToArray(); };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Shifts the selected vectors up by one position. The first selected vector is treated as
        /// the top of the block, and its Index - 1 is taken as the vector directly above.
        /// </summary>
        private void MoveUpSelectedVectors()
        {
            CZGVector[] selVectors = SelectedVectors;

            if(selVectors.Length == 0)
                return;

            CZGVector nextUpVector = CZGConfig.VectorList[selVectors[0].Index - 1];

            // After the move, the vector above ends up below the block. If any selected vector
            // depends on it, the dependent would sit above its source, so the move is refused.
            foreach (CZGVector vector in selVectors)
                if (vector.DependsOnVector(nextUpVector))
                {
                    MessageBox.Show(
                        Properties.Resources.AnalogInputsForm_MoveUpSelectedVectors_Перемещение_векторов_невозможно__зависимые_вектора_должны_находиться_ниже_тех__от_которых_они_зависят_,
                        Properties.Resources.AnalogInputsForm_MoveUpSelectedChains_CZG_generator__Перемещение_цепей_, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning
                    );

                    return;
                }

            string operationName = Properties.Resources.AnalogInputsForm_MoveUpSelectedVectors_Перемещение_векторов_вверх;

            Action action = () =>
                {
                    // Moves run top-first, the mirror image of the bottom-first order used when
                    // moving down, so each vector steps into the slot the previous one just left.
                    for (int selVectIdx = 0; selVectIdx < selVectors.Length; selVectIdx++)
                        CZGConfig.VectorList.MoveTo(selVectors[selVectIdx], selVectors[selVectIdx].Index - 1);
                };

            ExecuteCommand(operationName, action);
            // The original selection array is assigned again after the command runs, so the same
            // vectors stay selected at their new positions.
            SelectedVectors = selVectors;
        }

        private void MoveDownSelectedVectors()
        {
            CZGVector[] selVectors = SelectedVectors;
            if (selVectors.Length == 0) return;
            // The vector just below the block ends up above it after the move. If that vector
            // depends on any selected vector, the move is refused.
            CZGVector nextDownVector = CZGConfig.VectorList[selVectors[selVectors.Length - 1].Index + 1];
            foreach (CZGVector vector in selVectors)
                if (nextDownVector.DependsOnVector(vector))
                {
                    MessageBox.Show(
                        Properties.Resources.AnalogInputsForm_MoveUpSelectedVectors_Перемещение_векторов_невозможно__зависимые_вектора_должны_находиться_ниже_тех__от_которых_они_зависят_,
                        Properties.Resources.AnalogInputsForm_MoveUpSelectedChains_CZG_generator__Перемещение_цепей_, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning
                    );

                    return;
                }

            string operationName = Properties.Resources.AnalogInputsForm_MoveUpSelectedVectors_Перемещение_векторов_вверх;

            Action action = () =>
            {
                // Moves run bottom-first so the block keeps its internal order, as in the chain
                // example above.
                for (int selVectIdx = selVectors.Length - 1; selVectIdx >= 0; selVectIdx--)
                    CZGConfig.VectorList.MoveTo(selVectors[selVectIdx], selVectors[selVectIdx].Index + 1);
            };

            ExecuteCommand(operationName, action);
            SelectedVectors = selVectors;
        }

        private void ChangeCurrentVectorName(string newName)
        {
            CZGVector currVector = CurrentVector;
            if (currVector == null) return;
            // The comparison is ordinal, so a name that differs only in letter case still counts
            // as a change and produces a command.
            if (string.CompareOrdinal(newName, currVector.Name) == 0) return;

            string operationName = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.AnalogInputsForm_ChangeCurrentVectorName_Переименование_вектора,
                currVector.Name,
                newName
            );

            Action action = () =>
                {
                    currVector.Name = newName;
                };

            ExecuteCommand(operationName, action);

        }

        private void ChangeCurrentVectorNominal(double newNominal)
        {
            CZGVector currentVector = CurrentVector;
            if (currentVector == null) return;
            // Math.Abs(diff) < double.Epsilon holds only when the difference is exactly zero, so
            // any non-identical value is treated as a change.
            if (Math.Abs(newNominal - currentVector.Nominal) < double.Epsilon) return;
            
            ExecuteCommand(
                    Properties.Resources.AnalogInputsForm_ChangeCurrentVectorNominal_Изменение_номинала_вектора,
                    currentVector.Name, currentVector.Nominal, newNominal)
                .WithArguments(CZGConfig.VectorList, currentVector, newNominal)
                .Action((vectorList, vector, nominal) =>
                    {
                        vectorList.SetVectorNominal(vector, nominal);
                        // For generated and calculated vectors, every calculated vector that
                        // depends on a vector in the same nominal group is recomputed. This
                        // happens inside the same action, so it is part of the command together
                        // with the nominal change.
                        if (vector.VectorType == CZGVectorType.CZG_VECTOR_GENERATED ||
                            vector.VectorType == CZGVectorType.Calculated)
                        {
                            RecomputeNominalAndTransformationOfCalcVectorsDependedOn(
                                vectorList.GetVectorsOfTheSameNominalGroup(vector));
                        }
                    }
                );
        }

        private void ChangeCurrentVectorTransformationCoeff(double newTransformationCoeff)
        {
            CZGVector currentVector = CurrentVector;
            if (currentVector == null) return;
            // Uses the same exact-equality test as the nominal change, with the same recomputation
            // of dependent calculated vectors afterwards.
            if (Math.Abs(newTransformationCoeff - currentVector.Transformation) < double.Epsilon) return;

            ExecuteCommand(
                    Properties.Resources.AnalogInputsForm_ChangeCurrentVectorTransformationCoeff_Изменение_коэффициента_трансформации_вектора,
                    currentVector.Name, currentVector.Transformation, newTransformationCoeff)
                .WithArguments(CZGConfig.VectorList, currentVector, newTransformationCoeff)
                .Action((vectorList, vector, transformation) =>
                    {
                        vectorList.SetVectorTransformation(currentVector, transformation);
                        if (vector.VectorType == CZGVectorType.CZG_VECTOR_GENERATED ||
                            vector.VectorType == CZGVectorType.Calculated)
                        {
                            RecomputeNominalAndTransformationOfCalcVectorsDependedOn(
                                vectorList.GetVectorsOfTheSameNominalGroup(vector));
                        }
                    }
                );
        }

        /// <summary>
        /// Toggles whether the current vector is visible in the ARM. No command is issued when the
        /// requested value matches the current one.
        /// </summary>
        private void ChangeCurrentVectorArmVisible(bool newArmVisible)
        {
            CZGVector currentVector = CurrentVector;
            if (currentVector == null) return;
            
            if (newArmVisible == currentVector.ARMVisible) return;
            
            ExecuteCommand(
                    Properties.Resources.AnalogInputsForm_ChangeCurrentVectorArmVisible_Изменение_видимости_в_АРМ_вектора,
                    currentVector.Name, currentVector.ARMVisible, newArmVisible
                )
                .WithArguments(CZGConfig.VectorList, currentVector, newArmVisible)
                .Action((vectorList, vector, armVisible) => vectorList.SetVectorArmVisible(vector, armVisible));
        }

        private void EditVectorsGroups()
        {
            using (VectorNominalGroupForm vectorNominalGroupForm = new VectorNominalGroupForm())
            {
                // The dialog edits CZGConfig directly and returns true when the edit is accepted.
                // The memento is taken after the dialog closes, so executing the command reapplies
                // that post-edit state under a named operation.
                if (vectorNominalGroupForm.Execute(CZGConfig))
                {
                    CzgMemento newMemento = CZGConfig.GetMemento();
                    string operationName = string.Format(
                        CultureInfo.CurrentCulture,
                        Properties.Resources.AnalogInputsForm_EditVectorsGroups_Редактирование_векторных_групп
                    );

                    CzgCommand command = new CzgCommand(operationName);
                    command.Action = () => CZGConfig.RestoreFromMemento(newMemento);
                    
                    ExecuteCommand(command);
                }
            }
        }

        /// <summary>
        /// Changes the current vector's sample rule. The cast throws if the current vector does not
        /// carry samples; a null current vector passes through the cast and returns early.
        /// </summary>
        private void ChangeCurrentVectorSamplesSettingRule(CZGVectorSamplesSettingRule samplesSettingRule, bool isVectorUsedByDiffProtect)
        {
            CZGVectorWithSamples currentVector = (CZGVectorWithSamples)CurrentVector;
            if (currentVector == null) return;
            if (samplesSettingRule == currentVector.SamplesSettingRule) return;

            // The new rule is applied to the configuration before the command is built, so the
            // memento taken below already contains the rule and any recalculated samples.
            CZGConfig.VectorList.SetVectorSampleSettingRule(currentVector, samplesSettingRule);

            if (samplesSettingRule == CZGVectorSamplesSettingRule.Auto)
            {
                if (CZGConfig.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.2.0")
                {
                    CZGConfig.VectorList.UpdateVectorsSamples();
                }
                else
                {
                    if (isVectorUsedByDiffProtect)
                        AutoSetVectorSamplesForDiffProtect(currentVector);
                    else
                        AutoSetVectorSamplesForNotDiffProtect(currentVector);
                }
            }
            
            CzgMemento newMemento = CZGConfig.GetMemento();

            string operationName = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.AnalogInputsForm_ChangeCurrentVectorSamplesSettingRule_Изменение_правила_назначения_выборок_вектора__0_,
                currentVector.Name
            );

            CzgCommand command = new CzgCommand(operationName);
            command.Action = () => CZGConfig.RestoreFromMemento(newMemento);
            ExecuteCommand(command);
        }

        private void ChangeCurrentVectorSamples(int[] samples)
        {
            CZGVectorWithSamples currentVector = (CZGVectorWithSamples)CurrentVector;
            
            if (currentVector == null) return;
            // Both sample sets are compared after sorting, so a reordered but otherwise identical
            // set, such as {3,1} and {1,3}, is treated as no change.
            if (currentVector.Samples.OrderBy(samp => samp).SequenceEqual(samples.OrderBy(samp => samp))) return;

            string operationName = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.AnalogInputsForm_ChangeCurrentVectorSamples_Изменение_выборок_вектора__0_,
                currentVector.Name
            );

            CzgCommand command = new CzgCommand(operationName);
            command.Action = () => CZGConfig.VectorList.SetVectorSamples(currentVector, samples);
            // After execution the vector is made current again and the samples view is refreshed
            // to show the new set.
            command.AfterExecute += (sender, e) =>
                {
                    CurrentVector = currentVector;
                    UpdateCurrentVectorSamplesView();
                };
            ExecuteCommand(command);
        }

        private void ChangeCurrentRealVectorHarmonic(int newHarmonic)
        {
            // Changes the harmonic number of the current vector. The cast throws if the current
            // vector is not a real vector; a null current vector returns early.
            CZGRealVector currentVector = (CZGRealVector) CurrentVector;
            
            if (currentVector == null) return;
            if (newHarmonic == currentVector.HarmonicNumber) return;

            string operationName = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.AnalogInputsForm_ChangeCurrentRealVectorHarmonic_Изменение_номера_гармоники_вектора,
                currentVector.Name, currentVector.HarmonicNumber, newHarmonic
            );

            // The vector list is captured once, so the action always works on the list that was
            // current when the command was built.
            CZGVectorList vectorList = CZGConfig.VectorList;
            CzgCommand command = new CzgCommand(operationName);
            command.Action = () => vectorList.SetRealVectorHarmonicNumber(currentVector, newHarmonic);
            ExecuteCommand(command);
        }

        #endregion // Вектора

        #endregion // Методы
    }
}
