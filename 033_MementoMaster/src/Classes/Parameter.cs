using System;
using System.Collections.Generic;
using System.Linq;

using MementoMaster.Interfaces;

namespace MementoMaster.Classes
{
    /// <summary>
    /// Parameter storage object.
    /// Limits the external change via verifiers.
    /// Loggs the accepts and declines.
    /// </summary>
    /// <typeparam name="T">Type of value for storage.</typeparam>
    [Serializable]
    public class Parameter<T>: Particle, IParameter<T>
    {
        /// <summary>
        /// Some verification algorithm based on implementer.
        /// </summary>
        public IValueVerifyer ValueVerifyer { get; set; }

        /// <summary>
        /// Some verification delegat.
        /// </summary>
        public VerifyDelegate VerifyDelegate { get; set; }

        /// <summary>
        /// Max count of values when bunch included.
        /// </summary>
        public int MaxGroupsCount = 100;

        public string Name { get; set; }

        public bool ReadOnly { get; set; }

        public int ActiveValueIndex { get; set; }

        /// <summary>
        /// Verifies the value with verifyer and then with delegate.
        /// Returns empty string if success or error message if not.
        /// </summary>
        /// <returns>Error message or empty string if success.</returns>
        public string Verify()
        {
            string message;
            // The verifier runs first; the delegate runs only if it passes, so its message is
            // returned only when the delegate is what fails.
            return !((ValueVerifyer == null || ValueVerifyer.Verify(Value, out message)) && (VerifyDelegate == null || VerifyDelegate(Value, out message))) ? message : String.Empty;
        }

        /// <summary>
        /// Current value.
        /// </summary>
        public T Value
        {
            // Reads and writes use the active group index; an out of range index reads group 0.
            get => GetValue(ActiveValueIndex);
            set
            {
                // Read only blocks Value only; SetValue, DeclineChanges and restore still change
                // the values.
                if (ReadOnly) throw new InvalidOperationException("Parameter is read only.");
                SetValue(ActiveValueIndex, value);
            }
        }

        /// <summary>
        /// Set of allowed values.
        /// </summary>
        public readonly List<T> AllowedValues = new List<T>();
        private T[] _mValues;

        private T[] _mOldValues;

        public Parameter(T val, IValueVerifyer verifyer = null)
        {
            // Separate arrays, so the current and accepted values are not shared.
            _mValues = new[] { val };
            _mOldValues = new[] { val };
            ValueVerifyer = verifyer;
        }

        public Parameter(IValueVerifyer verifyer = null): this(default(T), verifyer)
        {
        }

        public void AcceptChanges()
        {
            // Copies the array so later edits do not change the accepted state.
            if (_mValues != null) _mOldValues = _mValues.ToArray();
        }

        public void DeclineChanges()
        {
            if (_mOldValues != null) _mValues = _mOldValues.ToArray();
        }

        public bool IsChanged
        {
            get => _mValues != null && !_mValues.SequenceEqual(_mOldValues);
        }

        public T GetValue(int i)
        {
            // Out of range reads fall back to the first group instead of throwing.
            return i >= 0 && i < ValuesCount ? _mValues[i] : _mValues[0];
        }

        public void SetValue(int i, T val)
        {
            if (i < 0 || i > MaxGroupsCount - 1) return;
            // Past the end is ignored, except with a single group where the write lands in group
            // 0; for example, SetValue(5, x) with one group sets group 0.
            if (i < ValuesCount) _mValues[i] = val;
            else if (ValuesCount == 1) _mValues[0] = val;
        }

        /// <summary>
        /// Determines the count of value group.
        /// </summary>
        public int ValuesCount
        {
            get => _mValues.Length;
            set
            {
                // Range is 1 to MaxGroupsCount; other values and no change are ignored.
                if (ValuesCount == value || value < 1 || value > MaxGroupsCount) return;
                var val = Value;
                var old = _mValues;
                _mValues = new T[value];
                // New groups start with the active value, then existing groups are copied over;
                // for example, [a,b] resized to 4 with active 0 gives [a,b,a,a].
                for (int i = 0; i < value; i++) _mValues[i] = val;
                for (int i = 0; i < Math.Min(old.Length, _mValues.Length); i++) _mValues[i] = old[i];
            }
        }

        public static implicit operator T(Parameter<T> param)
        {
            return param.Value;
        }

        protected internal override Memento GetMemento()
        {
            // The copy keeps later edits from changing the snapshot.
            return new ParameterMemento<T>(_mValues?.ToArray(), ActiveValueIndex);
        }

        protected internal override void RestoreFromMemento(Memento memento)
        {
            var prmMem = (ParameterMemento<T>)memento;
            // Copies again so the stored memento is not changed by later edits and can be restored
            // again.
            _mValues = prmMem.Values.ToArray();
            ActiveValueIndex = prmMem.ActiveValueIndex;
        }

        protected internal override void OnBeforeSnapshot()
        {
        }
    }

    internal class ParameterMemento<T>: Memento
    {
        public T[] Values { get; private set; }
        public int ActiveValueIndex { get; private set; }

        public ParameterMemento(T[] values, int activeValueIndex)
        {
            Values = values;
            ActiveValueIndex = activeValueIndex;
        }
    }
}
