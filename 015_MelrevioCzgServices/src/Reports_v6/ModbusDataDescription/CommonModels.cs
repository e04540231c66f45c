/*
 * Holds the generator and model for the common sheet. The model copies the client's delivery name,
 * protected object and cabinet name and derives a pair of terminal addresses, and the generator
 * writes these four values into named cells.
 */
using System.Globalization;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class CommonSheetGenerator : ExcelReportSheetGenerator<CommonSheetModel>
    {
        public override void Perform(Microsoft.Office.Interop.Excel.Worksheet worksheet, CommonSheetModel sheetModel)
        {
            worksheet.GetCell("Common_DeliveryName").Value2 = sheetModel.DeliveryName;
            worksheet.GetCell("Common_ProtectObject").Value2 = sheetModel.ProtectObject;
            worksheet.GetCell("Common_CabinetName").Value2 = sheetModel.CabinetName;
            worksheet.GetCell("Common_TerminalAddresses").Value2 = sheetModel.TerminalAddresses;
        }
    }

    internal class CommonSheetModel : ExcelReportSheetModel
    {
        public override string SheetName { get { return "Common"; } }
        public string DeliveryName { get; private set; }
        public string ProtectObject { get; private set; }
        public string TerminalAddresses { get; private set; }
        public string CabinetName { get; private set; }

        public override void Initialize(CzgConfig2 czgConfig)
        {
            DeliveryName = czgConfig.Client.DeliveryName;
            ProtectObject = czgConfig.Client.ProtectObject;

            // The network address is moved to the odd member of its pair before formatting, so 6
            // gives "5, 6" and 7 gives "7, 8".
            int am = czgConfig.Soft.TerminalNetworkSettings.NetworkAddress;
            if (am % 2 == 0)
                am -= 1;

            TerminalAddresses = string.Format(CultureInfo.InvariantCulture, "{0}, {1}", am, am + 1);

            CabinetName = czgConfig.Client.Name;
        }
    }
}
