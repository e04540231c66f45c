using System.Collections.Generic;
using Melrevio.CzgServices.Reports_v6;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.CooperationConfigWithExcel.ConfigSections
{
    /// <summary>
    /// Новый отчётный лист, который будет служить инфобазой для кооперации. Тут в ячейках в привычном вертикальном столбике будут указаны названия классов и всё такое.
    /// </summary>
    internal class CommonSheetModel : ExcelReportSheetModel
    {
        /// <summary>
        /// Fixed sheet name, not taken from ConfigurationSheetNames.
        /// </summary>
        public override string SheetName { get { return "Common"; } }

        public List<string> UnitNames = new List<string>();

        /// <summary>
        /// Collects unit names in list order. Calling it again appends a second copy.
        /// </summary>
        public override void Initialize(CzgConfig2 czgConfig)
        {
            foreach (var unit in czgConfig.LZGConfig.UnitList)
            {
                UnitNames.Add(unit.Name);
            }
        }
    }
}
