/*
 * Writes the six compatibility settings of a DigitalProcessUnitCompatable into slots 0 to 5 of
 * element "0" under the component name, in the layout the matching load algorithm reads back.
 */
namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
    using Melrevio.CZGLib.CZG;

    /// <summary>
    /// Алгоритм сохранения параметров совместимости в блоке ДБЗШ
    /// </summary>
    internal class CzgDigitalCompatableSaveAlgorithm : CzgComponentSaveAlgorithm<DigitalProcessUnitCompatable>
    {
        #region Constants and Fields

        /// <summary>
        /// ключ для записи данных
        /// </summary>
        private const string key = "0";

        #endregion

        #region Methods

        /// <summary>
        /// Метод сохранения данных компонента
        /// </summary>
        /// <param name="componentWriter">Секция для записи данных</param>
        /// <param name="czgComponent">DigitalProcessUnitCompatable</param>
        protected override void SaveComponentData(ETAL.IETALSectionWriter componentWriter, DigitalProcessUnitCompatable czgComponent)
        {
            // Writes go through the section's document writer and are addressed by component name,
            // the same name the loader reads from.
            var czgSaver = componentWriter.DocumentWriter;
            var componentName = czgComponent.ComponentName;

            // The enum is stored as its underlying integer, which the load side casts back.
            czgSaver.WriteElementParameter(componentName, key, 0, (int)czgComponent.RemoteDevice);
            // The line is stored zero-based and the loader adds 1 back, so LineAc 1 is written as
            // 0.
            czgSaver.WriteElementParameter(componentName, key, 1, czgComponent.LineAc - 1);
            czgSaver.WriteElementParameter(componentName, key, 2, czgComponent.ExchangeProtocol);
            czgSaver.WriteElementParameter(componentName, key, 3, czgComponent.TypeAc);
            czgSaver.WriteElementParameter(componentName, key, 4, czgComponent.StartDuration);
            czgSaver.WriteElementParameter(componentName, key, 5, czgComponent.PulseAttenuation);
        }

        #endregion
    }
}
