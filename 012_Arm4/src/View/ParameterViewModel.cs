/*
 * Wraps configuration parameters from the CZG library as view models for a settings screen, with
 * one value per setting group reached through an index. The base class keeps one fallback value or
 * hands reads and writes to the GetValueFunc and SetValueFunc delegates. ParameterViewModel<T>
 * sends them to one CZGParameter<T>, choosing which groups to write from the static
 * MainViewModel.T200Static state. It runs conversion, correction and the before and after hooks,
 * then reports config changes through MainViewModel.Instance. The subclasses change only how a
 * value is shown and entered: ranged numbers with validation, combo box choices, checkboxes that
 * map numbers, strings or bit masks to bool, IP and MAC text, TimeSpan parts and hexadecimal
 * integers. Every write ends by raising property change for Value and IsChanged, or by refreshing
 * the whole page, so bound controls read the values again.
 */
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Data = Telerik.Windows.Data;
using System.ComponentModel.DataAnnotations;
using System.Net;

namespace Arm4.View
{
    #region Common

    /// <summary>
    /// Базовый класс для отображения параметра в окне
    /// </summary>
    internal class ParameterViewModel : ParameterViewModelBase
    {
        /// <summary> Ф-я для получения значения параметра по индексу (если не задана - использовать _value) </summary>
        public Func<int, object> GetValueFunc;

        /// <summary> Ф-я для установки значения параметра по индексу (если не задана - использовать _value)</summary>
        public Action<int, object> SetValueFunc;

        /// <summary> Общее значение для всех элементов (если не задана SetValueFunc) </summary>

        protected object _value;

        // ReSharper disable once InconsistentNaming
        public object Val
        {
            // Val is a shortcut to index 0 of the Value indexer, so it always reads and writes the
            // first setting group whatever group is selected.
            get { return Value[0]; }
            set
            {
                // The notification names "Value[0]" so that bindings to the first indexer slot
                // refresh.
                Value[0] = value;
                OnPropertyChanged("Value[0]");
            }
        }

        /// <summary> Доступ к значениям параметра для каждого из компонентов </summary>
        public ParamValueViewModel Value { get; }

        /// <summary> Доступ к признакам изменения параметра для каждого из компонентов </summary>
        public ParamChangedViewModel IsChanged { get; }

        /// <summary> Признак общего параметра для всех элементов </summary>
        public bool IsCommon { get; protected set; }

        /// <summary> Признак того, что значения параметра в группах различны </summary>
        public bool IsDifferent { get; protected set; }

        /// <summary> Можно ли отображать значение параметра для выбора группы </summary>
        public bool GroupsEnabled => !IsCommon && Enabled && !IsLogicElement && !MainViewModel.T200Static.Cfg07;

        /// <summary>
        /// This is a runtime type test, so it is true for every subclass that implements
        /// ICheckboxSetting (the int, double, bool, string and bit-flag checkbox wrappers below).
        /// </summary>
        public bool IsCheckboxSetting => this is ICheckboxSetting;

        private CzgLogicElement2 _logicElement;

        /// <summary>
        /// Assigning an element replaces Name with a LogicElementNameViewModel, using the suffix
        /// current at that moment; set LogicElementSuffix first, because a later change to the
        /// suffix does not rebuild Name.
        /// </summary>
        public CzgLogicElement2 LogicElement
        {
            get { return _logicElement; }
            set
            {
                _logicElement = value;
                Name = new LogicElementNameViewModel(value, LogicElementSuffix);
            }
        }

        public bool IsLogicElement => LogicElement != null;

        public string LogicElementSuffix { get; set; }

        /// <summary>
        /// Write-only: the action is stored only if Name is already a LogicElementNameViewModel, so
        /// assign LogicElement before this; otherwise the action is silently dropped.
        /// </summary>
        public Action LogicElementNameChange
        {
            set
            {
                if (Name is LogicElementNameViewModel logicElementName)
                    logicElementName.ChangedAction = value;
            }
        }

        public Action LogicElementDescChange;

        /// <summary>
        /// Both accessors dereference LogicElement, so this is meaningful only for rows that have a
        /// logic element.
        /// </summary>
        public string LogicElementDesc
        {
            get { return LogicElement.Description; }
            set
            {
                // Order of steps: store the text, run the caller's callback, mark the
                // configuration as changed, then refresh the changed marker so it reflects the new
                // Descriprion_Param state.
                LogicElement.Description = value;
                LogicElementDescChange?.Invoke();
                MainViewModel.Instance.NotifyConfigChanged();
                OnPropertyChanged(nameof(LogicElementDescChanged));
            }
        }

        /// <summary>
        /// Elements in the FreeSpace category get a read-only description.
        /// </summary>
        public bool LogicElementDescEnabled => LogicElement.Category != LogicElementCategory.FreeSpace;

        public bool LogicElementDescChanged => LogicElement.Descriprion_Param.IsChanged;
        public string LogicElementBelonging => LogicElement.IsFlex ? Resources._flexLogic : Resources._hardLogic;

        /// <summary>
        /// Call after the description was changed outside this view model, so that both the text
        /// and its changed marker are read again.
        /// </summary>
        public void UpdateLogicElementDesc()
        {
            OnPropertyChanged(nameof(LogicElementDesc));
            OnPropertyChanged(nameof(LogicElementDescChanged));
        }

        public void UpdateLogicElementName()
        {
            OnPropertyChanged(nameof(Name));
        }

        /// <summary>
        /// Unit falls back to an empty unit, so Unit is never null after construction and its Owner
        /// always points back to this row.
        /// </summary>
        public ParameterViewModel(string group,
            string name,
            object value = null,
            UnitViewModel unit = null,
            string descr = "")
        {
            Group = group;
            Name = name;
            _value = value;
            Unit = unit ?? string.Empty;
            Unit.Owner = this;
            Desc = descr;
            // The indexers are created last; they take this instance and read values through
            // GetValue and GetChanged.
            Value = new ParamValueViewModel(this);
            IsChanged = new ParamChangedViewModel(this);
        }

        /// <summary>
        /// Without GetValueFunc the index is ignored, so every group shows the same _value.
        /// </summary>
        public virtual object GetValue(int index)
        {
            return GetValueFunc != null ? GetValueFunc(index) : _value;
        }

        /// <summary>
        /// Always returns _value, even when the delegates are set; in that case _value is never
        /// updated by SetValue, so the old value stays the one given to the constructor.
        /// </summary>
        public virtual object GetOldValue(int index)
        {
            return _value;
        }

        public virtual void SetValue(int index, object value)
        {
            if (SetValueFunc != null)
                SetValueFunc(index, value);
            else
                _value = value;

            // Both indexer properties are raised so that every group column and changed marker
            // bound to this row updates.
            OnPropertyChanged(nameof(Value));
            OnPropertyChanged(nameof(IsChanged));
        }

        /// <summary>
        /// The base row never reports changes; the subclasses backed by CZG parameters override
        /// this.
        /// </summary>
        public virtual bool GetChanged(int index)
        {
            return false;
        }

        public virtual bool GetAnyChanged()
        {
            return false;
        }

        /// <summary>
        /// Clearing IsCommon lets GroupsEnabled become true; IsDifferent is left as it was.
        /// </summary>
        public void EnableEdit()
        {
            IsCommon = false;
            OnPropertyChanged(nameof(GroupsEnabled));
        }

        /// <summary> Обновляет значение и список выбора параметра на экране </summary>
        public void UpdateValue()
        {
            OnPropertyChanged(nameof(Value));
            OnPropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary> Обертка параметров CZG - для каждой группы одно значение </summary>
    internal class ParametersViewModel<T> : ParameterViewModel
    {
        /// <summary>
        /// One backing CZG parameter per part of the combined value; their order defines the order
        /// of items in the combined value.
        /// </summary>
        protected readonly List<CZGParameter<T>> _parameters = new List<CZGParameter<T>>();

        public ParametersViewModel(
            List<ICzgParameter<T>> parameters,
            string group,
            string name,
            UnitViewModel unit = null,
            string descr = "")
            : base(group, name, null, unit, descr)
        {
            //Если хотя бы в одной группе уставок значение параметра отличается
            //устанавливаем свойство IsCommon параметра в false
            parameters.ForEach(param => _parameters.Add((CZGParameter<T>)param ?? throw new ArgumentNullException(nameof(param))));

            // Each call evaluates the whole list, so the final IsCommon and IsDifferent do not
            // depend on which parameter was passed or on the order.
            _parameters.ForEach(UpdateParameterProperty);
        }

        /// <summary>
        /// Обновление общего для всех групп свойства IsCommon параметра, если значение параметра отличается в одной из групп свойство
        /// IsAllEquals соответствующего параметра для свойства Value второго уровня будет равно false и обратно
        /// </summary>
        private void UpdateParameterProperty(CZGParameter<T> param)
        {
            // With Cfg07 the parameter is common when it has no groups at all; otherwise it is
            // common when all groups hold the same value. The result covers every parameter in the
            // list, so all of them must be common for the combined one to be common.
            IsCommon = _parameters.All(p => MainViewModel.T200Static.Cfg07 ? !p.HasGroups : p.IsAllEquals);
            // Different is only reported when the row is not common and some parameter has unequal
            // group values; with Cfg07 set, a grouped parameter whose groups are all equal gives
            // IsCommon false and IsDifferent false.
            IsDifferent = !IsCommon && _parameters.Any(p => !p.IsAllEquals);
        }

        /// <summary>
        /// Null, an object-typed T, or a value that already is a T passes through unchanged;
        /// anything else goes through the type's TypeDescriptor converter, for example the string
        /// "5" becomes 5 when T is int.
        /// </summary>
        protected T Conv(object v)
        {
            if (v == null || typeof(T) == typeof(object) || v is T)
                return (T)v;
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(v);
        }

        /// <summary> Был ли изменен хотя бы один из параметров в группе уставок с указанным индексом </summary>
        public override bool GetChanged(int index)
        {
            // The combined row counts as changed in a group as soon as any part of it changed
            // there.
            return _parameters.Any(t => t.GetChanged(index));
        }
    }

    #region ParameterViewModels

    /// <summary> Обертка параметра CZG - устанавливает одно и то же значение во всех группах уставок </summary>
    internal class ParameterViewModel<T> : ParameterViewModel
    {
        /// <summary>
        /// The only backing store for reads and writes unless GetValueFunc or SetValueFunc override
        /// them.
        /// </summary>
        private readonly CZGParameter<T> _parameter;

        /// <summary>
        /// One-shot flag: the next SetValue refreshes the whole selected page instead of this row
        /// and resets the flag.
        /// </summary>
        public bool UpdatePage;

        /// <summary>
        /// Receives the converted and corrected value before anything is written; throwing
        /// ValidationException stops the write.
        /// </summary>
        public Action<T> BeforeChange;

        /// <summary>
        /// Runs after the write and before the configuration change notice.
        /// </summary>
        public Action<T> AfterChange;

        /// <summary>
        /// Maps the converted value to the value actually stored, applied before BeforeChange sees
        /// it.
        /// </summary>
        public Func<T, T> CorrectionValue;

        public ParameterViewModel(
            ICzgParameter<T> param,
            string group,
            string name,
            UnitViewModel unit = null,
            string descr = "")
            : base(group, name, null, unit, descr)
        {
            // The interface is cast to the concrete CZGParameter<T>; a null parameter throws
            // ArgumentNullException.
            _parameter = (CZGParameter<T>)param ?? throw new ArgumentNullException(nameof(param));
            UpdateParameterProperty();
        }

        public ParameterViewModel(
           LangStringParameter param,
           string group,
           string name,
           UnitViewModel unit = null,
           string descr = "")
            : base(group, name, null, unit, descr)
        {
            // The English parameter is chosen only when the UI culture name is exactly "en" (so
            // "en-US" takes the Russian one); casting through object lets either parameter be
            // taken as CZGParameter<T>.
            this._parameter = (CZGParameter<T>)(object)(Thread.CurrentThread.CurrentUICulture.Name == "en" ? param.En_Param : param.Ru_Param) ?? throw new ArgumentNullException(nameof(param));
            UpdateParameterProperty();
        }

        /// <summary>
        /// Обновление общего для всех групп свойства IsCommon параметра, если значение параметра отличается в одной из групп, свойство
        /// IsAllEquals соответствующего параметра для свойства Value второго уровня будет равно false и обратно
        /// </summary>
        private void UpdateParameterProperty()
        {
            // With Cfg07 a parameter is common when it has no groups; otherwise it is common when
            // all its group values are equal.
            IsCommon = MainViewModel.T200Static.Cfg07 ? !_parameter.HasGroups : _parameter.IsAllEquals;
            IsDifferent = !IsCommon && !_parameter.IsAllEquals;
        }

        protected T Conv(object v)
        {
            if (v == null || typeof(T) == typeof(object) || v is T)
                return (T)v;
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(v);
        }

        public override object GetValue(int index)
        {
            // GetValueFunc still takes priority over the backing parameter.
            return GetValueFunc != null ? GetValueFunc(index) : _parameter.GetValue(index);
        }

        public override object GetOldValue(int index)
        {
            return _parameter.GetOldValue(index);
        }

        public override void SetValue(int index, object value)
        {
            // Without a loaded T200Static the call does nothing, with no exception and no
            // notification.
            if (MainViewModel.T200Static == null)
                return;

            // Converted first, then corrected, so that CorrectionValue and the hooks always
            // receive a T.
            var newValue = Conv(value);
            if (CorrectionValue != null)
                newValue = CorrectionValue(newValue);

            try
            {
                BeforeChange?.Invoke(newValue);
            }
            catch (ValidationException ex)
            {
                // If any BeforeChange handler is declared in a type reflected as
                // PortsSettingsViewModel, a message box about disabling all interfaces is shown
                // before the exception is thrown again with the same message for the caller.
                if(BeforeChange?.GetInvocationList().Any(d => d.Method.DeclaringType?.ReflectedType?.Name == typeof(PortsSettingsViewModel).Name) == true)
                    Message.Error(Melrevio.CZGLib.Properties.Resources.CannotDisableAllInterface, (System.Windows.Window)null);
                throw new ValidationException(ex.Message);
            }

            // A SetValueFunc takes over the write completely, and the group routing below is
            // skipped.
            if (SetValueFunc != null)
                SetValueFunc(index, newValue);
            else
            {
                // With setting groups in use, editing a group that is not the active one writes
                // only that group, with true as the third argument.
                if (MainViewModel.T200Static.UseSettingGroups && index != MainViewModel.T200Static.ActiveGroup)
                {
                    _parameter.SetValue(index, newValue, true);
                }
                else
                {
                    // For the active group, or when groups are not used: a common row outside
                    // Cfg07 mode writes every group with true, so the groups stay equal. Example:
                    // 4 groups, active group 1, IsCommon true: editing index 1 writes indexes 0 to
                    // 3, while editing index 2 writes only index 2. Any other case writes only the
                    // given index with false.
                    if (!MainViewModel.T200Static.Cfg07 && IsCommon && MainViewModel.T200Static.UseSettingGroups)
                    {
                        for (int i = 0; i < MainViewModel.T200Static.SettingGroups.Count; i++)
                            _parameter.SetValue(i, newValue, true);
                    }
                    else
                        _parameter.SetValue(index, newValue, false);
                }
            }

            AfterChange?.Invoke(newValue);

            // The configuration is marked changed only when the parameter reports itself as
            // changed after the write.
            if (_parameter.IsChanged)
                MainViewModel.Instance.NotifyConfigChanged();

            if (UpdatePage)
            {
                UpdatePage = false;
                // The flag is reset before the page refresh, so only one refresh happens per
                // setting of the flag.
                MainViewModel.Instance.SelectedPage.ForceUpdate();
            }
            else
            {
                OnPropertyChanged(nameof(Value));
                OnPropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary> Был ли параметр изменен в группе уставок с указанным индексом </summary>
        public override bool GetChanged(int index)
        {
            return _parameter.GetChanged(index);
        }

        /// <summary> Был ли параметр хоть раз изменен в рамках всех групп уставок </summary>
        public override bool GetAnyChanged()
        {
            // Checks every stored value slot of the parameter and stops at the first changed one.
            for (int i = 0; i < _parameter.ValuesCount; i++)
            {
                if (_parameter.GetChanged(i))
                    return true;
            }
            return false;
        }
    }

    /// <summary> Параметр типа string</summary>
    internal class StringParameterViewModel : ParameterViewModel<string>
    {
        /// <summary>
        /// Adds nothing to ParameterViewModel&lt;string&gt;; its own type lets a string row be told
        /// apart from other rows.
        /// </summary>
        public StringParameterViewModel(
            ICzgParameter<string> param,
            string group,
            string name,
            UnitViewModel unit = null,
            string descr = "")
            : base(param, group, name, unit, descr)
        {
        }
    }

    /// <summary> Параметр-число (диапазон) </summary>
    internal class ParameterRangeViewModel<T> : ParameterViewModel<T>, IRangeSetting
    {
        /// <summary>
        /// Bounds and step used for validation and for the range text; Step stays 0 unless the
        /// LzgLimitRange constructor sets it.
        /// </summary>
        protected double Min;
        protected double Max;
        protected double Step;

        /// <summary> Метод, вычисляющий минимум, если значание в ArmPage.Range не подходит </summary>
        protected Func<double> MinFunc;

        /// <summary> Метод, вычисляющий максимум, если значание в ArmPage.Range не подходит </summary>
        protected Func<double> MaxFunc;

        /// <summary>
        /// With Min 0 and Max 100 this gives "[0..100]", and Description prepends it to the text,
        /// for example "[0..100] desc".
        /// </summary>
        public virtual string Range => $"[{Min}..{Max}]";

        public override string Description => $"[{Min}..{Max}] {Desc}";

        public ParameterRangeViewModel(
            ICzgParameter<T> param,
            double min,
            double max,
            string group,
            string name,
            UnitViewModel unit = null,
            string descr = "")
            : base(param, group, name, unit, descr)
        {
            Min = min;
            Max = max;
        }

        public ParameterRangeViewModel(
            ICzgParameter<T> param,
            Func<double> minFunc,
            Func<double> maxFunc,
            string group,
            string name,
            UnitViewModel unit = null,
            string descr = "")
            : base(param, group, name, unit, descr)
        {
            MinFunc = minFunc;
            MaxFunc = maxFunc;
            // The delegates are evaluated once here so that Min, Max and the description are
            // filled in from the start.
            UpdateRange();
        }

        /// <summary>
        /// The first unit is built from the text after the comma in ParamName and is then replaced
        /// by one built from limit.Unit, which passes a null name when limit.Unit is null.
        /// </summary>
        public ParameterRangeViewModel(ICzgParameter<T> param, LzgLimitRange limit, string group) : this(param,
            limit.Min, limit.Max,
            group, limit.ParamName,
            new UnitViewModel(GetLimitUnit(limit.ParamName)))
        {
            Step = limit.Step;
            Unit = new UnitViewModel(limit.Unit?.Name);
        }

        /// <summary>
        /// Returns everything after the first comma, leading space included: "Voltage, V" gives "
        /// V"; no comma, or a comma at position 0, gives "".
        /// </summary>
        private static string GetLimitUnit(string name)
        {
            var index = name.IndexOf(',');
            return index > 0 ? name.Substring(index + 1) : "";
        }

        public override void SetValue(int index, object value)
        {
            var val = value;
            // Only the double specialization parses text itself; failure throws
            // ValidationException with the EnterNumber message. Other types pass the raw value on.
            if (this is ParameterRangeViewModel<double>)
            {
                if (!Utility.TryParseDouble(value.ToString(), out double parsedValue))
                    throw new ValidationException(Resources.EnterNumber);
                val = parsedValue;
            }

            // Range validation runs before the base write, so an out-of-range value never reaches
            // the hooks or the parameter.
            ValidateRange(val);
            base.SetValue(index, val);
        }

        public virtual void ValidateRange(object value)
        {
            // The delegates are called again on every check, so bounds that depend on other
            // settings are current; without them the stored Min and Max are used.
            PageViewModelBase.ValidateRange(Convert.ToDouble(value),
                MinFunc?.Invoke() ?? Min,
                MaxFunc?.Invoke() ?? Max,
                Step);
        }

        /// <summary> Обновить граничные значения диапазона </summary>
        public void UpdateRange()
        {
            // Both delegates must be present; otherwise the stored bounds are kept.
            if (MinFunc != null && MaxFunc != null)
            {
                Min = MinFunc();
                Max = MaxFunc();
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary> Обновить граничные значения диапазона если они заданы для него </summary>
        public void UpdateDiapasonRange(double min = -1, double max = -1)
        {
            // The range is applied when at least one argument is non-zero; only min 0 and max 0
            // together leave it as it is. Calling with no arguments passes the test with the
            // defaults of -1 and sets the range to [-1..-1].
            if(Math.Abs(min) > double.Epsilon || Math.Abs(max) > double.Epsilon)
            {
                Min = min;
                Max = max;
                OnPropertyChanged(nameof(Description));
            }
        }
    }

    /// <summary> Параметр-перечислимый тип, отображаемый в вспомогательном ComboBox </summary>
    internal class ParameterComboBoxViewModel<T> : ParameterViewModel<T>, IComboboxSetting
    {
        public IEnumerable Values { get; protected set; }

        public ParameterComboBoxViewModel(
            ICzgParameter<T> param,
            IEnumerable values,
            string group,
            string name,
            UnitViewModel unit = null,
            string descr = "")
            : base(param, group, name, unit, descr)
        {
            Values = values;
        }

        public ParameterComboBoxViewModel(
            ICzgParameter<T> param,
           LzgLimitBase limit,
            string group,
            UnitViewModel unit = null,
            string descr = "")
            : base(param, group, limit.ParamName, unit, descr)
        {
            // With an enum limit that carries values, each item pairs a display name with its
            // converted value; with a plain enum limit, each string is both the name and the
            // source of the converted value. Any other limit leaves Values null.
            switch (limit)
            {
                case LzgLimitEnumWithValue value1:
                {
                    var limitEnum = value1;
                    Values = limitEnum.Values.Select(v => new { Name = v.Name, Value = Conv(v.Value) }).ToList();
                    break;
                }
                case LzgLimitEnum limitEnum2:
                    Values = ((LzgLimitEnum)limit).Values.Select(v => new { Name = v, Value = Conv(v) }).ToList();
                    break;
            }
        }
    }

    /// <summary> Параметры с перечислимым типом, отображаемые в общем ComboBox </summary>
    internal class ParametersComboBoxValue
    {
        /// <summary>
        /// Display text for one choice of the combined combo box.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// One int per backing parameter, in the same order as the parameter list.
        /// </summary>
        public List<int> Value { get; set; }
    }

    internal class ParametersComboBoxViewModel<T> : ParametersViewModel<T>, IComboboxSetting
    {
        protected List<ParametersComboBoxValue> _values;

        public IEnumerable Values => _values;

        public ParametersComboBoxViewModel(
            List<ICzgParameter<T>> parameters,
            List<ParametersComboBoxValue> values,
            string group,
            string name,
            UnitViewModel unit = null,
            string descr = "")
            : base(parameters, group, name, unit, descr)
        {
            _values = values;
        }

        public override object GetValue(int index)
        {
            // Reads every parameter for the group as an int and returns the Value list of the
            // first choice with the same sequence, or null if none matches. Example: parameters
            // holding 1 and 0 select the choice whose Value is [1, 0].
            var item = _values.FirstOrDefault(x => x.Value.SequenceEqual(_parameters.Select(parameter => parameter.GetValue(index)).Cast<int>().ToList()));
            return item?.Value;
        }

        public override void SetValue(int index, object value)
        {
            // Any value that is not a List<T> is ignored without notice; the list needs at least
            // one item per parameter, item i going to parameter i.
            if (!(value is List<T> val))
                return;

            for (int i = 0; i < _parameters.Count; i++)
            {
                // Each part is written to the given group with true, and the configuration is
                // marked changed for each part that reports a change.
                _parameters[i].SetValue(index, Conv(val[i]), true);
                if (_parameters[i].IsChanged)
                    MainViewModel.Instance.NotifyConfigChanged();
                OnPropertyChanged(nameof(Value));
                OnPropertyChanged(nameof(IsChanged));
            }
        }
    }

    /// <summary> Параметр, отображаемый в одном ComboBox часть значений которой имеет тип int, а часть — bool </summary>
    internal class ParameterFlagsSetComboBoxViewModel : ParameterViewModel<object>, IComboboxSetting
    {
        public IEnumerable Values { get; protected set; }

        public ParameterFlagsSetComboBoxViewModel(
            ICzgParameter<object> param,
            LzgLimitFlagsSet limit,
            string group,
            UnitViewModel unit = null,
            string descr = "")
            : base(param, group, limit.ParamName, unit, descr)
        {
            // The combo box shows only the names of the flag sets; the value written is whatever
            // the bound control passes back.
            Values = limit.Values.Select(v => v.Name).ToList();
        }
    }

    /// <summary> Параметр с перечислимым типом bool, отображаемый в ComboBox </summary>
    internal class ParameterFlagComboBoxViewModel : ParameterViewModel<bool>, IComboboxSetting
    {
        public IEnumerable Values { get; protected set; }

        public ParameterFlagComboBoxViewModel(
            ICzgParameter<bool> param,
            string trueTitle,
            string falseTitle,
            string group,
            string name = "",
            string descr = "")
            : base(param, group, name, new UnitViewModel(string.Empty), descr)
        {
            // Two fixed choices: the first title maps to true, the second to false.
            Values = new[] { new { Name = trueTitle, Value = true }, new { Name = falseTitle, Value = false } };
        }
    }

    internal class ParameterIec103MasterFlagsSetComboBoxViewModel : ParameterFlagsSetComboBoxViewModel
    {
        public ParameterIec103MasterFlagsSetComboBoxViewModel(CzgConfig2 cfg2,
            ICzgParameter<object> param,
            LzgLimitFlagsSet limit,
            string group,
            UnitViewModel unit = null,
            string descr = "")
            : base(param, limit, group, unit, descr)
        {
            // Only as many names are kept as cfg2 has IEC 103 slaves; the count is read once, when
            // this constructor runs.
            Values = Values.OfType<string>().Take(cfg2.Iec103Slaves.Count);
        }
    }

    /// <summary> Параметр с типом double, отображаемый в CheckBox </summary>
    internal class DoubleParameterCheckBoxViewModel : ParameterViewModel<double>, ICheckboxSetting
    {
        public DoubleParameterCheckBoxViewModel(ICzgParameter<double> param, string group, string name = "", string descr = "")
            : base(param, group, name, new UnitViewModel(string.Empty), descr)
        {
        }

        /// <summary>
        /// Any non-zero number, of either sign, shows as checked, for example -2.5 gives true; a
        /// checked box writes 1.0 and an unchecked one 0.0.
        /// </summary>
        public override object GetValue(int index) => Math.Abs((double)base.GetValue(index)) > 0;
        public override object GetOldValue(int index) => Math.Abs((double)base.GetOldValue(index)) > 0;
        public override void SetValue(int index, object value) => base.SetValue(index, (bool)value ? 1.0 : 0.0);
    }

    /// <summary> Параметр с типом int, отображаемый в CheckBox </summary>
    internal class IntParameterCheckBoxViewModel : ParameterViewModel<int>, ICheckboxSetting
    {
        public IntParameterCheckBoxViewModel(ICzgParameter<int> param, string group, string name = "", string descr = "")
            : base(param, group, name, new UnitViewModel(string.Empty), descr)
        {
        }

        /// <summary>
        /// Any non-zero int shows as checked; writing stores 1 or 0.
        /// </summary>
        public override object GetValue(int index) => (int)base.GetValue(index) != 0;
        public override object GetOldValue(int index) => (int)base.GetOldValue(index) != 0;
        public override void SetValue(int index, object value) => base.SetValue(index, (bool)value ? 1 : 0);
    }

    ///<summary> Параметр с типом bool, отображаемый в CheckBox </summary>
    internal class BoolParameterCheckBoxViewModel : ParameterViewModel<bool>, ICheckboxSetting
    {
        public BoolParameterCheckBoxViewModel(ICzgParameter<bool> param, string group, string name = "", string descr = "")
            : base(param, group, name, new UnitViewModel(string.Empty), descr)
        {
            // This row is enabled as soon as it is built.
            Enabled = true;
        }
    }

    /// <summary>
    /// No conversion: the checkbox value is stored as it is, because Conv returns it unchanged when
    /// T is object.
    /// </summary>
    internal class BoolObjParamCheckBoxViewModel : ParameterViewModel<object>, ICheckboxSetting
    {
        public BoolObjParamCheckBoxViewModel(ICzgParameter<Object> param, string group, string name)
            :base(param, group, name)
        {
        }
    }
    internal class BoolParameterRadioButtonViewModel : ParameterViewModel<bool>, IRadioButtonSetting
    {
        public BoolParameterRadioButtonViewModel(ICzgParameter<bool> param, string group, string name = "")
            : base(param, group, name)
        {
        }

        public override void SetValue(int index, object value)
        {
            // Compared with Val, so with the value in group 0 whatever the index; an equal value
            // returns before any port is touched.
            if (value.Equals(Val))
                return;

            // Clears IsActiveGateWay on every Ethernet port in the terminal network settings
            // before the new value is written.
            foreach (var eth in MainViewModel.T200Static.Config.Soft.TerminalNetworkSettings.EthernetPorts)
            {
                if (eth.IsActiveGateWay)
                    eth.IsActiveGateWay = false;
            }

            base.SetValue(index, (bool)value);
        }
    }

    internal class BoolObectRadioButtonViewModel : ParameterViewModel<object>, IRadioButtonSetting
    {
        public BoolObectRadioButtonViewModel(ICzgParameter<object> param, string group, string name)
            : base(param, group, name)
        {
        }
    }

    internal class BoolObjStrParamCheckBoxViewModel : ParameterViewModel<object>, ICheckboxSetting
    {
        public BoolObjStrParamCheckBoxViewModel(ICzgParameter<Object> param, string group, string name)
            :base(param, group, name)
        {
        }
        /// <summary>
        /// Only the string "1" reads as checked; any other value, including the int 1, reads as
        /// unchecked. Writing stores "1" or "0".
        /// </summary>
        public override object GetValue(int index) => base.GetValue(index).Equals("1");
        public override object GetOldValue(int index) => base.GetOldValue(index).Equals("1");
        public override void SetValue(int index, object value) => base.SetValue(index, (bool)value ? "1" : "0");
    }

    /// <summary> Параметр-битовый флаг (отображается в checkbox)</summary>
    internal class FlagParamViewModel<T> : ParameterViewModel<T>, ICheckboxSetting where T : struct
    {
        /// <summary>
        /// The bit mask widened to long, so that AND, OR and NOT work for any enum base type.
        /// </summary>
        private readonly long _flag;

        public FlagParamViewModel(ICzgParameter<T> param, T flag, string group, string name, string descr)
            : base(param, group, name, new UnitViewModel(string.Empty), descr)
        {
            _flag = Convert.ToInt64(flag);
        }

        public override object GetValue(int index)
        {
            var val = Convert.ToInt64(base.GetValue(index));
            // True when any bit of the mask is set; with flag 0b0110 and value 0b0100 the box is
            // checked.
            return (val & _flag) != 0;
        }

        public override object GetOldValue(int index)
        {
            var val = Convert.ToInt64(base.GetOldValue(index));
            return (val & _flag) != 0;
        }

        public override void SetValue(int index, object value)
        {
            // Read-modify-write on the same group: the current whole value is read, only the mask
            // bits are set or cleared, and the result is turned back into the enum. Example: value
            // 0b0001, flag 0b0100, checked gives 0b0101.
            var val = Convert.ToInt64(base.GetValue(index));
            if ((bool)value)
                val |= _flag;
            else
                val &= ~_flag;

            base.SetValue(index, (T)Enum.ToObject(typeof(T), val));
        }

        public override bool GetChanged(int index)
        {
            // Only the masked bits are compared, so a change to other bits of the same parameter
            // does not mark this checkbox as changed.
            return Convert.ToBoolean(GetValue(index)) != Convert.ToBoolean(GetOldValue(index));
        }
    }

    /// <summary> Параметр с типом IP-адресс, отображаемый в TextBox(ах). </summary>
    internal class IpAddrParameterViewModel<T> : ParameterViewModel<T>
    {
        public IpAddrParameterViewModel(ICzgParameter<T> param, string group, string name, UnitViewModel unit = null, string descr = "")
            : base(param, group, name, unit, descr)
        {
        }

        /// <summary>
        /// Shown as text for the address text boxes.
        /// </summary>
        public override object GetValue(int index) => base.GetValue(index).ToString();
        public override object GetOldValue(int index) => base.GetOldValue(index).ToString();

        public override void SetValue(int index, object value)
        {
            // The text goes through RemoveLeadingZerosFromIpAddress before IPAddress.Parse, which
            // throws on text it cannot parse; the write is skipped when the result prints the same
            // as the current value.
            var val = IPAddress.Parse(((string)value).RemoveLeadingZerosFromIpAddress());
            if (val.ToString() != GetValue(index).ToString())
                base.SetValue(index, val);
        }

        public override bool GetChanged(int index)
        {
            // Change is judged on the text form, not on object identity.
            return GetValue(index).ToString() != GetOldValue(index).ToString();
        }
    }

    /// <summary> Параметр с типом маски IP-адресса, отображаемый в TextBox(ах). </summary>
    internal class MaskIpAddrParameterViewModel<T> : ParameterViewModel<T>
    {
        public MaskIpAddrParameterViewModel(ICzgParameter<T> param, string group, string name, UnitViewModel unit = null, string descr = "")
            : base(param, group, name, unit, descr)
        {
        }

        public override object GetValue(int index) => base.GetValue(index).ToString();
        public override object GetOldValue(int index) => base.GetOldValue(index).ToString();
        public override void SetValue(int index, object value)
        {
            // Unparsable text throws an Exception with the NetMaskFormatError message; equal text
            // is not written again.
            if (!System.Net.IPAddress.TryParse(((string)value).RemoveLeadingZerosFromIpAddress(), out System.Net.IPAddress val))
                throw new Exception(Resources.NetMaskFormatError);

            if (val.ToString() != GetValue(index).ToString())
                base.SetValue(index, val);
        }

        public override bool GetChanged(int index)
        {
            return GetValue(index).ToString() != GetOldValue(index).ToString();
        }
    }

    /// <summary> Параметр с типом MAC-адресс, отображаемый в TextBox(ах). </summary>
    internal class MacAddrParameterViewModel<T> : ParameterViewModel<T>
    {
        public MacAddrParameterViewModel(ICzgParameter<T> param, string group, string name, UnitViewModel unit = null, string descr = "")
            : base(param, group, name, unit, descr)
        {
        }

        public override object GetValue(int index) => base.GetValue(index).ToString();
        public override object GetOldValue(int index) => base.GetOldValue(index).ToString();

        public override void SetValue(int index, object value)
        {
            // The MAC text is checked first and then stored as given, without any conversion.
            PageViewModelBase.ValidateMacAddress(value.ToString());
            base.SetValue(index, value);
        }
    }
   
    internal class TimeSpanParamViewModel : ParameterRangeViewModel<TimeSpan>
    {
        #region Nested types

        /// <summary>
        /// The unit in which the TimeSpan is shown and entered.
        /// </summary>
        public enum Component
        {
            Milliseconds,
            Seconds,
            Hours
        }

        #endregion



        private readonly Component _component;

        public override string Description => $"[{Min}..{Max}] {Desc}";

        public TimeSpanParamViewModel(ICzgParameter<TimeSpan> param, Component comp, double min, double max, string group, string name, UnitViewModel unit = null, string descr = "")
            : base(param, min, max, group, name, unit, descr)
        {
            _component = comp;
            // The bounds are stored again after the base constructor stored them too, with the
            // same values.
            Min = min;
            Max = max;
        }

        public TimeSpanParamViewModel(ICzgParameter<TimeSpan> param, Component comp, Func<double> minFunc, Func<double> maxFunc, string group, string name = "", UnitViewModel unit = null, string descr = "")
            : base(param, minFunc, maxFunc, group, name, unit, descr)
        {
            _component = comp;
        }

        public override object GetValue(int index)
        {
            // Shows the whole span as a double in the chosen unit, for example 1.5 seconds with
            // Milliseconds gives 1500; a value outside the enum falls back to seconds.
            var span = (TimeSpan)base.GetValue(index);
            switch (_component)
            {
                case Component.Milliseconds:
                    return span.TotalMilliseconds;
                case Component.Seconds:
                    return span.TotalSeconds;
                case Component.Hours:
                    return span.TotalHours;
            }
            return span.TotalSeconds;
        }

        public override object GetOldValue(int index)
        {
            var span = (TimeSpan)base.GetOldValue(index);
            switch (_component)
            {
                case Component.Milliseconds:
                    return span.TotalMilliseconds;
                case Component.Seconds:
                    return span.TotalSeconds;
                case Component.Hours:
                    return span.TotalHours;
            }
            return span.TotalSeconds;
        }

        public override void SetValue(int index, object value)
        {
            // The number is checked against the bounds in the chosen unit with step 0 before it
            // becomes a TimeSpan; a component outside the enum writes nothing.
            if(!Utility.TryParseDouble(value.ToString(), out double parsedValue))
                throw new ValidationException(Resources.EnterNumber);

            PageViewModelBase.ValidateRange(parsedValue,
                MinFunc?.Invoke() ?? Min,
                MaxFunc?.Invoke() ?? Max,
                0);

            switch (_component)
            {
                case Component.Milliseconds:
                    base.SetValue(index, TimeSpan.FromMilliseconds(parsedValue));
                    break;
                case Component.Seconds:
                    base.SetValue(index, TimeSpan.FromSeconds(parsedValue));
                    break;
                case Component.Hours:
                    base.SetValue(index, TimeSpan.FromHours(parsedValue));
                    break;
            }
        }

        public override void ValidateRange(object value) { }
    }

    /// <summary> Обертка целочисленного параметра с диапазоном, вводимого в шестнадцатеричной системе счисления </summary>
    internal sealed class RangeParamHexViewModel : ParameterRangeViewModel<int>
    {
        /// <summary>
        /// Bounds are cut to int and shown in upper-case hex, for example 16 and 255 give
        /// "[10..FF]".
        /// </summary>
        public override string Range => $"[{(int)Min:X}..{(int)Max:X}]";

        public override string Description => $"{Range} {Desc}";

        public RangeParamHexViewModel(
            ICzgParameter<int> param,
            int min,
            int max,
            string group,
            string name,
            UnitViewModel unit = null,
            string descr = "")
            : base(param, min, max, group, name, unit, descr)
        {
        }

        public override object GetValue(int index)
        {
            // Shown as upper-case hex with no prefix, for example 255 gives "FF".
            var value = (int)base.GetValue(index);
            return value.ToString("X");
        }

        public override object GetOldValue(int index)
        {
            var value = (int)base.GetOldValue(index);
            return value.ToString("X");
        }

        public override void SetValue(int index, object value)
        {
            // "ff" and "FF" both give 255, while a "0x" prefix throws FormatException; the range
            // check then runs in the base SetValue.
            base.SetValue(index, int.Parse((string)value, NumberStyles.AllowHexSpecifier));
        }
    }

    #endregion

    #endregion
}
