using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Реализует алгоритм сохранения КЗГ версии 4.5.1.0
    /// </summary>
    class CzgConfigSaveAlgorithm_4_5_1_0 : CzgConfigSaveAlgorithm_4_5_0_9
    {

        /// <summary>
        /// Возвращает алгоритм сохранения списка блоков
        /// </summary>
        /// <returns>Алгоритм сохранения</returns>
        protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new CzgBlocksSaveAlgorithm_4_5_1_0();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения выключателей управлении
        /// </summary>
        /// <returns>Алгоритм сохранения выключателей для управлении</returns>
        protected override CzgSwitchControlsSaveAlgorithm GetCzgSwitchControlsSaveAlgoritm()
        {
            return new CzgSwitchControlsSaveAlgorithm_4_5_1_0();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения программных настроек
        /// </summary>
        /// <returns>Алгоритм сохранения программных настроек</returns>
        protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
        {
            return new CzgSoftSettingsSaveAlgorithm_4_5_1_0();
        }
    }
}
