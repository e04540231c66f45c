/*
 * Defines a monostable logic element with a type and a pulse width. The width starts at 0 and is
 * its single registered setting, shown in the same unit as the delay. The type takes part in
 * TypeHash, and changing the type tells the owner, if there is one, that the element's kind has
 * changed.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Logic
{
    [Serializable]
    public class MonostableConstant : CzgLogicElement2
    {
        public override Int32 TypeHash
        {
            // Adds the enum's integer value to the type's hash code, so instances that differ only
            // in MonostableConstantType usually report different hashes. The outer GetHashCode of
            // an int returns that same int.
            get { return (GetType().GetHashCode() + (Int32)MonostableConstantType).GetHashCode(); }
        }

        public CZGParameter<Logic.MonostableConstantType> MonostableConstantType_Param { get; private set; }

        public Logic.MonostableConstantType MonostableConstantType
        {
            get { return GetCzgParameterValue(MonostableConstantType_Param); }
            set { SetCzgParameterValue(MonostableConstantType_Param, value); }
        }

        public CZGParameter<double> PulseWidth_Param { get; private set; }

        public double PulseWidth
        {
            get { return GetCzgParameterValue(PulseWidth_Param); }
            set { SetCzgParameterValue(PulseWidth_Param, value); }
        }

        public MonostableConstant()
            : this(Logic.MonostableConstantType.NotInterrupted)
        { }

        public MonostableConstant(MonostableConstantType monostableConstantType)
            : base(LogicElementCategory.Element)
        {
            MonostableConstantType_Param = CreateCzgParameter(monostableConstantType);
            PulseWidth_Param = CreateCzgParameter(0d);
            RegisterSettingParameter(PulseWidth_Param);
        }

        protected override void OnCzgParameterChanged(ICzgParameter czgParameter)
        {
            base.OnCzgParameterChanged(czgParameter);

            // Type changes are passed to the owner only when an owner is set.
            if (czgParameter == MonostableConstantType_Param)
                if (Owner != null)
                    Owner.OnLogicElementTypeChanged(this);
        }

        public override string GetSettingUnit()
        {
            return Properties.Resources.Delay_GetSettingUnit_s;
        }
    }
}
