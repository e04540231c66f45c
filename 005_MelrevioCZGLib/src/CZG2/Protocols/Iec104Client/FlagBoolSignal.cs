/*
 * Represents one boolean quality flag attached to an IEC 104 client data signal. Its on/off state
 * lives in a CZG parameter and its caption in NameFlag. The class exposes the same flag to the
 * data-set view model and to the IEC 104 server side as a discrete client signal. Its indexes are
 * all derived at read time from the owner signal's Flags list, the server's signal list or the
 * list-wide AllSignals ordering, so they change whenever signals or flags are added, moved or
 * toggled.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;
// ReSharper disable ArrangeThisQualifier

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
    public class FlagBoolSignal : CZGObject<ProtocolIec104SignalServer>, IIec104ClientSignal, IDataSetViewModel, IClientSignal
    {
        #region Property

        public ICzgParameter<bool> Flag_Param { get; private set; }

        /// <summary>
        /// Position within the owning signal's Flags list, or -1 if the flag is not in it.
        /// </summary>
        public int Index => Owner.Flags.IndexOf(this);

        public bool Flag
        {
            get => GetCzgParameterValue(Flag_Param);
            set => SetCzgParameterValue(Flag_Param, value);
        }

        public string NameFlag { get; set; }

        public bool Allowed { get; set; } = true;

        #endregion

        #region Constructors

        public FlagBoolSignal(ProtocolIec104SignalServer owner) => Owner = owner;

        public FlagBoolSignal(ProtocolIec104SignalServer owner, string flagName) : base(owner)
        {
            Flag_Param = CreateCzgParameter(false);
            NameFlag = flagName;
        }

        public FlagBoolSignal(ProtocolIec104SignalServer owner, bool bl, string flagName) : base(owner)
        {
            Flag_Param = CreateCzgParameter(bl);
            NameFlag = flagName;
        }

        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        #endregion

        #region IClientSignal implementations

        public CzgIec104ClientServer Server => Owner.ClientServer;
        
        public SignalType SignalType => SignalType.@bool;

        /// <summary>
        /// Sums the owning signal's Index plus one, the count of set flags on all earlier signals
        /// of the same server, and this flag's 1-based position among its owner's set flags.
        /// Example: with Index 2, earlier signals having 1 and 2 set flags, and this being the
        /// second set flag, the result is 3 + 3 + 2 = 8. A flag that is not set contributes 0 for
        /// its own position.
        /// </summary>
        int IIec104ClientSignal.IndexInDiscreteSignal
        {
            get
            {
                var dataIndex = Owner.Index + 1;

                var flagIndex = Owner.Flags.Where(f => f.Flag).ToList().IndexOf(this) + 1;

                var contOfFlags = Owner.Server.SignalsItems.TakeWhile(signal => signal != Owner).Sum(s => s.Flags.Count(f => f.Flag));

                return dataIndex + contOfFlags + flagIndex;
            }
        }

        /// <summary>
        /// A server "S1", signal "U" and flag "BL" give "S1.U : BL".
        /// </summary>
        public string Title => $"{Owner.Server.Name}.{Owner.SignalName} : {NameFlag}";

	    public bool Selected { get; set; }

        public object Signal => this;
        public int DataSetSignalsIndex { get; set; }

        public int DisplayIndex => DataSetSignalsIndex + 1;

	    /// <summary>
	    /// 1-based position in the list-wide AllSignals; 0 if the flag is absent, for example when
	    /// it is switched off.
	    /// </summary>
	    public int GroupIndex => Server.Owner.AllSignals.IndexOf(this) + 1;

	    public string GroupName => Resources.IEC104;

	    public LZGUnit MeasuringUnit { get; set; }

	    public Originator Originator { get; set; }

	    public IecDataSetType DataSetType => IecDataSetType.Discrete;

	    public string SourceSignal { get; set; }

	    public IEC61850.CidEnums.ObjectTypesEnum TypeSourceSignal { get; set; }

	    public string TitleWithNumber => $"{GroupIndex}: {Title}";

	    string Melrevio.CZGLib.CZG2.Protocols.Iec104Server.IClientSignal.Name => Title;

	    /// <summary>
	    /// Position among the boolean entries of AllSignals only, meaning flags plus boolean data
	    /// signals, which include each server's connection signal. The value is zero-based and -1
	    /// when the flag is not listed.
	    /// </summary>
	    int Melrevio.CZGLib.CZG2.Protocols.Iec104Server.IClientSignal.Index
            => Server.Owner.AllSignals.Where(x =>
                         (x is  FlagBoolSignal) ||
                             (x is ProtocolIec104SignalServer iec104Signal &&
                         iec104Signal.TypeSignal == Iec104Client.SignalType.@bool))
                .OfType<IClientSignal>().ToList().IndexOf(this);

	    public string SignalDescription => Title;

	    public bool NameIsChanged => Name_Param.IsChanged;

	    Type IClientSignal.SignalType => typeof(ProtocolIec104SignalServer);

        #endregion

    }
}
