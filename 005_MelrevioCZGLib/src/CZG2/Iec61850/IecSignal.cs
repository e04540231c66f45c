/*
 * Wraps any source object as a member of an IecDataSet. SignalType classifies the object by its
 * runtime type in a first-match pattern switch and throws for unknown types. DataIndex uses
 * SignalType and further type tests to find the object's position within its own source
 * collection. IsAnalog marks chains and non-logic calculated measurings, which IecDataSet uses for
 * its analog checks. GetPath and Index read DataSet, which IecDataSet.Add assigns when it creates
 * the wrapper.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using IEC61850TreeModel.Classes.IEC61850Project;
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    [Serializable]
    public class IecSignal : CZGObject
    {
        /// <summary>
        /// Never null; it is assigned only in the constructor.
        /// </summary>
        public object Signal { get; private set; }

        public IecDataSet DataSet { get; set; }

        /// <summary>
        /// Returns -1 when no case matches. Because SignalType runs first and throws for
        /// unsupported types, those types throw here as well.
        /// </summary>
        public int DataIndex
        {
            get
            {
                switch (SignalType)
                {
                    case IecSignalType.Inputs:
                        {
                            var block = (CzgDigitalInputBlockCircuit)Signal;

                            // A circuit on a supply block uses its own Index.
                            if (block.Owner.IsSupply)
                            {
                                return block.Index;
                            }

                            // The offset is 16 when the owner's collection holds a Module_Control
                            // block, then comes the circuit's position among the input circuits of
                            // all real digital input blocks. For example, the third circuit with a
                            // control module present gives 16+2 = 18.
                            var normalizationIndex = block.Owner.Owner.Any(b => b.BlockType == LzgBlockType2.Module_Control) ? 16 : 0;
                            return normalizationIndex + block.Owner.Owner.GetRealDigitalInputsBlocks.SelectMany(b => b.InputBufferCircuits).ToList().IndexOf(block);
                        }

                    case IecSignalType.Outputs:
                        {
                            var block = (CzgDigitalOutputBlockCircuit)Signal;

                            // Output circuits use their position across all real digital output
                            // blocks, with no offset.
                            return block.Owner.Owner.GetRealDigitalOutputsBlocks.SelectMany(b => b.OutputBufferCircuits).ToList().IndexOf(block);
                        }

                    default:
                        // The entries of all packets are flattened in order, so with packets of 4
                        // and 3 entries, the second entry of the second packet gives 5.
                        if (Signal is InGoosePacketDataEntry goose)
                            return goose.Owner.Owner.PacketSettings.SelectMany(g => g.DataEntries).ToList().IndexOf(goose);

                        // Looks the signal up in the server owner's AllSignals; a server is found
                        // through its connection signal. A signal that matches no case falls
                        // through to the switch below.
                        if (Signal is IIec104ClientSignal iSignal)
                        {
                            switch (iSignal)
                            {
                                case ProtocolIec104SignalServer serverSignal:
                                    return iSignal.Server.Owner.AllSignals.IndexOf(serverSignal);

                                case FlagBoolSignal flagSignal:
                                    return iSignal.Server.Owner.AllSignals.IndexOf(flagSignal);

                                case CzgIec104ClientServer server:
                                    return iSignal.Server.Owner.AllSignals.IndexOf(server.ServerConnectionSignal);
                            }
                        }

                        // Cases are tried in order and the first match wins.
                        switch (Signal)
                        {
                            case AutoSettlementSignal sign:
                                return sign.Index;

                            case ICzgElement czgElement:
                                return czgElement.Index;

                            case LzgObject lzgObject:
                                return lzgObject.Index;

                            case CzgVariableTableItem czgVar:
                                // ToList().IndexOf gives -1 if the item is not among AllVariables.
                                return czgVar.Owner.Owner.AllVariables.ToList().IndexOf(czgVar);
                        }

                        return -1;
                }
            }
        }

        /// <summary>
        /// The first matching case wins, so the order of the cases decides the result when one
        /// object matches several of them.
        /// </summary>
        public IecSignalType SignalType
        {
            get
            {
                switch (Signal)
                {
                    case CzgChain2 _:
                        return IecSignalType.Chain;

                    case CalculatedMeasuring _:
                        return IecSignalType.CalcMeasure;

                    case CzgImos2 _:
                        return IecSignalType.IMOS;

                    case CzgSwitchControl _:
                        return IecSignalType.SwitchControl;

                    case LzgRegStateDSP _:
                        return IecSignalType.RegDspState;

                    case CzgIndicationBlockCircuit _:
                        return IecSignalType.LedState;

                    case LzgRegSSF _:
                        return IecSignalType.RegSSF;

                    case CzgBlock2 _:
                        return IecSignalType.Modules;

                    case InGoosePacketSettings _:
                        return IecSignalType.GooseInState;

                    case LzgMmsAuxSignal _:
                        return IecSignalType.Aux;

                    case Iec61850DataObject _:
                        return IecSignalType.AddNode;

                    case CzgDigitalInputBlockCircuit _:
                        return IecSignalType.Inputs;

                    case CzgDigitalOutputBlockCircuit _:
                        return IecSignalType.Outputs;

                    case ElectronicKey _:
                        return IecSignalType.Eck;

                    case InGoosePacketDataEntry _:
                        return IecSignalType.GooseIn;

                    case CzgSlowLogicOutputItem slowLogicOutput:
                        // An unlisted subtype breaks out of the switch and reaches the
                        // SignalFromDO check, then the exception.
                        switch (slowLogicOutput.SignalType)
                        {
                            case LogicSignalType.@bool: return IecSignalType.SL_Out_Bool;
                            case LogicSignalType.dp: return IecSignalType.SL_Out_Dp;
                            case LogicSignalType.@float: return IecSignalType.SL_Out_Float;
                        }

                        break;

                    case AutoSettlementSignal sign:

                        switch (sign.SchemeSignalType)
                        {
                            case LogicSignalType.@bool: return IecSignalType.SettlementCycle_Bool;
                            case LogicSignalType.@float: return IecSignalType.SettlementCycle_Float;
                        }

                        break;

                    case CzgVariableTableItem czgParameter:
                        // VarType 1 maps to bool and 2 to float; any other value breaks out to the
                        // exception path.
                        switch (czgParameter.VarType)
                        {
                            case 1: return IecSignalType.Iec103Primary_Bool;
                            case 2: return IecSignalType.Iec103Primary_Float;
                        }

                        break;

                    case FlagBoolSignal _:
                    case ProtocolIec104SignalServer _:
                        return IecSignalType.Iec104Client;
                }

                // Such a source carries its own signal type.
                if (Signal is SignalFromDO signalSource)
                    return signalSource.IecSignalType;

                // Any other type throws, with the type name as the message.
                throw new NotSupportedException(Signal.GetType().ToString());
            }
        }

        public bool IsAnalog
        {
            get
            {
                // Every chain counts as analog; a calculated measuring counts only when its unit
                // is not Logic.
                return Signal is CzgChain2 ||
                       (Signal is CalculatedMeasuring measure && measure.MeasuringUnit.Unit != Unit.Logic);
            }
        }

        public IecSignal(object signal)
        {
            // A null source throws, so Signal is never null afterwards.
            Signal = signal ?? throw new ArgumentNullException(Resources.SignalSourceIsNotDefined);
        }

        public override string GetPath()
        {
            // When the source is not a CZGObject, the name part is empty and the path ends with
            // the separator.
            return DataSet.GetPath() + Features.PathSeparationSymbol + ((Signal as CZGObject)?.Name ?? string.Empty);
        }

        /// <summary>
        /// The position of this wrapper within its data set's Signals.
        /// </summary>
        public int Index => DataSet.Signals.IndexOf(this);
    }
}
