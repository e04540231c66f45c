/*
 * A variable item carries a float default that is kept inside a Min..Max range bounded by -10000
 * and 10000, plus a unit string. Its VariableState is created once by InitState with the range at
 * that moment. The state holds a current value and a terminal value, both clamped to that range,
 * and reports a change while they differ. Struct equality compares name, group, range and unit,
 * but not the default.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;


namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class VariableOcsItem : OcsItemBase<VariableOcsItemList>
    {
        public CZGParameter<float> DefaultValue_Param;
        public CZGParameter<float> Min_Param;
        public CZGParameter<float> Max_Param;

        public CZGParameter<string> Unit_Param;

        public float DefaultValue
        {
            get { return GetCzgParameterValue(DefaultValue_Param); }
            set
            {
                // Changes smaller than float.Epsilon are ignored. Any other value is clamped, so
                // with a range of 0..10, setting 15 stores 10.
                if (Math.Abs(DefaultValue - value) < float.Epsilon)
                    return;
                SetCzgParameterValue(DefaultValue_Param, Math.Max(Min, Math.Min(Max, value)));
            }
        }
        public float Min
        {
            get { return GetCzgParameterValue(Min_Param); }
            set
            {
                // A new minimum is rejected when it is unchanged, above Max or below -10000. After
                // it is stored the default is clamped again, so a default of 0 becomes 5 when Min
                // rises to 5.
                if (((Math.Abs(Min - value) < float.Epsilon) || (value > Max)) || value < -1e4f)
                    return;
                SetCzgParameterValue(Min_Param, value);
                DefaultValue = Math.Max(Min, Math.Min(Max, DefaultValue));
            }
        }
        public float Max
        {
            get { return GetCzgParameterValue(Max_Param); }
            set
            {
                // Mirrors Min: a maximum that is below Min or above 10000 is rejected, and the
                // default is clamped again afterwards.
                if ((Math.Abs(Max - value) < float.Epsilon || value < Min) || value > 1e4f)
                    return;
                SetCzgParameterValue(Max_Param, value);
                DefaultValue = Math.Max(Min, Math.Min(Max, DefaultValue));
            }
        }
        
        public string Unit
        {
            get { return GetCzgParameterValue(Unit_Param); }
            set { SetCzgParameterValue(Unit_Param, value); }
        }

        public VariableOcsItem(VariableOcsItemList owner) : base(owner)
        {
            DefaultValue_Param = CreateCzgParameter<float>(0);
            Min_Param = CreateCzgParameter<float>(-1e4f);
            Max_Param = CreateCzgParameter<float>(1e4f);
            Unit_Param = CreateCzgParameter(string.Empty);
        }
        public override int OccupiedSpaceInBuffer => 1;
        /// <summary>
        /// The address equals the item's Index, since each variable occupies one slot.
        /// </summary>
        public int AddressInBuffer => Index;        

        public VariableState State { get; private set; }
        public override bool StateIsChanged => State?.IsChanged ?? false;
        public void InitState()
        {
            // The state is created only once. Later calls keep the existing state and its original
            // range, even if Min or Max has changed since.
            State = State ?? new VariableState(Min, Max);
        }
    }
    public static class OpVariableExtention
    {
        public static bool StructEquals(this VariableOcsItem item1, VariableOcsItem item2)
        {
            if (item1 == null || item2 == null)
                return false;
            if (!item1.StructBaseEquals(item2))
                return false;
            return Math.Abs(item1.Min - item2.Min) <= float.Epsilon
                && Math.Abs(item1.Max - item2.Max) <= float.Epsilon
                && item1.Unit == item2.Unit;
        }
    }
    public class VariableState
    {
        private float _value;
        private float _termValue;
        public float Min { get; private set; }
        public float Max { get; private set; }
        public float Value
        {
            get { return _value; }
            set { _value = Math.Max(Min, Math.Min(Max, value)); }
        }
        public float TermValue
        {
            get { return _termValue; }
            set { _termValue = Math.Max(Min, Math.Min(Max, value)); }
        }
        /// <summary>
        /// Copies the current value into the terminal value, so IsChanged becomes false.
        /// </summary>
        public void Sync()
        {
            _termValue = _value;
        }
        public VariableState(float min, float max)
        {
            Min = min;
            Max = max;
        }
        /// <summary>
        /// True when the two values differ by more than float.Epsilon.
        /// </summary>
        public bool IsChanged => Math.Abs(_termValue - _value) > float.Epsilon;
    }
}
