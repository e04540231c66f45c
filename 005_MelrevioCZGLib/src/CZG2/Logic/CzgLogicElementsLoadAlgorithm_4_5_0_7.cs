/*
 * After the inherited loading, reads the n setting positions again as key strings and passes each
 * to GetValueFromKey on the matching setting parameter, replacing the plain doubles read earlier.
 * For a ChRom, the dead-level key comes from fixed parameter 11.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgLogicElementsLoadAlgorithm_4_5_0_7 : CzgLogicElementsLoadAlgorithm_4_5_0_4
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgLogicElement2 element)
        {
            base.LoadElementData(elementReader, element);
            var pCount = elementReader.ParameterAsInt(6, 0);
            foreach (int i in Enumerable.Range(0, pCount))
            {
                // Needs at least n setting parameters; a ChRom gains them from the base pass's
                // SetSetting calls.
                CZGParameter<double> param = element.SettingValue_Params[i];
                var key = elementReader.ParameterAsString(7 + i, "");
                param.GetValueFromKey(key);
            }
            var chRom = element as ChRom;
            if (chRom != null)
            {
                var key = elementReader.ParameterAsString(11, "");
                chRom.DeadLevels_Param.GetValueFromKey(key);
            }

        }
    }
}
