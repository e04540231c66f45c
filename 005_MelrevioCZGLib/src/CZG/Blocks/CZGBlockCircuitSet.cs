/*
 * Selects a subset of the 32 circuits of one block through a bit mask, where bit i stands for
 * circuit index i. The indexer reads and sets single bits, and FirstCircuit returns the circuit of
 * the lowest set bit. Contains tests a circuit against both the block and its bit.
 */
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG.Blocks
{
  [Serializable]
  public class CZGBlockCircuitSet : CZGObject
  {
    private const int BlockCircuitsCount = 32;

    public ICzgParameter<CZGBlock> Block_Param { get; private set; }

    public CZGBlock Block
    {
      get { return this.GetCzgParameterValue(Block_Param); }
      set { this.SetCzgParameterValue(Block_Param, value); }
    }

    public ICzgParameter<uint> CircuitSetMask_Param { get; private set; }

    public uint CircuitSetMask
    {
      get { return this.GetCzgParameterValue(CircuitSetMask_Param); }
      set { this.SetCzgParameterValue(CircuitSetMask_Param, value); }
    }

    public bool this[int bitIndex]
    {
      get
      {
        CheckBlockBitIndex(bitIndex);

        // Mask 5 (binary 101) makes bits 0 and 2 true and all other bits false.
        return (CircuitSetMask_Param.Value & (1 << bitIndex)) != 0;
      }
      set
      {
        CheckBlockBitIndex(bitIndex);

        if (value)
          CircuitSetMask |= (uint)(1 << bitIndex);
        else
          CircuitSetMask &= (uint)~(1 << bitIndex);
      }
    }

    public CZGBlockCircuit FirstCircuit
    {
      get
      {
        // Without a block the bits cannot be mapped to circuits, so the result is null even when
        // bits are set.
        if (Block == null)
          return null;

        return Enumerable.Range(0, BlockCircuitsCount)
          .Where(i => this[i])
          .Select(i => Block.Circuits[i])
          .FirstOrDefault();
      }
    }

    private static void CheckBlockBitIndex(int bitIndex)
    {
      if ((bitIndex < 0) || (bitIndex >= BlockCircuitsCount))
        throw new ArgumentOutOfRangeException("bitIndex");
    }

    public CZGBlockCircuitSet(CZGObject owner) : base(owner)
    {
      Block_Param = this.CreateCzgParameter<CZGBlock>();
      CircuitSetMask_Param = this.CreateCzgParameter<uint>();
    }

    public bool Contains(CZGBlockCircuit circuit)
    {
      // The circuit's owner's owner must be this very block object; a circuit of another block
      // with the same index does not match.
      return (Block != null) && ReferenceEquals(circuit.Owner.Owner, Block) && this[circuit.Index];
    }
  }
}
