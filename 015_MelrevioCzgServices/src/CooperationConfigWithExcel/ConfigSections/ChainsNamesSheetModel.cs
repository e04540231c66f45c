using Melrevio.CzgServices.Reports_v6;
using Melrevio.CZGLib.CZG2;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.CooperationConfigWithExcel.ConfigSections
{
    /// <summary>
    /// На этом листе в совершенно стандартном формате приведены нейтральные к маркам ТОРО названия входных/выходных цепей БЦВ, с которыми мы можем работать.
    /// Они очень длинные, и, конечно же, работать с ними вручную система кооперации не должна.
    /// </summary>
    internal class ChainsNamesSheetModel : ExcelConfigSheetModel
    {
        public override string SheetName
        {
            get { return ConfigurationSheetNames.ChainsNames; }
        }

        public override void Initialize(CzgConfig2 czgConfig)
        {
            this.CzgConfig = czgConfig;
        }
    }
}
