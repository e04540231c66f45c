/*
 * Provides the list component holding one IEC 104 client group's signals, built on the owning
 * config.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
	public class CzgIec104ClientSignalList : CzgElementListComponent2<CzgIec104ClientSignal>
	{
		public override string ComponentName => null;

		public CzgIec104ClientSignalList(CzgConfig2 owner) : base(owner)
		{
		}
	}
}
