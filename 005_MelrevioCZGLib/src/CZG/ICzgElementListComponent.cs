/*
 * Component holding an enumerable list of elements, able to find an element's index.
 */
using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG {
    public interface ICzgElementListComponent : ICzgComponent {
        IEnumerable<ICzgElement> Elements { get; }

        int IndexOf(ICzgElement item);
    }
}
