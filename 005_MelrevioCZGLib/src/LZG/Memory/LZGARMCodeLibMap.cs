using System;
using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Version;
using System.Globalization;

namespace Melrevio.CZGLib.LZG.Memory
{
	/// <summary>
	/// Представляет составляющую LZG-аспекта "Memory", которая соотносит
	/// ячейку памяти с соответствующим объектом, отображаемым в сервере OPC СИФУ.
	/// </summary>
	[Serializable]
	public class LZGARMCodeLibMap 
		: LzgComponent
	{
		public LZGARMCodeLibMap(LZGConfig owner) : base(owner) { }

		public const string _ComponentName = "ArmCodeLibMap";
		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		#region Размеры блоков из armcodelibmap.dat
		// Размер блока с датой и временем
		public readonly int OPCServerDateTimeBlockSize = 4;// 4 ячейки OPC Server-а по 2 байта

		// Размер тест ИМОСа в блоке OPC Server-а
		public readonly int OPCServerIMOSBlockSize = 16;// 8 байт = 16 двухбайтовых числа

		// Размер блока вх/вых дискретов
		public readonly int OPCServerInOutZaBlockSize = 6;// 3 ячейки OPC Server-а по 2 байта

		// Размер блока вых. матрицы
		public readonly int OPCServerOutMatrSize = 24;

		// Размер блока защиты и пароля
		public readonly int OPCServerPSWSize = 4;

		// Размер блока вх/вых дискр. и уставок
		public readonly int OPCServerInOutZaUstSize = 6;// 3 ячейки OPC Server-а по 2 байта

		// Размер блока отлаживаемых программ
		public readonly int OPCServerPrcBlockSize = 16;
		#endregion

		List<LZGMemoryBlock> m_CodeBlocks = new List<LZGMemoryBlock>();

		/// <summary>
		/// Elements are named "1", "2", ... in the file, so element i is read by the name i+1.
		/// </summary>
		internal void Load(IETALReader loader)
		{
			int blocksCount = loader.GetElementsCount(ComponentName);

			for (int i = 0; i < blocksCount; i++)
			{
				string curBlockName = (i + 1).ToString(CultureInfo.InvariantCulture);

				// The address is stored as hex text; a missing value gives "0" and thus address 0.
				string addrString = loader.ReadElementParameterAsString(ComponentName, curBlockName, 0, "0");
				int addr = Convert.ToInt32(addrString, 16);

				int count = loader.ReadElementParameterAsInt(ComponentName, curBlockName, 1, 0);

				// 11.07.2012 Проврека совместимости с версией LZG.Version >= 3.8.1.0
				int m_BufferIndex = 0;
				int m_OffsetInBuffer = 0;

				if (Owner.LZGVersion >= (CZGVersion)"3.8.1.0")
				{
					m_BufferIndex = loader.ReadElementParameterAsInt(ComponentName, curBlockName, 2, 0);
					string str_OffsetInBuffer = loader.ReadElementParameterAsString(ComponentName, curBlockName, 3, "0");
					// The offset is hex text, unlike the buffer index, which is read as a decimal
					// integer.
					m_OffsetInBuffer = Convert.ToInt32(str_OffsetInBuffer, 16);
				}

				LZGMemoryBlock block = new LZGMemoryBlock(addr, count, m_BufferIndex, m_OffsetInBuffer);

				m_CodeBlocks.Add(block);
			}

		}
		public LZGMemoryBlock this[int index]
		{
			get
			{
				return GetCodeBlock(index);
			}
		}
		public LZGMemoryBlock this[ARMCodeLibMapBlockIndex index]
		{
			get
			{
				return GetCodeBlock(index);
			}
		}


		/// <summary>
		/// Out-of-range indices give null instead of throwing; a negative index still throws from
		/// List.
		/// </summary>
		public LZGMemoryBlock GetCodeBlock(int index)
		{
			if (index < m_CodeBlocks.Count)
				return m_CodeBlocks[index];
			else
				return null;
		}
		public LZGMemoryBlock GetCodeBlock(ARMCodeLibMapBlockIndex index)
		{
			if ((int)index < m_CodeBlocks.Count)
				return m_CodeBlocks[(int)index];
			else
				return null;
		}

		/// <summary>
		/// Получить адрес блока OPC-сервера, в котором хранится тест ИМОС.
		/// </summary>
		/// <remarks>
		/// Float.
		/// </remarks>
		public int OPCServerIMOSBlockAddress
		{

			get
			{
				// The test block follows the 4-cell date/time block; with a block at 0x100 this
				// yields 0x104. A missing data block gives 0.
				return (GetCodeBlock(ARMCodeLibMapBlockIndex.OPCServerData)?.Address + OPCServerDateTimeBlockSize) ?? 0;
			}

		}

		/// <summary>
		/// Получить адрес блока OPC-сервера, в котором хранятся вх/вых дискреты
		/// </summary>
		/// <remarks>
		/// Unsigned 1 byte
		/// </remarks>
		public int OPCServerInOutZaBlockAddress
		{
			get
			{
				// Each address below adds the sizes of all blocks before it, so these sizes and
				// this order must match the device layout.
				return (GetCodeBlock(ARMCodeLibMapBlockIndex.OPCServerData)?.Address + OPCServerDateTimeBlockSize + OPCServerIMOSBlockSize) ?? 0;
			}
		}

		/// <summary>
		/// Получить адрес блока OPC-сервера, в котором хранятся отлаживаемые программы
		/// </summary>
		/// <remarks>
		/// Float.
		/// </remarks>
		public int OPCServerPrcBlockAddress
		{
			get
			{
				return (GetCodeBlock(ARMCodeLibMapBlockIndex.OPCServerData)?.Address + OPCServerDateTimeBlockSize +
						OPCServerIMOSBlockSize + OPCServerInOutZaBlockSize) ?? 0;
			}
		}

		/// <summary>
		/// Получить адрес блока OPC-сервера, в котором хранятся парам. защиты и выходная матрица
		/// </summary>
		/// <remarks>
		/// Float.
		/// </remarks>
		public int OPCServerOutMatrBlockAddress
		{
			get
			{
				// Here the debug-program block (16) precedes the matrix; with base 0x100 the
				// matrix starts at 0x100+4+16+6+16 = 0x12A.
				return (GetCodeBlock(ARMCodeLibMapBlockIndex.OPCServerData)?.Address + OPCServerDateTimeBlockSize +
						OPCServerIMOSBlockSize + OPCServerInOutZaBlockSize + OPCServerPrcBlockSize) ?? 0;
			}
		}

		/// <summary>
		/// Получить адрес блока OPC-сервера, в котором хранится пароль
		/// </summary>
		/// <remarks>
		/// Float.
		/// </remarks>
		public int OPCServerPSWBlockAddress
		{
			get
			{
				// Password follows the 24-cell matrix: with base 0x100 it starts at 0x142.
				return (GetCodeBlock(ARMCodeLibMapBlockIndex.OPCServerData)?.Address + OPCServerDateTimeBlockSize +
						OPCServerIMOSBlockSize + OPCServerInOutZaBlockSize + OPCServerPrcBlockSize +
						OPCServerOutMatrSize) ?? 0;
			}
		}
		/// <summary>
		/// Получить адрес блока OPC-сервера, в котором хранятся состояния дискретов (вх/вых) и уставки
		/// </summary>
		public int OPCServerInOutZaUstBlockAddress
		{
			get
			{
				// Last block, after the 4-cell password: with base 0x100 it starts at 0x146.
				return (GetCodeBlock(ARMCodeLibMapBlockIndex.OPCServerData)?.Address + OPCServerDateTimeBlockSize +
						OPCServerIMOSBlockSize + OPCServerInOutZaBlockSize + OPCServerPrcBlockSize + OPCServerOutMatrSize +
						OPCServerPSWSize) ?? 0;
			}
		}

		public int CodeBlocksCount => m_CodeBlocks.Count;
	}
}
