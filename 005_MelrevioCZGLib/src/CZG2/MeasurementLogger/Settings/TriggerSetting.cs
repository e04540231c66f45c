/*
 * One trigger of a registrator log, configured either as a timer with a period or by an Imos
 * signal with a condition. Changing TriggerType resets the fields the new type does not use: Timer
 * clears Imos and restores the Front condition, and Imos resets Period to 1. A new trigger starts
 * as type Imos with no Imos, the Front condition and period 1.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.MeasurementLogger.Settings
{
    public class TriggerSetting : CZGElement<TriggerSettingList>
    {
        public const int MaxNameLength = 80;

        /// <summary>
        /// Bounds for Period; the Imos branch and the constructor both set 1, which is the minimum.
        /// </summary>
        public const int PeriodMinValue = 1;
        public const int PeriodMaxValue = 99999;

        public LangStringParameter Name_Param { get; set; }

        public string Name
        {
            get => GetCzgParameterValue(Name_Param);
            set => SetCzgParameterValue(Name_Param, value);
        }

        public ICzgParameter<MeasurementTriggerType> TriggerType_Param { get; set; }

        public MeasurementTriggerType TriggerType
        {
            get => GetCzgParameterValue(TriggerType_Param);
            set
            {
                SetCzgParameterValue(TriggerType_Param, value);
                // The new type is stored before this switch, so an undefined value is already
                // stored when the exception is thrown.
                switch (value)
                {
                    case MeasurementTriggerType.Timer:
                        // The cast to CzgImos2 makes the generic call take the parameter's type
                        // for the null value.
                        SetCzgParameterValue(Imos_Param, (CzgImos2)null);
                        SetCzgParameterValue(TriggerCondition_Param, MeasurementTriggerCondition.Front);
                        break;

                    case MeasurementTriggerType.Imos:
                        // Period is reset through its parameter directly, not through the Period
                        // property.
                        SetCzgParameterValue(Period_Param, 1u);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException(nameof(value), value, null);
                }
            }
        }

        public ICzgParameter<CzgImos2> Imos_Param { get; set; }

        public CzgImos2 Imos
        {
            get => GetCzgParameterValue(Imos_Param);
            set => SetCzgParameterValue(Imos_Param, value);
        }

        public ICzgParameter<MeasurementTriggerCondition> TriggerCondition_Param { get; set; }

        public MeasurementTriggerCondition TriggerCondition
        {
            get => GetCzgParameterValue(TriggerCondition_Param);
            set => SetCzgParameterValue(TriggerCondition_Param, value);
        }

        public ICzgParameter<uint> Period_Param { get; set; }

        public uint Period
        {
            get => GetCzgParameterValue(Period_Param);
            set => SetCzgParameterValue(Period_Param, value);
        }

        public TriggerSetting()
        {
            Name_Param = CreateLangStringParameter("");
            TriggerType_Param = CreateCzgParameter(MeasurementTriggerType.Imos);
            Imos_Param = CreateCzgParameter<CzgImos2>(null);
            TriggerCondition_Param = CreateCzgParameter(MeasurementTriggerCondition.Front);
            Period_Param = CreateCzgParameter<uint>(1u);
        }
    }
}
