/*
 * Keeps the DSP state registration signals of a configuration as a named list component. Each
 * signal holds registration flags and per-type defaults, and acts both as a data-set view model
 * and as a client signal named by its Name. Its display numbers come from its list position and
 * data-set index, and the discrete data-set type and its own signal type are fixed.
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
    public class LzgRegStateDSPList : LzgElementListComponent2<LzgRegStateDSP>
    {
        private const string _componentName = "RegStateDSP";

        public override string ComponentName => _componentName;

        public LzgRegStateDSPList(LzgConfig2 owner) : base(owner)
        {
        }
    }

    [Serializable]
    public class LzgRegStateDSP : LzgElement<LzgRegStateDSPList>, IDataSetViewModel, IClientSignal
    {
        /// <summary>
        /// These registration flags are plain fields that default to false; this class never
        /// assigns them.
        /// </summary>
        public bool RegisterDefault;
        public bool AllowChangeRegister;
        public bool AllowRegister;

        public bool AllowDisplayInARM { get; set; }

        public bool AllowEditType { get; set; }

        /// <summary>
        /// This is a readonly field, so the defaults list object lives as long as the signal and
        /// only its contents change.
        /// </summary>
        public readonly List<LzgRegStateDefaults> Defaults = new List<LzgRegStateDefaults>();

        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        /// <summary>
        /// A new state signal is allowed until cleared.
        /// </summary>
        public LzgRegStateDSP() => Allowed = true;

        public override string ToString() => Name;

        #region IChannelViewModel Members

        public string Title => Name;

        public bool Selected { get; set; }

        public bool Allowed { get; set; }

        public bool IsReceiveEventFP { get; set; }

        public object Signal => this;

        public int DataSetSignalsIndex { get; set; }

        /// <summary>
        /// DataSetSignalsIndex counts from 0, while the shown number counts from 1; for example, 4
        /// displays as 5.
        /// </summary>
        public int DisplayIndex => DataSetSignalsIndex + 1;

        /// <summary>
        /// Index 0 in the list gives group number 1.
        /// </summary>
        public int GroupIndex => Index + 1;

        public string GroupName => Resources.DataSetSettingsViewModel_UpdateProperties_Сигналы_состояния_DSP;

        public LZGUnit MeasuringUnit { get; set; }

        public Originator Originator { get; set; }

        /// <summary>
        /// State signals always belong to the discrete data set.
        /// </summary>
        public IecDataSetType DataSetType => IecDataSetType.Discrete;

        public string SourceSignal { get; set; }

        public IEC61850.CidEnums.ObjectTypesEnum TypeSourceSignal { get; set; }

        /// <summary>
        /// Prefixes the title with the group number, e.g. "1: " and the name for the first element.
        /// </summary>
        public string TitleWithNumber => GroupIndex + ": " + Title;

        #endregion

        #region IClientSignal Members

        /// <summary>
        /// Fixed at false, so client-signal consumers never see this name as changed.
        /// </summary>
        public bool NameIsChanged => false;

        public string SignalDescription => Name;

        /// <summary>
        /// Always typeof(LzgRegStateDSP), whatever the instance holds.
        /// </summary>
        public Type SignalType => typeof(LzgRegStateDSP);

        #endregion
    }
}
