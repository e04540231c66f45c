/*
 * Provides an abstract base for settlement-cycle signals that presents each one to data-set views.
 * It supplies display text, one-based numbering, a fixed group name and an analog-or-discrete kind
 * taken from the scheme signal type. CalculatedSettlementSignal marks a settlement-cycle signal as
 * calculated, and its unreliability signal depends on whether its scheme is correct.
 */
using System;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;
using static IEC61850.CidEnums;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    [Serializable]
    public abstract class AutoSettlementSignal : CZG.CZGElement<AutoSettlementSignalsList>, IDataSetViewModel
    {
        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        /// <summary>
        /// The base returns the enum's default value; derived signals override this, and
        /// DataSetType is derived from it.
        /// </summary>
        public virtual LogicSignalType SchemeSignalType { get; }

        #region SignalWithoutMatrix
        public override string ToString()
        {
            return Name;
        }

        public string Title
        {
            get
            {
                return Name;
            }
        }

        public bool Selected { get; set; }
        
        /// <summary>
        /// Always reports true, and assignments are ignored, so a view cannot mark these signals as
        /// disallowed.
        /// </summary>
        public bool Allowed
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returns the object itself, so a view binding to Signal gets the signal as its data item.
        /// </summary>
        public object Signal
        {
            get
            {
                return this;
            }
        }

        public int DataSetSignalsIndex { get; set; }

        /// <summary>
        /// One-based number for display: a DataSetSignalsIndex of 0 shows as 1.
        /// </summary>
        public int DisplayIndex
        {
            get { return DataSetSignalsIndex + 1; }
        }

        /// <summary>
        /// One-based position in the owning list, used by TitleWithNumber; for example, Index 2
        /// with Name "X" gives "3: X".
        /// </summary>
        public int GroupIndex
        {
            get { return Index + 1; }
        }

        public string GroupName
        {
            get { return Resources.AutoSettlementSignal_GroupName_Settlement_Cycle_Signals; }
        }

        public LZGUnit MeasuringUnit { get; set; }

        public Originator Originator{ get; set; }
        /// <summary>
        /// Only float scheme signals are analog; bool, dp and every other type count as Discrete.
        /// </summary>
        public IecDataSetType DataSetType
        {
            get
            {
                return SchemeSignalType == LogicSignalType.@float ? IecDataSetType.Analog : IecDataSetType.Discrete;
            }
        }

        public string SourceSignal { get; set; }

        public ObjectTypesEnum TypeSourceSignal { get; set; }

        public string TitleWithNumber
        {
            get
            {
                return String.Concat(GroupIndex, ": ", Title);
            }
        }
        #endregion

        /// <summary>
        /// The base never allows removal, and derived types may override this.
        /// </summary>
        public virtual bool CanBeRemovedByUser
        {
            get { return false; }
        }
    }

    [Serializable]
    public class CalculatedSettlementSignal : SettlementCycleSignal
    {
        public override bool UnreliabilitySignalEnabled
        {
            get
            {
                // Yields false both when there is no scheme and when the scheme reports itself
                // incorrect.
                return Scheme?.SchemeIsCorrect ?? false;
            }
        }

        /// <summary>
        /// The constructor is protected, so only subclasses create instances, and the signal kind
        /// is fixed as calculated at construction.
        /// </summary>
        protected CalculatedSettlementSignal()
        {
            SignalType = CycleSignalType.Calculated;
        }
    }
}
