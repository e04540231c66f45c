/*
 * Delegate shapes for reading values, optionally by group index, and for writing them with a bool
 * success result.
 */
using System.Collections.Generic;

namespace IEC61850TreeModel.Classes {
	public delegate object GetGroupValue(int groupIndex);
	public delegate object GetValue();
	public delegate List<object> GetValues();
	public delegate bool SetGroupValue(object o, int groupIndex);
	public delegate bool SetValue(object o);
}
