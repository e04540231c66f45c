#region using

using MementoMaster;

#endregion

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Биновская индексация.
    /// </summary>
    public enum CzgConfigLanguage {
        /// <summary>
        /// Zero means no language; the other values start at 1, unlike the CzgLangsMask bit values.
        /// </summary>
        None = 0,
        /// <summary>
        /// Русский
        /// </summary>
        Russian = 1,
        /// <summary>
        /// Английский
        /// </summary>
        English = 2,
        /// <summary>
        /// Испанский
        /// </summary>
        Spanish = 3,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        UnknownLanguage = 4,
        // Named by the configurator's views (031).
        BYELORUSSIAN = 5,
        UKRAINIAN = 6
    }

}
