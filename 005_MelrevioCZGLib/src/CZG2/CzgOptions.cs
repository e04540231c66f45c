using System;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Format features of a configuration file, named after the file version that brought them.
    /// </summary>
    [Flags]
    internal enum CzgOptions
    {
        None = 0,
        /// <summary>One global configuration version (4.3).</summary>
        VerConfGlobal4_3 = 1,
        /// <summary>Generated and setting configuration versions beside the global one (4.4).</summary>
        VerConfMultiple4_4 = 2,
        /// <summary>Hardware revision (4.5).</summary>
        HwRev4_5 = 4,
        /// <summary>Texts kept in the resource section, one per language (4.5).</summary>
        Resources4_5 = 8
    }
}
