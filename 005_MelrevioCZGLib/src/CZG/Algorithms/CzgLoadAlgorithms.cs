/*
 * Loads the settlement-cycle configuration from an ETAL reader into the config object model, using
 * two load algorithms. The params algorithm reads the sync flag, the sync role, the GOOSE packet,
 * the block signal and the Ethernet interface of the SettlementCycle component. The signals
 * algorithm first creates list elements from the element counts of four sections. It then fills
 * each element positionally from its own section row, and finally binds auto settlement signals to
 * incoming and outgoing GOOSE data from two exchange sections. Most stored indexes are 1-based and
 * have one subtracted, so a stored 0 becomes -1 and selects nothing. Each algorithm declares the
 * load state other components must reach first, because it resolves references into their lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG.Algorithms
{
    /// <summary>
    /// Reads the settlement cycle's own parameters from one section and turns index-valued
    /// parameters into references to objects in the owning config.
    /// </summary>
    internal class CzgSettlementCycleParamsLoadAlgorithm : CzgComponentLoadAlgorithm2<SettlementCycle>
    {
        protected override void LoadComponentData(IETALReader czgLoader, String sectionName, SettlementCycle czgComponent)
        {
            // Owner may be null: the null-conditional chains below tolerate that, and the
            // interface lookup returns early.
            var czgConfig = czgComponent.Owner;

            czgComponent.SyncEnabled = czgLoader.ReadElementParameterAsBool(sectionName, "Enable", 0, false);

            // When "Master" is absent the default is -1. Any role other than Primary or Secondary
            // reaches the default branch, which clears Goose.
            czgComponent.SyncRole = (SCSyncRole)czgLoader.ReadElementParameterAsInt(sectionName, "Master", 0, -1);

            // "Param" is a 1-based packet number, so the default 0 gives -1 and no packet is
            // chosen; for example, Param=3 selects list index 2.
            var gooseIndex = czgLoader.ReadElementParameterAsInt(sectionName, "Param", 0, 0) - 1;
            switch (czgComponent.SyncRole)
            {
                case SCSyncRole.Primary:
                {
                    // If any link of the config chain is null, the Count is a null int? and the
                    // comparison is false, so the assignment is skipped. An out-of-range index
                    // also leaves the previous Goose in place rather than clearing it.
                    if (gooseIndex >= 0 && gooseIndex < czgConfig?.Iec61850Settings?.OutGooseSettings?.PacketSettingsList.Count)
                        czgComponent.Goose = czgConfig?.Iec61850Settings?.OutGooseSettings?.PacketSettingsList[gooseIndex];

                    break;
                }
                // The Secondary role picks from the incoming packet list, and the Primary role
                // picks from the outgoing list.
                case SCSyncRole.Secondary:
                {
                    if (gooseIndex >= 0 && gooseIndex < czgConfig?.Iec61850Settings?.InGooseSettings?.PacketSettings.Count)
                        czgComponent.Goose = czgConfig?.Iec61850Settings?.InGooseSettings?.PacketSettings[gooseIndex];
                    break;
                }
                default:
                {
                    czgComponent.Goose = null;
                    break;
                }
            }

            // LockParam is a 1-based index into the matrix IMOS list. A value of 0 or one past the
            // end sets BlockSignal to null.
            var lockParam = czgLoader.ReadElementParameterAsInt(sectionName, "LockParam", 0, 0) - 1;
            czgComponent.BlockSignal = (lockParam >= 0 && lockParam < czgConfig?.Matrix?.ImosList.Count) ? czgConfig?.Matrix?.ImosList[lockParam] : null;

            #region Интерфейсы

            // Everything below dereferences InterfaceList directly, so it needs a non-null config.
            if (czgConfig == null) return;
            // Unlike the other parameters, this index is 0-based and counts only Ethernet
            // interfaces. For example, 1 picks the second Ethernet interface even if non-Ethernet
            // interfaces lie between. An out-of-range value leaves EthernetInterface unchanged.
            int networkInterfaceIndex = czgLoader.ReadElementParameterAsInt(sectionName, "NetworkInterface", 0, 0);

            List<CZGInterface> interfaces = czgConfig.InterfaceList.Where(i => i.IsEthernet).ToList();
            if (networkInterfaceIndex >= 0 && networkInterfaceIndex < interfaces.Count)
                czgComponent.EthernetInterface = interfaces[networkInterfaceIndex];

            #endregion
        }

        /// <summary>
        /// The matrix and both GOOSE lists only need their elements created, because this algorithm
        /// only indexes into those lists.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.Iec61850Settings.OutGooseSettings, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.Iec61850Settings.InGooseSettings, CzgComponentLoadState.ElementsCreated);
        }
    }

    /// <summary>
    /// Builds the settlement cycle signal list. It creates one element per entry in four sections,
    /// loads each element's row, and then links auto settlement signals to GOOSE data from the
    /// exchange sections.
    /// </summary>
    internal class CzgSettlementCycleSignalsLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<SettlementCycleSignalsList, SettlementCycleSignal>
    {
        protected override void CreateElements(IETALSectionReader componentReader, SettlementCycleSignalsList component)
        {
            // Elements are appended in a fixed order: received signalization, calculated
            // signalization, received measurements, calculated measurements. The class and type
            // passed to Add decide which kind of element each one becomes.
            var count = componentReader.DocumentReader.Section("TelesignalizationReceiving").GetElementsCount();
            count.Times(() => component.Add(CycleSignalClass.Signalization, CycleSignalType.Receiving));

            count = componentReader.DocumentReader.Section("TelesignalizationCalculated").GetElementsCount();
            count.Times(() => component.Add(CycleSignalClass.Signalization, CycleSignalType.Calculated));

            count = componentReader.DocumentReader.Section("TelemeasurementReceiving").GetElementsCount();
            count.Times(() => component.Add(CycleSignalClass.Measurements, CycleSignalType.Receiving));

            count = componentReader.DocumentReader.Section("TelemeasurementCalculated").GetElementsCount();
            count.Times(() => component.Add(CycleSignalClass.Measurements, CycleSignalType.Calculated));
        }

        protected override void LoadElementsFromAdditionalComponents(IETALReader czgLoader, SettlementCycleSignalsList component)
        {
            base.LoadElementsFromAdditionalComponents(czgLoader, component);

            // Runs after the base handling. The input exchange section is processed before the
            // output one, and each touches different signal types.
            LoadSettlementCycleSignals(czgLoader.Section("SettlementSignalsExchange"), component);
            LoadSettlementCycleSignalsOut(czgLoader.Section("SettlementSignalsExchangeOut"), component);

        }

        /// <summary>
        /// Второстепенная логика загрузки сигналов из секции SettlementSignalsExchange
        /// </summary>
        /// <param name="componentReader">IETALSectionReader reader</param>
        private void LoadSettlementCycleSignals(IETALSectionReader componentReader, SettlementCycleSignalsList component)
        {
            var czgConfig = component.Owner;
            // Section elements are 1-based, so the loop runs from 1 to count inclusive. Parameter
            // 1 is the auto signal number, parameter 2 the incoming GOOSE packet, and parameter 3
            // the data entry, all 1-based. None of them is range-checked here.
            for (int i = 1; i <= componentReader.GetElementsCount(); i++)
            {
                IETALElementReader etalReader = componentReader.Element(i);

                int objNumber = etalReader.ParameterAsInt(1, 0) - 1;
                int gooseIndex = etalReader.ParameterAsInt(2, 0)-1;
                int parentIndex = etalReader.ParameterAsInt(3, 0) - 1;

                var autoSettlementSignal = czgConfig.SettlementCycle.AutoSettlementSignalsList[objNumber];
                // Only specific auto signals of type Status1 or Inauthenticity1 are bound to an
                // incoming data entry. All other rows are read and ignored.
                if (autoSettlementSignal is SpecificAutoSettlementSignal)
                {
                    var settlementSignal = autoSettlementSignal as SpecificAutoSettlementSignal;
                    if (settlementSignal.SettlementCycleSignalType == CycleSignalsImosType.Status1)
                    {
                        settlementSignal.SCycleSignal.StatusInGooseDataEntry = czgConfig.Iec61850Settings.InGooseSettings.PacketSettings[gooseIndex].DataEntries[parentIndex];
                    }
                    else
                        if (settlementSignal.SettlementCycleSignalType == CycleSignalsImosType.Inauthenticity1)
                        {
                            settlementSignal.SCycleSignal.InauthenticityInGooseDataEntry = czgConfig.Iec61850Settings.InGooseSettings.PacketSettings[gooseIndex].DataEntries[parentIndex];
                        }
                }
            }
        }

        /// <summary>
        /// Второстепенная логика загрузки сигналов из секции SettlementSignalsExchangeOut
        /// </summary>
        /// <param name="componentReader">IETALSectionReader reader</param>
        private void LoadSettlementCycleSignalsOut(IETALSectionReader componentReader, SettlementCycleSignalsList component)
        {
            var czgConfig = component.Owner;

            // This uses the same row layout as the input section, but parameter 2 selects an
            // outgoing packet and parameter 3 indexes the signals of that packet's data set. Only
            // Status0 and Inauthenticity0 signals are bound.
            for (int i = 1; i <= componentReader.GetElementsCount(); i++)
            {
                IETALElementReader etalReader = componentReader.Element(i);
                int objNumber = etalReader.ParameterAsInt(1, 0) - 1;
                int gooseIndex = etalReader.ParameterAsInt(2, 0)-1;
                int datasetIndex = etalReader.ParameterAsInt(3, 0) - 1;

                var autoSettlementSignal = czgConfig.SettlementCycle.AutoSettlementSignalsList[objNumber];
                if (autoSettlementSignal is SpecificAutoSettlementSignal)
                {
                    var settlementSignal = autoSettlementSignal as SpecificAutoSettlementSignal;
                    if (settlementSignal.SettlementCycleSignalType == CycleSignalsImosType.Status0)
                    {
                        settlementSignal.SCycleSignal.StatusOutGoose = czgConfig.Iec61850Settings.OutGooseSettings.PacketSettingsList[gooseIndex];
                        // The data set is found by matching the packet's DataSetName. If no data
                        // set matches, the packet is still assigned and the IEC signal keeps its
                        // previous value.
                        IecDataSet dataset = czgConfig.Iec61850Settings.DataSets.FirstOrDefault(x => x.Name == settlementSignal.SCycleSignal.StatusOutGoose.DataSetName);
                        if (dataset != null)
                            settlementSignal.SCycleSignal.StatusIecSignal = dataset.Signals[datasetIndex];
                    }
                    else
                        if (settlementSignal.SettlementCycleSignalType == CycleSignalsImosType.Inauthenticity0)
                        {
                            settlementSignal.SCycleSignal.InauthenticityOutGoose = czgConfig.Iec61850Settings.OutGooseSettings.PacketSettingsList[gooseIndex];
                            IecDataSet dataset = czgConfig.Iec61850Settings.DataSets.FirstOrDefault(x => x.Name == settlementSignal.SCycleSignal.InauthenticityOutGoose.DataSetName);
                            if (dataset != null)
                                settlementSignal.SCycleSignal.InauthenticitIecSignal = dataset.Signals[datasetIndex];
                        }
                }
            }
        }

        /// <summary>
        /// Reads one element's row by position. Parameters 0–10 are fixed; after that the running
        /// index i advances only through the blocks that apply to the element's class and subtype,
        /// so the order of these blocks must match the row layout.
        /// </summary>
        protected override void LoadElementData(IETALElementReader elementReader, SettlementCycleSignal element)
        {
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(element);

            // The passed element reader is only used to reach the document. The row is located
            // again by the element's own section name and index of type.
            var etalReader = elementReader.DocumentReader.Section(element.ElementSectionName).Element(element.IndexOfType);
            
            element.SignalNameParam.Ru = etalReader.ParameterAsString(0);
            element.SignalNameParam.En = etalReader.ParameterAsString(1);
            etalReader.ReadNamedParameterFromResource(0, string.Empty, element.SignalNameParam);

            // Parameter 2 is the sync mode: the TS enum for signalization and the TI enum for
            // measurements.
            int enumValue = etalReader.ParameterAsInt(2);
            if (element.SignalClass == CycleSignalClass.Signalization)
                element.SyncMode = (TSSyncMode)(byte)enumValue;
            else
                element.TISyncMode = (TISyncMode)(byte)enumValue;
            
            element.ManualEnter = etalReader.ParameterAsBool(3);

            // The matrix IMOS signals that are not CP signals. Each of the three signal references
            // below indexes this list when its flag is false.
            var urControlSignals = czgConfig.Matrix.ImosList.Where(x => !x.IsCPSignal).ToList();

            // Each reference is a flag plus a 1-based index. True selects among settlement-cycle
            // IMOS signals, false among non-CP signals. ElementAtOrDefault gives null past the
            // end, and an index of 0 leaves the property untouched; for example, flag false with
            // index 2 selects the second non-CP signal.
            bool useUnreliabilityImos = etalReader.ParameterAsBool(4);
            int unreliabilityImosIndex = etalReader.ParameterAsInt(5) - 1;
            if (unreliabilityImosIndex >= 0)
                element.UnreliabilitySignal = useUnreliabilityImos
                    ? czgConfig.Matrix.ImosList.Where(x => x.IsSettlementCycleSignal).ElementAtOrDefault(unreliabilityImosIndex)
                    : urControlSignals.ElementAtOrDefault(unreliabilityImosIndex);

            bool useAllowImos = etalReader.ParameterAsBool(6);
            int allowImosIndex = etalReader.ParameterAsInt(7) - 1;
            if (allowImosIndex >= 0)
                element.AllowSignal = useAllowImos
                    ? czgConfig.Matrix.ImosList.Where(x => x.IsSettlementCycleSignal).ElementAtOrDefault(allowImosIndex)
                    : urControlSignals.ElementAtOrDefault(allowImosIndex);

            bool useEnterImos = etalReader.ParameterAsBool(8);
            int enterImosIndex = etalReader.ParameterAsInt(9) - 1;
            if (enterImosIndex >= 0)
                element.ManualEnterSignal = useEnterImos
                    ? czgConfig.Matrix.ImosList.Where(x => x.IsSettlementCycleSignal).ElementAtOrDefault(enterImosIndex)
                    : urControlSignals.ElementAtOrDefault(enterImosIndex);

            element.LastFix = etalReader.ParameterAsInt(10);
            // i is the next parameter position. A received signalization row continues with 11
            // ActionAfterFix, 12 source type, 13–14 indexes, 15 SourceLink and 16 QualityFlag. A
            // received measurement row goes 11–15 the same way without ActionAfterFix, then 16–21
            // range and deltas, 22–24 unit, method and interval, and 25 the range enable flag.
            int i = 11;
            
            if (element.SignalClass == CycleSignalClass.Signalization)
                element.ActionAfterFix = (TSActionAfterFix)(byte)etalReader.ParameterAsInt(i++);

            var receivingElement = element as ReceivingSettlementCycleSignal;
            if (receivingElement != null)
            {
                receivingElement.SourceSignalType = (TelealarmType)etalReader.ParameterAsInt(i++);
                int sourceObjIndex = etalReader.ParameterAsInt(i++) - 1;
                // The second index's meaning depends on the source. It selects a data entry for
                // GOOSE, a data item for Modbus, or a signal item for IEC 104, and is ignored
                // otherwise.
                int gooseIndex = etalReader.ParameterAsInt(i++) - 1;

                // sourceObjIndex picks the matrix IMOS for discrete inputs, the chain for mA
                // inputs, the incoming packet for GOOSE, or the client for Modbus and IEC 104. MMS
                // stores it raw, already decremented, so -1 means none.
                switch (receivingElement.SourceSignalType)
                {
                    case TelealarmType.BlockDiscreteInputs:
                        if (sourceObjIndex >= 0)
                        {
                            receivingElement.SourceReceivingSignal = czgConfig.Matrix.ImosList[sourceObjIndex];
                        }
                        break;
                    case TelealarmType.mAInput:
                        if (sourceObjIndex >= 0)
                        {
                            receivingElement.SourceReceivingSignal = czgConfig.ChainList[sourceObjIndex];
                        }
                        break;
                    case TelealarmType.GOOSE:
                        if (sourceObjIndex >= 0 && gooseIndex >= 0)
                        {
                            var goosePacket = czgConfig.Iec61850Settings.InGooseSettings.PacketSettings[sourceObjIndex];
                            receivingElement.SourceReceivingSignal = goosePacket.DataEntries[gooseIndex];
                        }
                        break;
                    case TelealarmType.MMS:
                        receivingElement.ReceivingSignalIndex = sourceObjIndex;
                        break;
                    case TelealarmType.Modbus:
                        if (sourceObjIndex >= 0 && gooseIndex >= 0)
                        {
                            var tcp = czgConfig.ModBusClients[sourceObjIndex];
                            // Flattens the requests of all data sets, then their data items,
                            // removing repeats with default equality. The second index therefore
                            // counts unique items in first-seen order.
                            var ell = tcp.DataSetList.SelectMany(x => x.Requests).Distinct().SelectMany(x => x.DataList).Distinct().ToList();
                            receivingElement.SourceReceivingSignal = (ModbusClientData)ell[gooseIndex];
                        }
                        break;
                    case TelealarmType.Iek104Client:
                        if (sourceObjIndex >= 0 && gooseIndex >= 0)
                        {
                            var gServer = czgConfig.CzgIec104ClientSettings[sourceObjIndex];
                            receivingElement.SourceReceivingSignal = gServer.SignalsItems[gooseIndex];
                        }
                        break;
                    case TelealarmType.none:
                        break;
                }

                // SourceLink and QualityFlag are read for every received signal, whatever its
                // source type, so the positions that follow stay aligned.
                receivingElement.SourceLink = etalReader.ParameterAsBool(i++);
                receivingElement.QualityFlag = etalReader.ParameterAsBool(i++);
            }

            if (element.SignalClass == CycleSignalClass.Measurements)
            {
                element.TechnologicalRrangeMin = etalReader.ParameterAsInt(i++, -9999);
                element.TechnologicalRrangeMax = etalReader.ParameterAsInt(i++, 9999);

                element.NonChangeControlDelta = etalReader.ParameterAsInt(i++);
                element.NonChangeControlTime = etalReader.ParameterAsInt(i++);

                element.DifferenceBetweenKitsDelta = etalReader.ParameterAsInt(i++);
                element.DifferenceBetweenKitsTime = etalReader.ParameterAsInt(i++);
            }

            if (element is TelemeasurementReceiving)
            {
                element.Unit = etalReader.ParameterAsString(i++);
                element.ProcessingMethod = (ProcessingMethod)etalReader.ParameterAsInt(i++);
                element.TimeInterval = etalReader.ParameterAsInt(i++);
            }

            if (element is TelesignalizationCalculated || element is TelemeasurementCalculated)
            {
                // This is a 1-based slow logic output number with a range check. A value of 0 or
                // one beyond the count leaves SlowLogicOutput unset.
                var slowLogicIndex = etalReader.ParameterAsInt(i++, 0) - 1;
                if (slowLogicIndex >= 0 && slowLogicIndex < czgConfig.SlowLogicOutputs.Count)
                    element.SlowLogicOutput = czgConfig.SlowLogicOutputs[slowLogicIndex];
            }

            // The range enable flag sits at the very end of a measurement row, after the
            // subtype-specific fields.
            if (element.SignalClass == CycleSignalClass.Measurements)
                element.TechnologicalRrangeEnable = etalReader.ParameterAsBool(i++);
        }

        /// <summary>
        /// Unlike the params algorithm, this one needs the matrix, GOOSE settings, data sets and
        /// auto signals fully loaded, because it reads their element properties and nested lists,
        /// not just list positions.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.ChainList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.Iec61850Settings.InGooseSettings, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.ModBusClients, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.Iec61850Settings.OutGooseSettings, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.Iec61850Settings.DataSets, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.SettlementCycle.AutoSettlementSignalsList, CzgComponentLoadState.Loaded);
        }
    }
}
