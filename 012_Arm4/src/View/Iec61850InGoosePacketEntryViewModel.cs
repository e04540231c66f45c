using Melrevio.CZGLib.CZG2.Iec61850;

namespace Arm4.View
{
	/// <summary>
	/// One row of an incoming GOOSE packet: its data entry, its 1-based number in the packet
	/// (0 for the validity row, which is not in DataEntries) and its type.
	/// </summary>
	internal class Iec61850InGoosePacketEntryViewModel : ViewModelBase<Iec61850InGoosePacketViewModel>
	{
		private bool _selected;

		public Iec61850InGoosePacketEntryViewModel(Iec61850InGoosePacketViewModel owner, InGoosePacketDataEntry entry) : base(owner)
		{
			this.Entry = entry;
		}

		public InGoosePacketDataEntry Entry { get; private set; }

		public int Index => this.Entry.Index + 1;

		public bool Selected
		{
			get => this._selected;
			set
			{
				this._selected = value;
				this.OnPropertyChanged("Selected");
			}
		}

		/// <summary>
		/// A change of type drops the row's links and default value (see ChangeGoosePacketDataEntryDataType).
		/// </summary>
		public InGoosePacketDataEntryType Type
		{
			get => this.Entry.DataType;
			set
			{
				if (this.Entry.DataType == value)
					return;
				this.Entry.ChangeGoosePacketDataEntryDataType(value);
				this.OnPropertyChanged("Type");
				this.OnPropertyChanged("IsAllowedBinding");
				this.Owner?.UpdateNotAllowedBindingRows();
				this.Owner?.UpdateCells();
				MainViewModel.Instance.NotifyConfigChanged();
			}
		}

		public bool IsAllowedBinding => this.Entry.AllowedLinkToBlock;

		public void Update()
		{
			this.OnPropertyChanged("Index");
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			this.Entry = null;
		}
	}
}
