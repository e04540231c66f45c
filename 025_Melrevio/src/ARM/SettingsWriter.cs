using System;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARM
{
	/// <summary>
	/// Аргументы события скачивания файла уставок.
	/// </summary>
	public class SettingsWriterEventArgs : EventArgs
	{
		/// <summary>
		/// Путь к файлу назначения.
		/// </summary>
		public string DestFileName = string.Empty;
		/// <summary>
		/// Путь к исходному файлу.
		/// </summary>
		public string SourceFileName = string.Empty;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="sourcefilename">Путь к исходному файлу.</param>
		/// <param name="destfilename">Путь к файлу назначения.</param>
		public SettingsWriterEventArgs(string sourcefilename, string destfilename)
		{
			SourceFileName = sourcefilename;
			DestFileName = destfilename;
		}
	}

	/// <summary>
	/// Аргументы события о результате операции скачивания уставок.
	/// </summary>
	public class SettingsWriterOperationEventArgs : EventArgs
	{
		/// <summary>
		/// Состояние операции.
		/// </summary>
		public SettingsWriterOperation Status = SettingsWriterOperation.Error;
		/// <summary>
		/// Терминал.
		/// </summary>
		public Terminal Terminal = null;
		/// <summary>
		/// Код ошибки.
		/// </summary>
		public short CodeError = 0;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="status">Состояние операции.</param>
		/// <param name="terminal">Терминал.</param>
		/// <param name="codeError">Код ошибки.</param>
		public SettingsWriterOperationEventArgs(SettingsWriterOperation status, Terminal terminal = null, short codeError = 0)
		{
			// When called with only a status, Terminal defaults to null and CodeError to 0.
			Status = status;
			Terminal = terminal;
			CodeError = codeError;
		}
	}
}
