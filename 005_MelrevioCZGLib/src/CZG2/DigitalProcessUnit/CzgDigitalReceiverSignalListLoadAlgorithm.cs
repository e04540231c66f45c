/*
 * Rebuilds the receiver signal list in two passes. CreateElements first appends one new signal,
 * typed UPASKTypeBlock.Upask, for each stored element; LoadElementData then fills each signal from
 * its element's numbered parameters.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	internal class CzgDigitalReceiverSignalListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<UpaskReceiverSignalList, UpaskReceiverSignal>
	{
		protected override void CreateElements(IETALSectionReader componentReader, UpaskReceiverSignalList component)
		{
			componentReader.GetElementsCount().Times(() => component.Add(new UpaskReceiverSignal(UPASKTypeBlock.Upask)));
		}

		protected override void LoadElementData(IETALElementReader elementReader, UpaskReceiverSignal element)
		{
			element.SignalName_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
			element.SignalName_Param.En = elementReader.ParameterAsString(1, string.Empty);
			// The resource read for name slot 0 runs after the raw Ru and En strings are assigned
			// to the same parameter object, so whatever it sets takes effect last.
			elementReader.ReadNamedParameterFromResource(0, string.Empty, element.SignalName_Param);
			element.InOut = elementReader.ParameterAsBool(2, true);
			element.CommandNumForReassign = elementReader.ParameterAsInt(3, 0);
			element.ReactionDelay = elementReader.ParameterAsInt(4, 50);
			element.DigitalTransmission = elementReader.ParameterAsBool(5, false);
		}
	}
}
