/*
 * Empty base for the load steps; each versioned subclass overrides Load to read a DZG file into a
 * config.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.DZG
{
    class DZGLoadAlgorithm
    {
        public virtual void Load(DZGFile dzgFile, CZGConfig czgConfig)
        {
        }
    }
}
