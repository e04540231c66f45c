/*
 * Holds the auxiliary MMS signals of a configuration as a named list component, and each signal
 * also serves as a data-set view model. A signal's title, numbering and group text come from its
 * own name and list position, while its data-set index is set from outside. New signals start
 * allowed and unselected.
 */
using System;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LZG2
{
    [System.Serializable]
    public class LzgMmsAuxSignalsList : LzgElementListComponent2<LzgMmsAuxSignal>
    {
        private const string _componentName = "MmsAuxSignals";

        public override string ComponentName => _componentName;

        public LzgMmsAuxSignalsList(LzgConfig2 owner) : base(owner)
        {

        }
    }

    [Serializable]
    public class LzgMmsAuxSignal : LzgElement<LzgMmsAuxSignalsList>, IDataSetViewModel
    {
        public bool AllowDisplayInARM { get; set; }

        /// <summary>
        /// Each signal gets its own synchronisation data set when it is constructed.
        /// </summary>
        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();
        public override string ToString()
        {
            return Name;
        }

        public LzgMmsAuxSignal()
        {
            // Signals are allowed by default, so a new one stays available until something clears
            // the flag.
            Allowed = true;
        }

        #region IChannelViewModel Members

        public string Title => Name;

        public bool Selected { get; set; }

        public bool Allowed { get; set; }

        public object Signal => this;

        public int DataSetSignalsIndex { get; set; }

        /// <summary>
        /// Display numbering is 1-based, so a DataSetSignalsIndex of 0 shows as 1.
        /// </summary>
        public int DisplayIndex => DataSetSignalsIndex + 1;

        /// <summary>
        /// The group number is the element's Index plus one, so a signal with Index 2 gets group
        /// number 3.
        /// </summary>
        public int GroupIndex => Index + 1;

        public string GroupName => Resources.DataSetSettingsViewModel_UpdateProperties_AuxiliarySignals;

        public LZGUnit MeasuringUnit { get; set; }

        public Originator Originator { get; set; }

        public IecDataSetType DataSetType => IecDataSetType.Aux;

        public string SourceSignal { get; set; }

        public IEC61850.CidEnums.ObjectTypesEnum TypeSourceSignal { get; set; }

        /// <summary>
        /// Joins the 1-based group number and the name, e.g. "3: " followed by the title.
        /// </summary>
        public string TitleWithNumber => GroupIndex + ": " + Title;

        #endregion
    }
}
