using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    /// <summary>
    /// Data set view model entry for a signal taken from a data object.
    /// </summary>
    public class SignalFromDO : IDataSetViewModel
    {
        public string Title { get; set; } = default;

        public bool Selected { get; set; } = false;

        public bool Allowed { get; set; } = false;

        public object Signal { get; set; }

        public int DataSetSignalsIndex { get; set; } = default;

        /// <summary>
        /// DisplayIndex, GroupName and DataSetType have no setter, so they always keep their
        /// default values.
        /// </summary>
        public int DisplayIndex { get; } = default;

        public int GroupIndex { get; set; } = default;

        public string GroupName { get; } = default;

        public LZG.Units.LZGUnit MeasuringUnit { get; set; }

        public Originator Originator { get; set; }

        public IecDataSetType DataSetType { get; }

        public string SourceSignal { get; set; } = default;

        public ObjectTypesEnum TypeSourceSignal { get; set; } = default;

        public string TitleWithNumber { get; set; } = default;

        /// <summary>
        /// Maps the source object type to the IEC signal category; GOut maps to GooseIn, and any
        /// unlisted type falls back to AddNode, the same as AddNode itself.
        /// </summary>
        public IecSignalType IecSignalType => TypeSourceSignal switch
        {
            ObjectTypesEnum.DIn => IecSignalType.IMOS,
            ObjectTypesEnum.GoInD => IecSignalType.Chain,
            ObjectTypesEnum.SPS => IecSignalType.Chain,
            ObjectTypesEnum.VotSPS => IecSignalType.Chain,

            ObjectTypesEnum.AddSV_Inst => IecSignalType.CalcMeasure,
            ObjectTypesEnum.MMXU_Instan => IecSignalType.CalcMeasure,
            ObjectTypesEnum.AddSV => IecSignalType.CalcMeasure,

            ObjectTypesEnum.DPCB => IecSignalType.SwitchControl,
            ObjectTypesEnum.SPCB => IecSignalType.SwitchControl,

            ObjectTypesEnum.SwObj => IecSignalType.RegDspState,
            ObjectTypesEnum.LLed => IecSignalType.LedState,
            ObjectTypesEnum.Aux => IecSignalType.Aux,
            ObjectTypesEnum.EVP => IecSignalType.RegSSF,
            ObjectTypesEnum.GOut => IecSignalType.GooseIn,
            ObjectTypesEnum.LOut => IecSignalType.Outputs,
            ObjectTypesEnum.LInp => IecSignalType.Inputs,
            ObjectTypesEnum.Module => IecSignalType.Modules,
            ObjectTypesEnum.Eck => IecSignalType.Eck,
            ObjectTypesEnum.AddNode => IecSignalType.AddNode,

            _ => IecSignalType.AddNode
        };

		/// <summary>
		/// Each instance gets its own SyncDataSet, so it is never null unless set to null.
		/// </summary>
		public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();
	}
}
