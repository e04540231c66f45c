/*
 * Reports an error when a CzgConfig2 contains the settlement cycle tested by
 * СontainsLapnuSettlementCycle, has its sync enabled, and has no slow logic outputs.
 */
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    class PresenceSlowLogicVerification : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var cfg = czgConfig as CzgConfig2;
            if (cfg != null && cfg.СontainsLapnuSettlementCycle() && cfg.SettlementCycle.SyncEnabled && !(cfg.SlowLogicOutputs.Count > 0))
            {
                verificationResult.AddErrorMessage(Resources.PresenceSlowLogicVerification_Verify_ErrorMessage); //Ошибка в конфигурации: Алгоритмы с блоком задержки не обнаружены! 
            }
        }
    }
}
