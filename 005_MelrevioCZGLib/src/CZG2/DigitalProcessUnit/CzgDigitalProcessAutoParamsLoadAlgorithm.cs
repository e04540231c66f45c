namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit {
    using Melrevio.CZGLib.ETAL;

    /// <summary>
    /// Алгоритм загрузки параметров автоконтроля в ДБЗШ из конфига
    /// </summary>
    internal class CzgDigitalProcessAutoParamsLoadAlgorithm : CzgComponentLoadAlgorithm2<DigitalProcessBlockAutoParams> {
        #region Constants and Fields

        /// <summary>
        /// ключ для загрузки данных
        /// </summary>
        private const string elementKey = "0";

        #endregion

        #region Methods

        /// <summary>
        /// Метод загрузки данных компонента
        /// </summary>
        /// <param name="czgLoader">Загрзка</param>
        /// <param name="sectionName">параметры секции</param>
        /// <param name="czgComponent">DigitalProcessBlockAutoParams</param>
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, DigitalProcessBlockAutoParams czgComponent) {
            // Загружаем параметры автоконтроля.
            czgComponent.AutoMode = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 0, 0);
            // The defaults 0, 1 and 50 match the constructor defaults of
            // DigitalProcessBlockAutoParams, so a missing entry gives the same values as a new
            // component.
            czgComponent.AutoPeriod = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 1, 1);
            // Parameter slots 0 to 2 must stay in step with the save algorithm.
            czgComponent.AutoThresHold = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 2, 50);
        }

        #endregion
    }
}
