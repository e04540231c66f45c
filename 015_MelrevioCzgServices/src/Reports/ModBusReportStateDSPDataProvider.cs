/*
 * Supplies signal data for the StateDSP registrator group. The signal count is that group's event
 * count in the configuration, and the ModBus start address is the PSW block address from the
 * library map.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CzgServices.Reports
{
    public class ModBusReportStateDSPDataProvider : SignalsReportSheetDataProvider
    {
        private const string RegGrpName = "StateDSP";
        
        public ModBusReportStateDSPDataProvider(CZGConfig czgConfig)
            : base(czgConfig)
        {
            SetGroupName("Группа 7  - Флаги функционального процессора:");
        }

        public override int SignalCount
        {
            get { return Config.Registrator[RegGrpName].EventCount; }
        }

        public override int ModBusStartAddress
        {
            get { return ((CzgConfigBase)Config).LZGConfig.ARMCodeLibMap.OPCServerPSWBlockAddress; }
        }

        public override string GetSignalName(int signalIndex)
        {
            // Only indices 0, 30 and 31 have names; every other index yields an empty string, as
            // does GetSignalAddressInFS for all indices.
            switch (signalIndex)
            {
                case 0:
                    return "Готовность";
                case 30:
                    return "Неисправность";
                case 31:
                    return "Срабатывание";
            }

            return String.Empty;
        }

        public override string GetSignalNameInFS(int signalIndex)
        {
            // Names in FS are identical to the plain signal names.
            return GetSignalName(signalIndex);
        }

        public override string RegistratorGroupName
        {
            get { return RegGrpName; }
        }

        public override string GetSignalAddressInFS(int signalIndex)
        {
            return String.Empty;
        }
    }
}
