/*
 * Writes a whole configuration out through an ETAL writer.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG {
    internal interface ICzgConfigSaveAlgorithm {

        void Save(IETALWriter saver, ICzgConfig czgConfig);
    }
}
