/*
 * Checks switch resources in a CzgConfig2 against LZG limits: the total phase count, the logic
 * links per switch, the size of logic buffer 22, and that every phase has both its on and off IMOS
 * assigned. Each limit check is skipped when its limit is missing or is not a range.
 */
using System.Linq;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    class SwitchResourceVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czgConfig2 = czgConfig as CzgConfig2;
            if (czgConfig2 == null) return;

            //  максимальное количество выключателей

            if (czgConfig2.LZGConfig.LimitsList["SwitchResurs_1"] is LzgLimitRange limit1)
            {
                // Phases are summed over all switches, so two three-phase switches count as 6
                // against the maximum.
                var phases = czgConfig2.SwitchList.Sum(sw => sw.PhaseCount);
                if (phases > limit1.Max)
                    verificationResult.AddErrorMessage(string.Format(Properties.Resources.SwitchResourceVerificationRule_Verify_Error1, phases, limit1.Max));
            }

            //  логические связи для выключателя 

            if (czgConfig2.LZGConfig.LimitsList["SwitchResurs_3"] is LzgLimitRange limit3)
            {
                // Only the first switch over the limit is reported, even when several exceed it.
                var sw = czgConfig2.SwitchList.FirstOrDefault(swMax => (swMax.SwitchTableOn.Count + swMax.SwitchTableOff.Count) > limit3.Max);
                if (sw != null)
                    verificationResult.AddErrorMessage(string.Format(Properties.Resources.SwitchResourceVerificationRule_Verify_Error2, sw.Name, (sw.SwitchTableOn.Count + sw.SwitchTableOff.Count), limit3.Max));
            }

            //логические связи для выключателей

            if (czgConfig2.LZGConfig.ListLogicBuffers.Count > 22)
            {
                var logicBuffer = czgConfig2.LZGConfig.ListLogicBuffers[22]; // № h
                // Capacity is the first subbuffer size times 16, and each switch needs (on + off +
                // 4) entries per phase. A three-phase switch with 3 on links and 2 off links uses
                // (3 + 2 + 4) × 3 = 27, against 160 for a subbuffer size of 10.
                var maxBuffer = logicBuffer.Subbufers[0].Size << 4;
                var currentBuffer = czgConfig2.SwitchList
                    .Sum(sw => ((sw.SwitchTableOn.Count + sw.SwitchTableOff.Count + 4) * sw.PhaseCount));
                if (currentBuffer > maxBuffer)
                    verificationResult.AddErrorMessage(
                        string.Format(Properties.Resources.SwitchResourceVerificationRule_Verify_Error3, currentBuffer, maxBuffer));
            }

            foreach (var switchElement in czgConfig2.SwitchList)
            {
                // Each phase lacking either IMOS adds its own error naming the phase and its
                // switch.
                foreach (var switchPhase in switchElement.Phases)
                    if (switchPhase.OffImos == null || switchPhase.OnImos == null)
                        verificationResult.AddErrorMessage(string.Format(Properties.Resources.SwitchResourceVerificationRule_Verify_Error4, switchPhase.Name, switchElement.Name));
            }
        }
    }
}
