/*
 * Lists the terminal diagnostic bits as report signals. They come from the configuration's SSF
 * list when it has entries, and otherwise from 32 fixed slots. Names come from list entries marked
 * for display, with fixed names for bits 0, 30 and 31 as a fallback and empty names elsewhere.
 * Scheme addresses are always empty.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CzgServices.Reports
{
    public class ModBusReportSsfDataProvider :SignalsReportSheetDataProvider
    {
        #region Constructors

        public ModBusReportSsfDataProvider(CZGConfig czgConfig): base(czgConfig)
        {
            SetGroupName("Группа 3  - Диагностика шкафа:");
        }

        #endregion

        #region Properties


        #endregion

        #region Methods

        public override int SignalCount
        {
            // An empty SSF list still reports 32 slots, so the fallback names below can appear.
            get { return Config.LZGConfig.SsfList.Any() ? Config.LZGConfig.SsfList.Count : 32; }
        }

        #endregion

        #region Consts
        private const string RegGrpName = "SSF";
        #endregion

        #region Methods override
        public override int ModBusStartAddress
        {
            get { return Config.LZGConfig.ARMCodeLibMap.OPCServerPSWBlockAddress; }
        }

        public override string GetSignalName(int signalIndex)
        {
            // The list name is used only when the entry exists and AllowDisplayInARM is set. A
            // hidden entry at bit 0, 30 or 31 falls through to the fixed name.
            if (Config.LZGConfig.SsfList.Count > signalIndex && Config.LZGConfig.SsfList[signalIndex].AllowDisplayInARM)
                return Config.LZGConfig.SsfList[signalIndex].Name;

            switch (signalIndex)
            {
                case 0:
                    return "Готовность";
                case 30:
                    return "Неисправность";
                case 31:
                    return "Срабатывание";
            }
            return string.Empty;
        }

        public override string GetSignalNameInFS(int signalIndex)
        {
            return GetSignalName(signalIndex);
        }

        public override string RegistratorGroupName
        {
            get { return RegGrpName; }
        }
        public override string GetSignalAddressInFS(int signalIndex)
        {
            return string.Empty;
        }
        #endregion
    }
}
