using System;
using System.Linq;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgProgramProtocolsLoadAlgorithm_4_1_1_2 : LzgProgramProtocolsLoadAlgorithm_4_1_0_9
    {
        protected override void Load(ETAL.IETALReader lzgLoader, LzgProgramProtocolsList programProtocols)
        {
            programProtocols.Clear();
            base.Load(lzgLoader, programProtocols);

            foreach (var i in Enumerable.Range(0, programProtocols.Count))
            {
                var eckItem = programProtocols[i];
                // Worked example: with InterfaceCount 2 and one additional parameter, the count
                // sits at 10 and the parameter at 11, so TypeBlock is read at 9 + 3 = 12. This
                // assumes one position per additional parameter.
                int offset = eckItem.InterfaceCount + eckItem.AdditionalParameters.Count;

                programProtocols[i].TypeBlock = lzgLoader.ReadElementParameterAsInt(
                    programProtocols.ComponentName, i + 1, 9 + offset, 1);
            }
         }
    }
}
