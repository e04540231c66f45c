using System;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Базовый класс алгоритма загрузки данных из конфигурации для компонентов конфигурации, состоящего из списка элементов.
    /// </summary>
    /// <typeparam name="TComponent">Тип компонента, данные которого загружает алгоритм</typeparam>
    /// <typeparam name="TElement">Тип элемента компонента</typeparam>
    /// <typeparam name="TConfig">Тип конфигурации</typeparam>
    abstract class CzgElementListComponentLoadAlgorithmBase<TComponent, TElement, TConfig> : CzgComponentLoadAlgorithmBase<TComponent, TConfig>, ICzgElementListComponentLoadAlgorithm
        where TComponent : ICzgElementListComponent
        where TElement : ICzgElement
        where TConfig : ICzgConfig
    {
        /// <summary>
        /// Создать элементы списка компонента
        /// </summary>
        /// <param name="czgLoader">Загружающий данные из конфигурации</param>
        /// <param name="componentName">Имя создаваемого компонента</param>
        /// <param name="component">Создаваемый компонент</param>
        /// <remarks>
        /// Метод создает и добавляет элементы в список элеменов компонента <paramref name="component"/>. Все элементы должны иметь тип <typeparamref name="TElement"/>
        /// </remarks>
        protected abstract void CreateElements(ETAL.IETALReader czgLoader, string componentName, TComponent component);

        /// <summary>
        /// Загрузить данные элемента списка
        /// </summary>
        /// <param name="czgLoader">Загружающий данные из конфигурации</param>
        /// <param name="componentName">Имя компонента, к которому принадлежит элемент списка</param>
        /// <param name="elementKey">Ключ-имя элемента в секции компонента</param>
        /// <param name="element">Загружаемый элемент</param>
        protected abstract void LoadElementData(ETAL.IETALReader czgLoader, string componentName, string elementKey, TElement element);

        #region CzgComponentLoadAlgorithmBase overrides
        
        /// <summary>
        /// Загрузить параметры компонента конфигурации
        /// </summary>
        /// <param name="czgLoader">Загружающий данные из конфигурации</param>
        /// <param name="componentName">Имя загружаемого компонента</param>
        /// <param name="component">Загружаемый компонент</param>
        protected sealed override void LoadComponentData(ETAL.IETALReader czgLoader, string componentName, TComponent component)
        {
            // Elements must exist before data is read, because loading walks component.Elements
            // and uses each index as the key.
            CreateElements(czgLoader, componentName, component);
            // The componentName argument is used, as in LoadElements.
            LoadElementsFromBaseComponent(czgLoader, componentName, component);
            LoadElementsFromAdditionalComponents(czgLoader, component);
            // Corrections run only after the base and additional sections are read, so they see
            // fully loaded elements.
            CorrectElements(component);
        }

        /// <summary>
        /// Загрузить данные элементов из секции загрузки компонента  <paramref name="component"/>
        /// </summary>
        /// <param name="czgLoader">Загружающий данные из конфигурации</param>
        /// <param name="componentName">Имя компонента, которому принадлежат элементы</param>
        /// <param name="component">Загружаемый компонент конфигурации</param>
        private void LoadElementsFromBaseComponent(ETAL.IETALReader czgLoader, string componentName, TComponent component)
        {
            // Every element must be a TElement, or the cast throws.
            foreach (ICzgElement ie in component.Elements)
            {
                TElement element = (TElement)ie;
                LoadElementData(czgLoader, componentName, GetElementKey(element), element);
            }
        }

        /// <summary>
        /// Получить ключ-имя элемента из секции компонента, которому принадлежит элемент
        /// </summary>
        /// <param name="element">Сохраняемый элемент</param>
        /// <returns>Ключ-имя элемента. По умолчанию ключ строится по индексу элемента + 1</returns>
        protected virtual string GetElementKey(TElement element)
        {
            // Keys are one-based and use the invariant culture: index 0 gives "1". They must match
            // GetElementKey in the save algorithm.
            return (element.Index + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Загрузить данные элементов из дополнительных секций компонента
        /// </summary>
        /// <param name="czgLoader">Загружающий данные из конфигурации</param>
        /// <param name="component">Загружаемый компонент конфигурации</param>
        protected virtual void LoadElementsFromAdditionalComponents(ETAL.IETALReader czgLoader, TComponent component)
        {
            //По умолчанию ничего не делаем
        }

        /// <summary>
        /// Выполнить необходимые корректировки загруженных элементов компонента
        /// </summary>
        /// <param name="component">Загружаемый компонент конфигурации</param>
        private void CorrectElements(TComponent component)
        {
            foreach (ICzgElement ie in component.Elements)
            {
                TElement element = (TElement)ie;
                CorrectElement(element);
            }
        } 

        /// <summary>
        /// Выполнить корректировку загруженного элемента компонента
        /// </summary>
        /// <param name="element">Загруженный элемент</param>
        protected virtual void CorrectElement(TElement element)
        {
            //По умолчанию ничего не делаем
        }
        #endregion


        #region ICzgElementListComponentLoadAlgorithm members

        /// <summary>
        /// Lets the config loader create elements as a separate step, once the creation
        /// prerequisites are met.
        /// </summary>
        void ICzgElementListComponentLoadAlgorithm.CreateElements(ETAL.IETALReader czgLoader, string componentName, ICzgElementListComponent component)
        {
            CreateElements(czgLoader, componentName, (TComponent)component);
        }

        /// <summary>
        /// Same steps as LoadComponentData after creation; it must not create elements again,
        /// because the config loader already did.
        /// </summary>
        void ICzgElementListComponentLoadAlgorithm.LoadElements(ETAL.IETALReader czgLoader, string componentName, ICzgElementListComponent component)
        {
            LoadElementsFromBaseComponent(czgLoader, componentName, (TComponent)component);
            LoadElementsFromAdditionalComponents(czgLoader, (TComponent)component);
            CorrectElements((TComponent)component);
        }

        #endregion

    }

    /// <summary>
    /// Специализированный класс <see cref="CzgElementListComponentLoadAlgorithmBase{TComponent, TElement, TConfig}"/> для конфигурации <see cref="CZGConfig"/>
    /// </summary>
    abstract class CzgElementListComponentLoadAlgorithm<TComponent, TElement> : CzgElementListComponentLoadAlgorithmBase<TComponent, TElement, CZGConfig>
        where TComponent : ICzgElementListComponent
        where TElement : CZGObject, ICzgElement
    {
        
    } 
}
