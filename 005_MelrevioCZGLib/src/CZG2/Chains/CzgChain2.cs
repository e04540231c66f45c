/*
 * Models one analog measurement channel as a set of change-tracked parameters, while forwarding
 * nominal, transformation, frequency group and vector settings to its CzgChainGroup, so every
 * chain in a group shares them. Each property reads and writes through Get/SetCzgParameterValue on
 * a parameter created in the constructor. ChainGroup must be assigned, as CzgChainGroup.AddChain
 * does, before any forwarded member is touched. Renames are reported to the owning CzgChainsList2,
 * and FullName is the label for the protection, data-set, settlement-cycle and display views.
 * Sensor link and measurement ranges come from abstract members that subclasses supply.
 */
using System;
using System.Globalization;
using System.Linq;
using static IEC61850.CidEnums;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZGConceptModel.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;

using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Chains
{
	[Serializable]
	public abstract class CzgChain2 : CZGElement<CzgChainsList2>, 
		ICzgChain, ICzgProtectInputBinding, IDataSetViewModel, ISettlementCycleSignalInput,
		IClientSignal
    {
        #region Const
		/// <summary>
		/// Initial Deadband value that the constructor gives every chain.
		/// </summary>
		public new const int DeadbandDefaultValue = 100;
		#endregion Const
        
		#region Fields
		/// <summary>
		/// Backing flag for UsedTwflParameters; it only stores the last value set, and the side
		/// effects are in the setter.
		/// </summary>
		private bool _usedTwflParameters;

		#region Public Parameters
		public ICzgParameter<bool> Oscillography_Param { get; private set; }
		public ICzgParameter<bool> ChangeOscillographyEnabled_Param { get; private set; } 
		#region Auto Parameters
		/// <summary>
		/// Read-only views of the group's parameters, so every chain in a group reports the same
		/// parameter object.
		/// </summary>
		public ICzgParameter<int> HarmonicForCreatingVector_Param { get { return ChainGroup.HarmonicForCreatingVector_Param; } }
		public ICzgParameter<int> SampleForCreatingVector_Param { get { return ChainGroup.SampleForCreatingVector_Param; } }

		/// <summary>
		/// Порог чувствительности
		/// </summary>
		public ICzgParameter<int> Deadband_Param { get; set; } 
		#endregion Auto Parameters

		#endregion Public Parameters

		#endregion Fields

		#region Propreties
		/// <summary>
		/// Группа каналов, которым принадлежит данный канал
		/// </summary>
		public CzgChainGroup ChainGroup { get; set; }


		public bool Oscillography
		{
			get { return this.GetCzgParameterValue(this.Oscillography_Param); }
			set { this.SetCzgParameterValue(this.Oscillography_Param, value); }
		}

		public bool ChangeOscillographyEnabled
		{
			get { return this.GetCzgParameterValue(this.ChangeOscillographyEnabled_Param); }
			set { this.SetCzgParameterValue(this.ChangeOscillographyEnabled_Param, value); }
		}

		/// <summary>
		/// Writing Nominal through one chain changes it for the whole group and triggers the
		/// group's owner notification.
		/// </summary>
		public double Nominal
		{
			get { return this.ChainGroup.Nominal; }
			set { this.ChainGroup.Nominal = value; }
		}

		public double Transformation
		{
			get { return this.ChainGroup.Transformation; }
			set { this.ChainGroup.Transformation = value; }
		}

		#region Auto Properties


		public CzgChainFrequencyGroup2 FrequencyGroup
		{
			get { return ChainGroup.FrequencyGroup; }
			set { ChainGroup.FrequencyGroup = value; }
		}
		public int HarmonicForCreatingVector
		{
			get { return ChainGroup.HarmonicForCreatingVector; }
			set { ChainGroup.HarmonicForCreatingVector = value; }
		}

		public int SampleForCreatingVector
		{
			get { return ChainGroup.SampleForCreatingVector; }
			set { ChainGroup.SampleForCreatingVector = value; }
		}

		public String FullName
		{
			get
			{

				// Joins the group and chain names with the invariant culture; Trim drops the
				// separator when either is empty, e.g. group "U" with an empty name gives "U".
				return String.Format(CultureInfo.InvariantCulture, "{0} {1}", ChainGroup.Name, Name).Trim();
			}
		}
		public String FullNameWithIndex
		{
			get
			{
				// The 1-based index and a colon are left-aligned in five characters, so Index 0,
				// group "U" and name "A" give "1:    U A".
				return String.Format(CultureInfo.CurrentCulture, "{0,-5} {1} {2}", (Index + 1) + ":", ChainGroup.Name, Name);
			}
		}
		public ICzgParameter<String> Name_Param { get; private set; }

		public override String Name
		{
			get { return this.GetCzgParameterValue(this.Name_Param); }
			set
			{
				// The old name is captured before the write so the owner can be told what the
				// chain was called.
				string preName = GetCzgParameterValue(Name_Param);
				SetCzgParameterValue(Name_Param, value);
				OnChangedPhaseName(preName);
			}
		}

		/// <summary>
		/// Порог чувствительности
		/// </summary>
		public int Deadband
		{
			get { return this.GetCzgParameterValue(this.Deadband_Param); }
			set { this.SetCzgParameterValue(this.Deadband_Param, value); }
		}

		/// <summary>
		/// Уставка в процентах от Номинала
		/// </summary>
		public double DeadBandInNominal { get { return MaxMeasureValue * Deadband / Nominal; } }
		 
		public ICzgParameter<int> Id_Param { get; private set; }
		public int Id
		{
			get { return this.GetCzgParameterValue(this.Id_Param); }
			set { this.SetCzgParameterValue(this.Id_Param, value); }
		}

		/// <summary>
		/// Six limits indexed 0 to 5 back RangeLimit1 through RangeLimit6; the array is filled once
		/// in the constructor.
		/// </summary>
		public ICzgParameter<double>[] RangeLimits_Params { get; private set; }
		public ICzgParameter<bool> RangeLimitsEnabled_Param { get; private set; }

		public double RangeLimit1
		{
			get { return this.GetCzgParameterValue(this.RangeLimits_Params[0]); }
			set { this.SetCzgParameterValue(this.RangeLimits_Params[0], value); }
		}
		public double RangeLimit2
		{
			get { return this.GetCzgParameterValue(this.RangeLimits_Params[1]); }
			set { this.SetCzgParameterValue(this.RangeLimits_Params[1], value); }
		}
		public double RangeLimit3
		{
			get { return this.GetCzgParameterValue(this.RangeLimits_Params[2]); }
			set { this.SetCzgParameterValue(this.RangeLimits_Params[2], value); }
		}
		public double RangeLimit4
		{
			get { return this.GetCzgParameterValue(this.RangeLimits_Params[3]); }
			set { this.SetCzgParameterValue(this.RangeLimits_Params[3], value); }
		}
		public double RangeLimit5
		{
			get { return this.GetCzgParameterValue(this.RangeLimits_Params[4]); }
			set { this.SetCzgParameterValue(this.RangeLimits_Params[4], value); }
		}
		public double RangeLimit6
		{
			get { return this.GetCzgParameterValue(this.RangeLimits_Params[5]); }
			set { this.SetCzgParameterValue(this.RangeLimits_Params[5], value); }
		}
		public bool RangeLimitsEnabled
		{
			get { return GetCzgParameterValue(RangeLimitsEnabled_Param); }
			set { SetCzgParameterValue(RangeLimitsEnabled_Param, value); }
		}
		public LangStringParameter ControlSignalName_Param { get; set; }
		public String ControlSignalName
		{
			get { return GetCzgParameterValue(ControlSignalName_Param); }
			set { SetCzgParameterValue(ControlSignalName_Param, value); }
		}
		public ICzgParameter<bool> Visible_Param { get; private set; } 
		public bool Visible
		{
			get { return GetCzgParameterValue(Visible_Param); }
			set { SetCzgParameterValue(Visible_Param, value); }
		}

		#region Optional Properties
		public bool IsDCSrc
		{
			get
			{
				// Only real chains in DC mode, or calculated chains whose direct source is in DC
				// mode, count; other chain types give false.
				var assignedIchainObj = this as CzgRealChain2;
				var assignedCalcChainObj = this as CzgCalculatedChain2;
				return assignedIchainObj != null && assignedIchainObj.SensorInputMode == InputSensorMode.DC ||
                    assignedCalcChainObj != null && assignedCalcChainObj.SourceChain?.SensorInputMode == InputSensorMode.DC;
			}
		}

		public bool IsTelemetrySrc
		{
			get
			{                
                // Telemetry origin is found by following calculated chains' SourceChain links
                // through any number of levels.
                return this is CzgTelemetryChain || HasTelemetrySource((this as CzgCalculatedChain2)?.SourceChain);
			}
		}      

		private bool HasTelemetrySource(CzgChain2 chain)
		{
			// A null source ends the walk with false; this includes a calculated chain that has no
			// source.
			if (chain == null) return false;
            if(chain is CzgTelemetryChain) return true;
            return HasTelemetrySource((chain as CzgCalculatedChain2)?.SourceChain);		 
        }
        #endregion

		public bool UsedTwflParameters
		{
			get { return _usedTwflParameters; }
			set
			{
				// Setting true forces oscillography on and locks it against change; setting false
				// unlocks it but leaves Oscillography as it was.
				_usedTwflParameters = value;
				ChangeOscillographyEnabled = !value;
				if (value) Oscillography = true;
			}
		}


		#endregion Auto Properties

		#endregion Propreties

		#region Constructor
		protected CzgChain2()
		{
			this.Oscillography_Param = this.CreateCzgParameter<bool>();
			// Oscillography starts off but can be changed.
			ChangeOscillographyEnabled_Param = CreateCzgParameter(true);
			this.Deadband_Param = this.CreateCzgParameter(DeadbandDefaultValue);
			// Each Deadband change refreshes that parameter's display strings, scaled by the group
			// nominal.
			Deadband_Param.ChangedCZGParameterEvent += GetDeadband;
			Id_Param = CreateCzgParameter(0);			

			// Six separate parameters, each starting at 0.0.
			RangeLimits_Params = Enumerable.Range(0, 6).Select(x => this.CreateCzgParameter(0.0)).ToArray();
			RangeLimitsEnabled_Param = CreateCzgParameter(false);
			ControlSignalName_Param = CreateLangStringParameter(String.Empty);
			// Passing OnNameChanged routes name changes to the owner list through
			// OnChainNameChanged.
			Name_Param = this.CreateCzgParameter(String.Empty, this.OnNameChanged);
			Visible_Param = CreateCzgParameter(true);
			// New chains start out allowed for data-set selection.
			Allowed = true;
		}

		#endregion Constructor

		#region Methods

		#region Protected Methods

		protected override void OnNameChanged()
		{
			base.OnNameChanged();
			// A detached chain (Owner null) skips owner notification.
			if (Owner != null) Owner.OnChainNameChanged(this);
		}
		protected void OnChangedPhaseName(string prevValue)
		{
			if (Owner != null) Owner.OnChainChangedPhaseName(this, prevValue);
		}

		#endregion Protected Methods

		#region Overriden Good Methods

		/// <summary>
		/// Both interface names return FullName, which includes the group name, whereas the public
		/// Name is only the chain's own part.
		/// </summary>
		string ICzgChain.Name { get { return FullName; } }

		string ICzgProtectInputBinding.Name { get { return FullName; } }
        /// <summary>
        /// A null cassette name formats as empty, e.g. "-S1: U A"; SensorOutput and its Sensor must
        /// be set.
        /// </summary>
        public string SettlementCycleInputName { get { return string.Format("{0}-{1}: {2}",SensorOutput.Sensor.Cassette?.Name,SensorOutput.Sensor.Name,FullName); } }

		public TypeSignal SettlementCycleTypeSignal { get { return TypeSignal.Analog; } }
        public string SignalDescription
		{
			get { return this.FullName; }
		}
		public bool NameIsChanged { get { return Name_Param.IsChanged; } }
		public Type SignalType { get { return typeof(CzgChain2); }  }

		public override String ToString()
		{
			return FullName;
		}


		public override string GetPath()
		{
			return FullName;
		}

		/// <summary>
		/// Builds the Deadband display strings from its integer value as value / 1000 / Nominal *
		/// MaxMeasureValue, rounded to Features.DoubleParameterPrecision. For example, Deadband 100
		/// with Nominal 100 and Max 120 gives 0.1 / 100 * 120 = 0.12. A sender that is not an int
		/// parameter is ignored.
		/// </summary>
		private void GetDeadband(object sender, EventArgs e)
		{
			CZGParameter<Int32> czgP = sender as CZGParameter<Int32>;
			if (czgP == null) return;
			var valDouble = Math.Round(czgP.Value/1000.0/Nominal*MaxMeasureValue, Features.DoubleParameterPrecision);
			var oldValueDouble = Math.Round(czgP.OldValue/1000.0/Nominal*MaxMeasureValue, Features.DoubleParameterPrecision);
			// The current culture is used, so the decimal separator follows the user's locale.
			czgP.OldValueString = oldValueDouble.ToString(CultureInfo.CurrentCulture);
			czgP.ValueString = valDouble.ToString(CultureInfo.CurrentCulture);
		}


		#endregion Overriden Good Methods

		#endregion Methods
		#region IDataSetViewModel
		public string Title
		{
			get { return FullName; }
		}

		public bool Selected { get; set; }
		public bool Allowed { get; set; }
		/// <summary>
		/// The chain itself serves as the data-set signal object.
		/// </summary>
		public object Signal
		{
			get { return this; }
		}

		public int DataSetSignalsIndex { get; set; }

		/// <summary>
		/// 1-based position among the data-set signals.
		/// </summary>
		public int DisplayIndex
		{
			get { return DataSetSignalsIndex + 1; }
		}

		/// <summary>
		/// 1-based position from the chain's Index, also used by TitleWithNumber, e.g. "1: U A".
		/// </summary>
		public int GroupIndex
		{
			get { return Index + 1; }
		}

		public string GroupName
		{
			get { return Resources.DataSetSettingsViewModel_UpdateProperties_Аналоговые_входы; }
		}

		public LZGUnit MeasuringUnit { get; set; }
		public Originator Originator { get; set; }

		public IecDataSetType DataSetType
		{
			get { return IecDataSetType.Analog; }
		}

		public string SourceSignal { get; set; }
		public ObjectTypesEnum TypeSourceSignal { get; set; }
		/// <summary>
		/// Each chain gets its own SyncDataSet instance when it is constructed.
		/// </summary>
		public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

		public string TitleWithNumber
		{
			get { return GroupIndex + ": " + Title; }
		}
		
		#endregion






        #region Abstract Properties	

		/// <summary>
		/// Subclasses supply the sensor link and measurement range; MaxMeasureValue feeds the
		/// deadband scaling above.
		/// </summary>
		public abstract Blocks.ICzgSensorOutput2 SensorOutput { get; set; }
		public abstract SensorInputType SensorInputType { get; }
		public abstract InputSensorMode SensorInputMode { get; }
		public abstract double SensorInputValue { get; }
		public abstract double SensorMinInputValue { get; }
		public abstract double SensorMaxInputValue { get; }
		public abstract double SensorOutputValue { get; }
		public abstract double MinMeasureValue { get; }
		public abstract double MaxMeasureValue { get; }
		public abstract bool CalculatedValueOscillography { get; set; }

#endregion
    }
}
