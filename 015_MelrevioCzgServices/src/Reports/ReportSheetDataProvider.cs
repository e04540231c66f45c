/*
 * Base types for report sheet providers. ReportSheetDataProvider only holds the configuration.
 * SignalsReportSheetDataProvider sets the contract for signal sheets: a count, a ModBus start
 * address, two kinds of names and a registrator group key. It also holds a group caption that
 * derived constructors set through SetGroupName. Its default scheme address is the 1-based index,
 * with no prefix, and the event number is the index itself.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CzgServices.Reports
{
    public abstract class ReportSheetDataProvider
    {
        #region Properties

        /// <summary>
        /// Set once by the constructor and read by every derived provider for its counts, names and
        /// addresses.
        /// </summary>
        public CZGConfig Config { get; private set; }

        #endregion

        #region Constructors
        protected ReportSheetDataProvider(CZGConfig czgConfig)
        {
            Config = czgConfig;
        }

        #endregion

        
    }

    #region
    public abstract class SignalsReportSheetDataProvider : ReportSheetDataProvider
    {
        #region Properties

        public abstract int SignalCount { get; }
        public abstract int ModBusStartAddress { get; }
        public abstract string GetSignalName(int signalIndex);
        public abstract string GetSignalNameInFS(int signalIndex);
        public string GroupName { get; private set; }
        public abstract string RegistratorGroupName { get; }

        #endregion

        #region Constructors

        protected SignalsReportSheetDataProvider(CZGConfig czgConfig)
            : base(czgConfig)
        {
            // Stays empty unless a derived constructor calls SetGroupName.
            GroupName = string.Empty;
        }

        #endregion

        #region Methods

        protected void SetGroupName(string groupName)
        {
            GroupName = groupName;
        }

        public virtual string GetSignalAddressInFS(int signalIndex)
        {
            // Numbers signals from 1. For example, index 0 gives "1", formatted with the current
            // culture.
            return (signalIndex + 1).ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        public virtual string GetSignalAddressPrefixInFS(int signalIndex)
        {
            return string.Empty;
        }

        /// <summary>
        /// Derived providers with non-contiguous numbering, such as the matrix output provider,
        /// override this.
        /// </summary>
        public virtual int GetEventNumberInGroup(int signalIndex)
        {
            return signalIndex;
        }

        #endregion
    }
    #endregion
}
