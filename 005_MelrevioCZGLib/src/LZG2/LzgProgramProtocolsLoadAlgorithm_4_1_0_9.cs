/*
 * Runs the base program protocol load and then reads parameter 6 of each element as a named
 * resource into that protocol's Name_Display_Param. This replaces the display name that the base
 * load set from parameter 0.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgProgramProtocolsLoadAlgorithm_4_1_0_9 : LzgProgramProtocolsLoadAlgorithm
    {
        protected override void Load(ETAL.IETALReader lzgLoader, LzgProgramProtocolsList programProtocols)
        {
            base.Load(lzgLoader, programProtocols);

            string componentName = programProtocols.ComponentName;
            int count = lzgLoader.GetElementsCount(componentName);

            foreach (var i in Enumerable.Range(0, count))
            {
                // The element number is passed as a string, i + 1. Position i matches element i +
                // 1 only if the list held nothing before the base load.
                lzgLoader.ReadElementNamedParameterFromResource(
                    programProtocols.ComponentName,
                    (i + 1).ToString(),
                    6,
                    string.Empty,
                    programProtocols[i].Name_Display_Param);
            }
        }
    }
}
