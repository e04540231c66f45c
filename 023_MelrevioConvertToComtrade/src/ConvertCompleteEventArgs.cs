/*
 * Event data for a finished conversion, carrying the oscillogram, cfg and dat file names and a CZG
 * version.
 */
using System;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.ConvertToComtrade 
{
	public class ConvertCompleteEventArgs : EventArgs
	{
		public string CfgFileName;
		public string DatFileName;
		public string OscFileName;
		public CZGVersion CZGVersion;

		/// <summary>
		/// Parameters come in osc, cfg, dat order.
		/// </summary>
		public ConvertCompleteEventArgs(string oscfilename, string cfgfilename, string datfilename, CZGVersion cZGVersion)
		{
			OscFileName = oscfilename;
			CfgFileName = cfgfilename;
			DatFileName = datfilename;
			CZGVersion = cZGVersion;
		}
	}
}
