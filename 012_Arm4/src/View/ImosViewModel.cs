/*
 * Wraps one CzgImos2 record from the device configuration as a bindable row owned by an
 * ImosesPageViewModel, exposing its oscillography, signalling, ASU and naming settings. Each
 * setter first checks a matching "Enabled" rule, writes through to the Imos, then raises change
 * notifications. Those notifications go through UpdateDuplicatesProperty to every row in the owner
 * that wraps the same Imos object, so duplicate rows stay in step. Enable rules for service
 * signals consult the shared LZG service-signal flags in MainViewModel.T200Static.Config when the
 * LZG version is at least 4.0.2.0.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Arm4.ViewModel;
using Syrotec.AltFXtension;

namespace Arm4.View
{
   /// <summary>
    /// Модель для представления ИМОСа
    /// </summary>
    internal class ImosViewModel : RegistratorNodeBase
    {
        public CzgImos2 Imos { get; private set; }
        
        /// <summary>
        /// One-based number for display: ImosIndex 0 shows as 1.
        /// </summary>
        public int Index
        {
            get { return Imos.ImosIndex + 1; }
        }

        public string Group { get; }
        public ImosesPageViewModel Owner { get; set; }

        /// <summary>
        /// The base class is built from imos.RegistratorEvent, so base properties such as
        /// RegChanged and DisplayChanged describe that event rather than the Imos itself.
        /// </summary>
        public ImosViewModel(ImosesPageViewModel owner, CzgConfig2 config, string group, CzgImos2 imos)
            : base(imos.RegistratorEvent)
        {
            Owner = owner;
            Group = group;
            Imos = imos;
        }

        /// <summary>
        /// True when the discrete signal is absent or allows oscillography, and the base-class
        /// OscilEnabled flag is also set.
        /// </summary>
        public bool OscillEnabled
        {
            get { return (Imos.DiscreteSignal == null || Imos.DiscreteSignal.OscillographyEnabled()) && OscilEnabled; }
        }

        public bool OscEnabled
        {
            get { return OscillEnabled && Imos.ChangeOscillographyEnabled; }
        }

        public bool OscChangeEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Requires all three: the signal (if any) allows an oscillography start, the Imos allows
        /// it, and base OscilEnabled is set.
        /// </summary>
        public bool OscStartEnabled
        {
            get { return (Imos.DiscreteSignal == null || Imos.DiscreteSignal.OscillographyStartEnabled()) && Imos.OscillographyStartEnabled && OscilEnabled; }
        }

        public string Name
        {
            get { return ((CZGObject)Imos).Name; }
            // Besides notifying, this marks the flex logic scheme as changed, because the name is
            // shared with that scheme.
            set
            {
                ((CZGObject)Imos).Name = value;
                OnPropertyChanged("Name");
                OnPropertyChanged("NameChanged");
                MainViewModel.T200Static.FlexLogicScheme.HasElementChanged = true;
            }
        }

        public bool NameChanged
        {
            get { return Imos.Name_Param.IsChanged; }
        }

        public bool NameEnabled
        {
            // Only flex items can be renamed. Past that check, the result is true when there is no
            // discrete signal or its type is DatItf, DefModeKz, HDrEnable or HDrDemand. A null
            // signal short-circuits the left side, so ds.SignalType is not read on null.
            get
            {                
                if (!Imos.IsFlex) return false;
                var ds = Imos.DiscreteSignal;

                return !(ds != null && ds.SignalType != CzgDiscreteSignalType.DatItf 
                    && ds.SignalType != CzgDiscreteSignalType.DefModeKz 
                    && ds.SignalType != CzgDiscreteSignalType.HDrEnable)
                    || ds.SignalType == CzgDiscreteSignalType.HDrDemand;
            }
        }

        public bool Osc
        {
            get { return Imos.Oscillography; }
            // The write is skipped when OscEnabled is false, but notifications are still raised,
            // so bound views re-read the unchanged value. The start-edge "Changed" flags are
            // refreshed too.
            set
            {
                if (OscEnabled)
                    Imos.Oscillography = value;
                UpdateDuplicatesProperty("Osc");
                UpdateDuplicatesProperty("OscChanged");
                UpdateDuplicatesProperty("OscStartRiseChanged");
                UpdateDuplicatesProperty("OscStartFallChanged");
            }
        }

        public bool ChangeOscillographyEnabled
        {
            get { return Imos.ChangeOscillographyEnabled; }
            // Ignored while the Imos uses Twfl parameters. OscEnabled depends on this flag, so it
            // is re-notified.
            set
            {
                if (Imos.UsedTwflParameters) return;
                Imos.ChangeOscillographyEnabled = value;
                UpdateDuplicatesProperty("ChangeOscillographyEnabled");
                UpdateDuplicatesProperty("ChangeOscillographyEnabledChanged");
                UpdateDuplicatesProperty("OscEnabled");
            }
        }

        public bool OscChanged
        {
            get { return ((ICzgParameter)Imos.Oscillography_Param).IsChanged; }
        }

        public bool ChangeOscillographyEnabledChanged
        {
            get { return ((ICzgParameter)Imos.ChangeOscillographyEnabled_Param).IsChanged; }
        }

        public bool OscStartRise
        {
            get { return Imos.OscillographyStart0to1; }
            // Unlike Osc, nothing is notified when the write is rejected.
            set
            {
                if (OscStartEnabled)
                {
                    Imos.OscillographyStart0to1 = value;
                    UpdateDuplicatesProperty("OscStartRise");
                    UpdateDuplicatesProperty("OscStartRiseChanged");
                }
            }
        }

        public bool OscStartRiseChanged
        {
            get { return ((ICzgParameter)Imos.OscillographyStart0to1_Param).IsChanged; }
        }

        public bool OscStartFall
        {
            get { return Imos.OscillographyStart1to0; }
            set
            {
                if (OscStartEnabled)
                {
                    Imos.OscillographyStart1to0 = value;
                    UpdateDuplicatesProperty("OscStartFall");
                    UpdateDuplicatesProperty("OscStartFallChanged");
                }
            }
        }
        public bool OscStartFallChanged
        {
            get { return ((ICzgParameter)Imos.OscillographyStart1to0_Param).IsChanged; }
        }

        public bool WarningAlarmEnable
        {
            // Warning and error signalling are mutually exclusive: warning is locked while error
            // is set, and vice versa. For service signals with LZG flags present, the per-signal
            // AllowChangeWarningSignalisation flag, looked up by Imos.Index, decides. Otherwise
            // only Index 2 is refused.
            get
            {
                if (ErrorAlarm) return false;
                if (Imos.DiscreteSignal != null && Imos.DiscreteSignal.SignalType == CzgDiscreteSignalType.ServiceSignal
                     && ((CzgConfigBase)MainViewModel.T200Static.Config).LzgVersion >= (CZGVersion)"4.0.2.0"
                     && MainViewModel.T200Static.Config.LZGConfig.ServiceSignalList.IsLZGFlagsExist)
                    return ((LzgElementListComponent<LzgServiceSignal>)MainViewModel.T200Static.Config.LZGConfig.ServiceSignalList)[Imos.Index].AllowChangeWarningSignalisation;

                return Imos.Index != 2;
            }
        }

        public bool WarningAlarm
        {
            get { return Imos.WarningSignalization; }
            // Setting warning changes whether error is allowed, so ErrorAlarmEnable is
            // re-notified.
            set
            {
                if (!WarningAlarmEnable) return;

                Imos.WarningSignalization = value;
                UpdateDuplicatesProperty("WarningAlarm");
                UpdateDuplicatesProperty("ErrorAlarmEnable");
                UpdateDuplicatesProperty("WarningAlarmChanged");
            }
        }

        public bool WarningAlarmChanged
        {
            get { return ((ICzgParameter)Imos.WarningSignalization_Param).IsChanged; }
        }

        public bool ErrorAlarmEnable
        {
            // Mirrors WarningAlarmEnable, but without the Index exception: outside the
            // service-signal case it is true whenever warning is clear.
            get
            {
                if (WarningAlarm) return false;
                if (Imos.DiscreteSignal != null && Imos.DiscreteSignal.SignalType == CzgDiscreteSignalType.ServiceSignal
                     && ((CzgConfigBase)MainViewModel.T200Static.Config).LzgVersion >= (CZGVersion)"4.0.2.0"
                     && MainViewModel.T200Static.Config.LZGConfig.ServiceSignalList.IsLZGFlagsExist)
                    return ((LzgElementListComponent<LzgServiceSignal>)MainViewModel.T200Static.Config.LZGConfig.ServiceSignalList)[Imos.Index].AllowChangeAlarmSignalisation;

                return true;
            }
        }

        public bool ErrorAlarm
        {
            get { return Imos.ExternalSignalization; }
            // Setting error changes whether warning is allowed, so WarningAlarmEnable is
            // re-notified.
            set
            {
                if (!ErrorAlarmEnable) return;

                Imos.ExternalSignalization = value;
                UpdateDuplicatesProperty("ErrorAlarm");
                UpdateDuplicatesProperty("WarningAlarmEnable");
                UpdateDuplicatesProperty("ErrorAlarmChanged");
            }
        }

        public bool ErrorAlarmChanged
        {
            get { return ((ICzgParameter)Imos.ExternalSignalization_Param).IsChanged; }
        }

        /// <summary>
        /// Aggregate used to flag the row. Name, Iec61850Name, ControlSignalName and
        /// ChangeOscillographyEnabled changes are not included.
        /// </summary>
        public bool AnyChanged
        {
            get { return RegChanged || OscChanged || DisplayChanged || OscStartRiseChanged || OscStartFallChanged 
                || FixingInAsuChanged || WarningAlarmChanged || ErrorAlarmChanged; }
        }

        public bool FixingInAsuChanged
        {
            // Parsed as cond ? A : (B || (old && C)). Service signals report only TransferingToAsu
            // changes. Other signals report FixingInAsu changes, plus TransferingToAsu changes
            // when the CZG version is below 4.5.0.0.
            get
            {
                var ds = Imos.DiscreteSignal;

                return ds?.SignalType == CzgDiscreteSignalType.ServiceSignal ? Imos.TransferingToAsu_Param.IsChanged 
                    : Imos.FixingInAsu_Param.IsChanged || MainViewModel.T200Static.Config.CzgVersion < new CZGVersion("4.5.0.0") 
                    && Imos.TransferingToAsu_Param.IsChanged;
            }
        }

        public bool FixingInAsu
        {
            get { return Imos.FixingInAsu; }

            set
            {
                if (!FixingInAsuEnabled || Imos.FixingInAsu == value) return;

                Imos.TransferingToAsu = true;
                Imos.FixingInAsu = value;
                UpdateDuplicatesProperty("FixingInAsu");
                UpdateDuplicatesProperty("FixingInAsuChanged");
            }
        }

        public bool FixingInAsuEnabled
        {
            get
            { 
                var res = Imos.TransferringToAsuEnabled && Imos.DiscreteSignal != null
                    && Imos.DiscreteSignal.SignalType != CzgDiscreteSignalType.CzgDiscreteSignalSignalingOption;

                if (Imos.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ServiceSignal
                    && ((CzgConfigBase)MainViewModel.T200Static.Config).LzgVersion >= (CZGVersion)"4.0.2.0" 
                    && MainViewModel.T200Static.Config.LZGConfig.ServiceSignalList.IsLZGFlagsExist)
                    res = ((LzgElementListComponent<LzgServiceSignal>)MainViewModel.T200Static.Config.LZGConfig.ServiceSignalList)[Imos.Index].AllowChangeTransferingToAsu
                        && (((CzgConfigBase)MainViewModel.T200Static.Config).CzgVersion < (CZGVersion)"4.5.0.0" || Imos.TransferingToAsu);

                return res;
            }
        }

        public ImosSignalSeriousness SignalSeriousness
        {
            get { return Imos.ImosSignalSeriousness; }
            // Shares the FixingInAsuEnabled gate. It notifies only this row, not duplicates.
            set 
            {
                if (!FixingInAsuEnabled) return;
                Imos.ImosSignalSeriousness = value;
                OnPropertyChanged("SignalSeriousness");
                OnPropertyChanged("FixingInAsuChanged");
            }
        }

        public string ControlSignalName
        {
            get { return Imos.OscillographyControlSignalName; }
            // Length is checked after trimming, so surrounding spaces do not count against
            // Features.MaxControlSignalNameLength. The trimmed text is stored, and the whole
            // configuration is marked changed.
            set
            {
                if (value.Trim().Length > Features.MaxControlSignalNameLength)
                    throw new ValidationException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resources.MaxLengthValue, Features.MaxControlSignalNameLength));

                Imos.OscillographyControlSignalName = value.Trim();
                UpdateDuplicatesProperty("ControlSignalName");
                UpdateDuplicatesProperty("ControlSignalNameChanged");
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        public bool ControlSignalNameChanged
        {
            get { return Imos.OscillographyControlSignalName_Param.IsChanged; }
        }

        public string Iec61850Name
        {
            get { return Imos.Iec61860Name; }
            // The view-model name says 61850 while the Imos members say 61860; both refer to the
            // same stored value.
            set
            {
                Imos.Iec61860Name = value;
                OnPropertyChanged("Iec61850Name");
                OnPropertyChanged("Iec61850NameChanged");
            }
        }

        public bool Iec61850NameEnabled
        {
            // Enabled only when the Maybe projection yields false, which for a present signal
            // means its type is DefModeKz.
            get { return !Imos.DiscreteSignal.Maybe(x => x.SignalType != CzgDiscreteSignalType.DefModeKz, true); }
        }

        public bool Iec61850NameChanged
        {
            get { return ((ICzgParameter)Imos.Iec61860Name_Param).IsChanged; }
        }

        /// <summary>
        /// Raises the notification on every row in Owner.Imoses whose Imos is the same object as
        /// this row's, including this row itself. Owner must be set when it is called.
        /// </summary>
        private void UpdateDuplicatesProperty(string name)
        {
            Owner.Imoses.Each(x =>
            {
                if (x.Imos == Imos || x != this && x.Imos == Imos)
                    x.UpdateProperty(name);
            });
        }

        public void UpdateProperty(string name)
        {
            OnPropertyChanged(name);
        }

        /// <summary>
        /// References are cleared after base disposal. Setters that reach UpdateDuplicatesProperty
        /// or Imos must not run afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Imos = null;
            Owner = null;
        }
    }
}
