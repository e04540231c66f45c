/*
 * Holds the block state diagnostic signals of a CzgConfig2 and raises BlockStateDiagSignalChanged
 * when a logic flag changes or signals are removed. A null signal in the event means the list
 * itself changed. After SubscribeHandlers, a block rename renames the matching signals inside one
 * batch.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using Syrotec.AltFXtension;

using Melrevio.CZGLib.CZG;

#endregion

namespace Melrevio.CZGLib.CZG2.Blocks
{
	[Serializable]
	public class CzgBlockStateDiagSignalList : CzgElementListComponent2<CzgBlockStateDiagSignal>
	{
		public const String _ComponentName = "BlockStateDiag";

		public override String ComponentName
		{
			get { return _ComponentName; }
		}

		/// <summary>
		/// Excluded from serialization, so subscribers must reattach after deserialization.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<CzgElementEventArgs<CzgBlockStateDiagSignal>> BlockStateDiagSignalChanged;

		public void OnBlockStateDiagSignalChanged(CzgBlockStateDiagSignal signal)
		{
			var handler = BlockStateDiagSignalChanged;

			if (handler != null)
				handler(this, new CzgElementEventArgs<CzgBlockStateDiagSignal>(signal));
		}

		public CzgBlockStateDiagSignalList(CzgConfig2 owner) : base(owner)
		{
		}

		public void AddSignal(CzgBlockStateDiagSignal item)
		{
			Add(item);
		}

		/// <summary>
		/// Add and Clear do not raise the change event. Removal does.
		/// </summary>
		public new void Remove(CzgBlockStateDiagSignal item)
		{
			base.Remove(item);
			OnBlockStateDiagSignalChanged(null);
		}

		public new void Clear()
		{
			base.Clear();
		}

		public void RemoveRange(IEnumerable<CzgBlockStateDiagSignal> removingItems)
		{
			// The sequence is copied once and then used as the removal predicate.
			RemoveAll(removingItems.ToList().Contains);
			OnBlockStateDiagSignalChanged(null);
		}

		public void SubscribeHandlers()
		{
			// Removing before adding keeps repeated calls down to a single subscription.
			Owner.BlockList.BlockNameChanged -= SyncSignals;
			Owner.BlockList.BlockNameChanged += SyncSignals;
		}

		public void UnSubscribeHandlers()
		{
			Owner.BlockList.BlockNameChanged -= SyncSignals;
		}

		public void SyncSignals(object sender, CzgElementEventArgs<CzgBlock2> e)
		{
			// Updates only the signals linked to the renamed block, in one batch change.
			BegindEndBathchChangingAction(() => this.Where(x => x.BlockType == e.Element).Each(x => x.Update()));
		}
	}
}
