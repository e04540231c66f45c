/*
 * Holds the view model for the grid of virtual-input columns shown against in-GOOSE packets.
 * InitColumn builds one entry per input block from a config and flattens their circuits into
 * columns, and it must run before the other members are used. While IsActiveColumnsFlag is on,
 * Columns and Blocks switch to lists rebuilt against CurrentInGoose's packet. Changing the flag,
 * or changing the packet while the flag is on, rebuilds those lists and raises change
 * notifications. AssignedInGoosesColumns turns runs of busy columns into margin and width pairs,
 * with every column 20 units wide, and Dispose releases the blocks and clears every list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;

using Telerik.Windows.Controls;

namespace Arm4.View
{
	class ColumnsInGoosePacketViewModel : ViewModelBase
	{
		#region Fields

		/// <summary>
		/// Set by InitColumn; series 300 configs use at most one block and take separate paths in
		/// ResetShowCircuits and UpdateShowColumn.
		/// </summary>
		private bool _is300;
		private List<VInputBlockCircuitViewModel> _columns;
		private List<VInputBlockEntryViewModel> _blocks;

		/// <summary>
		/// Filled only by UpdateActiveColumnsFlag and UpdateActiveColumn, and read instead of
		/// _columns and _blocks while IsActiveColumnsFlag is true.
		/// </summary>
		private List<VInputBlockCircuitViewModel> _activeColumns;
		private List<VInputBlockEntryViewModel> _activeBlocks;

		protected string AssignedInGooses = string.Empty;

		private bool _isActiveColumnsFlag;
		private Iec61850InGoosePacketViewModel _currentInGoose;

		#endregion

		#region Constructors

		public ColumnsInGoosePacketViewModel()
		{

		}

		#endregion

		#region Properties

		public bool IsActiveColumnsFlag
		{
			get
			{
				return this._isActiveColumnsFlag;
			}
			set
			{
				// The setter rebuilds even when the value is unchanged, whichever way it is set,
				// so InitColumn must have run and CurrentInGoose must be non-null first.
				this._isActiveColumnsFlag = value;
				this.UpdateActiveColumnsFlag();
			}
		}

		private void UpdateActiveColumnsFlag()
		{
			// Each block first refreshes its state against the current packet; only then are the
			// circuits it exposes collected, and blocks exposing none are left out of
			// _activeBlocks.
			foreach(VInputBlockEntryViewModel m in _blocks)
			{
				m.UpdateIsActiveFlag(CurrentInGoose.Packet);
			}
			this._activeColumns = _blocks.SelectMany(b => b.Circuits).ToList();
			this._activeBlocks = _blocks.Where(b=>b.Circuits.Any()).ToList();
			this.UpdateProperties();
		}

		public Iec61850InGoosePacketViewModel CurrentInGoose
		{
			get
			{
				return this._currentInGoose;
			}
			set
			{
				// Rebuilds only on a real change and only while the flag is on, so setting the
				// packet with the flag off just stores it.
				if (this._currentInGoose!=value)
				{
				this._currentInGoose = value;
					if (this.IsActiveColumnsFlag)
					{
						this.UpdateActiveColumnsFlag();
					}
				}
			}
		}

		public List<VInputBlockCircuitViewModel> Columns
		{
			get
			{
				return IsActiveColumnsFlag ? this._activeColumns : this._columns;
			}
		}

		public List<VInputBlockEntryViewModel> Blocks
		{
			get
			{
				return IsActiveColumnsFlag ? this._activeBlocks : this._blocks;
			}
		}

		public VInputBlockCircuitViewModel this[int index]
		{
			get
			{
				return this.Columns[index];
			}
		}

		public int Count
		{
			get
			{
				return this.Columns.Count;
			}
		}

		public double ColumnsWidth
		{
			get
			{
				// Each column is 20 units wide, matching X on the circuit view model; 12 columns
				// give 240.
				return this.Count*20;
			}
		}

		public int StartShowColumnCount
		{
			get
			{
				return 100;
			}
		}

		public List<KeyValuePair<System.Windows.Thickness, int>> AssignedInGoosesColumns
		{
			get
			{
				var res = new List<KeyValuePair<System.Windows.Thickness, int>>();
				// With the flag on, a single band covers every column from offset zero.
				if(IsActiveColumnsFlag)
				{
					res.Add(new KeyValuePair<System.Windows.Thickness, int>(new System.Windows.Thickness(0, 0, 0, 0), this.Columns.Count*20));
					return res;
				}

				bool started = false;
				int startIndex = 0;
				// Scans for runs of consecutive busy columns, and a run closes at the first idle
				// column; busy flags F, T, T, F, T yield margin 20 width 40, then margin 80 width
				// 20.
				for(int i = 0; i < this.Columns.Count; i++)
				{
					var circuit = this.Columns[i];

					if(circuit.IsBusy)
					{
						if(!started)
						{
							started = true;
							startIndex = i;
						}
					}
					else
					{
						if(started)
						{
							res.Add(new KeyValuePair<System.Windows.Thickness, int>(new System.Windows.Thickness(startIndex * 20, 0, 0, 0),
								(i - startIndex) * 20));
						}
						started = false;
					}
				}
				// Closes a run that reaches the last column, which the loop itself never closes.
				if(started)
				{
					res.Add(new KeyValuePair<System.Windows.Thickness, int>(new System.Windows.Thickness(startIndex*20, 0, 0, 0),
						(this.Columns.Count - startIndex)*20));
				}
				
				return res;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Series 300 configs have at most one block, the VInputBlock; if it is absent, _blocks
		/// stays empty. Other configs get every discrete block first, then every analog block.
		/// </summary>
		public void InitColumn(CzgConfig2 config)
		{
			this._is300 = config.CzgVersion.IsSeries300();

			if(this._is300)
			{
				var vInputsBlock = config.BlockList.VInputBlock;
				this._blocks = new List<VInputBlockEntryViewModel>();
				if (vInputsBlock != null)
				{
					this._blocks = new List<VInputBlockEntryViewModel>
					{
						new VInputBlockEntryViewModel(this, vInputsBlock, 0),
					};
				}
			}
			else
			{
				int index = 0;
				this._blocks = new List<VInputBlockEntryViewModel>();
				// AsOrdered keeps the blocks in config order, and the running index is assigned
				// sequentially after the parallel filter, so it follows that order.
				var res0 = from x in config.BlockList.AsParallel().AsOrdered()
					where x.LzgName.Equals("VInput_GOOSE")
					select x;

				var list0 = from block in res0.AsSequential().OfType<CzgVirtualInputsBlock>()
							select new VInputBlockEntryViewModel(this, block, index++);
				this._blocks.AddRange(list0);

				var res1 = from x in config.BlockList.AsParallel().AsOrdered()
					where x.LzgName.Equals("VAnalogInput_GOOSE")
					select x;

				var list1 = from block in res1.AsSequential().OfType<CzgVirtualAnalogInputBlock>()
							select new VInputBlockEntryViewModel(this, block, index++);

				this._blocks.AddRange(list1);
			}

			// Columns follow block order, so in non-300 configs the circuits of discrete blocks
			// come before those of analog blocks.
			this._columns = this._blocks.SelectMany(b => b.Circuits).ToList();
		}

		public void UpdateProperties()
		{
			OnPropertyChanged("Blocks");
			OnPropertyChanged("AssignedInGoosesColumns");
			OnPropertyChanged("ColumnsWidth");
		}

		public void UpdateIsBusy()
		{
			// Circuits refresh in parallel; the band notification is raised only after all of them
			// have finished.
			Parallel.ForEach(this.Columns, c => c.UpdateIsBusy());
			this.UpdateAssignedInGoosesColumns();
		}

		public void UpdateAssignedInGoosesColumns()
		{
			OnPropertyChanged("AssignedInGoosesColumns");
		}

		public void ResetShowCircuits()
		{
			if(this._is300)
			{
				// Requires at least one block, since First throws on an empty list.
				this.Blocks.First().ResetActiveCircuits();
			}
			else
			{
				for (int i = 0; i < this._blocks.Count; i++)
				{
					this._blocks[i].ResetActiveCircuits();
				}
			}
		}

		public void UpdateShowColumn(int count)
		{
			if(this._is300)
			{
				var block = this.Blocks.FirstOrDefault();
				// Only grows the shown count; a smaller or equal count leaves the block unchanged.
				if(block != null && count > block.CurrentShowCircuitCount)
				{
					block.CurrentShowCircuitCount = count;
					block.UpdateShowCircuits();
				}
			}
			else
			{
				// Without the flag, count 40 gives 40/16 + 1 = 3 blocks, capped at the block
				// count; each chosen block then shows all of its circuits.
				int max = IsActiveColumnsFlag ? this._blocks.Count : Math.Min(count/16 + 1, this._blocks.Count);
				for(int i = 0; i < max; i++)
				{
					this._blocks[i].CurrentShowCircuitCount = this._blocks[i].Circuits.Count;
					this._blocks[i].UpdateShowCircuits();
				}
			}
		}

		public void UpdateActiveColumn()
		{
			// Rebuilds only the active column list, not _activeBlocks, and notifies only
			// ColumnsWidth.
			this._activeColumns = this._blocks.SelectMany(b => b.Circuits).ToList();
			this.OnPropertyChanged("ColumnsWidth");
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// Blocks are disposed before the lists are cleared; afterwards Columns and Blocks
			// return null.
			if (_blocks != null)
			{
				foreach (var t in _blocks)
				{
					t.Dispose();
				}
			}
			_columns = null;
			_activeColumns = null;
			_blocks = null;
			_activeBlocks = null;
		}
	}
}
