/*
 * Wraps a calculated measuring for display and sets the _double flag once, at construction, from
 * the static terminal's configuration version.
 */
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Arm4.View
{
    internal partial class CalculatedValueViewModel
    {
        public CalculatedValueViewModel(CalculatedMeasuring calculatedMeasuring)
            : base(calculatedMeasuring.RegistratratorEvent)
        {
            CalculatedMeasuring = calculatedMeasuring;
            // С версии 4.5.0.5 вычисляемые величины читаются из блока 140 (MemoryMap.CalcMeasures) по 8 байт (double).
            var config = MainViewModel.T200Static?.Config;
            _double = config != null && config.CzgVersion >= (CZGVersion)"4.5.0.5";
        }
    }
}
