/*
 * Corrects a whole configuration; the logger is write-only and set by the caller.
 */
using NLog;

namespace Melrevio.CZGLib.CZG {
    internal interface ICzgConfigCorrectorAlgorithm {

        Logger Logger {
               set;
        }

        void Correct(ICzgConfig czgConfig);
    }
}
