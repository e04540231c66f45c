/*
 * Rebuilds the transmitter signal list. CreateElements appends one blank signal per stored
 * element, and LoadElementData turns each signal's stored one-based indexes into entries of the
 * owner's block list or matrix IMOS list. DefineComponentsRequiredForLoad requires both of those
 * at the ElementsCreated state, so the lists are populated before the indexes are looked up.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	internal class CzgDigitalTransmitterSignalListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<UpaskTransmitterSignalList, UpaskTransmitterSignal>
	{
		protected override void CreateElements(IETALSectionReader componentReader, UpaskTransmitterSignalList component)
		{
			componentReader.GetElementsCount().Times(() => component.Add(new UpaskTransmitterSignal()));
		}

		protected override void LoadElementData(IETALElementReader elementReader, UpaskTransmitterSignal element)
		{
			CzgConfig2 owner = element.GetOwner<CzgConfig2>();
			element.SignalName_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
			element.SignalName_Param.En = elementReader.ParameterAsString(1, string.Empty);
			// Position 2 is a one-based block index, with 0 meaning none: a stored 3 gives i = 2
			// and BlockList[2] when the list has more than two blocks. A 0, or any index past the
			// end, leaves LinkedBlock null.
			int i = elementReader.ParameterAsInt(2, 0) - 1;
			element.LinkedBlock = (owner.BlockList.Count > i && i >= 0) ? owner.BlockList[i] : null;
			element.BlockBitIndex = elementReader.ParameterAsInt(3, 0) - 1;
			element.InOut = elementReader.ParameterAsBool(5, true);
			element.Group = elementReader.ParameterAsInt(6, 0);
			element.Priority = elementReader.ParameterAsInt(7, 1);
			element.TrackingCmd = elementReader.ParameterAsBool(9, false);
			element.TransferDuration = elementReader.ParameterAsInt(8, 50);
			element.DigitalReceive = elementReader.ParameterAsBool(10, false);
			// Without a linked block, position 3 is read again as a one-based index into the
			// matrix IMOS list rather than a bit index, and BlockBitIndex is reset to 0; a stored
			// 1 gives ImosList[0].
			if (element.LinkedBlock == null)
			{
				element.BlockBitIndex = 0;
				int i1 = elementReader.ParameterAsInt(3, 0) - 1;
				element.LinkedImos = owner.Matrix.ImosList.Count > i1 && i1 >= 0 ? owner.Matrix.ImosList[i1] : null;
			}
		
			elementReader.ReadNamedParameterFromResource(0, string.Empty, element.SignalName_Param);
		}

		protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, CzgComponentLoadAlgorithmBase<UpaskTransmitterSignalList, CzgConfig2>.IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.ElementsCreated);
			required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.ElementsCreated);
		}
	}
}
