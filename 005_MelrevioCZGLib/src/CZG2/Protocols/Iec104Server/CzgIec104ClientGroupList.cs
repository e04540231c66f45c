/*
 * Provides the list component for IEC 104 client groups in a config, plus a static lookup from a
 * group type to its localized display name.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
	public class CzgIec104ClientGroupList : CzgElementListComponent2<CzgIec104ClientGroup>
	{
		public override string ComponentName => null;

		public CzgIec104ClientGroupList(CzgConfig2 owner) : base(owner)
		{
		}

		/// <summary>
		/// Maps each of the four signal group values to its resource string; any other value
		/// throws, reporting the parameter name and the value.
		/// </summary>
		public static string GetGroupName(Iec104SignalGroup command)
		{
			switch (command)
			{
				case Iec104SignalGroup.SinglePointInformation:
					return Properties.Resources.Iec104S_SinglePoint;
				case Iec104SignalGroup.DoublePointInformation:
					return Properties.Resources.Iec104S_DoublePoint;
				case Iec104SignalGroup.ShortFloatingPointNumber:
					return Properties.Resources.Iec104S_ShortFloating;
				case Iec104SignalGroup.ValueWithTransientStateIndication:
					return Properties.Resources.Iec104S_ValueWithTransient;
				default:
					throw new System.ArgumentOutOfRangeException(nameof(command), command, null);
			}
		}
	}
}
