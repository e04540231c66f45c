using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    public class InGooseEditBlockCircuitsDialogViewModel : ViewModelBase
    {
        public List<EditBlockCircuitViewModel> Circuits { get; set; }
        /// <summary>
        /// Re-evaluates every row on each read.
        /// </summary>
        public bool IsChanged => Circuits.Any(c => c.IsChange);

        public InGooseEditBlockCircuitsDialogViewModel(CzgConfig2 czgConfig2)
        {
            Circuits = new List<EditBlockCircuitViewModel>();
            if (czgConfig2.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0")
            {
                // OfType drops any matching block that is not of the expected class.
                var vInputBlocks = czgConfig2.BlockList.Where(b => b.LzgBlock.Name == "VInput_GOOSE").OfType<CzgVirtualInputsBlock>();

                foreach (var block in vInputBlocks)
                {
                    foreach (var circuit in block.Circuits)
                    {
                        // Id is the zero-based Index plus one, so index 0 is shown as 1.
                        Circuits.Add(new EditBlockCircuitViewModel { Id = circuit.Index + 1, InputName = circuit.Name, BlockName = block.Name, Circuit = circuit });
                    }
                }

                var vAnalogInputBlocks = czgConfig2.BlockList.Where(b => b.LzgBlock.Name == "VAnalogInput_GOOSE").OfType<CzgVirtualAnalogInputBlock>();

                foreach (var block in vAnalogInputBlocks)
                {
                    foreach (CzgVirtualAnalogInput virtualAnalogInput in block.Inputs)
                    {
                        Circuits.Add(new EditBlockCircuitViewModel { Id = virtualAnalogInput.Index + 1, InputName = virtualAnalogInput.Name, BlockName = block.Name, AnalogInput = virtualAnalogInput });
                    }
                }
            }
            else
            {
                var vInputBlock = czgConfig2.BlockList.VInputBlock;
                // With no VInput block the list stays empty.
                if (vInputBlock != null)
                {
                    var circuits = vInputBlock.Circuits.Where(c => c.Source == null || c.Source.SourceType == SignalSourceType.InGoose);
                    foreach (CzgReceptBlockCircuit2 circuit in circuits)
                    {
                        Circuits.Add(new EditBlockCircuitViewModel { Id = circuit.Index + 1, InputName = circuit.Name, BlockName = vInputBlock.Name, Circuit = circuit });
                    }
                }
            }
        }

        public void SaveNewName()
        {
            foreach (EditBlockCircuitViewModel circuit in Circuits.Where(c => c.IsChange))
            {
                circuit.SetNewName();
            }
        }
    }
}
