/*
 * Describes one selectable signal for data-set editing through IDataSetViewModel: its title,
 * selection and permission flags, the wrapped signal object, indices, unit, originator and source.
 * IecSignalType is computed from TypeSourceSignal on every read, so it cannot get out of step with
 * that property. DisplayIndex, GroupName and DataSetType are get-only with no constructor, so they
 * keep their initial values: 0, null and the type's default.
 */
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    public class SignalFromDO : IDataSetViewModel
    {
        public string Title { get; set; } = default;

        public bool Selected { get; set; } = false;

        public bool Allowed { get; set; } = false;

        /// <summary>
        /// Typed as object with no initializer, so it is null until a caller assigns it.
        /// </summary>
        public object Signal { get; set; }

        public int DataSetSignalsIndex { get; set; } = default;

        /// <summary>
        /// No setter or constructor assigns this property, so it is always 0.
        /// </summary>
        public int DisplayIndex { get; } = default;

        public int GroupIndex { get; set; } = default;

        public string GroupName { get; } = default;

        /// <summary>
        /// There is no initializer, so the unit stays null until assigned.
        /// </summary>
        public LZG.Units.LZGUnit MeasuringUnit { get; set; }

        public Originator Originator { get; set; }

        public IecDataSetType DataSetType { get; }

        public string SourceSignal { get; set; } = default;

        /// <summary>
        /// Changing this value changes the category that IecSignalType reports, because that
        /// category is read from it each time.
        /// </summary>
        public ObjectTypesEnum TypeSourceSignal { get; set; } = default;

        /// <summary>
        /// This class never builds this text from Title; callers set the two separately.
        /// </summary>
        public string TitleWithNumber { get; set; } = default;

        /// <summary>
        /// Maps the source object type to the IEC signal category; GooseIn maps to GooseIn, and any
        /// unlisted type falls back to AddNode, the same as None.
        /// </summary>
        public IecSignalType IecSignalType => TypeSourceSignal switch
        {
            ObjectTypesEnum.Imos => IecSignalType.IMOS,
            ObjectTypesEnum.Chain => IecSignalType.Chain,
            ObjectTypesEnum.ChainFreq => IecSignalType.Chain,
            ObjectTypesEnum.ChainAng => IecSignalType.Chain,

            ObjectTypesEnum.CalcMeas => IecSignalType.CalcMeasure,
            ObjectTypesEnum.CalcMeasBool => IecSignalType.CalcMeasure,
            ObjectTypesEnum.CalcMeasAnalog => IecSignalType.CalcMeasure,

            ObjectTypesEnum.Switch => IecSignalType.SwitchControl,
            ObjectTypesEnum.SwitchWithoutPhase => IecSignalType.SwitchControl,

            ObjectTypesEnum.DSPSSF => IecSignalType.RegDspState,
            ObjectTypesEnum.Led => IecSignalType.LedState,
            ObjectTypesEnum.SignalAux => IecSignalType.Aux,
            ObjectTypesEnum.SSF => IecSignalType.RegSSF,
            ObjectTypesEnum.GooseIn => IecSignalType.GooseIn,
            ObjectTypesEnum.BinOutputs => IecSignalType.Outputs,
            ObjectTypesEnum.BinInputs => IecSignalType.Inputs,
            ObjectTypesEnum.Block => IecSignalType.Modules,
            ObjectTypesEnum.ElKey => IecSignalType.Eck,
            ObjectTypesEnum.None => IecSignalType.AddNode,

            _ => IecSignalType.AddNode
        };

		/// <summary>
		/// Each instance creates its own SyncDataSet, so the value is not null unless a caller sets
		/// it to null.
		/// </summary>
		public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();
	}
}
