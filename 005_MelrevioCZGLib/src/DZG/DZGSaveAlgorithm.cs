/*
 * Empty base for the save steps; each versioned subclass overrides Save to write a config as DZG
 * records.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.DZG
{
    class DZGSaveAlgorithm
    {
        public virtual void Save(DZGFile dzgFile, CZGConfig czgConfig, CZGVersion appVersion, string userLogin)
        {
        }
    }
}
