using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Switch
{
    /// <summary>
    /// Adds the Russian and English switch names on top of the base loading.
    /// </summary>
    internal class CzgSwitchListLoadAlgorithm_4_3_0_0 : CzgSwitchListLoadAlgorithm_4_0_5_1
    {
        /// <summary>
        /// Выполняет загрузку данных из ЧЗГ в выключатель.
        /// </summary>
        /// <param name="czgLoader">Интерфейс, обеспечивающий доступ к ETAL файлу.</param>
        /// <param name="componentName">Имя компонента, из которого производится загрузка данных.</param>
        /// <param name="elementKey">Ключ в компоненте, из которого производится загрузка данных.</param>
        /// <param name="czgSwitch">Выключатель для загрузки.</param>
        protected override void LoadSwitch(IETALReader czgLoader, string componentName, string elementKey, CZGSwitch czgSwitch)
        {
            base.LoadSwitch(czgLoader, componentName, elementKey, czgSwitch);
            // Column 0 holds the Russian name and column 3 the English name, the same columns the
            // saver uses.
            czgSwitch.Name_Param.Ru = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, string.Empty);
            czgSwitch.Name_Param.En = czgLoader.ReadElementParameterAsString(componentName, elementKey, 3, string.Empty);
        }
    }
}
