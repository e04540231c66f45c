/*
 * Adds the custom-parameter flag from parameter 3 on top of the 4_5_0_3 fields.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgDspStatesLoadAlgorithm_4_5_0_5 : CzgDspStatesLoadAlgorithm_4_5_0_3
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgDspStateSignal element)
        {
            base.LoadElementData(elementReader, element);
            element.IsCustomParams = elementReader.ParameterAsBool(3);
            // Type (parameter 4) and Fixation (parameter 5) are read only when the flag is set.
            // Otherwise both keep the values the element already holds.
            if (element.IsCustomParams)
            {
                element.Type = elementReader.ParameterAsInt(4);
                element.Fixation = elementReader.ParameterAsBool(5);
            }
        }
    }
}
