/*
 * Holds one value of type T together with the last accepted value, so a caller can edit it, check
 * IsChanged, then commit or roll back. IsChanged compares the current value with OldValue using
 * the default equality comparer for T. AcceptChanges logs the old and new strings and then makes
 * the current value the new OldValue. DeclineChanges restores OldValue. Only the Value setter
 * enforces ReadOnly and raises ChangedCZGParameterEvent; the constructors and DeclineChanges write
 * the field directly.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;

namespace Melrevio.Gate
{
    public class ChangableParameter<T> : BaseParameter, ICzgParameter<T>
    {
        public event EventHandler ChangedCZGParameterEvent;

        private readonly string m_name;
        private T m_Value;

        private string _oldValueString;
        private string _valueString;

        public bool ReadOnly { get; set; }

        public string Name { get { return m_name; } }
        public T Value
        {
            get { return m_Value; }
            set
            {
                // The check comes before the assignment, so a read-only parameter keeps its value
                // and raises no event.
                if (ReadOnly) throw new InvalidOperationException("Parameter is read only.");
                m_Value = value;
                ChangedCZGParameterEvent?.Invoke(this, new EventArgs());
            }
        }
        public T[] Values { get; set; }
        public T OldValue { get; private set; }
        public T[] OldValues { get; set; }
        public T DefaultValue { get; private set; }

        public string LogPrefix { get; set; }

        public string ValueString
        {
            // A string set here replaces the formatted value and stays in use after Value changes,
            // until it is set back to null.
            get { return _valueString ?? m_Value.ToString(); }
            set { _valueString = value; }
        }

        public string OldValueString
        {
            get { return _oldValueString ?? OldValue.ToString(); }
            set { _oldValueString = value; }
        }

        public ChangableParameter() { }

        public ChangableParameter(string name, T val) : this(name, val, default(T))
        {
        }

        public ChangableParameter(string name, T val, T defVal)
        {
            m_name = name;
            m_Value = val;
            // OldValue starts equal to the initial value, so a new parameter reports IsChanged as
            // false.
            OldValue = val;
            DefaultValue = defVal;
        }

        /// <summary>
        /// Показывает изменился ли параметр.
        /// Предполагается использовать после применения операции над параметром (Операции не приводят к установке данной пропсети в true автоматически)
        /// </summary>
        public bool Changed { get; set; }

        public override bool IsChanged
        {
            get { return !(ValueEqualsTo(OldValue)); }
        }

        public override void AcceptChanges()
        {
            if (IsChanged)
            {
                // The log line is written before OldValue is overwritten, so the old string still
                // shows the previous value.
                Gate.Log.Info(Properties.Resources.ChangableParameter_AcceptChanges_0__1__2__, LogPrefix, m_name, OldValueString, ValueString);
            }
            OldValue = m_Value;
        }

        public override void DeclineChanges()
        {
            // Writes the field, not Value, so rollback also works on read-only parameters and
            // raises no event.
            if (IsChanged) m_Value = OldValue;
        }

        public bool ValueEqualsTo(T value)
        {
            return EqualityComparer<T>.Default.Equals(m_Value, value);
        }

        public override string ToString()
        {
            if (typeof(T).IsValueType || Value != null)
                return m_Value.ToString();

            // got here if operation called on string value variable
            return "<null>";
        }

        public static implicit operator T(ChangableParameter<T> param)
        {
            return param.Value;
        }

        public void JustUnSubscribe() { }
        public void UnSubscribe() { }
        public void Subscribe() { }

        public void ValuesCountChanged(object sender, EventArgs e) { }
    }
}
