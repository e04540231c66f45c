/*
 * Holds the five read and write timeouts of a serial port as plain integer fields and can write
 * them out as text.
 */
namespace Melrevio.IEC103.IO.Serial.LeftSerialStream
{
	public struct SerialTimeouts
	{
		public int ReadIntervalTimeout;
		public int ReadTotalTimeoutMultiplier;
		public int ReadTotalTimeoutConstant;

		public int WriteTotalTimeoutMultiplier;
		public int WriteTotalTimeoutConstant;

		/// <summary>
		/// The arguments go by position: r1 to r3 fill the three read fields in declaration order,
		/// and w1 and w2 fill the two write fields.
		/// </summary>
		public SerialTimeouts(
			int r1, int r2, int r3, int w1, int w2)
		{
			ReadIntervalTimeout = r1;
			ReadTotalTimeoutMultiplier = r2;
			ReadTotalTimeoutConstant = r3;

			WriteTotalTimeoutMultiplier = w1;
			WriteTotalTimeoutConstant = w2;
		}

		public override string ToString()
		{
			// Each field goes on its own line ending in CRLF, the last one included.
			return "ReadIntervalTimeout: " + ReadIntervalTimeout + "\r\n" +
				"ReadTotalTimeoutMultiplier: " + ReadTotalTimeoutMultiplier + "\r\n" +
				"ReadTotalTimeoutConstant: " + ReadTotalTimeoutConstant + "\r\n" +
				"WriteTotalTimeoutMultiplier: " + WriteTotalTimeoutMultiplier + "\r\n" +
				"WriteTotalTimeoutConstant: " + WriteTotalTimeoutConstant + "\r\n";
		}
	}
}
