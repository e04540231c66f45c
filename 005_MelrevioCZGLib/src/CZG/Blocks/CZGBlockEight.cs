/*
 * Names one group of eight consecutive circuits in a block, chosen by EightIndex, where -1 means
 * no group is chosen. Contains matches a circuit only when a block and a group are set and the
 * circuit belongs to that same block object.
 */
using System;

namespace Melrevio.CZGLib.CZG.Blocks
{
  [Serializable]
  public class CZGBlockEight : CZGObject
  {
    public ICzgParameter<CZGBlock> Block_Param { get; private set; }

    public CZGBlock Block
    {
      get { return this.GetCzgParameterValue(Block_Param); }
      set { this.SetCzgParameterValue(Block_Param, value); }
    }

    public ICzgParameter<int> EightIndex_Param { get; private set; }

    public int EightIndex
    {
      get { return this.GetCzgParameterValue(EightIndex_Param); }
      set
      {
        // Only -1 through 4 are accepted; any other value throws before the parameter changes.
        if ((value < -1) || (value > 4))
          throw new ArgumentOutOfRangeException("value");

        this.SetCzgParameterValue(EightIndex_Param, value);
      }
    }

    public CZGBlockEight(CZGObject owner) : base(owner)
    {
      Block_Param = this.CreateCzgParameter<CZGBlock>(null);
      EightIndex_Param = this.CreateCzgParameter(-1);
    }

    public bool Contains(CZGBlockCircuit circuit)
    {
      // Group membership is index divided by 8, so with EightIndex 2 the circuits 16 to 23
      // match.
      return (Block != null) && (EightIndex != -1) && ReferenceEquals(circuit.Owner.Owner, Block) &&(circuit.Index / 8 == EightIndex);
    }
  }
}
