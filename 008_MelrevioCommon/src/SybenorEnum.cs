/*
 * Maps TestGroupEnum values to localized resource strings and back again.
 */
using System.Windows.Forms;
using System.Resources;
using Melrevio.Common.Properties;

namespace Melrevio.Common
{
	public class SybenorEnum
	{
		/// <summary>
		/// Undefined, and any value without a case, gets the Undefined name.
		/// </summary>
		public static string GetTestGroupName(TestGroupEnum group)
		{
			switch (group)
			{
				case TestGroupEnum.All:
					{
						return Resources.TestGroupEnum_All;
					}
				case TestGroupEnum.GroupR:
					{
						return Resources.TestGroupEnum_GroupR;
					}
				case TestGroupEnum.GroupX:
					{
						return Resources.TestGroupEnum_GroupX;
					}
				case TestGroupEnum.GroupZ:
					{
						return Resources.TestGroupEnum_GroupZ;
					}
				case TestGroupEnum.Clock:
					{
						return Resources.TestGroupEnum_Clock;
					}
				case TestGroupEnum.Undefined:
				default:
					break;
			}
			return Resources.TestGroupEnum_Undefined;
		}

		/// <summary>
		/// Compares with == against the current resource strings, which is an exact ordinal match;
		/// a name from another culture, different casing or unknown text gives Undefined.
		/// </summary>
		public static TestGroupEnum GetTestGroupType(string st)
		{
			if (st == Resources.TestGroupEnum_Undefined)
				return TestGroupEnum.Undefined;
			if (st == Resources.TestGroupEnum_All)
				return TestGroupEnum.All;
			if (st == Resources.TestGroupEnum_GroupR)
				return TestGroupEnum.GroupR;
			if (st == Resources.TestGroupEnum_GroupX)
				return TestGroupEnum.GroupX;
			if (st == Resources.TestGroupEnum_GroupZ)
				return TestGroupEnum.GroupZ;
			if (st == Resources.TestGroupEnum_Clock)
				return TestGroupEnum.Clock;
			return TestGroupEnum.Undefined;
		}
	}
}
