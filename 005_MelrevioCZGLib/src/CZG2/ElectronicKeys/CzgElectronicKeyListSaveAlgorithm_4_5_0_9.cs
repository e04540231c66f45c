/*
 * Saves keys as the base does, then also writes the name and both descriptions to the resource at
 * indexes 0, 3 and 5, mirroring the matching load algorithm.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.ElectronicKeys
{
    internal class CzgElectronicKeyListSaveAlgorithm_4_5_0_9 : CzgElectronicKeyListSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, ElectronicKey element)
        {
            base.SaveElementData(elementWriter, element);
            elementWriter.WriteNamedParameterToResource(0, element.EKeyName_param);
            elementWriter.WriteNamedParameterToResource(3, element.DescPassive_Param);
            elementWriter.WriteNamedParameterToResource(5, element.DescActive_Param);
        }
    }
}
