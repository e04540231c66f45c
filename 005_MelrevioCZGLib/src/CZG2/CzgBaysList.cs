/*
 * Typed child list holding the CzgBay entries of an owning CZGObject.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
	public class CzgBaysList : CzgChildObjectList<CzgBay>
	{
		public CzgBaysList(CZGObject owner) : base(owner)
		{
		}
	}
}
