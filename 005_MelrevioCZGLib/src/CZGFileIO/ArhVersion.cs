using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZGFileIO
{
	/// <summary>
	/// Версии формата файлов ARH 
	/// </summary>
    public enum ArhVersion
    {
        /// <summary>
        /// None is zero. The order matters because later versions are larger, so new versions go
        /// only at the end.
        /// </summary>
        None,
		/// <summary>
		/// Первая версия
		/// </summary>
        V1000,
		/// <summary>
		/// Вторая версия
		/// </summary>
		V1100,
        /// <summary>
        /// Третья версия
        /// </summary>
        V1101,
        /// <summary>
        /// Четвёртая версия
        /// </summary>
        V1102
    }
}
