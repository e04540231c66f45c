/*
 * Writes the digital processing unit's values to element "0" of its section, at the same positions
 * the load algorithm reads, taking receiver and transmitter values from the owner's shared
 * UpaskDigitalSettings. Position 3 is never written. The oscillography settings are not taken from
 * the block: they come from the first matrix IMOS entry whose name equals Resources.ReservRZ, and
 * an "AI_1" part is added only when such an entry exists.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.UPASK;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	internal class CzgDigitalProcessSaveAlgorithm : CzgComponentSaveAlgorithm<DigitalProcessBlockParams>
	{
		const string key = "0";

		protected override void SaveComponentData(IETALSectionWriter componentWriter, DigitalProcessBlockParams czgComponent)
		{
			IETALWriter etalWriter = componentWriter.DocumentWriter;
			string componentName = czgComponent.ComponentName;

			const string oscillographyOnInputName = "AI_1";

			UpaskReceiver receiver = czgComponent.Owner.UpaskDigitalSettings.Receiver;
			UpaskTransmitter transmitter = czgComponent.Owner.UpaskDigitalSettings.Transmitter;
			etalWriter.WriteElementParameter(componentName, key, 0, receiver.CentralFreq);
			etalWriter.WriteElementParameter(componentName, key, 1, transmitter.CentralFreq);
			etalWriter.WriteElementParameter(componentName, key, 2, czgComponent.CentralFreq);
			etalWriter.WriteElementParameter(componentName, key, 4, czgComponent.TransferMethod);
			etalWriter.WriteElementParameter(componentName, key, 5, (int)czgComponent.LineType);
			// Converts the one-based DeviceNum back to the stored zero-based form: DeviceNum 3 is
			// written as 2, which the load turns back into 3.
			etalWriter.WriteElementParameter(componentName, key, 6, czgComponent.DeviceNum - 1);
			etalWriter.WriteElementParameter(componentName, key, 7, czgComponent.ReceiverTelemechanic);
			etalWriter.WriteElementParameter(componentName, key, 8, czgComponent.TransfTelemechanic);
			etalWriter.WriteElementParameter(componentName, key, 9, receiver.IsOn);
			etalWriter.WriteElementParameter(componentName, key, 10, receiver.DigitalTrans);
			etalWriter.WriteElementParameter(componentName, key, 11, receiver.ReactionDelayAllCommand);
			etalWriter.WriteElementParameter(componentName, key, 12, transmitter.IsOn);
			etalWriter.WriteElementParameter(componentName, key, 13, transmitter.DigitalReceive);
			etalWriter.WriteElementParameter(componentName, key, 14, transmitter.TrackingCmdWithoutLimit);
			etalWriter.WriteElementParameter(componentName, key, 15, transmitter.TrackingCommandTransferDuration);
			etalWriter.WriteElementParameter(componentName, key, 16, transmitter.TypePriority);
			etalWriter.WriteElementParameter(componentName, key, 17, transmitter.TransferDurationAllCommand);
			etalWriter.WriteElementParameter(componentName, key, 18, receiver.CommandCount);
			etalWriter.WriteElementParameter(componentName, key, 19, transmitter.CommandCount);
			etalWriter.WriteElementParameter(componentName, key, 20, transmitter.CommandMode);
			etalWriter.WriteElementParameter(componentName, key, 21, transmitter.DurationCommand);
			// FirstOrDefault returns the first entry with an exactly equal name, or null when the
			// matrix has none; in that case the AI_1 part is skipped.
			var reservRZ = czgComponent.Owner.Matrix.ImosList.FirstOrDefault(x => x.Name.Equals(Resources.ReservRZ));
			if (reservRZ != null)
			{
				// The AI_1 part is created in this component's section before the two writes that
				// address it by that name.
				etalWriter.NewComponentPart(componentName, oscillographyOnInputName);
				etalWriter.WriteElementParameter(componentName, oscillographyOnInputName, 0, reservRZ.Oscillography);
				etalWriter.WriteElementParameter(componentName, oscillographyOnInputName, 1, reservRZ.OscillographyControlSignalName);
			}
		}
	}
}
