/*
 * Hardware interface entry, with only the data that LzgElement provides, such as Name.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
	[Serializable]
	public class LzgHardwareInterface : LZG.LzgElement<LzgHardwareInterfaceList>
	{
	}
}
