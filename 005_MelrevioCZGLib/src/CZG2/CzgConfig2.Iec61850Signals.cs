/*
 * Collects the signals that may be placed into one IEC 61850 dataset type. They come from chains,
 * calculated measurings, matrix slots, switch controls, regulation lists, blocks, GOOSE input
 * settings, the settlement cycle and the IEC 103 slave and 104 client settings. Each case picks
 * its own groups and filters, and some groups depend on CzgVersion or VerCore. Besides building
 * the list, the method writes back to the configuration objects. It fills in SourceSignal and
 * TypeSourceSignal where they are empty and sets Allowed on measurings and switch controls. Calls
 * for different types therefore affect one another through those shared objects.
 */
using System.Collections.Generic;
using System.Linq;

using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;

using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using System.Xml.Serialization;
using Melrevio.CZGLib.CZG;
using IEC61850;

namespace Melrevio.CZGLib.CZG2
{
    public partial class CzgConfig2 : CzgConfigBase
    {
        /// <summary>
        /// Все значимые сигналы устройства для данного типа DataSet
        /// </summary>
        /// <param name="dataSetType"> Конкретный набор данных выборки </param>
        /// <returns> Список сигналов </returns>
        public IList<IDataSetViewModel> GetIec61850Signals(IecDataSetType dataSetType)
        {
            // Built fresh on every call and returned to the caller. For an IecDataSetType value
            // with no case below, the result is an empty list, not null.
            var signalForConfig = new List<IDataSetViewModel>();

            // Discrete and Mixed share one block, Analog has its own, and Aux holds the smallest
            // set. Every case ends in break, so no group added for one case leaks into another.
            switch (dataSetType)
            {
                //Аналоговые сигналы
                case IecDataSetType.Analog:
                    // ФК
                    signalForConfig.AddRange(ChainList.Where(item => item != null).Select(czgChain2 =>
                    {
                        // Each Select lambda in this method writes to the signal it returns.
                        // AddRange enumerates the query at once, so the tagging happens during the
                        // call. A signal is tagged only while its SourceSignal is empty. The first
                        // dataset type to reach it fixes its tag, and later calls for other types
                        // keep that tag.
                        if (string.IsNullOrEmpty(czgChain2.SourceSignal))
                        {
                            // Within this method, SourceSignal and TypeSourceSignal are always
                            // written together from the same ObjectTypesEnum value. The text and
                            // the enum of a signal tagged here therefore agree.
                            czgChain2.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.Chain);
                            czgChain2.TypeSourceSignal = CidEnums.ObjectTypesEnum.Chain;
                        }

                        return czgChain2;
                    }));
                    // Вычисляемые измерения
                    List<CalculatedMeasuring> calculatedMeasurings = CalculatedMeasuringList.Where(x => x != null).ToList();
                    // Allowed is written on every non-null measuring before the logic/non-logic
                    // split, and it stays on the objects. In the analog set, any unit other than
                    // Logic is allowed. A missing MeasuringUnit means not allowed.
                    foreach (CalculatedMeasuring calculatedMeasuring in calculatedMeasurings)
                        calculatedMeasuring.Allowed = calculatedMeasuring.MeasuringUnit != null && calculatedMeasuring.MeasuringUnit.Unit != Unit.Logic;
                    // если не логические - то к 54
                    signalForConfig.AddRange(calculatedMeasurings.Where(x => !x.IsLogic).Select(calculatedMeasuring =>
                    {
                        // Both halves are added to the analog list, so Allowed marks measurings
                        // but removes none. Example: take three measurings, one with a Logic unit,
                        // one without a MeasuringUnit and one with another unit. Only the third is
                        // Allowed after the loop, yet all three are listed. The halves differ only
                        // in their tag, CalcMeas here and CalcMeasBool below.
                        if (string.IsNullOrEmpty(calculatedMeasuring.SourceSignal))
                        {
                            calculatedMeasuring.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.CalcMeas);
                            calculatedMeasuring.TypeSourceSignal = CidEnums.ObjectTypesEnum.CalcMeas;
                        }

                        return calculatedMeasuring;
                    }));
                    // если логические - то к 53
                    signalForConfig.AddRange(calculatedMeasurings.Where(x => x.IsLogic).Select(calculatedMeasuring =>
                    {
                        // The non-logic query runs first, so non-logic measurings come before
                        // logic ones in the returned list.
                        if (string.IsNullOrEmpty(calculatedMeasuring.SourceSignal))
                        {
                            calculatedMeasuring.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.CalcMeasBool);
                            calculatedMeasuring.TypeSourceSignal = CidEnums.ObjectTypesEnum.CalcMeasBool;
                        }

                        return calculatedMeasuring;
                    }));

                    #region Цикл обмена

                    //Цикл обмена
                    if (CzgConfigExtension.СontainsLapnuSettlementCycle(this))
                        signalForConfig.AddRange(SettlementCycle.AutoSettlementSignalsList
                                                                .Where(x => x.SchemeSignalType == LogicSignalType.@float));

                    #endregion

                    #region IEC 103 Slave и Клиент 104

                    // Сигналы МЭК 103 Slave
                    if (CzgConfigExtension.Iec103SlaveAnd104ClientRegGroupsSupported(this))
                    {
                        // With the null-conditional, AddItems may receive null when Iec103Slaves
                        // or CzgIec104ClientSettings is absent. This differs from AddRange, which
                        // is used where the source is always dereferenced.
                        signalForConfig.AddItems(Iec103Slaves?.AllVariables.Where(v => v.IsAnalog));
                        // Сигналы МЭК 104 клиента
                        signalForConfig.AddItems(CzgIec104ClientSettings?.AllSignals.Where(s => s.DataSetType == IecDataSetType.Analog));
                    }

                    #endregion IEC 103 Slave и Клиент 104

                    #region МЭК 61850

                    // Выходные низкочастотные слоты
                    signalForConfig.AddRange(Matrix.ImosList
                                                                                .Where(x => x.DiscreteSignal is CzgSlowLogicOutputSignal
                                                                                    && ((CzgSlowLogicOutputSignal)x.DiscreteSignal).SchemeSignalType == LogicSignalType.@float)
                                                                                .Select(lowLogicOutputSignal =>
                    {
                    
                        // Only slots whose DiscreteSignal is a CzgSlowLogicOutputSignal with a
                        // float SchemeSignalType reach this lambda. A slot that a mixed call
                        // already tagged Imos keeps that tag here.
                        if (string.IsNullOrEmpty(lowLogicOutputSignal.SourceSignal))
                        {
                            lowLogicOutputSignal.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.SlowLogicHeader);
                            lowLogicOutputSignal.TypeSourceSignal = CidEnums.ObjectTypesEnum.SlowLogicHeader;
                        }

                        return lowLogicOutputSignal;
                    }));

                    #endregion

                    // The analog set stops here. Switch controls, regulation lists, relays, real
                    // circuits, electronic keys and GOOSE entries are offered only by the Discrete
                    // and Mixed cases.
                    break;
                //Дискретные сигналы
                case IecDataSetType.Discrete:
                // Discrete has no statements of its own and falls through to this label. Both
                // values enter the block below, and dataSetType still tells them apart.
                case IecDataSetType.Mixed:
                    #region Дискретные сигналы

                    // Controls without an Originator are dropped before reading
                    // Originator.Protocol. The filtered list is reused by both the Discrete and
                    // Mixed branches below.
                    var switchControls = SwitchControls.Where(item => item != null && item.Originator != null).ToList();
                    // Allowed is true when Protocol equals the one-based position of the first IEC
                    // 61850 entry in ProgramProtocols. Example: if that entry sits at index 2,
                    // only controls with Protocol 3 are Allowed. With no IEC 61850 entry,
                    // FindIndex gives -1 and the compared value becomes 0. The protocol list is
                    // rebuilt and searched once for every control.
                    foreach (CzgSwitchControl switchControl in switchControls)
                        switchControl.Allowed = switchControl.Originator.Protocol ==
                                                LZGConfig.ProgramProtocols.ToList().FindIndex(x => x.IsIec61850) + 1;
                    // Discrete and Mixed share the switch-control preparation above. From here on
                    // they diverge: Discrete gates groups by version, while Mixed lists everything
                    // and adds chains as well.
                    if (dataSetType == IecDataSetType.Discrete)
                    {
                        // Only this branch rewrites Allowed for the discrete case. Example: the
                        // three measurings from the analog example now give the reverse result,
                        // and only the one with the Logic unit is Allowed. The one without a
                        // MeasuringUnit is Allowed in neither set. The Mixed branch adds
                        // measurings without touching Allowed, so there they keep whatever an
                        // earlier call left.
                        List<CalculatedMeasuring> discreteMeasurings = CalculatedMeasuringList.Where(x => x != null).ToList();
                        // This is the reverse of the analog rule: only measurings whose unit is
                        // Logic are Allowed in the discrete set. Whichever type was requested last
                        // leaves its value on the shared objects.
                        foreach (CalculatedMeasuring calculatedMeasuring in discreteMeasurings)
                            calculatedMeasuring.Allowed = calculatedMeasuring.MeasuringUnit != null && calculatedMeasuring.MeasuringUnit.Unit == Unit.Logic;

                        // ВЛС
                        signalForConfig.AddRange(Matrix.ImosList
                                                                                    .Where(item => item != null && !item.IsCPSignal && !item.IsSlowLogicOutput)
                                                                                    .Select(imos =>
                        {
                            // This query skips null slots, CP signals and slow-logic outputs, and
                            // tags the rest Imos unless they are already tagged. Slots carrying a
                            // CzgSlowLogicOutputSignal are gathered by the next query instead and
                            // tagged SlowLogicHeader.
                            if (string.IsNullOrEmpty(imos.SourceSignal))
                            {
                                imos.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.Imos);
                                imos.TypeSourceSignal = CidEnums.ObjectTypesEnum.Imos;
                            }

                            return imos;
                        }));
                        // Выходные низкочастотные слоты
                        signalForConfig.AddRange(Matrix.ImosList
                                                                                    .Where(x => x.DiscreteSignal is CzgSlowLogicOutputSignal)
                                                                                    .Select(lowLogicOutputSignal =>
                        {
                            // Unlike the analog query, this one keeps every slow-logic output slot
                            // whatever its SchemeSignalType. Float slots therefore appear in both
                            // the analog and the discrete sets.
                            if (string.IsNullOrEmpty(lowLogicOutputSignal.SourceSignal))
                            {
                                lowLogicOutputSignal.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.SlowLogicHeader);
                                lowLogicOutputSignal.TypeSourceSignal = CidEnums.ObjectTypesEnum.SlowLogicHeader;
                            }

                            return lowLogicOutputSignal;
                        }));
                        // Measurings come from the discreteMeasurings snapshot taken above. They
                        // are the same instances whose Allowed flag was just rewritten.
                        signalForConfig.AddRange(discreteMeasurings.Where(x => !x.IsLogic)
                                                                                    .Select(calculatedMeasuring =>
                        {
                            // Non-logic measurings get CalcMeas and logic ones get CalcMeasBool in
                            // all three sets. A measuring's tag therefore does not depend on which
                            // set reached it first.
                            if (string.IsNullOrEmpty(calculatedMeasuring.SourceSignal))
                            {
                                calculatedMeasuring.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.CalcMeas);
                                calculatedMeasuring.TypeSourceSignal = CidEnums.ObjectTypesEnum.CalcMeas;
                            }

                            return calculatedMeasuring;
                        }));
                        // Logic measurings follow the non-logic ones, which keeps the same order
                        // as in the analog set.
                        signalForConfig.AddRange(discreteMeasurings.Where(x => x.IsLogic)
                                                                                    .Select(calculatedMeasuring =>
                        {
                            if (string.IsNullOrEmpty(calculatedMeasuring.SourceSignal))
                            {
                                calculatedMeasuring.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.CalcMeasBool);
                                calculatedMeasuring.TypeSourceSignal = CidEnums.ObjectTypesEnum.CalcMeasBool;
                            }

                            return calculatedMeasuring;
                        }));

                        // Switch controls are offered whether or not they are Allowed. Allowed is
                        // carried on the object for later use.
                        signalForConfig.AddRange(switchControls.Select(switchControl =>
                        {
                            // Controls without an Originator were dropped when switchControls was
                            // built. They are never tagged or offered in either the discrete or
                            // the mixed set.
                            if (string.IsNullOrEmpty(switchControl.SourceSignal))
                            {
                                switchControl.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.Switch);
                                switchControl.TypeSourceSignal = CidEnums.ObjectTypesEnum.Switch;
                            }

                            return switchControl;
                        }));

                        #region ДОП-23 - Регулятировочный состав дискрета

                        // The regulation groups, relays, GOOSE packets and MMS auxiliary signals
                        // are offered in the discrete set only from device version 4.5.0.0. The
                        // Mixed branch adds them without this version check.
                        if (CzgVersion >= "4.5.0.0")
                        {
                            //Регулятировочный состав состояния (Дискрет)
                            signalForConfig.AddRange(LZGConfig.RegStateDSPList.Where(item => item.AllowDisplayInARM).Select(regStateDsp =>
                            {
                                // Only regulation state entries with AllowDisplayInARM set are
                                // offered, and the oscilloscope list below uses the same filter.
                                // The Mixed branch repeats both queries without the version gate.
                                if (string.IsNullOrEmpty(regStateDsp.SourceSignal))
                                {
                                    regStateDsp.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.DSPSSF);
                                    regStateDsp.TypeSourceSignal = CidEnums.ObjectTypesEnum.DSPSSF;
                                }

                                return regStateDsp;
                            }));

                            //Регулятировочный состав индикации (Дискрет)
                            signalForConfig.AddItems(BlockList?.IndicationBlock?.Circuits?.Where(item => item != null).Select(indicationBlockCircuit =>
                            {
                                // The Select runs only when BlockList, its IndicationBlock and
                                // their Circuits all exist. Null circuits inside the list are
                                // skipped before they are tagged Led.
                                if (string.IsNullOrEmpty(indicationBlockCircuit.SourceSignal))
                                {
                                    indicationBlockCircuit.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.Led);
                                    indicationBlockCircuit.TypeSourceSignal = CidEnums.ObjectTypesEnum.Led;
                                }

                                return indicationBlockCircuit;
                            }));

                            //Регулятировочный состав осциллографа (Дискрет)
                            signalForConfig.AddRange(LZGConfig.RegSSFList.Where(item => item.AllowDisplayInARM).Select(regSsf =>
                            {
                                // These entries are tagged SSF, while the state entries above are
                                // tagged DSPSSF. The two regulation lists stay distinguishable by
                                // TypeSourceSignal even though both come from LZGConfig.
                                if (string.IsNullOrEmpty(regSsf.SourceSignal))
                                {
                                    regSsf.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.SSF);
                                    regSsf.TypeSourceSignal = CidEnums.ObjectTypesEnum.SSF;
                                }

                                return regSsf;
                            }));

                            //Реле
                            signalForConfig.AddItems(BlockList?.Where(b => b.IsPhysical).Select(block =>
                            {
                                // BlockList is enumerated directly, and only blocks with
                                // IsPhysical set are offered as relays and tagged Block.
                                // Non-physical blocks are never added as relays by this method.
                                if (string.IsNullOrEmpty(block.SourceSignal))
                                {
                                    block.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.Block);
                                    block.TypeSourceSignal = CidEnums.ObjectTypesEnum.Block;
                                }

                                return block;
                            }));

                            #region Сигналы МЭК 61850

                            //Вход GOOSE
                            if (VerCore < "7.1.0.5")
                            {
                                signalForConfig.AddRange(Iec61850Settings.InGooseSettings.PacketSettings.Select(inGoosePacketSettings =>
                                {
                                    if (string.IsNullOrEmpty(inGoosePacketSettings.SourceSignal))
                                    {
                                        inGoosePacketSettings.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.GooseIn);
                                        inGoosePacketSettings.TypeSourceSignal = CidEnums.ObjectTypesEnum.GooseIn;
                                    }

                                    return inGoosePacketSettings;
                                }));
                            }

                            //Датасет Выход по протоколу МЭК 61850.Вывод вспомогательных сигналов
                            signalForConfig.AddRange(LZGConfig.MmsAuxSignalsList);

                            // Сигналы из дополнительных датасетов
                            signalForConfig.AddRange(Iec61850Settings.AdditionalNodes.GetLinkedSignals());

                            #endregion Сигналы МЭК 61850

                            // Real input and output circuits and electronic keys need device
                            // version 4.5.0.8. The BlockList null check guards the direct
                            // GetReal... property reads; elsewhere BlockList is reached through ?.
                            // instead.
                            if (CzgVersion >= "4.5.0.8" && BlockList != null)
                            {
                                // Only the circuits returned by GetRealDigitalInputCircuits are
                                // offered, tagged BinInputs. The output circuits that follow are
                                // tagged BinOutputs.
                                signalForConfig.AddRange(BlockList.GetRealDigitalInputCircuits.Select(digitalBlockCircuit =>
                                {
                                    if (string.IsNullOrEmpty(digitalBlockCircuit.SourceSignal))
                                    {
                                        digitalBlockCircuit.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.BinInputs);
                                        digitalBlockCircuit.TypeSourceSignal = CidEnums.ObjectTypesEnum.BinInputs;
                                    }

                                    return digitalBlockCircuit;
                                }));
                                signalForConfig.AddRange(BlockList.GetRealDigitalOutputCircuits.Select(outputBlockCircuit =>
                                {
                                    if (string.IsNullOrEmpty(outputBlockCircuit.SourceSignal))
                                    {
                                        outputBlockCircuit.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.BinOutputs);
                                        outputBlockCircuit.TypeSourceSignal = CidEnums.ObjectTypesEnum.BinOutputs;
                                    }

                                    return outputBlockCircuit;
                                }));
                                signalForConfig.AddRange(ElectronicKeysSettings.ElectronicKeyList.Select(electronicKey =>
                                {
                                    if (string.IsNullOrEmpty(electronicKey.SourceSignal))
                                    {
                                        electronicKey.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.ElKey);
                                        electronicKey.TypeSourceSignal = CidEnums.ObjectTypesEnum.ElKey;
                                    }

                                    return electronicKey;
                                }));
                            }
                        }

                        #endregion ДОП-23

                        #region Цикл обмена

                        //Цикл обмена
                        if (CzgConfigExtension.СontainsLapnuSettlementCycle(this))
                            signalForConfig.AddRange(SettlementCycle.AutoSettlementSignalsList
                                                                        .Where(x => x.SchemeSignalType == LogicSignalType.@bool));

                        #endregion

                        #region IEC 103 Slave и Клиент 104

                        // Сигналы МЭК 103 Slave
                        if (CzgConfigExtension.Iec103SlaveAnd104ClientRegGroupsSupported(this))
                        {
                            // 103 Slave variables are split by IsDiscrete here and by IsAnalog in
                            // the analog set. 104 client signals are split by their own
                            // DataSetType.
                            signalForConfig.AddItems(Iec103Slaves?.AllVariables.Where(v => v.IsDiscrete));
                            // Сигналы МЭК 104 клиента
                            signalForConfig.AddItems(CzgIec104ClientSettings?.AllSignals.Where(s => s.DataSetType == IecDataSetType.Discrete));
                        }

                        #endregion IEC 103 Slave и Клиент 104
                    }
                    else
                    {
                        // ФК
                        signalForConfig.AddRange(ChainList.Where(item => item != null).Select(czgChain2 =>
                        {
                            // The mixed set starts with the chains, which the discrete set never
                            // lists. They are tagged Chain exactly as in the analog set.
                            if (string.IsNullOrEmpty(czgChain2.SourceSignal))
                            {
                                czgChain2.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.Chain);
                                czgChain2.TypeSourceSignal = CidEnums.ObjectTypesEnum.Chain;
                            }

                            return czgChain2;
                        }));
                        // ВЛС
                        signalForConfig.AddRange(Matrix.ImosList
                                                                                    .Where(item => item.DiscreteSignal != null && !item.IsSettlementCycleSignal)
                                                                                    .Select(imos =>
                        {
                            // This filter differs from the discrete one. It keeps CP signals and
                            // slow-logic outputs, and drops only slots without a DiscreteSignal or
                            // marked IsSettlementCycleSignal. Example: a slow-logic output slot
                            // that no earlier call tagged gets Imos here. Reached first through
                            // the Discrete set, it would have been tagged SlowLogicHeader and kept
                            // that tag.
                            if (string.IsNullOrEmpty(imos.SourceSignal))
                            {
                                imos.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.Imos);
                                imos.TypeSourceSignal = CidEnums.ObjectTypesEnum.Imos;
                            }

                            return imos;
                        }));
                        // Вычисляемые измерения
                        signalForConfig.AddRange(CalculatedMeasuringList.Where(x => x != null && !x.IsLogic)
                                                                                    .Select(calculatedMeasuring =>
                        {
                            // No snapshot list is built in this branch, so each of the two
                            // measuring queries filters out nulls on its own.
                            if (string.IsNullOrEmpty(calculatedMeasuring.SourceSignal))
                            {
                                calculatedMeasuring.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.CalcMeas);
                                calculatedMeasuring.TypeSourceSignal = CidEnums.ObjectTypesEnum.CalcMeas;
                            }

                            return calculatedMeasuring;
                        }));
                        signalForConfig.AddRange(CalculatedMeasuringList.Where(x => x != null && x.IsLogic)
                                                                                    .Select(calculatedMeasuring =>
                        {
                            // Non-logic measurings still come before logic ones, the same order as
                            // in the other sets.
                            if (string.IsNullOrEmpty(calculatedMeasuring.SourceSignal))
                            {
                                calculatedMeasuring.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.CalcMeasBool);
                                calculatedMeasuring.TypeSourceSignal = CidEnums.ObjectTypesEnum.CalcMeasBool;
                            }

                            return calculatedMeasuring;
                        }));

                        // These are the same switch controls, with Allowed already set above.
                        signalForConfig.AddRange(switchControls.Select(switchControl =>
                        {
                            // The tag here is Switch, as in the discrete branch, so the order of
                            // calls does not change a control's tag.
                            if (string.IsNullOrEmpty(switchControl.SourceSignal))
                            {
                                switchControl.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.Switch);
                                switchControl.TypeSourceSignal = CidEnums.ObjectTypesEnum.Switch;
                            }

                            return switchControl;
                        }));

                        //Регулятировочный состав состояния
                        signalForConfig.AddRange(LZGConfig.RegStateDSPList.Where(item => item.AllowDisplayInARM).Select(regStateDsp =>
                        {
                            if (string.IsNullOrEmpty(regStateDsp.SourceSignal))
                            {
                                regStateDsp.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.DSPSSF);
                                regStateDsp.TypeSourceSignal = CidEnums.ObjectTypesEnum.DSPSSF;
                            }

                            return regStateDsp;
                        }));

                        //Регулятировочный состав индикации
                        signalForConfig.AddItems(BlockList?.IndicationBlock?.Circuits?.Where(item => item != null).Select(czgIndicationBlockCircuit =>
                        {
                            // This is the same null-conditional chain as in the discrete branch.
                            // If any link is null, the Select never runs and no circuit is tagged.
                            if (string.IsNullOrEmpty(czgIndicationBlockCircuit.SourceSignal))
                            {
                                czgIndicationBlockCircuit.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.Led);
                                czgIndicationBlockCircuit.TypeSourceSignal = CidEnums.ObjectTypesEnum.Led;
                            }

                            return czgIndicationBlockCircuit;
                        }));

                        //Регулятировочный состав осциллографа
                        signalForConfig.AddRange(LZGConfig.RegSSFList.Where(item => item.AllowDisplayInARM).Select(regSsf =>
                        {
                            // The mixed set takes the oscilloscope regulation entries whatever the
                            // device version. In the discrete set they need CzgVersion 4.5.0.0.
                            if (string.IsNullOrEmpty(regSsf.SourceSignal))
                            {
                                regSsf.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.SSF);
                                regSsf.TypeSourceSignal = CidEnums.ObjectTypesEnum.SSF;
                            }

                            return regSsf;
                        }));

                        //Реле
                        signalForConfig.AddItems(BlockList?.Where(b => b.IsPhysical).Select(block =>
                        {
                            // Relay blocks use the same IsPhysical filter and Block tag as in the
                            // discrete set.
                            if (string.IsNullOrEmpty(block.SourceSignal))
                            {
                                block.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.Block);
                                block.TypeSourceSignal = CidEnums.ObjectTypesEnum.Block;
                            }

                            return block;
                        }));

                        //Вход GOOSE
                        if (VerCore < "7.1.0.5")
                            signalForConfig.AddRange(Iec61850Settings.InGooseSettings.PacketSettings.Select(inGoosePacketSettings =>
                            {
                                // The same VerCore gate as in the discrete branch applies to the
                                // GOOSE packets.
                                if (string.IsNullOrEmpty(inGoosePacketSettings.SourceSignal))
                                {
                                    inGoosePacketSettings.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.GooseIn);
                                    inGoosePacketSettings.TypeSourceSignal = CidEnums.ObjectTypesEnum.GooseIn;
                                }

                                return inGoosePacketSettings;
                            }));

                        // Выход по протоколу МЭК 61850.Вывод вспомогательных сигналов
                        signalForConfig.AddRange(LZGConfig.MmsAuxSignalsList.Select(mmsAuxSignal =>
                        {
                            // Here the MMS auxiliary signals pass through a Select that tags them
                            // SignalAux, while the discrete branch adds the same list as it is.
                            // Example: a signal first reached by a Discrete call stays untagged
                            // after that call. It gets SignalAux on the next Mixed or Aux call.
                            if (string.IsNullOrEmpty(mmsAuxSignal.SourceSignal))
                            {
                                mmsAuxSignal.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.SignalAux);
                                mmsAuxSignal.TypeSourceSignal = CidEnums.ObjectTypesEnum.SignalAux;
                            }

                            return mmsAuxSignal;
                        }));

                        // Сигналы из дополнительных датасетов
                        signalForConfig.AddRange(Iec61850Settings.AdditionalNodes.GetLinkedSignals());

                        if (CzgVersion >= "4.5.0.8" && BlockList != null)
                        {
                            signalForConfig.AddRange(BlockList.GetRealDigitalInputCircuits.Select(digitalBlockCircuit =>
                            {
                                if (string.IsNullOrEmpty(digitalBlockCircuit.SourceSignal))
                                {
                                    digitalBlockCircuit.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.BinInputs);
                                    digitalBlockCircuit.TypeSourceSignal = CidEnums.ObjectTypesEnum.BinInputs;
                                }

                                return digitalBlockCircuit;
                            }));
                            signalForConfig.AddRange(BlockList.GetRealDigitalOutputCircuits.Select(digitalOutputBlockCircuit =>
                            {
                                if (string.IsNullOrEmpty(digitalOutputBlockCircuit.SourceSignal))
                                {
                                    digitalOutputBlockCircuit.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.BinOutputs);
                                    digitalOutputBlockCircuit.TypeSourceSignal = CidEnums.ObjectTypesEnum.BinOutputs;
                                }

                                return digitalOutputBlockCircuit;
                            }));
                            signalForConfig.AddRange(ElectronicKeysSettings.ElectronicKeyList.Select(electronicKey =>
                            {
                                if (string.IsNullOrEmpty(electronicKey.SourceSignal))
                                {
                                    electronicKey.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.ElKey);
                                    electronicKey.TypeSourceSignal = CidEnums.ObjectTypesEnum.ElKey;
                                }

                                return electronicKey;
                            }));
                        }

                        //Цикл обмена
                        if (CzgConfigExtension.СontainsLapnuSettlementCycle(this))
                            signalForConfig.AddRange(SettlementCycle.AutoSettlementSignalsList
                                                                        .Where(x => x.SchemeSignalType.In(LogicSignalType.@bool, LogicSignalType.@float)));

                        // Сигналы МЭК 103 Slave и МЭК 104 клиента
                        if (CzgConfigExtension.Iec103SlaveAnd104ClientRegGroupsSupported(this))
                        {
                            // The mixed set takes every 103 Slave variable and every 104 client
                            // signal, with no analog or discrete filter.
                            signalForConfig.AddItems(Iec103Slaves?.AllVariables);
                            // The 104 client signals are added in full here, while the analog and
                            // discrete sets pick them by their DataSetType. Settlement cycle
                            // signals above are likewise taken for both bool and float scheme
                            // types, and they are never tagged.
                            signalForConfig.AddItems(CzgIec104ClientSettings?.AllSignals);
                        }
                    }

                    // Записи входящих GOOSE
                    if (CzgVersion >= "4.5.0.9")
                        signalForConfig.AddRange(Iec61850Settings.InGooseSettings.PacketSettings
                                                     .SelectMany(g => g.DataEntries)
                                                     .Select(inGoosePacketDataEntry =>
                        {
                            // This block follows the Discrete/Mixed split, so both sets receive
                            // these entries once CzgVersion reaches 4.5.0.9. SelectMany flattens
                            // them in packet order. Example: packets with 3 and 1 entries add 4
                            // items, the first packet's three coming first.
                            if (string.IsNullOrEmpty(inGoosePacketDataEntry.SourceSignal))
                            {
                                // Data entries get the same GooseIn tag as whole packets, so
                                // TypeSourceSignal alone does not tell a packet from one of its
                                // entries.
                                inGoosePacketDataEntry.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.GooseIn);
                                inGoosePacketDataEntry.TypeSourceSignal = CidEnums.ObjectTypesEnum.GooseIn;
                            }

                            return inGoosePacketDataEntry;
                        }));

                    #endregion Дискретные сигналы
                    // Discrete and Mixed leave the switch here. Both have by now rewritten Allowed
                    // on the switch controls.
                    break;
                // The auxiliary set holds only the MMS auxiliary signals. Any that are still
                // untagged are marked AuxSignal here.
                case IecDataSetType.Aux:
                    #region Сигналы освицилографа

                    // Выход по протоколу МЭК 61850.Вывод вспомогательных сигналов
                    signalForConfig.AddRange(LZGConfig.MmsAuxSignalsList.Select(lzgMmsAuxSignal =>
                    {
                        // The mixed set tags these same objects SignalAux by the same rule.
                        // Whichever of the two calls reaches an untagged signal first, the tag
                        // comes out the same.
                        if (string.IsNullOrEmpty(lzgMmsAuxSignal.SourceSignal))
                        {
                            lzgMmsAuxSignal.SourceSignal = CidEnums.GetSignalTypeDescription(CidEnums.ObjectTypesEnum.SignalAux);
                            lzgMmsAuxSignal.TypeSourceSignal = CidEnums.ObjectTypesEnum.SignalAux;
                        }

                        return lzgMmsAuxSignal;
                    }));

                    #endregion

                    // Aux touches no Allowed flag, so calling it leaves the flags set by earlier
                    // calls unchanged.
                    break;
            }

            // The order of the list follows the order of the groups above. Nothing here sorts it.
            return signalForConfig;
        }
    }
}
