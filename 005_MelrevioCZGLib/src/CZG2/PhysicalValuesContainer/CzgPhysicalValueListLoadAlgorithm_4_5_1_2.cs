/*
 * Loads each element as the base algorithm does, then also reads position 5 as
 * ChangeOscillographyEnabled, defaulting to true when it is absent.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.PhysicalValuesContainer
{
    class CzgPhysicalValueListLoadAlgorithm_4_5_1_2 : CzgPhysicalValueListLoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgPhysicalValue element)
        {
            base.LoadElementData(elementReader, element);
            element.Value.ChangeOscillographyEnabled = elementReader.ParameterAsBool(5, true);
        }
    }
}
