/*
 * Fills a configuration from an ETAL reader; the logger is write-only and set by the caller.
 */
using Melrevio.CZGLib.ETAL;
using NLog;

namespace Melrevio.CZGLib.CZG {
    internal interface ICzgConfigLoadAlgorithm {

        Logger Logger {
            set;
        }

        void Load(IETALReader loader, ICzgConfig config);
    }
}
