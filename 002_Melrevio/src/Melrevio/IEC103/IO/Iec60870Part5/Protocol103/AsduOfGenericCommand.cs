/*
 * Builds a generic read command whose length grows with its item list: eight fixed bytes plus
 * three per requested element. The constructor fixes Fun and Inf and hooks the collection's insert
 * event, so each addition through Items is checked against the 81-item cap first. GetBytes sizes
 * the array from BytesCount and then walks the same list. The list must not change between those
 * two steps.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;
	using System.Collections.Generic;
	using Melrevio.IEC103.IO.AuxClasses;

	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет команду общего опроса(команда общего чтения)
	/// </summary>
	public class AsduOfGenericCommand : AlterableAsdu
	{
		private byte _infoId;
		private readonly AuxCollection<GenericElementIdentifier> _items = new AuxCollection<GenericElementIdentifier>();

		#region Константы

		private const int MaxCountOfItems = 81;

		#endregion

		public AsduOfGenericCommand()
		{
			CauseOfTransmission = CauseOfTransmToControl.GenericReadCommand;
			Fun = 254;
			Inf = 244;
			_items.BeforeInsertItem += Items_BeforeInsertItem;
		}

		protected override TypeIdentification Type
		{
			get { return TypeIdentification.GenericCommand; }
		}

		protected override int BytesCount
		{
			// For example, 5 items give 8 + 15 = 23 bytes, and the cap of 81 items gives 251.
			get { return 8 + _items.Count * 3; }
		}

		/// <summary>
		/// Получает или задает тип микропрограммы команды(INF) и причину передачи.
		/// </summary>
		public TypeOfGenericCommand Command
		{
			get { return (TypeOfGenericCommand)Inf; }
			set
			{
				Inf = (byte)value;
				// Setting the command also switches the cause of transmission, so the two stay in
				// step. Only GeneralInterrogation maps to InitOfGeneralInterrog; every other value
				// maps to GenericReadCommand.
				CauseOfTransmission = value == TypeOfGenericCommand.GeneralInterrogation
										  ? CauseOfTransmToControl.InitOfGeneralInterrog
										  : CauseOfTransmToControl.GenericReadCommand;
			}
		}

		public byte InfoId
		{
			get { return _infoId; }
			set { _infoId = value; }
		}

		/// <summary>
		/// Получает список запрошенных итемов с явной идентификацией типа данных.
		/// Максимальное кол-во: 81.
		/// </summary>
		public IList<GenericElementIdentifier> Items
		{
			get { return _items; }
		}

		#region Обработчики событий

		private void Items_BeforeInsertItem(object sender, ChangingCollectionItemEventArgs<GenericElementIdentifier> e)
		{
			// Runs before the insert, so once 81 items are present the 82nd insert throws.
			if (_items.Count >= MaxCountOfItems)
				throw new ArithmeticException("Невозможно добавить элемент. " +
						"Размер бинарных данных превышает допустимый для блока данных прикладного уровня.");
		}

		#endregion

		public override byte[] GetBytes()
		{
			var bytes = base.GetBytes();
			bytes[6] = _infoId;
			// The 81-item cap keeps this count within one byte.
			bytes[7] = (byte)_items.Count;
			var i = 8;
			foreach (var item in _items)
			{
				bytes[i] = item.Gin.Group;
				bytes[i + 1] = item.Gin.Entry;
				bytes[i + 2] = (byte)item.Kind;
				i += 3;
			}
			return bytes;
		}
	}
}
