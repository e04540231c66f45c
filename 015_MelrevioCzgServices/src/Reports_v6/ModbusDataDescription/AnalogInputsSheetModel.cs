/*
 * Presents the configuration's chain list to the sheet generator as analog inputs. Each chain is
 * one input, with its group name, its own name, its visibility and three named signals. Initialize
 * must run before any getter, since it stores the configuration and the base Modbus address of the
 * analog-input area that the address getters add word numbers to.
 */
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    public class AnalogInputsSheetModel : ExcelReportSheetModel
    {
        private CzgConfig2 _czgConfig;
        private int _analogInputsAddress;
        public override string SheetName { get { return Resources.ModbusSheetName_AnalogInputs; } }

        public int AnalogInputAllCount { get { return _czgConfig.ChainList.Count(); } }
        public int AnalogInputVisibleCount { get { return _czgConfig.ChainList.Count(c => c.Visible); } }

        /// <summary>
        /// Only shifts a zero-based index to a one-based number.
        /// </summary>
        public int GetAnalogInputFSAddress(int analogInputIndex)
        {
            return analogInputIndex + 1;
        }

        public string GetAnalogInputFSName(int analogInputIndex)
        {
            return _czgConfig.ChainList[analogInputIndex].ChainGroup.Name;
        }

        public string GetAnalogInputPhaseFSName(int analogInputIndex)
        {
            return _czgConfig.ChainList[analogInputIndex].Name;
        }

        public bool GetAnalogInputVisible(int analogInputIndex)
        {
            return _czgConfig.ChainList[analogInputIndex].Visible;
        }

        /// <summary>
        /// signalIndex 0, 1 or 2 selects effective value, angle or frequency, and any other value
        /// throws IndexOutOfRangeException from the array lookup. The current or voltage resource
        /// is chosen by the chain's sensor input type.
        /// </summary>
        public string GetAnalogInputSignalName(int analogInputIndex, int signalIndex)
        {
            var chain = _czgConfig.ChainList[analogInputIndex];
            var chainGroup = chain.ChainGroup;
            string valueFormat = chain.SensorInputType == SensorInputType.Current
                                     ? Resources.Modbus_AnalogInputsField_Current
                                     : Resources.Modbus_AnalogInputsField_Voltage;
            string magnitude = new[]
                                   {
                                       Resources.Modbus_AnalogInputsField_EffectiveValue,
                                       Resources.Modbus_AnalogInputsField_Angle,
                                       Resources.Modbus_AnalogInputsField_Frequency
                                   }[signalIndex];
            // When the chain has a name, the resource is used as a format string with four
            // arguments: group name, phase label, chain name and magnitude. Without a name, the
            // resource text is inserted as plain text ahead of the group name and magnitude.
            return !string.IsNullOrEmpty(chain.Name)
                       ? string.Format(CultureInfo.CurrentCulture, valueFormat, chainGroup.Name,
                                       Resources.Modbus_AnalogInputsField_Phase,
                                       chain.Name,
                                       magnitude)
                       : string.Format(CultureInfo.CurrentCulture, "{0} {1}, {2}", valueFormat, chainGroup.Name,
                                       magnitude);
        }

        /// <summary>
        /// Gives the base plus the word number as four upper-case hex digits with no prefix. For
        /// example, base 0x0300 and word 7 give "0307".
        /// </summary>
        public string GetAnalogInputSignalModBusAddress(int wordNumber)
        {
            return
                (_analogInputsAddress + wordNumber).ToString("X4",
                                                                    CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The same sum as the Modbus address, but returned as a plain int for the generator's
        /// GetPLCAddress to format.
        /// </summary>
        public int GetAnalogInputSignalPlcAddress(int wordNumber)
        {
            return _analogInputsAddress + wordNumber;
        }

        public override void Initialize(CzgConfig2 czgConfig)
        {
            _czgConfig = czgConfig;
            _analogInputsAddress = ModBusAddresses.From(czgConfig).AnalogInputsAddress;
        }
    }
}
