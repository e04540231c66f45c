/*
 * Defines a vector whose sensor description is held in its own parameters rather than taken from a
 * chain or another vector, so its source lookups return null and it depends on no vector. Each
 * property reads or writes an ICzgParameter created in the constructor, where all defaults are
 * set. Its measurand follows the stored sensor type. Its frequency group is looked up on demand
 * from the protect that measures it, found through the protect list of the owner's owner.
 */
using System;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
	[Serializable]
	public class CZGProtectVector : CZGVector
	{
		/// <summary>
		/// Parameter holders behind the properties below; the properties get and set values only
		/// through GetCzgParameterValue and SetCzgParameterValue.
		/// </summary>
		public ICzgParameter<SensorInputType> SensorType_Param { get; private set; }
		public ICzgParameter<double> SensorInputValue_Param { get; private set; }
		public ICzgParameter<double> SensorOutputValue_Param { get; private set; }
		public ICzgParameter<double> IndicationCoeff_Param { get; private set; }
		public ICzgParameter<int> DecimationCount_Param { get; private set; }
		public ICzgParameter<int> HarmonicNumber_Param { get; private set; }
		public ICzgParameter<double> SensorMinValue_Param { get; private set; }
		public ICzgParameter<double> SensorMaxValue_Param { get; private set; }

		#region Properties

		public SensorInputType SensorType {
			get {
				return GetCzgParameterValue(SensorType_Param);
			}
			set {
				SetCzgParameterValue(SensorType_Param, value);
			}
		}

		public double SensorInputValue {
			get {
				return GetCzgParameterValue(SensorInputValue_Param);
			}
			set {
				SetCzgParameterValue(SensorInputValue_Param, value);
			}
		}
		public double SensorOutputValue {
			get {
				return GetCzgParameterValue(SensorOutputValue_Param);
			}
			set {
				SetCzgParameterValue(SensorOutputValue_Param, value);
			}
		}
		public double SensorMinValue
		{
			get
			{
				return GetCzgParameterValue(SensorMinValue_Param);
			}
			set
			{
				SetCzgParameterValue(SensorMinValue_Param, value);
			}
		}
		public double SensorMaxValue
		{
			get
			{
				return GetCzgParameterValue(SensorMaxValue_Param);
			}
			set
			{
				SetCzgParameterValue(SensorMaxValue_Param, value);
			}
		}
		public double IndicationCoeff
		{
			get
			{
				return GetCzgParameterValue(IndicationCoeff_Param);
			}
			set
			{
				SetCzgParameterValue(IndicationCoeff_Param, value);
			}
		}
		public int DecimationCount
		{
			get
			{
				return GetCzgParameterValue(DecimationCount_Param);
			}
			set
			{
				SetCzgParameterValue(DecimationCount_Param, value);
			}
		}
		public int HarmonicNumber
		{
			get
			{
				return GetCzgParameterValue(HarmonicNumber_Param);
			}
			set
			{
				SetCzgParameterValue(HarmonicNumber_Param, value);
			}
		}
		public override int FrequencyGroup
		{
			get
			{
				// The first protect of type Protect whose measuring list binds this vector is
				// taken. The inner break leaves only the measuring loop, so the outer check is
				// what stops the search.
				CZGProtect owningProtect = null;
				// ищем защиту с таким же измерением
				foreach (var protect in Owner.Owner.ProtectList)
				{
					if (protect.ProtectType == CZGProtectType.Protect)
					{
						foreach (var measuring in protect.MeasuringList)
							if (measuring.Binding == this)
							{
								owningProtect = protect;
								break;
							}
					}
					if (owningProtect != null)
					break;
				}
				
				// The group comes from the binding of the protect's first input. With no such
				// protect, no inputs or an unbound first input, the result is 0.
				if (owningProtect != null)
					if (owningProtect.InputList.Count > 0 && owningProtect.InputList[0].Binding != null)
						return owningProtect.InputList[0].Binding.FrequencyGroup;

				return 0;
			}
			// The group is derived from the owning protect, so assigned values are ignored.
			set 
			{
				//NOP
			}
		}
		public override VectorMeasurandType MeasurandType {
			get {
				// Current and Voltage map to the matching measurand; any other sensor type gives
				// None.
				switch (SensorType) {
					case SensorInputType.Current:
						return VectorMeasurandType.Current;
					case SensorInputType.Voltage:
						return VectorMeasurandType.Voltage;
					default:
						return VectorMeasurandType.None;
				}
			}
		}
		#endregion
		#region Constructors

		public CZGProtectVector(CZGVectorList owningVectorList, string vectorName) : base(owningVectorList, vectorName, CZGVectorType.Protect)
		{
			// Defaults: input value, output value, indication coefficient, min value and max value
			// are 1, decimation count and harmonic number are 1, and sensor type is Current.
			SensorInputValue_Param = CreateCzgParameter(1d);
			SensorOutputValue_Param = CreateCzgParameter(1d);
			IndicationCoeff_Param = CreateCzgParameter(1d);
			DecimationCount_Param = CreateCzgParameter(1);
			HarmonicNumber_Param = CreateCzgParameter(1);
			SensorType_Param = CreateCzgParameter(SensorInputType.Current);

			SensorMinValue_Param = CreateCzgParameter(1d);
			SensorMaxValue_Param = CreateCzgParameter(1d);
		}

		#endregion
		#region Methods

		/// <summary>
		/// There is no source chain or source vector; the sensor getters below return this vector's
		/// own parameters.
		/// </summary>
		public override CZGChain GetSourceChain()
		{
			return null;
		}

		public override CZGVector GetSourceVector()
		{
			return null;
		}

		public override SensorInputType GetSensorType()
		{
			return SensorType;
		}

		public override double GetSensorMinValue()
		{
			return SensorMinValue;
		}

		public override double GetSensorMaxValue()
		{
			return SensorMaxValue;
		}
		
		public override double GetSensorInputValue()
		{
			return SensorInputValue;
		}

		public override double GetSensorOutputValue()
		{
			return SensorOutputValue;
		}

		public override int GetDecimationCount()
		{
			return DecimationCount;
		}

		public override int GetHarmonicNumber()
		{
			return HarmonicNumber;
		}

		public override bool DependsOnVector(CZGVector vector)
		{
			return false;
		}

		#endregion

		/// <summary>
		/// Returns null, so this vector supplies no sample-carrying vector.
		/// </summary>
		internal override CZGVector GetVectorWithSamples()
		{
			return null;
		}
	}
}
