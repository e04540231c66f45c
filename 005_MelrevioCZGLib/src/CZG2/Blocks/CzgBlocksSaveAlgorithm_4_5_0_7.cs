/*
 * Fills the CPU SV row hook that is empty in 4_5_0_2: each ASDU that has an SVID becomes one row
 * holding its MAC address, SMV identifier, current mask and voltage mask at parameters 0 to 3.
 */
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgBlocksSaveAlgorithm_4_5_0_7 : CzgBlocksSaveAlgorithm_4_5_0_6
    {
        protected override void SaveCpuSvBlock(IETALWriter czgSaver, string sectionName, CzgCpuSvBlock cpuSvBlock)
        {
            base.SaveCpuSvBlock(czgSaver, sectionName, cpuSvBlock);

            var count = 1; //Индекс начинается с 1
            foreach (var smvChannel in cpuSvBlock.ASDUs)
            {
                // ASDUs without SVID are skipped before count advances, so keys stay contiguous:
                // ASDUs A, B with no SVID, and C are written as rows 1 and 2.
                if (smvChannel.SVID == null)
                    continue;

                czgSaver.WriteElementParameter(sectionName, count, 0, smvChannel.SVID.MAC_Address);
                czgSaver.WriteElementParameter(sectionName, count, 1, smvChannel.SVID.SMV_ID);
                czgSaver.WriteElementParameter(sectionName, count, 2, (int)smvChannel.CurrentMask); //Маска аналоговых величин тока
                czgSaver.WriteElementParameter(sectionName, count, 3, (int)smvChannel.VoltageMask); //Маска аналоговых величин напряжения
                count++;
            }
        }
    }
}
