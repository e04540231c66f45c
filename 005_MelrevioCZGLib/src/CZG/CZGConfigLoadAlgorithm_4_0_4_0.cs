using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.CZGLib.CZG
{
    [SupportedCZGVersions("4.0.4.0")]
    internal class CZGConfigLoadAlgorithm_4_0_4_0 : CZGConfigLoadAlgorithm_4_0_3_0
    {
        protected override CZGSwitchPhaseLoadAlgorithm GetSwitchPhaseLoadAlgorithm()
        {
            return new CZGSwitchPhaseLoadAlgorithm_4_0_4_0();
        }
         /// <summary>
         /// Overrides a factory declared in a base class, so the call-izm component it feeds is
         /// already registered there.
         /// </summary>
         protected override CZGCallIzmLoadAlgorithm GetCallIzmLoadAlgorithm()
         {
             return new CZGCallIzmLoadAlgorithm_4_0_4_0();
         }
    }
}
