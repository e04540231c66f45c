/*
 * Extends the switch saver with the resource-display flag and the four DT values, in the layout
 * CzgSwitchListLoadAlgorithm_4_0_5_1 reads.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Switch
{
	/// <summary>
	/// Промежуточная версия алгоритма сохранения данных объекта в файл КЗП
	/// </summary>
    internal class CzgSwitchListSaveAlgorithm_4_0_5_1 : CZGSwitchListSaveAlgorithm
    {
        protected override void SaveSwitch(IETALWriter etalSaver, string componentName, string elementKey, CZGSwitch czgswitch)
        {
            // The base call must run first, because it writes a placeholder at index 2 that the
            // next line overwrites.
            base.SaveSwitch(etalSaver, componentName, elementKey, czgswitch);
			//[2] - флаг отображения ресурса...
            etalSaver.WriteElementParameter(componentName, elementKey, 2, czgswitch.ResourceCalculatingShowing);
            var nIndex = 6;
			nIndex += ((1 + czgswitch.SwitchTableOff.Count * 2));
			// The DT values start right after both tables; 2 Off entries and 1 On entry put DT1 at
			// 14.
			nIndex += ((1 + czgswitch.SwitchTableOn.Count * 2));
			etalSaver.WriteElementParameter(componentName, elementKey, nIndex++, czgswitch.DT1);
            etalSaver.WriteElementParameter(componentName, elementKey, nIndex++, czgswitch.DT2);
            etalSaver.WriteElementParameter(componentName, elementKey, nIndex++, czgswitch.DT3);
            etalSaver.WriteElementParameter(componentName, elementKey, nIndex,   czgswitch.DT4);
        }
    }
}
