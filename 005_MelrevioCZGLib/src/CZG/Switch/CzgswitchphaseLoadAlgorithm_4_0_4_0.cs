/*
 * After the base phase load, reads the four operation degree values from parameters 2–5, which the
 * base loader skips; missing values become 0.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Switch
{
	/// <summary>
	/// Алгоритм загрузки фаз выключателей.
	/// </summary>
    internal class CZGSwitchPhaseLoadAlgorithm_4_0_4_0 : CZGSwitchPhaseLoadAlgorithm
	{
		protected override void LoadSwitchPhase(IETALReader czgLoader, string componentName, string elementKey, CZGSwitchPhase switchPhase)
		{
			base.LoadSwitchPhase(czgLoader, componentName, elementKey, switchPhase);
			int currentIndex = 2;
            for (int i = 0; i < CZGSwitchPhase.OperationDegreesCount; i++)
            {
				// The index runs from 2 and steps once per degree, covering parameters 2 through
				// 5.
				double value = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, currentIndex, 0);
				switchPhase.SetOperationDegreeValue(i, value);
				currentIndex++;
            }
        }
    }
}
