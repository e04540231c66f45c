/*
 * Abstract base for indication measurings tied to a protection, adding only the Protect each
 * subclass resolves from its input or output.
 */
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    [System.Serializable]
    public abstract class IndicationProtectMeasuring : IndicationMeasuring
    {
        public abstract CzgProtect2 Protect { get; }

        protected IndicationProtectMeasuring(MeasuringType measuringType, object source)
            : base(measuringType, source)
        {

        }
    }
}
