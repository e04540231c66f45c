/*
 * One measured value in a registrator log, made of a language-dependent name, the calculated value
 * to record and its unit. Setting CalculatedValue to a calculated measuring also copies that
 * measuring's unit into Unit. Any other value, null included, leaves Unit as it was.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.CZG2.MeasurementLogger.Settings
{
    public class MeasurementSetting : CZGElement<MeasurementSettingList>
    {
        public const int MaxNameLength = 80;

        public LangStringParameter Name_Param { get; set; }

        public string Name
        {
            get => GetCzgParameterValue(Name_Param);
            set => SetCzgParameterValue(Name_Param, value);
        }

        public ICzgParameter<ICalculatedValue> CalculatedValue_Param { get; set; }

        public ICalculatedValue CalculatedValue
        {
            get => GetCzgParameterValue(CalculatedValue_Param);
            set
            {
                SetCzgParameterValue(CalculatedValue_Param, value);
                if (value is CalculatedMeasuring calculatedMeasuring)
                    Unit = calculatedMeasuring.MeasuringUnit;
            }
        }

        public ICzgParameter<LZGUnit> Unit_Param { get; set; }

        public LZGUnit Unit
        {
            get => GetCzgParameterValue(Unit_Param);
            set => SetCzgParameterValue(Unit_Param, value);
        }

        public MeasurementSetting()
        {
            Name_Param = CreateLangStringParameter("");
            CalculatedValue_Param = CreateCzgParameter<ICalculatedValue>(null);
            // Unit starts from the parameter's default value, while CalculatedValue starts as
            // null.
            Unit_Param = CreateCzgParameter<LZGUnit>();
        }
    }
}
