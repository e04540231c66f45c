/*
 * Saves the Ethernet protocol list while leaving out elements flagged IsWaveFultBlock. The written
 * element keys are numbered only over the elements that remain.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgEthernetProtocolListSaveAlgorithm_4_5_1_2 : CzgEthernetProtocolListSaveAlgorithm_4_5_0_3
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgEthernetProtocol element)
        {
            // Flagged elements write no data at all.
            if (element.IsWaveFultBlock)
                return;

            base.SaveElementData(elementWriter, element);
        }

        protected override string GetElementKey(CzgEthernetProtocol element)
        {
            // The key is the element's 1-based position among the unflagged elements, so keys stay
            // consecutive: for [A, W, B] with W flagged, A gets "1" and B gets "2".
            return (element.Owner.Where(x => !x.IsWaveFultBlock).ToList().IndexOf(element) + 1)
                .ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
