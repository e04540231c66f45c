using System;
using System.Collections;

namespace Melrevio.IEC103.IO
{
	/// <summary>
	/// Средства для балансирующих затрат на управление обменом информацией.
	/// </summary>
	public interface ITransport : IDisposable
	{
		/// <summary>
		/// Доступ по общей интерфейс.
		/// Если он не является общим, много потоков могут чтения и записи информации, чтение или запись.
		/// </summary>
		bool Shared { get; }

		/// <summary>
		/// Событие происходит пройдя Подключитесь к информационному обмену.
		/// </summary>
		event ConnectDisconnect OnConnect;

		/// <summary>
		/// Событие происходит информационный обмен отключается.
		/// </summary>
		event ConnectDisconnect OnDisconnect;

		/// <summary>
		/// Чтение блока данных в буфер.
		/// </summary>
		/// <param name="buffer">Буфер принимает данные.</param>
		/// <returns>Количество адресов.</returns>
		int Read(byte[] buffer);

		/// <summary>
		/// Чтение блока данных в буфер.
		/// </summary>
		/// <param name="buffer">Буфер принимает данные.</param>
		/// <param name="offset">Смещение из начала буферной окончательной записи данные.</param>
		/// <param name="count">Максимальное число чтения данных.</param>
		/// <returns>Количество адресов.</returns>
		int Read(byte[] buffer, int offset, int count);
		/// <summary>
		/// Запись блоке данных из буфера.
		/// </summary>
		/// <param name="buffer">Буфер данных записи.</param>
		/// <returns>Количество адресов.</returns>
		int Write(byte[] buffer);

		/// <summary>
		/// Запись блоке данных из буфера.
		/// </summary>
		/// <param name="buffer">Буфер данных записи.</param>
		/// <param name="offset">Смещение из начала буфера чтения данных.</param>
		/// <param name="count">Количество записанных данных.</param>
		/// <returns>Количество адресов.</returns>
		int Write(byte[] buffer, int offset, int count);

		/// <summary>
		/// Инициализация асинхронных читать.
		/// </summary>
		/// <param name="buffer">Буфер данных принимает.</param>
		/// <param name="offset">Смещение из начала буфера данных начала приема данных данных.</param>
		/// <param name="count">Максимальное число для чтения данных.</param>
		/// <param name="callback">Callback для вызова по завершении чтения.</param>
		/// <param name="state">Пользователь состояния объекта.</param>
		/// <returns>The ссылка для ожидания IAsyncResult.</returns>
		IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback,
		                              object state);
		/// <summary>
		/// Приостанавливает выполнение потока вызывается до тех пор, пока читать данные не закончит.
		/// </summary>
		/// <param name="asyncResult">IAsyncResult возвращаемый из вызова BeginRead.</param>
		/// <returns>Количество адресов.</returns>
		int EndRead(IAsyncResult asyncResult);
		/// <summary>
		/// BEGINWRITE асинхронного начала.
		/// </summary>
		/// <param name="buffer">Буфер данных запись.</param>
		/// <param name="offset">Смещение от начала объема данных ухода данных.</param>
		/// <param name="count">Максимальное количество данных для хранения.</param>
		/// <param name="callback">Callback по завершении хранения.</param>
		/// <param name="state">Пользователь состояния объекта.</param>
		/// <returns>The ссылка для ожидания IAsyncResult.</returns>
		IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback,
		                               object state);

		/// <summary>
		/// Приостанавливает выполнение потока вызывается до тех пор, пока данные не будет хранится в исполнении.
		/// </summary>
		/// <param name="asyncResult">IAsyncResult возвращаемый из вызова BeginWrite.</param>
		/// <returns>Количество адресов.</returns>
		int EndWrite(IAsyncResult asyncResult);

		/// <summary>
		/// Установите параметры инфраструктуры операций.
		/// </summary>
		/// <param name="param">Словарь пар имен/значений, соответствующих параметрам адреса.</param>
		void SetParameters(IDictionary param);
		/// <summary>
		/// Исключить очереди получения данных.
		/// </summary>
		void DiscardInBuffer();

		/// <summary>
		/// Пропустить данные в буфер.
		/// </summary>
		void DiscardOutBuffer();
	}
}
