/*
 * Wraps a logic element of the edited document in a bindable view model that reads every value
 * straight from the element and sends every edit through a Change… method on the owning editor.
 * Setting properties compare the new value with the zero settings group and, if it differs, call a
 * Set…SettingValue method and then raise PropertyChanged. The Set… methods take a group index, so
 * callers can also write other settings groups. Rounding precision and allowed ranges come from
 * the editor's CZGConfig.LZGConfig.LimitsList, looked up by key. Two small wrapper classes pair a
 * delay type or a belonging value with a display title for choice lists.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using Melrevio.UUtils;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
    public partial class LogicElementsEditor2 : CzgDocumentView2
    {
        #region LogicElementViewModel
        /// <summary>
        /// Keeps no copies of element values. Every getter reads the wrapped CzgLogicElement2, so
        /// once an editor Change… call has run, the next read returns the new value. Setters never
        /// write to the element directly.
        /// </summary>
        private class LogicElementViewModel : INotifyPropertyChanged
        {
            /// <summary>
            /// The editor that performs every write. This view model only decides whether a change
            /// is needed and what value to pass.
            /// </summary>
            private readonly LogicElementsEditor2 _ownerForm;
            public CzgLogicElement2 LogicElement { get; private set; }

            public string FSName
            {
                get { return LogicElement.Name; }
                set
                {
                    // Uses an ordinal comparison, so any character difference, including case,
                    // counts as a rename. An identical name skips the editor call.
                    if (string.CompareOrdinal(LogicElement.Name, value) != 0)
                        _ownerForm.ChangeLogicElementFSName(LogicElement, value);
                }
            }

            public string Number
            {
                // One-based position of this element among the Owner's elements with the same
                // TypeHash. Example: if it is the second of three such siblings, IndexOf gives 1
                // and the result is "2". If Owner is null, the lifted null propagates through both
                // additions and the result is an empty string. If the element is not in the
                // filtered list, IndexOf gives -1 and the result is "0".
                get { return LogicElement.Owner?.Where(x => x.TypeHash == LogicElement.TypeHash).ToList().IndexOf(LogicElement) + 1 + ""; }
            }

            // Выдержка времени срабатывания.
            public double DTSettingValue
            {
                get { return LogicElement.SettingValue; }
                set
                {
                    // An exact double comparison against the zero-group value. An equal value does
                    // nothing and raises no notification.
                    if (LogicElement.SettingValue != value)
                    {
                        SetDTSettingValue(value);

                        // нет считываения отдельных дочерних значений так как контрол сработает только для нулевой группы уставок
                        NotifyPropertyChanged(e => e.DTSettingValue);
                    }
                }
            }

            /// <summary>
            /// The skip test depends on the group. Group 0 compares with SettingValue, and a
            /// positive group compares with SettingValue_Param.GetValue(groupIndex). A negative
            /// index matches neither branch, so it never skips.
            /// </summary>
            public void SetDTSettingValue(double value, int groupIndex = 0)
            {
                var skip = (groupIndex == 0 && LogicElement.SettingValue == value) ||
                           (groupIndex > 0 && LogicElement.SettingValue_Param.GetValue(groupIndex) == value);
                if (skip)
                    return;

                // The default is 4 decimal places. If the LE_DT limit exists and its step is
                // strictly between 0 and 1, the precision GetDoublePrecision derives from that
                // step is used instead. A step of 0 or a step of 1 or more keeps 4.
                var dtLimit = _ownerForm.CZGConfig.LZGConfig.LimitsList["LE_DT"] as LzgLimitRange;
                int presicion = 4;
                if (dtLimit != null && dtLimit.Step < 1 && dtLimit.Step > 0)
                    presicion = Melrevio.UUtils.Utils.GetDoublePrecision(dtLimit.Step);
                // Rounds by formatting with "F" plus the precision and parsing the text back.
                // Example: with precision 4, 1.23456 becomes "1.2346", and 1.2346 is stored.
                value = Utils.DataParser.ParseDouble(value.ToString("F" + presicion));
                _ownerForm.ChangeLogicElementSettingValue(LogicElement, value, groupIndex);
            }

            // Постоянное значение функционального элемента-константы.
            public double AConstSettingValue
            {
                get { return LogicElement.SettingValue; }
                set
                {
                    // double.Epsilon is the smallest positive double, so in practice this behaves
                    // as an exact comparison, not a tolerance.
                    if (Math.Abs(LogicElement.SettingValue - value) > double.Epsilon)
                    {
                        // The notification below is raised even if SetAConstSettingValue rejects
                        // the value as out of range. The bound control then rereads the unchanged
                        // value and shows it again.
                        SetAConstSettingValue(value);

                        // нет считываения отдельных дочерних значений так как контрол сработает только для нулевой группы уставок
                        NotifyPropertyChanged(e => e.AConstSettingValue);
                    }
                }
            }

            public void SetAConstSettingValue(double value, int groupIndex = 0)
            {
                var skip = (groupIndex == 0 &&
                            Math.Abs(LogicElement.SettingValue - value) <
                            double.Epsilon) ||
                           (groupIndex > 0
                            && Math.Abs(LogicElement.SettingValue_Param.GetValue(groupIndex) - value) <
                            double.Epsilon);
                if (skip)
                    return;

                // When an LE_AConst range exists, values outside Min..Max are dropped silently,
                // and both bounds themselves are accepted. When the key yields no LzgLimitRange,
                // no range check is made. No rounding is applied to constants.
                var limitRange = _ownerForm.CZGConfig.LZGConfig.LimitsList["LE_AConst"] as LzgLimitRange;
                if (limitRange != null)
                {
                    if (value > limitRange.Max || value < limitRange.Min)
                        return;
                }
                _ownerForm.ChangeLogicElementSettingValue(LogicElement, value, groupIndex);
            }

            // Программная уставка.
            public bool ProgramLiningSettingValue
            {
                // Any nonzero stored value reads as true, so a setting of 2 also shows as checked.
                get { return LogicElement.SettingValue != 0; }
                set
                {
                    // The flag is stored as 1 or 0, and this comparison uses the same encoding the
                    // Set method writes.
                    var newValue = value ? 1 : 0;
                    if (LogicElement.SettingValue != newValue)
                    {
                        SetProgramLiningSettingValue(value);

                        // нет считываения отдельных дочерних значений так как контрол сработает только для нулевой группы уставок
                        NotifyPropertyChanged("ProgramLiningSettingValue");
                    }
                }
            }

            public void SetProgramLiningSettingValue(bool value, int groupIndex = 0)
            {
                var newValue = value ? 1 : 0;
                var skip = (groupIndex == 0 && LogicElement.SettingValue == newValue) ||
                           (groupIndex > 0 &&
                            LogicElement.SettingValue_Param.GetValue(groupIndex) == newValue);
                if (skip)
                    return;

                _ownerForm.ChangeLogicElementSettingValue(LogicElement, newValue, groupIndex);
                // This notifies for any group, even though the getter shows only group 0. Called
                // from the property setter, the event is therefore raised twice.
                NotifyPropertyChanged("ProgramLiningSettingValue");
            }

            // Счетчик.
            public int CounterSettingValue
            {
                // The cast truncates toward zero, so a stored 2.7 reads as 2.
                get { return (int)LogicElement.SettingValue; }
                set
                {
                    // The int is widened to double, so a stored 2.7 compared with 2 counts as a
                    // change and is overwritten with 2.
                    if (LogicElement.SettingValue != value)
                    {
                        SetCounterSettingValue(value);

                        // нет считываения отдельных дочерних значений так как контрол сработает только для нулевой группы уставок
                        NotifyPropertyChanged(e => e.CounterSettingValue);
                    }
                }
            }

            /// <summary>
            /// Unlike the time settings, the counter value gets no rounding and no range check
            /// before it reaches the editor.
            /// </summary>
            public void SetCounterSettingValue(int value, int groupIndex = 0)
            {
                var skip = (groupIndex == 0 && LogicElement.SettingValue == value) ||
                           (groupIndex > 0 && LogicElement.SettingValue_Param.GetValue(groupIndex) == value);
                if (skip)
                    return;

                _ownerForm.ChangeLogicElementSettingValue(LogicElement, value, groupIndex);
            }

            // Длительность импульса монотонного элемента
            public double MonostableConstantSettingValue
            {
                get { return LogicElement.SettingValue; }
                set
                {
                    if (LogicElement.SettingValue != value)
                    {
                        SetMonostableConstantSettingValue(value);

                        // нет считываения отдельных дочерних значений так как контрол сработает только для нулевой группы уставок
                        NotifyPropertyChanged("MonostableConstantSettingValue");
                    }
                }
            }

            public void SetMonostableConstantSettingValue(double value, int groupIndex = 0)
            {
                var skip = (groupIndex == 0 && LogicElement.SettingValue == value) ||
                           (groupIndex > 0 && LogicElement.SettingValue_Param.GetValue(groupIndex) == value);
                if (skip)
                    return;

                // The same rounding as the delay setting, but with precision taken from the LE_TMO
                // limit step.
                var dtLimit = _ownerForm.CZGConfig.LZGConfig.LimitsList["LE_TMO"] as LzgLimitRange;
                int presicion = 4;
                if (dtLimit != null && dtLimit.Step < 1 && dtLimit.Step > 0)
                    presicion = Melrevio.UUtils.Utils.GetDoublePrecision(dtLimit.Step);
                value = Utils.DataParser.ParseDouble(value.ToString("F" + presicion));
                _ownerForm.ChangeLogicElementSettingValue(LogicElement, value, groupIndex);
            }

            // Защита, к которой привязан логический элемент
            public string ProtectName
            {
                get
                {
                    // An output element shows the functional block that contains it. That is the
                    // first entry in the editor's FunctionalBlocks whose LogicElements wrap this
                    // exact element, and the protect group name, a space and a newline are put in
                    // front when the block has a group.
                    if (LogicElement.Category == LogicElementCategory.OutputLogicElement)
                    {
                        var functionalBlock =
                            _ownerForm.FunctionalBlocks.FirstOrDefault(
                                fb => fb.LogicElements.Any(le => le.LogicElement == LogicElement));
                        if (functionalBlock != null)
                        {
                            string groupName = functionalBlock.Name;
                            if (functionalBlock.ProtectGroup != null)
                                groupName = functionalBlock.ProtectGroup.Name + " " + Environment.NewLine + groupName;

                            return groupName;
                        }
                    }
                    else
                    {
                        // Other elements prefer the linked protect over the linked protect group.
                        // With neither link, the getter falls through to an empty string.
                        if (LogicElement.LinkedProtect != null)
                            return LogicElement.LinkedProtect.Name;
                        if (LogicElement.LinkedProtectGroup != null)
                            return LogicElement.LinkedProtectGroup.Name;
                    }

                    return string.Empty;
                }
            }

            // Тип элемента задержки: срабатывание или возврат.
            public DelayType DTLogicElementType
            {
                get
                {
                    // Elements that are not Delay report Work, and the setter ignores them.
                    var dt = LogicElement as Delay;
                    return dt != null ? dt.DelayType : DelayType.Work;
                }
                set
                {
                    var dt = LogicElement as Delay;
                    if (dt != null)
                        _ownerForm.ChangeDTLogicElementType(dt, value);
                }
            }

            // Периодичность генератора импульсов в управляющих сигналах
            public string PulseGeneratorPeriodInSeconds
            {
                get
                {
                    // Elements that are not pulse generators show "0". A generator period is
                    // formatted with the precision derived from the LE_GEN_period step, with 4
                    // decimals as the fallback.
                    var pg = LogicElement as PulseGenerator;
                    if (pg == null)
                        return "0";

                    var periodLimit = _ownerForm.CZGConfig.LZGConfig.LimitsList["LE_GEN_period"] as LzgLimitRange;
                    int presicion = 4;
                    if (periodLimit != null && periodLimit.Step < 1 && periodLimit.Step > 0)
                        presicion = Melrevio.UUtils.Utils.GetDoublePrecision(periodLimit.Step);
                    return pg.PeriodInSeconds.ToString("F" + presicion);
                }
                set
                {
                    double periodValue;
                    // Text that does not parse is ignored, with no notification. A parsed value is
                    // always written to group 0.
                    if (Utils.DataParser.TryParseDouble(value, out periodValue))
                        _ownerForm.ChangePulseGeneratorPeriod(LogicElement as PulseGenerator, periodValue, 0);
                }
            }

            // Длительность импульса генератора импульсов в управляющих сигналах
            public string PulseGeneratorPulseWidthInSeconds
            {
                get
                {
                    var pg = LogicElement as PulseGenerator;
                    if (pg == null)
                        return "0";

                    // The same precision rule as the period, using the LE_GEN_length limit.
                    var pulseWidthLimit = _ownerForm.CZGConfig.LZGConfig.LimitsList["LE_GEN_length"] as LzgLimitRange;
                    int presicion = 4;
                    if (pulseWidthLimit != null && pulseWidthLimit.Step < 1 && pulseWidthLimit.Step > 0)
                        presicion = Melrevio.UUtils.Utils.GetDoublePrecision(pulseWidthLimit.Step);
                    return pg.PulseWidthInSeconds.ToString("F" + presicion);
                }
                set
                {
                    var chRom = LogicElement as PulseGenerator;
                    double pulseWidthValue;
                    // Unparsable text is ignored, and parsed values go to settings group 0 only.
                    if (Utils.DataParser.TryParseDouble(value, out pulseWidthValue))
                        _ownerForm.ChangePulseGeneratorPulseWidth(chRom, pulseWidthValue, 0);
                }
            }

            // Максимальное смещение уровней срабатывания
            public int ChRomNMax
            {
                get
                {
                    var chRom = LogicElement as ChRom;
                    // Elements that are not ChRom read 0 for each ChRom field.
                    return chRom?.NMax ?? 0;
                }
                set
                {
                    var chRom = LogicElement as ChRom;
                    // ChRom edits are always written to settings group 0 and raise no notification
                    // here.
                    _ownerForm.ChangeChRomNMax(chRom, value, 0);
                }
            }

            // Минимальное смещение уровней срабатывания
            public int ChRomNMin
            {
                get
                {
                    var chRom = LogicElement as ChRom;
                    return chRom?.NMin ?? 0;
                }
                set
                {
                    var chRom = LogicElement as ChRom;
                    _ownerForm.ChangeChRomNMin(chRom, value, 0);
                }
            }

            // Начальный шаг перемещения
            public int ChRomNStart
            {
                get
                {
                    var chRom = LogicElement as ChRom;
                    return chRom?.NStart ?? 0;
                }
                set
                {
                    var chRom = LogicElement as ChRom;
                    // Only ChRom elements reach the editor for this field.
                    if(chRom!=null)
                        _ownerForm.ChangeChRomNStart(chRom, value, 0);
                }
            }

            /// <summary>
            /// Read-only. It is 0 for elements that are not ChRom.
            /// </summary>
            public int ChRomDeadLevelCount
            {
                get
                {
                    var chRom = LogicElement as ChRom;
                    return chRom?.DeadLevelCount ?? 0;
                }
            }

            public string ChRomDeadLevels
            {
                get
                {
                    var chRom = LogicElement as ChRom;
                    // Elements that are not ChRom, and a null DeadLevels, both read as an empty
                    // string.
                    return chRom?.DeadLevels ?? "";
                }
                set
                {
                    var chRom = LogicElement as ChRom;
                    // A null value is turned into an empty string before the editor call, and the
                    // notification is raised even when the value did not change.
                    _ownerForm.ChangeChRomDeadLevels(chRom, value ?? string.Empty, 0);
                    NotifyPropertyChanged(e => e.ChRomDeadLevels);
                }
            }

            // Можно ли менять значение уставки
            public bool SettingChangeable
            {
                get { return LogicElement.SettingChangeable; }
                // Passed to the editor with no equality check and no notification.
                set { _ownerForm.ChangeSettingChangeable(LogicElement, value); }
            }

            // Видимо ли значение уставки
            public bool SettingVisible
            {
                get { return LogicElement.SettingVisible; }
                set { _ownerForm.ChangeSettingVisible(LogicElement, value); }
            }

            // описание
            public string DescRu
            {
                get { return LogicElement.Descriprion_Param.Ru; }
                // Each description language maps to one field of Descriprion_Param and has its own
                // editor call.
                set { _ownerForm.ChangeLeDescRu(LogicElement, value); }
            }

            public string DescEn
            {
                get { return LogicElement.Descriprion_Param.En; }
                set { _ownerForm.ChangeLeDescEn(LogicElement, value); }
            }

            public string DescEs
            {
                get { return LogicElement.Descriprion_Param.Es; }
                set { _ownerForm.ChangeLeDescEs(LogicElement, value); }
            }

            // Принадлежность
            public Belonging Belonging
            {
                get { return LogicElement.Belonging; }
                // Passed to the editor unchanged, with no notification.
                set { _ownerForm.ChangeBelonging(LogicElement, value); }
            }

            // Минимальное значение уставки
            public double MinSettingValue
            {
                get { return LogicElement.MinSettingValue; }
                set
                {
                    // Edits to the bounds do not go through LimitsList checks here, so any value
                    // the editor accepts is stored.
                    if (LogicElement.MinSettingValue != value)
                    {
                        _ownerForm.ChangeLogicElementMinSettingValue(LogicElement, value);
                        NotifyPropertyChanged(e => e.MinSettingValue);
                    }
                }
            }

            /// <summary>
            /// The tighter lower bound of the two. Example: MinSettingValue 5 and default 0 give 5,
            /// while MinSettingValue -3 and default 0 give 0.
            /// </summary>
            public double AllowableMinSettingValue => Math.Max(LogicElement.MinSettingValue, LogicElement.MinSettingValueDefault);

            // Максимальное значение уставки
            public double MaxSettingValue
            {
                get { return LogicElement.MaxSettingValue; }
                set
                {
                    if (LogicElement.MaxSettingValue != value)
                    {
                        _ownerForm.ChangeLogicElementMaxSettingValue(LogicElement, value);
                        NotifyPropertyChanged(e => e.MaxSettingValue);
                    }
                }
            }

            /// <summary>
            /// The tighter upper bound of the two. Example: MaxSettingValue 100 and default 80 give
            /// 80.
            /// </summary>
            public double AllowableMaxSettingValue => Math.Min(LogicElement.MaxSettingValue, LogicElement.MaxSettingValueDefault);

            // Включен в ЛАПНУ
            public bool EnableInLAPNU
            {
                get { return LogicElement.EnableInLAPNU; }
                set
                {
                    // Only a real change reaches the editor and raises the notification.
                    if (LogicElement.EnableInLAPNU != value)
                    {
                        _ownerForm.ChangeLogicElementEnableInLAPNUValue(LogicElement, value);
                        NotifyPropertyChanged(e => e.EnableInLAPNU);
                    }
                }
            }

            /// <summary>
            /// Both arguments are required, because every getter reads the element and every setter
            /// calls the owner.
            /// </summary>
            public LogicElementViewModel(LogicElementsEditor2 ownerForm, CzgLogicElement2 logicElement)
            {
                if (ownerForm == null) throw new ArgumentNullException("ownerForm");
                if (logicElement == null) throw new ArgumentNullException("logicElement");

                _ownerForm = ownerForm;

                LogicElement = logicElement;
            }


            #region INotifyPropertyChanged
            public event PropertyChangedEventHandler PropertyChanged;

            private void NotifyPropertyChanged(string propertyName)
            {
                // Copies the delegate to a local, so a handler that unsubscribes between the null
                // check and the call cannot cause a null invocation.
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }


            // Notify property changed using lambda methods
            private void NotifyPropertyChanged(Expression<Func<LogicElementViewModel, object>> expression)
            {
                // Passes the member name that StaticReflection extracts from the lambda to the
                // string overload above.
                NotifyPropertyChanged(StaticReflection.GetMemberName(this, expression));
            }

            #endregion

        }
        #endregion

        #region Nested type: DTLogicElementTypeViewModel

        /// <summary>
        /// A choice-list entry for delay types. Work and Return get localized titles, and any other
        /// DelayType value gets an empty title.
        /// </summary>
        private class DTLogicElementTypeViewModel
        {
            public DelayType Value { get; private set; }

            public string Title
            {
                get
                {
                    switch (Value)
                    {
                        case DelayType.Work:
                            return Resources.DTLogicElementTypeViewModel_Title_Срабатывание;
                        case DelayType.Return:
                            return Resources.DTLogicElementTypeViewModel_Title_Возврат;
                    }

                    return string.Empty;
                }
            }

            public DTLogicElementTypeViewModel(DelayType delayType)
            {
                Value = delayType;
            }
        }

        #endregion

        #region Nested type: DTLogicElementBelongingViewModel

        /// <summary>
        /// A choice-list entry for Belonging values, titled from the configured enum limit.
        /// </summary>
        private class DTLogicElementBelongingViewModel
        {
            public Belonging Value { get; private set; }
            public string Title { get; private set; }

            public DTLogicElementBelongingViewModel(Belonging value, LzgLimitEnumWithValue lzgLimitBelonging)
            {
                Value = value;
                // Uses the numeric Belonging value as an index into the limit's Values. The list
                // must therefore hold an entry at that position, in the same order as the enum, or
                // the lookup fails or picks the wrong name.
                Title = lzgLimitBelonging.Values[(int)Value].Name;
            }
        }

        #endregion

    }
}
