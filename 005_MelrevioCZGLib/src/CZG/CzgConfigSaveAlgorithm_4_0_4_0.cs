namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Алгоритм сохранения конфигурации версии 4.0.4.0
    /// </summary>
    [SupportedCZGVersions("4.0.4.0")]
    class CZGConfigSaveAlgorithm_4_0_4_0 : CZGConfigSaveAlgorithm_4_0_3_0
    {
        /// <summary>
        /// Only the switch phase and call writers change; the section order is inherited from
        /// 4.0.3.0.
        /// </summary>
        protected override CZGLib.CZG.Switch.CZGSwitchPhaseSaveAlgorithm GetSwitchPhaseListSaveAlgorithm()
        {
            return new CZGLib.CZG.Switch.CZGSwitchPhaseSaveAlgorithm_4_0_4_0();
        }

        protected override Protects.CZGCallIzmSaveAlgorithm GetCallIzmSaveAlgorithm()
        {
            return new CZGLib.CZG.Protects.CZGCallIzmSaveAlgorithm_4_0_4_0();
        }
    }
}
