namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Алгоритм сохранения конфигурации версии 4.0.5.1
    /// </summary>
    [SupportedCZGVersions("4.0.5.1")]
    class CzgConfigSaveAlgorithm_4_0_5_1 : CZGConfigSaveAlgorithm_4_0_5_0
    {
        protected override CZGLib.CZG.Switch.CZGSwitchListSaveAlgorithm GetSwitchListSaveAlgorithm()
        {
            return new CZGLib.CZG.Switch.CzgSwitchListSaveAlgorithm_4_0_5_1();
        }

        protected override CZGLib.CZG.Switch.CZGSwitchPhaseSaveAlgorithm GetSwitchPhaseListSaveAlgorithm()
        {
            return new CZGLib.CZG.Switch.CZGSwitchPhaseSaveAlgorithm_4_0_5_1();
        }
    }
}
