using System.Collections.Generic;

#pragma warning disable 1591

namespace Melrevio.Switch
{
	/// <summary>
	/// Cтартовое количество включений/отключений для каждого коммутационного аппарата.
	/// </summary>
	public class StartSwitchInfo
	{
		/// <summary>
		/// Cтартовое количество отключений для каждого коммутационного аппарата.
		/// </summary>
		public List<ushort> SwitchOffs = new List<ushort>();

		/// <summary>
		/// Cтартовое количество включений для каждого коммутационного аппарата.
		/// </summary>
		public List<ushort> SwitchOns = new List<ushort>();
	}
}
