/*
 * Signals that reception of data units should stop. Both constructors use the same fixed message,
 * and the second one also wraps the exception that caused the stop.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
	/// <summary>
	/// Исключение прерывания приема блоков данных прикладного уровня.
	/// </summary>
	public class StopAsduReceivingException : System.Exception
	{
		public StopAsduReceivingException() : base("Исключение прерывания приема блоков данных прикладного уровня.") { }

		public StopAsduReceivingException(System.Exception innerException) 
			: base("Исключение прерывания приема блоков данных прикладного уровня.", innerException) { }
	}
}
