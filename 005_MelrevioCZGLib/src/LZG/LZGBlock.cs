/*
 * Describes one library block as 32 circuits in four groups of eight, where every circuit in a
 * group shares the Block8Type given at construction. The circuit array is filled once in the
 * constructor, and the digital and virtual flags are worked out from the group types each time
 * they are read.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// Класс, описывающий блок
    /// </summary>
    [Serializable]
    public class LZGBlock : LzgElement
    {
        /// <summary>Максимальное количество цепей, присутствующих в блоке</summary>
        public const int CircuitCount = 32;
        public const int BlockEightCircuitsCount = 8;
        /// <summary>
        /// Four groups of eight circuits: Block8Count × BlockEightCircuitsCount gives CircuitCount
        /// (4 × 8 = 32).
        /// </summary>
        public const int Block8Count = 4;
        public const int ADCBlockChannelCount = 48;

        public const int ServiceReceptCircuitsInBlockCount = 5;

        private string m_Title;
        private uint m_SupportedInterfaces;
        public string Title
        {
            get { return m_Title; }
        }

        public bool IsDigital
        {
            get
            {
                // A block counts as digital as soon as any one of its four groups has a type other
                // than None.
                for (int j = 0; j < Block8Count; ++j)
                    if (GetBlock8Type(j) != Block8Type.None) return true;
                return false;
            }
        }

        public bool IsVirtual
        {
            get
            {
                // Only group 0 is checked, so the types of the other groups do not affect this
                // flag.
                return GetBlock8Type(0) == Block8Type.Virtual;
            }
        }

        public BlockType BlockType
        {
            get { return m_BlockType; }
            internal set { m_BlockType = value; }
        }

        /// <summary>
        /// Для логического блока - битовая маска, определяющая, модули интерфейсов, которые реально подключены к логическому блоку.
        /// Для реального блока - нули.
        /// </summary>
        public uint SupportedInterfaces
        {
            get { return m_SupportedInterfaces; }
            internal set { m_SupportedInterfaces = value; }
        }

        private LZGBlockCircuit[] m_Circuits = new LZGBlockCircuit[CircuitCount];
        private BlockType m_BlockType = BlockType.Real;

		public LZGBlock(string name, string title, Block8Type[] block8Types)
        {
            Name = name;
            m_Title = title;
            for (int i = 0; i < CircuitCount; ++i)
                m_Circuits[i] = new LZGBlockCircuit(block8Types[i / BlockEightCircuitsCount]);
        }

        public LZGBlockCircuit GetCircuit(int circuitIndex)
        {
            return m_Circuits[circuitIndex];
        }

        public Block8Type GetBlock8Type(int block8Index)
        {
            // The shift multiplies by eight to reach the first circuit of the group, so group 2
            // reads circuit 16.
            return m_Circuits[block8Index << 3].EightType;
        }
    }
}
