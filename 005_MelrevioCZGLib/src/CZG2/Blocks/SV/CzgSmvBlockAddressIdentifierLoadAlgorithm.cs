using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks.SV
{
    /// <summary>
    /// Алгоритм загрузки МАС-адресов SVID.
    /// </summary>
    internal class CzgSmvBlockAddressIdentifierLoadAlgorithm :
        CzgElementListComponentLoadAlgorithm2
            <
            CzgSmvBlockAddressIdentifierList,
            CzgSmvBlockAddressIdentifier
        >
    {
        /// <summary>
        /// Создать МАС-адреса SVID.
        /// </summary>
        /// <param name="componentReader">Интерфейс ETAL с компонентом - списка МАС-адресов SVID.</param>
        /// <param name="component">Компонент - список МАС-адресов SVID.</param>
        protected override void CreateElements(IETALSectionReader componentReader,
            CzgSmvBlockAddressIdentifierList component)
        {
            // Clears the list first so that loading builds a list with exactly as many entries as
            // the section, with no leftover entries from before.
            component.Clear();

            componentReader.GetElementsCount().Times(() => component.Add());
        }

        /// <summary>
        /// Загрузить МАС-адреса SVID.
        /// </summary>
        /// <param name="elementReader">Интерфейс ETAL с элементом - МАС-адресом SVID.</param>
        /// <param name="element">Элемент - МАС-адрес SVID.</param>
        protected override void LoadElementData(IETALElementReader elementReader,
            CzgSmvBlockAddressIdentifier element)
        {
            // Parameter order in the element: index 0 holds the MAC address and index 1 holds the
            // SMV_ID.
            element.SMV_ID = elementReader.ParameterAsString(1);
            element.MAC_Address = elementReader.ParameterAsString(0);
        }
    }
}
