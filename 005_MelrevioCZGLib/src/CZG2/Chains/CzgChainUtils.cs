/*
 * Event argument types that pair a chain or chain group with its name from before a rename;
 * PreviousValue holds that old string, typed as Object.
 */
using System;

namespace Melrevio.CZGLib.CZG2.Chains
{
	[Serializable]
	public class ChainChangedPhaseNameEventArgs : CZG.CzgObjectEventArgs<CzgChain2>
	{
		public Object PreviousValue { get; private set; }
		public ChainChangedPhaseNameEventArgs(CzgChain2 element, string prevValue)
			: base(element) { PreviousValue = prevValue; }
	}


	[Serializable]
	public class ChainChangedGroupNameEventArgs : CZG.CzgObjectEventArgs<CzgChainGroup>
	{
		public Object PreviousValue { get; private set; }
		public ChainChangedGroupNameEventArgs(CzgChainGroup element, string prevValue)
			: base(element) { PreviousValue = prevValue; }
	}
}
