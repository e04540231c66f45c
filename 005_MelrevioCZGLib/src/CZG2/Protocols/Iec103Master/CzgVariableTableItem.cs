/*
 * Models one row of an IEC 103 slave's variable table: a name, a variable type where 1 means
 * discrete and 2 means analog, and an address type with a list of parameter values. The
 * constructor takes its defaults from the LZG configuration's limits. For the first address type,
 * it places a new row's offset past the highest offset already used by rows of the same kind
 * across all slaves. Changes to the type or to any address parameter reapply the slave's business
 * rule, and type and name changes are pushed to the matrix link that refers to this row. The row
 * also serves as a data set entry and as a client signal.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Variables;
using static IEC61850.CidEnums;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec103Master
{
    [Serializable()]
    public class CzgVariableTableItem : CZG.CZGObject<CzgIec103Slave>, IDataSetViewModel, IClientSignal
    {
        /// <summary>
        /// Spacing added after the highest existing offset when a new analog or discrete row gets
        /// its default offset.
        /// </summary>
        private const int OffsetMinimalDistanceAnalog = 4;
        private const int OffsetMinimalDistanceDiscrete = 3;

        /// <summary>
        /// Zero-based position of this row in the owning slave's Variables list.
        /// </summary>
        public int Index { get { return Owner.Variables.IndexOf(this); } }

        public bool IsDiscrete { get { return VarType == 1; } }

        public bool IsAnalog { get { return VarType == 2; } }


        public CZG.LangStringParameter Name_Param { get; private set; }

        public CZG.LangStringParameter Name
        {
            get { return Name_Param; }
            set { Name_Param = value; }
        }

        public CZG.ICzgParameter<int> VarType_Param { get; private set; }

        public int VarType
        {
            get { return GetCzgParameterValue(VarType_Param); }
            set { SetCzgParameterValue(VarType_Param, value); }
        }

        public CZG.ICzgParameter<CzgVariableTableItemIec103Parameters> AddressType_Param { get; private set; }

        public CzgVariableTableItemIec103Parameters AddressType
        {
            get { return GetCzgParameterValue(AddressType_Param); }
            set { SetCzgParameterValue(AddressType_Param, value); }
        }

        public bool Allowed { get; set; } = true;

        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        public CzgVariableTableItem(CzgIec103Slave owner, int varType = (-1)) : base(owner)
        {
            Name_Param = CreateLangStringParameter("", "", "", SyncName);
            var lzgConfig = owner.Owner.Owner.LZGConfig;
            // With varType -1 the type comes from the VariableTable_1 limit's default parsed as an
            // int, with 0 as the Maybe fallback; on a change, the business rule is reapplied first
            // and then the matrix link's signal is replaced to match the new type.
            VarType_Param = CreateCzgParameter(varType == -1 ? lzgConfig.LimitsList.VariableTable_1.Maybe(vt => int.Parse(vt.DefaultValue), 0) : varType, () =>
            {
                Owner?.BusinessRule.Apply(this);
                SyncDiscreteSignal();
            });
            // An address type is created only when the configuration has address types; the
            // VariableTable_2 default is a one-based index, so a default of "1" selects
            // AddressTypes[0].
            AddressType_Param = CreateCzgParameter(lzgConfig.AddressTypes.Count > 0 ? new CzgVariableTableItemIec103Parameters(this, lzgConfig.LimitsList.VariableTable_2.Maybe(vt => lzgConfig.AddressTypes[int.Parse(vt.DefaultValue) - 1], null)) : null);
            // Must run after AddressType is set, because Initialize returns early when AddressType
            // is null and otherwise subscribes to its parameter changes.
            Initialize();
            // Default offsets are assigned only for the address type at index 0.
            if (AddressType?.AddressType?.Index == 0)
            {
                switch (VarType)
                {
                    //Тип БСк
                    case 1:
                        {
                            // For discrete rows, parameter 2 (DestParam) is set to 2 and parameter
                            // 3 (DestOffsetParam) gets the highest discrete offset over all slaves
                            // plus 3; with offsets 5 and 10 already used, the new row gets 13, and
                            // with none it gets 0.
                            AddressType.ParamValues[2].Value = 2;
                            var dests = owner.Owner.SelectMany(slave => slave.Variables.Where(vrb => vrb.IsDiscrete).Select(vrb => Convert.ToInt32(vrb.AddressType.ParamValues[3].Value))).ToList();
                            dests.Sort();
                            dests.Reverse();
                            int dest = dests.Any() ? dests.FirstOrDefault() + OffsetMinimalDistanceDiscrete : 0;
                            AddressType.ParamValues[3].Value = dest;
                            break;
                        }
                    //Тип ИАк
                    case 2:
                        {
                            // For analog rows, DestParam becomes 3 and the offset is the highest
                            // analog offset plus 4, so after 8 the next is 12; the first analog
                            // row gets 0 and its offset is made non-editable.
                            AddressType.ParamValues[2].Value = 3;
                            var dests = owner.Owner.SelectMany(slave => slave.Variables.Where(vrb => vrb.IsAnalog).Select(vrb => Convert.ToInt32(vrb.AddressType.ParamValues[3].Value))).ToList();
                            dests.Sort();
                            dests.Reverse();
                            if (dests.Any())
                                AddressType.ParamValues[3].Value = dests.FirstOrDefault() + OffsetMinimalDistanceAnalog;
                            else
                            {
                                AddressType.ParamValues[3].Value = 0;
                                AddressType.ParamValues[3].IsEditable = false;
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Each call adds another subscription to AddressType's change event and applies the
        /// owner's business rule.
        /// </summary>
        public void Initialize()
        {
            if (AddressType == null)
                return;
            AddressType.ParameterChangedHandler += AddressType_ParameterChangedHandler;
            Owner?.BusinessRule.Apply(this);
        }

        public void AddressType_ParameterChangedHandler(object sender, EventArgs e)
        {
            Owner?.BusinessRule.Apply(this);
        }

        /// <summary>
        /// Copies the current name to the matrix link whose discrete signal is an IEC 103 primary
        /// signal for this row, then calls ChangeName; nothing happens when there is no
        /// configuration or no such link.
        /// </summary>
        void SyncName()
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(Owner);
            var link = config?.Matrix.ImosList.FirstOrDefault(i => (i.DiscreteSignal as CzgIec103PrimaryDiscreteSignal)?.Signal == this);
            if (link != null)
            {
                link.Name = Name.GetValue();
                link.ChangeName();
            }
        }

        /// <summary>
        /// Replaces the linked matrix signal with a bool signal for type 1 or a float signal for
        /// type 2; other types leave the link as it is.
        /// </summary>
        void SyncDiscreteSignal()
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(Owner);
            var link = config?.Matrix.ImosList.FirstOrDefault(i => (i.DiscreteSignal as CzgIec103PrimaryDiscreteSignal)?.Signal == this);
            if (link != null)
            {
                switch (VarType)
                {
                    case 1:
                        link.DiscreteSignal = new CzgIec103PrimaryBoolDiscreteSignal(this);
                        break;
                    case 2:
                        link.DiscreteSignal = new CzgIec103PrimaryFloatDiscreteSignal(this);
                        break;
                }
            }
        }

        #region Implementation of IDataSetViewModel

        public string Title
        {
            get
            {
                return Name.GetValue();
            }
        }

        public bool Selected { get; set; }

        public object Signal
        {
            get
            {
                return this;
            }
        }

        public int DataSetSignalsIndex { get; set; }

        /// <summary>
        /// One-based form of DataSetSignalsIndex.
        /// </summary>
        public int DisplayIndex
        {
            get
            {
                return DataSetSignalsIndex + 1;
            }
        }

        /// <summary>
        /// One-based position of this row in AllVariables of the slave's owner; a row that is not
        /// found there gives 0.
        /// </summary>
        public int GroupIndex
        {
            get
            {
                return Array.IndexOf(Owner.Owner.AllVariables.ToArray(),this) + 1;
            }
        }

        public string GroupName
        {
            get
            {
                return Properties.Resources.IEC103;
            }
        }

        public LZGUnit MeasuringUnit { get; set; }

        public Originator Originator
        {
            get;
            set;
        }

        public IecDataSetType DataSetType
        {
            get
            {
                // Rows of any type other than 1 report Analog here.
                return IsDiscrete ? IecDataSetType.Discrete : IecDataSetType.Analog;
            }
        }

        public string SourceSignal
        {
            get;
            set;
        }

        public ObjectTypesEnum TypeSourceSignal
        {
            get;
            set;
        }

        #endregion

        #region Implementation of ISignalViewModel

        public string TitleWithNumber
        {
            get
            {
                // For example, a GroupIndex of 3 and a title of "Ua" give "3: Ua".
                return GroupIndex + ": " + Title;
            }
        }

        public string SignalDescription
        {
            get
            {
                return Title;
            }
        }

        public bool NameIsChanged
        {
            get
            {
                return Name_Param.IsChanged;
            }
        }

        #endregion

        #region Implementation of IClientSignal

        Type IClientSignal.SignalType
        {
            get
            {
                return typeof (CzgVariableTableItem);
            }
        }

        int IClientSignal.Index
        {
            get
            {
                // Zero-based position among the rows of the same VarType across the slave owner's
                // variables, so discrete and analog rows are numbered separately.
                return Owner.Owner.AllVariables.Where(x => x.VarType == VarType).ToList().IndexOf(this);
            }
        }

        #endregion
    }

    [Serializable()]
    public class CzgVariableTableItemIec103Parameters : CzgVariableTableItemBaseParameters
    {
        /// <summary>
        /// Indexes into ParamValues; the CzgVariableTableItem constructor sets DestParam and
        /// DestOffsetParam.
        /// </summary>
        public const int DestParam = 2;
        public const int DestOffsetParam = 3;
        public const int DestIndexParam = 4;
        public const int CountParam = 5;

        public const int MasterValueParam = 0;
        public const int BlockValueParam = 1;
        public const int DiscreteBufferValueParam = 2;
        public const int AnalogBufferValueParam = 3;

        public CzgVariableTableItemIec103Parameters(CzgVariableTableItem owner, LzgAddressType addressType) : base(owner, addressType)
        {
        }
    }

    [Serializable()]
    public abstract class CzgVariableTableItemBaseParameters : CZG.CZGObject<CzgVariableTableItem>
    {
        /// <summary>
        /// Holds the chosen address type; ParamValues holds one value for each parameter that the
        /// address type defines.
        /// </summary>
        private readonly CZG.ICzgParameter<LzgAddressType> AddressType_Param;

        public LzgAddressType AddressType
        {
            get { return GetCzgParameterValue(AddressType_Param); }
            set { SetCzgParameterValue(AddressType_Param, value); }
        }

        public CZG.CzgList<CzgVariableTableItemParameter> ParamValues { get; private set; }

        /// <summary>
        /// Raised when any value in ParamValues changes; it starts null, so OnParameterChanged
        /// checks it before invoking, and it is not serialized.
        /// </summary>
        [field: NonSerialized()]
        public event EventHandler ParameterChangedHandler = null;

        protected CzgVariableTableItemBaseParameters(CzgVariableTableItem owner, LzgAddressType addressType) : base(owner)
        {
            AddressType_Param = CreateCzgParameter(addressType);
            RegisterChildEntities(ParamValues = new CZG.CzgList<CzgVariableTableItemParameter>(this));
            // A null address type leaves ParamValues empty; otherwise the values follow the order
            // of addressType.Parameters and each one forwards its change events.
            if (addressType != null)
            {
                foreach (var limit in addressType.Parameters)
                {
                    ParamValues.Add(new CzgVariableTableItemParameter(limit, this));
                    ParamValues.Last().CzgParameterChanged += OnCzgParameterChanged;
                }
            }
        }

        void OnCzgParameterChanged(object sender, CZG.CzgParameterEventArgs czgEventArgs)
        {
            OnParameterChanged(EventArgs.Empty);
        }

        void OnParameterChanged(EventArgs e)
        {
            if (ParameterChangedHandler != null)
                ParameterChangedHandler(this, e);
        }

        public override string ToString()
        {
            string res = string.Empty;
            // Builds "Name = value" pairs joined by ", "; parameters A = 1 and B = 2 give "A = 1,
            // B = 2", and with no address type or no values the result is empty.
            if (AddressType != null)
            {
                foreach (var value in ParamValues)
                {
                    res += string.Format("{0} = {1}, ", value.Limit.ParamName, value);
                }
                if (res.Length > 1)
                {
                    // Drops the trailing ", " left by the loop.
                    res = res.Remove(res.Length - 2);
                }
            }
            return res;
        }
    }

    [Serializable()]
    public class CzgVariableTableItemParameter : CZG.CZGObject<CzgVariableTableItemBaseParameters>
    {
        public CZG.ICzgParameter<object> Value_Param;

        public LZG2.LzgLimitBase Limit { get; set; }

        public object Value
        {
            get { return GetCzgParameterValue(Value_Param); }
            set { SetCzgParameterValue(Value_Param, value); }
        }

        public bool IsEditable { get; set; }

        public bool IsFixedValue { get; set; }

        public object FixedValue { get; set; }

        public CzgVariableTableItemParameter(LZG2.LzgLimitBase limit, CzgVariableTableItemBaseParameters owner) : base(owner)
        {
            Limit = limit;
            // The starting value is the limit's default string converted by the limit itself, and
            // each parameter starts editable.
            Value_Param = CreateCzgParameter(limit.StringToObj(limit.DefaultValue));
            IsEditable = true;
        }

        public override string ToString()
        {
            // For enum limits with values, shows the name of the entry whose Value equals the
            // value's string form; otherwise, or when no entry matches, shows the value's own
            // string.
            if (Limit is LZG2.LzgLimitEnumWithValue)
            {
                var actValue = ((Limit as LZG2.LzgLimitEnumWithValue).Values.FirstOrDefault(v => v.Value.Equals(Value.ToString())));
                if (actValue != null) return actValue.Name;
            }
            return Value.ToString();
        }
    }
}
