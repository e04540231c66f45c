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
        /// Версия 0.999 (до конфигураций 4.3.0.0)
        /// </summary>
        V0999,
		/// <summary>
		/// Первая версия
		/// </summary>
        V1000,
        /// <summary>
        /// Версия 1.001 (конфигурации 4.3.0.0 и новее)
        /// </summary>
        V1001,
        /// <summary>
        /// Версия 1.022 (конфигурации 4.4.0.1 и новее)
        /// </summary>
        V1022,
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
        V1102,
        /// <summary>
        /// Заголовок архива версии 4: the version written for configurations 4.5.0.9 and newer.
        /// </summary>
        HeaderVerion4 = V1102,
        /// <summary>
        /// Архив 3.x.2 без соли (the ARM opens a terminal's configuration archive with it)
        /// </summary>
        Arh3x2_NoSalt,
        /// <summary>
        /// Вторая версия формата (the configurator's views write their archives with it): V1100.
        /// </summary>
        Version2 = V1100
    }
}
