/*
 * Event data carrying a form's numeric ID and its new FormToolState; the constructor sets both
 * public fields.
 */
using System;

namespace Melrevio.Common
{
	public class FormToolStateChangeEventArgs : EventArgs
	{
		public int FormID = 0;
		public FormToolState ToolState = FormToolState.None;

		public FormToolStateChangeEventArgs(int formid, FormToolState toolstate)
		{
			FormID = formid;
			ToolState = toolstate;
		}
	}

}
