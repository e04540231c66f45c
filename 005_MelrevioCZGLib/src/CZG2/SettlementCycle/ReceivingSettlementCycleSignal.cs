/*
 * Models a settlement cycle signal that takes its value from an external source. It keeps the
 * source kind and the source object in CZG parameters and derives from them which options are
 * available: the unreliability signal, the quality flag and the source link.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    [Serializable]
    public class ReceivingSettlementCycleSignal : SettlementCycleSignal
    {
        #region Public Fields

        public CZGParameter<TelealarmType> sourceSignalTypeParam;
        public CZGParameter<ISettlementCycleSignalInput> SourceSignalParam;

        #endregion

        #region Public Properties

        public TelealarmType SourceSignalType
        {
            get { return GetCzgParameterValue(sourceSignalTypeParam); }
            set 
            {
                // Returns early on an equal value, so SetCzgParameterValue runs only on a real
                // change; the same applies to SourceReceivingSignal.
                if (SourceSignalType == value) return;
                SetCzgParameterValue(sourceSignalTypeParam, value);
            }
        }

        public ISettlementCycleSignalInput SourceReceivingSignal
        {
            get { return GetCzgParameterValue(SourceSignalParam); }
            set
            {
                if (Equals(SourceReceivingSignal, value)) return;
                SetCzgParameterValue(SourceSignalParam, value);
            }
        }

        public override bool UnreliabilitySignalEnabled
        {
            // Only a received signal with an assigned source object offers an unreliability
            // signal.
            get { return SourceReceivingSignal != null; }
        }

        public override bool QualityFlagEnabled
        {
            get
            {
                // The quality flag is available for every MMS and IEC 104 source. For GOOSE it is
                // available only when the source is an incoming data entry of type sps.
                return SourceSignalType.In(TelealarmType.MMS, TelealarmType.Iek104Client) ||
                       (SourceSignalType == TelealarmType.GOOSE && SourceReceivingSignal is InGoosePacketDataEntry && ((InGoosePacketDataEntry)SourceReceivingSignal).DataType == InGoosePacketDataEntryType.sps);
            }
        }

        public override bool SourceLinkEnabled
        {
            get 
            {
                // The source link is offered for Modbus, GOOSE, MMS and IEC 104 sources, but not
                // for discrete-input or mA-input sources.
                return SourceSignalType.In(TelealarmType.Modbus, TelealarmType.GOOSE, TelealarmType.MMS, TelealarmType.Iek104Client);
            }
        }

        #endregion

        /// <summary>
        /// Holds the raw source index for MMS sources, where no object reference is resolved; -1
        /// means none.
        /// </summary>
        public int ReceivingSignalIndex = -1;

        /// <summary>
        /// Marks the signal as Receiving and creates both parameters. Instances are made only
        /// through derived types.
        /// </summary>
        protected ReceivingSettlementCycleSignal()
        {
            SignalType = CycleSignalType.Receiving;
            sourceSignalTypeParam = CreateCzgParameter<TelealarmType>();
            SourceSignalParam = CreateCzgParameter<ISettlementCycleSignalInput>();
        }
    }
}
