/*
 * Keeps a configuration's cross-references consistent as elements are added, removed or changed.
 * Once it is attached to a configuration, it subscribes handlers to the chain, vector, block,
 * protect, analog input and digital cabinet input lists. Removing a chain nulls the
 * calculated-chain operands that sample it and removes the decimation chains and real vectors
 * built on it. Removing a vector nulls the calculated-vector operands that use it, removes the
 * virtual and average vectors built on it, clears protect bindings to it and drops it from switch
 * phases. Block changes recompute interface availability from the logic block's
 * supported-interface mask. IsChainRestricted and IsVectorRestricted let callers check beforehand
 * whether a removal would leave references behind.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Switch;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Класс, контролирующий целостность конфигурации
    /// </summary>
    public class CzgConfigIntegrityManager : CzgConfigIntegrityManagerBase
    {
        #region Properties

        /// <summary>
        /// КЭ
        /// </summary>
        public new CZGConfig CzgConfig
        {
            // Casts the base configuration to CZGConfig; if the base holds another type, the cast
            // throws InvalidCastException.
            get { return (CZGConfig)base.CzgConfig; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Decimation chains to delete are collected first and removed only after the scan, so
        /// ChainList is not changed while it is being enumerated.
        /// </summary>
        private void ChainList_ChainRemoved(object sender, CzgElementEventArgs<CZGChain> e)
        {
            var chainToBeRemoved = e.Element;
            var dependencies = new List<CZGChain>();

            //убираем сэмплы данной цепи из зависимых цепей и векторов
            foreach (var chain in CzgConfig.ChainList)
            {
                if (chain.ChainType == CZGChainType.Calculated)
                {
                    //из расчётных цепей
                    var calcChain = (CZGCalculatedChain)chain;
                    // Copies the current operand values so that only the matching slots become
                    // null and the rest are passed back as they are. For example, operands [A, X,
                    // B] with X removed become [A, null, B].
                    var operandsNew = calcChain.Function.Operands.Select(op => op.Value).ToArray();
                    var operandWasReplaced = false;

                    for (var i = 0; i < calcChain.Function.OperandsCount; i++)
                    {
                        if (calcChain.Function.GetOperand(i).OperandType == ChainFunctionOperandType.Sample &&
                            calcChain.Function.GetOperand(i).Value == chainToBeRemoved)
                        {
                            operandsNew[i] = null;
                            operandWasReplaced = true;
                        }
                    }
                    // SetFunction is called only when a slot actually changed, so calculated
                    // chains that do not sample the removed chain keep their function untouched.
                    if (operandWasReplaced)
                        calcChain.SetFunction(calcChain.Function.LZGFunction, operandsNew);
                }
                else if (chain.ChainType == CZGChainType.Decimation)
                {
                    //из децимаций - сама цепь децимации удаляется
                    if (chain.GetSourceChain() == chainToBeRemoved)
                        dependencies.Add(chain);
                }
            }
            // Decimation chains are removed only after the loop over ChainList has finished.
            foreach (var dependency in dependencies) CzgConfig.ChainList.RemoveChain(dependency);

            // Real vectors fed by the removed chain are collected the same way and removed after
            // the scan over VectorList.
            var realVectorsToRemove = new List<CZGVector>();
            //из векторов - сам вектор удаляется
            foreach (var vector in CzgConfig.VectorList)
            {
                if (vector.VectorType == CZGVectorType.Real)
                {
                    //из реальных векторов - сам вектор удаляется
                    if (vector.GetSourceChain() == chainToBeRemoved)
                        realVectorsToRemove.Add(vector);
                }
            }
            foreach (var vector in realVectorsToRemove)
                CzgConfig.VectorList.Remove(vector);
        }

        private void ChainList_ChainSensorInputChanged(object sender, CzgElementEventArgs<CZGChain> e)
        {
            var chain = e.Element;
            // Only vectors whose SourceRealChain is the changed chain are processed. For each, the
            // reacting bodies bound to the vector get their setting range refreshed before the
            // vector list announces the sensor input change.
            foreach (var vector in CzgConfig.VectorList.Where(item=>item.SourceRealChain == chain))
            {
                UpdateOperationSettingDiapasonOfROWithFirstBindingAs(vector);
                CzgConfig.VectorList.OnVectorSensorInputChanged(vector);
            }
        }

        private void VectorList_VectorRemoved(object sender, CzgElementEventArgs<CZGVector> e)
        {
            var vectorToBeRemoved = e.Element;
            var virtualDependencies = new List<CZGVector>();

            //убираем зависимости от удаляемого вектора
            foreach (var vector in CzgConfig.VectorList)
            {
                switch (vector.VectorType)
                {
                    case CZGVectorType.Calculated:
                        //в расчётном векторе операнды, ссылающиеся на удаляемый вектор, заменяются на null
                        var calcVector = (CZGCalculatedVector)vector;
                        // Copies the operand values so that matching Vector operands can be set to
                        // null in place while the other operands keep their values.
                        var operandsNew = calcVector.Function.Operands.Select(op => op.Value).ToArray();

                        for (int i = 0; i < calcVector.Function.OperandsCount; i++)
                        {
                            var operand = calcVector.Function.GetOperand(i);
                            if (operand.OperandType == VectorFunctionOperandType.Vector && operand.Value == vectorToBeRemoved)
                            {
                                operandsNew[i] = null;
                            }
                        }
                        // Unlike the chain handler, this rewrites the function of every calculated
                        // vector, including those with no operand that matched.
                        calcVector.SetFunction(calcVector.Function.LZGFunction, operandsNew);
                        break;
                    // Virtual and Average vectors share one branch: each depends on a single
                    // source vector and is deleted together with it.
                    case CZGVectorType.Virtual:
                    case CZGVectorType.Average:
                        //виртуальный или усреднённый вектор, построенный на удаляемом, удаляется
                        if (vector.GetSourceVector() == vectorToBeRemoved)
                            virtualDependencies.Add(vector);
                        break;
                }
            }
            // Dependent vectors are removed only after the scan over VectorList has finished.
            foreach (var vector in virtualDependencies)
                CzgConfig.VectorList.Remove(vector);
            // Protects are kept. Only their input and measuring bindings that point at the removed
            // vector are reset to null.
            foreach (var protract in CzgConfig.ProtectList)
            {
                foreach (var input in protract.InputList)
                    if (input.Binding == vectorToBeRemoved)
                        input.Binding = null;
                foreach (var input in protract.MeasuringList)
                    if (input.Binding == vectorToBeRemoved)
                        input.Binding = null;
            }
            // Takes the removed vector out of the vector collection of every phase of every
            // switch.
            foreach (var czgSwitch in CzgConfig.SwitchList)
            {
                foreach (var czgSwitchPhase in czgSwitch.Phases)
                    czgSwitchPhase.SwitchVectors.Remove(e.Element);
            }
        }

        /// <summary>
        /// A nominal change can move the allowed setting range of reacting bodies whose first input
        /// is bound to this vector.
        /// </summary>
        private void VectorList_VectorNominalChangedTrigger(object sender, CzgElementEventArgs<CZGVector> e)
        {
            UpdateOperationSettingDiapasonOfROWithFirstBindingAs(e.Element);
        }

        /// <summary>
        /// The configuration is taken from the sending list's Owner. A sender that is not a
        /// CZGBlockList throws InvalidCastException.
        /// </summary>
        private void BlockList_BlockAdded(object sender, CzgElementEventArgs<CZGBlock> e)
        {
            var list = (CZGBlockList)sender;
            var czgConfig = list.Owner;
            UpdateHardwareInterfacesEnabled(czgConfig);
        }

        private void BlockList_BlockRemoved(object sender, CzgElementEventArgs<CZGBlock> e)
        {
            var list = (CZGBlockList)sender;
            var czgConfig = list.Owner;
            UpdateHardwareInterfacesEnabled(czgConfig);
            // Besides recomputing interface availability, removing a block clears the off matrix's
            // references to that block's circuits.
            czgConfig.OffMatrix.RemoveBlockCircuitsReferences(e.Element);
        }

        private void ProtectList_ProtectUstavkaParametersChanged(object sender, CzgProtectUstavkaEventArgs e)
        {
            if (CzgConfig.Versions[Version.CZGVersionType.CZG] >= "4.0.3.0")
            {
                // Ustavka.Owner.Owner reaches the protect that holds the changed setting.
                var protect = e.Ustavka.Owner.Owner;
                if (protect.ProtectType == CZGProtectType.Protect && protect.LZGProtect.IsFz)
                {
                    // A new corrector recomputes the counters over the whole configuration, not
                    // just for this protect.
                    var corrector = new CzgConfigCorrectorAlgorithm_4_0_3_0();
                    corrector.CorrectCounters(CzgConfig);
                }
            }
        }

        private void ProtectList_ProtectRemoved(object sender, CzgElementEventArgs<CZGProtect> e)
        {
            if (CzgConfig.Versions[Version.CZGVersionType.CZG] >= "4.0.3.0")
            {
                var protect = e.Element;
                if (protect.ProtectType == CZGProtectType.Protect && protect.LZGProtect.IsFz)
                {
                    var corrector = new CzgConfigCorrectorAlgorithm_4_0_3_0();
                    corrector.CorrectCounters(CzgConfig);
                }
            }

            // Runs for every version. It removes each protect-type call-izm entry that refers to
            // the removed protect. The cast is reached only after the type test passes, because &&
            // short-circuits.
            CzgConfig.CallIzmList.RemoveAll(callIzm =>
                callIzm.CallIzmType == CZGCallIzmType.Protect &&
                ((CZGProtectCallIzm)callIzm).Protect == e.Element);
        }

        private void ProtectList_ProtectAdded(object sender, CzgElementEventArgs<CZGProtect> e)
        {
            if (CzgConfig.Versions[Version.CZGVersionType.CZG] >= "4.0.3.0")
            {
                var protect = e.Element;
                if (protect.ProtectType == CZGProtectType.Protect && protect.LZGProtect.IsFz)
                {
                    var corrector = new CzgConfigCorrectorAlgorithm_4_0_3_0();
                    corrector.CorrectCounters(CzgConfig);
                }
            }
        }

        private void AnalogInputs_AnalogInputRemoved(object sender, CzgElementEventArgs<CzgAnalogInput> e)
        {
            foreach (var realChain in CzgConfig.ChainList.OfType<CZGRealChain>())
            {
                // Slots are set to null instead of being removed, so the list length and the
                // positions of the other analog inputs stay the same.
                for (int i = 0; i < realChain.AnalogInputs.Count; i++)
                    if (realChain.AnalogInputs[i] == e.Element)
                        realChain.AnalogInputs[i] = null;
            }
        }

        private void DigitalCabinetInputList_DigitalCabinetInputRemoved(object sender, CzgElementEventArgs<CzgDigitalCabinetInput> e)
        {
            // Receiving circuits keep existing; only their link to the removed digital cabinet
            // input is cleared.
            foreach (var receptCircuit in CzgConfig.BlockList.ReceptCircuits)
                if (receptCircuit.DigitalCabinetInput == e.Element)
                    receptCircuit.DigitalCabinetInput = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Определить, является ли заданная цепь ограниченной (т.е. не может быть удалена без нарушения целостности конфигурации)
        /// </summary>
        /// <param name="chain">Проверяемая цепь</param>
        /// <returns>Признак ограниченности заданной цепи</returns>
        public bool IsChainRestricted(CZGChain chain)
        {
            // A null chain throws ArgumentNullException. A chain that is not in ChainList throws
            // ArgumentException.
            if (chain == null)
                throw new ArgumentNullException("chain");

            var chainList = CzgConfig.ChainList;
            if (!chainList.Contains(chain))
                throw new ArgumentException(Properties.Resources.CzgConfigIntegrityManager_IsChainRestricted_Заданная_цепь_не_содержится_в_конфигурации_, "chain");

            //Проверка на использование зависимыми цепями
            for (var i = chain.Index + 1; i < chainList.Count; i++)
            {
                // Only chains after this one are checked, from chain.Index + 1 onward, because the
                // scan relies on dependents always coming later in ChainList. For example, a chain
                // at index 2 in a list of five checks indices 3 and 4.
                if (chainList[i].DependsOnChain(chain))
                    return true;
            }

            var vectorList = CzgConfig.VectorList;
            //Проверка на использование векторами

            foreach (var vector in vectorList)
            {
                // Among vectors, only real vectors are checked for a direct source-chain link, and
                // the cast is made after the type test.
                if (vector.VectorType == CZGVectorType.Real)
                {
                    if (((CZGRealVector)vector).SourceChain == chain)
                        return true;
                }
            }
            // False means no later chain depends on this chain and no real vector uses it as its
            // source.
            return false;
        }

        /// <summary>
        /// Определить, является ли заданный вектор ограниченным (т.е. не может быть удалён без нарушения целостности конфигурации) 
        /// </summary>
        /// <param name="vector">Вектор для проверки</param>
        /// <returns>Признак ограниченностим вектора</returns>
        public bool IsVectorRestricted(CZGVector vector)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            var vectorList = CzgConfig.VectorList;
            // A vector missing from the list raises CzgException, whereas the chain check raises
            // ArgumentException.
            if (!vectorList.Contains(vector))
                throw new CzgException(Properties.Resources.CzgConfigIntegrityManager_IsVectorRestricted_Конфигурация_не_содержит_данный_вектор_);

            //Проверка на использование зависимыми векторами
            for (var i = vector.Index + 1; i < vectorList.Count; i++)
            {
                // As with chains, only later vectors are scanned for dependence, starting at
                // vector.Index + 1.
                if (vectorList[i].DependsOnVector(vector))
                    return true;
            }

            //Проверка защит (привязка входа и входа для контроля напряжения)
            foreach (var protract in CzgConfig.ProtectList)
            {
                // A vector bound to any protect's input or measuring entry is restricted. Removing
                // it anyway makes the removal handler reset those bindings to null.
                foreach (var input in protract.InputList)
                    if (input.Binding == vector)
                        return true;
                foreach (var measuring in protract.MeasuringList)
                    if (measuring.Binding == vector)
                        return true;
            }

            return false;
        }

        #endregion
        #region Override Event Methods
        /// <summary>
        /// На привязку к инстансу КЭ
        /// </summary>
        protected override void OnAttachingToConfig()
        {
            // Subscribes each handler of this class to the attached configuration's lists. The
            // handlers read CzgConfig, so they act on whichever configuration is currently
            // attached.
            CzgConfig.ChainList.ElementRemovedTrigger += ChainList_ChainRemoved;
            CzgConfig.ChainList.ChainSensorInputChangedTrigger += ChainList_ChainSensorInputChanged;
            CzgConfig.VectorList.ElementRemovedTrigger += VectorList_VectorRemoved;
            CzgConfig.VectorList.VectorNominalChangedTrigger += VectorList_VectorNominalChangedTrigger;
            CzgConfig.BlockList.ElementAddedTrigger += BlockList_BlockAdded;
            CzgConfig.BlockList.ElementRemovedTrigger += BlockList_BlockRemoved;
            CzgConfig.ProtectList.ElementAddedTrigger += ProtectList_ProtectAdded;
            CzgConfig.ProtectList.ElementRemovedTrigger += ProtectList_ProtectRemoved;
            CzgConfig.ProtectList.ProtectUstavkaParametersChangedTrigger += ProtectList_ProtectUstavkaParametersChanged;
            CzgConfig.AnalogInputs.ElementRemovedTrigger += AnalogInputs_AnalogInputRemoved;
            CzgConfig.DigitalCabinetInputList.ElementRemovedTrigger += DigitalCabinetInputList_DigitalCabinetInputRemoved;
        }

        #endregion
        #region Static Methods

        private static void UpdateHardwareInterfacesEnabled(CZGConfig czgConfig)
        {
            // Interface availability is derived from the logic block's supported-interface mask,
            // when a logic block exists.
            var logicBlock = czgConfig.BlockList.GetLogicBlock();
            if (logicBlock != null)
            {
                var interfaceList = czgConfig.InterfaceList;
                var supportedInterfaces = logicBlock.LZGBlock.SupportedInterfaces;
                foreach (var czgInterface in interfaceList)
                {
                    // Bit Index of the mask enables the interface. For example, a mask of 5
                    // (binary 101) enables index 0 (5&1) and index 2 (5&4), while index 1 gives
                    // 5&2=0 and is disabled.
                    czgInterface.Enable = (supportedInterfaces & (1 << czgInterface.Index)) != 0;
                    if (!czgInterface.Enable)
                    {
                        // A disabled interface also loses its service and sync flags, so neither
                        // stays set on an unavailable interface.
                        czgInterface.ServiceEnable = false;
                        czgInterface.SyncEnable = false;
                    }
                }
                var syncInterface = interfaceList.SyncInterface;
                if (syncInterface == null)
                {
                    // Picked only when no sync interface is set. FirstOrDefault takes the first
                    // enabled interface, or null if none is enabled.
                    interfaceList.SyncInterface = interfaceList.EnabledInterfaces.FirstOrDefault();
                }
            }
            else
            {
                // Without a logic block, every interface is enabled, and the service and sync
                // flags are left as they were.
                foreach (var czgInterface in czgConfig.InterfaceList)
                    czgInterface.Enable = true;
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Обновление диапазона уставки ДО в случаях, когда это необходимо
        /// </summary>
        /// <param name="vector">Вектор-источник</param>
        private void UpdateOperationSettingDiapasonOfROWithFirstBindingAs(CZGVector vector)
        {
            // A null vector throws ArgumentNullException.
            if (vector == null)
                throw new ArgumentNullException("vector");

            // Selects only reacting bodies whose first input is bound to the vector, so each
            // reacting body must have at least one input.
            foreach (
                var ro in
                    CzgConfig.ProtectList.Where(
                        item => (item.ProtectType == CZGProtectType.ReactingBody) && item.InputList[0].Binding == vector))
            {
                var reactingBody = (CZGReactingBody)ro;
                // The range is recomputed first. If the current operating value now falls outside
                // it, the value is forced back into range; for example, a range that shrinks below
                // the stored value pulls that value inside it.
                reactingBody.UpdateSrabUstavkaRange();
                var uSrabUstavka = reactingBody.USrabUstavka;
                if (!uSrabUstavka.ValueInRange)
                    uSrabUstavka.ForceValueToRange();
            }
        }

        #endregion
    }
}
