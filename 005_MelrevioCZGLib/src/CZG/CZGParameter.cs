using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;
using MementoMaster;
using MementoMaster.Classes;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Czg параметр
    /// (считай - ячейка. Обертка для кучи значений).
    /// Описан generic тип Т.
    /// </summary>
    /// <typeparam name="T">   . </typeparam>
    [Serializable]
    public class CZGParameter<T> : CzgEntity, ICzgParameter<T>
    {
        /// <summary>
        /// One slot per group, and the array grows up to Features.MaxGroupsCount.
        /// </summary>
        private T[] m_Values;
        /// <summary>
        /// Baseline for change tracking, replaced by AcceptChanges and restored by DeclineChanges.
        /// </summary>
        private T[] m_OldValues;
        /// <summary>
        /// Group index of the last SetValue, used by ValueString and OldValueString when they have
        /// no explicit string.
        /// </summary>
        private int index;
        private string _oldValueString;
        private string _valueString;

        #region Параметры
        ///Свойства
        /// <summary>   Gets or sets a value indicating whether the read only. </summary>
        /// <value> True if read only, false if not. </value>
        public bool ReadOnly { get; set; }

        /// <summary>   Gets or sets a value indicating whether the disable unique values. </summary>
        /// <value> True if disable unique values, false if not. </value>
        public bool DisableUniqueValues { get; set; }

        /// <summary>   Get'и для доступа к списку значений. </summary>
        /// <value> The value. </value>
        public T Value
        {
            get { return GetValue(ActiveValueIndex); }
            set
            {
                if (ReadOnly) throw new InvalidOperationException("Parameter is read only.");
                SetValue(ActiveValueIndex, value);
            }
        }

        /// <summary>   Gets the path. </summary>
        /// <returns>   . </returns>
        public string GetPath()
        {
            return Owner != null ? Owner.GetPath() : string.Empty;
        }

        /// <summary>   Gets or sets the value string. </summary>
        /// <value> The value string. </value>
        public string ValueString
        {
            // An explicit string always wins, otherwise the text of the value at the last-set
            // index is used.
            get { return _valueString ?? ((index < m_Values.Length && m_Values[index] != null) ? m_Values[index].ToString() : string.Empty); }
            set
            {
                _valueString = value;
                // The first non-empty string assigned also becomes the old string, so later edits
                // can be compared against it.
                if (string.IsNullOrEmpty(_oldValueString))
                    _oldValueString = _valueString;
            }
        }

        /// <summary>   Gets or sets the old value string. </summary>
        /// <value> The old value string. </value>
        public string OldValueString
        {
            get { return _oldValueString ?? ((index < m_OldValues.Length && m_OldValues[index] != null) ? m_OldValues[index].ToString() : string.Empty); }
            set { _oldValueString = value; }
        }

        /// <summary>   Gets or sets the values. </summary>
        /// <value> The values. </value>
        public T[] Values
        {
            get { return m_Values; }
            set { m_Values = value; }
        }

        /// <summary>   Gets a value indicating the component changed. </summary>
        /// <value> The old value. </value>
        public T OldValue
        {
            // Always reports group 0, whatever ActiveValueIndex is.
            get { return m_OldValues[0]; }
        }

        /// <summary>   Gets a values of the old. </summary>
        /// <value> A T[] </value>
        public T[] OldValues
        {
            get { return m_OldValues; }
        }

        /// <summary>   Gets a value indicating the default value. </summary>
        /// <value> The default value. </value>
        public T DefaultValue
        {
            get { return _defaultValue; }
        }

        private readonly T _defaultValue;

        /// <summary>   Gets or sets the number of values. </summary>
        /// <value> The number of values. </value>
        public int ValuesCount
        {
            // A null array still counts as one value.
            get { return Values != null ? Values.Length : 1; }
            set
            {
                // Ignores no-op sizes and sizes outside 1..MaxGroupsCount.
                if (ValuesCount == value || value < 1 || value > Features.MaxGroupsCount)
                    return;

                T[] vals = Values; // Сохранили текущее значение.

                m_Values = new T[value]; // Выделили новый массив.

                if (vals != null) // Если переменной для хранения значений уже выделена память.
                {
                    // Заполним массив одним и тем же значением, которое задано в группе по-умолчанию.
                    Enumerable.Range(0, value).ToList().ForEach(x => m_Values[x] = vals[0]);

                    // Скопируем старые значения в новый "увеличенный" массив.
                    vals.ToList().GetRange(0, Math.Min(vals.Length, m_Values.Length)).CopyTo(m_Values, 0);

                    // Индекс переключения собственно по значениям должен быть = 0-ому в случае если значение
                    // сокращается до 1, т.е если переходим из одной группы в 1.
                    if (value == 1)
                    {
                        // When collapsing to one group, the active group's value is kept instead
                        // of group 0's. For example, with values {5,7,9} and active index 2, the
                        // result is {9}.
                        m_Values[0] = vals[ActiveValueIndex];
                    }
                }
            }
        }

        /// <summary>
        /// Изменяет кол-во элементов в Values в связи с изменением кол-ва групп уставок: the
        /// active group comes first, so a collapse to one value keeps that group's value.
        /// </summary>
        public void ValuesCountChanged(object sender, EventArgs e)
        {
            var args = e as SettingsGroupChengeEventArgs;
            if (args == null) return;
            ActiveValueIndex = args.ActiveGroupIndex;
            ValuesCount = args.GroupsCount;
        }

        /// <summary>   Gets or sets the owner. </summary>
        /// <value> The owner. </value>
        public CZGObject Owner { get; set; }

        /// <summary>   Gets a value indicating whether this LZGParameter has groups. </summary>
        /// <value> True if this LZGParameter has groups, false if not. </value>
        public bool HasGroups
        {
            get { return m_Values != null && m_Values.Length > 1; }
        }
        #endregion

        #region Конструкторы

        /// <summary>   Initializes a new instance of the <see cref="CZGParameter&lt;T&gt;"></see> class. </summary>
        public CZGParameter()
            : this(default(T), default(T))
        {
        }


        /// <summary>   Initializes a new instance of the <see cref="CZGParameter&lt;T&gt;"></see> class. </summary>
        /// <param name="val">  The value. </param>
        public CZGParameter(T val)
            : this(val, default(T))
        {
        }


        /// <summary>   Initializes a new instance of the <see cref="CZGParameter&lt;T&gt;"></see> class. </summary>
        /// <param name="val">          The value. </param>
        /// <param name="defaultValue"> The default value. </param>
        public CZGParameter(T val, T defaultValue)
        {
            // SetValue creates both arrays with one slot, so m_OldValues exists before it is
            // written here.
            SetValue(0, val);
            m_OldValues[0] = val;
            _defaultValue = defaultValue;
        }

        #endregion

        #region Методы, полезные при работе с за

        /// <summary>   Принять изменения. </summary>
        protected internal override void AcceptChanges()
        {
            // Copies the array so that later edits to m_Values do not change the baseline.
            if (m_Values != null)
                m_OldValues = m_Values.ToArray();
        }

        /// <summary>   Отменить изменения. </summary>
        protected internal override void DeclineChanges()
        {
            if (m_OldValues != null)
                m_Values = m_OldValues.ToArray();
        }

        /// <summary>   Gets a value indicating whether the component has changed. </summary>
        /// <value> True if changed, false if not. </value>
        public override bool IsChanged
        {
            get
            {
                // Compares element by element, so a count change alone also counts as a change.
                return m_Values != null && !m_Values.SequenceEqual(m_OldValues);
            }
        }

        /// <summary>   Gets or sets a value indicating whether the component has changed. </summary>
        /// <value> True if changed, false if not. </value>
        public virtual bool Changed { get; set; }

        /// <summary>   Проверка параметра на совпадение с заданным. Для любого T. </summary>
        /// <param name="value">    The value. </param>
        /// <returns>
        /// true, если значение совпадает с value.
        /// </returns>
        public bool ValueEqualsTo(T value)
        {
            return EqualityComparer<T>.Default.Equals(Value, value);
        }

        /// <summary>   Gets a string that represents this LZGParameter. </summary>
        /// <returns>   A string that represents this LZGParameter. </returns>
        public override string ToString()
        {
            // Prints group 0 even when another group is active.
            if (typeof(T).IsValueType || m_Values[0] != null)
                return m_Values[0].ToString();
            else
                return "<null>"; // если Т == string, то !typeof(T).IsValueType
        }

        /// <summary>   Gets/установить индекс значения. </summary>
        /// <value> The active value index. </value>
        public byte ActiveValueIndex { get; set; }

        #endregion

        /// <summary>   Подписка на параметр (только для значения). </summary>
        public void Subscribe()
        {
            // Throws if Owner is not set.
            CzgConfig2 cfg = Owner.GetOwner<CzgConfig2>();
            if (cfg == null || DisableUniqueValues)
                return;
            cfg.SubscribeParam(this);
        }

        /// <summary>   Отписка. </summary>
        public void UnSubscribe()
        {
            CzgConfig2 cfg = Owner.GetOwner<CzgConfig2>();
            if (cfg == null || DisableUniqueValues)
                return;
            cfg.UnSubscribeParam(this, -1);
        }

        /// <summary>   При этой отменяем не весь список, а 1 значение в списке. </summary>
        public void JustUnSubscribe()
        {
            CzgConfig2 cfg = Owner.GetOwner<CzgConfig2>();
            if (cfg == null || DisableUniqueValues)
                return;
            cfg.JustUnSubscribeParam(this);
        }


        /// <summary>   Defines an implicit conversion of a CzgParameter to its underlying value. </summary>
        /// <param name="param">    Переменная param. </param>
        /// <returns>   The result of the operation. </returns>
        public static implicit operator T(CZGParameter<T> param)
        {
            return param.Value;
        }

        /// <summary>
        /// Snapshots copy all group values and the active index, but not the old values.
        /// </summary>
        protected internal override CzgMemento GetMemento()
        {
            var memento = new CzgParameterMemento<T>(this);
            memento.ActiveValueIndex = ActiveValueIndex;
            return memento;
        }


        protected internal override void RestoreFromMemento(CzgMemento memento)
        {
            var paramMemento = (CzgParameterMemento<T>) memento;
            // Copies the array so the memento stays reusable for later restores.
            this.m_Values = paramMemento.Values.ToArray();
            ActiveValueIndex = paramMemento.ActiveValueIndex;
        }

        /// <summary>   Получить значение. </summary>
        /// <param name="i">    Value of the. </param>
        /// <returns>   The value. </returns>
        public T GetValue(int i)
        {
            // An out-of-range index falls back to group 0.
            return i >= 0 && i < ValuesCount ? m_Values[i] : m_Values[0];
        }

        /// <summary>   Получить исходное значение. </summary>
        /// <param name="i">    номер группы [0..n]. </param>
        /// <returns>   The old value. </returns>
        public T GetOldValue(int i)
        {
            return i >= 0 && i < m_OldValues.Length ? m_OldValues[i] : m_OldValues[0];
        }

        /// <summary>   Установить значение. </summary>
        /// <param name="i">    номер группы [0..n]. </param>
        /// <param name="val">  значение параметра. </param>
        /// <param name="forceCreate">  . </param>
        public void SetValue(int i, T val, bool forceCreate = true)
        {
            // Indices outside 0..MaxGroupsCount-1 are dropped silently, with no event raised.
            if (i < 0 || i > Features.MaxGroupsCount - 1) return;

            if (m_Values == null) // если значение  еще не создано, то нужно создать.
            {
                // Only i+1 slots are allocated here, not the full group count.
                m_Values = new T[Math.Min(Features.MaxGroupsCount, i + 1)];
                m_OldValues = new T[Math.Min(Features.MaxGroupsCount, i + 1)];

                // Value reads group ActiveValueIndex, and while the array was empty this is still
                // default(T).
                for (int c = 0; c < i + 1; c++)
                    m_Values[c] = Value;
            }
            else
            {
                if (ValuesCount <= i && forceCreate)
                {
                    // Grows the array through the ValuesCount setter, which fills new slots with
                    // group 0's value.
                    ValuesCount = i + 1;
                }
            }

            if (i < ValuesCount)
                m_Values[i] = val;
            else if (ValuesCount == 1)
                m_Values[0] = val;
            // When growing is refused with forceCreate false, group 0 is written instead if only
            // one group exists, and the index falls back to 0.
            index = i < ValuesCount ? i : 0;

            // Трегер события
            if (ChangedCZGParameterEvent != null)
                ChangedCZGParameterEvent(this, new EventArgs());
        }

        /// <summary>   Событие на изменение параметра. </summary>
        public event EventHandler ChangedCZGParameterEvent;

        /// <summary>   Проверка, что данное значение из конкретной группы изменилось по сравнению с OldValues. </summary>
        /// <param name="i">    Value of the. </param>
        /// <returns>
        /// true, если значение изм.
        /// </returns>
        public bool GetChanged(int i)
        {
            // A single-group parameter, or an index past the end, reports the change state of the
            // whole parameter.
            if (ValuesCount == 1 || i >= ValuesCount)
                return IsChanged;
            if (i >= ValuesCount || i < 0)
                return false;


            if (m_OldValues == null)
                return false;

            //равно ли все значение.
            return m_Values.Length > i && m_OldValues.Length > i ? !EqualityComparer<T>.Default.Equals(m_Values[i], m_OldValues[i]) : !EqualityComparer<T>.Default.Equals(m_Values[i], m_OldValues[0]);
        }

        /// <summary>   Gets a value indicating whether this  is all equals. </summary>
        /// <value> True if this  is all equals, false if not. </value>
        public bool IsAllEquals
        {
            get
            {
                // Compares every group with the active group's value.
                return (m_Values == null || m_Values.All(value => EqualityComparer<T>.Default.Equals(Value, value)));
            }

        }

        /// <summary>   Gets a value indicating whether this CzgParameter is individual. </summary>
        /// <value> True if this CzgParameter is individual, false if not. </value>
        public bool IsIndividual
        {
            get
            {
                return ValuesCount > 1;
            }

        }
        /// <summary>   
        /// Переопределяется, если нужго, чтобы выводить в таблицу. 
        /// </summary>
        /// <returns>   The child entities. </returns>
        public override List<CzgEntity> GetChildEntities()
        {
            var chParams = new List<CzgEntity>();

            if (IsChanged)
            {
                // Unit-valued parameters are left out of the change table.
                var unit = Value as Unit;
                if (unit == null)
                    chParams.Add(this);
            }

            return chParams;
        }
    }
}
