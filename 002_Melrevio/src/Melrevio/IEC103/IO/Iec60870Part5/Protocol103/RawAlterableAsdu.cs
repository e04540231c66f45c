/*
 * Builds an outgoing data unit from raw byte values for type, structure, cause, Fun and Inf, plus
 * an arbitrary byte body appended after the six-byte header. The Changing hook caps the body at
 * 247 bytes, so the full frame is at most 253 bytes.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
    using System;
	using System.Collections.Generic;
	using Melrevio.IEC103.IO.AuxClasses;

	/// <summary>
	/// Блок данных прикладного уровня. 
	/// </summary>
	public class RawAlterableAsdu : AlterableAsdu
	{
		#region Поля

		private const int MaxLengthOfContent = 247;

		private readonly ControlledCollection<byte> _binaryContent = new ControlledCollection<byte>();
		private byte _structure;
		private byte _type = 0x00;

		/// <summary>
		/// Инициализирует новый блок данных.
		/// </summary>
		public RawAlterableAsdu()
		{
			// Subscribing here makes every insert through BinaryContent pass the length check.
			_binaryContent.Changing += _binaryContent_Changing;
		}

		#endregion

		protected override TypeIdentification Type
		{
			// Casts the raw byte, so the base serializer writes RawType unchanged at byte 0,
			// including values with no named enum member.
			get { return (TypeIdentification)_type; }
		}

		public byte RawType
		{
			get { return _type; }
			set { _type = value; }
		}

		protected override StructureQualifier Structure
		{
			get { return (StructureQualifier)_structure; }
		}

		public byte RawStructure
		{
			get { return _structure; }
			set { _structure = value; }
		}

		protected override int BytesCount
		{
			get { return 6 + _binaryContent.Items.Count; }
		}

		/// <summary>
		/// Exposes the cause as a raw byte, and any value round-trips through the enum cast.
		/// </summary>
		public new byte CauseOfTransmission
		{
			get { return (byte) base.CauseOfTransmission; }
			set { base.CauseOfTransmission = (CauseOfTransmToControl)value; }
		}

		public new byte Fun
		{
			get { return base.Fun; }
			set { base.Fun = value; }
		}

		public new byte Inf
		{
			get { return base.Inf; }
			set { base.Inf = value; }
		}

		public IList<byte> BinaryContent
		{
			get { return _binaryContent.Collection; }
		}

		private void _binaryContent_Changing(object sender, CollectionChangingEventArgs<byte> e)
		{
			// Only inserts are limited, so the 248th byte is refused and other operations are not
			// checked.
			if (e.Operation == OperationAtCollection.Insert && 
				_binaryContent.Items.Count >= MaxLengthOfContent)
					throw new OperationException("Невозможно превысить максимальную длину блока данных.");
		}

		public override byte[] GetBytes()
		{
			var bytes = base.GetBytes();
			// The body is copied to offset 6, right after the header the base wrote.
			_binaryContent.Items.CopyTo(bytes, 6);
			return bytes;
		}
		
	}
}
