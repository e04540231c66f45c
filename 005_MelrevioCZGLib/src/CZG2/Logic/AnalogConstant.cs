/*
 * Logic element with a single double setting, Value. The constructor creates it from its argument
 * (0.0 by default) and registers it as the element's only setting parameter, and the Value
 * property reads and writes through it.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    public class AnalogConstant : CzgLogicElement2
    {
        public CZGParameter<double> Value_Param { get; private set; }

        public double Value
        {
            get { return GetCzgParameterValue(Value_Param); }
            set { SetCzgParameterValue(Value_Param, value); }
        }

        public AnalogConstant(double value = 0.0)
            : base(LogicElementCategory.Element)
        {
            Value_Param = CreateCzgParameter(value);
            RegisterSettingParameter(Value_Param);
        }
    }
}
