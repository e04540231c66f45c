/*
 * Loads the ASDU list of a CPU sampled-values block from its section, one ASDU per element. The
 * SVID is taken by 1-based position in the owning config's identifier list, and the current and
 * voltage masks come from parameters 5 and 9.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Алгоритм загрузки блоков из czg версии 4.3.0.4. -- 4.5.0.6
    /// </summary>
    internal class CzgBlocksLoadAlgorithm_4_5_0_4 : CzgBlocksLoadAlgorithm_4_5_0_3
    {
        #region Overrides of CzgBlocksLoadAlgorithm_4_3_0_2

        /// <summary>
        /// Чтение параметров СВ для ЦПУ.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="cpuSvBlock"></param>
        protected override void LoadSVCPUBlockParams(IETALSectionReader section, CzgSvBlock cpuSvBlock)
        {
            foreach (var num in 1.UpTo(section.GetElementsCount()))
            {
                IETALElementReader elementReader = section.Element(num);
                var asdu = new CzgSvBlockASDU(cpuSvBlock);
                cpuSvBlock.AddASDU(asdu);
                // Parameter 0 is stored 1-based: a value of 3 gives id 2 and picks the third
                // identifier, while 0 or a value past the list's end leaves SVID null.
                int id = elementReader.ParameterAsInt(0) - 1;
                asdu.SVID = cpuSvBlock.Owner.Owner.SmvBlockAddressIdentifiers.Count > id && id >= 0 ? cpuSvBlock.Owner.Owner.SmvBlockAddressIdentifiers[id] : null;
                asdu.CurrentMask = (ushort) elementReader.ParameterAsInt(5);
                asdu.VoltageMask = (ushort) elementReader.ParameterAsInt(9);
            }
        }

        #endregion
    }
}
