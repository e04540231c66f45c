/*
 * Reloads a CPU sampled-values block so that each element's SVID is found by matching its SMV_ID
 * string rather than by position, keeping the rest of the inherited loading.
 */
using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZGFileIO;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksLoadAlgorithm_4_5_0_7 : CzgBlocksLoadAlgorithm_4_5_0_6
    {
        #region Переопределения CzgBlocksLoadAlgorithm_4_5_0_3

        protected override void LoadCpuSvBlockParams(IETALSectionReader section, CzgCpuSvBlock cpuSvBlock)
        {
            base.LoadCpuSvBlockParams(section, cpuSvBlock);

            // Drops the ASDUs the base call just added, so the list ends with one ASDU per element
            // of this layout. An unmatched string leaves SVID null.
            cpuSvBlock.Clear();
            foreach (var num in 1.UpTo(section.GetElementsCount()))
            {
                var elementReader = section.Element(num);
                var svBlockASDU = new CzgSvBlockASDU(cpuSvBlock);
                cpuSvBlock.AddASDU(svBlockASDU);
                svBlockASDU.SVID = cpuSvBlock.Owner.Owner.SmvBlockAddressIdentifiers.FirstOrDefault(e => e.SMV_ID == elementReader.ParameterAsString(1));
                svBlockASDU.CurrentMask = (ushort) elementReader.ParameterAsInt(2);
                svBlockASDU.VoltageMask = (ushort)elementReader.ParameterAsInt(3);
            }
        }

        #endregion
    }
}
