/*
 * An int-backed enum of four one-letter members, with Unknown as 4.
 */
namespace Comtrade
{
	public enum SyncVectorComponentSign : int
	{
		r = 0x00,
		i = 0x01,
		m = 0x02,
		a = 0x03,

		Unknown = 0x04
	}
}
