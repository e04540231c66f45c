/*
 * Defines a vector backed by a chain. Sensor type, sensor range, input and output values and
 * decimation count are all read from SourceChain. The harmonic number is the vector's own
 * parameter, with a default of 1. Its frequency group is shared with the source chain in both
 * directions.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>
	/// Вектор, реализованный с помощью цепи.
	/// </summary>
	[Serializable]
	public class CZGRealVector : CZGVectorWithSamples
	{
		public ICzgParameter<CZGChain> SourceChain_Param { get; private set; }
		public ICzgParameter<int> HarmonicNumber_Param { get; private set; }

		#region Properties

		/// <summary>
		/// Цепь, значения которой, с учетом аргумента и децимации, образуют вектор.
		/// </summary>
		public CZGChain SourceChain
		{
			get
			{
				return GetCzgParameterValue(SourceChain_Param);
			}
			set
			{
				SetCzgParameterValue(SourceChain_Param, value);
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
			
		/// <summary>
		/// Номер частотной группы вектора.
		/// </summary>
		public override int FrequencyGroup {
			// Without a source chain the group reads as 0 and assignments are dropped. Otherwise a
			// set changes the chain itself, so other real vectors on that chain see the new group.
			get { return SourceChain != null ? SourceChain.FrequencyGroup : 0; }
			set { if (SourceChain != null) SourceChain.FrequencyGroup = value; }
		}

		public override VectorMeasurandType MeasurandType {
			get {
				// The null check is needed because GetSensorType dereferences SourceChain.
				if (SourceChain == null)
					return VectorMeasurandType.None;
				switch (GetSensorType()) {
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

		public CZGRealVector(CZGVectorList owningVectorList, string vectorName) : 
			base(owningVectorList, vectorName, CZGVectorType.Real)
		{
			SourceChain_Param = CreateCzgParameter<CZGChain>();
			HarmonicNumber_Param = CreateCzgParameter(1);
		}

		#endregion

		#region Methods

		public override CZGChain GetSourceChain()
		{
			return SourceChain;
		}

		public override CZGVector GetSourceVector()
		{
			return null;
		}

		/// <summary>
		/// These getters require SourceChain to be set; they pass straight through to the chain.
		/// </summary>
		public override SensorInputType GetSensorType()
		{
			return SourceChain.GetSensorType();
		}

		public override double GetSensorMinValue()
		{
			return SourceChain.GetSensorMinValue();
		}

		public override double GetSensorMaxValue()
		{
			return SourceChain.GetSensorMaxValue();
		}
		
		public override double GetSensorInputValue()
		{
			return SourceChain.GetSensorInputValue();
		}

		public override double GetSensorOutputValue()
		{
			return SourceChain.GetSensorOutputValue();
		}

		public override int GetDecimationCount()
		{
			return SourceChain.GetDecimationCount();
		}

		public override int GetHarmonicNumber()
		{
			return HarmonicNumber;
		}
		/// <summary>
		/// Returns false for any vector passed in.
		/// </summary>
		internal override bool IsSamplesMustBeCopiedToVector(CZGVectorWithSamples vector)
		{
			return false;
		}

		public override bool DependsOnVector(CZGVector vector)
		{
			return false;
		}
		#endregion
	}
}
