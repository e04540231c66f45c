/*
 * Extends the switch loader by reading a resource-display flag from parameter 2 and four DT values
 * placed after both pressure tables.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Switch
{
    /// <summary>
	/// Переходная версия алгоритма загрузки переключателей
	/// </summary>
    internal class CzgSwitchListLoadAlgorithm_4_0_5_1 : CZGSwitchListLoadAlgorithm
    {
        protected override void LoadSwitch(IETALReader czgLoader, string componentName, string elementKey, CZGSwitch czgSwitch)
		{
			base.LoadSwitch(czgLoader, componentName, elementKey, czgSwitch);

			czgSwitch.ResourceCalculatingShowing = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 2, false);

            int loadingParameterIndex = 6; //смещение по наименованию и состоянию
			// Both tables are skipped, each taking one count cell plus two per entry; with 2 Off
			// and 1 On entries, DT1 sits at 14 and DT4 at 17.
			loadingParameterIndex += ((1 + czgSwitch.SwitchTableOff.Count * 2));
            loadingParameterIndex += ((1 + czgSwitch.SwitchTableOn.Count * 2));
			
            // Missing values default to 1500 for DT1 and 20 for the other three.
            czgSwitch.DT1 = czgLoader.ReadElementParameterAsInt(componentName, elementKey, loadingParameterIndex++, 1500);
			czgSwitch.DT2 = czgLoader.ReadElementParameterAsInt(componentName, elementKey, loadingParameterIndex++, 20);
			czgSwitch.DT3 = czgLoader.ReadElementParameterAsInt(componentName, elementKey, loadingParameterIndex++, 20);
            czgSwitch.DT4 = czgLoader.ReadElementParameterAsInt(componentName, elementKey, loadingParameterIndex, 20);
		}
    }
}
