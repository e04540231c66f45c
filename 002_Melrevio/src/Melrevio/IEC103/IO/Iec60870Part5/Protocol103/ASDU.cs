using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Melrevio.IEC103.IO.AuxClasses;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	/// <summary>
	/// Причины передачи от контроля.
	/// </summary>
	public enum CauseOfTransmToControl
	{
		/// <summary>
		/// Неопознанная причина.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// Синхронизация времени.
		/// </summary>
		TimeSynchronization = 8,

		/// <summary>
		/// Инициализация общего опроса.
		/// </summary>
		InitOfGeneralInterrog = 9,

		/// <summary>
		/// Общая команда.
		/// </summary>
		GeneralCommand = 20,

		/// <summary>
		/// Передача данных о возмущении.
		/// </summary>
		TransmOfDisturbData = 31,

		/// <summary>
		/// Команда общей записи.
		/// </summary>
		GenericWriteCommand = 40,

		/// <summary>
		/// Команда чтения.
		/// </summary>
		GenericReadCommand = 42,

		/// <summary>
		/// Команда не разрешена (the Gate's IEC 103 task manager hands such a refused ASDU to its setting manager; value: next free).
		/// </summary>
		CommandNotPermitted
	}

	/// <summary>
	/// Причины передачи к контролю.
	/// </summary>
	public enum CauseOfTransmToMonitor
	{
		/// <summary>
		/// Неопознанная причина.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// Спонтанно.
		/// </summary>
		Spontaneous = 1,

		/// <summary>
		/// Циклически.
		/// </summary>
		Cyclic = 2,

		/// <summary>
		/// Сброс счетчика кадров.
		/// </summary>
		ResetFrameCountBit = 3,

		/// <summary>
		/// Сброс модуля передачи.
		/// </summary>
		ResetCommunicationUnit = 4,

		/// <summary>
		/// Пуск/перезапуск.
		/// </summary>
		StartRestart = 5,

		/// <summary>
		/// Включено питание.
		/// </summary>
		PowerOn = 6,

		/// <summary>
		/// Режим трансляции.
		/// </summary>
		TestMode = 7,

		/// <summary>
		/// Синхронизация времени.
		/// </summary>
		TimeSynchronization = 8,

		/// <summary>
		/// Общий опрос.
		/// </summary>
		GeneralInterrogation = 9,

		/// <summary>
		/// Завершение общего опроса.
		/// </summary>
		TerminationOfGeneralInterrog = 10,

		/// <summary>
		/// Местная эксплуатация.
		/// </summary>
		LocalOperation = 11,

		/// <summary>
		/// Дистанционное испытание.
		/// </summary>
		RemoteOperation = 12,

		/// <summary>
		/// Верно подтверждено.
		/// </summary>
		PositiveAckOfCommand = 20,

		/// <summary>
		/// Неверно подтверждено.
		/// </summary>
		NegativeAckOfCommand = 21,

		/// <summary>
		/// Передача данных о возмущении.
		/// </summary>
		TransmissionOfDisturbData = 31,
		
		/// <summary>
		/// Codes 40 to 44 share the generic-services range; 40 and 42 repeat the control-direction
		/// values GenericWriteCommand and GenericReadCommand, so the same number means a request in
		/// one direction and its reply in the other.
		/// </summary>
		PositiveAckOfGenWriteCommand = 40,
		/// <summary>
		/// A negative acknowledgement is the request code plus one, so 40 pairs with 41.
		/// </summary>
		NegativeAckOfGenWriteCommand = 41,
		/// <summary>
		/// Valid and invalid read responses follow the same pairing, 42 and 43, and 42 equals the
		/// read request code itself.
		/// </summary>
		ValidDataRespToGenReadCmd = 42,
		/// <summary>
		/// Code 44 is the confirmation that the entry commands in CommandOfGenericWrite ask for
		/// with their confirm and execute variants.
		/// </summary>
		InvalidDataRespToGenReadCmd = 43,
		/// <summary>
		/// The members below 40 stay undocumented in this group because the enumeration ends here;
		/// adding a cause above 44 needs a value not already taken by the control-direction
		/// enumeration if both are decoded from one byte.
		/// </summary>
		GenericWriteConfirmation = 44
	}

	/// <summary>
	/// Расширенное только 4 двунаправленных биты состояния.
	/// </summary>
	public enum DoublePointInfoEx
	{
		/// <summary>
		/// Переходное.
		/// </summary>
		Transient = 0,

		/// <summary>
		/// Выключен.
		/// </summary>
		Off = 1,

		/// <summary>
		/// Включен.
		/// </summary>
		On = 2,

		/// <summary>
		/// Ошибка.
		/// </summary>
		Error = 3
	}

	/// <summary>
	/// Состояние страта на ограничитель срабатывания.
	/// </summary>
	public enum Protection
	{
		/// <summary>
		/// Дистанционная защита.
		/// </summary>
		Distance = 128,

		/// <summary>
		/// Токовая защита.
		/// </summary>
		Overcurrent = 160,

		/// <summary>
		/// Трансформаторная защита.
		/// </summary>
		TransformerDifferential = 176,

		/// <summary>
		/// Защита линий.
		/// </summary>
		LineDifferential = 192,
	}
	/// <summary>
	/// Квалификатор структуры.
	/// </summary>
	public enum StructureQualifier
	{
		/// <summary>
		/// Единственный элемент.
		/// </summary>
		SingleElement = 0x81,

		/// <summary>
		/// Последовательность из 0 элементов.
		/// </summary>
		SequenceOf0 = 0x00,

		/// <summary>
		/// Последовательность из 1 элемента.
		/// </summary>
		SequenceOf1 = 0x01,

		/// <summary>
		/// Последовательность из 2 элементов.
		/// </summary>
		SequenceOf2 = 0x02,

		/// <summary>
		/// Последовательность из 3 элементов.
		/// </summary>
		SequenceOf3 = 0x03,

		/// <summary>
		/// Последовательность из 4 элементов.
		/// </summary>
		SequenceOf4 = 0x04,

		/// <summary>
		/// Последовательность из 5 элементов.
		/// </summary>
		SequenceOf5 = 0x05,

		/// <summary>
		/// Последовательность из 6 элементов.
		/// </summary>
		SequenceOf6 = 0x06,

		/// <summary>
		/// Последовательность из 7 элементов.
		/// </summary>
		SequenceOf7 = 0x07,

		/// <summary>
		/// Последовательность из 8 элементов.
		/// </summary>
		SequenceOf8 = 0x08,

		/// <summary>
		/// Последовательность из 9 элементов.
		/// </summary>
		SequenceOf9 = 0x09
	}

	/// <summary>
	/// Тип кода идентификации.
	/// </summary>
	public enum TypeIdentification
	{
		/// <summary>
		/// Неопознанный, путь в 0.
		/// </summary>
		Unknown,

		/// <summary>
		/// Газ, связанный с времени.
		/// </summary>
		TimeTaggedMessage = 1, //0x01 24bit
		
		/// <summary>
		/// Односигнальные события со временем.
		/// </summary>
		TimeTaggedMessageWithTime = 2, //0x02

		/// <summary>
		///  Измерения #im».
		/// </summary>
		Measurands1 = 3, //0x03

		/// <summary>
		/// Измерения со времени мер.
		/// </summary>
		TimeTaggedMeasurandsWithTime = 4, //0x04

		/// <summary>
		/// Идентификация #id.
		/// </summary>
		Identification = 5, //0x05

		/// <summary>
		/// Время синхронизации.
		/// </summary>
		TimeSynchronization = 6, //0x06

		/// <summary>
		/// Общий опрос, в INIT.
		/// </summary>
		GeneralInterrogation = 7, //0x07

		/// <summary>
		/// Общий опрос, EOF.
		/// </summary>
		GeneralInterrogTermination = 8, //0x08

		/// <summary>
		/// Измерения #БС».
		/// </summary>
		Measurands2 = 9, //0x09
		
		/// <summary>
		/// Общие данные.
		/// </summary>
		GenericData = 10, //0x0A

		/// <summary>
		/// Общие идентификации.
		/// </summary>
		GenericIdentification = 11, //0x0B

		/// <summary>
		/// Общие команды.
		/// </summary>
		GeneralCommand = 20, //0x14

		/// <summary>
		/// General #КЛ».
		/// </summary>
		GenericCommand = 21, //0x15

		/// <summary>
		/// Список записей нарушения.
		/// </summary>
		ListOfRecorderedDisturbances = 23, //0x17

		/// <summary>
		/// Приказ нарушение передачи данных.
		/// </summary>
		OrderForDisturbDataTransm = 24, //0x18

		/// <summary>
		/// Таблица передачи данных о нарушениях.
		/// </summary>
		AckForDisturbanceDataTransm = 25, //0x19
		
		/// <summary>
		/// Готово к передаче данных нарушения.
		/// </summary>
		ReadyForTransmOfDisturbData = 26, //0x1A

		/// <summary>
		/// Готова к передаче канала.
		/// </summary>
		ReadyForTransmOfChannel = 27, //0x1B

		/// <summary>
		/// Готова к передаче тегов.
		/// </summary>
		ReadyForTransmissionOfTags = 28, //0x1C

		/// <summary>
		/// Передача теги.
		/// </summary>
		TransmissionOfTags = 29, //0x1D

		/// <summary>
		/// Передача значения для нарушений.
		/// </summary>
		TransmissionOfDisturbValues = 30, //0x1E

		/// <summary>
		/// Конец передачи.
		/// </summary>
		EndOfTransmission = 31, //0x1F
	}

	/// <summary>
	/// Тип приказа.
	/// </summary>
	public enum TypeOfOrder
	{
		/// <summary>
		/// Выбор неисправности.
		/// </summary>
		SelectionOfFault = 1,

		/// <summary>
		/// Требовать нарушения данных.
		/// </summary>
		RequestForDisturbanceData = 2,

		/// <summary>
		/// Прерывание нарушения данных.
		/// </summary>
		AbortionOfDisturbanceData = 3,

		/// <summary>
		/// Запрос канала.
		/// </summary>
		RequestForChannel = 8,

		/// <summary>
		/// Прерывая канала.
		/// </summary>
		AbortionOfChannel = 9,

		/// <summary>
		/// Запрос для обозначений.
		/// </summary>
		RequestForTags = 16,

		/// <summary>
		/// Прерывания тегов.
		/// </summary>
		AbortionOfTags = 17,

		/// <summary>
		/// Запрос список записей нарушения.
		/// </summary>
		RequestForListOfRecordedDisturbances = 24,
		
		/// <summary>
		/// В конце сбоя без прерывания.
		/// </summary>
		EndOfDisturbanceWithoutAbortion = 32,
		
		/// <summary>
		/// Нарушение конца с прерыванием системой управления.
		/// </summary>
		EndOfDisturbWithAbortByControlSystem = 33,

		/// <summary>
		/// Нарушение конца с прерыванием защиты.
		/// </summary>
		EndOfDisturbWithAbortByProtectEquipment = 34,

		/// <summary>
		/// Конец канала без прерывания.
		/// </summary>
		EndOfChannelWithoutAbortion = 35,

		/// <summary>
		/// Конец канала с прерыванием системой управления.
		/// </summary>
		EndOfChannelWithAbortByControlSystem = 36,

		/// <summary>
		/// Конец канала с прерываниями с прерыванием защиты.
		/// </summary>
		EndOfChannelWithAbortByProtectEquipment = 37,

		/// <summary>
		/// Конец тегов без прерывания.
		/// </summary>
		EndOfTagsWithoutAbortion = 38,

		/// <summary>
		/// Конец тегов с прерыванием системой управления.
		/// </summary>
		EndOfTagsWithAbortByControlSystem = 39,

		/// <summary>
		/// Конец тегов с прерыванием с прерыванием защиты.
		/// </summary>
		EndOfTagsWithAbortByProtectEquipment = 40,

		/// <summary>
		/// Нарушение передается успешно.
		/// </summary>
		DisturbTransmittedSuccessfully = 64,

		/// <summary>
		/// Нарушение не передается успешно.
		/// </summary>
		DisturbTransmittedNotSuccessfully = 65,

		/// <summary>
		/// Передается канал успешно.
		/// </summary>
		ChannelTransmittedSuccessfully = 66,

		/// <summary>
		/// Канал не передается успешно.
		/// </summary>
		ChannelTransmittedNotSuccessfully = 67,

		/// <summary>
		/// Тег передается успешно.
		/// </summary>
		TagsTransmittedSuccessfully = 68,

		/// <summary>
		/// Тег не передается успешно.
		/// </summary>
		TagsTransmittedNotSuccessfully = 69
	}

	/// <summary>
	/// Типы данных описания.
	/// </summary>
	public enum GenericDataType
	{
   		/// <summary>
   		/// Values follow the data type byte of a generic descriptive element; the numbering is not
   		/// contiguous, because 0x0D is absent, so casting a raw byte in the range 1 to 0x18 can
   		/// still yield an undefined member.
   		/// </summary>
   		NoData = 0x00,
   		/// <summary>
   		/// A string element's DataSize counts characters, while numeric types count bytes per
   		/// value, so the same size byte is read differently by type.
   		/// </summary>
   		String = 0x01,
		/// <summary>
		/// Members up to DoublePointInfo keep their byte value as ordinal; code that iterates by
		/// ordinal breaks at the gap after MeasurandWithQuality.
		/// </summary>
		BitArray = 0x02,
		UnsignedInteger = 0x03,
		SignedInteger = 0x04,
		UnsignedFixed = 0x05,
		SignedFixed = 0x06,
		Single = 0x07,
		Double = 0x08,
		DoublePointInfo = 0x09,
		SinglePointInfo = 0x0A,
		ExtendedDoublePoint = 0x0B,
		MeasurandWithQuality = 0x0C,
		/// <summary>
		/// BinaryTime is 0x0E, directly after MeasurandWithQuality at 0x0C, skipping 0x0D.
		/// </summary>
		BinaryTime = 0x0E,
		/// <summary>
		/// Gin and FunInf describe identifiers rather than measured values, so their payload is an
		/// address pair, not a number.
		/// </summary>
		Gin = 0x0F,
		RelativeTime = 0x10,
		FunInf = 0x11,
		TimeTaggedMessage = 0x12,
		TimeTaggedMessageWithTime = 0x13,
		TimeTaggedMeasurandWithTime = 0x14,
		ExternalTextNumber = 0x15,
		GenericReplyCode = 0x16,
		DataStructure = 0x17,
		/// <summary>
		/// Index is the highest defined code; any parser that range-checks incoming bytes should
		/// treat values above 0x18 as unknown.
		/// </summary>
		Index = 0x18
	}

	/// <summary>
	/// Тип общей команды.
	/// </summary>
	public enum TypeOfGenericCommand
	{
		/// <summary>
		/// Чтение описаний.
		/// </summary>
		ReadHeadings = 0xF0,

		/// <summary>
		/// Чтение информации одной группы.
		/// </summary>
		ReadInfoOfOneGroup = 0xF1,

		/// <summary>
		/// Чтение директории.
		/// </summary>
		ReadDirectory = 0xF3,

		/// <summary>
		/// Вид мер или чтения атрибутов.
		/// </summary>
		ReadValueOrAttrib = 0xF4,

		/// <summary>
		/// Основной запрос.
		/// </summary>
		GeneralInterrogation = 0xF5
	}

	/// <summary>
	/// Конкретные общие команды.
	/// </summary>
	public enum GeneralCommand
	{
		/// <summary>
		/// Auto recloser on.
		/// </summary>
		AutoRecloserOn = 0x10,

		/// <summary>
		/// Auto recloser off.
		/// </summary>
		AutoRecloserOff = 0x110,

		/// <summary>
		/// Teleprotection on.
		/// </summary>
		TeleprotectionOn = 0x11,

		/// <summary>
		/// Teleprotection off.
		/// </summary>
		TeleprotectionOff = 0x111,

		/// <summary>
		/// Protection on.
		/// </summary>
		ProtectionOn = 0x12,

		/// <summary>
		/// Protection off.
		/// </summary>
		ProtectionOff = 0x112,

		/// <summary>
		/// Led reset.
		/// </summary>
		LedReset = 0x13,

		/// <summary>
		/// Активировать характеристика 1.
		/// </summary>
		ActivateCharacteristic1 = 0x17,

		/// <summary>
		/// Активировать характеристика 2.
		/// </summary>
		ActivateCharacteristic2 = 0x18,

		/// <summary>
		/// Активировать характеристика 3.
		/// </summary>
		ActivateCharacteristic3 = 0x19,

		/// <summary>
		/// Активировать характеристика 4.
		/// </summary>
		ActivateCharacteristic4 = 0x1A,

		/// <summary>
		/// General (the Gate asks each protection's state with it; value: next free).
		/// </summary>
		General
	}

	/// <summary>
	/// Команда общего назначения.
	/// </summary>
	public enum CommandOfGenericWrite
	{
		/// <summary>
		/// Для записи в память данных.
		/// </summary>
		Entry = 0xF8,

		/// <summary>
		/// Для записи в память данных с запросом на подтверждение ASDU типа 44.
		/// </summary>
		EntryWithConfirm = 0xF9,

		/// <summary>
		/// Для конфиденциальность запись в активную память данных с запросом на подтверждения п ASDU типа 44.
		/// </summary>
		EntryWithExec = 0xFA,

		/// <summary>
		/// Для абортирования предыдущей записи в память данных, поскольку активный с корректирующими данными, запросил до сих пор в ASDU типа 44.
		/// </summary>
		EntryWithAbort = 0xFB
	}

	/// <summary>
	/// Интерфейс для уже инициализированной части описателя элементв ASDU.
	/// </summary>
	public interface IAsduSubHeader<TCauseOfTransmission>
	{
		/// <summary>
		/// Причина передачи.
		/// </summary>
		TCauseOfTransmission CauseOfTransmission { get; }

		/// <summary>
		/// Address-часть ASDU.
		/// </summary>
		byte Address { get; }

		/// <summary>
		/// Function type байт информационного объекта.
		/// </summary>
		byte Fun { get; }

		/// <summary>
		/// Information number байт информационного объекта.
		/// </summary>
		byte Inf { get; }

		/// <summary>
		/// Function type с Information number байт информационного объекта.
		/// </summary>
		UInt16 FunInf { get; }
	}

	/// <summary>
	/// Средства доступа к FUN и INF атрибутам информационного объекта.
	/// </summary>
	public interface IFunInf
	{
		/// <summary>
		/// Код типа функции объекта.
		/// </summary>
		byte Fun { get; set; }

		/// <summary>
		/// Код информации объекта.
		/// </summary>
		byte Inf { get; set; }
	}

	/// <summary>
	/// Описание кодов для описательных элементов.
	/// </summary>
	public enum KindOfDescription
	{
		/// <summary>
		/// Не указан код информации.
		/// </summary>
		NoKodSpecified = 0,

		/// <summary>
		/// Фактическое значение.
		/// </summary>
		ActualValue = 1,

		/// <summary>
		/// Значение по умолчанию.
		/// </summary>
		DefaultValue = 2,

		/// <summary>
		/// Диапазон.
		/// </summary>
		Range = 3,

		/// <summary>
		/// Точность.
		/// </summary>
		Precision = 5,

		/// <summary>
		/// Коэффициент.
		/// </summary>
		Factor = 6,

		/// <summary>
		/// Процент ссылки.
		/// </summary>
		PercentReference = 7,

		/// <summary>
		/// Перечисление.
		/// </summary>
		Enumeration = 8,

		/// <summary>
		/// Размер.
		/// </summary>
		Dimension = 9,

		/// <summary>
		/// Описание.
		/// </summary>
		Description = 10,

		/// <summary>
		/// Пароль записи.
		/// </summary>
		PasswordEntry = 12,

		/// <summary>
		/// Только для чтения.
		/// </summary>
		IsReadOnly = 13,

		/// <summary>
		/// Только для записи.
		/// </summary>
		IsWriteOnly = 14,

		/// <summary>
		/// Соответствующая вызова указанного FUN или INF.
		/// </summary>
		CorrespondFunInf = 19,

		/// <summary>
		/// Соответствующая события, показывающие зарегистрированные вопросы.
		/// </summary>
		CorrespondEvent = 20,

		/// <summary>
		/// Массив значений перечисления.
		/// </summary>
		EnumTextArray = 21,

		/// <summary>
		/// Массив перечисления.
		/// </summary>
		EnumValueArray = 22,

		/// <summary>
		/// Относящиеся к записи.
		/// </summary>
		RelatedEntries = 23,

		/// <summary>
		/// Type (the Gate's password write; value: next free).
		/// </summary>
		Type,

		/// <summary>
		/// Data catalog request (the Gate's oscillogram masks; value: next free).
		/// </summary>
		GetDataCatalog,

		/// <summary>
		/// Information about programming status (the Gate's registrator request; value: next free).
		/// </summary>
		InformationAboutProgrammingStatus
	}

	/// <summary>
	/// Интерфейс для предоставления общих элементов идентификации.
	/// </summary>
	public interface IGenericElementIdentifier
	{
		/// <summary>
		/// Общий идентификатор номер.
		/// </summary>
		GIN Gin { get; set; }

		/// <summary>
		/// Код типа.
		/// </summary>
		KindOfDescription Kind { get; set; }
	}

	/// <summary>
	/// Элемент, доступный для чтения и записи.
	/// </summary>
	public interface IGenericDescriptiveElement
	{
		/// <summary>
		/// Описание.
		/// </summary>
		KindOfDescription Kind { get; set; }

		/// <summary>
		/// Тип данных.
		/// </summary>
		GenericDataType DataType { get; set; }

		/// <summary>
		/// Размер данных (сколько данных в Data, одно число или две, зависит от DataType).
		/// Должен быть инициализирован перед записью элемента данных.
		/// </summary>
		byte DataSize { get; set; }

		/// <summary>
		/// Номер записи.
		/// </summary>
		int Number { get; set; }

		/// <summary>
		/// Указывает, имеет ли данный адрес связанное поле данных.
		/// </summary>
		bool Continue { get; set; }

		/// <summary>
		/// Сырые данные NDATA записи.
		/// Должен инициализироваться перед записью элемента данных.
		/// </summary>
		ReadOnlyCollection<byte> Data { get; set; }

		/// <summary>
		/// Данные записи, приведенные к типизированному виду.
		/// Не записываются. Записывается по DataType, DataSize, Data.
		/// </summary>
		ReadOnlyCollection<object> TypedData { get; set; }
	}

	/// <summary>
	/// Predicate used to select ASDUs from a stream; returning true keeps the unit, and a null
	/// delegate is not guarded here, so callers must supply one.
	/// </summary>
	public delegate bool PermanentAsduFilter(PermanentAsdu asdu);
}
