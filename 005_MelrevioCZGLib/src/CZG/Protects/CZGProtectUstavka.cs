/*
 * Represents one setting step of a protection. Value and UnitType are editable parameters, while
 * limits, step, default, unit and allowed unit type come from the library setting. Changing Value
 * or UnitType to a different value notifies the owner of the owning protection through
 * OnProtectUstavkaParametersChanged. A null library setting is passed by CZGROUstavka subclasses,
 * which override every library-backed virtual member, so ValueInRange and ForceValueToRange then
 * use the subclass limits.
 */
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>Ступень уставки защиты.</summary>
    [System.Serializable]
    public class CZGProtectUstavka : CzgChildElementBase<CZGProtect, CZGProtectUstavkaList>
    {
        private readonly LZGProtectUstavka m_LZGUstavka;

        #region ICzgParameter
        public ICzgParameter<double> Value_Param { get; private set; }
        public ICzgParameter<ProtectUstavkaUnitType> UnitType_Param { get; private set; }
        #endregion

        public double Value 
        {
            get{ return GetCzgParameterValue(Value_Param);}
            set
            {
                // Only a real change is stored and reported, so assigning the same value again
                // raises no notification.
                if (Value_Param.Value != value)
                {
                    SetCzgParameterValue(Value_Param, value);
                    OnUstavkaValueChanged();
                }
            }
        }

        /// <summary>Тип единиц измерения уставки</summary>
        public ProtectUstavkaUnitType UnitType
        {
            get { return GetCzgParameterValue(UnitType_Param); }
            set
            {
                if (UnitType_Param.Value != value)
                {
                    SetCzgParameterValue(UnitType_Param, value);
                    OnUnitTypeChanged();
                }
            }
        }

        public LZGProtectUstavka LZGUstavka
        {
            get { return m_LZGUstavka; }
        }

        public virtual double Max
        {
            get { return m_LZGUstavka.Max; }
        }

        public virtual double Min
        {
            get { return m_LZGUstavka.Min; }
        }

        public virtual double Step
        {
            get { return m_LZGUstavka.Step; }
        }

        public virtual double DefaultValue
        {
            get { return m_LZGUstavka.DefaultValue; }
        }

        /// <summary>Исходное значение.</summary>
        public double OriginValue { get; internal set; }

        public virtual LZGUnit Unit
        {
            get { return m_LZGUstavka.Unit; }
        }

        public virtual ProtectUstavkaUnitType AvaliableUnitType
        {
            get { return m_LZGUstavka.UnitType; }
        }

        public virtual bool ValueDiapasonUsing
        {
            get { return true; }
        }

        /// <summary>
        /// Both bounds are inclusive: with Min 0.5 and Max 1.5, a Value of 1.5 is in range and
        /// 1.5001 is not.
        /// </summary>
        public bool ValueInRange
        {
            get { return Value >= Min && Value <= Max; }
        }

        #region ICZGProtect
        /// <summary>
        /// Without a library setting, the permission is the enum member with value 1.
        /// </summary>
        public ProtectUstavkaEditPermission EditPermission { get { return (ProtectUstavkaEditPermission)(m_LZGUstavka != null ? (int)m_LZGUstavka.EditPermission : 1); } }
        #endregion

        public CZGProtectUstavka(CZGProtectUstavkaList owner, LZGProtectUstavka lzgUstavka)
            :base(owner)
        {
            m_LZGUstavka = lzgUstavka;
            Value_Param = CreateCzgParameter<double>();
            UnitType_Param = CreateCzgParameter<ProtectUstavkaUnitType>();
            
            // With a null library setting, Value and UnitType keep their parameter defaults and
            // Name is not set here.
            if (lzgUstavka != null)
            {
                // A library type of NominalOrAbsolute is stored as the enum member with value 1;
                // any other type is copied unchanged. These assignments go through the property
                // setters, so they can raise change notifications before AcceptChanges.
                var unitType = (ProtectUstavkaUnitType) (lzgUstavka.UnitType != ProtectUstavkaUnitType.NominalOrAbsolute
                    ? (int) lzgUstavka.UnitType
                    : 1);
                UnitType = unitType;
                Value = lzgUstavka.DefaultValue;
                Name = lzgUstavka.Name;
            }
            AcceptChanges();
        }

        /// <summary>
        /// Clamps through the Value setter, so the change is reported. With Min 0.5 and Max 1.5, a
        /// Value of 2 becomes 1.5 and 0.2 becomes 0.5, while an in-range Value is left alone.
        /// </summary>
        public void ForceValueToRange()
        {
            if (Value < Min)
                Value = Min;
            else if (Value > Max)
                Value = Max;
        }

        protected virtual void OnUnitTypeChanged()
        {
            // Each link of the owner chain is checked, so a setting that is not yet attached to a
            // full chain changes without notifying anyone.
            if(Owner != null && Owner.Owner != null && Owner.Owner.Owner != null)
                Owner.Owner.Owner.OnProtectUstavkaParametersChanged(this);
        }

        protected virtual void OnUstavkaValueChanged()
        {
            if(Owner != null && Owner.Owner != null && Owner.Owner.Owner != null)
                Owner.Owner.Owner.OnProtectUstavkaParametersChanged(this);
        }
    }
}
