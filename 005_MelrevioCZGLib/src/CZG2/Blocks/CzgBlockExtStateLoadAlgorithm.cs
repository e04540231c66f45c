/*
 * Reads the block external state signal list from an ETAL section. The base algorithm first calls
 * CreateElements to add one empty signal for each stored element, then calls LoadElementData to
 * fill each signal. A signal is linked to a block of the owning CzgConfig2 by a stored block
 * number that counts from 1.
 */
#region Using Directives

using System;

using Syrotec.AltFXtension;

using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.ETAL;

#endregion

namespace Melrevio.CZGLib.CZG2.Blocks
{
	internal class CzgBlockExtStateLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgBlockExtStateSignalList,
	CzgBlockExtStateSignal>
	{
		protected override void CreateElements(IETALSectionReader componentReader, CzgBlockExtStateSignalList component)
		{
			// Adds blank signals so that their count matches the element count, before any element
			// data is read.
			componentReader.GetElementsCount().Times(() => component.Add(new CzgBlockExtStateSignal()));
		}

		protected override void LoadElementData(IETALElementReader elementReader, CzgBlockExtStateSignal element)
		{
			// The name is read before the block check, so a signal keeps its name even when the
			// block reference is rejected.
			element.Name = elementReader.ParameterAsString(0, string.Empty);
			// The stored number counts from 1, and 0 means no block. For example, a stored 3
			// selects BlockList[2], while a stored 0 or a missing value gives -1.
			var blockIndex = elementReader.ParameterAsInt(1, 0) - 1;
			var config = OwnerHelper.GetOwner<CzgConfig2>(element.Owner);

			// On an out-of-range index or a missing config, BlockType stays null, UseInLogic keeps
			// the true set by the constructor, and Visible stays false.
			if (config == null || (blockIndex < 0 || blockIndex >= config.BlockList.Count))
				return;

			element.BlockType = config.BlockList[blockIndex];
			element.UseInLogic = elementReader.ParameterAsBool(2, false);
			// A signal with an empty name is hidden.
			element.Visible = string.IsNullOrEmpty(element.Name) == false;
			elementReader.ReadNamedParameterFromResource(0, element.Name, element.Name_Param);
		}
	}
}
