/*
 * Lists the matrix inputs as report signals. The count comes from Config.Matrix.ImosCount, each
 * name from the matrix entry's Name_Param value, and the ModBus start from the ARM map's IMOS
 * block address. Every signal gets the "I" prefix and the base class's 1-based address.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;

namespace Melrevio.CzgServices.Reports
{
    public class ImosReportDataProvider : SignalsReportSheetDataProvider
    {
        #region Const

        /// <summary>
        /// Registrator group key reported for this sheet.
        /// </summary>
        private const string RegGrpName = "IMOS";
        private const string AddressPrefix = "I";
        #endregion
        #region Constructors

        public ImosReportDataProvider(CZGConfig czgConfig)
            : base(czgConfig)
        {
            SetGroupName("Группа 2 - Сигналы от защит и приемные цепи  (Входы матрицы):");
        }

        #endregion
        #region Properties

        public override int SignalCount
        {
            get { return Config.Matrix.ImosCount; }
        }

        public override int ModBusStartAddress
        {
            get { return Config.LZGConfig.ARMCodeLibMap.OPCServerIMOSBlockAddress; }
        }

        /// <summary>
        /// The signal index is used directly as the matrix index, and the name comes from the
        /// entry's Name_Param value.
        /// </summary>
        public override string GetSignalName(int signalIndex)
        {
            var imos = Config.Matrix[signalIndex];
            return imos.Name_Param.Value;
        }

        /// <summary>
        /// The functional-scheme name is the same as the display name.
        /// </summary>
        public override string GetSignalNameInFS(int signalIndex)
        {
            return GetSignalName(signalIndex);
        }

        public override string RegistratorGroupName
        {
            get { return RegGrpName; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The prefix is the same for every signal, and the number comes from the base class's
        /// 1-based GetSignalAddressInFS.
        /// </summary>
        public override string GetSignalAddressPrefixInFS(int signalIndex)
        {
            return AddressPrefix;
        }

        #endregion
    }
}
