/*
 * Loads the signalization settings, which are split over three objects: the receiver passed in,
 * plus the transmitter and HF protect taken from the owner's UpaskDigitalSettings. Every read uses
 * the fixed section name "DigitalProcessUnit_SignlizationParams" and element "0"; the sectionName
 * argument is not used. The save algorithm writes the same eleven positions.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	internal class CzgDigitalSignalizationLoadAlgorithm : CzgComponentLoadAlgorithm2<UPASK.UpaskReceiver>
	{
		const string elementKey = "0";
		const String componentName = "DigitalProcessUnit_SignlizationParams";

		protected override void LoadComponentData(IETALReader czgLoader, string sectionName, UPASK.UpaskReceiver czgComponent)
		{
			var transmitter = czgComponent.Owner.UpaskDigitalSettings.Transmitter;
			var hfProtect = czgComponent.Owner.UpaskDigitalSettings.HfProtect;

			czgComponent.SecureSignStockWarningLevel = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 15);
			czgComponent.WarningSignalNoiseLevel = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 1, 10);
			czgComponent.BlockSignalNoiseLevel = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 2, 6);
			// The int is cast to byte without a range check, so only the low 8 bits are kept: a
			// stored 300 would load as 44.
			czgComponent.SignalNoiseBlockingTime = (byte)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3, 15);
			czgComponent.IsBlocked = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 4, true);
			czgComponent.UnBlock = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 5, 0);
			// Positions 6 and 7 are read as doubles, matching the double values the save writes.
			transmitter.AlarmSecureSignLevel = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 6, 30);
			transmitter.FaultSecureSignalLevel = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 7, 25);
			hfProtect.SecureSignStockWarningLevel = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 8, 10);
			hfProtect.TimeManipulation = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 9, 0);
			hfProtect.ProtectSignalWarning = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 10, false);
		}
	}
}
