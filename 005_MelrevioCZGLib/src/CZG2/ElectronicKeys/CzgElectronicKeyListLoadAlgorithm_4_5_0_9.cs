/*
 * Loads each key as the base algorithm does, then reads named parameters from the resource for the
 * name and both descriptions, at their Ru indexes 0, 3 and 5.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.ElectronicKeys
{
    internal class CzgElectronicKeyListLoadAlgorithm_4_5_0_9 : 
        CzgElectronicKeyListLoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, ElectronicKey element)
        {
            // The base runs first, so the plain Ru/En strings are set before the resource read for
            // the same parameters.
            base.LoadElementData(elementReader, element);
            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.EKeyName_param);
            elementReader.ReadNamedParameterFromResource(3, string.Empty, element.DescPassive_Param);
            elementReader.ReadNamedParameterFromResource(5, string.Empty, element.DescActive_Param);
        }
    }
}
