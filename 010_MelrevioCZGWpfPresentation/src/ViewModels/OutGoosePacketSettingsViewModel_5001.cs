/*
 * Reuses the 4507 outgoing GOOSE settings view model, only removing the inherited network
 * interface row from the property list when that row is present.
 */
using System;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	public class OutGoosePacketSettingsViewModel_5001 : OutGoosePacketSettingsViewModel_4507
	{
		public OutGoosePacketSettingsViewModel_5001(CzgConfig2 config)
			: base(config)
		{
			if (PropertyItems.Contains(_networkInterfacePropertyModel))
				PropertyItems.Remove(_networkInterfacePropertyModel);
		}
	}
}
