/*
 * Generator for the 5.0 format with wider fields: data and masks become eight hex digits, and an
 * address becomes a two-digit buffer code followed by a six-digit word address.
 */
using System;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
	/// <summary>
	/// Формирует текст логики
	/// </summary>
	internal class DspLogicLineGenerator_5_0 : DspLogicLineGenerator_4_2
	{
		#region Строитель

		public override string GetData(long data)
		{
			// Example: 0x1A gives 0000001A.
			string result = Convert.ToString(data, 16).PadLeft(8, '0');
			if (!UseRelatedAddresses)
				result = result.PadRight(6, '0');
			return result.ToUpper();
        }

		/// <summary>
		/// Static form for unsigned values, padded to eight digits whatever the address mode.
		/// </summary>
		public static string GetData32(UInt32 data)
		{
			string result = Convert.ToString(data, 16).PadLeft(8, '0');
			return result.ToUpper();
		}

		public string GetData24(int data)
		{
			string result = Convert.ToString(data, 16).PadLeft(6, '0');
			if (!UseRelatedAddresses)
				result = result.PadRight(6, '0');
			return result.ToUpper();
		}

		/// <summary>
		/// Форматирование строки для адреса
		/// </summary>
		public override string GetWordAddress(LogicBufferType logicBufferType, int wordAddress)
		{
			int bufferCode = DspLogicBufferCode.OfLogicBuffer(logicBufferType);
			int subBufferAddress = wordAddress;

			// Output (code 2) at word 0x45 gives G02000045; a code above FF or an address above
			// FFFFFF widens its field.
			return string.Format("G{0}{1}", Convert.ToString(bufferCode, 16).ToUpper().PadLeft(2, '0'), GetData24(subBufferAddress));
		}

		public override string GetBitMask(BlockConnector conn)
		{
			long bitMask = ((conn.connectLineMode == ConnectLineMode.Direct) || (conn.ConnectorType == ConnectorType.Out)) ? conn.GetMask() : conn.RealInvertMask;
			return GetData(bitMask);
        }

		public override string GetBitMask(long bitMask)
		{
			return GetData(bitMask);
		}
		#endregion
    }
}
