/*
 * Represents one numbered circuit of a block and derives everything about it from its position.
 * The owning list gives the block and the index, and the index selects the matching circuit in the
 * block's LZG description, which supplies direction and type. A rename is passed up the ownership
 * chain to the block list.
 */
using System;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Blocks
{
    /// <summary>
    /// Схема блока (вход, выход)
    /// </summary>
    [Serializable]
    public class CZGBlockCircuit : CZGObject, ICzgBlockCircuit
    {
        public new CZGBlockCircuitList Owner
        {
            get { return (CZGBlockCircuitList) base.Owner; }
        }

        public CZGBlock Block
        {
            get
            {
                if (Owner != null)
                    return Owner.Owner;
                else
                    return null;
            }
        }

        /// <summary>
        /// Position in the owning circuit list, or -1 when detached. OutputIndex, InputIndex and
        /// the LZG lookup all reuse it, so this position decides which LZG circuit the object maps
        /// to.
        /// </summary>
        public int Index
        {
            get
            {
                if (Owner != null)
                    return Owner.IndexOf(this);
                else
                    return -1;
            }
        }


        public int OutputIndex
        {
            get { return Index; }
        }

        public int InputIndex
        {
            get { return Index; }
        }

        public LZGBlockCircuit LZGCircuit
        {
            get { return Block.LZGBlock.GetCircuit(Index); }
        }

        public BlockCircuitDirection Direction
        {
            get { return LZGCircuit.Direction; }
        }

        public Block8Type CircuitType
        {
            get { return LZGCircuit.EightType; }
        }


        /// <summary>
        /// Both the list and its owning block are required, because Block, LZGCircuit, Direction
        /// and CircuitType all walk that chain later.
        /// </summary>
        public CZGBlockCircuit(CZGBlockCircuitList owningBlockCircuitList)
            : base(owningBlockCircuitList)
        {
            if (owningBlockCircuitList == null)
                throw new ArgumentNullException("owningBlockCircuitList");
            if (owningBlockCircuitList.Owner == null)
                throw new ArgumentException("owningBlockCircuitList has not owner block.", "owningBlockCircuitList");
        }

        protected override void OnNameChanged()
        {
            base.OnNameChanged();

            // Walks from circuit list to block to block list, and stays silent if any link in that
            // chain is missing.
            if (Owner != null && Owner.Owner != null && Owner.Owner.Owner != null)
                Owner.Owner.Owner.OnBlockCircuitNameChanged(this);
        }

        ICzgBlock ICzgBlockCircuit.Block
        {
            get { return Block; }
        }
    }
}
