/*
 * Keeps one diagnostic bit per circuit of the assigned block and rebuilds the array whenever a
 * different block is assigned. Each bit's label depends on the type of the group of eight circuits
 * it belongs to and carries a one-based circuit number.
 */
using System;
using System.Drawing;
using Melrevio.ARMLib.Properties;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.ARM.Diagnostic
{
    public class BlockDiag
    {
        public DiagBlockBitInfo[] Bits;
        CZGBlock m_Block = null;

        public BlockDiag(CZGBlock block)
        {
            Block = block;
        }

        public CZGBlock Block
        {
            get
            {
                return m_Block;
            }
            set
            {
                // Assigning the same block again keeps the existing Bits with their flags, and
                // assigning null leaves Bits null.
                if(m_Block != value)
                {
                    m_Block = value;
                    Bits = null;
                    if (m_Block != null)
                    {
                        Bits = new DiagBlockBitInfo[m_Block.Circuits.Count];
                        for (int i = 0; i < m_Block.Circuits.Count; i++)
                        {
                            String name = String.Empty;
                            // Circuits are grouped in eights, so circuit index 10 asks for the
                            // type of group 1 and is labelled number 11.
                            switch (m_Block.LZGBlock.GetBlock8Type(i / 8)) // определяем тип блока
                            {
                                case CZGLib.LZG.Block8Type.Recept:
                                    name = String.Format(Resources.BlockDiag_Block_RecvCircuitMalfunction, i + 1);
                                    break;
                                case CZGLib.LZG.Block8Type.InfoFixator:
                                    name = String.Format(Resources.BlockDiag_Block_AlarmBitMalfunction, i + 1);
                                    break;
                                case CZGLib.LZG.Block8Type.EtypeEclass:
                                case CZGLib.LZG.Block8Type.BoColorSignal:
                                    name = String.Format(Resources.BlockDiag_Block_RecvCircuitMalfunction1, i + 1);
                                    break;
                            }
                            // Types not listed above leave the name empty, and the bit index
                            // always equals the circuit index.
                            Bits[i] = new DiagBlockBitInfo(name, System.Drawing.Color.Red, System.Drawing.Color.Maroon, false, false, i);
                        }
                    }
                }
            }
        }
    }
}
