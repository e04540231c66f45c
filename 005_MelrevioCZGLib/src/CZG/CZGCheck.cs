/*
 * Holds the fixed set of seven check settings in a configuration, and each check exposes Enabled,
 * Period and ErrorCount as change-tracked parameters created in its constructor. The list builds
 * every check as enabled, applies defaults by check type, then accepts changes so those defaults
 * become the baseline.
 */
using System;


namespace Melrevio.CZGLib.CZG
{
	[Serializable]
	public class CZGCheckList : CZGElementListComponent<CZGCheck>
	{
		public const string _ComponentName = "Checks";
		public override string ComponentName { get { return _ComponentName; } }
		/// <summary>
		/// The indexer casts a CZGCheckType to an int position, so every check type used must map
		/// to an index below this count.
		/// </summary>
		private const int CheckCount = 7;

		public CZGCheck this[CZGCheckType checkType]
		{
			get { return base[(int) checkType]; }
		}

		public CZGCheckList(CzgConfigBase owner) : base(owner)
		{
			for (int i = 0; i < CheckCount; i++)
			{
				Add(new CZGCheck(this) { Enabled = true });
			}
			this[CZGCheckType.All].ErrorCount = 3;
			this[CZGCheckType.LS_SIGN].Period = 1200;
			this[CZGCheckType.VS_OUT].Period = 1201;
			this[CZGCheckType.VS_SIGN].Period = 1202;
			// Without this call the defaults set above would report as unsaved edits.
			AcceptChanges();
		}
	}

	[Serializable]
	public class CZGCheck : CZGElement<CZGCheckList>
	{
		public ICzgParameter<bool> Enabled_Param { get; private set; }
		public ICzgParameter<int> Period_Param { get; private set; }
		public ICzgParameter<int> ErrorCount_Param { get; private set; }

		public bool Enabled
		{
			get { return GetCzgParameterValue(Enabled_Param); }
			set { SetCzgParameterValue(Enabled_Param, value); }
		}
		public int Period
		{
			get { return GetCzgParameterValue(Period_Param); }
			set { SetCzgParameterValue(Period_Param, value); }
		}
		public int ErrorCount
		{
			get { return GetCzgParameterValue(ErrorCount_Param); }
			set { SetCzgParameterValue(ErrorCount_Param, value); }
		}

		public CZGCheck(CZGCheckList owner) : base(owner)
		{
			Enabled_Param = CreateCzgParameter<bool>();
			Period_Param = CreateCzgParameter<int>();
			ErrorCount_Param = CreateCzgParameter<int>();
		}
	}
}
