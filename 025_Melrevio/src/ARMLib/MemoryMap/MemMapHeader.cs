namespace Melrevio.ARMLib.MemoryMap
{

	/// <summary>
	/// Структура содержащая информацию о карте памяти.  
	/// </summary>
	internal struct MemMapHeader
	{
		/// <summary>
		/// The map handler multiplies CountRecord by SizeRecord for the read length, so both come
		/// straight from the device header bytes.
		/// </summary>
		public ushort CountRecord;
		public ushort SizeRecord;
		/// <summary>
		/// The map body is parsed only when this equals 0x01000000; any other value leaves the
		/// block list unchanged.
		/// </summary>
		public uint Version;

		/// <summary>
		/// Конструктор структуры
		/// </summary>
		/// <param name="version"> Версия </param>
		/// <param name="countRecord">Количество записей. </param>
		/// <param name="sizeRecord">Размер записи. </param>		
		public MemMapHeader(uint version, ushort countRecord, ushort sizeRecord)
		{ Version = version; CountRecord = countRecord; SizeRecord = sizeRecord; }
	}
}
