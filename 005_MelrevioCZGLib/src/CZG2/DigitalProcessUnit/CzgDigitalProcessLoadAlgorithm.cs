/*
 * Reads the digital processing unit's section into the block itself and into the receiver and
 * transmitter held in the owner's UpaskDigitalSettings, so the values land in objects that other
 * components also use. Each value comes from element "0" by parameter position, with the last
 * argument given as its default. Position 3 is skipped, matching the save algorithm. A second
 * element, "AI_1", supplies the oscillography flag and the control signal name.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.UPASK;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	internal class CzgDigitalProcessLoadAlgorithm : CzgComponentLoadAlgorithm2<DigitalProcessBlockParams>
	{
		const string elementKey = "0";

		protected override void LoadComponentData(IETALReader czgLoader, string sectionName, DigitalProcessBlockParams czgComponent)
		{
			// The receiver and transmitter come from the owner, not from the block, so their
			// CentralFreq, IsOn and command settings loaded here are shared state; the
			// signalization load writes further fields into the same receiver.
			UpaskReceiver receiver = czgComponent.Owner.UpaskDigitalSettings.Receiver;
			UpaskTransmitter transmitter = czgComponent.Owner.UpaskDigitalSettings.Transmitter;
			receiver.CentralFreq = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 0, 500);
			transmitter.CentralFreq = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 1, 500);
			czgComponent.CentralFreq = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 2, 100);  
			czgComponent.TransferMethod = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 4, 0);
			czgComponent.LineType = (DigitalProcessingData.LineType)czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 5, 1);
			// The file stores a zero-based device number while the property is one-based: a stored
			// 0 becomes DeviceNum 1, and the default 1 becomes 2. The save subtracts 1 again.
			czgComponent.DeviceNum = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 6, 1) + 1;
			czgComponent.ReceiverTelemechanic = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 7, false);
			czgComponent.TransfTelemechanic = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 8, false);
			receiver.IsOn = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 9, false);
			receiver.DigitalTrans = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 10, false);
			receiver.ReactionDelayAllCommand = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 11, 50);
			transmitter.IsOn = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 12, false);
			transmitter.DigitalReceive = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 13, false);
			transmitter.TrackingCmdWithoutLimit = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 14, false);
			transmitter.TrackingCommandTransferDuration = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 15, 15);
			transmitter.TypePriority = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 16, 0);
			transmitter.TransferDurationAllCommand = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 17, 50);
			receiver.CommandCount = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 18, 0);
			transmitter.CommandCount = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 19, 0);
			transmitter.CommandMode = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 20, 0);
			transmitter.DurationCommand = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 21, 50);
			// If the save found no matrix entry named Resources.ReservRZ, it wrote no AI_1 part,
			// and these two reads fall back to false and an empty name.
			czgComponent.AnalogInputOsciilography = czgLoader.ReadElementParameterAsBool(sectionName, "AI_1", 0, false);
			czgComponent.AnalogInputControlSignalName = czgLoader.ReadElementParameterAsString(sectionName, "AI_1", 1, string.Empty);
		}
	}
}
