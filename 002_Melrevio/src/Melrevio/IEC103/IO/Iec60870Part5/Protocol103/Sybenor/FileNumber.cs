/*
 * File number codes; both values fit in 16 bits with bit 15 set.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
	public enum FileNumber
	{
		ConfigDcf = 0x8001,
		ConfigXlsRar = 0x8014,
	}
}
