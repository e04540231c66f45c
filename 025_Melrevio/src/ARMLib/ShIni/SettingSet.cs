/*
 * Names one settings set and formats it as "index. description". The index is the second part of
 * the name split on "_" and ".", so "a_2.b" gives 2, and an empty name leaves the index at 0.
 */
using System;

namespace Melrevio.ARMLib.ShIni
{
	public class SettingSet
	{
		public string ConfName = String.Empty;
		public string Description = String.Empty;
		private readonly int Index;

		public SettingSet(string confName, string description)
		{
			ConfName = confName;
			if (!string.IsNullOrEmpty(confName))
			{
				string[] arr = confName.Split(new[] {"_","."}, StringSplitOptions.RemoveEmptyEntries);
				Index = Convert.ToInt32(arr[1]);
			}
			Description = description;
		}

		public override string ToString()
		{
			return string.Format("{0}. {1}", Index, Description);
		}
	}
}
