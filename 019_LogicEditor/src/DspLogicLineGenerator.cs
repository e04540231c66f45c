/*
 * Turns connectors, masks and function codes into the hex lines of a DSP logic file and counts
 * unbound connectors as errors. Every address, mask and code passes through GetData, so subclasses
 * that override it or GetWordAddress change the whole output. A connector's address and mask come
 * from its direct binding or, for an inverted input, from its real binding. GetConnectorLines
 * writes them as two commented lines. ErrorsCount keeps growing across calls until
 * ResetErrorsCounter.
 */
using System;
using System.Collections.Generic;
using LogicEditor.Graph.LogicElements;

using Syrotec.AltFXtension;

namespace LogicEditor
{
	/// <summary>
	/// Формирует текст логики
	/// </summary>
	internal class DspLogicLineGenerator
	{
		#region Свойства

		/// <summary> Количество ошибок при формировании текста логики </summary>
		public int ErrorsCount { get; protected set; }

		/// <summary>
		/// Использовать относительне адреса
		/// </summary>
		public bool UseRelatedAddresses { get; set; }
		#endregion

		public DspLogicLineGenerator()
		{
			// Relative addresses are the default: a buffer code prefix is written, and GetData is
			// not padded to six digits.
			UseRelatedAddresses = true;
		}

		#region Строитель

		/// <summary>
		/// Перевод в 16 СС и форматирование строки с адресным словом
		/// </summary>
		public virtual string GetData(long data)
		{
			// Example: 26 gives 001A, and with absolute addresses 001A00; values above FFFF keep
			// all their digits.
			string result = Convert.ToString(data, 16).PadLeft(4, '0');
			if (!UseRelatedAddresses)
				result = result.PadRight(6, '0');
			return result.ToUpper();
		}

		public virtual string GetWordAddress(BlockConnector conn)
		{
		    LogicalElement parent = conn.Parent;

            // Direct connections and outputs use the connector's own binding; an inverted input
            // uses the real binding behind the inversion.
            if ((conn.connectLineMode == ConnectLineMode.Direct) || (conn.ConnectorType == ConnectorType.Out))
            {
                if (conn.BufferCode == LogicBufferType.None)
                {
                    string pinName = string.Empty;
                    if (conn.Parent != null)
                    {
                        if (conn.Parent.Parent != null)
                            pinName = conn.Parent.Parent.Name + "->";
                        pinName += conn.Parent.Name;
                        pinName = " элемента " + pinName;
                        switch (conn.ConnectorType)
                        {
                            case ConnectorType.In:
                                pinName = "Вход #" + conn.Parent.Inputs.IndexOf(conn) + "(c нуля) " + pinName;
                                break;
                            case ConnectorType.Out:
                                pinName = "Выход #" + conn.Parent.Outputs.IndexOf(conn) + "(c нуля) " + pinName;
                                break;
                            default:
                                break;
                        }

                        if (parent != null)
                            pinName = parent.Name + ": " + pinName;
                    }
                    // An unbound pin is counted and reported but still formatted, so compilation
                    // goes on and the caller sees the total in ErrorsCount.
                    ErrorsCount++;
                    MessageHelper.ShowError(null, pinName + " не имеет привязки, что может привести к неправильной работе логики.");
				}
                return GetWordAddress(conn.BufferCode, conn.GetAddress(0));
			}
			else
			{
                if (conn.realBufferCode == LogicBufferType.None)
				{
					string pinName = string.Empty;
                    if (conn.Parent != null)
                        pinName = " #" + conn.Parent.Inputs.IndexOf(conn as BlockConnector) + "(c нуля)" + " элемента " + conn.Parent.Name;
                    ErrorsCount++;
                    MessageHelper.ShowError(null, (parent == null ? "" : parent.Name + ": ") + "Инверсный вход " + pinName +
                                            " не имеет привязки, что может привести к неправильной работе логики.");
				}
				return GetWordAddress(conn.realBufferCode, conn.RealInvertAddress);
			}
		}

		/// <summary>
		/// Форматирование строки для адреса
		/// </summary>
		public virtual string GetWordAddress(LogicBufferType logicBufferType, int wordAddress)
		{
			if (UseRelatedAddresses)
			{
				// The first two of the four digits are dropped after the code: Output (code 2) at
				// word 0x45 gives 0045, then 45, so G245. Codes above 9 appear as hex letters.
				var result = "G" + Convert.ToString(DspLogicBufferCode.OfLogicBuffer(logicBufferType), 16).ToUpper() + GetData(wordAddress).Remove(0, 2);
				return result;
			}

			// Absolute mode writes no buffer code, only the number padded to six digits.
			return GetData(wordAddress);
		}

		public virtual string GetBitMask(BlockConnector conn)
		{
			// The mask follows the same direct-or-inverted choice as the address.
			long bitMask = ((conn.connectLineMode == ConnectLineMode.Direct) || (conn.ConnectorType == ConnectorType.Out)) ? conn.GetMask() : conn.RealInvertMask;
			return GetData(bitMask);
		}

		public virtual string GetBitMask(long bitMask)
		{
			return GetData(bitMask);
		}

        public string GetConnectorLines(BlockConnector conn, string addressComment, string maskComment)
		{
			var connAddress = GetWordAddress(conn) + addressComment + Environment.NewLine;
			var connBitMask = GetBitMask(conn) + maskComment + Environment.NewLine;
			return connAddress + connBitMask;
		}

		public string GetConnectorLines(string wordAddress, string bitMask, string addressComment, string maskComment)
		{
			return wordAddress + addressComment + Environment.NewLine + bitMask + maskComment + Environment.NewLine;
		}

		public string GetFuncCodeLine(int funcCode, string funcName, string funcTitle, int function_count)
		{
			// Example: code 5, name AND, title T and number 3 give 0005 { AND -T  #3 }.
			return GetData(funcCode) + " { " + funcName + " -" + funcTitle + "  #" +
				        function_count + " }" + Environment.NewLine;
		}

		#endregion

       public void ResetErrorsCounter()
		{
			// GetDspLogic resets this before a pass and then adds the count to its caller's error
			// total.
			ErrorsCount = 0;
		}
    }
}
