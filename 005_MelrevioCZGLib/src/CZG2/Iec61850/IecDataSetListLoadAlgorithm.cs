/*
 * Loads the IEC 61850 data set list from sections named after the component with the suffixes _1,
 * _2 and so on. In each section, the Params element gives the name (0), data set type (1),
 * structure type (2) and entry count (3). The Index element holds 1-based references, and the Type
 * element holds the signal kind of each entry. Every entry is resolved against a list of the
 * owning CzgConfig2 and added as an IecSignal whose DataSet points back to its set. The base
 * loader handles Analog, Discrete and Aux sets and can infer the kind from the index when Type is
 * absent. The _4_5_0_2 subclass always reads Type, also accepts Mixed sets and resolves more
 * signal kinds.
 */
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG2;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    class IecDataSetListLoadAlgorithm : CzgComponentLoadAlgorithm2<IecDataSetList>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, IecDataSetList component)
        {
            // Numbering starts at 1 and must be contiguous: with sections _1, _2 and _4, only the
            // first two are loaded, because the first missing number returns.
            int index = 1;
            var nameWithindex = component.ComponentName + "_";

            while (true)
            {
                var sectionName = nameWithindex + index;
                if (!czgLoader.SectionExists(sectionName))
                    return;

                var section = czgLoader.Section(sectionName);
                // Stays null for any type other than Analog, Discrete or Aux, so such a section is
                // skipped without an error while the section number still advances.
                IecDataSet dataSet = null;

                var paramsReader = section.Element("Params");
                var dataSetName = paramsReader.ParameterAsString(0);
                var dataSetType = (IecDataSetType)paramsReader.ParameterAsInt(1);
                var count = paramsReader.ParameterAsInt(3);

                var indexElement = section.Element("Index");
                // Calculated measurings serve both Analog and Discrete sets, so the list is
                // fetched before the type switch.
                var calculatedMeasuringList = component.Owner.CalculatedMeasuringList;

                // Sections may lack the Type key; then the index alone decides which list an entry
                // belongs to.
                var existsSignalTypeParam = section.KeyExists("Type");

                var singalTypeElement = section.Element("Type");

                switch (dataSetType)
                {
                    case IecDataSetType.Analog:
                        dataSet = new IecDataSet(dataSetType);
                        var chainList = component.Owner.ChainList;
                        foreach (var i in Enumerable.Range(0, count))
                        {
                            // Stored indexes are 1-based, so a stored 0 or any negative value
                            // becomes negative here and the entry is skipped.
                            var dataIndex = indexElement.ParameterAsInt(i) - 1;
                            if (dataIndex < 0)
                            {
                                continue;
                            }
                            // With Type present, the index is local to the chosen list: a stored
                            // Chain 3 means chainList[2], and a stored CalcMeasure 3 means
                            // calculatedMeasuringList[2].
                            if (existsSignalTypeParam)
                            {
                                switch ((IecSignalType)singalTypeElement.ParameterAsInt(i))
                                {
                                    case IecSignalType.Chain:
                                        // DataSet is set while the signal is created, so each
                                        // IecSignal knows its set before the set is named and
                                        // added to the list.
                                        dataSet.Signals.Add(new IecSignal(chainList[dataIndex]) { DataSet = dataSet });
                                        break;
                                    case IecSignalType.CalcMeasure:
                                        dataSet.Signals.Add(new IecSignal(calculatedMeasuringList[dataIndex]) { DataSet = dataSet });
                                        break;
                                    default:
                                        // An unknown kind is logged with the set's name and the
                                        // entry is dropped; the loop continues with the next
                                        // entry.
                                        LogError(string.Format(Resources.IecDataSetListLoadAlgorithm_LoadComponentData_Сигнал_некорректного_типа, dataSetName));
                                        break;
                                }
                            }
                            else
                            {
                                //специально упрощена логика,т.е. предполагается что перед выполнением данного алгоритма - обязательно есть обработчик, который записывает корректные типы сигналов, если параметра типа сигнала нет в секции
                                if (dataIndex.InRange(0, chainList.Count - 1))
                                {
                                    // Without Type, chains and calculated measurings share one
                                    // index space. With 3 chains and 2 calculated measurings,
                                    // dataIndex 0–2 selects chainList[0..2], 3–4 selects
                                    // calculatedMeasuringList[0..1] (offset by chainList.Count),
                                    // and 5 or more logs an error.
                                    dataSet.Signals.Add(new IecSignal(chainList[dataIndex]) { DataSet = dataSet });
                                }
                                else if (dataIndex.InRange(chainList.Count, chainList.Count + calculatedMeasuringList.Count - 1))
                                {
                                    dataSet.Signals.Add(new IecSignal(calculatedMeasuringList[dataIndex - chainList.Count]) { DataSet = dataSet });
                                }
                                else
                                {
                                    LogError(Resources.IecDataSetListLoadAlgorithm_LoadComponentData_Индекс_данных_находится_за_пределами_допустимых_значений);
                                }
                            }
                        }
                        break;
                    case IecDataSetType.Discrete:
                        dataSet = new IecDataSet(dataSetType);
                        var imosList = component.Owner.Matrix.ImosList;
                        var switchControlsList = component.Owner.SwitchControls;
                        var regStateDSPList = component.Owner.LZGConfig.RegStateDSPList;
                        // Falls back to an empty read-only collection when the configuration has
                        // no indication block.
                        var circuitBlockList = component.Owner.BlockList.IndicationBlock != null ? component.Owner.BlockList.IndicationBlock.Circuits : new ReadOnlyCollection<CzgIndicationBlockCircuit>(new List<CzgIndicationBlockCircuit>());
                        var regSsfList = component.Owner.LZGConfig.RegSSFList;
                        var blockList = component.Owner.BlockList;
                        var gseStateInList = component.Owner.Iec61850Settings.InGooseSettings.PacketSettings;

                        foreach (var i in Enumerable.Range(0, count))
                        {
                            var dataIndex = indexElement.ParameterAsInt(i) - 1;
                            if (dataIndex < 0)
                            {
                                continue;
                            }
                            if (existsSignalTypeParam)
                            {
                                switch ((IecSignalType)singalTypeElement.ParameterAsInt(i))
                                {
                                    case IecSignalType.IMOS:
                                        dataSet.Signals.Add(new IecSignal(imosList[dataIndex]) { DataSet = dataSet });
                                        break;
                                    case IecSignalType.CalcMeasure:
                                        dataSet.Signals.Add(new IecSignal(calculatedMeasuringList[dataIndex]) { DataSet = dataSet });
                                        break;
                                    case IecSignalType.SwitchControl:
                                        dataSet.Signals.Add(new IecSignal(switchControlsList[dataIndex]) { DataSet = dataSet });
                                        break;
                                    case IecSignalType.RegDspState:
                                        dataSet.Signals.Add(new IecSignal(regStateDSPList[dataIndex]) { DataSet = dataSet });
                                        break;
                                    case IecSignalType.LedState:
                                        dataSet.Signals.Add(new IecSignal(circuitBlockList[dataIndex]) { DataSet = dataSet });
                                        break;
                                    case IecSignalType.RegSSF:
                                        dataSet.Signals.Add(new IecSignal(regSsfList[dataIndex]) { DataSet = dataSet });
                                        break;
                                    case IecSignalType.Modules:
                                        dataSet.Signals.Add(new IecSignal(blockList[dataIndex]) { DataSet = dataSet });
                                        break;
                                    case IecSignalType.GooseInState:
                                        dataSet.Signals.Add(new IecSignal(gseStateInList[dataIndex]) { DataSet = dataSet });
                                        break;
                                    default:
                                        LogError(string.Format(Resources.IecDataSetListLoadAlgorithm_LoadComponentData_Сигнал_некорректного_типа, dataSetName));
                                        break;
                                }
                            }
                            else
                            {
                                //специально упрощена логика,т.е. предполагается что перед выполнением данного алгоритма - обязательно есть обработчик, который записывает корректные типы сигналов, если параметра типа сигнала нет в секции
                                if (dataIndex.InRange(0, imosList.Count - 1))
                                {
                                    // Without Type, a discrete index runs over the matrix ImosList
                                    // first and the calculated measurings after it, like chains in
                                    // the analog case. Switch controls, register, LED, module and
                                    // incoming GOOSE entries are reachable only when Type is
                                    // present.
                                    dataSet.Signals.Add(new IecSignal(imosList[dataIndex]) { DataSet = dataSet });
                                }
                                else if (dataIndex.InRange(imosList.Count, imosList.Count + calculatedMeasuringList.Count - 1))
                                {
                                    dataSet.Signals.Add(new IecSignal(calculatedMeasuringList[dataIndex - imosList.Count]) { DataSet = dataSet });
                                }
                                else
                                {
                                    LogError(Resources.IecDataSetListLoadAlgorithm_LoadComponentData_Индекс_данных_находится_за_пределами_допустимых_значений);
                                }
                            }
                        }
                        break;
                    case IecDataSetType.Aux:
                        dataSet = new IecDataSet(dataSetType);
                        // Aux sets index MmsAuxSignalsList of the LZG configuration.
                        var signalList = component.Owner.LZGConfig.MmsAuxSignalsList;
                        foreach (var i in Enumerable.Range(0, count))
                        {
                            var dataIndex = indexElement.ParameterAsInt(i) - 1;
                            if (dataIndex < 0)
                            {
                                continue;
                            }

                            // Type is read here even when existsSignalTypeParam is false, and any
                            // kind other than Aux is passed over without logging.
                            var type = (IecSignalType)singalTypeElement.ParameterAsInt(i);
                            switch (type)
                            {
                                case IecSignalType.Aux:
                                    dataSet.Signals.Add(new IecSignal(signalList[dataIndex]) { DataSet = dataSet });
                                    break;
                            }
                        }
                        break;

                }

                // Name and structure type are set only after the signals, and then the set is
                // added to the list.
                if (dataSet != null)
                {
                    dataSet.Name = dataSetName;
                    dataSet.DataSetStructureType = paramsReader.ParameterAsInt(2, 0);
                    component.Add(dataSet);
                }
                // The counter advances after the set is added or skipped, and the next section
                // name is tried.
                ++index;
            }
        }

        /// <summary>
        /// Matrix, ChainList and SwitchControls must reach ElementsCreated before this component
        /// loads, because their elements are looked up by index above. The base call keeps whatever
        /// the parent algorithm requires.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.ChainList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.SwitchControls, CzgComponentLoadState.ElementsCreated);
        }
    }

    /// <summary>
    /// Loader for the newer format, where every section carries a Type element and there is no
    /// index-range fallback.
    /// </summary>
    class IecDataSetListLoadAlgorithm_4_5_0_2 : IecDataSetListLoadAlgorithm
    {
        /// <summary>
        /// Indexes below this count address circuits of the control module; from this count on,
        /// they address circuits of the digital input blocks.
        /// </summary>
        private const int CountCircuitModuleControl = 16;

        protected override void LoadComponentData(IETALReader czgLoader, string componentName, IecDataSetList component)
        {
            int index = 1;
            var nameWithindex = component.ComponentName + "_";

            while (true)
            {
                var sectionName = nameWithindex + index;

                if (!czgLoader.SectionExists(sectionName))
                    return;

                var section = czgLoader.Section(sectionName);
                var paramsReader = section.Element("Params");

                var dataSetName = paramsReader.ParameterAsString(0);
                var dataSetType = (IecDataSetType)paramsReader.ParameterAsInt(1);
                var count = paramsReader.ParameterAsInt(3);

                var indexElement = section.Element("Index");
                var calculatedMeasuringList = component.Owner.CalculatedMeasuringList;
                var singalTypeElement = section.Element("Type");

                // Created up front, unlike in the base class, so a section of a type no branch
                // handles still yields an empty set with its name.
                var dataSet = new IecDataSet(dataSetType);

                var chainList = component.Owner.ChainList;
                if (dataSetType == IecDataSetType.Analog)
                {
                    foreach (var i in Enumerable.Range(0, count))
                    {
                        var dataIndex = indexElement.ParameterAsInt(i) - 1;
                        if (dataIndex < 0)
                        {
                            continue;
                        }

                        switch ((IecSignalType)singalTypeElement.ParameterAsInt(i))
                        {
                            case IecSignalType.Chain:
                                dataSet.Signals.Add(new IecSignal(chainList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.CalcMeasure:
                                dataSet.Signals.Add(new IecSignal(calculatedMeasuringList[dataIndex]) { DataSet = dataSet });
                                break;
                            default:
                                LogError(string.Format(Resources.IecDataSetListLoadAlgorithm_LoadComponentData_Сигнал_некорректного_типа, dataSetName));
                                break;
                        }
                    }
                }
                else if (dataSetType == IecDataSetType.Discrete || dataSetType == IecDataSetType.Mixed)
                {
                    var imosList = component.Owner.Matrix.ImosList;
                    var switchControlsList = component.Owner.SwitchControls;
                    var regStateDSPList = component.Owner.LZGConfig.RegStateDSPList;
                    var circuitBlockList = component.Owner.BlockList.IndicationBlock != null ? component.Owner.BlockList.IndicationBlock.Circuits : new ReadOnlyCollection<CzgIndicationBlockCircuit>(new List<CzgIndicationBlockCircuit>());
                    var regSsfList = component.Owner.LZGConfig.RegSSFList;
                    var blockList = component.Owner.BlockList;
                    var gseStateInList = component.Owner.Iec61850Settings.InGooseSettings.PacketSettings;
                    // Concatenates the output buffer circuits of the real digital output blocks in
                    // enumeration order, so an Outputs index counts across blocks. With two blocks
                    // of 8 outputs, index 9 is the second circuit of the second block.
                    var outputList = component.Owner.BlockList.GetRealDigitalOutputsBlocks.SelectMany(block => block.OutputBufferCircuits).ToList();
                    var eckList = component.Owner.ElectronicKeysSettings.ElectronicKeyList;
                    // Collects rejected RegSSF indexes; it is recreated for each section, so
                    // indexes from one section never mix with another.
                    var alreadyErrorIndexes = new List<string>();
                    var auxSignalsList = component.Owner.LZGConfig.MmsAuxSignalsList;
                    var addNodeList = component.Owner.Iec61850Settings.AdditionalNodes.GetLinkedSignals();

                    foreach (var i in Enumerable.Range(0, count))
                    {
                        int dataIndex = indexElement.ParameterAsInt(i) - 1;
                        if (dataIndex < 0)
                        {
                            continue;
                        }

                        switch ((IecSignalType)singalTypeElement.ParameterAsInt(i))
                        {
                            case IecSignalType.IMOS:
                                dataSet.Signals.Add(new IecSignal(imosList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.CalcMeasure:
                                dataSet.Signals.Add(new IecSignal(calculatedMeasuringList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.SwitchControl:
                                dataSet.Signals.Add(new IecSignal(switchControlsList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.RegDspState:
                                dataSet.Signals.Add(new IecSignal(regStateDSPList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.LedState:
                                dataSet.Signals.Add(new IecSignal(circuitBlockList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.RegSSF:
                                // An entry is kept only if regSsfList has an element whose Index
                                // equals dataIndex; that element is then taken with the list
                                // indexer at dataIndex. Rejected indexes are collected. The error
                                // listing all of them, with the list and section names, is logged
                                // only when the rejected entry is also the last entry of the
                                // section.
                                if (regSsfList.ToList().Contains(regSsfList.ToList().Find(x => x.Index == dataIndex)))
                                {
                                    dataSet.Signals.Add(new IecSignal(regSsfList[dataIndex]) { DataSet = dataSet });
                                }
                                else
                                {
                                    alreadyErrorIndexes.Add(dataIndex.ToString());
                                    if (i == count - 1)
                                    {
                                        LogError(string.Format(Resources.IecDataSetListLoadAlgorithm_LoadComponentData_Section_index_is_out_of_range, regSsfList.ComponentName, string.Join(",", alreadyErrorIndexes), singalTypeElement.SectionName));
                                    }
                                }
                                break;
                            case IecSignalType.Modules:
                                dataSet.Signals.Add(new IecSignal(blockList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.GooseInState:
                                dataSet.Signals.Add(new IecSignal(gseStateInList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.Inputs:
                                // A null result, meaning an index past every input list, drops the
                                // entry without logging.
                                var inputCircuit = GetDigitalInputCircuit(component.Owner, dataIndex);
                                if (inputCircuit != null)
                                {
                                    dataSet.Signals.Add(new IecSignal(inputCircuit) { DataSet = dataSet });
                                }
                                break;
                            case IecSignalType.Outputs:
                                // Outputs and Eck indexes go straight into the flattened output
                                // list and the electronic key list.
                                dataSet.Signals.Add(new IecSignal(outputList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.Eck:
                                dataSet.Signals.Add(new IecSignal(eckList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.Chain:
                                if (dataSetType == IecDataSetType.Mixed)
                                {
                                    dataSet.Signals.Add(new IecSignal(chainList[dataIndex]) { DataSet = dataSet });
                                }
                                break;
                            case IecSignalType.Aux:
                                if (dataSetType == IecDataSetType.Mixed)
                                {
                                    dataSet.Signals.Add(new IecSignal(auxSignalsList[dataIndex]) { DataSet = dataSet });
                                }
                                break;
                            case IecSignalType.AddNode:
                                // AddNode indexes are checked against the linked signal count, so
                                // an index beyond them is dropped quietly.
                                if (dataSetType == IecDataSetType.Mixed && dataIndex < addNodeList.Count)
                                {
                                    dataSet.Signals.Add(new IecSignal(addNodeList[dataIndex]) { DataSet = dataSet });
                                }
                                break;
                            default:
                                // In a Mixed set an unknown kind is ignored without a log entry;
                                // in a Discrete set it is logged with the set's name.
                                if(dataSet.DataSetType != IecDataSetType.Mixed)
                                    LogError(string.Format(Resources.IecDataSetListLoadAlgorithm_LoadComponentData_Сигнал_некорректного_типа, dataSetName));
                                break;
                        }
                    }
                }
                else if (dataSetType == IecDataSetType.Aux)
                {
                    // Aux sets accept Aux and AddNode entries; any other kind is passed over
                    // without logging.
                    var signalList = component.Owner.LZGConfig.MmsAuxSignalsList;
                    var addNodeList = component.Owner.Iec61850Settings.AdditionalNodes.GetLinkedSignals();
                    foreach (var i in Enumerable.Range(0, count))
                    {
                        var dataIndex = indexElement.ParameterAsInt(i) - 1;
                        if (dataIndex < 0)
                        {
                            continue;
                        }

                        var type = (IecSignalType)singalTypeElement.ParameterAsInt(i);
                        switch (type)
                        {
                            case IecSignalType.Aux:
                                dataSet.Signals.Add(new IecSignal(signalList[dataIndex]) { DataSet = dataSet });
                                break;
                            case IecSignalType.AddNode:
                                if (dataIndex < addNodeList.Count)
                                {
                                    dataSet.Signals.Add(new IecSignal(addNodeList[dataIndex]) { DataSet = dataSet });
                                }
                                break;
                        }
                    }
                }

                // Reached for every section, so the list gains exactly one set per section that
                // exists.
                dataSet.Name = dataSetName;
                dataSet.DataSetStructureType = paramsReader.ParameterAsInt(2, 0);
                component.Add(dataSet);
                ++index;
            }
        }

        /// <summary>
        /// Maps a flat input index to a circuit object. If the first Module_Control block is a
        /// CzgSupplyAndControlBlock, indexes 0–15 pick its own circuits. Indexes from 16 up pick
        /// from the concatenated input buffer circuits of the real digital input blocks, so 18
        /// gives the third of those, and an index past them gives null. An index below 16 but at or
        /// above the control block's CircuitCount, or any index when there is no such block, is
        /// looked up in GetRealDigitalInputCircuits instead, giving null when out of range.
        /// </summary>
        protected static object GetDigitalInputCircuit(CzgConfig2 config2, int index)
        {
            var ucp = config2.BlockList.FirstOrDefault(b => b.BlockType == LzgBlockType2.Module_Control) as CzgSupplyAndControlBlock;
            if (ucp != null)
            {
                if (index < CountCircuitModuleControl && index < ucp.CircuitCount)
                    return ucp.Circuits[index];
                if (index >= CountCircuitModuleControl)
                {
                    var digitalInputCircuits = config2.BlockList.GetRealDigitalInputsBlocks.SelectMany(block => block.InputBufferCircuits).ToList();
                    var i = index - CountCircuitModuleControl;
                    return i < digitalInputCircuits.Count ? digitalInputCircuits[i] : null;
                }
            }

            var circuits = config2.BlockList.GetRealDigitalInputCircuits;

            return index >= 0 && index < circuits.Count ? circuits[index] : null;
        }
    }
}
