/*
 * Builds switch objects from a CZG file section and fills each from its numbered element
 * parameters. CreateElements first adds one empty switch per element. LoadElementData then hands
 * each element to LoadSwitch, which reads the name and on/off state and then two pressure tables
 * laid out back to back. Derived loaders extend LoadSwitch or LoadSwitchTableInfo, and the load
 * step waits until the switch phase list is loaded.
 */
using System;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZGFileIO;

namespace Melrevio.CZGLib.CZG.Switch
{
	internal class CZGSwitchListLoadAlgorithm : CzgElementListComponentLoadAlgorithmBase<CZGSwitchList, CZGSwitch, CzgConfigBase>
	{
		protected override void CreateElements(IETALReader czgLoader, string componentName, CZGSwitchList component)
		{
			if (czgLoader == null) throw new ArgumentNullException("czgLoader");
			if (component == null) throw new ArgumentNullException("component");

			var czgSwitchList = component;
			// One blank switch is added per element in the section; their data is filled in later
			// by LoadElementData.
			czgLoader.GetElementsCount(componentName).Times(() => czgSwitchList.Add(new CZGSwitch(czgSwitchList)));
		}
		protected sealed override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGSwitch element)
		{
			LoadSwitch(czgLoader, componentName, elementKey, element);
		}
		protected virtual void LoadSwitch(IETALReader czgLoader, string componentName, string elementKey, CZGSwitch czgSwitch)
		{
			// Собственно переключатель
			czgSwitch.Name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, String.Empty);
			czgSwitch.On = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 1, true);
			// Parameters 2–5 are not read here; the Off table starts at index 6.
			int loadingParameterIndex = 6;
			//Выключенное состояние
			LoadSwitchTableInfo(czgLoader, componentName, elementKey, loadingParameterIndex, czgSwitch, SwitchTableInfoType.Off);
			// Each table takes one count cell plus two cells per entry, so an Off table of 2
			// entries uses indices 6–10 and the On table starts at 11.
			loadingParameterIndex += (czgSwitch.SwitchTableOff.Count << 1) + 1;
			//Включенное состояние
			LoadSwitchTableInfo(czgLoader, componentName, elementKey, loadingParameterIndex, czgSwitch, SwitchTableInfoType.On);
		}

		protected virtual void LoadSwitchTableInfo(IETALReader czgLoader, string componentName, string elementKey, int startIndex, CZGSwitch czgSwitch, SwitchTableInfoType type)
		{
			CZGSwitchTable switchTable;
			switch (type)
			{
				case SwitchTableInfoType.On:
					switchTable = czgSwitch.SwitchTableOn;
					break;
				case SwitchTableInfoType.Off:
					switchTable = czgSwitch.SwitchTableOff;
					break;
				default:
					throw new InvalidOperationException();
			}
			switchTable.Clear();
			// Table layout: the count sits at startIndex, followed by pairs of (value, switches
			// count); a missing count reads as 0 and leaves the table empty.
			var switchTableLength = czgLoader.ReadElementParameterAsInt(componentName, elementKey, startIndex, 0);
			for (int i = 0; i < switchTableLength; i++)
			{
				int offset = i << 1;
				var switchValue = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, startIndex + 1 + offset, 0.0);
				// The stored value is multiplied by the switch's transformation coefficient and
				// divided by 1000: with 500 stored and a coefficient of 10, the table gets 5.
				switchValue = switchValue * czgSwitch.TransformationKoeff / 1000;
				var switchesCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, startIndex + 1 + offset + 1, 0);
				switchTable.Add(new SwitchTableInfo(switchValue, switchesCount));
			}
		}
		protected override void DefineComponentsRequiredForLoad(CzgConfigBase czgConfig, IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			required.ComponentWithState(czgConfig.SwitchPhaseList, CzgComponentLoadState.Loaded);
		}
	}
}
