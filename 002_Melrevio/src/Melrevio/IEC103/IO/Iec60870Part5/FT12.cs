using System;
using System.Diagnostics.CodeAnalysis;
using Melrevio.IEC103.IO.Iec60870Part5.IO;

namespace Melrevio.IEC103.IO.Iec60870Part5
{
	/// <summary>
	/// Тип FT1.2 кадров.
	/// </summary>
	public enum FrameFT12Type
	{
		/// <summary>
		/// одиночный знак.
		/// </summary>
		SingleSign = 0,

		/// <summary>
		/// Фиксированный размер.
		/// </summary>
		Fixed = 1,

		/// <summary>
		/// Переменная размер.
		/// </summary>
		Variable = 2,

		/// <summary>
		/// Автоматическое определение типа.
		/// </summary>
		Auto = 3,
	}

	/// <summary>
	/// Bit mask version of SecondaryFunction, so several acceptable replies can be tested at once;
	/// each single flag is one bit, unlike the function code values.
	/// </summary>
	[Flags]
	public enum SecondaryFunctionFlags
	{
		PositiveAsk				= 0x0001,	// Подтвердить ПОЛОЖИТЕЛЬНО
		NegativeAsk				= 0x0002,	// Подтвердить НЕГАТИВЕН
		UserData				= 0x0004,	// Пользовательские данные
		NoDataAsk				= 0x0008,	// Нет данных Подтвердить
		LineStatus				= 0x0010,	// Siatus линии
		Reserve6				= 0x0020,	// Резерв 6
		Reserve7				= 0x0040,	// Резерв 7
		Reserve13				= 0x0080,	// Резерв 13
		/// <summary>
		/// E5 and A2 stand for single-character reply frames rather than function codes, hence bits
		/// above the low byte.
		/// </summary>
		E5						= 0x0100,	// 0хЕ5
		A2						= 0x0200,	// 0xA2
		/// <summary>
		/// Unknown and NoReply are both zero, so a test with HasFlag on either is always true.
		/// </summary>
		Unknown					= 0x0000,
		NoReply					= 0x0000,	// Резервированная функция кода
		/// <summary>
		/// Confirm is PositiveAsk plus NegativeAsk, 0x01 | 0x02 = 0x03.
		/// </summary>
		Confirm					= 0x0003,	// Служебное сообщение ПОДТВЕРДИТЬ
		/// <summary>
		/// Status is NegativeAsk plus LineStatus, 0x02 | 0x10 = 0x12.
		/// </summary>
		Status					= 0x0012,	// Сообщение о состоянии buffla
		/// <summary>
		/// Data is NegativeAsk, UserData and NoDataAsk, 0x02 | 0x04 | 0x08 = 0x0E.
		/// </summary>
		Data					= 0x000E,	// В случае данных сообщение
		/// <summary>
		/// Normal covers the five low bits, 0x01 through 0x10, giving 0x1F.
		/// </summary>
		Normal					= 0x001F,	// Содержит регулярные сообщения
		/// <summary>
		/// Reserve groups the three reserve bits, 0x20 | 0x40 | 0x80 = 0xE0.
		/// </summary>
		Reserve					= 0x00E0,	// Резервируется по этим функциям
		/// <summary>
		/// Single is E5 plus A2, 0x100 | 0x200 = 0x300.
		/// </summary>
		Single					= 0x0300,	// 0хЕ5 или 0xA2
		/// <summary>
		/// AnyReply sets all ten defined bits, 0x3FF, so any reply matches.
		/// </summary>
		AnyReply				= 0x03FF	// Любой кадр ответа независимо от функции кода
	}

	/// <summary>
	/// Функции код вторичного управления сообщениями (AUSA).
	/// </summary>
	public enum SecondaryFunction
	{
		/// <summary>
		/// Подтвердить ПОЛОЖИТЕЛЬНО.
		/// Подтверждение принятие положительной передачи.
		/// </summary>
		PositiveAsk = 0,

		/// <summary>
		/// Подтвердить НЕГАТИВЕН.
		/// Подтверждение отказ от передачи.
		/// </summary>
		NegativeAsk = 1,

		/// <summary>
		/// Подтверждение (положительная квитанция, код 0).
		/// </summary>
		Confirm = PositiveAsk,

		/// <summary>
		/// Пользовательские данные.
		/// </summary>
		UserData = 8,

		/// <summary>
		/// Нет данных Подтвердить.
		/// </summary>
		NoDataAsk = 9,

		/// <summary>
		/// Siatus линии.
		/// </summary>
		LineStatus = 11,

		/// <summary>
		/// Резерв 6.
		/// </summary>
		Reserve6 = 6,

		/// <summary>
		/// Резерв 7.
		/// </summary>
		Reserve7 = 7,

		/// <summary>
		/// Резерв 13.
		/// </summary>
		Reserve13 = 13,

		/// <summary>
		///  E5.
		/// </summary>
		E5 = 16,

		/// <summary>
		///  A2.
		/// </summary>
		A2 = 17,
	}

	/// <summary>
	/// Функции код первичного управления сообщениями (AUMA).
	/// </summary>
	public enum PrimaryFunction
	{
		/// <summary>
		/// Reset.
		/// Связь сброса ссылки.
		/// </summary>
		Reset = 0,

		/// <summary>
		/// Сброс канала связи (код 0), посылаемый на адрес станции.
		/// </summary>
		BroadcastReset = Reset,

		/// <summary>
		/// Резерв 6.
		/// Информации, собранной из соображений безопасности.
		/// </summary>
		Reserve6 = 6,

		/// <summary>
		/// Резерв 7.
		/// Информация, собранная из-за безопасности.
		/// </summary>
		Reserve7 = 7,

		/// <summary>
		/// Пользовательские данные ИС.
		/// </summary>
		UserData = 3,

		/// <summary>
		/// Пользовательские данные с ожиданием подтверждения (SEND/CONFIRM, код 3).
		/// </summary>
		UserDataWithReply = UserData,

		/// <summary>
		/// Пользовательские данные «УДН» (не ответ ACK).
		/// </summary>
		BroadcastUserData = 4,

		/// <summary>
		///  Свяжитесь состояние линии.
		/// </summary>
		QueryLineStatus = 9,

		/// <summary>
		/// Запросить данные «RD» (1-го класса).
		/// </summary>
		QueryDataClass1 = 10,

		/// <summary>
		/// «RD» (второй класс) данных.
		/// </summary>
		QueryDataClass2 = 11,

		/// <summary>
		/// Резерв 14.
		/// </summary>
		Reserve14 = 14,

		/// <summary>
		/// Резерв 15.
		/// </summary>
		Reserve15 = 15,

		/// <summary>
		///  E5.
		/// </summary>
		E5 = 16,

		/// <summary>
		///  A2.
		/// </summary>
		A2 = 17,
	}
}
