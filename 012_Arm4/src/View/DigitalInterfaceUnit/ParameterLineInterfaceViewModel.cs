/*
 * Models one row of line-interface parameters with two value columns, indexed 0 and 1. The
 * non-generic class keeps its values in a plain list, and three small indexer objects let bindings
 * address Value[i], IsChanged[i] and Enabled[i] on the owner. The generic subclass instead reads
 * and writes two typed parameters, running conversion, correction and the before/after callbacks.
 * It then notifies the main view model of a configuration change and either refreshes the whole
 * page or raises change notifications for the row.
 */
using Arm4.Model;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using System;
using Melrevio.CZGLib.CZG;
using System.Collections.Generic;
using System.Linq;

namespace Arm4.View.DigitalInterfaceUnit
{
    abstract class ParameterLineInterfaceViewModelBase : Telerik.Windows.Controls.ViewModelBase
    {
        public string Group { get; set; }
        public string Group2 { get; set; }
        public NameParamViewModel Name { get; set; }
        public UnitViewModel Unit { get; set; }
        public string Desc { get; set; }
        public string StringFormat { get; set; } = null;
        public virtual string Description { get => Desc; }
        /// <summary>
        /// Both per-column lists start with two entries, so any index above 1 throws.
        /// </summary>
        public List<bool> EnabledList { get; set; } = new List<bool> { true, true };
        public List<bool> VisibleList { get; set; } = new List<bool> { true, true };
        public bool EnabledDescription { get; set; } = true;
    }
    class ParamLineInterfaceValueViewModel : ViewModelBase<ParameterLineInterfaceViewModel>
    {
        public ParamLineInterfaceValueViewModel(ParameterLineInterfaceViewModel owner) : base(owner) { }
        /// <summary>
        /// Reads and writes go straight to the owner, so subclass overrides of GetValue and
        /// SetValue apply to bound cells.
        /// </summary>
        public object this[int index] { get => Owner.GetValue(index); set => Owner.SetValue(index, value); }
    }

    class ParamLineInterfaceChangedViewModel : ViewModelBase<ParameterLineInterfaceViewModel>
    {
        public ParamLineInterfaceChangedViewModel(ParameterLineInterfaceViewModel owner) : base(owner) { }
        public bool this[int index] => Owner.GetChanged(index);
    }

    class ParamLineInterfaceEnabledViewModel : ViewModelBase<ParameterLineInterfaceViewModel>
    {
        public ParamLineInterfaceEnabledViewModel(ParameterLineInterfaceViewModel owner) : base(owner) { }
        public object this[int index] => Owner.GetEnabled(index);
    }

    class ParameterLineInterfaceViewModel : ParameterLineInterfaceViewModelBase
    {
        protected List<object> _valueList;

        public ParamLineInterfaceValueViewModel Value { get; }
        public ParamLineInterfaceChangedViewModel IsChanged { get; }
        public ParamLineInterfaceEnabledViewModel Enabled { get; }
        /// <summary>
        /// This is true for any subclass that implements ICheckboxSetting, such as the checkbox
        /// rows.
        /// </summary>
        public bool IsCheckboxSetting => this is ICheckboxSetting;
        /// <summary>
        /// A non-empty entry for a column makes the generic GetChanged report false for that
        /// column.
        /// </summary>
        public List<string> ReasonEnabledList = new List<string> { string.Empty, string.Empty };

        public ParameterLineInterfaceViewModel(string group, string name, List<object> valueList, string unit = "", string descr = "", string group2 = "")
        {
            Group = group;
            Name = name;
            _valueList = valueList;
            Value = new ParamLineInterfaceValueViewModel(this);
            IsChanged = new ParamLineInterfaceChangedViewModel(this);
            Enabled = new ParamLineInterfaceEnabledViewModel(this);
            Desc = descr;
            Unit = unit;
            Group2 = group2;
        }

        public object Value1 => GetValue(0);

        public object Value2 => GetValue(1);

        /// <summary>
        /// Base rows return the stored list entry, while the generic subclass reads its parameters
        /// instead.
        /// </summary>
        public virtual object GetValue(int index) => _valueList[index];
        public virtual string GetReasonEnabled(int index) => string.Empty;

        public virtual void SetValue(int index, object value)
        {
            _valueList[index] = value;
            // Raising changes under the names of the indexer properties makes bindings re-read
            // their indexed values.
            OnPropertyChanged("Value");
            OnPropertyChanged("IsChanged");
            OnPropertyChanged("Enabled");
        }

        public virtual bool GetChanged(int index) => false;

        public virtual bool GetEnabled(int index) => EnabledList[index];

        public virtual bool GetVisible(int index) => VisibleList[index];

        /// <summary>
        /// Refreshes the row after its values were changed elsewhere, without writing anything.
        /// </summary>
        public void UpdateValue()
        {
            OnPropertyChanged("Value");
            OnPropertyChanged("IsChanged");
            OnPropertyChanged("EnabledList");
        }

        public void UpdateEnabled()
        {
            OnPropertyChanged("Enabled");
            OnPropertyChanged("EnabledList");
        }
    }

    class ParameterLineInterfaceViewModel<T> : ParameterLineInterfaceViewModel
    {
        public Melrevio.CZGLib.CZG.CZGParameter<T> _parameter1;
        public Melrevio.CZGLib.CZG.CZGParameter<T> _parameter2;
        public bool UpdatePage = false;

        public Action<T, int> BeforeChange;
        public Action<T, int> AfterChange;

        public Func<T, T> CorrectionValue;

        /// <summary>
        /// Null entries in the list appear in the base value list as empty strings.
        /// </summary>
        public ParameterLineInterfaceViewModel(List<ICzgParameter<T>> valuesList, string group, string name, string unit = "", string descr = "", string group2 = "",
            List<string> reasList = null) : base(group, name, valuesList.Select(x => x != null ? x.Value : (object)string.Empty).ToList(), unit, descr, group2)
        {
            Group = group;
            Name = name;
            // The first and last entries fill the two columns. With a one-element list both
            // columns share one parameter, and a null entry is replaced by a new empty parameter.
            _parameter1 = (CZGParameter<T>)valuesList.FirstOrDefault() ?? new CZGParameter<T>();
            _parameter2 = (CZGParameter<T>)valuesList.LastOrDefault() ?? new CZGParameter<T>();
            Unit = unit;
            Desc = descr;
            Group2 = group2;
        }

        protected T Conv(object v)
        {
            // Values that are already of type T pass unchanged; others, such as the string "1.5"
            // for double, go through the type converter.
            if (v != null && typeof(T) != typeof(object) && !(v is T))
                return (T)System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(v);
            return (T)v;
        }

        public override object GetValue(int index) => index == 0 ? _parameter1.Value : _parameter2.Value;
        /// <summary>
        /// A column with reason text reports false; otherwise that column's parameter answers.
        /// </summary>
        public override bool GetChanged(int index) => string.IsNullOrEmpty(GetReasonEnabled(index)) ?
                                                      (index != 0 ? (bool?)_parameter2?.GetChanged(index) ?? false :
                                                                    (bool?)_parameter1?.GetChanged(index) ?? false)
                                                        : false;
        public override string GetReasonEnabled(int index) => ReasonEnabledList[index];

        public override void SetValue(int index, object value)
        {
            T tValue = Conv(value);
            if (CorrectionValue != null)
                tValue = CorrectionValue(tValue);
            // BeforeChange receives the corrected value before it is stored, and AfterChange
            // receives it after.
            BeforeChange?.Invoke(tValue, index);
            if (index == 0)
                _parameter1.SetValue(0, tValue, true);
            else
                _parameter2.SetValue(0, tValue, true);
            
            AfterChange?.Invoke(tValue, index);

            // Every completed write marks the configuration as changed.
            MainViewModel.Instance.NotifyConfigChanged();
            if (UpdatePage)
            {
                // The flag is cleared before the forced update, so setting it makes only the next
                // SetValue refresh the whole page.
                UpdatePage = false;
                MainViewModel.Instance.SelectedPage.ForceUpdate();
            }
            else
            {
                OnPropertyChanged("Value");
                OnPropertyChanged("IsChanged");
                OnPropertyChanged("EnabledList");
            }                
        }
    }
}
