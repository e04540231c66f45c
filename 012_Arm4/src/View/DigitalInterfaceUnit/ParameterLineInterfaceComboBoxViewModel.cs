/*
 * Backs a line-interface parameter that is edited through drop-down lists, with one item list per
 * column. The items come either from supplied collections or from limit objects, whose enumerated
 * values become Key/Value pairs with the value converted to T. The second column reuses the first
 * column's list when no second source is given.
 */
using Arm4.View;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Arm4.View.DigitalInterfaceUnit
{
    /// <summary>
    /// Gives views both item sources without their needing to know the parameter type.
    /// </summary>
    interface IComboboxParameterLineSetting : IChangedSetting
    {
        IEnumerable Values1 { get; }
        IEnumerable Values2 { get; }
    }

    class ParameterLineInterfaceComboBoxViewModel<T> : ParameterLineInterfaceViewModel<T>, IComboboxParameterLineSetting
    {
        public IEnumerable Values1 { get; protected set; }
        public IEnumerable Values2 { get; protected set; }

        public ParameterLineInterfaceComboBoxViewModel(List<ICzgParameter<T>> param, IEnumerable values1, string group, string name,
                                                        IEnumerable values2 = null, string unit = null, string descr = "", string group2 = "")
            : base(param, group, name, unit, descr, group2)
        {
            Values1 = values1;
            Values2 = values2 ?? values1;
        }

        public ParameterLineInterfaceComboBoxViewModel(List<ICzgParameter<T>> param, LzgLimitBase limit1, string group, string name = null,
                                                       LzgLimitBase limit2 = null, string unit = null, string descr = "", string group2 = "")
            : base(param, group, name ?? limit1.ParamName, unit, descr, group2)
        {
            // A limit that matches neither case leaves Values1 null.
            switch (limit1)
            {
                case LzgLimitEnumWithValue lv:
                    // Key is the shown name and Value is the entry converted to T; an entry that
                    // arrives as text goes through the type converter.
                    Values1 = lv.Values.Select(v => new { Key = v.Name, Value = Conv(v.Value) }).ToList();
                    break;
                case LzgLimitEnum l:
                    // For a plain enumeration the same entry serves as the shown key and, after
                    // conversion, as the stored value.
                    Values1 = l.Values.Select(v => new { Key = v, Value = Conv(v) }).ToList();
                    break;
            }

            // Without a second limit, both columns share one list instance.
            if (limit2 == null)
                Values2 = Values1;
            else
                switch (limit2)
                {
                    case LzgLimitEnumWithValue lv:
                        Values2 = lv.Values.Select(v => new { Key = v.Name, Value = Conv(v.Value) }).ToList();
                        break;
                    case LzgLimitEnum l:
                        Values2 = l.Values.Select(v => new { Key = v, Value = Conv(v) }).ToList();
                        break;
                }
        }
    }
}
