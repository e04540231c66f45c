/*
 * Builds one padded number string for a log line and, for addresses, prefixes it with the
 * connector's buffer. It repeats the DSP line generator's binding check: an unbound connector is
 * counted in errcount and reported, and the unprefixed number is returned.
 */
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
	internal static class LogHelper
	{
		/// <summary>
		/// Получить адресную строку из целого числа
		/// </summary>
		/// <param name="data">число, из которого строится адрес</param>
        /// <param name="baseNumCount">количество цифр в числе</param>
        /// <param name="allnumcount">количество всех разрядов адреса</param>
        /// <param name="forwardChar">символ, заполняющий адресную строку в начале</param>
        /// <param name="dataBase">система исчисления числа</param>
        /// <param name="conn">коннектор, по которому строяться адреса</param>
		/// <param name="parentelem">элемент, к которому относится коннектор</param>
        /// <param name="backChar">символ, заполняющий адресную строку в конце</param>
        /// <param name="errcount">количество ошибок компиляции</param>
        /// <param name="IsAddress">определяет нужно ли разворачивать адреса</param>
		public static string GetLogDataString(LogicalElement parentelem, ref int errcount, int data, int baseNumCount, int allnumcount, char forwardChar, char backChar, int dataBase,
                                       PrimConnector conn, bool IsAddress)
		{
			// Digits are in base dataBase and stay lowercase until the final ToUpper.
			string result = System.Convert.ToString(data, dataBase);

            // Example: data 26, base 16, counts 4 and 6, fill '0' on both sides: 1a becomes 001a,
            // then 001a00, then 001A00. A number already longer than baseNumCount is not cut.
            for (int w = result.Length, i = 0; i < (baseNumCount - w); i++)
				result = forwardChar + result;
			for (int i = 0; i < (allnumcount - baseNumCount); i++)
				result = result + backChar;
            // conn is read only inside this branch, so it may be null when IsAddress is false.
            if (IsAddress)
            {
                if ((conn.connectLineMode == ConnectLineMode.Direct) || (conn.ConnectorType == ConnectorType.Out))
                {
                    // A bound connector gets G, the buffer's enum value in decimal, then the
                    // string without its first two characters: value 2 with 001A00 gives G21A00.
                    // This uses the enum number, not the DspLogicBufferCode table.
                    if (conn.BufferCode == LogicBufferType.None)
                    {
                        string str = string.Empty;
                        if (conn.Parent != null)
                        {
                            if (conn.Parent.Parent != null)
                                str = conn.Parent.Parent.Name + "->";
                            str += conn.Parent.Name;
                            str = " элемента " + str;
                            switch (conn.ConnectorType)
                            {
                                case ConnectorType.In:
                                    str = "Вход #" + conn.Parent.Inputs.IndexOf(conn as BlockConnector) + "(c нуля) " + str;
                                    break;
                                case ConnectorType.Out:
                                    str = "Выход #" + conn.Parent.Outputs.IndexOf(conn as BlockConnector) + "(c нуля) " + str;
                                    break;
                                default:
                                    break;
                            }
                            if (parentelem != null)
                                str = parentelem.Name + ": " + str;
                        }
                        // The count goes back through errcount, and the unprefixed string is still
                        // returned.
                        errcount++;
                        MessageHelper.ShowError(null, str + " не имеет привязки, что может привести к неправильной работе логики.");
                    }
                    else
                        result = "G" + (int)conn.BufferCode + result.Remove(0, 2);
                }
                else
                {
                    // Inverted inputs check the real binding instead and are prefixed the same
                    // way.
                    if (conn.realBufferCode == LogicBufferType.None)
                    {
                        string str = "";
                        if (conn.Parent != null)
                            str = " #" + conn.Parent.Inputs.IndexOf(conn as BlockConnector) + "(c нуля)" + " элемента " + conn.Parent.Name;
                        errcount++;
                        MessageHelper.ShowError(null, (parentelem == null ? "" : parentelem.Name + ": ") + "Инверсный вход " + str + " не имеет привязки, что может привести к неправильной работе логики.");
                    }
                    else
                        result = "G" + (int)conn.realBufferCode + result.Remove(0, 2);
                }
            }
            return result.ToUpper();
		}
    }
}
