using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.PhysicalValuesContainer
{
    class CzgPhysicalValueListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgPhysicalValueList, CzgPhysicalValue>
    {
        /// <summary>
        /// Определяет необходимые для создания элементов компонента секции аттрибутов
        /// </summary>
        /// <param name="czgConfig">Класс конфигурации, содержащий в себе компоненты защит и блоков</param>
        /// <param name="required">Объект добавляющий требуемые секции</param>
        protected override void DefineComponentsRequiredForCreate(
            CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            // Для создания физических величин нужно, чтобы были созданы блоки ...
            // ... и защиты
            base.DefineComponentsRequiredForCreate(czgConfig, required);
            // SyncValues reads BlockList and ProtectList, so their elements must already exist.
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.ElementsCreated);
            required.ComponentWithState(czgConfig.ProtectList, CzgComponentLoadState.ElementsCreated);
        }

        protected override void CreateElements(IETALSectionReader componentReader, CzgPhysicalValueList component)
        {
            // Elements come from the config, not from the reader. File entries are matched to them
            // afterwards.
            component.Owner.PhysicalValueList.SyncValues();
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgPhysicalValue element)
        {
            // Only the oscillography flag at parameter 6 is loaded; the other parameters are fixed
            // by the model.
            element.Value.Oscillography = elementReader.ParameterAsBool(6, false);
        }
    }
}
