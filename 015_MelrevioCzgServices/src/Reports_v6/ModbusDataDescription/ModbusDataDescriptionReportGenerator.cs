/*
 * Defines the Modbus data description workbook. The template file name comes from resources, and
 * DefineReportSheetGenerations pairs each sheet model type with the generator that fills that
 * sheet, thirteen pairs in all. Adding a sheet means adding a model and generator pair here.
 */
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    public sealed class ModbusDataDescriptionReportGenerator : ExcelReportGenerator
    {
        protected override string TemplateFileName
        {
            get { return Resources.ReportFileName_Modbus; }
        }

        protected override void DefineReportSheetGenerations(IDefineSheetGeneration defineSheetGeneration)
        {
            // Each Using call binds a model type to its generator type; the model supplies the
            // data and the generator writes it into the worksheet.
            defineSheetGeneration.Using<CommonSheetModel, CommonSheetGenerator>();
            defineSheetGeneration.Using<CurrentValuesSheetModel, CurrentValuesSheetGenerator>();
            defineSheetGeneration.Using<RegistratorDataSheetModel, RegistratorDataSheetGenerator>();
            defineSheetGeneration.Using<MatrixInputsSheetModel, MatrixInputsSheetGenerator>();
            
            defineSheetGeneration.Using<AnalogInputsSheetModel, AnalogInputsSheetGenertor>();
            defineSheetGeneration.Using<OutputCircuitsSheetModel, OutputCircuitsSheetGenerator>();
            defineSheetGeneration.Using<ReceptCircuitsSheetModel, ReceptCircuitsSheetGenerator>();
            defineSheetGeneration.Using<ProtectsSheetModel, ProtectsSheetGenerator>();
            
            defineSheetGeneration.Using<CalcMeasurandsSheetModel, CalcMeasurandsSheetGenerator>();
            defineSheetGeneration.Using<CabinetDiagnosticsSheetModel, CabinetDiagnosticsSheetGenerator>();
            defineSheetGeneration.Using<RegStateDSPSheetModel, RegStateDSPSheetGenerator>();
            defineSheetGeneration.Using<UserDataSheetModel, UserDataSheetGenerator>();
            defineSheetGeneration.Using<SwitchControlSheetModel, SwitchControlSheetGenerator>();
        }
    }
}
