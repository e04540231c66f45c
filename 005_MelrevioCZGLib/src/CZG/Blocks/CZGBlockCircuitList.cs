/*
 * Holds the fixed set of circuits of one block, built once from the block's LZG description. The
 * constructor picks a concrete circuit class for each LZG circuit according to its direction.
 * Afterwards the list exposes only indexed reading, lookup and enumeration, so circuit positions
 * stay as created and keep matching the LZG circuit numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Blocks
{
    [Serializable]
    public class CZGBlockCircuitList : CZGObject, IEnumerable<CZGBlockCircuit>
    {
        /// <summary>
        /// Circuit i here corresponds to LZG circuit i of the same block; CZGBlockCircuit.Index and
        /// LZGCircuit rely on that.
        /// </summary>
        private CzgChildObjectList<CZGBlockCircuit> m_BlockCircuitList;

        public new CZGBlock Owner
        {
            get { return (CZGBlock) base.Owner; }
        }

        public CZGBlockCircuit this[int index]
        {
            get { return m_BlockCircuitList[index]; }
        }

        public int Count
        {
            get { return m_BlockCircuitList.Count; }
        }


        public CZGBlockCircuitList(CZGBlock owningBlock, LZGBlock lzgBlock)
            : base(owningBlock)
        {
            // The child list is registered before anything is added. After the loop the Adds are
            // accepted as the initial state through ICZGChangable.
            RegisterChildEntities(m_BlockCircuitList = new CzgChildObjectList<CZGBlockCircuit>(this));

            // Exactly 32 circuits, indices 0 to 31, each created from the LZG circuit at the same
            // index.
            for (int i = 0; i < 32; i++)
            {
                LZGBlockCircuit lzgCircuit = lzgBlock.GetCircuit(i);
                m_BlockCircuitList.Add(CreateBlockCircuit(lzgCircuit));
            }
            ((ICZGChangable)this).AcceptChanges();
        }

        protected CZGBlockCircuit CreateBlockCircuit(LZGBlockCircuit lzgCircuit)
        {
            CZGBlockCircuit czgCircuit = null;
            // Input circuits become CZGReceptCircuit and output circuits become
            // CZGOutputBlockCircuit. Any other direction gets the plain base class, which has no
            // extra settings.
            switch (lzgCircuit.Direction)
            {
                case BlockCircuitDirection.Input:
                    czgCircuit = new CZGReceptCircuit(this);
                    break;
                case BlockCircuitDirection.Output:
                    czgCircuit = new CZGOutputBlockCircuit(this);
                    break;
                default:
                    czgCircuit = new CZGBlockCircuit(this);
                    break;
            }

            return czgCircuit;
        }

        public int IndexOf(CZGBlockCircuit circuit)
        {
            return m_BlockCircuitList.IndexOf(circuit);
        }

        public bool Contains(CZGBlockCircuit circuit)
        {
            return m_BlockCircuitList.Contains(circuit);
        }

        #region IEnumerable<BlockCircuit> Members

        public IEnumerator<CZGBlockCircuit> GetEnumerator()
        {
            return m_BlockCircuitList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_BlockCircuitList.GetEnumerator();
        }

        #endregion
    }
}
