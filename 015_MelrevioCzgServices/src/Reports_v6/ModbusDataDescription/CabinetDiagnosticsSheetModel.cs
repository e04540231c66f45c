/*
 * Reads the "SSF" registrator group of a configuration for the diagnostics generator. Initialize
 * stores the configuration, the PSW and OPC PSW base addresses, the OPC server PSW size and the
 * group's event count, and the getters look up that group's events by position.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class CabinetDiagnosticsSheetModel : ExcelConfigSheetModel
    {
        /// <summary>
        /// Event count of the group, set by Initialize; the generator pads it to a multiple of
        /// sixteen.
        /// </summary>
        public int SignalsCount;

        public override string SheetName { get { return Resources.ModbusSheetName_CabinetDiagnostics; } }
        public int ModBusAddress { get; private set; }
        public int ModBusAddressOpc { get; private set; }
        public int OpcServerPswSize { get; private set; }

        public string GetSignalName(int index)
        {
            return CzgConfig.Registrator["SSF"][index].Name;
        }

        public string GetSignalRegistration(int index)
        {
            // Shows "+" when the event's registration is on and "-" otherwise.
            return CzgConfig.Registrator["SSF"][index].RegistrationState.GetRegistration() ? "+" : "-";
        }

        /// <summary>
        /// The generator uses this as the filter deciding which rows receive names.
        /// </summary>
        public bool SignalEnabled(int index)
        {
            return CzgConfig.Registrator["SSF"][index].ShowInARM;
        }

        public string GetRegistratorGroupName
        {
            get { return CzgConfig.Registrator["SSF"].Name;  }
        }

        public override void Initialize(CzgConfig2 czgConfig)
        {
            CzgConfig = czgConfig;

            ModBusAddresses modBusAddresses = ModBusAddresses.From(czgConfig);
            ModBusAddress = modBusAddresses.PswAddress;
            ModBusAddressOpc = modBusAddresses.PswAddressOpc;
            OpcServerPswSize = modBusAddresses.OpcSizes.OpcServerPswSize;
            SignalsCount = czgConfig.Registrator["SSF"].EventCount;
        }
    }
}
