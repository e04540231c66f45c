using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Реализация алгоритма сохранения данных об описаниях протоколов Ethernet СЗГ версии 4.5.1.3
    /// </summary>
    internal class CzgEthernetProtocolListSaveAlgorithm_4_5_1_3 : CzgEthernetProtocolListSaveAlgorithm_4_5_1_2
    {
        /// <summary>
        /// For an IEC 104 protocol entry, the number of connected IEC 104 clients is appended after
        /// the parameters the base class writes.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgEthernetProtocol element)
        {
            base.SaveElementData(elementWriter, element);

            if (element.IsIec104)
            {
                // The client count goes in the slot right after the eight fixed slots, the
                // parameter-count slot and the additional parameters. For example, with 3 additional
                // parameters the count is written at index 12. The loader must read it from the same position.
                int count = element.AdditionalParameters.Count + 9;
                // The path is protocol, then its owner, then the configuration that owns that. So
                // an entry saved without both owners set would fail here.
                elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName, elementWriter.ElementKey, count,
                    element.Owner.Owner.Iec104ClientList.Count);
            }
        }
    }
}
