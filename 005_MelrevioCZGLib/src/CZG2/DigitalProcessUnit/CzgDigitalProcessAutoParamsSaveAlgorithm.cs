namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit {
   using Melrevio.CZGLib.CZG;

    /// <summary>
    /// Алгоритм сохранения параметров автоконтроля ДБЗШ в конфиг
    /// </summary>
    internal class CzgDigitalProcessAutoParamsSaveAlgorithm : CzgComponentSaveAlgorithm<DigitalProcessBlockAutoParams> {
        #region Constants and Fields

        /// <summary>
        /// ключ для записи данных
        /// </summary>
        private const string key = "0";

        #endregion
        /// <summary>
        /// Метод сохранения данных компонента
        /// </summary>
        /// <param name="componentWriter">Секция для записи данных</param>
        /// <param name="czgComponent">DigitalProcessBlockAutoParams</param>
        protected override void SaveComponentData(ETAL.IETALSectionWriter componentWriter, DigitalProcessBlockAutoParams czgComponent) {
            // Writes to the section named by ComponentName, which is the same name the load side
            // reads.
            var czgSaver = componentWriter.DocumentWriter;
            var componentName = czgComponent.ComponentName;

            // The slot order 0 mode, 1 period, 2 threshold must match
            // CzgDigitalProcessAutoParamsLoadAlgorithm.
            czgSaver.WriteElementParameter(componentName, key, 0, czgComponent.AutoMode);
            czgSaver.WriteElementParameter(componentName, key, 1, czgComponent.AutoPeriod);
            czgSaver.WriteElementParameter(componentName, key, 2, czgComponent.AutoThresHold);
        }

    }
}
