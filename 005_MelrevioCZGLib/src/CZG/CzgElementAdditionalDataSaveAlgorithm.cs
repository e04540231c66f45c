namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Базовый алгоритм сохранения дополнительных данных элемента компонента конфигурации
    /// </summary>
    /// <typeparam name="ElementType">Тип элемента</typeparam>
    abstract class CZGElementAdditionalDataSaveAlgorithm<ElementType> : ICZGElementAdditionalDataSaveAlgorithm
        where ElementType : ICzgElement
    {
        /// <summary>
        /// Сохранить данные элемента списка
        /// </summary>
        /// <param name="saver">Сохраняющий данные</param>
        /// <param name="element">Сохраняемый элемент списка</param>
        protected abstract void Save(ETAL.IETALWriter saver, ElementType element); 

        /// <summary>
        /// Explicit implementation casts to ElementType; an element of another type throws
        /// InvalidCastException.
        /// </summary>
        void ICZGElementAdditionalDataSaveAlgorithm.Save(ETAL.IETALWriter saver, ICzgElement element)
        {
            Save(saver, (ElementType)element);
        }
    }
}
