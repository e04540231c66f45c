/*
 * Holds the choices of a dialog that adds entries to an incoming GOOSE packet: how many entries,
 * and of which data type. The types offered depend on the configuration's CzgVersion and on
 * whether the none type is allowed. The count is checked through IDataErrorInfo against the
 * maximum passed to the constructor.
 */
namespace Melrevio.CZGWpfPresentation.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Iec61850;
    using Melrevio.CZGWpfPresentation.Properties;

    public class InGooseDataEntryAdditionViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Upper bound for DataEntryCount, checked in the indexer.
        /// </summary>
        private readonly int _maxCount;

        private readonly bool _allowNoneType;

        public int DataEntryCount
        {
            get;
            set;
        } = 1;

        public InGooseDataEntryAdditionViewModel(CzgConfig2 config, int maxCount, bool allowNoneType)
        {
            this.CzgConfig = config;
            this._maxCount = maxCount;
            this._allowNoneType = allowNoneType;
            this.DataType = config.CzgVersion < "4.5.0.2" ? InGoosePacketDataEntryType.@bool : InGoosePacketDataEntryType.sps;
        }

        public IList<InGoosePacketDataEntryType> AvailableDataTypes
        {
            get
            {
                var res = Enum.GetValues(typeof(InGoosePacketDataEntryType)).Cast<InGoosePacketDataEntryType>().Where(a => a != InGoosePacketDataEntryType.@int && a != InGoosePacketDataEntryType.bitstring).ToList();
                if (this.CzgConfig != null)
                {
                    if (this.CzgConfig.CzgVersion < "4.5.0.2")
                        res.Remove(InGoosePacketDataEntryType.sps);
                    if (this.CzgConfig.CzgVersion < "4.5.0.9" || this.CzgConfig.CzgVersion == "5.0.0.0" || this.CzgConfig.CzgVersion == "5.0.0.1")
                        res.Remove(InGoosePacketDataEntryType.dps);
                }
                // none stays in the list only when the caller allowed it.
                if (!this._allowNoneType)
                    res.RemoveAll(x => x == InGoosePacketDataEntryType.none);
                return res;
            }
        }

        public InGoosePacketDataEntryType DataType
        {
            get;
            set;
        }
        /// <summary>
        /// No object-level error is reported; validation is per property only.
        /// </summary>
        public string Error => string.Empty;

        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                // Only DataEntryCount is validated: with _maxCount 8, counts 0 and 9 return the
                // message, while 1 to 8 pass.
                if (columnName == "DataEntryCount" && (this.DataEntryCount == 0 || this.DataEntryCount > this._maxCount))
                    result = Resources.InGooseDataEntryAdditionView_NumberItemsNotRange;
                return result;
            }
        }
    }
}
