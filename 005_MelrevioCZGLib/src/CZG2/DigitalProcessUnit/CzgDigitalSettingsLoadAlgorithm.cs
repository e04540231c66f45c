/*
 * Reads the digital processing unit settings: five integers in slots 0 to 4 and a double in slot
 * 5, then a pair of slots for each signal starting at slot 7. Each pair links the signal either to
 * a block and bit or to an IMOS of the owner's matrix, and slot 6 is not read. The block list and
 * IMOS list are looked up as they stand when this runs, so any entry missing from them loads as an
 * unlinked signal.
 */
using System.Linq;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
    using System;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Syrotec.AltFXtension;


    /// <summary>
    /// Алгоритм загрузки параметров ДБЗШ из конфига
    /// </summary>
    internal class CzgDigitalSettingsLoadAlgorithm : CzgComponentLoadAlgorithm2<DigitalProcessSettings> {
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
        /// <param name="czgComponent">DigitalProcessSettings</param>
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, DigitalProcessSettings czgComponent)
        {
            // Загружаем параметры ДБЗШ.
            var componentName = czgComponent.ComponentName;
            czgComponent.StepRough = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0);
            czgComponent.SmoothRough = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 1, 0);
            czgComponent.FirstAdditionalRough = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 2, 0);
            czgComponent.TwoSmoothRough = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3, 0);
            czgComponent.TwoAdditionalRough = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 4, 0);
            czgComponent.PowerOutputBuild = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 5, 0);
            var imosList = czgComponent.Owner.Matrix.ImosList;


            var czgCfg = czgComponent.Owner;
            //связи сигналов выбранных пользователем с имоссами или блоками
            Enumerable.Range(0, czgComponent.SignalImoses_Param.Count).Each(index =>{
                // Each pair holds one-based numbers, with 0 meaning none. For signal 2 the slots
                // are 11 and 12, and stored values of 0 and 0 give blockIndex and blockBit of -1.
                var blockIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 7 + 2*index, 0) - 1;
                var blockBit = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 7 + 2*index + 1, 0) - 1;
                // An index outside the block list, including -1, links no block. The bit index is
                // clamped, so -1 becomes 0.
                czgComponent.SetCzgParameterValue(czgComponent.LinkedBlocks_Param[index], czgCfg.BlockList.Count > blockIndex && blockIndex >= 0 ? czgCfg.BlockList[blockIndex] : null);
                czgComponent.SetCzgParameterValue(czgComponent.BlockBitIndex_Param[index], Math.Max(blockBit, 0));
                // With no block linked, the second slot of the pair names an IMOS instead. A
                // stored 3 gives blockBit 2 and selects imosList[2], and the bit index is reset to
                // 0.
                if (czgComponent.LinkedBlocks_Param[index].Value == null)
                {
                    czgComponent.SetCzgParameterValue(czgComponent.BlockBitIndex_Param[index], 0);
                    czgComponent.SetCzgParameterValue(czgComponent.SignalImoses_Param[index], (imosList.Count > blockBit && blockBit >= 0) ? imosList[blockBit] : null);
                }
            });
        }

        #endregion
    }
}
