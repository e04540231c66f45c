/*
 * Wraps one additional parameter of a serial protocol. Its name and limit come from the LZG
 * protocol parameter passed to the constructor, while its value is kept in its own CZG parameter,
 * which starts empty.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Additional parameter to Serial protocol. Is a custom Parscal type parameter of a Program, which implements protocol.
    /// </summary>
    [Serializable]
    public class CzgSerialProtocolAdditionalParameter : CZGObject<CzgSerialProtocol>
    {
        #region Fields

        /// <summary>
        /// Source of the Name and Limit values. It is set once in the constructor.
        /// </summary>
        private readonly LzgProgramProtocolAdditionalParameter _lzgProgramProtocolAdditionalParameter;
        #endregion

        #region Properties

        /// <summary>
        /// Holds the parameter value as an untyped object. The save algorithm converts this value
        /// according to Limit.
        /// </summary>
        public ICzgParameter<object> Value_Param { get; private set; }

        public object Value
        {
            get { return GetCzgParameterValue(Value_Param); }
            set { SetCzgParameterValue(Value_Param, value); }
        }

        public int Index
        {
            // Position within the owning protocol's AdditionalParameters list, found by a search
            // on each access.
            get { return Owner.AdditionalParameters.IndexOf(this); }
        }

        public LzgLimitBase Limit
        {
            // When this is null, the save algorithm writes Value without any conversion.
            get{ return _lzgProgramProtocolAdditionalParameter.LzgLimit;}
        }

        #endregion

        #region Constructors

        public CzgSerialProtocolAdditionalParameter(LzgProgramProtocolAdditionalParameter lzgProgramProtocolAdditionalParameter)
        {
            _lzgProgramProtocolAdditionalParameter = lzgProgramProtocolAdditionalParameter;

            Value_Param = CreateCzgParameter<object>(String.Empty);

            Name = _lzgProgramProtocolAdditionalParameter.Name;

            // Called after the name and value are set, so these initial values become the accepted
            // state.
            AcceptChanges();
        }

        #endregion

    }
}
