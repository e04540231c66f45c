/*
 * Holds one LED's state as plain settable properties: the bit, block address and block index it
 * occupies, the bit buffer it belongs to, its color and its on/off value. Nothing here validates
 * or links them.
 */
using Melrevio.CzgServices.CZGImport;
namespace Melrevio.ARMLib.Discretes.BlockStates
{
	//Состояние светодиода
	public class BlockLedInfo
	{
		/// <summary>
		/// The parameterless constructor leaves the three numbers at -1, the buffer at MatrixOut,
		/// the color at Green and Value at false.
		/// </summary>
		private int m_BitNumber = -1;
		private int m_BlockAddress = -1;
		private int m_BlockIndex = -1;
		private BitBufferType m_BufferType = BitBufferType.MatrixOut;
		private LedColor m_Color = LedColor.Green;

		public BlockLedInfo() {}

		public BlockLedInfo(int bitNumber, int blockAddress, int blockIndex, BitBufferType bufferType,
							LedColor color, bool value)
		{
			BitNumber = bitNumber;
			BlockAddress = blockAddress;
			BlockIndex = blockIndex;
			BufferType = bufferType;
			Color = color;
			Value = value;
		}

		public int BlockIndex
		{
			get { return m_BlockIndex; }
			set { m_BlockIndex = value; }
		}

		public int BlockAddress
		{
			get { return m_BlockAddress; }
			set { m_BlockAddress = value; }
		}

		public int BitNumber
		{
			get { return m_BitNumber; }
			set { m_BitNumber = value; }
		}

		public LedColor Color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public bool Value { get; set; }

		public BitBufferType BufferType
		{
			get { return m_BufferType; }
			set { m_BufferType = value; }
		}
	}
}
