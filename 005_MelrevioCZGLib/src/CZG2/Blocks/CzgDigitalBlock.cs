/*
 * Abstract base for digital signal blocks whose circuit list comes from the subclass's
 * RetriveCircuits. That list is cached on the first read of Circuits, and only UpdateCircuits
 * rebuilds it. The Modbus buffers derive from it: the output buffer is the block's own circuits,
 * and the input buffer adds the circuits of each extended block. Each word count is the circuit
 * count divided by 16, rounded up, so 17 circuits need 2 words and 0 need none. Bit name changes
 * are passed on to the owner when one is attached.
 */
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Базовый блок дискретных сигналов
    /// </summary>
    [Serializable]
    public abstract class CzgDigitalBlock : CzgBlock2, ICzgDigitalBlock
    {
        private ReadOnlyCollection<CzgDigitalBlockCircuit> _circuits;

        protected abstract ReadOnlyCollection<CzgDigitalBlockCircuit> RetriveCircuits();

        /// <summary>
        /// False after construction, and only code in this assembly can set it.
        /// SaveProgrammedInputs writes threshold registers only when it is true.
        /// </summary>
        public bool ProgrammedInputSupport { get; internal set; }

        public new LzgDigitalBlock LzgBlock { get { return (LzgDigitalBlock)base.LzgBlock; } }

        /// <summary>
        /// The first result is cached; circuits added or removed later stay invisible until
        /// UpdateCircuits is called.
        /// </summary>
        public ReadOnlyCollection<CzgDigitalBlockCircuit> Circuits { get { return _circuits ?? (_circuits = RetriveCircuits()); } }

        IEnumerable<ICzgBlockCircuit> ICzgDigitalBlock.Circuits { get { return Circuits; } }

        /// <summary>
        /// Возвращает список выводов формирующих вывод данных для модбас
        /// </summary>
        public virtual ReadOnlyCollection<CzgDigitalBlockCircuit> OutputBufferCircuits { get { return Circuits; } }

        /// <summary>
        /// Возвращает количество 16ричных слов, формирующих вывод данных для модбас
        /// </summary>
        public virtual int OutputsWordsCount { get { return (int)Math.Ceiling(OutputBufferCircuits.Count / 16d); } }

        /// <summary>
        /// Возвращает список выводов формирующих входной буфер данных для модбас
        /// </summary>
        public virtual ReadOnlyCollection<CzgDigitalBlockCircuit> InputBufferCircuits { get { return Circuits.Concat(ExtendedBlocks.SelectMany(b => b.Circuits)).ToList().AsReadOnly(); } } 

        /// <summary>
        /// Возвращает количество 16ричных слов, формирующих входной буфер данных для модбас
        /// </summary>
        public virtual int InputsWordsCount { get { return (int)Math.Ceiling(InputBufferCircuits.Count / 16d); } }

        protected CzgDigitalBlock(LzgDigitalBlock lzgBlock)
            : base(lzgBlock)
        {
            ProgrammedInputSupport = false;
        }

        public int IndexOf(CzgDigitalBlockCircuit circuit)
        {
            // Returns -1 when the circuit is not in the cached list.
            return Circuits.IndexOf(circuit);
        }

        public void UpdateCircuits()
        {
            _circuits = RetriveCircuits();
        }

        internal virtual void OnBitNameChanged(CzgDigitalBlockCircuit circuit)
        {
            // A block with no owner ignores the change.
            if (Owner != null)
                Owner.OnBlockBitNameChanged(circuit);
        }


        public int CircuitCount { get { return Circuits.Count; } }

        public ICzgBlockCircuit GetCircuit(int index)
        {
            // Valid indices are 0 to CircuitCount - 1; anything else throws
            // ArgumentOutOfRangeException.
            if (index < 0 || index >= Circuits.Count)
                throw new ArgumentOutOfRangeException("index");
            return Circuits[index];
        }
    }
}
