/*
 * Internal contract for reading one named component from an ETAL reader, and for naming the other
 * components it needs when it is created and when it is loaded.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using NLog;

namespace Melrevio.CZGLib.CZG {
    internal interface ICzgComponentLoadAlgorithm {

        Logger Logger {
            set;
        }

        void Load(IETALReader czgLoader, string componentName, ICzgComponent component);

        IEnumerable<CzgComponentRequiredForLoad> GetRequiedComponentsForCreate(ICzgConfig czgConfig);

        IEnumerable<CzgComponentRequiredForLoad> GetRequiedComponentsForLoad(ICzgConfig czgConfig);
    }
}
