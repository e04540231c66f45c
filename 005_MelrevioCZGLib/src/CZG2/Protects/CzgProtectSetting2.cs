/*
 * Represents one protect setting built from an LzgProtectSetting2. Its default, range, step,
 * nominal and visibility flags come from formulas run by ProtectParameterExpressionEvaluator,
 * while the value, range overrides, unit mode and description are stored in parameters. The value
 * is held twice, in the current UnitMode in Value_Param and as a per-unit copy in
 * NominalValue_Param, and the setters keep both in step by dividing or multiplying by Nominal.
 * Formulas are written in the LZG setting's own unit mode, so evaluated ranges and steps are
 * converted when the current mode differs. ChangeUnitMode switches the mode, recomputes the limits
 * and rebuilds the values from the per-unit copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.CZG;
using NLog;
using Melrevio.Common;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Protects
{
    /// <summary>
    /// Настройка защиты
    /// необходим как минимум один объект <see cref="CzgProtectSetting2"/> для того чтобы в схеме (часть объекта <see cref="_Protect"/>)
    /// выполнялись действия
    /// </summary>
    [Serializable]
    public class CzgProtectSetting2 : CzgProtectChildElement<CzgProtectSettingsList2>
    {
        /// <summary>
        /// Значение параметра
        /// </summary>
        public CZGParameter<double> Value_Param { get; set; }
        /// <summary>
        /// Град, В зависимости от <see cref="UnitMode"/> может иметь различный смысл (Не используется, для аварийных величин)
        /// </summary>
        public CZGParameter<double> NominalValue_Param { get; private set; }
        /// <summary>
        /// Минимальное значение
        /// </summary>
        public ICzgParameter<double> Minimum_Param { get; private set; }
        /// <summary>
        /// Максимальное значение
        /// </summary>
        public ICzgParameter<double> Maximum_Param { get; private set; }
        /// <summary>
        /// Минимальное значение(ном.) Трансфо-я (Не используется)
        /// </summary>
        public ICzgParameter<double> NominalMinimum_Param { get; private set; }
        /// <summary>
        /// Максимальное значение(ном.) Трансфо-я (не используется)
        /// </summary>
        public ICzgParameter<double> NominalMaximum_Param { get; private set; }
        /// <summary>
        /// When true, Minimum and Maximum come from the stored range parameters instead of the LZG
        /// formulas.
        /// </summary>
        public ICzgParameter<bool> DiapasonIsUnique_Param { get; private set; }
        public ICzgParameter<UnitMode> UnitMode_Param { get; private set; }
        public LangStringParameter Description_Param { get; private set; }
        public LzgProtectSetting2 LzgSetting { get; private set; }

        /// <summary>
        /// Возможные режимы
        /// </summary>
        public UnitMode AvailableUnitModes
        {
            get { return LzgSetting.AvailableUnitModes; }
        }

        /// <summary>
        /// В каком представлении должен быть <see cref="Value"/>
        /// <see cref="Value"/><remarks>Может его инициализировать</remarks>
        /// </summary>
        public UnitMode UnitMode
        {
            get { return GetCzgParameterValue(UnitMode_Param); }
            set { SetCzgParameterValue(UnitMode_Param, value); }
        }

        /// <summary>
        /// Единица измерения <see cref="Value"/>
        /// </summary>
        public LZGUnit Unit
        {
            get { return LzgSetting.Unit; }
        }

        public string UnitName
        {
            get
            {
                // Absolute mode shows the unit's Name; any other mode shows its NominalName.
                return (UnitMode == UnitMode.Absolute)
                    ? Unit.Name
                    : Unit.NominalName;
            }
        }

        /// <summary>
        /// Значение
        /// </summary>
        /// <remarks>Инициализируется <see cref="DefaultValue"/></remarks>
        public double Value
        {
            get { return GetCzgParameterValue(Value_Param); }
            set
            {
                // Both copies are written together. For example, in Absolute mode with Nominal 5,
                // setting 10 stores 10 and a per-unit value of 2.
                SetCzgParameterValue(Value_Param, value);
                SetCzgParameterValue(NominalValue_Param, ValueInNominal(value));
            }
        }

        /// <summary>
        /// Значение(ном.)
        /// </summary>
        /// <remarks>Инициализируется <see cref="Value"/></remarks>
        public double NominalValue
        {
            get { return GetCzgParameterValue(NominalValue_Param); }
            set { SetCzgParameterValue(NominalValue_Param, value); }
        }

        /// <summary>
        /// Значение <c>(value)</c> приводиться к допустимому значению при работе в интерфейсе
        /// Установка значения уставки (в интерфейсе)
        /// </summary>
        /// <param name="newValue"></param>
        public void SetValidValue(double newValue)
        {
            // Clamps to the current range: with Minimum 1 and Maximum 10, 12 becomes 10 and 0
            // becomes 1. Maximum is tested first.
            Value = newValue > Maximum
                ? Maximum
                : newValue < Minimum
                    ? Minimum
                    : newValue;
        }

        public void SetValidSettingValue(CzgProtectSetting2 setting)
        {
            // The range is copied only when the source overrides it. The value is then clamped to
            // this setting's range, which in that case is the copied one.
            if (setting.DiapasonIsUnique)
            {
                DiapasonIsUnique = true;
                Maximum = setting.Maximum;
                Minimum = setting.Minimum;
            }
            SetValidValue(setting.Value);
        }

        /// <summary>
        /// Значение <see cref="Value"/> в абсолютных единицах
        /// </summary>
        /// <remarks>Расчитывается по формуле: <c>(UnitMode == UnitMode.Absolute) ? Value : Value * Nominal</c></remarks>
        public double ValueInAbsolute
        {
            get { return (UnitMode == UnitMode.Absolute) ? Value : Value * Nominal; }
        }

        /// <summary>
        /// Turns a per-unit number into the current mode: it is returned as is in Nominal mode and
        /// multiplied by Nominal otherwise. EvaluateMinimum and EvaluateMaximum use it for the
        /// stored per-unit limits.
        /// </summary>
        public double CurrentValue(double nominalValue)
        {
            switch (UnitMode)
            {
                case UnitMode.Nominal:
                    return nominalValue;
                default:
                    return nominalValue * Nominal;
            }
        }

        /// <summary>
        /// Значение <see cref="Value"/> в абсолютных единицах для группы уставок
        /// </summary>
        /// <remarks>Расчитывается по формуле: <c>(UnitMode == UnitMode.Absolute) ? Value : Value * Nominal</c></remarks>
        public double ValueInAbsoluteSettingsGroup(int settingsGroup)
        {
            // Reads the value of the given settings group instead of the current Value.
            double val = Value_Param.GetValue(settingsGroup);
            return (UnitMode == UnitMode.Absolute) ? val : val * Nominal;
        }

        public double ValueInSetting(double value)
        {
            return (UnitMode == UnitMode.Absolute) ? value : value * Nominal;
        }

        public double ValueInNominal(double value)
        {
            // In Nominal mode the value already is per-unit, and a zero Nominal leaves the value
            // unchanged instead of dividing by zero. For example, in Absolute mode with Nominal 5,
            // 10 gives 2.
            return (UnitMode == UnitMode.Nominal || Nominal == 0.0d) ? value : value / Nominal;
        }

        /// <summary>
        /// Установка нового значения уставки
        /// </summary>
        /// <param name="valueIndex"></param>
        /// <param name="newValue"></param>
        public void SetNewValueParam(int valueIndex, double newValue)
        {
            // Writes one slot of the value and the matching slot of the per-unit copy, converted
            // by ValueInNominal.
            Value_Param.SetValue(valueIndex, newValue, true);
            NominalValue_Param.SetValue(valueIndex, ValueInNominal(newValue), true);
        }

        public void UpdateSettingValue()
        {
            // Rebuilds every value slot from the per-unit copy. In Absolute mode each slot is its
            // per-unit value times Nominal, so 2 with Nominal 5 gives 10. In other modes the
            // per-unit values are copied as they are.
            switch (UnitMode)
            {
                case UnitMode.Absolute:
                    Enumerable.Range(0, Value_Param.ValuesCount).Each(ind =>
                        Value_Param.SetValue(ind, NominalValue_Param.Values[ind] * Nominal, true));
                    break;
                default:
                    NominalValue_Param.Values.CopyTo(Value_Param.Values, 0);
                    break;
            }
        }

        public void CorrectNominalValuesCount()
        {
            // Makes the per-unit array as long as Value_Param and keeps the leading slots. When
            // the array grows, the new slots take the old first element, so [a, b] resized to 4
            // becomes [a, b, a, a]; shrinking keeps only the first slots.
            var hasCount = Value_Param.ValuesCount;
            var realCount = NominalValue_Param.Values.Count();
            if (realCount != hasCount)
            {
                var oldValues = NominalValue_Param.Values;
                NominalValue_Param.Values = new double[hasCount];
                oldValues.ToList().GetRange(0, Math.Min(realCount, hasCount)).CopyTo(NominalValue_Param.Values, 0);
                if(realCount < hasCount)
                    realCount.UpTo(hasCount - 1).Each(ind => { NominalValue_Param.Values[ind] = oldValues[0]; });
            }
        }

        /// <summary>
        /// Минимальное значение
        /// </summary>
        /// <remarks>Мин. значение не обновляется с изменением лимита</remarks>
        public double Minimum
        {
            // Reads through EvaluateMinimum. The setter writes the stored minimum and its per-unit
            // copy, which the getter uses only while DiapasonIsUnique is true.
            get { return EvaluateMinimum(null); }
            set
            {
                SetCzgParameterValue(Minimum_Param, value);
                SetCzgParameterValue(NominalMinimum_Param, ValueInNominal(value));
            }
        }

        /// <summary>
        /// Максимальное значение
        /// </summary>
        public double Maximum
        {
            // Reads through EvaluateMaximum; the setter mirrors Minimum's, for the maximum.
            get { return EvaluateMaximum(null); }
            set
            {
                SetCzgParameterValue(Maximum_Param, value);
                SetCzgParameterValue(NominalMaximum_Param, ValueInNominal(value));
            }
        }

        public double NominalMaximum
        {
            // Reads the stored per-unit maximum directly; EvaluateMaximum prefers this value
            // whenever it is nonzero.
            get { return NominalMaximum_Param.Value; }
            set { SetCzgParameterValue(NominalMaximum_Param, value); }
        }

        public double NominalMinimum
        {
            get { return NominalMinimum_Param.Value; }
            set { SetCzgParameterValue(NominalMinimum_Param, value); }
        }

        public double ValueStep
        {
            get { return EvaluateValueStep(null); }
        }

        public bool NeedToUseValueStep
        {
            get { return LzgSetting.NeedToUseValueStep; }
        }

        public double TransFormation
        {
            get { return EvaluateTransFormation(null); }
        }

        public bool DiapasonIsUnique
        {
            get { return GetCzgParameterValue(DiapasonIsUnique_Param); }
            set { SetCzgParameterValue(DiapasonIsUnique_Param, value); }
        }

        public double LimitMaximum(int precCount = -1)
        {
            double result = Maximum;
            // A negative precCount means Precision is used.
            var prec = (precCount >= 0) ? precCount : Precision;
            // If rounding to prec pushes the maximum above its value at FormatDoubleDigit digits,
            // one ValueStep is taken off. For example, maximum 2.46 with prec 1 and step 0.1
            // rounds to 2.5, which exceeds 2.46, so 2.36 is rounded instead, giving 2.4.
            result = (Math.Round(result, prec) > Math.Round(result, Features.FormatDoubleDigit))
                         ? Math.Round(result - ValueStep, prec)
                         : Math.Round(result, prec);
            return result;
        }

        public double LimitMinimum(int precCount = -1)
        {
            double result = Minimum;
            var prec = (precCount >= 0) ? precCount : Precision;
            // Compares magnitudes: if rounding shrinks the minimum's magnitude, one ValueStep is
            // added. For example, minimum 1.24 with prec 1 and step 0.1 rounds to 1.2, which is
            // smaller than 1.24, so 1.34 is rounded instead, giving 1.3.
            result = Math.Abs(Math.Round(result, prec)) < Math.Abs(Math.Round(result, Features.FormatDoubleDigit))
                         ? Math.Round(result + ValueStep, prec)
                         : Math.Round(result, prec);
            return result;
        }

        public double CorrectValue(double val, double min, double max, int precCount)
        {
            // The value is rounded to precCount but the bounds to Precision before clamping; a
            // value inside the range is returned only rounded.
            var corrVal = Math.Round(val, precCount);
            return (corrVal > max)
                       ? Math.Round(max, Precision)
                       : (corrVal < min)
                             ? Math.Round(min, Precision)
                             : corrVal;
        }

        /// <summary>
        /// The default value on initialization
        /// </summary>
        public double DefaultValue => EvaluateDefaultValue(null);

        /// <summary>
        /// The default diapason on initialization
        /// </summary>
        /// <remarks>Field <see cref="Minimum"/> init it</remarks>
        public double DefaultMinimum => EvaluateDefaultDiapason(null);
        /// <summary>
        /// The default diapason on initialization
        /// </summary>
        /// <remarks>Field <see cref="Maximum"/> init it</remarks>
        public double DefaultMaximum => EvaluateDefaultDiapason(null, true);

        /// <summary>
        /// В номинальных единицах
        /// Is <c>(computed)</c> in nominal
        /// </summary>
        public double Nominal => EvaluateNominal(null);

        /// <summary>
        /// Formula results are numbers, and any nonzero result means true; EditableForClient,
        /// IsApplySettingValue and Visible follow the same rule.
        /// </summary>
        public bool VisibleForClient => EvaluateVisibleForClient(null) != 0;

        public bool EditableForClient => EvaluateEditableForClient(null) != 0;

        /// <summary>
        /// Можно ли присваивать атрибут SettingValue параметру
        /// </summary>
        /// <param name="index"></param>
        /// <param name="settingsGroup"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public bool IsApplySettingValue(int index = 0, int settingsGroup = 0, double val = -1)
        {
            // The arguments go to the ApplySettingValue formula as slot index, settings group and
            // value.
            return EvaluatApplySettingValue(null, index, settingsGroup, val) != 0;
        }

        public int DisplayIndex => Protect.GetDisplayIndexOf(this);

        /// <summary>
        /// Visibility
        /// Видимость параметра в списке уставок (в т.ч. скрыты от пользователя)
        /// Должна быть видима хотя бы одна уставка в группе
        /// </summary>
        public bool Visible => EvaluateVisible(null) != 0;

        public string Description
        {
            get { return GetCzgParameterValue(Description_Param); }
            set { SetCzgParameterValue(Description_Param, value); }
        }

        public CzgProtectSetting2(CzgProtectSettingsList2 owner, LzgProtectSetting2 lzgSetting)
        {
            // Name and every parameter below depend on lzgSetting, so null is refused at once.
            if (lzgSetting == null) throw new ArgumentNullException("lzgSetting");
            Owner = owner;
            LzgSetting = lzgSetting;
            Name = lzgSetting.Name;

            // UnitMode_Param is created first because ValueInNominal, DefaultMinimum and
            // DefaultMaximum read UnitMode.
            UnitMode_Param = CreateCzgParameter(lzgSetting.UnitMode);
            Value_Param = CreateCzgParameter(DefaultValue);
            // The per-unit copy starts with the default converted to per-unit.
            NominalValue_Param = CreateCzgParameter(ValueInNominal(DefaultValue));
            Value_Param.DisableUniqueValues = lzgSetting.DisableUniqueValues;
            // The per-unit copy gets as many slots as the value parameter has once
            // DisableUniqueValues has been applied.
            NominalValue_Param.ValuesCount = Value_Param.ValuesCount;

            Maximum_Param = CreateCzgParameter(DefaultMaximum);
            Minimum_Param = CreateCzgParameter(DefaultMinimum);
            // Zero per-unit limits make EvaluateMinimum and EvaluateMaximum fall back to
            // Minimum_Param and Maximum_Param when the range is overridden.
            NominalMaximum_Param = CreateCzgParameter(0.0d);
            NominalMinimum_Param = CreateCzgParameter(0.0d);

            // Minimum and Maximum read DiapasonIsUnique, so they can be used only from here on;
            // the range above is therefore taken from DefaultMinimum and DefaultMaximum.
            DiapasonIsUnique_Param = CreateCzgParameter(false);
            Description_Param = CreateLangStringParameter("", "", "", null);
            #region Отладка
            // The descriptions are copied from the LZG setting into the new parameter.
            Description_Param.Ru = lzgSetting.Description_Param.Ru;
            Description_Param.En = lzgSetting.Description_Param.En;
            Description_Param.Es = lzgSetting.Description_Param.Es;
            #endregion
            // Takes the initial state as the unchanged baseline.
            AcceptChanges();
        }

        internal double EvaluateDefaultDiapason(ProtectParameterExpressionEvaluationContext evaluationContext, bool isMax = false)
        {
            // Range formulas are evaluated against the protect in the LZG setting's mode, and the
            // result is converted if the current mode differs. For example, a maximum of 60
            // defined as absolute, now shown per-unit with Nominal 100, becomes 0.6.
            double result = ProtectParameterExpressionEvaluator.EvaluateNumberExpression(isMax ? LzgSetting.Maximum.Formula : LzgSetting.Minimum.Formula, Protect, evaluationContext);
            if (LzgSetting.UnitMode != UnitMode)
                result = (UnitMode == UnitMode.Nominal && Nominal != 0.0d) ? result / Nominal : result * Nominal;
            return result;
        }

        internal double EvaluateMinimum(ProtectParameterExpressionEvaluationContext evaluationContext)
        {
            // With a range override, a nonzero stored per-unit minimum wins and is converted by
            // CurrentValue into the current mode; otherwise the stored Minimum_Param is used.
            // Without an override the formula is evaluated.
            return DiapasonIsUnique
                       ? NominalMinimum != 0.0d ? CurrentValue(NominalMinimum) : Minimum_Param.Value
                       : EvaluateDefaultDiapason(evaluationContext);
        }

        internal double EvaluateMaximum(ProtectParameterExpressionEvaluationContext evaluationContext)
        {
            // Same choice as EvaluateMinimum, made for the maximum.
            return DiapasonIsUnique
                       ? NominalMaximum != 0.0d ? CurrentValue(NominalMaximum) : Maximum_Param.Value
                       : EvaluateDefaultDiapason(evaluationContext, true);
        }

        internal double EvaluateDefaultValue(ProtectParameterExpressionEvaluationContext evaluationContext)
        {
            // The default formula is evaluated against Parent rather than Protect and is not
            // converted between unit modes.
            return ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgSetting.DefaultValue.Formula, Parent, evaluationContext);
        }

        internal double EvaluateDiapason(double value)
        {
            // Converts a number from the LZG setting's mode into the current one. Modes other than
            // Nominal and Absolute throw, and a zero Nominal leaves the value unchanged in Nominal
            // mode.
            if (LzgSetting.UnitMode != UnitMode)
            {
                switch (UnitMode)
                {
                    case UnitMode.Nominal:
                        if (Nominal != 0.0d) value /= Nominal;
                        break;
                    case UnitMode.Absolute:
                        value *= Nominal;
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            }
            return value;
        }

        internal double EvaluateValueStep(ProtectParameterExpressionEvaluationContext evaluationContext)
        {
            double result = ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgSetting.ValueStep.Formula, Protect, evaluationContext);
            if (LzgSetting.UnitMode != UnitMode)
            {
                // PowerOf
                var power = (Nominal >= 1.0d)
                                ? (int)Math.Floor(Math.Log10(Nominal))
                                : (int)Math.Ceiling(Math.Log10(Nominal));
                // The step is scaled by the power of ten of Nominal's magnitude, not by Nominal
                // itself: Nominal 5 gives 1, Nominal 100 gives 100, and Nominal 0.05 gives 0.1
                // (the ceiling of -1.3). So a step of 0.1 with Nominal 100 becomes 0.001 in
                // Nominal mode.
                var scaleFactor = Math.Pow(10.0d, power);
                switch (UnitMode)
                {
                    case UnitMode.Nominal:
                        if (Nominal != 0.0d) result /= scaleFactor;
                        break;
                    case UnitMode.Absolute:
                        result *= scaleFactor;
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            }
            // В любом случае макимальное значение шага 1
            return Math.Min(result, 1.0d);
        }

        internal double EvaluateNominal(ProtectParameterExpressionEvaluationContext evaluationContext)
        {
            var result = ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgSetting.Nominal.Formula, Parent, evaluationContext);
            return result;
        }

        internal double EvaluateVisibleForClient(ProtectParameterExpressionEvaluationContext evaluationContext)
        {
            var result = ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgSetting.VisibleForClient.Formula, Parent, evaluationContext);
            return result;
        }

        internal double EvaluateEditableForClient(ProtectParameterExpressionEvaluationContext evaluationContext)
        {
            var result = ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgSetting.EditableForClient.Formula, Parent, evaluationContext);
            return result;
        }

        internal double EvaluateVisible(ProtectParameterExpressionEvaluationContext evaluationContext)
        {
            var result = ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgSetting.Visible.Formula, Parent, evaluationContext);
            return result;
        }

        internal double EvaluateTransFormation(ProtectParameterExpressionEvaluationContext evaluationContext)
        {
            var result = ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgSetting.TransFormation.Formula, Parent, evaluationContext, 1.0d);
            return result;
        }

        internal double EvaluatApplySettingValue(ProtectParameterExpressionEvaluationContext evaluationContext, int index = 0, int settingsGroup = 0, double value = 0.0d)
        {
            // ApplySettingValue is the only formula here that receives the slot index, settings
            // group and value.
            var result = ProtectParameterExpressionEvaluator.EvaluateNumberExpression(LzgSetting.ApplySettingValue.Formula, Parent, evaluationContext, 1.0d, true, index, settingsGroup, value);
            return result;
        }

        /// <summary>
        /// Используется, т.к. формулировка для параметра шага и диапазона<br/>
        /// <c>value_step_uni</c> £ [0, 0.005],<br/>
        /// отличается от <c>value_u_diap</c> £ [0, 60]<br/>
        /// Отображаемость или колличество знаков после запятой
        /// </summary>
        public int Precision
        {
            get
            {
                // Digits come from the step. A step of 0.005 has floor(log10) of -3, so it needs 3
                // digits; a zero or negative step counts as -4, so 4 digits; a step of 10 or more
                // gives 0.
                double step = ValueStep;
                int precFromStep = step > 0.0d ? (int)Math.Floor(Math.Log10(step)) : -4;
                precFromStep = precFromStep > 0 ? 0 : -precFromStep;
                // Выравнить для числел вида 0,000000000000001
                int precFromMin = (int)Math.Floor(Math.Log10(Minimum));
                // The minimum adds its own digits the same way: a minimum of 0.0001 needs 4, while
                // a minimum of 60 gives 0.
                precFromMin = precFromMin > 0 ? 0 : -precFromMin;

                // The larger count wins, so step 0.005 with minimum 60 gives 3.
                return Math.Max(precFromStep, precFromMin);
            }
        }

        public void ApplyChanges()
        {
            // The value and its per-unit copy accept their changes, and the current range values
            // are copied into OldValues as the new baseline.
            Value_Param.AcceptChanges();
            NominalValue_Param.AcceptChanges();
            Minimum_Param.Values.CopyTo(Minimum_Param.OldValues, 0);
            Maximum_Param.Values.CopyTo(Maximum_Param.OldValues, 0);
        }

        /// <summary>
        /// Изменилось ли значение, при приближении к эпсилон
        /// проверка вынесена за пределы геттера
        /// </summary>
        /// <returns></returns>
        public bool IsChangedValue(double first, double second, double epsilon)
        {
            // Without a range override no difference counts. Otherwise values closer than epsilon
            // are equal, so 1.0 and 1.004 with epsilon 0.01 give false.
            if (!DiapasonIsUnique)
                return false;
            return Math.Abs(first - second) >= epsilon;
        }

        /// <summary>
        /// Выполняет смену единицы измерения 
        /// </summary>
        /// <param name="newValue">The new value.</param>
        public void ChangeUnitMode(UnitMode newValue)
        {
            // Assigning the current mode does nothing. The mode is set before the limits are
            // computed, so LimitMinimum and LimitMaximum evaluate in the new mode.
            if (UnitMode == newValue)
                return;
            UnitMode = newValue;
            // Only Absolute and Nominal are accepted; other modes throw ArgumentException.
            if (UnitMode != UnitMode.Absolute && UnitMode != UnitMode.Nominal)
                throw new ArgumentException("newValue");

            var min = LimitMinimum();
            var max = LimitMaximum();
            // The limits are written straight to the parameters, leaving the per-unit limits as
            // they were.
            SetCzgParameterValue(Minimum_Param, min);
            SetCzgParameterValue(Maximum_Param, max);
            // Values are rebuilt from the per-unit copy. The current value is then brought back
            // into range by at most one step, rounded to the current Precision.
            UpdateSettingValue();
            Value_Param.Value = CorrectValueStep(Value, min, max, Precision);
        }

        public double CorrectValueStep(double val, double min, double max, int precCount)
        {
            // Out-of-range values move by a single ValueStep instead of being clamped: with max
            // 10, step 0.1 and precCount 2, 10.05 becomes 9.95.
            var corrVal = Math.Round(val, precCount);
            return (corrVal > max)
                       ? corrVal - ValueStep
                       : (corrVal < min)
                             ? corrVal + ValueStep
                             : corrVal;
        }

        public override string GetPath()
        {
            // The path is the settings list's path plus this setting's Name.
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }
    }
}
