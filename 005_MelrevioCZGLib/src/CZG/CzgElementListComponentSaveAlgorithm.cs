using System;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Алгоритм записи данных компонента конфигурации, состоящего из списка однотипных элементов
    /// </summary>
    /// <typeparam name="TComponent">Тип компонента, состоящего из списка элементов</typeparam>
    /// <typeparam name="TElement">Тип элемента списка компонента</typeparam>
    abstract class CzgElementListComponentSaveAlgorithm<TComponent, TElement> : CzgComponentSaveAlgorithm<TComponent>
        where TComponent : ICzgElementListComponent 
        where TElement : ICzgElement
    {
        #region protected methods

        /// <summary>
        /// Сохранить данные элемент компонента
        /// </summary>
        /// <param name="elementWriter">Сохраняющий элемент компонента</param>
        /// <param name="element">Элемент компонента</param>
        protected abstract void SaveElementData(ETAL.IETALElementWriter elementWriter, TElement element);

        /// <summary>
        /// Получить ключ-имя элемента из секции компонента, которому принадлежит элемент
        /// </summary>
        /// <param name="element">Сохраняемый элемент</param>
        /// <returns>Ключ-имя элемента. По умолчанию ключ строится по индексу элемента + 1</returns>
        protected virtual string GetElementKey(TElement element)
        {
            // Must match the load algorithm's key: index 2 is saved as element "3".
            return (element.Index + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
        } 
        #endregion

        #region CzgComponentSaveAlgorithm overrides

        protected override void SaveComponentData(ETAL.IETALSectionWriter componentWriter, TComponent component)
        {
            // The section name doubles as the component name when aligning parameters.
            ETAL.IETALWriter saver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;
            // Alignment runs before any element is written.
            AlignParameters(saver, componentName);

            foreach (ICzgElement im in component.Elements)
            {
                TElement element = (TElement)im;
                // Elements are written in list order, each under its one-based key.
                SaveElementData(componentWriter.WriteElement(GetElementKey(element)), element);
            }
        }
        /// <summary>
        /// Выровнять список параметров в данном компоненте конфигурации
        /// </summary>
        /// <param name="saver">Сохраняющий данные конфигурации</param>
        /// <param name="componentName">Имя сохраняемого компонента</param>
        protected virtual void AlignParameters(ETAL.IETALWriter saver, string componentName)
        {
            //По умолчанию ничего не делаем
        } 
        #endregion
    }
}
