/*
 * Exposes the indication-block LED circuits as editable rows and, in the live variant, refreshes
 * their on/off state from device memory. LedsViewModelBase flattens the block's columns into
 * Signals on each configuration update. LedsViewModel then reads the output-matrix memory block on
 * every timer tick and passes it to each row. LedViewModel writes to the circuit object directly,
 * so name, colour and fixing edits land in the configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Telerik.Windows.Controls;
using MessageBox = System.Windows.MessageBox;

namespace Arm4.View
{
    internal class LedsViewModelBase : PageViewModel
    {
        public List<LedViewModel> Signals { get; private set; }
        public bool AllowBLocksEditing => MainViewModel.AllowUserPermission(Terminal200Permissions.S_ModParamR);

        public bool IsYellowLedColorSupported { get; set; }

        protected override void OnUpdate(CzgConfig2 config)
        {
            IsYellowLedColorSupported = config.IsYellowLedColorSupported();
            Signals = new List<LedViewModel>();
            CzgIndicationBlock block = config.BlockList.IndicationBlock;
            int globalIndex = 0;
            // globalIndex runs across all columns because Circuits is one flat list. With two
            // columns of 8 LEDs, the second column's first row gets Circuits[8] and Index 1.
            foreach (LzgIndicationBlockColumn column in block.LzgBlock.Columns)
            {
                // Index is 1-based within its column, and each row's Enabled follows the
                // parameter-edit permission.
                for (int i = 0; i < column.LedsCount; i++, globalIndex++)
                    Signals.Add(new LedViewModel(block.Circuits[globalIndex], column.ColumnName, i + 1)
                    { Enabled = AllowBLocksEditing, IsYellowColorExists = IsYellowLedColorSupported });
            }
            OnPropertyChanged(() => Signals);
        }
    }

    internal class LedsViewModel : LedsViewModelBase
    {
        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            MemoryBlock block = memoryMap.OutMatrix;
            // On a failed read the error is reported and the rows keep their previous values.
            if (!connection.ReadMemoryIntoBlock(block))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(block);
                return;
            }
            foreach (LedViewModel led in Signals)
                led.UpdateValue(block);
        }
    }

    class LedViewModel : ViewModelBase
    {
        private readonly CzgIndicationBlockCircuit _circuit;

        private const int MaxNameLength = 50;

        /// <summary>
        /// Set once when the row is created and consulted by the Color setter.
        /// </summary>
        public bool IsYellowColorExists;

        public bool Enabled { get; set; }

        public int Index { get; set; }

        public string Group { get; set; }

        public string Name
        {
            get => _circuit.Name;
            set
            {
                // Names are cut to 50 characters, so a 60-character entry keeps its first 50.
                var nameLength = Math.Min(value.Length, MaxNameLength);
                _circuit.Name = value.Substring(0, nameLength);
                OnPropertyChanged("Name");
            }
        }

        public IndicationBlockLedColor Color
        {
            get => _circuit.LedColor;
            set
            {
                // Without yellow support, a Yellow request is stored as Green.
                _circuit.LedColor = (!IsYellowColorExists && (value == IndicationBlockLedColor.Yellow)) ? IndicationBlockLedColor.Green : value;
                OnPropertyChanged("Color");
            }
        }


        public bool FixationChanged => _circuit.SignalFixing_Param.IsChanged;

        public bool Fixation
        {
            get => _circuit.SignalFixing;
            set
            {
                // Without edit permission the write is ignored and no change notification is
                // raised.
                if (!Enabled)
                    return;
                _circuit.SignalFixing = value;
                OnPropertyChanged("Fixation");
                // FixationChanged is derived from the circuit parameter, so it is raised together
                // with Fixation.
                OnPropertyChanged("FixationChanged");
            }
        }

        public bool FixationOld => _circuit.SignalFixing_Param.OldValue;

        public bool Value { get; private set; }

        public int GroupIndex => _circuit.Index;

        public LedViewModel(CzgIndicationBlockCircuit circuit, string group, int index)
        {
            _circuit = circuit;
            Index = index;
            Group = group;
        }

        public void UpdateValue(MemoryBlock memoryBlock)
        {
            // The circuit's own Index, also exposed as GroupIndex, is the bit position read from
            // the memory block.
            Value = memoryBlock.GetBitValue(_circuit.Index);
            OnPropertyChanged(() => Value);
        }
    }
}
