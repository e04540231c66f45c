/*
 * Writes the signalization settings of the receiver, the owner's transmitter and the owner's HF
 * protect into one fixed section, "DigitalProcessUnit_SignlizationParams", under element "0". It
 * uses positions 0 to 10, which the signalization load reads back. The section is not derived from
 * the component's ComponentName.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	internal class CzgDigitalSignalizationSaveAlgorithm : CzgComponentSaveAlgorithm<UPASK.UpaskReceiver>
	{
		const string key = "0";
		const String componentName = "DigitalProcessUnit_SignlizationParams";

		protected override void SaveComponentData(IETALSectionWriter componentWriter, UPASK.UpaskReceiver czgComponent)
		{
			IETALWriter etalWriter = componentWriter.DocumentWriter;
			var transmitter = czgComponent.Owner.UpaskDigitalSettings.Transmitter;
			var hfProtect = czgComponent.Owner.UpaskDigitalSettings.HfProtect;

			// The first four receiver values are written as int, and the load reads them back with
			// ReadElementParameterAsInt; SignalNoiseBlockingTime is narrowed to byte again on
			// load.
			etalWriter.WriteElementParameter(componentName, key, 0, (int)czgComponent.SecureSignStockWarningLevel);
			etalWriter.WriteElementParameter(componentName, key, 1, (int)czgComponent.WarningSignalNoiseLevel);
			etalWriter.WriteElementParameter(componentName, key, 2, (int)czgComponent.BlockSignalNoiseLevel);
			etalWriter.WriteElementParameter(componentName, key, 3, (int)czgComponent.SignalNoiseBlockingTime);
			etalWriter.WriteElementParameter(componentName, key, 4, czgComponent.IsBlocked);
			etalWriter.WriteElementParameter(componentName, key, 5, czgComponent.UnBlock);
			// Positions 6 and 7 are written without a cast, because the load reads them as
			// doubles.
			etalWriter.WriteElementParameter(componentName, key, 6, transmitter.AlarmSecureSignLevel);
			etalWriter.WriteElementParameter(componentName, key, 7, transmitter.FaultSecureSignalLevel);
			etalWriter.WriteElementParameter(componentName, key, 8, hfProtect.SecureSignStockWarningLevel);
			etalWriter.WriteElementParameter(componentName, key, 9, hfProtect.TimeManipulation);
			etalWriter.WriteElementParameter(componentName, key, 10, hfProtect.ProtectSignalWarning);
		}
	}
}
