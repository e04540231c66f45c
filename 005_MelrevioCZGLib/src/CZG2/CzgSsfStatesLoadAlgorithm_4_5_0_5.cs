/*
 * Extends the 4_5_0_3 state-signal load with custom parameters. Parameter 3 sets IsCustomParams,
 * and Type and Fixation are read from parameters 4 and 5 only when that flag is true; otherwise
 * they keep their prior values.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSsfStatesLoadAlgorithm_4_5_0_5 : CzgSsfStatesLoadAlgorithm_4_5_0_3
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgSSFStateSignal element)
        {
            base.LoadElementData(elementReader, element);
            element.IsCustomParams = elementReader.ParameterAsBool(3);
            if (element.IsCustomParams)
            {
                element.Type = elementReader.ParameterAsInt(4);
                element.Fixation = elementReader.ParameterAsBool(5);
            }
        }
    }
}
