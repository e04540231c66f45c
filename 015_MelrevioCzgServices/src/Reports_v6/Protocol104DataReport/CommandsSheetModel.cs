/*
 * Keeps the configuration and exposes its switch controls only from core 7.1.0.7. On older cores
 * SwitchControls stays null, and the generator then writes only the alarm reset row.
 */
using Melrevio.CzgServices.Reports;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6.Protocol104DataReport
{
	class CommandsSheetModel : ExcelReportSheetModel
	{
		CzgConfig2 _config;

		public CzgSwitchControls SwitchControls;

		public override string SheetName
		{
			get { return Properties.Resources.ProtocolData103_104SheetName_Commands; }
		}

		public override void Initialize(CzgConfig2 czgConfig)
		{
			_config = czgConfig;
			if (_config.VerCore >= (CZGVersion)"7.1.0.7")
				SwitchControls = _config.SwitchControls;
		}
	}
}
