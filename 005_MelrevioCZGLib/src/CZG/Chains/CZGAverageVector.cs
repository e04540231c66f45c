/*
 * A vector that takes its properties from a single source vector. Frequency group, measurand type,
 * sensor data, decimation, harmonic number and the vector holding samples are read from
 * SourceVector, and the source chain is found through it. It holds no samples itself, so a sample
 * lookup follows the source link.
 */
using System;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>Вектор определяемый усреднением значений другого вектора</summary>
	[Serializable]
	public class CZGAverageVector : CZGVector
	{
		#region Fields

		private CZGVector m_SourceVector;

		#endregion
		#region Public properties

		/// <summary>Вектор, по которому построен данный</summary>
		public CZGVector SourceVector
		{
			get { return m_SourceVector; }
			set { m_SourceVector = value; }
		}
		public override int FrequencyGroup
		{
			// With no source the group reads as 0 and a set is dropped. Otherwise both get and set
			// act on the source vector, so a change made here changes the source.
			get { return SourceVector != null ? SourceVector.FrequencyGroup : 0; }
			set { if (SourceVector != null) SourceVector.FrequencyGroup = value;}
		}
		
	    public override VectorMeasurandType MeasurandType
	    {
	        // Without a source the measurand is the enum value cast from -1.
	        get { return m_SourceVector != null ? m_SourceVector.MeasurandType : (VectorMeasurandType) (-1); }
	    }
		#endregion
		#region Constructors
		/// <summary>Конструктор</summary>
		/// <param name="owningVectorList">Владелец</param>
		/// <param name="vectorName">Имя вектора</param>
		public CZGAverageVector(CZGVectorList owningVectorList, string vectorName)
			: base(owningVectorList, vectorName, CZGVectorType.Average)
		{
		}
		#endregion

		#region Overrides methods
		public override CZGVector GetSourceVector()
		{
			return SourceVector;
		}

		public override CZGChain GetSourceChain()
	    {
	        return GetSourceVector() == null ? null : GetSourceVector().GetSourceChain();
	    }

		public override SensorInputType GetSensorType()
		{
			return SourceVector.GetSensorType();
		}

		public override double GetSensorMinValue()
		{
			return SourceVector.GetSensorMinValue();
		}

		public override double GetSensorMaxValue()
		{
			return SourceVector.GetSensorMaxValue();
		}

		public override double GetSensorInputValue()
		{
			return SourceVector.GetSensorInputValue();
		}
		public override double GetSensorOutputValue()
		{
			return SourceVector.GetSensorOutputValue();
		}

		public override int GetDecimationCount()
		{
            return SourceVector.GetDecimationCount();
		}

		public override int GetHarmonicNumber()
		{
			return SourceVector.GetHarmonicNumber();
		}

		public override bool DependsOnVector(CZGVector vector)
		{
			if (vector == null)
				return false;
			// Only the direct source counts; a vector that the source itself depends on is not
			// reported.
			return SourceVector == vector;
		}

	    internal override CZGVector GetVectorWithSamples()
	    {
	        // Returns null without a source; otherwise the source answers. Average vectors stacked
	        // on each other therefore resolve to whichever vector below them returns itself from
	        // this call.
	        return m_SourceVector == null ? null : m_SourceVector.GetVectorWithSamples();
	    }
	    #endregion
	}
}
