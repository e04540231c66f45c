/*
 * View model for linking a transmitter signal either to one bit of a digital block or to an Imos.
 * The constructor fills both pick lists, each starting with a "none" item whose value is null. It
 * then loads the signal's current link: Block first, because setting Block rebuilds BlockBits and
 * resets BlockBit, and only then BlockBit, so the saved bit survives. BlockEnabled depends only on
 * Imos and ImosEnabled only on Block, so the two choices disable each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2.Blocks;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    class UpaskBlockInputLinkViewModel : ViewModelBase
    {
        public List<Item> Blocks { get; }
        public List<Item> Imoses { get; }

        private CzgDigitalBlock _block;
        public CzgDigitalBlock Block
        {
            get { return _block; }
            set
            {
                _block = value;
                OnPropertyChanged("Block");
                // Labels are 1-based and values 0-based, so circuit Index 0 named In shows as "1 :
                // In". With no block, a single "none" item with value 0 is used.
                BlockBits = Block != null
                    ? Block.Circuits.Where(x => x is CzgDigitalInputBlockCircuit)
                        .Select(c => new Item
                        {
                            Name = c.Index + 1 + " : " + c.Name,
                            Value = c.Index
                        }).ToList()
                    : new List<Item>
                    {
                            new Item{Name = "none", Value = 0}
                    };
                OnPropertyChanged("BlockBits");
                // Any block change moves the selection to the first bit in the new list.
                BlockBit = (int)BlockBits.First().Value;
                OnPropertyChanged("BlockBitEnabled");
                OnPropertyChanged("ImosEnabled");
            }
        }

        public List<Item> BlockBits { get; set; }
        private int _blockBit;
        public int BlockBit
        {
            get { return _blockBit; }
            set
            {
                _blockBit = value;
                OnPropertyChanged("BlockBit");
            }
        }

        private CzgImos2 _imos;
        public CzgImos2 Imos
        {
            get { return _imos; }
            set
            {
                _imos = value;
                OnPropertyChanged("Imos");
                // Only BlockEnabled depends on Imos, so it is the only flag raised here.
                OnPropertyChanged("BlockEnabled");
            }
        }

        public bool BlockEnabled => Imos == null;

        public bool BlockBitEnabled => Block != null;

        public bool ImosEnabled => Block == null;

        public UpaskBlockInputLinkViewModel(CzgConfig2 config, UpaskTransmitterSignal transmitterSignal)
        {
            Blocks = new List<Item>
            {
                new Item
                {
                    Name = "none",
                    Value = null
                }
            };
            // Only blocks of the four listed types that are also CzgDigitalBlock instances are
            // offered.
            Blocks.AddRange(config.BlockList.Where(b => b.BlockType.In(LzgBlockType2.InputBlock_4In, LzgBlockType2.Rele_6ROut, LzgBlockType2.Indication_32LED, LzgBlockType2.InputBlock_4Out))
                .OfType<CzgDigitalBlock>().ToList().Select(item => new Item { Name = item.Name, Value = item }));

            Imoses = new List<Item>
            {
                new Item
                {
                    Name = "none",
                    Value = null
                }
            };
            // Only Imos entries with a discrete output signal are offered, shown as "FSAddress:
            // Name".
            Imoses.AddRange(config.Matrix.ImosList.Where(item => item.DiscreteSignal != null && item.DiscreteSignal.SignalType == CzgDiscreteSignalType.OutSignal)
                .ToList().Select(item => new Item { Name = $"{item.FSAddress}: {item.Name}", Value = item }));

            // The as-cast turns a linked block that is not a CzgDigitalBlock into null, which the
            // view shows as no block.
            Block = transmitterSignal.LinkedBlock as CzgDigitalBlock;
            BlockBit = transmitterSignal.BlockBitIndex;
            Imos = transmitterSignal.LinkedImos;
        }
    }
}
