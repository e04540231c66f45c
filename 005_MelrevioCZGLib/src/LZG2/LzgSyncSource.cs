using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Represent item of syncSource list in lzgConfig2
    /// </summary>
    [Serializable]
    public class LzgSyncSource : LzgElement
    {
        /// <summary>
        /// Read from parameter 2 of the sync source element.
        /// </summary>
        public bool SourceFlag { get; set; }

        public override string ToString()
        {
            // The display text is the name in the current language.
            return Name;
        }
    }
}
