/*
 * Wraps one circuit for display in a grid: its one-based position in the owner's circuit list, its
 * name and its source name. Name edits go through OwnerForm.ChangeName instead of being written to
 * the circuit directly.
 */
using System;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGForms.ViewModels
{
    public class BlockBitViewModel
    {
        public CzgReceptBlockCircuit2 Circuit { set; get; }

        public int Number => Circuit.Owner.Circuits.IndexOf(Circuit) + 1;

        public string Name
        {
            set { OwnerForm.ChangeName(Circuit, value); }
            get { return Circuit.Name; }
        }

        public string SourceBtn => "...";

        public string SourceName => Circuit.SourceName;

        public VirtualInputsMappingForm OwnerForm { set; get; }
    }
}
