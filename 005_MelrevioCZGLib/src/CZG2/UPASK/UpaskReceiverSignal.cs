/*
 * Manages a UPASK receiver's list of command signals and how that list is saved.
 * UpaskReceiverSignalList owns the signals and picks its component name from the block type. It
 * resets names and settings through the owning config's UpaskSettings or UpaskDigitalSettings, and
 * raises a name-changed event. Each UpaskReceiverSignal stores its values in CZG parameter objects
 * and reaches back through Owner to the list and its receiver, so a signal must be in a list
 * before SetDefaultSettings or the frequency setters run. CzgUpaskReceiverSignalListSaveAlgorithm
 * writes each signal's values to fixed parameter indexes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.UPASK
{
    [Serializable]
    public class UpaskReceiverSignalList : CzgElementListComponent2<UpaskReceiverSignal>
    {
        /// <summary>
        /// Прараметры приемника.
        /// </summary>
        public UpaskReceiver Receiver;

        public string DigitalComponentName
        {
            get
            {
                return "DigitalProcessUnit_RX_Cmd";
            }
        }
        public string DigitalInterfaceComponentName
        {
            get
            {
                return "DigitalInterface_RX_Cmd";
            }
        }

        public override string ComponentName
        {
            get
            {
                return _ComponentName;
            }
        }
        
        public UPASKTypeBlock BlockType { get; set; }
        public string _ComponentName = "RX_Cmd";

        /// <summary>
        /// The list keeps the receiver it was built for, and its BlockType decides both the
        /// component name and which default routine SetDefaultSettings uses.
        /// </summary>
        public UpaskReceiverSignalList(CzgConfig2 owner, UpaskReceiver receiver, UPASKTypeBlock blockType = UPASKTypeBlock.Upask)
            : base(owner)
        {
            BlockType = blockType;
            // The field initializer has already set "RX_Cmd", so the Upask case keeps it;
            // DigitalProcessUnit gives "DigitalProcessUnit_RX_Cmd" and every other block type
            // gives "DigitalInterface_RX_Cmd".
            _ComponentName = blockType == UPASKTypeBlock.Upask ? _ComponentName : (blockType == UPASKTypeBlock.DigitalProcessUnit ? DigitalComponentName : DigitalInterfaceComponentName);
            Receiver = receiver;
        }

        public void SetDefaultSignalName()
        {
            // Names are numbered from 1 in list order, so the third signal is formatted with 3.
            var newSignalCount = 1;
            // Renames happen between BeginBatchChanging and EndBatchChanging on the analog
            // settings; the SignalName setter also raises the list's name-changed event for each
            // name that really changes.
            Owner.UpaskSettings.BeginBatchChanging();
            foreach (var sig in this)
            {
                sig.SignalName_Param.CheckLanguage();
                sig.SignalName = string.Format(CultureInfo.CurrentCulture, Resources.UpaskReciever_RecieveCmd, newSignalCount++);
            }
            Owner.UpaskSettings.EndBatchChanging();
        }

        public void SetDefaultDigitalSignalName(bool isNeedSync = false)
        {
            var newSignalCount = 1;
            // Same renaming as SetDefaultSignalName, but bracketed by the digital settings' batch
            // calls rather than the analog ones.
            Owner.UpaskDigitalSettings.BeginBatchChanging();
            foreach (var sig in this)
            {
                sig.SignalName_Param.CheckLanguage();
                sig.SignalName = string.Format(CultureInfo.CurrentCulture, Resources.UpaskReciever_RecieveCmd, newSignalCount++);
            }
            Owner.UpaskDigitalSettings.EndBatchChanging();
            // After renaming, the digital receiver is reset: DigitalTrans is turned off and the
            // all-command reaction delay is reparsed from the limit's text default; int.Parse
            // throws if that text is not an integer in the current culture.
            Owner.UpaskDigitalSettings.Receiver.DigitalTrans = false;
            Owner.UpaskDigitalSettings.Receiver.ReactionDelayAllCommand = int.Parse(Owner.LZGConfig.LimitsList.ReactionDelayLimit.DefaultValue, CultureInfo.CurrentCulture);
            // A sync is raised on the digital process parameters only when the caller asks for it.
            if(isNeedSync)
                Owner.UpaskDigitalSettings.DigitalProcessParams.OnSettingChanged();
        }

        public void SetDefaultSettings(bool isNeedSync = false)
        {
            // Per-signal defaults go first, then the names; each signal's SetDefaultSettings also
            // rewrites the shared receiver's DigitalTrans and IsOn, so those end up set once per
            // signal.
            foreach (var sig in this)
                sig.SetDefaultSettings();
            switch (BlockType)
            {
                case UPASKTypeBlock.DigitalProcessUnit:
                    SetDefaultDigitalSignalName(isNeedSync);
                    break;
                // Upask and DigitalInterface blocks both reach this branch and rename through the
                // analog UpaskSettings.
                default:
                    SetDefaultSignalName();
                    break;
            }
        }

        public void Add(UpaskReceiverSignal signal)
        {
            base.Add(signal);
        }

        /// <summary>
        /// The backing field is not serialized, so after the list is deserialized it has no
        /// subscribers until handlers are attached again.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<UpaskReceiverSignal>> SignalNameChangedEventHandler;

        /// <summary>
        /// The list itself is sent as the sender; with no subscribers nothing happens.
        /// </summary>
        public void OnSignalNameChanged(UpaskReceiverSignal signal)
        {
            if (SignalNameChangedEventHandler != null)
                SignalNameChangedEventHandler(this, new CzgElementEventArgs<UpaskReceiverSignal>(signal));
        }

        public void AddRange(IList<UpaskReceiverSignal> signals)
        {
            // ToList copies the input first, so the adds walk over a snapshot; a null argument
            // makes ToList throw ArgumentNullException.
            signals.ToList().ForEach(s => Add(s));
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
            // On an empty list this does nothing instead of calling RemoveAt(-1).
            if (!this.Any()) return;
            RemoveAt(Count - 1);
        }
    }

    /// <summary>
    /// Each value lives in a CZG parameter object exposed as *_Param, and the matching property
    /// reads and writes it through Get/SetCzgParameterValue.
    /// </summary>
    public class UpaskReceiverSignal : CZGElement<UpaskReceiverSignalList>
    {       
        public UpaskReceiverSignal(UPASKTypeBlock blockType = UPASKTypeBlock.Upask)
        {
            InOut_Param = this.CreateCzgParameter(true);
            Frequency1_Param = this.CreateCzgParameter(1);
            Frequency2_Param = this.CreateCzgParameter(1);
            SignalName_Param = CreateLangStringParameter();
            DigitalTransmission_Param = this.CreateCzgParameter(false);
            CommandNumForReassign_Param = this.CreateCzgParameter(0);
            // Upask blocks start with a reaction delay of 5 and every other block type with 0;
            // SetDefaultSettings repeats this choice, using the owning list's BlockType.
            ReactionDelay_Param = this.CreateCzgParameter(blockType == UPASKTypeBlock.Upask ? 5 : 0);
        }

        public void SetDefaultSettings()
        {
            InOut = true;
            ReactionDelay = Owner.BlockType == UPASKTypeBlock.Upask ? 5 : 0;
            Frequency1 = 1;
            Frequency2 = 1;
            CommandNumForReassign = 0;
            // The chained assignment sets both this signal's DigitalTransmission and the owning
            // receiver's DigitalTrans to false.
            Owner.Receiver.DigitalTrans = DigitalTransmission = false;
            Owner.Receiver.IsOn = true;
        }

        public void SetReactionDelay(int delay)
        {
            ReactionDelay = delay;
        }

        public LangStringParameter SignalName_Param { get; private set; }
        public string SignalName
        {
            get
            {
                return GetCzgParameterValue(SignalName_Param);
            }
            set
            {
                // An unchanged value returns early, so the name-changed event only fires on a real
                // change.
                if (SignalName == value)
                    return;
                SetCzgParameterValue(SignalName_Param, value);
                Owner.OnSignalNameChanged(this);
            }
        }

        /// <summary>
        /// Like the SignalName setter, except that no name-changed event is raised, so list
        /// listeners are not told.
        /// </summary>
        public void SetName(string value)
        {
            if (SignalName == value) return;
            SetCzgParameterValue(SignalName_Param, value);
        }
                
        public ICzgParameter<bool> InOut_Param { get; private set; }
        public bool InOut
        {
            get { return GetCzgParameterValue(InOut_Param); }
            set { SetCzgParameterValue(InOut_Param, value); }
        }

        public ICzgParameter<bool> DigitalTransmission_Param { get; private set; }
        public bool DigitalTransmission
        {
            get { return GetCzgParameterValue(DigitalTransmission_Param); }
            set { SetCzgParameterValue(DigitalTransmission_Param, value); }
        }

        public ICzgParameter<int> ReactionDelay_Param { get; private set; }
        public int ReactionDelay
        {
            get { return GetCzgParameterValue(ReactionDelay_Param); }
            set { SetCzgParameterValue(ReactionDelay_Param, value); }
        }

        public ICzgParameter<int> Frequency1_Param { get; private set; }
        public int Frequency1
        {
            get { return GetCzgParameterValue(Frequency1_Param); }
            set
            {
                // Owner.Owner is the list's config, and the clamp always uses the analog
                // UpaskSettings receiver's range; with a range of 1..2000, 0 is stored as 1 and
                // 2500 as 2000.
                var receiver = Owner.Owner.UpaskSettings.Receiver;
                var val = Math.Min(receiver.FreqMax, Math.Max(receiver.FreqMin, value));
                SetCzgParameterValue(Frequency1_Param, val);
            }
        }

        public ICzgParameter<int> Frequency2_Param { get; private set; }
        public int Frequency2
        {
            get { return GetCzgParameterValue(Frequency2_Param); }
            set
            {
                // Clamped to the same receiver range as Frequency1.
                var receiver = Owner.Owner.UpaskSettings.Receiver;
                var val = Math.Min(receiver.FreqMax, Math.Max(receiver.FreqMin, value));
                SetCzgParameterValue(Frequency2_Param, val);
            }
        }

        public ICzgParameter<int> CommandNumForReassign_Param { get; private set; }
        public int CommandNumForReassign
        {
            get { return GetCzgParameterValue(CommandNumForReassign_Param); }
            set { SetCzgParameterValue(CommandNumForReassign_Param, value); }
        }
    }

    /// <summary>
    /// Each signal is written as parameters 0 through 7 under its section and element key, so a
    /// slot's index identifies its value.
    /// </summary>
    internal class CzgUpaskReceiverSignalListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<UpaskReceiverSignalList, UpaskReceiverSignal>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, UpaskReceiverSignal element)
        {
            var writer = elementWriter.DocumentWriter;
            var sectonName = elementWriter.SectionName;
            var elementKey = elementWriter.ElementKey;
			// The Russian name goes in slot 0 and the English name in slot 6, with the other
			// values in between and DigitalTransmission last in slot 7.
			writer.WriteElementParameter(sectonName, elementKey, 0, element.SignalName_Param.Ru);
			writer.WriteElementParameter(sectonName, elementKey, 1, element.InOut);
			writer.WriteElementParameter(sectonName, elementKey, 2, element.CommandNumForReassign);
			writer.WriteElementParameter(sectonName, elementKey, 3, element.ReactionDelay);
			writer.WriteElementParameter(sectonName, elementKey, 4, element.Frequency1);
			writer.WriteElementParameter(sectonName, elementKey, 5, element.Frequency2);
			writer.WriteElementParameter(sectonName, elementKey, 6, element.SignalName_Param.En);
			writer.WriteElementParameter(sectonName, elementKey, 7, element.DigitalTransmission);
			// The whole language-string parameter is also written to resource slot 0, in addition
			// to its Ru and En texts.
			elementWriter.WriteNamedParameterToResource(0, element.SignalName_Param);
		}
    }
}
