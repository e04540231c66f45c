/*
 * Loads a cabinet digital output element: after the base load, the localized name is read from
 * resource parameter 0 into the element's Name_Param, and when the output has a switch, the switch
 * name is read from parameter 10 into that switch's Name_Param.
 */
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgCabinetDigitalOutputListLoadAlgorithm_4_5_0_9 : CzgCabinetDigitalOutputListLoadAlgorithm4300
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgDigitalCabinetOutput element)
        {
            base.LoadElementData(elementReader, element);

            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.Name_Param);
            if(element.Switch != null)
            {
                elementReader.ReadNamedParameterFromResource(10, string.Empty, element.Switch.Name_Param);
            }
        }
    }
}
