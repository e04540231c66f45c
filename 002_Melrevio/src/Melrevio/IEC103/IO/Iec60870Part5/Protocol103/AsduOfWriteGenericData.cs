namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Melrevio.IEC103.IO.AuxClasses;

	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет команду общей записи(команда общего записи).
	/// </summary>
	public class AsduOfWriteGenericData : AlterableAsdu
	{
		#region Поля

		/// <summary>
		/// The units may take at most 245 bytes, so 8 + 245 = 253 in total.
		/// </summary>
		private const int MaxLengthOfBinaryDataUnits = 245;

		private readonly AuxCollection<GenericDataUnit> _dataUnits = new AuxCollection<GenericDataUnit>();
		private bool _counterOfAsdu;
		private bool _furtherAsdu;
		private byte _infoId;

		#endregion

		/// <summary>
		/// Инициализирует новый блок данных. Параметры задаются по умолчанию.
		/// </summary>
		public AsduOfWriteGenericData()
		{
			CauseOfTransmission = CauseOfTransmToControl.GenericWriteCommand;
			Fun = 254;
			Inf = 248;
			_dataUnits.BeforeSetItem += DataUnits_BeforeSetItem;
			_dataUnits.BeforeInsertItem += DataUnits_BeforeInsertItem;
		}

		protected override TypeIdentification Type
		{
			get { return TypeIdentification.GenericData; }
		}

		protected override int BytesCount
		{
			get { return 8 + GetLengthOfBinaryDataUnits(); }
		}

		/// <summary>
		/// Получает или задает тип микропрограммы команды(INF).
		/// Параметр отвечает за требования: результат команды и указывает необходимость продолжения в следующих блоках данных.
		/// </summary>
		public CommandOfGenericWrite Command
		{
			get { return (CommandOfGenericWrite)Inf; }
			set { Inf = (byte)value; }
		}

		public byte InfoId
		{
			get { return _infoId; }
			set { _infoId = value; }
		}

		/// <summary>
		/// Получает или задает признак запрещения продолжения передачи блоков данных.
		/// </summary>
		/// <value>Блоки данных общей записи должны передаваться последовательно 
		/// в порядке возрастания монотонного счетчика от 0 до 63, а затем снова с 0(значение столбца Fun).<para/>
		/// Если значение поля COUNTER_OF_ASDU равно 7Fh, то задача ведомого состоит в сохранении ANumberOfDirUnit
		/// от предыдущей к новой еще не переданной дириктории.</value>
		/// <see cref="AsduOfAnswerOfGenericCommand.AnumberOfDirUnit"/>
		public bool CounterOfAsdu
		{
			get { return _counterOfAsdu; }
			set { _counterOfAsdu = value; }
		}

		/// <summary>
		/// Получает или задает признак наличия информации продолжения.
		/// </summary>
		/// <value>Если значение этого поля равно true, следующие блоки данных могут содержать все необходимые пары 
		/// «Указатель данных» - «Описатель типа» для продолжения обмена данными.<para/> 
		/// Если значение поля равно false, ведущий должен запросить информацию об обмене 
		/// и получить информацию о наличии информации продолжения в следующем блоке данных от ведомого.</value>
		public bool FurtherAsdu
		{
			get { return _furtherAsdu; }
			set { _furtherAsdu = value; }
		}

		/// <summary>
		/// Получает список информационных объектов запрашиваемых(записываемых) данных.
		/// Ограничения: SUM(GenericDataUnit) &lt; 246 байт - размер полезной нагрузки ADSU.
		/// </summary>
		/// <value>Представляет одно или несколько чисел, которые обязаны относиться к одной дирректории.</value>
		public IList<GenericDataUnit> DataUnits
		{
			get { return _dataUnits; }
		}

		private int GetLengthOfBinaryDataUnits()
		{
			// Each unit costs a 6-byte header plus its data; for example two units with 4 data
			// bytes each take 20 bytes.
			return 6 * _dataUnits.Count + _dataUnits.Sum(unit => unit.GetNeedDataSize());
		}

		private void DataUnits_BeforeSetItem(object sender, ChangingCollectionItemEventArgs<GenericDataUnit> e)
		{
			// The unit being replaced has its data subtracted but not its 6-byte header, and the
			// new unit's own header is not added either.
			CheckNewLengthOfBinaryData(GetLengthOfBinaryDataUnits() - _dataUnits[e.Index].GetNeedDataSize(), e.Item);
			var item = e.Item;
			// Item is a struct, so it is prepared through a copy and then written back to e.Item
			// for the collection to store.
			PrepareGenericDataUnit(ref item);
			e.Item = item;
		}

		private void DataUnits_BeforeInsertItem(object sender, ChangingCollectionItemEventArgs<GenericDataUnit> e)
		{
			CheckNewLengthOfBinaryData(GetLengthOfBinaryDataUnits() + 6, e.Item);
			var item = e.Item;
			PrepareGenericDataUnit(ref item);
			e.Item = item;
		}

		private void CheckNewLengthOfBinaryData(int lengthWithoutNew, GenericDataUnit newUnit)
		{
			// Only the data size of the new unit is added, without its 6-byte header.
			var length = lengthWithoutNew + GenericDataUnit.GetNeedDataSize(newUnit.DataType, newUnit.DataSize, newUnit.TypedData.Count);
			if (length > MaxLengthOfBinaryDataUnits) 
				throw new ArithmeticException("Невозможно добавить элемент. " +
						"Размер бинарных данных превышает допустимый для блока данных прикладного уровня.");
		}

		private void PrepareGenericDataUnit(ref GenericDataUnit unit)
		{
			if (unit.Kind != KindOfDescription.ActualValue)
				throw new ArgumentException("Зафиксировано некорректное значение. " +
						"Ожидается KindOfDescription.ActualValue." + Environment.NewLine +
						"Свойство: Kind.");
			if (unit.TypedData == null)
				throw new NullReferenceException(
						"Зафиксировано недопустимое значение null." + Environment.NewLine +
						"Свойство: TypedData.");
			// Number and Data are always recomputed from TypedData, so any values the caller put
			// there are overwritten.
			unit.Number = unit.TypedData.Count;
			unit.Data = Array.AsReadOnly(IEC103BitConverter.GetBytesOfGenericDataType(unit.TypedData, unit.DataType, unit.DataSize));
		}

		/// <summary>
		/// Получает массив байт двоичного представления блока ASDU.
		/// </summary>
		public override byte[] GetBytes()
		{
			var bytes = base.GetBytes();
			bytes[6] = _infoId;
			// The unit count occupies the low 6 bits, bit 6 is the counter flag and bit 7 is the
			// further-data flag; for example 3 units with further set give 0x83.
			bytes[7] = (byte)(_dataUnits.Count | (_counterOfAsdu ? 0x40 : 0x00) | (_furtherAsdu ? 0x80 : 0x00));
			var i = 8;
			foreach (var unit in _dataUnits)
			{
				bytes[i] = unit.Gin.Group;
				bytes[i + 1] = unit.Gin.Entry;
				bytes[i + 2] = (byte) unit.Kind;
				bytes[i + 3] = (byte) unit.DataType;
				bytes[i + 4] = unit.DataSize;
				bytes[i + 5] = (byte) unit.Number;
				// Bit 7 of the number byte marks continuation, so Number must stay below 128.
				if (unit.Continue) bytes[i + 5] |= 0x80;
				i += 6;
				unit.Data.CopyTo(bytes, i);
				i += unit.Data.Count;
			}
			return bytes;
		}
	}
}
