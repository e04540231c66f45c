/*
 * Three version identifiers, with implicit values 0, 1 and 2.
 */
#pragma warning disable 1591

namespace Melrevio.Switch
{
	public enum SwitchVersion
	{
		Sw_1_0_0_0,
		Sw_1_0_0_2,
		Sw_1_1_0_0
	}
}
