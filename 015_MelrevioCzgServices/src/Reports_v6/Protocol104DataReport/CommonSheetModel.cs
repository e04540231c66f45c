/*
 * Gives the common sheet a name made of the client's delivery name and name, joined by a space.
 * Both are read from the configuration stored by Initialize.
 */
using Melrevio.CzgServices.Reports;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CzgServices.Reports_v6.Protocol104DataReport
{
	class CommonSheetModel : ExcelReportSheetModel
	{
		CzgConfig2 _config;

		public string Name
		{
			get
			{
				return _config.Client.DeliveryName + " " + _config.Client.Name;
			}
		}

		public override string SheetName
		{
			get { return "Common"; }
		}

		public override void Initialize(CzgConfig2 czgConfig)
		{
			_config = czgConfig;
		}
	}
}
