/*
 * Represents a single delay entry of a DT list, holding a delay type and a numeric value. Each is
 * kept in a CZG parameter, with defaults Work and 1.0. Changing either property notifies the
 * owning list, which raises its DTPropertiesChanged event.
 */
using System;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG.Logic;

namespace Melrevio.CZGLib.CZG.Program
{
    [Serializable]
    public class CZGDT : CZGElement<CZGDTList>
    {
        public ICzgParameter<CZGDTType> DTType_Param { get; private set; }
        public ICzgParameter<double> DTValue_Param { get; private set; }

        public CZGDTType DTType
        {
            get { return GetCzgParameterValue(DTType_Param); }
            set
            {
                // Sets and notifies only when the stored value differs, so assigning the current
                // value raises no event. DTValue uses the same exact double comparison: 1.0 to 1.0
                // stays silent, but 1.0 to 1.0000001 notifies.
                if (DTType_Param.Value != value)
                {
                    SetCzgParameterValue(DTType_Param, value);
                    OnPropertiesChanged();
                }
            }
        }

        public double DTValue
        {
            get { return GetCzgParameterValue(DTValue_Param); }
            set
            {
                if (DTValue_Param.Value != value)
                {
                    SetCzgParameterValue(DTValue_Param, value);
                    OnPropertiesChanged();
                }
            }
        }

        public CZGDT(CZGDTList owner) : base(owner)
        {
            DTType_Param = CreateCzgParameter(CZGDTType.Work);
            DTValue_Param = CreateCzgParameter(1.0);
        }

        protected virtual void OnPropertiesChanged()
        {
            // An entry without an owner changes its value without reporting it.
            if (Owner != null) Owner.OnDTPropertiesChanged(this);
        }
    }
}
