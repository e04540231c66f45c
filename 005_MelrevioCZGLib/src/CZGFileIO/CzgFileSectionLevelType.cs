using Melrevio.CZGLib.Helpers;
using System.IO.Compression;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.CZGFileIO
{
    /// <summary>
    /// Тип уровня вложения раздела ARH-файла
    /// </summary>
    internal enum CzgFileSectionLevelType
    {
        /// <summary>
        /// The implicit values give the nesting depth: 0 for a section, 1 for a subsection.
        /// </summary>
        Section, // Нулевой уровень (раздел)
        Subsection, // Первый левел (вложенный раздел)
    }
}
