/*
 * Wraps one IClientSignal as a configuration element for the IEC 60870-5-104 server, with boolean
 * parameters that set how the signal is transmitted and which of sixteen groups it belongs to. The
 * constructor creates every parameter and sets the transmission defaults from the configuration
 * state and the signal's group type. Each bool property reads and writes its value through its
 * matching _Param object. Address adds the signal's index to a base value that GetAddress reads
 * from the configuration according to the runtime kind of the signal.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
    public class CzgIec104ClientSignal : CZGElement<CzgIec104ClientSignalList>
    {
        /// <summary>
        /// Kept from the constructor so GetAddress can look up a base value each time Address is
        /// read; it is non-null after construction.
        /// </summary>
        readonly CzgConfig2 _сonfig;

        /// <summary>
        /// The wrapped signal, non-null after construction; it supplies Description and the index
        /// that Address adds to the base.
        /// </summary>
        public readonly IClientSignal Signal;

        public string Description
        {
            get { return Signal.SignalDescription; }
        }

        /// <summary>
        /// Recomputed on every read, so a changed base in the configuration shows up at once.
        /// Example: a base of 1000 and a Signal.Index of 5 give 1005. When no case in GetAddress
        /// matches, the base is Int32.MinValue, so the result is a large negative number rather
        /// than an error.
        /// </summary>
        public int Address
        {
            get { return GetAddress() + Signal.Index; }
        }

        /// <summary>
        /// Every flag below follows one pattern: the _Param object holds the value and the bool
        /// property forwards to GetCzgParameterValue and SetCzgParameterValue, so the parameter and
        /// the property always show the same value.
        /// </summary>
        public CZGParameter<bool> RequestedTransmission_Param { get; set; }

        public bool RequestedTransmission
        {
            get { return GetCzgParameterValue(RequestedTransmission_Param); }
            set { SetCzgParameterValue(RequestedTransmission_Param, value); }
        }

        public CZGParameter<bool> GeneralInterrogation_Param;

        public bool GeneralInterrogation
        {
            get { return GetCzgParameterValue(GeneralInterrogation_Param); }
            set { SetCzgParameterValue(GeneralInterrogation_Param, value); }
        }

        public CZGParameter<bool> SporadicTransmission_Param;

        public bool SporadicTransmission
        {
            get { return GetCzgParameterValue(SporadicTransmission_Param); }
            set { SetCzgParameterValue(SporadicTransmission_Param, value); }
        }

        public CZGParameter<bool> PeriodicTransmission_Param;

        public bool PeriodicTransmission
        {
            get { return GetCzgParameterValue(PeriodicTransmission_Param); }
            set { SetCzgParameterValue(PeriodicTransmission_Param, value); }
        }

        /// <summary>
        /// Group1 to Group16 are created in the constructor without a default argument, so they
        /// start at whatever CreateCzgParameter gives by default.
        /// </summary>
        public CZGParameter<bool> Group1_Param;

        public bool Group1
        {
            get { return GetCzgParameterValue(Group1_Param); }
            set { SetCzgParameterValue(Group1_Param, value); }
        }

        public CZGParameter<bool> Group2_Param;

        public bool Group2
        {
            get { return GetCzgParameterValue(Group2_Param); }
            set { SetCzgParameterValue(Group2_Param, value); }
        }

        public CZGParameter<bool> Group3_Param;

        public bool Group3
        {
            get { return GetCzgParameterValue(Group3_Param); }
            set { SetCzgParameterValue(Group3_Param, value); }
        }

        public CZGParameter<bool> Group4_Param;

        public bool Group4
        {
            get { return GetCzgParameterValue(Group4_Param); }
            set { SetCzgParameterValue(Group4_Param, value); }
        }


        public CZGParameter<bool> Group5_Param;

        public bool Group5
        {
            get { return GetCzgParameterValue(Group5_Param); }
            set { SetCzgParameterValue(Group5_Param, value); }
        }

        public CZGParameter<bool> Group6_Param;

        public bool Group6
        {
            get { return GetCzgParameterValue(Group6_Param); }
            set { SetCzgParameterValue(Group6_Param, value); }
        }

        public CZGParameter<bool> Group7_Param;

        public bool Group7
        {
            get { return GetCzgParameterValue(Group7_Param); }
            set { SetCzgParameterValue(Group7_Param, value); }
        }

        public CZGParameter<bool> Group8_Param;

        public bool Group8
        {
            get { return GetCzgParameterValue(Group8_Param); }
            set { SetCzgParameterValue(Group8_Param, value); }
        }

        public CZGParameter<bool> Group9_Param;

        public bool Group9
        {
            get { return GetCzgParameterValue(Group9_Param); }
            set { SetCzgParameterValue(Group9_Param, value); }
        }

        public CZGParameter<bool> Group10_Param;

        public bool Group10
        {
            get { return GetCzgParameterValue(Group10_Param); }
            set { SetCzgParameterValue(Group10_Param, value); }
        }

        public CZGParameter<bool> Group11_Param;

        public bool Group11
        {
            get { return GetCzgParameterValue(Group11_Param); }
            set { SetCzgParameterValue(Group11_Param, value); }
        }

        public CZGParameter<bool> Group12_Param;

        public bool Group12
        {
            get { return GetCzgParameterValue(Group12_Param); }
            set { SetCzgParameterValue(Group12_Param, value); }
        }

        public CZGParameter<bool> Group13_Param;

        public bool Group13
        {
            get { return GetCzgParameterValue(Group13_Param); }
            set { SetCzgParameterValue(Group13_Param, value); }
        }

        public CZGParameter<bool> Group14_Param;

        public bool Group14
        {
            get { return GetCzgParameterValue(Group14_Param); }
            set { SetCzgParameterValue(Group14_Param, value); }
        }

        public CZGParameter<bool> Group15_Param;

        public bool Group15
        {
            get { return GetCzgParameterValue(Group15_Param); }
            set { SetCzgParameterValue(Group15_Param, value); }
        }

        public CZGParameter<bool> Group16_Param;

        public bool Group16
        {
            get { return GetCzgParameterValue(Group16_Param); }
            set { SetCzgParameterValue(Group16_Param, value); }
        }

        /// <summary>
        /// Both signal and config must be non-null; the checks run before any parameter is created.
        /// </summary>
        public CzgIec104ClientSignal(IClientSignal signal, CzgConfig2 config, 
                                     Iec104SignalGroup groupType)
        {
            Signal = signal ?? throw new ArgumentNullException(nameof(signal));
            _сonfig = config ?? throw new ArgumentNullException(nameof(config));
            // RequestedTransmission starts true in every case. The other three start true only in
            // Work state, where group type splits sporadic from periodic: a
            // ShortFloatingPointNumber group gets periodic only, and any other group gets sporadic
            // only. Outside Work state all three start false.
            RequestedTransmission_Param = CreateCzgParameter<bool>(true);
            GeneralInterrogation_Param = CreateCzgParameter<bool>(config.ConfigState == CzgConfigState.Work);
            SporadicTransmission_Param = CreateCzgParameter<bool>(config.ConfigState == CzgConfigState.Work && (groupType != Iec104SignalGroup.ShortFloatingPointNumber));
            PeriodicTransmission_Param = CreateCzgParameter<bool>(config.ConfigState == CzgConfigState.Work && (groupType == Iec104SignalGroup.ShortFloatingPointNumber));
            Group1_Param = CreateCzgParameter<bool>();
            Group2_Param = CreateCzgParameter<bool>();
            Group3_Param = CreateCzgParameter<bool>();
            Group4_Param = CreateCzgParameter<bool>();
            Group5_Param = CreateCzgParameter<bool>();
            Group6_Param = CreateCzgParameter<bool>();
            Group7_Param = CreateCzgParameter<bool>();
            Group8_Param = CreateCzgParameter<bool>();
            Group9_Param = CreateCzgParameter<bool>();
            Group10_Param = CreateCzgParameter<bool>();
            Group11_Param = CreateCzgParameter<bool>();
            Group12_Param = CreateCzgParameter<bool>();
            Group13_Param = CreateCzgParameter<bool>();
            Group14_Param = CreateCzgParameter<bool>();
            Group15_Param = CreateCzgParameter<bool>();
            Group16_Param = CreateCzgParameter<bool>();
        }

        public bool AnyParamIsTrue
        {
            // True when any bool parameter among the child entities, except the first, is set.
            // Skip(1) works by position: if CreateCzgParameter adds children in call order, the
            // skipped one is RequestedTransmission_Param, which starts true. Adding a bool
            // parameter ahead of it would change which one is skipped.
            get { return m_ChildEntities.OfType<CZGParameter<bool>>().Skip(1).Any(child => child.Value); }
        }
        /// <summary>
        /// Matches the signal's runtime type, often with a guard on its data type, and reads the
        /// base from the configuration by a fixed key. Cases are tested from top to bottom and the
        /// first match wins, so moving a case can change the base a signal gets.
        /// </summary>
        private int GetAddress()
        {
            switch(Signal)
            {
                case CzgImos2 imos:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_0");
                case LzgRegStateDSP rDsp:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_1");
                case LzgRegSSF rssf:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_2");
                // CzgSlowLogicOutputItem is split by SignalType across three cases: bool uses key
                // _3, dp uses _14 and float uses _19. Any other SignalType matches none of them.
                case CzgSlowLogicOutputItem slLogicItem when slLogicItem.SignalType == LogicSignalType.@bool:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_3");
                case CzgIndicationBlockCircuit indicationBlockCircuit:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_4");
                case CzgBlock2 block:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_5");
                // CalculatedMeasuring is split across three cases that together cover every unit.
                // Logic goes to _6. A unit that is neither Logic nor DimensionlessQuantity goes to
                // _18, and so does a DimensionlessQuantity whose OutputFormat fails
                // Features.OutputFormat. A DimensionlessQuantity whose format matches goes to _23.
                case CalculatedMeasuring measIn when measIn.MeasuringUnit.Unit == Unit.Logic:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_6");
                case ElectronicKey electronicKey:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_7");
                case CzgDigitalOutputBlockCircuit digitalOutputBlockCircuit:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_8");
                case CzgDigitalBlockCircuit digitalBlockCircuit:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_9");
                // InGoosePacketDataEntry is split by DataType: sps or bool use _10, dps or
                // bitstring use _15, and float uses _20.
                case InGoosePacketDataEntry inSpsBool when inSpsBool.DataType.In(InGoosePacketDataEntryType.sps, InGoosePacketDataEntryType.@bool):
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_10");
                // Two case labels share one body here, so a bool ProtocolIec104SignalServer and
                // any FlagBoolSignal both use _11; a float32 ProtocolIec104SignalServer goes to
                // _21 further down.
                case ProtocolIec104SignalServer iec104 when iec104.TypeSignal == SignalType.@bool:
                case FlagBoolSignal flag:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_11");
                // A discrete item uses _12 and an analog item uses _22 further down; an item that
                // is neither matches neither case.
                case CzgVariableTableItem variableTableItem when variableTableItem.IsDiscrete:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_12");
                // A switch control and its nested phase type share one base.
                case CzgSwitchControl switchControl:
                case CzgSwitchControl.SwitchControlPhase phase:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_13");
                case CzgSlowLogicOutputItem slLogicItem when slLogicItem.SignalType == LogicSignalType.dp:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_14");
                case InGoosePacketDataEntry inDpsBs when inDpsBs.DataType.In(InGoosePacketDataEntryType.dps, InGoosePacketDataEntryType.bitstring):
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_15");
                case CzgChain2 czgChain2:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_16");
                case CzgProtectVector czgProtect:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_17");
                case CalculatedMeasuring measIn when measIn.MeasuringUnit.Unit != Unit.Logic && (measIn.MeasuringUnit.Unit != Unit.DimensionlessQuantity || !Features.OutputFormat.IsMatch(measIn.OutputFormat)):
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_18");
                case CzgSlowLogicOutputItem slLogicItem when slLogicItem.SignalType == LogicSignalType.@float:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_19");
                case InGoosePacketDataEntry inFloat when inFloat.DataType == InGoosePacketDataEntryType.@float:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_20");
                case ProtocolIec104SignalServer iec104 when iec104.TypeSignal == SignalType.float32:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_21"); 
                case CzgVariableTableItem item when item.IsAnalog:
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_22");
                case CalculatedMeasuring calculatedMeasuring when calculatedMeasuring.MeasuringUnit.Unit == Unit.DimensionlessQuantity && Features.OutputFormat.IsMatch(calculatedMeasuring.OutputFormat):
                    return _сonfig.GetIec104ServerParamValue("EthernetProtocols_60870-5-104_23");
            }
            // Reached only when no case matched.
            return Int32.MinValue;
        }
    }
}
