/*
 * Writes the digital processing unit settings in the slot layout the matching load algorithm
 * reads: values in slots 0 to 5, nothing in slot 6, then two slots for each signal from slot 7
 * onward.
 */
namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit {
   using System.Linq;

   using Melrevio.CZGLib.CZG;
   using Syrotec.AltFXtension;

    /// <summary>
    /// Алгоритм сохранения параметров ДБЗШ в конфиг
    /// </summary>
    internal class CzgDigitalSettingsSaveAlgorithm : CzgComponentSaveAlgorithm<DigitalProcessSettings> {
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
        /// <param name="czgComponent">DigitalProcessSettings</param>
        protected override void SaveComponentData(ETAL.IETALSectionWriter componentWriter, DigitalProcessSettings czgComponent) {
            var czgSaver = componentWriter.DocumentWriter;
            var componentName = czgComponent.ComponentName;

            czgSaver.WriteElementParameter(componentName, key, 0, czgComponent.StepRough);
            czgSaver.WriteElementParameter(componentName, key, 1, czgComponent.SmoothRough);
            czgSaver.WriteElementParameter(componentName, key, 2, czgComponent.FirstAdditionalRough);
            czgSaver.WriteElementParameter(componentName, key, 3, czgComponent.TwoSmoothRough);
            czgSaver.WriteElementParameter(componentName, key, 4, czgComponent.TwoAdditionalRough);
            czgSaver.WriteElementParameter(componentName, key, 5, czgComponent.PowerOutputBuild);

            //связи сигналов выбранных пользователем с имоссами или блоками
            Enumerable.Range(0, czgComponent.SignalImoses_Param.Count).Each(index => {
                // The linked block is written as its one-based index. A missing parameter or block
                // gives 0, which the loader reads back as no block.
                czgSaver.WriteElementParameter(componentName, key, 7 + 2*index, czgComponent.LinkedBlocks_Param[index]?.Value?.Index + 1 ?? 0);
                // The bit index is written one-based, so bit 0 is stored as 1.
                czgSaver.WriteElementParameter(componentName, key, 7 + 2*index + 1, czgComponent.BlockBitIndex_Param[index]?.Value + 1 ?? 0);
                // When no block is linked, the second slot is written again with the IMOS index
                // plus 1, replacing the bit just written. For an IMOS at index 4 the slot holds 5,
                // which the loader turns back into imosList[4].
                if (czgComponent.LinkedBlocks_Param[index]?.Value == null)
                {
                    czgSaver.WriteElementParameter(componentName, key, 7 + 2 * index + 1, czgComponent.SignalImoses_Param[index]?.Value?.Index + 1 ?? 0);
                }
            });
        }

    }
}
