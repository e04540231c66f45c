/*
 * Extends component loading for list components with two separate steps, creating the elements and
 * loading their data, both from the same reader.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG {
    internal interface ICzgElementListComponentLoadAlgorithm : ICzgComponentLoadAlgorithm {

        void CreateElements(IETALReader czgLoader, string componentName, ICzgElementListComponent component);

        void LoadElements(IETALReader czgLoader, string componentName, ICzgElementListComponent component);
    }
}
