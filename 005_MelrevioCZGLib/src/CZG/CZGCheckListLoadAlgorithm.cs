/*
 * Reads the Checks component into an existing check list, one named section per check type,
 * overwriting the defaults set by the list constructor.
 */
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
	class CZGCheckListLoadAlgorithm : CzgComponentLoadAlgorithm<CZGCheckList>
	{
		protected override void LoadComponentData(IETALReader czgLoader, string componentName, CZGCheckList component)
		{
			CZGCheckList czgCheckList = component;
			string sectionName = "All";
			// Slot 0 holds Enabled and ErrorCount is read from slot 2, with 0 when absent; slot 1
			// of this section is skipped because the saver writes a fixed marker there.
			czgCheckList[CZGCheckType.All].Enabled = czgLoader.ReadElementParameterAsBool(componentName, sectionName, 0, false);
			czgCheckList[CZGCheckType.All].ErrorCount = czgLoader.ReadElementParameterAsInt(componentName, sectionName, 2, 0);
			string czgCheckName1 = "LS_OUT";
			// LS_OUT, LS_PRC and VS_PRC carry only the Enabled flag in slot 0.
			czgCheckList[CZGCheckType.LS_OUT].Enabled = czgLoader.ReadElementParameterAsBool(componentName, czgCheckName1, 0, false);
			string czgCheckName2 = "LS_SIGN";
			czgCheckList[CZGCheckType.LS_SIGN].Enabled = czgLoader.ReadElementParameterAsBool(componentName, czgCheckName2, 0, false);
			// Period sits in slot 1 for the three timed checks; a missing value yields 0, not the
			// 1200-series default that the list constructor set.
			czgCheckList[CZGCheckType.LS_SIGN].Period = czgLoader.ReadElementParameterAsInt(componentName, czgCheckName2, 1, 0);
			string czgCheckName3 = "LS_PRC";
			czgCheckList[CZGCheckType.LS_PRC].Enabled = czgLoader.ReadElementParameterAsBool(componentName, czgCheckName3, 0, false);
			string czgCheckName4 = "VS_OUT";
			czgCheckList[CZGCheckType.VS_OUT].Enabled = czgLoader.ReadElementParameterAsBool(componentName, czgCheckName4, 0, false);
			czgCheckList[CZGCheckType.VS_OUT].Period = czgLoader.ReadElementParameterAsInt(componentName, czgCheckName4, 1, 0);
			string czgCheckName5 = "VS_SIGN";
			czgCheckList[CZGCheckType.VS_SIGN].Enabled = czgLoader.ReadElementParameterAsBool(componentName, czgCheckName5, 0, false);
			czgCheckList[CZGCheckType.VS_SIGN].Period = czgLoader.ReadElementParameterAsInt(componentName, czgCheckName5, 1, 0);
			string czgCheckName6 = "VS_PRC";
			czgCheckList[CZGCheckType.VS_PRC].Enabled = czgLoader.ReadElementParameterAsBool(componentName, czgCheckName6, 0, false);
		}
	}
}
