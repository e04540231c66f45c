/*
 * Defines the Уср setting of an RO protection, whose range limits are editable parameters instead
 * of library values. SetMin and SetMax round to the setting step and, like changes to CustomRange,
 * report the change up the owner chain. The unit follows the sensor type of the protection's first
 * bound input. Both limits start at 0.0, so until they are set the range is 0 to 0, and
 * DefaultValue, which returns Min, is 0.
 */
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>
    /// Уставка "Уср" защиты РО.
    /// </summary>
    [System.Serializable]
    public sealed class CZGROUSrabUstavka: CZGROUstavka
    {
        #region ICzgParameter
        public ICzgParameter<double> Min_Param { get; private set; }
        public ICzgParameter<double> Max_Param { get; private set; }
        public ICzgParameter<bool> CustomRange_Param { get; private set; }

        /// <summary>
        /// Must run before any limit or CustomRange access. The constructor calls it first, after
        /// the base constructors have already set Value, UnitType and Name.
        /// </summary>
        private void CreateAndRegisterCZGParameters()
        {
            Min_Param = CreateCzgParameter<double>();
            Max_Param = CreateCzgParameter<double>();
            CustomRange_Param = CreateCzgParameter<bool>();
        }
        #endregion

        /// <summary>Пользовательский диапазон Уср.</summary>
        public bool CustomRange
        {
            get { return GetCzgParameterValue(CustomRange_Param); }
            set
            {
                // Only a real change is stored and reported.
                if (value != CustomRange_Param.Value)
                {
                    SetCzgParameterValue(CustomRange_Param, value);
                    OnRangeChanged();
                }
            }
        }

        public override double Min
        {
            get { return GetCzgParameterValue(Min_Param); }
        }

        public override double Max
        {
            get { return GetCzgParameterValue(Max_Param); }
        }

        public override LZGUnit Unit
        {
            get
            {
                // Reads the protection's first input, so the protection needs at least one input.
                // Returns null when that input is unbound; otherwise returns the unit at the
                // sensor type's number in the configuration's unit list.
                var input = Owner.Owner.InputList[0];
                if (input.Binding != null)
                {
                    var sensorType = input.Binding.GetSensorType();
                    var lzgConfig = Owner.Owner.Owner.Owner.LZGConfig;
                    return ((LzgElementListComponent<LZGUnit>)lzgConfig.UnitList)[(int)sensorType];
                }
                return null;
            }
        }

        public override ProtectUstavkaUnitType AvaliableUnitType
        {
            get
            {
                return ProtectUstavkaUnitType.NominalOrAbsolute;
            }
        }

        public CZGROUSrabUstavka(CZGProtectUstavkaList owner)
            : base(owner, Resources.CZGROUSrabUstavka_CZGROUSrabUstavka_Срабатывание)
        {
            CreateAndRegisterCZGParameters();
            
            // The initial limits bypass SetMin and SetMax, so they are neither rounded nor
            // reported. Setting CustomRange to true does go through the setter, and it reports a
            // change if the parameter started false.
            SetCzgParameterValue(Min_Param, 0.0);
            SetCzgParameterValue(Max_Param, 0.0);
            CustomRange = true;
            AcceptChanges();
        }

        public void SetMin(double min)
        {
            // Rounds to the nearest multiple of Features.SettingValueStep, with halves going away
            // from zero. With a step of 0.01, 1.234 becomes 1.23 and 1.236 becomes 1.24. A result
            // equal to the stored limit is neither stored nor reported.
            var tempMin = System.Math.Round(min / Features.SettingValueStep, System.MidpointRounding.AwayFromZero) / (1 / Features.SettingValueStep);
            if (Min_Param.Value != tempMin)
            {
                SetCzgParameterValue(Min_Param, tempMin);
                OnRangeChanged();
            }
        }

        public void SetMax(double max)
        {
            // Uses the same rounding and change check as SetMin.
            var tempMax = System.Math.Round(max / Features.SettingValueStep, System.MidpointRounding.AwayFromZero) / (1 / Features.SettingValueStep);
            if (Max_Param.Value != tempMax)
            {
                SetCzgParameterValue(Max_Param, tempMax);
                OnRangeChanged();
            }
        }

        private void OnRangeChanged()
        {
            // Reports only when the setting is attached through its list, its protection and the
            // protection's owner.
            if (Owner != null && Owner.Owner != null && Owner.Owner.Owner != null)
                Owner.Owner.Owner.OnProtectUstavkaParametersChanged(this);
        }
    }
}
