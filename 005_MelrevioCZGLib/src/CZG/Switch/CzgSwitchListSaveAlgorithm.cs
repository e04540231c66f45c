/*
 * Writes each switch back to its file section in the layout the switch loader reads: name, state,
 * four placeholder cells, then the Off and On tables. SaveElementData unpacks the element writer
 * and calls SaveSwitch, which derived savers extend. AlignParameters adds left alignment for the
 * first column on top of the base alignment.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Switch
{
	/// <summary>
	/// Алгоритм сохранения текущих данных объекта в файл КЗП.
	/// </summary>
	[Serializable]
	internal class CZGSwitchListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGSwitchList, CZGSwitch>
	{
		protected override void SaveElementData(IETALElementWriter elementWriter, CZGSwitch element)
		{
			if (element == null) throw new ArgumentNullException("element");

            var etalSaver = elementWriter.DocumentWriter;
			var componentName = elementWriter.SectionName;
			var elementKey = elementWriter.ElementKey;
            SaveSwitch(etalSaver, componentName, elementKey, element);
		}
        protected virtual void SaveSwitch(IETALWriter etalSaver, string componentName, string elementKey, CZGSwitch czgswitch)
        {
            etalSaver.WriteElementParameter(componentName, elementKey, 0, czgswitch.Name);
			etalSaver.WriteElementParameter(componentName, elementKey, 1, czgswitch.On);
			// Indices 2–5 are filled with "r" so that the tables start at index 6, where the
			// loader expects them.
			etalSaver.WriteElementParameter(componentName, elementKey, 2, "r");
			etalSaver.WriteElementParameter(componentName, elementKey, 3, "r");
			etalSaver.WriteElementParameter(componentName, elementKey, 4, "r");
			etalSaver.WriteElementParameter(componentName, elementKey, 5, "r");
			var index = 6;
			SaveSwitchTableInfo(etalSaver, elementKey, czgswitch, index, SwitchTableInfoType.Off);
			// Same step as in the loader: one count cell plus two cells per entry.
			index += ((czgswitch.SwitchTableOff.Count << 1) + 1);
			SaveSwitchTableInfo(etalSaver, elementKey, czgswitch, index, SwitchTableInfoType.On);
		}
		protected override void AlignParameters(IETALWriter etalSaver, string componentName)
		{
			base.AlignParameters(etalSaver, componentName);
			// выравнивание по левому краю наименования (первый параметр)
			etalSaver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
		}
		protected virtual void SaveSwitchTableInfo(IETALWriter etalSaver, string elementKey, CZGSwitch czgswitch, int startindex, SwitchTableInfoType type)
		{
			// The section name is taken from the switch's owning list, not from the componentName
			// given to SaveSwitch.
			var loadSectionName = czgswitch.Owner.ComponentName;
			CZGSwitchTable switchTable = null;
			switch (type)
			{
				case SwitchTableInfoType.Off:
					switchTable = czgswitch.SwitchTableOff;
					break;
				case SwitchTableInfoType.On:
					switchTable = czgswitch.SwitchTableOn;
					break;
			}
			// A type other than Off or On writes nothing, whereas the loader throws for it.
			if (switchTable == null) return;
			etalSaver.WriteElementParameter(loadSectionName, elementKey, startindex, switchTable.Count);
            for (int i = 0; i < switchTable.Count; i++)
			{
				var offset = i << 1;
				// This is the inverse of the load scaling: a value of 5 with a coefficient of 10
				// is written as 5 × 1000 / 10 = 500.
				etalSaver.WriteElementParameter(loadSectionName, elementKey, startindex + 1 + offset, switchTable[i].SwitchValue * 1e3 / czgswitch.TransformationKoeff);
				etalSaver.WriteElementParameter(loadSectionName, elementKey, startindex + 1 + offset + 1, switchTable[i].SwitchesCount);
			}
		}
   }
}
