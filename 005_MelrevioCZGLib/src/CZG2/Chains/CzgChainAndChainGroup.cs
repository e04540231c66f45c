/*
 * Typed layers over chains and groups: CzgChainGroup<TChain> implements CreateChain with new
 * TChain(), so the base AddChain builds that type. CzgChain2<TChainGroup> exposes its group with
 * the concrete group type.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Chains
{
	[Serializable]
	public abstract class CzgChainGroup<TChain> : CzgChainGroup
		where TChain : CzgChain2, new()
	{

		#region Constructor

		protected CzgChainGroup(CzgChainType2 chainType, CzgChainMode chainMode)
			: base(chainType, chainMode) { }

		#endregion Constructor

		#region Methods

		#region Public Methods
		public new TChain AddChain()
		{
			// The cast holds because CreateChain here returns a TChain.
			return (TChain)AddChain("");
		}
		#endregion Public Methods

		#region Protected Methods
		protected override CzgChain2 CreateChain()
		{
			return new TChain();
		}
		#endregion Protected Methods

		#endregion Methods
	}
	[Serializable]
	public abstract class CzgChain2<TChainGroup> : CzgChain2
		where TChainGroup : CzgChainGroup
	{
		#region Propreties
		/// <summary>
		/// Casts the base ChainGroup; a null group stays null.
		/// </summary>
		public new TChainGroup ChainGroup { get { return (TChainGroup)base.ChainGroup; } }
		#endregion Propreties



	}
}
