/*
 * Wraps the LZG DSP state records of a configuration as editable CZG elements, collected in the
 * "StateDsp" list component. The list constructor builds one CzgDspStateSignal for each entry in
 * Owner.LZGConfig.RegStateDSPList, then accepts changes so the freshly loaded set is the baseline.
 * Each signal keeps its values in CZG parameters. Setting UseInLogic also raises the owning list's
 * DspStateSignalChanged event. Type and Fixation read their stored parameters only when
 * IsCustomParams is set; otherwise they come from the LZG record's Defaults entry, chosen by the
 * client's decrypted functionality code.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
	[Serializable]
	public class CzgDspStateSignalsList : CzgElementListComponent2<CzgDspStateSignal>
	{
		/// <summary>
		/// Identifier returned by ComponentName; as a constant it can be read without a list
		/// instance.
		/// </summary>
		public const string _ComponentName = "StateDsp";

		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		public CzgDspStateSignalsList(CzgConfig2 owner) : base(owner)
		{
			foreach (LzgRegStateDSP signal in Owner.LZGConfig.RegStateDSPList)
				Add(new CzgDspStateSignal(signal));

			// Called after the loop so the signals taken from the LZG configuration form the
			// accepted baseline rather than pending changes.
			AcceptChanges();
		}

		public new void AddSignal(CzgDspStateSignal signal)
		{
			Add(signal);
		}

		public new void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// The NonSerialized attribute targets the event's backing field, so subscribers are not
		/// written out when the list is serialized.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<CzgElementEventArgs<CzgDspStateSignal>> DspStateSignalChanged;

		/// <summary>
		/// Raised from a signal's UseInLogic setter; it does nothing when no handler is attached.
		/// </summary>
		public void OnDspStateSignalChanged(CzgDspStateSignal dspStateSignal)
		{
			DspStateSignalChanged?.Invoke(this, new CzgElementEventArgs<CzgDspStateSignal>(dspStateSignal));
		}
	}

    [Serializable]
    public class CzgDspStateSignal : CZGElement<CzgDspStateSignalsList>, IStateSignal
	{
		/// <summary>
		/// LZG record this element wraps; it supplies Name and the Defaults table, and its owner
		/// chain supplies the functionality code list.
		/// </summary>
		public LzgRegStateDSP LzgStateDspSignal { get; private set; }

		public ICzgParameter<bool> UseInLogic_Param { get; private set; }
		public bool UseInLogic
		{
			get { return GetCzgParameterValue(UseInLogic_Param); }
			set
			{
				SetCzgParameterValue(UseInLogic_Param, value);
				// Notification is skipped while the signal has no owning list; the value is still
				// stored.
				if (Owner != null) Owner.OnDspStateSignalChanged(this);
			}
		}

        #region Implementation of IStateSignal

        public ICzgParameter<int> Id_Param { get; private set; }
        public int Id
        {
            get { return GetCzgParameterValue(Id_Param); }
            set { SetCzgParameterValue(Id_Param, value); }
        }

        public ICzgParameter<bool> IsCustomParams_Param { get; private set; }
        public bool IsCustomParams
        {
            get { return GetCzgParameterValue(IsCustomParams_Param); }
            set { SetCzgParameterValue(IsCustomParams_Param, value); }
        }

        public ICzgParameter<int> Type_Param { get; private set; }
        public int Type
        {
            get
            {
                // When IsCustomParams is false, the stored parameter is ignored. The client's
                // decrypted functionality code is looked up in FunctionalityCodeList, and its
                // position selects the Defaults entry. For example, a match at index 2 returns
                // Defaults[2].Type; no match returns 0.
                if (IsCustomParams)
                    return GetCzgParameterValue(Type_Param);
                else
                {
                    // The null-conditional chain gives null, and so 0 below, when the record or
                    // either of its owners is missing.
                    var fcode = LzgStateDspSignal?.Owner?.Owner?.FunctionalityCodeList
                                    .FirstOrDefault(f => f.FunctionalityCode == Owner.Owner.Client.FunctionalityCodeDecrypted);

                    if (fcode == null)
                        return 0;
                    else
                        return LzgStateDspSignal.Defaults[LzgStateDspSignal.Owner.Owner.FunctionalityCodeList.IndexOf(fcode)].Type;
                }
            }
            set { SetCzgParameterValue(Type_Param, value); }
        }

        public ICzgParameter<bool> Fixation_Param { get; private set; }
        public bool Fixation
        {
            get
            {
                // Follows the same rule as Type: the custom parameter when IsCustomParams is set,
                // else the Defaults entry at the matching functionality code's index, or false
                // when no code matches.
                if (IsCustomParams)
                    return GetCzgParameterValue(Fixation_Param);
                else
                {
                    var fcode = LzgStateDspSignal.Owner?.Owner?
                                    .FunctionalityCodeList.FirstOrDefault(f => f.FunctionalityCode == Owner.Owner.Client.FunctionalityCodeDecrypted);

                    if (fcode == null)
                        return false;
                    else
                        return LzgStateDspSignal.Defaults[LzgStateDspSignal.Owner.Owner.FunctionalityCodeList.IndexOf(fcode)].Fixation;
                }
            }
            set { SetCzgParameterValue(Fixation_Param, value); }
        }

        public string Name => LzgStateDspSignal.Name;

        /// <summary>
        /// Casts the resolved Type, so it follows the same custom-or-default choice.
        /// </summary>
        public StateSignalType StateSignalType => (StateSignalType)Type;

        /// <summary>
        /// True when this signal's name contains the name of any power amplifier signal in the LZG
        /// configuration; signals built by the amplifier constructor below match this way because
        /// their name starts with the amplifier name.
        /// </summary>
        public bool IsPowerSignal => Owner.Owner.LZGConfig.PowerAmpliferSignalList.ToList().Exists(x => Name.Contains(x.Name));

        #endregion

        /// <summary>
        /// UseInLogic starts from the record's IsReceiveEventFP flag, and the other parameters
        /// start at 0 or false. AcceptChanges then makes these values the unchanged baseline.
        /// </summary>
        public CzgDspStateSignal(LzgRegStateDSP lzgStateDspSignal)
		{
			LzgStateDspSignal = lzgStateDspSignal;

			SetCzgParameterValue(Name_Param, lzgStateDspSignal.Name);
            UseInLogic_Param = CreateCzgParameter(lzgStateDspSignal.IsReceiveEventFP);

            Id_Param = CreateCzgParameter(0);
            IsCustomParams_Param = CreateCzgParameter(false);
            Type_Param = CreateCzgParameter(0);
            Fixation_Param = CreateCzgParameter(false);

            AcceptChanges();
		}

        /// <summary>
        /// Builds a signal for one power amplifier channel around a new LZG record of its own. The
        /// record's Name, which the Name property returns, gets a space and the index appended,
        /// while Name_Param keeps the bare amplifier name. For example, amplifier "A" with index 2
        /// gives Name "A 2". UseInLogic starts false.
        /// </summary>
        public CzgDspStateSignal(LzgPowerAmpliferSignal lzgPowerAmpliferSignal, int index)
        {
            LzgStateDspSignal = new LzgRegStateDSP();
            LzgStateDspSignal.AllowDisplayInARM = true;
            LzgStateDspSignal.Name = lzgPowerAmpliferSignal.Name + " " + index;

            SetCzgParameterValue(Name_Param, lzgPowerAmpliferSignal.Name);
            UseInLogic_Param = CreateCzgParameter(false);

            Id_Param = CreateCzgParameter(0);
            IsCustomParams_Param = CreateCzgParameter(false);
            Type_Param = CreateCzgParameter(0);
            Fixation_Param = CreateCzgParameter(false);

            AcceptChanges();
        }
    }
}
