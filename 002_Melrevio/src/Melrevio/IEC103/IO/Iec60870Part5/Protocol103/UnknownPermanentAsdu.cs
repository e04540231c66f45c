namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Melrevio.IEC103.IO.AuxClasses;

	/// <summary>
	/// Блок данных прикладного уровня. 
	/// Представляет информацию с неопознанным типом.
	/// </summary>
	public class UnknownPermanentAsdu : PermanentAsdu
	{
		private readonly ReadOnlyCollection<byte> _binaryContent;
		private readonly StructureQualifier _structure;
		private readonly byte _type;

		/// <summary>
		/// Инициализирует новый блок данных.
		/// </summary>
		/// <param name="list">Блок данных.</param>
		public UnknownPermanentAsdu(IList<byte> list)
			: base(list)
		{
			// The base constructor calls Type before this line runs, so _type is still 0 at that
			// point and the type check is skipped; this lets any type be accepted.
			_type = list[0];
			_structure = (StructureQualifier)list[1];
			// Copies everything after the 6-byte header.
			_binaryContent = Array.AsReadOnly(AuxArray.GetSubArray(list, 6, list.Count - 6));
		}

		protected override TypeIdentification Type
		{
			get { return (TypeIdentification) _type; }
		}

		/// <summary>
		/// Получает необработанное значение типа блока данных.
		/// </summary>
		public byte RawType
		{
			get { return _type; }
		}

		public StructureQualifier Structure
		{
			get { return _structure; }
		}

		/// <summary>
		/// Получает сведения информационного объекта.
		/// </summary>
		public ReadOnlyCollection<byte> BinaryContent
		{
			get { return _binaryContent; }
		}
	}
}
