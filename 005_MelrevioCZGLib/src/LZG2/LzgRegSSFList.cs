/*
 * Keeps the SSF registration signals of a configuration as a named list component. Each signal
 * carries registration flags and a list of per-type defaults. It presents itself both as a
 * data-set view model and as a client signal, and its title and description are its name. Group
 * numbering follows the element's list position, while the data-set type and the signal type are
 * fixed.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgRegSSFList : LzgElementListComponent2<LzgRegSSF>
    {
        private const string _componentName = "RegSSF";

        public override string ComponentName => _componentName;

        public LzgRegSSFList(LzgConfig2 owner) : base(owner)
        {
        }
    }

    [Serializable]
    public class LzgRegSSF : LzgElement<LzgRegSSFList>, IDataSetViewModel, IClientSignal
    {
        /// <summary>
        /// These are plain fields that start false, and nothing in this class sets them.
        /// </summary>
        public bool RegisterDefault;
        public bool AllowChangeRegister;
        public bool AllowRegister;

        public bool AllowDisplayInARM { get; set; }

        public bool AllowEditType { get; set; }

        /// <summary>
        /// The field is readonly and the list is created once, so callers can add to it or clear it
        /// but never replace it.
        /// </summary>
        public readonly List<LzgRegStateDefaults> Defaults = new List<LzgRegStateDefaults>();

        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        /// <summary>
        /// New signals start allowed.
        /// </summary>
        public LzgRegSSF() => Allowed = true;

        public override string ToString() => Name;

        #region IChannelViewModel Members

        public string Title => Name;

        public bool Selected { get; set; }

        public bool Allowed { get; set; }

        public bool IsReceiveEventFP { get; set; }

        public object Signal => this;

        public int DataSetSignalsIndex { get; set; }

        public int DisplayIndex => DataSetSignalsIndex + 1;

        /// <summary>
        /// The 1-based group number comes from the element's Index, so Index 0 gives 1.
        /// </summary>
        public int GroupIndex => Index + 1;

        public string GroupName => Resources.DataSetSettingsViewModel_UpdateProperties_Сигналы_SSF;

        public LZGUnit MeasuringUnit { get; set; }

        public Originator Originator { get; set; }

        /// <summary>
        /// Every SSF signal reports the discrete data-set type.
        /// </summary>
        public IecDataSetType DataSetType => IecDataSetType.Discrete;

        public string SourceSignal { get; set; }

        public IEC61850.CidEnums.ObjectTypesEnum TypeSourceSignal { get; set; }

        public string TitleWithNumber => GroupIndex + ": " + Title;

        #endregion

        #region IClientSignal Members

        /// <summary>
        /// Always false, so the signal never reports a changed name.
        /// </summary>
        public bool NameIsChanged => false;

        public string SignalDescription => Name;

        /// <summary>
        /// Reports its own concrete type, LzgRegSSF, to client-signal consumers.
        /// </summary>
        public Type SignalType => typeof(LzgRegSSF);

        #endregion
    }
}
