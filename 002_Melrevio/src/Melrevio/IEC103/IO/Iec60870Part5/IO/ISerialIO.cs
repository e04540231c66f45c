using System.Collections.Generic;

namespace Melrevio.IEC103.IO.Iec60870Part5.IO
{
	/// <summary>
	/// Blocking byte access to a serial port used for FT1.2 framing.
	/// </summary>
	public interface ISerialIO
	{
		/// <summary>
		/// Наклон таймаута порта в относящихся к 9600 бодам в секунду.
		/// </summary>
		float TimeoutRate { get; set; }

		/// <summary>
		/// Возвращает значение, указывающее, открыт ли порт.
		/// </summary>
		bool isOpen { get; }

		/// <summary>
		/// Отправляет данные порта.
		/// </summary>
		/// <param name="buffer">Массив, содержащий отправляемых байтов.</param>
		void Send(IList<byte> buffer);

		/// <summary>
		/// Получает число байт, из порта и записывает их в массив.
		/// </summary>
		/// <param name="count">Количество байт для получения.</param>
		/// <returns>Массив с получаемыми данными.</returns>
		byte[] Receive(int count);

		/// <summary>
		/// Получает один байт, из порта.
		/// </summary>
		/// <returns>Прочитанные данные.</returns>
		byte Receive();
	}
}
