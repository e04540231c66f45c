/*
 * Supplies protection data to the protections sheet generator. Initialize must run first; it
 * stores the config, the protection list and its count, and the ProtectsInOutAddress taken from a
 * freshly built ModBusAddresses. The getters then index the protection list and the "InOutProt"
 * registrator group by the same protection index.
 */
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class ProtectsSheetModel : ExcelReportSheetModel
    {
        private CzgProtectsList2 _protectList;
        private CzgConfig2 _czgConfig;

        public override string SheetName
        {
            get { return Resources.ModbusSheetName_EnableDisableProtections; }
        }

        public int ModBusAddrss { get; private set; }
        public int ProtectCount { get; private set; }

        public string GetProtectSignalName(int protectIndex)
        {
            return _protectList[protectIndex].Name;
        } 

        public string GetProtectSignalRegistration(int protectIndex)
        {
            // The "InOutProt" group is indexed with the protection's index, so its entries must be
            // in the same order as the protection list. Registered gives "+", anything else gives
            // "-".
            return _czgConfig.Registrator["InOutProt"][protectIndex].RegistrationState.GetRegistration() ? "+" : "-";
        }

        public string GetRegistratorGroupName
        {
            get { return _czgConfig.Registrator["InOutProt"].Name; }
        }


        public override void Initialize(CzgConfig2 czgConfig)
        {
            // The address table is rebuilt from the config on each Initialize, so it reflects the
            // config's current versions and buffer sizes.
            ModBusAddrss = ModBusAddresses.From(czgConfig).ProtectsInOutAddress;
            _protectList = czgConfig.ProtectList;
            _czgConfig = czgConfig;

            ProtectCount = _protectList.Count;
        }
    }
}
