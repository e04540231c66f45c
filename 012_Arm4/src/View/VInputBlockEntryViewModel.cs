using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Arm4.View
{
	/// <summary>
	/// One virtual-input block of the incoming-message grid: its columns (one per circuit or analog
	/// input), the ones active for the current packet, and how many of them are shown so far.
	/// </summary>
	internal class VInputBlockEntryViewModel : ViewModelBase<ColumnsInGoosePacketViewModel>
	{
		private List<VInputBlockCircuitViewModel> _allCircuits;

		public readonly int Index;
		public string Name { get; }

		/// <summary>
		/// Every column while all are shown; after UpdateIsActiveFlag only the ones busy in the packet.
		/// </summary>
		public List<VInputBlockCircuitViewModel> Circuits { get; private set; }

		/// <summary>
		/// The first CurrentShowCircuitCount of Circuits: columns are filled in as the grid scrolls.
		/// </summary>
		public List<VInputBlockCircuitViewModel> ShowCircuits { get; private set; }

		public int CurrentShowCircuitCount { get; set; }

		public VInputBlockEntryViewModel(ColumnsInGoosePacketViewModel owner, CzgVirtualInputsBlock block, int index) : base(owner)
		{
			this.Index = index;
			this.Name = block.Name;
			bool is300 = MainViewModel.T200Static.Config.CzgVersion.IsSeries300();
			this._allCircuits = block.Circuits
				.Select(c => is300 ? new VInputBlockCircuitIs300ViewModel(this, c) : new VInputBlockCircuitViewModel(this, c))
				.ToList();
			this.ResetActiveCircuits();
		}

		public VInputBlockEntryViewModel(ColumnsInGoosePacketViewModel owner, CzgVirtualAnalogInputBlock block, int index) : base(owner)
		{
			this.Index = index;
			this.Name = block.Name;
			this._allCircuits = block.Inputs.Select(i => new VInputBlockCircuitViewModel(this, i)).ToList();
			this.ResetActiveCircuits();
		}

		public void UpdateIsActiveFlag(InGoosePacketSettings packet)
		{
			this.Circuits = this._allCircuits.Where(c => c.GetIsBusy(packet)).ToList();
			this.UpdateShowCircuits();
		}

		public void ResetActiveCircuits()
		{
			this.Circuits = this._allCircuits.ToList();
			this.CurrentShowCircuitCount = 0;
			this.UpdateShowCircuits();
		}

		public void UpdateShowCircuits()
		{
			this.ShowCircuits = this.Circuits.Take(this.CurrentShowCircuitCount).ToList();
			this.OnPropertyChanged("ShowCircuits");
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (this._allCircuits != null)
				foreach (var c in this._allCircuits)
					c.Dispose();
			this._allCircuits = null;
			this.Circuits = null;
			this.ShowCircuits = null;
		}
	}
}
