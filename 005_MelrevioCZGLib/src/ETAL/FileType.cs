using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.ETAL
{
    /// <summary>
    /// Тип файла конфигураций
    /// </summary>
    [Serializable]
    public enum FileType
    {
        /// <summary>
        /// The values start at 1, so a zero value is not a valid file type.
        /// </summary>
        CZG=1,
        LZG=2
    }
}
