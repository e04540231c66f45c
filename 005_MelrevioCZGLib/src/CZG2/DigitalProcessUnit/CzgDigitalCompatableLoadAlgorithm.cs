/*
 * Copies the six compatibility settings of the digital processing unit from the configuration
 * reader into a DigitalProcessUnitCompatable. It reads slots 0 to 5 of element "0" under the
 * component's own name, not under the section name passed in. The slot layout must stay in step
 * with the matching save algorithm, which writes the same slots under the same name.
 */
namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit {
    using Melrevio.CZGLib.ETAL;

    /// <summary>
    /// Алгоритм загрузки параметров совместимости в ДБЗШ из конфига
    /// </summary>
    internal class CzgDigitalCompatableLoadAlgorithm : CzgComponentLoadAlgorithm2<DigitalProcessUnitCompatable> {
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
        /// <param name="czgComponent">DigitalProcessUnitCompatable</param>
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, DigitalProcessUnitCompatable czgComponent) {
            // Загружаем параметры совместимости.
            var componentName = czgComponent.ComponentName;
            // The raw integer is cast to the enum without a range check. Assigning RemoteDevice
            // also raises the remote-device change notification on the owner's digital settings.
            czgComponent.RemoteDevice = (DigitalProcessingData.RemoteDevice)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0);
            // The line number is stored zero-based and turned one-based here, so a stored 0 gives
            // LineAc 1; the save side subtracts 1 again.
            czgComponent.LineAc = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 1, 1) + 1;
            czgComponent.ExchangeProtocol = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 2, 0);
            czgComponent.TypeAc = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3, 0);
            czgComponent.StartDuration = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 4, 20);
            czgComponent.PulseAttenuation = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 5, 10);
        }

        #endregion
    }
}
