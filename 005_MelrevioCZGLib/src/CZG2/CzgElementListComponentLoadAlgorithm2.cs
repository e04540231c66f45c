/*
 * Adapts the base element-list loader to CzgConfig2 by turning its reader-plus-name calls into
 * narrower readers. The component name selects a section, and the element key selects an element
 * within that section. Subclasses implement only the two abstract methods that take these narrowed
 * readers.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    abstract class CzgElementListComponentLoadAlgorithm2<TComponent, TElement> : CzgElementListComponentLoadAlgorithmBase<TComponent, TElement, CzgConfig2>
        where TComponent : ICzgElementListComponent
        where TElement : ICzgElement
    {
        protected CzgElementListComponentLoadAlgorithm2()
        {
        }

        /// <summary>
        /// Sealed so that subclasses cannot bypass the section lookup and always receive the reader
        /// for their own component's section.
        /// </summary>
        protected sealed override void CreateElements(IETALReader czgLoader, string componentName, TComponent component)
        {
            CreateElements(czgLoader.Section(componentName), component);
        }

        protected sealed override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, TElement element)
        {
            LoadElementData(czgLoader.Section(componentName).Element(elementKey), element);
        }

        protected abstract void CreateElements(IETALSectionReader componentReader, TComponent component);
        protected abstract void LoadElementData(IETALElementReader elementReader, TElement element);
    }
}
