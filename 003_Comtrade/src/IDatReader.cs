namespace Comtrade
{
	/// <summary>
	/// Представляет интерфейс для чтения файла записи события в формате COMTRADE.
	/// </summary>
	public interface IDatReader
	{
		/// <summary>
		/// Открывает файлы записи события.
		/// </summary>
		void Open();

		/// <summary>
		/// Считывает следующую выборку из потока.
		/// </summary>
		DataSample ReadNextSample();

		///<summary>
		///Закрывает файл и освобождает все связанные ресурсы
		///</summary>
		void Close();
	}
}
