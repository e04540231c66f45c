/*
 * Bundles what one oscillogram conversion needs: the source file, the destination directory, an
 * optional XML file name, the output format, and the progress and completion handlers.
 */
namespace Melrevio.ConvertToComtrade 
{
	public struct OscillConvertInfo
	{
		public ConvertCompleteEventHandler ConvertCompleteHandler;
		public string DestDirName;
		public string OscillFileName;
		public string RsxXmlFileName;
		public ProgressUpdateEventHandler ProgressUpdateHandler;
		public OscFileFormat OscFormat;

		/// <summary>
		/// The XML name defaults to null and the format to CfgDatHdrInf, so four arguments suffice.
		/// </summary>
		public OscillConvertInfo(string oscillfilename, 
			string destdirname, 
			ProgressUpdateEventHandler progressupdatehandler, 
			ConvertCompleteEventHandler convertcompletehandler,
			string xmlFileName = null,
			OscFileFormat oscFormat = OscFileFormat.CfgDatHdrInf)
		{
			OscillFileName = oscillfilename;
			DestDirName = destdirname;
			RsxXmlFileName = xmlFileName;
			ProgressUpdateHandler = progressupdatehandler;
			ConvertCompleteHandler = convertcompletehandler;
			OscFormat = oscFormat;
		}
	}
}
