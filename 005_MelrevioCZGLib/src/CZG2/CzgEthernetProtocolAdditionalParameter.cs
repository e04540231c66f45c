/*
 * Wraps one additional Ethernet protocol parameter as a configuration object with a single untyped
 * value, and adds a read-only IEC 61850 view over a protocol's parameter list. Each parameter
 * takes its name and optional limit from the LZG description it is built from. Its path and
 * position are derived from the owning protocol. The IEC 61850 view never copies parameters: every
 * property reads the protocol's list by a fixed position. Positions not shown to the user are kept
 * in one index table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public class CzgEthernetProtocolAdditionalParameter : CZGObject<CzgEthernetProtocol>
    {
        /// <summary>
        /// LZG description this parameter was built from; Name is copied from it once, while Limit
        /// is read from it on every access.
        /// </summary>
        readonly LzgProgramProtocolAdditionalParameter _lzgProgramProtocolAdditionalParameter;

        public ICzgParameter<object> Value_Param { get; private set; }

        /// <summary>
        /// Reads and writes go through Value_Param, so a change passes through the base parameter
        /// machinery rather than a plain field.
        /// </summary>
        public object Value
        {
            get
            {
                return GetCzgParameterValue(Value_Param);
            }

            set
            {
                SetCzgParameterValue(Value_Param, value);
            }
        }

        /// <summary>
        /// Position found by searching the owner's list on every call, so it follows reordering and
        /// yields -1 when this object is not in that list.
        /// </summary>
        public int Index
        {
            get
            {
                return Owner.AdditionalParameters.IndexOf(this);
            }
        }

        /// <summary>
        /// May be null when the description carries no limit; GetUserVisibleParameters falls back
        /// to the index table for such parameters.
        /// </summary>
        public LzgLimitBase Limit
        {
            get { return _lzgProgramProtocolAdditionalParameter.LzgLimit; }
        }

        public CzgEthernetProtocolAdditionalParameter(LzgProgramProtocolAdditionalParameter lzgProgramProtocolAdditionalParameter)
        {
            _lzgProgramProtocolAdditionalParameter = lzgProgramProtocolAdditionalParameter;
            // The value starts as an empty string typed as object, so callers must not assume a
            // numeric or boolean default.
            Value_Param = CreateCzgParameter<object>(String.Empty);
            Name = _lzgProgramProtocolAdditionalParameter.Name;
            // Runs last so the Name and the initial value are already set when AcceptChanges is
            // called.
            AcceptChanges();
        }

        public override string GetPath()
        {
            // Path is the owning protocol's path plus the separator and this parameter's name.
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }
    }

    /// <summary>
    /// Names positions in an IEC 61850 protocol's AdditionalParameters list; the object holds only
    /// a reference to the protocol.
    /// </summary>
    [Serializable]
    public class Iec61850AdditionalParameters
    {
        public CzgEthernetProtocolAdditionalParameter ExternalGooseSourceCount => _iec61850Protocol.AdditionalParameters[UserInvisibleParameterIndexes.ExternalGooseSourceCount];

        public CzgEthernetProtocolAdditionalParameter DataSetCount => _iec61850Protocol.AdditionalParameters[UserInvisibleParameterIndexes.DataSetCount];
        
        /// <summary>
        /// Positions 0 and 1 are read without a length check, unlike the positions guarded below.
        /// </summary>
        public CzgEthernetProtocolAdditionalParameter EnableOutputGoose => _iec61850Protocol.AdditionalParameters[0];

        public CzgEthernetProtocolAdditionalParameter EnableInputGoose => _iec61850Protocol.AdditionalParameters[1];
        
    
        /// <summary>
        /// Returns null when the list is too short; with four parameters, Count &lt;= 4 holds, so
        /// position 4 does not exist and null is returned.
        /// </summary>
        public CzgEthernetProtocolAdditionalParameter ReportBlockCount => _iec61850Protocol.AdditionalParameters.Count <= 4 ? null : _iec61850Protocol.AdditionalParameters[4];

        public CzgEthernetProtocolAdditionalParameter MaximumAnalogSignalsCount => _iec61850Protocol.AdditionalParameters.Count <= 7 ? null : _iec61850Protocol.AdditionalParameters[7];

        public CzgEthernetProtocolAdditionalParameter OutGooseCount => _iec61850Protocol.AdditionalParameters.Count <= 8 ? null : _iec61850Protocol.AdditionalParameters[8];

        private readonly CzgEthernetProtocol _iec61850Protocol;

        protected Iec61850AdditionalParameters(CzgEthernetProtocol iec61850Protocol)
        {
            if (iec61850Protocol == null) throw new ArgumentNullException(nameof(iec61850Protocol));
            // Only protocols reporting IsIec61850 are accepted, so the fixed positions always
            // refer to an IEC 61850 parameter layout.
            if (!iec61850Protocol.IsIec61850) throw new ArgumentException(@"Should be Iec61850 protocol", nameof(iec61850Protocol));
            _iec61850Protocol = iec61850Protocol;
        }
        
        public static Iec61850AdditionalParameters From(CzgEthernetProtocol iec61850Protocol)
        {
            return new Iec61850AdditionalParameters(iec61850Protocol);
        }

        public IEnumerable<CzgEthernetProtocolAdditionalParameter> GetUserVisibleParameters()
        {
            // Keeps parameters whose limit is marked visible, plus limit-less ones whose index is
            // not in the invisible table; with six limit-less parameters, indexes 0, 1 and 5
            // remain. Limit-less ones sort last by int.MaxValue and, because OrderBy is stable,
            // keep list order.
            return _iec61850Protocol.AdditionalParameters
                .Where(x => x?.Limit?.IsVisible == true
                         || x.Limit == null && x.Index.NotIn(UserInvisibleParameterIndexes.All))
                .OrderBy(х => х.Limit?.OrderNumber ?? int.MaxValue);
        }

        private static class UserInvisibleParameterIndexes
        {
            public const int ExternalGooseSourceCount = 2;
            public const int DataSetCount = 3;
            
            public const int ReportBlockCount = 4;
            public const int MaxAnalogSignals = 7;
            public const int OutGooseCount = 8;

            /// <summary>
            /// Collects, by reflection, every public int field of this class: here 2, 3, 4, 7 and
            /// 8. All itself is skipped because its type is not int, so a new const is picked up
            /// without further edits.
            /// </summary>
            public static readonly IEnumerable<int> All = typeof(UserInvisibleParameterIndexes)
                .GetFields()
                .Where(x => x.FieldType == typeof(int))
                .Select(x => (int)x.GetValue(null))
                .ToArray();
        }
    }
}
