/*
 * Holds the settings of one IEC 104 signal group for a client. It has a fixed group type, a child
 * list of signals, and a time-stamp choice for each transmission cause: requested, general
 * interrogation, sporadic, periodic, and interrogation of groups 1 to 16. Each setting is stored
 * in a CZGParameter created in the constructor, and every property reads and writes through
 * GetCzgParameterValue and SetCzgParameterValue, so those parameters must exist before any
 * property is touched. The static GetList turns the group type into two display labels, one
 * without a time stamp and one with.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
	public class CzgIec104ClientGroup : CZGElement<CzgIec104ClientGroupList>
	{

		/// <summary>
		/// Only read once, to build the signal list in the constructor; nothing else in this class
		/// uses it.
		/// </summary>
		private readonly CzgConfig2 _config;
		/// <summary>
		/// Fixed at construction; GetList switches on it to choose the type identifiers shown for
		/// this group.
		/// </summary>
		public readonly Iec104SignalGroup GroupType;

		/// <summary>
		/// Backing parameter for Signals; it is created without a default, and the constructor then
		/// assigns its value.
		/// </summary>
		public CZGParameter<CzgIec104ClientSignalList> Signals_Param;
		/// <summary>
		/// The setter is private, so only this class can replace the list; outside code only reads
		/// it.
		/// </summary>
		public CzgIec104ClientSignalList Signals
		{
			get { return GetCzgParameterValue(Signals_Param); }
			private set { SetCzgParameterValue(Signals_Param, value); }
		}
		/// <summary>
		/// Unlike its siblings this backing parameter is an auto-property, but the wrapping
		/// property below reads and writes it the same way.
		/// </summary>
		public CZGParameter<SendRequestType> RequestedTransmission_Param
		{
			get; set;
		}
		public SendRequestType RequestedTransmission
		{
			get { return GetCzgParameterValue(RequestedTransmission_Param); }
			set { SetCzgParameterValue(RequestedTransmission_Param, value); }
		}
		public CZGParameter<SendRequestType> GeneralInterrogation_Param;
		public SendRequestType GeneralInterrogation
		{
			get { return GetCzgParameterValue(GeneralInterrogation_Param); }
			set { SetCzgParameterValue(GeneralInterrogation_Param, value); }
		}
		/// <summary>
		/// Sporadic transmission is the only cause whose default, set in the constructor, is
		/// WithATimestamp.
		/// </summary>
		public CZGParameter<SendRequestType> SporadicTransmission_Param;
		public SendRequestType SporadicTransmission
		{
			get { return GetCzgParameterValue(SporadicTransmission_Param); }
			set { SetCzgParameterValue(SporadicTransmission_Param, value); }
		}
		public CZGParameter<SendRequestType> PeriodicTransmission_Param;
		public SendRequestType PeriodicTransmission
		{
			get { return GetCzgParameterValue(PeriodicTransmission_Param); }
			set { SetCzgParameterValue(PeriodicTransmission_Param, value); }
		}

		/// <summary>
		/// Sixteen parameter-and-property pairs follow, one per interrogation group; each defaults
		/// to WithoutTimestamp, and they differ only in the parameter they wrap.
		/// </summary>
		public CZGParameter<SendRequestType> InterrogationOfGroup1_Param;
		public SendRequestType InterrogationOfGroup1
		{
			get { return GetCzgParameterValue(InterrogationOfGroup1_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup1_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup2_Param;
		public SendRequestType InterrogationOfGroup2
		{
			get { return GetCzgParameterValue(InterrogationOfGroup2_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup2_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup3_Param;
		public SendRequestType InterrogationOfGroup3
		{
			get { return GetCzgParameterValue(InterrogationOfGroup3_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup3_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup4_Param;
		public SendRequestType InterrogationOfGroup4
		{
			get { return GetCzgParameterValue(InterrogationOfGroup4_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup4_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup5_Param;
		public SendRequestType InterrogationOfGroup5
		{
			get { return GetCzgParameterValue(InterrogationOfGroup5_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup5_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup6_Param;
		public SendRequestType InterrogationOfGroup6
		{
			get { return GetCzgParameterValue(InterrogationOfGroup6_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup6_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup7_Param;
		public SendRequestType InterrogationOfGroup7
		{
			get { return GetCzgParameterValue(InterrogationOfGroup7_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup7_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup8_Param;
		public SendRequestType InterrogationOfGroup8
		{
			get { return GetCzgParameterValue(InterrogationOfGroup8_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup8_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup9_Param;
		public SendRequestType InterrogationOfGroup9
		{
			get { return GetCzgParameterValue(InterrogationOfGroup9_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup9_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup10_Param;
		public SendRequestType InterrogationOfGroup10
		{
			get { return GetCzgParameterValue(InterrogationOfGroup10_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup10_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup11_Param;
		public SendRequestType InterrogationOfGroup11
		{
			get { return GetCzgParameterValue(InterrogationOfGroup11_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup11_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup12_Param;
		public SendRequestType InterrogationOfGroup12
		{
			get { return GetCzgParameterValue(InterrogationOfGroup12_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup12_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup13_Param;
		public SendRequestType InterrogationOfGroup13
		{
			get { return GetCzgParameterValue(InterrogationOfGroup13_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup13_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup14_Param;
		public SendRequestType InterrogationOfGroup14
		{
			get { return GetCzgParameterValue(InterrogationOfGroup14_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup14_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup15_Param;
		public SendRequestType InterrogationOfGroup15
		{
			get { return GetCzgParameterValue(InterrogationOfGroup15_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup15_Param, value); }
		}
		public CZGParameter<SendRequestType> InterrogationOfGroup16_Param;
		public SendRequestType InterrogationOfGroup16
		{
			get { return GetCzgParameterValue(InterrogationOfGroup16_Param); }
			set { SetCzgParameterValue(InterrogationOfGroup16_Param, value); }
		}


		/// <summary>
		/// Stores the group type and config first, then creates every parameter, and only then sets
		/// Signals. This order matters because the private setter writes through Signals_Param,
		/// which must already exist.
		/// </summary>
		public CzgIec104ClientGroup(Iec104SignalGroup groupType, CzgConfig2 config)
		{
			GroupType = groupType;
			_config = config;

			// No default value is passed here; the value comes from the assignment to Signals
			// further down.
			Signals_Param = this.CreateCzgParameter<CzgIec104ClientSignalList>();
			RequestedTransmission_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			GeneralInterrogation_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			// Sporadic reports default to carrying a time stamp, while every other cause defaults
			// to no time stamp.
			SporadicTransmission_Param = this.CreateCzgParameter(SendRequestType.WithATimestamp);
			PeriodicTransmission_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);

			InterrogationOfGroup1_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup2_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup3_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup4_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup5_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup6_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup7_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup8_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup9_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup10_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup11_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup12_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup13_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup14_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup15_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);
			InterrogationOfGroup16_Param = this.CreateCzgParameter(SendRequestType.WithoutTimestamp);

			// The signal list is built on the same config this group was given.
			Signals = new CzgIec104ClientSignalList(_config);

			// Registers the list as a child entity of this group; it must follow the assignment
			// above so that a non-null list is registered.
			RegisterChildEntities(Signals);
		}

		/// <summary>
		/// Returns two labels for the group's type. Index 0 fills the without-time-stamp resource
		/// template with the untimed type identifier, and index 1 fills the with-time-stamp
		/// template with the time-tagged one. For example, DoublePointInformation yields the
		/// templates filled with "(&lt;3&gt; M_DP_NA_1)" and "(&lt;31&gt; M_DP_TB_1)".
		/// </summary>
		public static string[] GetList(CzgIec104ClientGroup group)
		{
			switch (group.GroupType)
			{
				case Iec104SignalGroup.SinglePointInformation:
					return new[]
					{
						string.Format(Properties.Resources.Iec104S_WithoutTimeStamp, "(<1> M_SP_NA_1)"),
						string.Format(Properties.Resources.Iec104S_WithTimeStamp, "(<30> M_SP_TB_1)")
					};
				case Iec104SignalGroup.DoublePointInformation:
					return new[]
					{
						string.Format(Properties.Resources.Iec104S_WithoutTimeStamp, "(<3> M_DP_NA_1)"),
						string.Format(Properties.Resources.Iec104S_WithTimeStamp, "(<31> M_DP_TB_1)")
					};
				case Iec104SignalGroup.ShortFloatingPointNumber:
					return new[]
					{
						string.Format(Properties.Resources.Iec104S_WithoutTimeStamp, "(<13> M_ME_NC_1)"),
						string.Format(Properties.Resources.Iec104S_WithTimeStamp, "(<36> M_ME_TF_1)")
					};
				case Iec104SignalGroup.ValueWithTransientStateIndication:
					return new[]
					{
						string.Format(Properties.Resources.Iec104S_WithoutTimeStamp, "(<5> M_ST_NA_1)"),
						string.Format(Properties.Resources.Iec104S_WithTimeStamp, "(<32> M_ST_TB_1)")
					};
				// Any group type other than the four handled above throws
				// ArgumentOutOfRangeException, with no parameter name given.
				default:
					throw new System.ArgumentOutOfRangeException();
			}
		}
	}
}
