/*
 * Models electronic keys: a list component of keys, the key itself, a variant driven by an
 * e-switch button, and a settings component that holds one list. Each key stores its name, state,
 * descriptions, change-state flag and password as config parameters created in its constructor. It
 * is bound to a receive-block circuit whose name follows the key's name. A key's position comes
 * from its list index, or from Ind while it is outside a list, and that position drives its
 * display numbers, its "S" label and its reserved-name check. The button variant forwards name,
 * change-state and descriptions to its button instead of its own parameters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using static IEC61850.CidEnums;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.ElectronicKeys
{
    [Serializable]
    public class ElectronicKeyList : CzgElementListComponent2<ElectronicKey>
    {
        /// <summary>
        /// Subscribers are kept out of serialized data. The event is raised once after a whole
        /// range has been added, not once per key.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ElectronicKeyAddedRangeEvent;
        public const string _ComponentName = "ElectronicSwitches";
        public override string ComponentName
        {
            get
            {
                return _ComponentName;
            }
        }
        public ElectronicKeyList(CzgConfig2 owner)
            : base(owner)
        {}
        public void Add(ElectronicKey eKey)
        {
            base.Add(eKey);
        }
        public void AddRange(System.Collections.Generic.IList<ElectronicKey> eKeys)
        {
            // Keys are added one by one through the base, and the event fires afterwards even when
            // eKeys is empty.
            eKeys.ToList().ForEach(s => base.Add(s));
            ElectronicKeyAddedRangeEvent?.Invoke(this, EventArgs.Empty);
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
            // An empty list is left as it is rather than calling RemoveAt(-1).
            if (!this.Any()) return;
            base.RemoveAt(Count - 1);
        }
        public void AcceptChanges()
        {
            base.AcceptChanges();
        }
        /// <summary>
        /// Puts even indexes in the first half and odd indexes in the second. For 6 keys:
        /// 0,2,4,1,3,5. With an odd count the first half holds the extra even index, e.g. 5 keys
        /// give 0,2,4,1,3.
        /// </summary>
        public ElectronicKey[] SortKeyList()
        {
            ElectronicKey[] el = new ElectronicKey[Count];

            // j fills the first half from 0, and k is offset by (Count + 1) / 2. For Count 5 the
            // offset is 3, so indexes 1 and 3 land in slots 3 and 4.
            for (int i = 0, j = 0, k = 0; i < Count; i++)
                if ((i % 2) == 0) el[j++] = this[i]; else el[k++ + (Count + 1) / 2] = this[i];

            return el;
        }
    }
    public class ElectronicKey : CZGElement<ElectronicKeyList>, IDataSetViewModel, IClientSignal
    {
        public LangStringParameter EKeyName_param;
        public CzgReceptBlockCircuit2 Circuit { get; private set; }

        public bool IsVisible { get; set; } = true;

        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        /// <summary>
        /// Every parameter is created here with empty or false defaults, so the getters below work
        /// before any load. The circuit is stored as given and the key starts out Allowed.
        /// </summary>
        public ElectronicKey(CzgReceptBlockCircuit2 circuit)
        {
	        EKeyName_param = CreateLangStringParameter("", "", "", null);
	        State_Param = CreateCzgParameter<bool>(false);
	        DescActive_Param = CreateLangStringParameter("", "", "", null);
		    DescPassive_Param = CreateLangStringParameter("", "", "", null);
			UsedByIndicationMeasuring_Param = CreateCzgParameter(false);
            ChangeState_Param = CreateCzgParameter(false);
            Password_Param = CreateLangStringParameter(String.Empty, "", "", null);

			Circuit = circuit;
	        Allowed = true;
        }

        public override string Name
        {
            get { return GetCzgParameterValue(EKeyName_param); }
			set
            {
				// Setting the same name returns early, so OnNameChanged does not push it to the
				// circuit again.
				if(Name == value) return;
                SetCzgParameterValue(EKeyName_param, value);
				OnNameChanged();
			}
        }

        public ICzgParameter<bool> State_Param { get; private set; }

        public bool State
        {
            get { return GetCzgParameterValue(State_Param); }
            set { SetCzgParameterValue(State_Param, value); }
        }
        public LangStringParameter DescActive_Param { get; private set; }
        public virtual string DescActive
        {
            get { return GetCzgParameterValue(DescActive_Param); }
            set { SetCzgParameterValue(DescActive_Param, value); }
        }

        public LangStringParameter DescPassive_Param { get; private set; }
        public virtual string DescPassive
        {
            get { return GetCzgParameterValue(DescPassive_Param); }
            set { SetCzgParameterValue(DescPassive_Param, value); }
        }
        public ICzgParameter<bool> ChangeState_Param { get; private set; }
        public virtual bool ChangeState
        {
            get => GetCzgParameterValue(ChangeState_Param);
            set => SetCzgParameterValue(ChangeState_Param, value);
        }
        public LangStringParameter Password_Param { get; private set; }
        public String Password
        {
            get => GetCzgParameterValue(Password_Param);
            set => SetCzgParameterValue(Password_Param, value);
        }
        public ICzgParameter<bool> UsedByIndicationMeasuring_Param { get; private set; }
        public bool UsedByIndicationMeasuring
		{
			// This is true if any indication measuring uses this key, with ButtonIndex counted
			// from 1 (key index 2 matches ButtonIndex 3). Otherwise the stored flag is returned,
			// and the setter writes only that flag.
			get => Owner?.Owner?.IndicationMeasurings?.Any(x => x.ButtonIndex == Index + 1) == true
				? true : GetCzgParameterValue(UsedByIndicationMeasuring_Param);
			set => SetCzgParameterValue(UsedByIndicationMeasuring_Param, value);
		}

		protected override void OnNameChanged()
        {
            // The name is copied to the bound circuit only when an owning config exists and
            // ECKSupported() is false.
            CzgConfig2 owner = Owner.GetOwner<CzgConfig2>();
            if (owner == null || owner.ECKSupported())
                return;
            Circuit.Name = Name;
        }

        public void CreateCzgParamName(LangStringParameter newValue)
        {
            // Replaces the parameter object with a new one built from Ru, En and Es instead of
            // setting a value on the existing object.
            EKeyName_param = CreateLangStringParameter(newValue.Ru, newValue.En, newValue.Es, null);
        }

        public void CreateCzgParamDescPassive(LangStringParameter newValue)
        {
            DescPassive_Param = CreateLangStringParameter(newValue.Ru, newValue.En, newValue.Es, null);
        }

        public void CreateCzgParamState(bool newValue)
        {
            State_Param = CreateCzgParameter(newValue);
        }

        public void CreateCzgParamDescActive(LangStringParameter newValue)
        {
            DescActive_Param = CreateLangStringParameter(newValue.Ru, newValue.En, newValue.Es, null);
        }

        public bool IsReservedName
        {
            get
            {
	            if (Circuit?.Owner?.Owner?.IndicationBlock?.Owner?.CzgConfig == null)
                    return false;

				var czgConfig = (CzgConfig2)Circuit.Owner.Owner.IndicationBlock.Owner.CzgConfig;

				// && binds tighter than ||: key 0 is reserved under control mode ECK1, and any key
				// is reserved when switch groups come from ECK and some suite uses this key's
				// index as its source signal.
				return (Index == 0 && ((CzgConfig2)czgConfig).ControlModeSource.ControlMode == CzgControlSourceMode.ECK1 ||
					czgConfig.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.ECK && czgConfig.SettingSuiteList.Any(suite => suite.SourceSignalIndex == Index));
            }
        }

        public string SName
        {
            get
            {
                var config = Owner.GetOwner<CzgConfig2>();
                CzgIndicationBlock block = Circuit?.Owner?.Owner?.IndicationBlock;
                // The section index is the first LCD e-switch block's Id minus 1. It stays null
                // when there is no such block.
                int? sectionId = config?.BlockList?.ESwitchKeysBlocksLcd?.FirstOrDefault()?.LzgBlock.Id - 1;
                // Shift mode is on when that grouped section contains a multiple-bit section.
                var shiftKeyEnabled = sectionId != null &&
                                      config.LZGConfig.ESwitchKeyBlocksList.GroupedSections[sectionId.Value]
                                          .Any(z => z.SectionTypes == SectionTypes.EscMultipleBits);
                int? operationalKeys = block?.LzgBlock?.OperationalKeysNames?.Count;
                var index = Index;
                // Names from the indication block are used while the block has a name at this
                // index; a null count compares as false. Otherwise, without shift, index 0 gives
                // S1, 1 gives Shift+S1, 2 gives S2 and 3 gives Shift+S2. With shift on, index 3
                // gives S4. The | evaluates both sides.
                return operationalKeys > index
                    ? LzgObject.GetLzgLangStringParameterValue(block.LzgBlock.OperationalKeysNames[Index])
                    : (Index % 2 == 0 | shiftKeyEnabled ? "" : "Shift+") + "S" + ((shiftKeyEnabled ? Index : Index / 2) + 1);
            }
        }

        public bool IsUsedDataModel { get; set; }

        public override string ToString()
        {
            return Name;
        }
        public string Title
        {
            get => Name;
        }

        public bool Selected { get; set; }

        public bool Allowed { get; set; }

        public object Signal => this;

        public int DataSetSignalsIndex { get; set; }

        public int DisplayIndex => DataSetSignalsIndex + 1;

        public int GroupIndex => Index + 1;

        public string GroupName => Resources.DataSetSettingsViewModel_UpdateProperties_EKC;
        public LZGUnit MeasuringUnit { get; set; }
        public Originator Originator { get; set; }
        public IecDataSetType DataSetType => IecDataSetType.Discrete;
        public string SourceSignal { get; set; }
        public ObjectTypesEnum TypeSourceSignal { get; set; }
        /// <summary>
        /// For a key at index 2 named "K" this gives "3: K".
        /// </summary>
        public string TitleWithNumber => $"{GroupIndex}: {Title}";
        public DateTime LastChangeStateDateTime { get; set; }
        public string PasswordValue { get; set; }

		public int Ind { get; set; }

		/// <summary>
		/// Inside a list the base index is used. While the base index is negative, the manually set
		/// Ind stands in.
		/// </summary>
		public int Index => base.Index >= 0 ? base.Index : Ind;

        public bool IsExistsIndividualPass { get; set; }

        public bool NameIsChanged => Name_Param.IsChanged;

		public string SignalDescription => SName;

		public Type SignalType => typeof(ElectronicKey);

        public virtual bool IsSectionEnabled => true;

        public virtual void DisableSignalEckLcd()
        {
        }

        public virtual void EnableSignalEckLcd()
        {
        }
    }

    [SuppressMessage("ReSharper", "StringLiteralTypo")]
    public class ElectronicKeyESwitchButton : ElectronicKey
    {
        protected ESwitchKeysButtons ESwitchKeysButton { get; private set; }
        /// <summary>
        /// A fresh empty circuit satisfies the base constructor. Name and ChangeState then read and
        /// write the button instead of the key's own parameters.
        /// </summary>
        public ElectronicKeyESwitchButton(ESwitchKeysButtons button)
            : base(new CzgReceptBlockCircuit2())
        {
            ESwitchKeysButton = button;
        }

        public override bool ChangeState
        {
            get => ESwitchKeysButton.ChangeState;
            set => ESwitchKeysButton.ChangeState = value;
        }

        public override string Name
        {
            get => ESwitchKeysButton.SectionButtonKeyName;
            set => ESwitchKeysButton.SectionButtonKeyName = value;
        }
        public override string DescActive
        {
            get
            {
                // A one-bit section uses the key's stored description and a multiple-bit section
                // uses the first button's position name. Any other case gives an empty string, and
                // the setter then does nothing.
                if (ESwitchKeysButton.Owner.SectionTypes == SectionTypes.EscOneBit)
                    return base.DescActive;
                if (ESwitchKeysButton.Owner.SectionTypes == SectionTypes.EscMultipleBits && ESwitchKeysButton.Buttons.Count > 0)
                    return ESwitchKeysButton.Buttons[0].NamePositionKey;
                return string.Empty;
            }
            set
            {
                if (ESwitchKeysButton.Owner.SectionTypes == SectionTypes.EscOneBit)
                    base.DescActive = value;
                else if (ESwitchKeysButton.Owner.SectionTypes == SectionTypes.EscMultipleBits && ESwitchKeysButton.Buttons.Count > 0)
                    ESwitchKeysButton.Buttons[0].NamePositionKey = value;
            }
        }
        public override string DescPassive
        {
            get
            {
                if (ESwitchKeysButton.Owner.SectionTypes == SectionTypes.EscOneBit)
                    return base.DescPassive;
                // The passive text belongs to the second button, so a multiple-bit section needs
                // at least two buttons.
                if (ESwitchKeysButton.Owner.SectionTypes == SectionTypes.EscMultipleBits && ESwitchKeysButton.Buttons.Count > 1)
                    return ESwitchKeysButton.Buttons[1].NamePositionKey;
                return string.Empty;
            }
            set
            {
                if (ESwitchKeysButton.Owner.SectionTypes == SectionTypes.EscOneBit)
                    base.DescPassive = value;
                else if (ESwitchKeysButton.Owner.SectionTypes == SectionTypes.EscMultipleBits && ESwitchKeysButton.Buttons.Count > 1)
                    ESwitchKeysButton.Buttons[1].NamePositionKey = value;
            }
        }

        public override void DisableSignalEckLcd()
        {
            var config = Owner.Owner;
            // Each button of the section is disabled by this key's index, then the block list is
            // told to refresh.
            ESwitchKeysButton.Buttons.Each(x =>
                config.ESwitchKeyBlockParameters.DisableSignalEckLcd(Index, ESwitchKeysButton.Owner, x));
            config.BlockList.OnESwitchUpdate();
        }

        public override void EnableSignalEckLcd()
        {
            var config = Owner.Owner;
            // Section IDs count from 1, so one is subtracted before enabling. Unlike disable, this
            // acts on the whole section rather than per button.
            config.ESwitchKeyBlockParameters.EnableSignalEckLcd(ESwitchKeysButton.SectionID - 1, ESwitchKeysButton.Owner);
            config.BlockList.OnESwitchUpdate();
        }

        public override bool IsSectionEnabled => ESwitchKeysButton.IsSectionEnabled;
    }
    [Serializable]
    public class ElectronicKeysSettings : CzgComponent2
    {
        public const string _ComponentName = "ElectronicKeysSettings";
        public override string ComponentName
        {
            get
            {
                return _ComponentName;
            }
        }

        public ElectronicKeyList ElectronicKeyList {get; private set;}
        
        public ElectronicKeysSettings(CzgConfig2 owner)
            : base(owner)
        {
            // Each settings component creates its own key list bound to the same owning config.
            ElectronicKeyList = new ElectronicKeyList(owner);
        }
    }
}
