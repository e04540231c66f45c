/*
 * Event data reporting a conversion's position as a double, with the oscillogram file name.
 */
using System;

namespace Melrevio.ConvertToComtrade
{
	public class ProgressUpdateEventArgs : EventArgs
	{
		public string OscFileName;
		public double Pos;

		public ProgressUpdateEventArgs(double pos, string oscfilename)
		{
			Pos = pos;
			OscFileName = oscfilename;
		}
	}
}
