using Melrevio.CzgServices.Reports_v6;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.CooperationConfigWithExcel.ConfigSections
{
    /// <summary>
    /// На этом листе перечислены настраеваемые расчётные физические величины, которые мы можем "посчитать"
    /// на БЦВ (так называемые CalcMeasuring). Это могут быть как измеренные аналоги, так и сложные формулы,
    /// заданные пользователем, либо выражения, которые к нам пришли с цепных схем.
    /// Крч, это разные сложные аналоговые сигналы.
    /// </summary>
    internal class CalculatedMeasuringsSheetModel : ExcelConfigSheetModel
    {
        public override string SheetName
        {
            get { return ConfigurationSheetNames.CalculatedMeasurings; }
        }

        /// <summary>
        /// Only keeps the config; the generator reads the measurings from it when the sheet is
        /// written.
        /// </summary>
        public override void Initialize(CzgConfig2 czgConfig)
        {
            this.CzgConfig = czgConfig;
        }
    }
}
