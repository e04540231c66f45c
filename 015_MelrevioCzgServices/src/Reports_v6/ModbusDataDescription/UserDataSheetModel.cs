/*
 * Hands the configuration's user data to the user-data generator, which checks both it and its
 * item list for null before use.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class UserDataSheetModel : ExcelReportSheetModel
    {
        public override string SheetName { get { return Resources.ModbusSheetName_UserData; } }

        public CzgUserData UserData;

        public override void Initialize(CzgConfig2 czgConfig)
        {
            UserData = czgConfig.UserData;
        }
    }
}
