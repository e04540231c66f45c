/*
 * Runs the base load first. It then makes a second pass in which the reader refills each function
 * name and each group name from resources. Element i is addressed by its 1-based number i + 1.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.CalcMeasuring
{
    internal class LZGCalcMeasuringFuncListLoadAlgorithm_4_1_0_9 : LZGCalcMeasuringFuncListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LZGCalcMeasuringFuncList calcMeas)
        {
            base.Load(lzgLoader, calcMeas);

            string calcMeasuringSecName = calcMeas.ComponentName;
            string funcGroupSecName = calcMeas.GroupSectionName;

            int count = lzgLoader.GetElementsCount(calcMeasuringSecName);

            for (int i = 0; i < count; i ++)
            {
                // calcMeas[i] lines up with element i + 1 only because the base pass added
                // functions in section order. Position 1 is where the base pass read the Russian
                // function name.
                lzgLoader.ReadElementNamedParameterFromResource(calcMeasuringSecName, i + 1, 1, string.Empty, (LZGLangStringParameter) calcMeas[i].funcName_Param);
            }

            count = lzgLoader.GetElementsCount(funcGroupSecName);

            for (int i = 0; i < count; i ++)
            {
                // For groups, position 0 is used, which matches where the base pass read the
                // Russian group name.
                lzgLoader.ReadElementNamedParameterFromResource(funcGroupSecName, i + 1, 0, string.Empty, calcMeas.FuncGroups[i].Name_Param);
            }

        }
    }
}
