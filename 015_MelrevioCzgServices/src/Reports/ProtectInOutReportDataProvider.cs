/*
 * Lists the configuration's protections as report signals in list order. The display name prefers
 * FullName and falls back to Name, while the scheme name always uses Name. Event numbers equal the
 * signal index.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CzgServices.Reports
{
    public class ProtectInOutReportDataProvider : SignalsReportSheetDataProvider
    {
        #region Consts

        private const string RegGroupName = "InOutProt";

        #endregion

        #region Properties

        private CZGLib.CZG.Protects.CZGProtectList ProtectList
        {
            get { return Config.ProtectList; }
        }

        public override int SignalCount
        {
            get { return ProtectList.Count; }
        }

        public override int ModBusStartAddress
        {
            get { return Config.LZGConfig.ARMCodeLibMap.OPCServerInOutZaBlockAddress; }
        }

        public override string GetSignalName(int signalIndex)
        {
            // Falls back to the short Name when FullName is null or empty.
            return !string.IsNullOrEmpty (ProtectList[signalIndex].FullName ) ? ProtectList[signalIndex].FullName : ProtectList[signalIndex].Name;
        }

        public override string GetSignalNameInFS(int signalIndex)
        {
            return ProtectList[signalIndex].Name;
        }

        public override int GetEventNumberInGroup(int signalIndex)
        {
            return signalIndex;
        }

        public override string RegistratorGroupName
        {
            get { return RegGroupName; }
        }

        #endregion

        #region Constructors

        public ProtectInOutReportDataProvider(CZGConfig czgConfig) : base(czgConfig)
        {
            SetGroupName("Группа 5  - Ввод-Вывод защит:");
        }

        #endregion
    }
}
