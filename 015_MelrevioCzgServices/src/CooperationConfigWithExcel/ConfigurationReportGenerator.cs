/*
 * Produces the configuration workbook from the "ConfgurationData.xlt" template by registering
 * three sheet model and generator pairs with the base generator: common, calculated measurings and
 * chain names.
 */
using System.Windows.Forms;
using Melrevio.CzgServices.CooperationConfigWithExcel.ConfigSections;
using Melrevio.CzgServices.Reports_v6;

namespace Melrevio.CzgServices.CooperationConfigWithExcel
{
    public sealed class ConfigurationReportGenerator : ExcelReportGenerator
    {
        /// <summary>
        /// Spelled exactly as the template file is named; correcting the spelling here alone would
        /// break the lookup.
        /// </summary>
        protected override string TemplateFileName { get { return "ConfgurationData.xlt"; } }

        protected override void DefineReportSheetGenerations(IDefineSheetGeneration defineSheetGeneration)
        {
            defineSheetGeneration.Using<CommonSheetModel, CommonSheetGenerator>();
            defineSheetGeneration.Using<CalculatedMeasuringsSheetModel, CalculatedMeasuringsSheetGenerator>();
            defineSheetGeneration.Using<ChainsNamesSheetModel, ChainsNamesSheetGenerator>();
        }
    }

}
