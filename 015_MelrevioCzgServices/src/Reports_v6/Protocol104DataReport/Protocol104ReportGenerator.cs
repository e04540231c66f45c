using Melrevio.CZGLib.CZG;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Protocols;
using Melrevio.CzgServices.Reports_v6.ModbusDataDescription;

namespace Melrevio.CzgServices.Reports_v6.Protocol104DataReport
{
    /// <summary>
    /// Produces the IEC 104 protocol-data report from the resource-named template, registering one
    /// model and generator pair for each of its five sheets.
    /// </summary>
    public class Protocol104ReportGenerator : ExcelReportGenerator
    {
        protected override string TemplateFileName
        {
            get
            {
                return Resources.ReportFileName_ProtocolData104;
            }
        }

        protected override void DefineReportSheetGenerations(IDefineSheetGeneration defineSheetGeneration)
        {
            defineSheetGeneration.Using<CommonSheetModel, CommonSheetGenerator>();
            defineSheetGeneration.Using<DiscreteSignalsSheetModel, DiscreteSignalsSheetGenerator>();
            defineSheetGeneration.Using<AnalogSignalsSheetModel, AnalogSignalsSheetGenerator>();
            defineSheetGeneration.Using<CommandsSheetModel, CommandsSheetGenerator>();
            defineSheetGeneration.Using<AnalogChannelsSheetModel, AnalogChannelsSheetGenerator>();
        }

        public Protocol104ReportGenerator()
        {

        }

        /// <summary>
        /// asduAddress is set through the generator's type, so it is static: the value stays for
        /// every later report in the process, including ones built with the parameterless
        /// constructor, which leaves it unchanged.
        /// </summary>
        public Protocol104ReportGenerator(string asduAddressNomber)
        {
            DiscreteSignalsSheetGenerator.asduAddress = asduAddressNomber;
        }
   

    }
}
