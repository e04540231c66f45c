/*
 * Saves only those SMV addresses that some ASDU of the configuration's SV sensor blocks still
 * uses, matched by exact MAC and ID strings. Saved entries are keyed by a running counter rather
 * than by the element's own key, so skipped entries leave no gaps in the numbering.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using System.Linq;
using System;

namespace Melrevio.CZGLib.CZG2.Blocks.SV
{
    class CzgSmvBlockAddressIdentifierSaveAlgorithm
        : CzgElementListComponentSaveAlgorithm<CzgSmvBlockAddressIdentifierList, CzgSmvBlockAddressIdentifier>
    {
        /// <summary>
        /// The counter starts at 1 and increases only when an entry is written, and it lives as
        /// long as this algorithm instance.
        /// </summary>
        int _index = 1;
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSmvBlockAddressIdentifier element)
        {
            CzgConfig2 czg = element.GetOwner<CzgConfig2>();
            if (czg == null) throw new NullReferenceException("czg");

            // попробуем отсеить не нужные записи.
            // проверим, есть ли адреса в блоках.
            var currentAsdUs = czg.BlockList.SVSensorBlocks.SelectMany(x => x.ASDUsOnOwnersAndReservs);
            // The match uses exact string ==, so an ASDU address that differs only in letter case
            // does not count as a use, and the entry is skipped.
            if (!currentAsdUs.Any(x => x.SVID != null && x.SVID.MAC_Address == element.MAC_Address && x.SVID.SMV_ID == element.SMV_ID)) return;

            IETALWriter writer = elementWriter.DocumentWriter;
            var sectionName = elementWriter.SectionName;
            // The MAC column is set to left alignment each time an entry is written.
            writer.SetElementParameterAlignment(elementWriter.SectionName, 0, ETALParameterAlignment.Left);
            writer.WriteElementParameter(sectionName, _index, 0, element.MAC_Address);
            writer.WriteElementParameter(sectionName, _index, 1, element.SMV_ID);
            _index++;
        }
    }
}
