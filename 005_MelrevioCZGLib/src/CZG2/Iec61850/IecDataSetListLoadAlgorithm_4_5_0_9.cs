/*
 * Loads the IEC 61850 data set list from sections named "<ComponentName>_1", "<ComponentName>_2"
 * and so on, reading them in order until a number is missing. Each section's Params element gives
 * the set's name, type, structure type and signal count. The Index and Type elements list the
 * signals by position. Each stored index and type go through CreateIecSignal, which turns them
 * into a reference to an object already in the configuration. DefineComponentsRequiredForLoad
 * names the configuration lists that must reach a given load state first, because CreateIecSignal
 * indexes into several of them.
 */
namespace Melrevio.CZGLib.CZG2.Iec61850
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.Properties;
    using System;
    using System.Globalization;
    using System.Linq;

    internal class IecDataSetListLoadAlgorithm_4_5_0_9 : IecDataSetListLoadAlgorithm_4_5_0_2
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, IecDataSetList component)
        {
            // Numbering starts at 1, matching the save side's Index + 1. The loop ends at the
            // first gap: with sections _1, _2 and _4, only _1 and _2 are loaded.
            int sectionNumber = 1;
            string sectionNamePrefix = component.ComponentName + "_";
            while (true)
            {
                string name = sectionNamePrefix + sectionNumber;
                if (!czgLoader.SectionExists(name))
                {
                    return;
                }
                IETALSectionReader sectionReader = czgLoader.Section(name);
                IETALElementReader paramsReader = sectionReader.Element("Params");
                // Params holds name, data set type and signal count at positions 0, 1 and 3.
                // Position 2, the structure type, is read further down with 0 as its fallback.
                string dataSetName = paramsReader.ParameterAsString(0);
                IecDataSetType dataSetType = (IecDataSetType)paramsReader.ParameterAsInt(1);
                int signalCount = paramsReader.ParameterAsInt(3);
                IETALElementReader indexReader = sectionReader.Element("Index");
                IETALElementReader typeReader = sectionReader.Element("Type");
                IecDataSet dataSet = new IecDataSet(dataSetType) {
                    Name = dataSetName,
                    DataSetStructureType = paramsReader.ParameterAsInt(2, 0)
                };
                // Index and Type are parallel lists, so entry i of Type describes entry i of
                // Index.
                for (int i = 0; i < signalCount; i++)
                {
                    // Stored indices are 1-based. A stored 5 becomes 4. A stored 0 becomes -1, and
                    // that entry is skipped, so it never reaches the data set.
                    int dataIndex = indexReader.ParameterAsInt(i) - 1;
                    if (dataIndex >= 0)
                    {
                        IecSignalType signalType = (IecSignalType) typeReader.ParameterAsInt(i);
                        IecSignal signal = this.CreateIecSignal(component.Owner, signalType, dataIndex);
                        // Null comes back only for signal types that CreateIecSignal does not
                        // handle. The error names the data set, the signal is dropped and loading
                        // goes on with the next one.
                        if (signal == null)
                        {
                            base.LogError(string.Format(CultureInfo.CurrentCulture, Resources.IecDataSetListLoadAlgorithm_LoadComponentData_Сигнал_некорректного_типа, new object[] { dataSetName }));
                        }
                        else
                        {
                            // The signal gets its back-reference to the data set before it is
                            // added to the set's Signals.
                            signal.DataSet = dataSet;
                            dataSet.Signals.Add(signal);
                        }
                    }
                }
                // The data set is added even when none of its signals resolved.
                component.Add(dataSet);
                sectionNumber++;
            }
        }

        /// <summary>
        /// Maps a signal type and a 0-based index to the matching configuration object, wrapped in
        /// an IecSignal. It throws on a null configuration and returns null for unlisted types.
        /// Subclasses override it to add types and then fall back here.
        /// </summary>
        protected virtual IecSignal CreateIecSignal(CzgConfig2 cfg, IecSignalType signalType, int dataIndex)
        {
            if (cfg == null)
            {
                throw new ArgumentNullException("cfg");
            }
            switch (signalType)
            {
                case IecSignalType.IMOS:
                    return new IecSignal(cfg.Matrix.ImosList[dataIndex]);

                case IecSignalType.Chain:
                    return new IecSignal(cfg.ChainList[dataIndex]);

                case IecSignalType.CalcMeasure:
                    return new IecSignal(cfg.CalculatedMeasuringList[dataIndex]);

                case IecSignalType.SwitchControl:
                    return new IecSignal(cfg.SwitchControls[dataIndex]);

                case IecSignalType.RegDspState:
                    return new IecSignal(cfg.LZGConfig.RegStateDSPList[dataIndex]);

                case IecSignalType.LedState:
                    // With no indication block, an empty collection stands in, so the lookup goes
                    // through the collection indexer instead of dereferencing null.
                    return new IecSignal((cfg.BlockList.IndicationBlock?.Circuits ?? new System.Collections.ObjectModel.ReadOnlyCollection<CzgIndicationBlockCircuit>(new System.Collections.Generic.List<CzgIndicationBlockCircuit>()))[dataIndex]);

                case IecSignalType.Aux:
                    return new IecSignal(cfg.LZGConfig.MmsAuxSignalsList[dataIndex]);

                case IecSignalType.RegSSF:
                    return new IecSignal(cfg.LZGConfig.RegSSFList[dataIndex]);

                case IecSignalType.Modules:
                    return new IecSignal(cfg.BlockList[dataIndex]);

                case IecSignalType.GooseInState:
                    return new IecSignal(cfg.Iec61850Settings.InGooseSettings.PacketSettings[dataIndex]);

                case IecSignalType.AddNode:
                    return new IecSignal(cfg.Iec61850Settings.AdditionalNodes.GetLinkedSignals()[dataIndex]);

                case IecSignalType.Inputs:
                    return new IecSignal(GetDigitalInputCircuit(cfg, dataIndex));

                case IecSignalType.Outputs:
                    // The index counts across the output buffer circuits of all real digital
                    // output blocks, taken in block order. With blocks of 3 and 2 circuits, index
                    // 4 is the second circuit of the second block.
                    return new IecSignal(cfg.BlockList.GetRealDigitalOutputsBlocks.SelectMany(block => block.OutputBufferCircuits).ElementAt(dataIndex));

                case IecSignalType.Eck:
                    return new IecSignal(cfg.ElectronicKeysSettings.ElectronicKeyList[dataIndex]);

                case IecSignalType.GooseIn:
                    // The index counts across the data entries of all incoming GOOSE packets,
                    // taken in packet order, rather than within one packet.
                    return new IecSignal(cfg.Iec61850Settings.InGooseSettings.PacketSettings.SelectMany(x => x.DataEntries).ElementAt(dataIndex));

                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds to the base requirements. Lists that are only indexed need ElementsCreated, while
        /// the others must be fully Loaded.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.ChainList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.CalculatedMeasuringList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.SwitchControls, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.Iec61850Settings.InGooseSettings, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.Iec61850Settings.AdditionalNodes, CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.ElectronicKeysSettings.ElectronicKeyList, CzgComponentLoadState.ElementsCreated);
        }
    }
}
