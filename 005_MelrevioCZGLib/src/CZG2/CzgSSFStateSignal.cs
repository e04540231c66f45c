/*
 * Wraps the LZG SSF state records of a configuration as editable CZG elements inside the
 * "StateHost" list component. The list constructor adds one CzgSSFStateSignal for each entry in
 * Owner.LZGConfig.RegSSFList and accepts changes so the loaded set is the baseline. Setting a
 * signal's UseInLogic stores the value and raises the list's SsfStateSignalChanged event. Type and
 * Fixation read their stored parameters only when IsCustomParams is set. Otherwise they pick the
 * record's Defaults entry at the position of the client's decrypted functionality code, falling
 * back to 0 or false.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
	[Serializable]
	public class CzgSSFStateSignalsList: CzgElementListComponent2<CzgSSFStateSignal>
	{
		public const string _ComponentName = "StateHost";

		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		public CzgSSFStateSignalsList(CzgConfig2 owner) : base(owner)
		{
			foreach (var signal in Owner.LZGConfig.RegSSFList)
				Add(new CzgSSFStateSignal(signal));

			// Accepting changes after the fill keeps the loaded signals from counting as edits.
			AcceptChanges();
		}

		public new void AddSignal(CzgSSFStateSignal signal)
		{
			Add(signal);
		}

		public new void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// The attribute targets the backing field, so handlers are left out of serialization.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<CzgElementEventArgs<CzgSSFStateSignal>> SsfStateSignalChanged;

		public void OnSsfStateSignalChanged(CzgSSFStateSignal ssfStateSignal)
		{
			SsfStateSignalChanged?.Invoke(this, new CzgElementEventArgs<CzgSSFStateSignal>(ssfStateSignal));
		}
	}

	[Serializable]
	public class CzgSSFStateSignal : CZGElement<CzgSSFStateSignalsList>, IStateSignal
	{
		/// <summary>
		/// LZG record wrapped by this element; it supplies Name, Name_Param.Ru and the Defaults
		/// table.
		/// </summary>
		public LzgRegSSF LzgStateSSFSignal { get; private set; }

		public ICzgParameter<bool> UseInLogic_Param { get; private set; }
		public bool UseInLogic
		{
			get { return GetCzgParameterValue(UseInLogic_Param); }
			set
			{
				SetCzgParameterValue(UseInLogic_Param, value);
				// The owning list is notified only when one is set; without it the value is stored
				// silently.
				if (Owner != null) Owner.OnSsfStateSignalChanged(this);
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
                // For the non-custom case, the client's decrypted functionality code is found in
                // the record's owner chain list, and its index picks the Defaults entry. No match
                // returns 0. An index at or past Defaults.Count also returns 0; for example, index
                // 3 with three defaults gives 0. The owners are dereferenced directly here, so the
                // record needs both owners set.
                if (IsCustomParams)
                    return GetCzgParameterValue(Type_Param);
                else
                {
                    var fcode = LzgStateSSFSignal.Owner.Owner.FunctionalityCodeList
                                    .FirstOrDefault(f => f.FunctionalityCode == Owner.Owner.Client.FunctionalityCodeDecrypted);

                    if (fcode == null)
                        return 0;
                    else
                    {
                        var index = LzgStateSSFSignal.Owner.Owner.FunctionalityCodeList.IndexOf(fcode);

                        return LzgStateSSFSignal.Defaults.Count <= index ? 0 : LzgStateSSFSignal.Defaults[LzgStateSSFSignal.Owner.Owner.FunctionalityCodeList.IndexOf(fcode)].Type;
                    }
                }
            }
            set { SetCzgParameterValue(Type_Param, value); }
        }

        public ICzgParameter<bool> Fixation_Param { get; private set; }
        public bool Fixation
        {
            get
            {
                // Same lookup as Type, but it returns the Defaults entry's Fixation. It gives
                // false when no functionality code matches or when Defaults is too short for the
                // index.
                if (IsCustomParams)
                    return GetCzgParameterValue(Fixation_Param);
                else
                {

                    var fcode = LzgStateSSFSignal.Owner.Owner
                                    .FunctionalityCodeList.FirstOrDefault(f => f.FunctionalityCode == Owner.Owner.Client.FunctionalityCodeDecrypted);

                    if (fcode == null)
                        return false;
                    else
                    {
                        var index = LzgStateSSFSignal.Owner.Owner.FunctionalityCodeList.IndexOf(fcode);

                        return LzgStateSSFSignal.Defaults.Count <= index ? false : LzgStateSSFSignal.Defaults[LzgStateSSFSignal.Owner.Owner.FunctionalityCodeList.IndexOf(fcode)].Fixation;
                    }
                }
            }
            set { SetCzgParameterValue(Fixation_Param, value); }
        }

        public string Name
        {
            get { return LzgStateSSFSignal.Name; }
        }


        /// <summary>
        /// Reads the Ru value of the record's Name_Param rather than the plain Name.
        /// </summary>
        public string NameRu
        {
            get { return LzgStateSSFSignal.Name_Param.Ru; }
        }

        /// <summary>
        /// Casts the resolved Type, so custom and default values both pass through it.
        /// </summary>
        public StateSignalType StateSignalType
        {
            get
            {
                return (StateSignalType)Type;
            }
        }

        #endregion

        /// <summary>
        /// UseInLogic starts from the record's IsReceiveEventFP flag and the other parameters start
        /// at 0 or false. AcceptChanges then fixes these values as the baseline.
        /// </summary>
        public CzgSSFStateSignal(LzgRegSSF lzgStateSsfSignal)
        {
            LzgStateSSFSignal = lzgStateSsfSignal;

            SetCzgParameterValue(Name_Param, lzgStateSsfSignal.Name);
            UseInLogic_Param = CreateCzgParameter(lzgStateSsfSignal.IsReceiveEventFP);

            Id_Param = CreateCzgParameter(0);
            IsCustomParams_Param = CreateCzgParameter(false);
            Type_Param = CreateCzgParameter(0);
            Fixation_Param = CreateCzgParameter(false);

            AcceptChanges();
        }
	}
}
