/*
 * Lists the base addresses of eight Modbus data areas as hex strings for the current-values sheet.
 * Initialize reads them from the configuration's address map, and the generator reads them back by
 * index.
 */
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class CurrentValuesSheetModel : ExcelReportSheetModel
    {
        readonly IList<string> _dataAddresses = new List<string>();

        public int CurrentValueCount { get; private set; }

        public string GetCurrentValueAddress(int index)
        {
            // Passes string.Empty as the default value to ItemAtOrDefault.
            return _dataAddresses.ItemAtOrDefault(index, string.Empty);
        }

        public override string SheetName
        {
            get
            {
                return Resources.ModbusSheetName_CurrentValues;
            }
        }

        public override void Initialize(CzgConfig2 czgConfig)
        {
            // Fixed at 8 to match the eight addresses in the array below.
            CurrentValueCount = 8;
          
            var addresses = ModBusAddresses.From(czgConfig);
            // The array order is the row order on the sheet. Each address is formatted as "0x"
            // plus four upper-case hex digits, so 512 becomes "0x0200".
            _dataAddresses.Fill(new[]
                    {
                        addresses.ImosAddress,
                        addresses.ProtectsInOutAddress,
                        addresses.ReceptCircuitsAddress,
                        addresses.MatrixOutputsAddress,
                        addresses.PswAddress,
                        addresses.ProtectsInOutBySettingsAddress,
                        addresses.AnalogInputsAddress,
                        addresses.CalcMeasurandsAddress,
                    }.Select(item => "0x{0:X4}".ToInvariantFormat(item)));
        }
    }
}
