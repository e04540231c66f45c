/*
 * Wraps an MMS_Fcda in a CZG parameter so it can serve as a settlement-cycle signal input, taking
 * its name and signal type from the wrapped value and comparing wrappers by that value.
 */
using Melrevio.CZGLib.CZG;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    public class MMSFcdaWrapper : CZGObject, ISettlementCycleSignalInput
    {
        public CZGParameter<MMS_Fcda> FcdaParam;
        public MMS_Fcda Fcda { get { return GetCzgParameterValue(FcdaParam); } set { SetCzgParameterValue(FcdaParam, value); } }

        #region ISettlementCycleSignalInput
        public string SettlementCycleInputName
        {
            // If Fcda is null, the cast and ?. yield null, so the name falls back to an empty
            // string.
            get { return ((ProjectUnit) Fcda)?.Name ?? string.Empty; }
        }
        public TypeSignal SettlementCycleTypeSignal
        {
            get { return Fcda.TypeSignal; }
        }
        #endregion

        public MMSFcdaWrapper(MMS_Fcda fcda)
        {
            FcdaParam = CreateCzgParameter(fcda);
        }

        public override bool Equals(object obj)
        {
            var fcdaInput = obj as MMSFcdaWrapper;
            // Static object.Equals treats two null Fcda values as equal; non-wrapper objects use
            // the base comparison.
            if (fcdaInput != null) return Equals(fcdaInput.Fcda, Fcda);
            return base.Equals(obj);
        }
    }
}
