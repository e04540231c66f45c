/*
 * Keeps the ordered list of one transmitter's command signals, together with each command's
 * settings. The list picks its component name from the block type, resets signals to defaults,
 * numbers their priorities and groups, and turns on event registration for the imos each signal is
 * linked to. Each signal holds its settings in parameter objects. Several setters reach the list
 * through Owner and the configuration through Owner.Owner, so a signal must sit in a list that
 * belongs to a configuration before those setters or SetDefaultSettings are used. Renaming a
 * signal raises the list's name-changed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    [Serializable]
    public class UpaskTransmitterSignalList : CzgElementListComponent2<UpaskTransmitterSignal>
    {
        /// <summary>
        /// Transmitter whose DigitalReceive and IsOn flags are reset by each signal's
        /// SetDefaultSettings.
        /// </summary>
        public UpaskTransmitter Transmitter;

        #region Константы
        /// <summary>
        /// Signals numbered up to this count form group 0 in SetSignalGroupPriority.
        /// </summary>
        public const int CountSignalFirstGroup = 4;
        #endregion

        #region Конструкторы
        public UpaskTransmitterSignalList(CzgConfig2 owner, UpaskTransmitter transmitter, UPASKTypeBlock blockType = UPASKTypeBlock.Upask)
            : base(owner)
        {
            BlockType = blockType;
            // Upask keeps the initial "TX_Cmd". DigitalProcessUnit takes the digital name, and any
            // other block type takes the digital-interface name.
            _ComponentName = blockType == UPASKTypeBlock.Upask
                ? _ComponentName
                : (blockType == UPASKTypeBlock.DigitalProcessUnit
                        ? DigitalComponentName
                        : DigitalInterfaceComponentName);
            Transmitter = transmitter;
        }
        #endregion

        public string DigitalComponentName { get { return "DigitalProcessUnit_TX_Cmd"; } }
        public string DigitalInterfaceComponentName { get { return "DigitalInterface_TX_Cmd"; } }
        public UPASKTypeBlock BlockType { get; set; }
        public string _ComponentName = "TX_Cmd";
        public override string ComponentName { get { return _ComponentName; } }

        /// <summary>
        /// Marked non-serialized so subscribers are not stored with the list.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<UpaskTransmitterSignal>> SignalNameChangedEventHandler;

        /// <summary>
        /// Called by the SignalName setter after the new name is stored.
        /// </summary>
        public void OnSignalNameChanged(UpaskTransmitterSignal signal)
        {
            if (SignalNameChangedEventHandler != null)
                SignalNameChangedEventHandler(this, new CzgElementEventArgs<UpaskTransmitterSignal>(signal));
        }

        public void SetTransferDuration(int dur)
        {
            // Iterates a copy of the list and applies the same duration to every signal.
            this.ToList().ForEach((x) => x.SetTransferDuration(dur));
        }

        public void SetDefaultSignalName()
        {
            int index = 1;
            // The renaming is bracketed by batch begin and end on the Upask settings. Names come
            // from one format string with a one-based counter, so three signals get numbers 1, 2
            // and 3.
            Owner.UpaskSettings.BeginBatchChanging();
            foreach (var item in this)
            {
                item.SignalName_Param.CheckLanguage();
                item.SignalName = String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.UpaskTransmitter_SendCmd, index++);
            }
            Owner.UpaskSettings.EndBatchChanging();
        }

        /// <summary>
        /// Names are set as in SetDefaultSignalName but batched on the digital settings. The
        /// digital transmitter is then reset, with durations parsed from the limits' default
        /// values; these must be integer text in the current culture, or Int32.Parse throws.
        /// </summary>
        public void SetDefaultDigitalSignalName(bool isNeedSync = false)
        {
            int index = 1;
            Owner.UpaskDigitalSettings.BeginBatchChanging();
            foreach (var item in this)
            {
                item.SignalName_Param.CheckLanguage();
                item.SignalName = String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.UpaskTransmitter_SendCmd, index++);
            }
            Owner.UpaskDigitalSettings.EndBatchChanging();
            Owner.UpaskDigitalSettings.Transmitter.DigitalReceive = false;
            Owner.UpaskDigitalSettings.Transmitter.TrackingCmdWithoutLimit = false;
            Owner.UpaskDigitalSettings.Transmitter.TrackingCommandTransferDuration = Int32.Parse(Owner.LZGConfig.LimitsList.TransferDurationWithTrackingCmdLimit.DefaultValue, System.Globalization.CultureInfo.CurrentCulture);
            Owner.UpaskDigitalSettings.Transmitter.TypePriority = 0;
            Owner.UpaskDigitalSettings.Transmitter.TransferDurationAllCommand = Int32.Parse(Owner.LZGConfig.LimitsList.TransferDurationLimit.DefaultValue, System.Globalization.CultureInfo.CurrentCulture);
            // The settings-changed notification is raised only on request, and only after every
            // field above is set.
            if (isNeedSync)
                Owner.UpaskDigitalSettings.DigitalProcessParams.OnSettingChanged();
        }

        public void SetDefaultSettings(bool isNeedSync = false)
        {
            // Order matters: per-signal defaults come first, then priority and group, then names.
            // DigitalInterface lists fall into the default branch and get the Upask naming.
            this.Each(s => s.SetDefaultSettings());
            SetSignalGroupPriority();
            switch (BlockType)
            {
                case UPASKTypeBlock.DigitalProcessUnit:
                    SetDefaultDigitalSignalName(isNeedSync);
                    break;
                default:
                    SetDefaultSignalName();
                    break;
            }
        }

        /// <summary>
        /// Numbers signals from 1 in list order. Without HFT_K, six signals get priorities 1, 2, 3,
        /// 4, 1, 2 and groups 0, 0, 0, 0, 1, 1. With HFT_K they get priorities 1 to 6, all in group
        /// 0. The function is read from the digital settings whatever the list's block type.
        /// </summary>
        public void SetSignalGroupPriority()
        {
            int number = 1;
            bool isHFPP = Owner.UpaskDigitalSettings.Function == UPASKFunction.HFT_K;
            this.Each(s =>
            {
                s.Priority = number <= CountSignalFirstGroup || isHFPP ? number : number - CountSignalFirstGroup;
                // The post-increment compares the same number used for Priority on the line above,
                // and only then moves on to the next signal.
                s.Group = number++ <= CountSignalFirstGroup || isHFPP ? 0 : 1;
            });
        }

        public void SetRegistrationLinkSignal()
        {
            bool journalEnabled = Owner.IsRegJournalEnabled();
            this.Where(x => x.LinkedImos != null || x.LinkedBlock != null).Each(x =>
            {
                // A directly linked imos wins. Otherwise the circuit at BlockBitIndex of a digital
                // block is asked for its imos. A block that is not digital, or a circuit of
                // another type, yields null and the signal is skipped.
                CzgImos2 matrixImosElement = x.LinkedImos ?? ((x.LinkedBlock as CzgDigitalBlock)?.
                   Circuits[x.BlockBitIndex] as CzgReceptBlockCircuit2)?.
                   GetImos;
                if (matrixImosElement != null)
                {
                    matrixImosElement.RegistratorEvent.RegistrationState.
                        SetRegistrationEnable(true);

                    // With the registration journal on, journal registration is enabled with
                    // argument 0; otherwise plain registration is enabled.
                    if (journalEnabled)
                        matrixImosElement.RegistratorEvent.RegistrationState.
                        SetJournalRegistration(true, 0);
                    else
                        matrixImosElement.RegistratorEvent.RegistrationState.
                        SetRegistration(true);
                }
            });
        }

        #region Ради Gui
        public void Add(UpaskTransmitterSignal signal)
        {
            base.Add(signal);
        }

        public void AddRange(IList<UpaskTransmitterSignal> signals)
        {
            // The input is copied first, so passing this list itself does not change it while it
            // is being enumerated.
            signals.ToList().ForEach(s => this.Add(s));
        }

        public void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        public void RemoveAll()
        {
            Clear();
        }

        public void RemoveLast()
        {
            // Does nothing on an empty list.
            if (!this.Any()) return;
            base.RemoveAt(Count - 1);
        }


        #endregion
    }

    public class UpaskTransmitterSignal : CZGElement<UpaskTransmitterSignalList>
    {
        /// <summary>
        /// New signals start in group 1 with priority 1, a transfer duration of 50, both
        /// frequencies at 1, tracking off, and no linked block or imos.
        /// </summary>
        public UpaskTransmitterSignal()
        {
            LinkedBlock_Param = CreateCzgParameter<CzgBlock2>();
            BlockBitIndex_Param = CreateCzgParameter(0);
            InputName_Param = CreateLangStringParameter(String.Empty);
            InOut_Param = CreateCzgParameter(false);
            Group_Param = CreateCzgParameter(1);
            Priority_Param = CreateCzgParameter(1);
            TransferDuration_Param = CreateCzgParameter(50);
            TrakingCmd_Param = CreateCzgParameter(false);
            Frequency1_Param = CreateCzgParameter(1);
            Frequency2_Param = CreateCzgParameter(1);
            LinkedImos_Param = CreateCzgParameter<CzgImos2>();
            SignalName_Param = CreateLangStringParameter(String.Empty);
            DigitalReceive_Param = CreateCzgParameter(false);
        }

        /// <summary>
        /// Needs an Owner whose own Owner is set, because the TrackingCmd and frequency setters
        /// read the configuration. The frequencies of 1 are clamped to the transmitter limits. It
        /// also resets the list's transmitter, turning DigitalReceive off and IsOn on. Group and
        /// priority are left to the list.
        /// </summary>
        public void SetDefaultSettings()
        {
            InOut = true;
            TrackingCmd = false;
           TransferDuration = 50;
            Frequency1 = Frequency2 = 1;
            Owner.Transmitter.DigitalReceive = DigitalReceive = false;
            Owner.Transmitter.IsOn = true;
            LinkedBlock = null;
            LinkedImos = null;
        }

        public void SetTransferDuration(int dur)
        {
            TransferDuration = dur;
        }

        #region Параметры CZG

        #region SignalName_Param
        public LangStringParameter SignalName_Param { get; private set; }

        public string SignalName
        {
            get { return GetCzgParameterValue(SignalName_Param); }
            set
            {
                // An unchanged name returns before anything is stored or the list's event is
                // raised.
                if (SignalName == value) return;
                SetCzgParameterValue(SignalName_Param, value);
                Owner.OnSignalNameChanged(this);
            }
        }
        #endregion

        #region DigitalReceive_Param
        public ICzgParameter<bool> DigitalReceive_Param { get; private set; }

        public bool DigitalReceive
        {
            get { return GetCzgParameterValue(DigitalReceive_Param); }
            set { SetCzgParameterValue(DigitalReceive_Param, value); }
        }
        #endregion

        /// <summary>
        /// Stores a name like the SignalName setter but raises no event on the list.
        /// </summary>
        public void SetCmdName(String value)
        {
            if (SignalName == value) return;
            SetCzgParameterValue(SignalName_Param, value);
        }

        #region LinkedBlock_Param
        /// <summary>
        /// Блок, содержимым которого управляет данная команда.
        /// </summary>
        public ICzgParameter<CzgBlock2> LinkedBlock_Param { get; private set; }

        public CzgBlock2 LinkedBlock
        {
            get { return GetCzgParameterValue(LinkedBlock_Param); }
            set { SetCzgParameterValue(LinkedBlock_Param, value); }
        }
        #endregion

        #region BlockBitIndex_Param
        /// <summary>
        /// Индекс бита в блоке, с которым связана команда.
        /// </summary>
        public ICzgParameter<int> BlockBitIndex_Param { get; private set; }

        public int BlockBitIndex
        {
            get { return GetCzgParameterValue(BlockBitIndex_Param); }
            set { SetCzgParameterValue(BlockBitIndex_Param, value); }
        }
        #endregion

        public LangStringParameter InputName_Param { get; private set; }

        /// <summary>
        /// Derived on each read, not from InputName_Param. A digital block gives the name of the
        /// circuit at BlockBitIndex; otherwise a linked imos gives its name; otherwise the result
        /// is empty.
        /// </summary>
        public string InputName
        {
            get {
                var digitalBlock = LinkedBlock as CzgDigitalBlock;
                return digitalBlock != null ? digitalBlock.Circuits[BlockBitIndex].Name
                         : (LinkedImos != null ? LinkedImos.Name : String.Empty);
            }
        }

        #region InOut_Param
        /// <summary>
        /// Вход/выход (1/0)
        /// </summary>
        public ICzgParameter<bool> InOut_Param { get; private set; }

        public bool InOut
        {
            get { return GetCzgParameterValue(InOut_Param); }
            set
            {
                SetCzgParameterValue(InOut_Param, value);
            }
        }
        #endregion

        #region Group_Param
        public ICzgParameter<int> Group_Param { get; private set; }

        public int Group
        {
            get { return GetCzgParameterValue(Group_Param); }
            set { SetCzgParameterValue(Group_Param, value); }
        }
        #endregion

        #region Priority_Param
        public ICzgParameter<int> Priority_Param { get; private set; }

        public int Priority
        {
            get { return GetCzgParameterValue(Priority_Param); }
            set { SetCzgParameterValue(Priority_Param, value); }
        }
        #endregion

        #region TransferDuration_Param
        public ICzgParameter<int> TransferDuration_Param { get; private set; }

        public int TransferDuration
        {
            get { return GetCzgParameterValue(TransferDuration_Param); }
            set { SetCzgParameterValue(TransferDuration_Param, value); }
        }
        #endregion

        #region TrakingCmd_Param
        public ICzgParameter<bool> TrakingCmd_Param { get; private set; }

        public bool TrackingCmd
        {
            get { return GetCzgParameterValue(TrakingCmd_Param); }
            set
            {
                // The current holder is captured before any flag is cleared, so it can still be
                // handled after the change.
                var currentTrackingCmd = Owner.FirstOrDefault(u => u.TrackingCmd);
                if (value)
                    Owner.Where(x => !x.Equals(this)).ToList().ForEach(s => s.SetCzgParameterValue(s.TrakingCmd_Param, false));
                SetCzgParameterValue(TrakingCmd_Param, value);
                // If another signal held the flag, the configuration is in Work state and the
                // block is Upask, that signal's duration goes back to the common transfer
                // duration. This check runs whether value is true or false. For example, if signal
                // 2 holds the flag and signal 0 is set true, signal 2 loses the flag and gets
                // TransferDurationAllCommand.
                if (currentTrackingCmd != null && currentTrackingCmd.Index != this.Index && Owner.Owner.ConfigState == CzgConfigState.Work && Owner.BlockType == UPASKTypeBlock.Upask)
                    currentTrackingCmd.TransferDuration = Owner.Owner.UpaskSettings.Transmitter.TransferDurationAllCommand;
            }
        }
        #endregion

        #region Frequency1_Params
        public ICzgParameter<int> Frequency1_Param { get; private set; }

        public int Frequency1
        {
            get { return GetCzgParameterValue(Frequency1_Param); }
            set
            {
                var transmitter = Owner.Owner.UpaskSettings.Transmitter;
                // The value is clamped to the Upask transmitter's FreqMin..FreqMax. With limits 2
                // and 10, 15 is stored as 10 and 0 as 2.
                int val = Math.Min(transmitter.FreqMax, Math.Max(transmitter.FreqMin, value));
                SetCzgParameterValue(Frequency1_Param, val);
            }
        }
        #endregion

        #region Frequency2_Param
        public ICzgParameter<int> Frequency2_Param { get; private set; }

        public int Frequency2
        {
            get { return GetCzgParameterValue(Frequency2_Param); }
            set
            {
                var transmitter = Owner.Owner.UpaskSettings.Transmitter;
                // Same clamping as Frequency1, against the same transmitter limits.
                int val = Math.Min(transmitter.FreqMax, Math.Max(transmitter.FreqMin, value));
                SetCzgParameterValue(Frequency2_Param, val);
            }
        }
        #endregion        

        #region LinkedImos_Param
        public ICzgParameter<CzgImos2> LinkedImos_Param { get; private set; }

        public CzgImos2 LinkedImos
        {
            get { return GetCzgParameterValue(LinkedImos_Param); }
            set { SetCzgParameterValue(LinkedImos_Param, value); }
        }
        #endregion

        #endregion

    }


}
