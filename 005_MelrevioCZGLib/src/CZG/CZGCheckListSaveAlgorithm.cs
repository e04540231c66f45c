/*
 * Writes a check list into its component section as one named section per check type. The slot
 * indexes mirror those the load algorithm reads, so a change to a slot or a section name here
 * needs the same change there.
 */
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
  class CZGCheckListSaveAlgorithm : CzgComponentSaveAlgorithm<CZGCheckList>
  {
		protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGCheckList czgComponent)
		{
			IETALWriter etalSaver = componentWriter.DocumentWriter;
			string componentName = componentWriter.SectionName;
			CZGCheckList czgCheckList = czgComponent;
			// Keys are left-aligned for the whole Checks component before any values are written.
			etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);
			string SectionName = "All";
			etalSaver.WriteElementParameter(componentName, SectionName, 0,  czgCheckList[CZGCheckType.All].Enabled);
			// Slot 1 of the All section receives a fixed "r" string that the loader never reads
			// back, which is why ErrorCount lands in slot 2.
			etalSaver.WriteElementParameter(componentName, SectionName, 1, "r");
			etalSaver.WriteElementParameter(componentName, SectionName, 2, czgCheckList[CZGCheckType.All].ErrorCount);
			string czgCheckName1 = "LS_OUT";
			etalSaver.WriteElementParameter(componentName, czgCheckName1, 0, czgCheckList[CZGCheckType.LS_OUT].Enabled);
			string czgCheckName2 = "LS_SIGN";
			etalSaver.WriteElementParameter(componentName, czgCheckName2, 0, czgCheckList[CZGCheckType.LS_SIGN].Enabled);
			// Only LS_SIGN, VS_OUT and VS_SIGN persist a Period, in slot 1; the other checks store
			// just Enabled.
			etalSaver.WriteElementParameter(componentName, czgCheckName2, 1, czgCheckList[CZGCheckType.LS_SIGN].Period);
			string czgCheckName3 = "LS_PRC";
			etalSaver.WriteElementParameter(componentName, czgCheckName3, 0, czgCheckList[CZGCheckType.LS_PRC].Enabled);
			string czgCheckName4 = "VS_OUT";
			etalSaver.WriteElementParameter(componentName, czgCheckName4, 0, czgCheckList[CZGCheckType.VS_OUT].Enabled);
			etalSaver.WriteElementParameter(componentName, czgCheckName4, 1, czgCheckList[CZGCheckType.VS_OUT].Period);
			string czgCheckName5 = "VS_SIGN";
			etalSaver.WriteElementParameter(componentName, czgCheckName5, 0, czgCheckList[CZGCheckType.VS_SIGN].Enabled);
			etalSaver.WriteElementParameter(componentName, czgCheckName5, 1, czgCheckList[CZGCheckType.VS_SIGN].Period);
			string czgCheckName6 = "VS_PRC";
			etalSaver.WriteElementParameter(componentName, czgCheckName6, 0, czgCheckList[CZGCheckType.VS_PRC].Enabled);
		}
  }
}
