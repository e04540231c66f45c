using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>
	/// Цепь, образованная децимацией (прорежением) другой цепи.
	/// </summary>
	/// <remarks>
	/// Цепь децимации подчиняет свой порядок порядку цепи, из которой берет образцы.
	/// Цепь децимации ссылается на цепь, из которой берет образцы, порядковым номером
	/// последней в списке цепей.
	/// </remarks>
	[Serializable]
	public class CZGDecimationChain : CZGChain
	{
		/// <summary>
		/// The frequency group belongs to the source chain: reading it follows the chain, setting
		/// it changes the source, and with no source it reads 0 and setting has no effect.
		/// </summary>
		public override int FrequencyGroup {
			get { return DecimationChain != null ? DecimationChain.FrequencyGroup : 0; }
			set { if (DecimationChain != null) DecimationChain.FrequencyGroup = value; }
		}

		public ICzgParameter<CZGChain> DecimationChain_Param { get; private set; }
		public ICzgParameter<int> DecimationCount_Param { get; private set; }

		#region Properties

		/// <summary>
		/// Цепь, с которой снимаются образцы, после прорежения которых формируются образцы данной цепи.
		/// </summary>
		public CZGChain DecimationChain {
			get {
				// The getter and setter only route through the parameter object, so parameter
				// handling applies to direct property use too.
				return GetCzgParameterValue(DecimationChain_Param);
			}
			set {
				SetCzgParameterValue(DecimationChain_Param, value);
			}
		}

		/// <summary>
		/// Количество образцов исходной цепи, из которого берется один образец цепи децимации.
		/// </summary>
		public int DecimationCount {
			get { return GetCzgParameterValue(DecimationCount_Param); }
			set { SetCzgParameterValue(DecimationCount_Param, value); }
		}

		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Parameters are created in the constructor so the properties work straight away; the
		/// source chain starts unset.
		/// </summary>
		public CZGDecimationChain(CZGChainList owningChainList, string chainName) : base(owningChainList, CZGChainType.Decimation, chainName)
		{
			DecimationChain_Param = CreateCzgParameter<CZGChain>();
			DecimationCount_Param = CreateCzgParameter<int>();
		}
		
		#endregion
		
		#region Methods
		
		public override CZGChain GetSourceChain()
		{
			return DecimationChain;
		}
		
		public override SensorInputType GetSensorType()
		{
			// All sensor queries go to the source chain and throw if it is unset.
			return DecimationChain.GetSensorType();
		}

		public override double GetSensorMinValue()
		{
			return DecimationChain.GetSensorMinValue();
		}

		public override double GetSensorMaxValue()
		{
			return DecimationChain.GetSensorMaxValue();
		}
		
		public override double GetSensorInputValue()
		{
			return DecimationChain.GetSensorInputValue();
		}
		
		public override double GetSensorOutputValue()
		{
			return DecimationChain.GetSensorOutputValue();
		}
		
		public override int GetDecimationCount()
		{
			// This returns only this chain's own factor; it is not multiplied by the source
			// chain's count.
			return DecimationCount;
		}
		
		public override bool DependsOnChain(CZGChain chain)
		{
			// Only a direct dependency is reported; a chain reached through the source is not.
			if (chain == null)
				return false;

			return chain == DecimationChain;
		}
		
		#endregion
	}
}
