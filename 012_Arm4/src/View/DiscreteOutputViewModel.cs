/*
 * Row view model for one digital output circuit. Edits to the name, fixation and relay return
 * delay go straight to the circuit. Each edit raises change notices for the value and for its
 * *Changed flag, which reads the IsChanged state of the circuit parameter. The live Value comes
 * from one bit of a memory block, located by the word and output index given at construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Cfg;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class DiscreteOutputViewModel : ViewModelBase
    {
        private readonly CzgDigitalOutputBlockCircuit _circuit;
        /// <summary>
        /// Null unless the circuit is a relay circuit; every relay-only member checks IsRelay
        /// before using it.
        /// </summary>
        private CzgRelayBlockCircuit Relay { get { return _circuit as CzgRelayBlockCircuit; } }
        private const int MaxNameLength = 50;
        private readonly int _bitIndex;

        public int Index { get; set; }

        public string BlockType
        {
            get { return _circuit.Owner.IsPhysical ? Resources.HardwareDiscreteOutputs : Resources.DigitalDiscreteOutputs; }
        }

        public string Block { get; private set; }

        public string Name
        {
            get { return _circuit.Name; }
            set
            {
                // The name is trimmed, then cut to 50 characters: a 60-character name keeps its
                // first 50.
                value = value.Trim();
                int length = Math.Min(value.Length, MaxNameLength);
                _circuit.Name = value.Substring(0, length);
                OnPropertyChanged("Name");
                OnPropertyChanged("NameChanged");
            }
        }

        public bool NameChanged
        {
            get { return _circuit.Name_Param.IsChanged; }
        }

        /// <summary>
        /// True only for a relay circuit whose Relay flag is set.
        /// </summary>
        public bool IsRelay { get { return Relay != null && Relay.Relay; } }
        public bool RelayEnabled { get { return IsRelay && Enabled; } }
        /// <summary>
        /// The page sets this from the user's edit permission, and EditNameEnable and RelayEnabled
        /// both depend on it.
        /// </summary>
        public bool Enabled { get; set; }

        public bool EditNameEnable
        {
            get { return Enabled && _circuit.AllowUserEditName; }
        }

        public bool FixationChanged
        {
            get { return _circuit.SignalFixing_Param.IsChanged; }
        }

        public bool Fixation
        {
            get { return _circuit.SignalFixing; }
            set
            {
                _circuit.SignalFixing = value;
                OnPropertyChanged("Fixation");
                OnPropertyChanged("FixationChanged");
            }
        }

        public bool Value { get; set; }

        public bool ReturnDtChanged
        {
            get { return IsRelay && Relay.ReturnDt_Param.IsChanged; }
        }

        public int? ReturnDt
        {
            get
            {
                // The cast to int drops any fractional milliseconds.
                return IsRelay ? (int?)Relay.ReturnDt.TotalMilliseconds : null;
            }
            set
            {
                // For a non-relay circuit or an empty cell, the setter returns without a change or
                // a notification.
                if (!IsRelay || value == null) return;

                PageViewModelBase.ValidateRange(value.Value, 0, 9999, 0);
                Relay.ReturnDt = TimeSpan.FromMilliseconds(value.Value);
                OnPropertyChanged(() => ReturnDt);
                OnPropertyChanged(() => ReturnDtChanged);

            }
        }

        public CzgDigitalOutputBlockCircuit Circuit
        {
            get { return _circuit; }
        }

        public DiscreteOutputViewModel(int circuitIndex, CzgDigitalOutputBlockCircuit circuit, int word, string blockName = "")
        {
            _circuit = circuit;

            string blockNameRc = String.IsNullOrWhiteSpace(blockName) ? circuit.Owner.Name : blockName;
            Block = String.Format("{0} ({1}) {2}", blockNameRc, circuit.Owner.LzgName, circuit.Owner.LzgBlock.BlockTypeDescription.Title);
            // Each word holds 16 bits, so word << 4 is the word's first bit; word 3 with output
            // index 5 gives bit 53.
            _bitIndex = (word << 4) + circuit.OutputIndex;

            Index = circuitIndex;
        }

        public void UpdateValue(Arm4.Model.MemoryBlock memoryBlock)
        {
            Value = memoryBlock.GetBitValue(_bitIndex);
            OnPropertyChanged(() => Value);
        }
    }
}
