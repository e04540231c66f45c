/*
 * Writes the extra data belonging to one element through the given ETAL writer.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG {
    internal interface ICZGElementAdditionalDataSaveAlgorithm {

        void Save(IETALWriter saver, ICzgElement element);
    }
}
