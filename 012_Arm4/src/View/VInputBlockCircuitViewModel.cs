/*
 * Models one column of the virtual-input grid, either a discrete circuit or an analog input. Its
 * busy state and tooltip come from scanning every in-GOOSE packet in the global configuration for
 * data entries that point at it. GetBitValue is the single matching rule, and the constructors,
 * GetIsBusy and GetToolTip all call it, so overriding it changes all of them. The series 300
 * subclass replaces that scan by reading the circuit's own Source link, and UpdateIsBusy
 * recomputes the state and raises notifications for the bound properties.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Arm4.View
{
	internal class VInputBlockCircuitViewModel : ViewModelBase<VInputBlockEntryViewModel>
	{
		#region Properties

		public bool IsAnalog;

		public CzgReceptBlockCircuit2 Circuit;
		public CzgVirtualAnalogInput AnalogInput;
		public readonly int Index;

		public double X
		{
			get
			{
				// Horizontal offset at 20 units per column, so index 3 sits at 60.
				return this.Index*20;
			}
		}
		
		public string Name { get; }
		
		public string Tooltip
		{
			get
			{
				return this.GetToolTip();
			}
		}

		private bool InGooseValiditySupported
		{
			get
			{
				return MainViewModel.T200Static.Config.InGooseValiditySupported();
			}
		}

		public bool GetIsAssignedInGoose
		{
			get
			{
				// Reflects whatever the constructor or the last GetToolTip call left in
				// AssignedInGooses.
				return this.AssignedInGooses.Length > 0;
			}
		}

		private bool _isBusy;

		protected string AssignedInGooses = string.Empty;

		public bool IsBusy
		{
			get
			{
				return this._isBusy;
			}
			set
			{
				this._isBusy = value;
				this.OnPropertyChanged("Star");
			}
		}

		public string Star
		{
			get
			{
				return this.IsBusy ? "*" : null;
			}
		}
		
		#endregion //Properties

		public VInputBlockCircuitViewModel(VInputBlockEntryViewModel owner, CzgReceptBlockCircuit2 circuit) : base(owner)
		{
			this.Circuit = circuit;
			this.Name = String.Format("{0}. {1}", circuit.Index + 1, circuit.Name);
			this.Index = circuit.Index;
			// GetIsBusy and GetBitValue are virtual, so for the series 300 subclass its overrides
			// already run here, before that subclass's constructor body.
			this.IsBusy = this.GetIsBusy();

			var currentPackets = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PacketSettings;
			foreach(var iec in currentPackets)
			{
				string str = "";
				// Collects 1-based entry positions per packet; matches at positions 1 and 3 of
				// packet index 1 append a newline and "  GOOSE_IN_2: 1, 3", with Substring
				// dropping the trailing comma and space.
				for(int i = 0; i < iec.DataEntries.Count; i++)
				{
					if(this.GetBitValue(iec.DataEntries[i]) != null)
						str += (i + 1) + ", ";
				}

				if(str.Length > 0)
					this.AssignedInGooses += String.Format("\n  GOOSE_IN_{0}: ", iec.Index + 1) + str.Substring(0, str.Length - 2 );

			}
		}

		public VInputBlockCircuitViewModel(VInputBlockEntryViewModel owner, CzgVirtualAnalogInput analogInput) : base(owner)
		{
			this.IsAnalog = true;
			this.AnalogInput = analogInput;
			this.Name = String.Format("{0}. {1}", analogInput.Index + 1, analogInput.Name);
			this.Index = analogInput.Index;
			this.IsBusy = this.GetIsBusy();
			var currentPackets = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PacketSettings;
			foreach(var iec in currentPackets)
			{
				string str = "";
				for(int i = 0; i < iec.DataEntries.Count; i++)
				{
					if(this.GetBitValue(iec.DataEntries[i]) != null)
						str += (i + 1) + ", ";
				}

				if(str.Length > 0)
					this.AssignedInGooses += String.Format("\n  GOOSE_IN_{0}: ", iec.Index + 1) + str.Substring(0, str.Length - 2 );
			}
		}

		public virtual string GetBitValue(InGoosePacketDataEntry entry)
		{
			if(this.IsAnalog)
			{
				// An analog match needs the entry's first block to be this input's owner and its
				// analog input index to equal Index.
				if(this.AnalogInput != null        
				&& entry.Block1 == this.AnalogInput.Owner
				&& entry.VirtualAnalogInput != null
				&& entry.VirtualAnalogInput.Index + 1 == this.Index + 1)
					return "+";
			}
			else
			{
				// BitIndex1 and BitIndex2 are 1-based while Index is 0-based, so circuit index 0
				// matches bit index 1; the first slot is checked first, so an entry naming this
				// circuit in both slots returns the first-slot result.
				if(entry.Block1 == this.Circuit.Owner
				&& entry.BitIndex1 == this.Index + 1)
					return entry.DataType == InGoosePacketDataEntryType.quality ||
						entry.DataType == InGoosePacketDataEntryType.DateTime ? "1" : "+";
				if(entry.Block2 == this.Circuit.Owner
				&& entry.BitIndex2 == this.Index + 1)
					return "2";
			}

			return null;
		}

		public virtual bool GetIsBusy()
		{
			var currentPackets = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PacketSettings;
			// Validity signals count toward busy only when the config supports them.
			return currentPackets.Any(ps => ps.DataEntries.Any(t => this.GetBitValue(t) != null))
				|| this.InGooseValiditySupported && currentPackets.Select(x => x.ValiditySignal)
				.Any(x => this.GetBitValue(x) != null);
		}

		public virtual bool GetIsBusy(InGoosePacketSettings inGoosePacket)
		{
			return inGoosePacket.DataEntries.Any(t => this.GetBitValue(t) != null);
		}

		public void UpdateIsBusy()
		{
			this.IsBusy = this.GetIsBusy();
			// Reading Tooltip rebuilds AssignedInGooses, which GetIsAssignedInGoose reads, so both
			// notifications go out together.
			this.OnPropertyChanged("Tooltip");
			this.OnPropertyChanged("GetIsAssignedInGoose");
		}

		public virtual string GetToolTip()
		{
			// Rebuilt from scratch on every read, with one line per matching entry rather than one
			// per packet; entry index 2 in packet index 0 gives a newline and "  GOOSE_IN_1: 3".
			this.AssignedInGooses = string.Empty;
			var currentInGoosePackets = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PacketSettings
				.SelectMany(x => x.DataEntries)
				.Where(x => this.GetBitValue(x) != null)
				.ToList();

			if(this.InGooseValiditySupported)
				currentInGoosePackets.AddRange(MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PacketSettings
				.Select(x => x.ValiditySignal)
				.Where(x => this.GetBitValue(x) != null));
			foreach(var goInPack in currentInGoosePackets)
			{
				string str = "";
				str += goInPack.Index + 1 + ", ";

				this.AssignedInGooses += String.Format("\n  GOOSE_IN_{0}: ", goInPack.Owner.Index + 1) + str.Substring(0, str.Length - 2 );

			}
			return this.Name + this.AssignedInGooses;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			this.Circuit = null;
			this.AnalogInput = null;
		}
	}

	internal class VInputBlockCircuitIs300ViewModel : VInputBlockCircuitViewModel
	{
		public VInputBlockCircuitIs300ViewModel(VInputBlockEntryViewModel owner, CzgReceptBlockCircuit2 circuit) : base(owner, circuit)
		{
			// Replaces the text the base constructor built from the packet scan with text based on
			// Source.
			this.GetToolTip();
		}

		public override string GetBitValue(InGoosePacketDataEntry entry)
		{
			// Ignores which block the entry names: any non-quality entry gives "+", and a quality
			// entry gives "1" when SourceParam is 1 and "2" otherwise.
			return entry.DataType != InGoosePacketDataEntryType.quality ? "+" : (this.Circuit.SourceParam == 1 ? "1" : "2");
		}

		public override bool GetIsBusy()
		{
			return this.Circuit.Source != null;
		}

		public override bool GetIsBusy(InGoosePacketSettings inGoosePacket)
		{
			// Busy for a given packet only when Source is one of that packet's data entries.
			return this.Circuit.Source != null && inGoosePacket.DataEntries.Any(t => t == this.Circuit.Source);
		}

		public override string GetToolTip()
		{
			this.AssignedInGooses = string.Empty;
			var source = this.Circuit.Source;
			// The numbers are used as stored, without adding 1; NumberIndex 2 and NumberIndex2 5
			// give "GOOSE_IN_2: 5", and a negative NumberIndex2 leaves no suffix.
			this.AssignedInGooses = source != null && source.NumberIndex2 >= 0
				? Environment.NewLine + $"GOOSE_IN_{source.NumberIndex}: {source.NumberIndex2}"
				: string.Empty;

			return this.Name + this.AssignedInGooses;
		}
	}
}
