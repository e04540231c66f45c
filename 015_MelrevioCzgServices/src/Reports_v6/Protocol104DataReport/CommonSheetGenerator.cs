/*
 * Writes the model's configuration name into the cell named Configuration_name. The model must
 * have been initialized first.
 */
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports_v6.Protocol104DataReport
{
	class CommonSheetGenerator : ExcelReportSheetGenerator<CommonSheetModel>
	{
		public override void Perform(Worksheet worksheet, CommonSheetModel sheetModel)
		{
			Range name = worksheet.GetRange("Configuration_name");
			name.Value2 = sheetModel.Name;
		}
	}
}
