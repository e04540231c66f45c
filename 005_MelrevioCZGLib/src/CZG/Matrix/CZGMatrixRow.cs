using System;
using Melrevio.CZGLib.CZG.Blocks;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG.Matrix
{

    /// <summary>
    /// Представляет биты пересечения входа МР с блоками выходов.
    /// </summary>
    [Serializable]
    public class CZGMatrixRowOutputBlock : CZGObject
    {
        #region свйоства
        /// <summary>
        /// Объект параметра, содержащего биты пересечения канала с блоком.
        /// </summary>
        public ICzgParameter<uint> OutputBits_Param { get; private set; }

        /// <summary>
        /// Биты пересечения канала с блоком. Старший разряд бита с номером 31.
        /// </summary>
        public uint OutputBits
        {
            get
            {
                return GetCzgParameterValue(OutputBits_Param);
            }
            set
            {
                // A cell that has no block is never written. The value is masked with the block's
                // enabled outputs, so disabled bits always read back as 0.
                if (Block != null)
                    SetCzgParameterValue(OutputBits_Param, value & Block.OutputEnableMask);
            }
        }

        /// <summary>
        /// Получает или задает паапметр пересечения канала с определнным схемным элементом блока.
        /// </summary>
        public bool this[int bitIndex]
        {
            get
            {
                // Only the upper bound is checked. The int shift 1 << 31 is negative, but the AND
                // with the uint still isolates bit 31.
                if (bitIndex >= 32)
                    throw new ArgumentOutOfRangeException("bitIndex", bitIndex, Melrevio.CZGLib.Properties.Resources.CZGMatrixRowOutputBlock_this_Неверное_значение_индекса_бита__значение_должно_быть_в_диапазоне_0__31_);
                return Convert.ToBoolean(OutputBits & (1 << bitIndex));
            }
            set
            {
                if (bitIndex >= 32)
                    throw new ArgumentOutOfRangeException("bitIndex", bitIndex, Melrevio.CZGLib.Properties.Resources.CZGMatrixRowOutputBlock_this_Неверное_значение_индекса_бита__значение_должно_быть_в_диапазоне_0__31_);
                if (value)
                    OutputBits = OutputBits | ((uint)1 << bitIndex);
                else
                    OutputBits = OutputBits & ~((uint)1 << bitIndex);
            }
        }

        /// <summary>
        /// Возвращает строку матрицы, которой принадлежит данный объект.
        /// </summary>
        public CZGMatrixRow Owner
        {
            get
            {
                return (CZGMatrixRow)base.Owner;
            }
            set
            {
                base.Owner = value;
            }
        }

        /// <summary>
        /// Возвращает блок, которому принадлежит данный объект.
        /// </summary>
        public CZGBlock Block
        {
            get
            {
                // Found by a linear search of the owning row, because the cell does not store its
                // block.
                return Owner.GetBlockOfMatrixRowOutputBlock(this);
            }
        }
        #endregion

        #region Методы

        /// <summary>
        /// Возвращает конструктор по умолчанию.
        /// </summary>
        /// <param name="owner">Строка CZG-матрицы.</param>
        public CZGMatrixRowOutputBlock(CZGMatrixRow owner)
            : base(owner)
        {
            OutputBits_Param = CreateCzgParameter<uint>();
        }

        /// <summary>
        /// Оповещает о том, изменилось ли значение пересечения входа и блока.
        /// </summary>
        /// <param name="bitIndex">индекс бита, указывающий на определенный канал блока.</param>
        /// <returns></returns>
        public bool IsBitChanged(int bitIndex)
        {
            if ((bitIndex < 0) || (bitIndex >= 32))
                throw new ArgumentOutOfRangeException("bitIndex", bitIndex, Melrevio.CZGLib.Properties.Resources.CZGMatrixRowOutputBlock_IsBitChanged_Неверное_значение_индекса_бита_);
            // XOR against the committed value gives the bits changed since the last AcceptChanges.
            uint xor = (OutputBits_Param.Value ^ OutputBits_Param.OldValue);
            return ((xor & ((uint)1 << bitIndex)) != 0);
        }

        /// <summary>
        /// Возвращает первоначальное(старое) значение бита канала входа с блоком.
        /// </summary>
        /// <param name="bitIndex">индекс бита, указывающий на определенный канал блока.</param>
        public bool GetOldBit(int bitIndex)
        {
            if ((bitIndex < 0) || (bitIndex >= 32))
                throw new ArgumentOutOfRangeException("bitIndex", bitIndex, Melrevio.CZGLib.Properties.Resources.CZGMatrixRowOutputBlock_IsBitChanged_Неверное_значение_индекса_бита_);
            return ((OutputBits_Param.OldValue & ((uint)1 << bitIndex)) != 0);
        }
        #endregion
    }
    
    /// <summary>
    /// Представляет строку (цепь) матрицы МР, соответствующую определенному входу МР.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class CZGMatrixRow : CZGObject
    {
        readonly CzgChangableObjectDictionary<CZGBlock, CZGMatrixRowOutputBlock> m_OutputBlocks;

        /// <summary>
        /// Возвращает значения строки матрицы для определенного блока.
        /// </summary>
        /// <param name="block">Пересекющийся блок.</param>
        public CZGMatrixRowOutputBlock this[CZGBlock block]
        {
            get
            {
                // Returns null, rather than throwing, for a block that is not in this row.
                return m_OutputBlocks.ContainsKey(block) ? m_OutputBlocks[block] : null;
            }
        }

        /// <summary>
        /// Возвращает значения строки матрицы для определенного блока.
        /// </summary>
        /// <param name="blockAddress">Адрес пересекующегося блока.</param>
        public CZGMatrixRowOutputBlock this[int blockAddress]
        {
            get
            {
                // Returns the first block with that address; null if none, which the save
                // algorithm writes as zero.
                foreach (CZGBlock block in m_OutputBlocks.Keys)
                    if (block.Address == blockAddress)
                        return m_OutputBlocks[block];
                return null;
            }
        }
        #region Методы

        /// <summary>
        /// Представляет конструктор по умолчанию. 
        /// </summary>
        /// <param name="owner">Родитель CZG-матрицы</param>
        public CZGMatrixRow(CZGMatrix owner)
            : base(owner)
        {
            RegisterChildEntities(m_OutputBlocks = new CzgChangableObjectDictionary<CZGBlock, CZGMatrixRowOutputBlock>());
        }

        /// <summary>
        /// Добавляет созданный выходной блок в строку матрицы.
        /// </summary>
        /// <param name="block"></param>
        public void AddOutputBlock(CZGBlock block)
        {
            if (!m_OutputBlocks.ContainsKey(block))
            {
                // Adding is idempotent, so repeated calls from the matrix do not replace existing
                // bits.
                m_OutputBlocks.Add(block, new CZGMatrixRowOutputBlock(this));
            }
        }

        /// <summary>
        /// Удаляет выходной блок из матрицы.
        /// </summary>
        public void DeleteOutputBlock(CZGBlock block)
        {
            if (m_OutputBlocks.ContainsKey(block))
            {
                m_OutputBlocks.Remove(block);
            }
        }

        /// <summary>
        /// Возвращает определенный блок, которому соответствует объект.
        /// </summary>
        /// <param name="matrixRowOutputBlock">Строка вывода, соответствующая определенному выходу матрицы. </param>
        public CZGBlock GetBlockOfMatrixRowOutputBlock(CZGMatrixRowOutputBlock matrixRowOutputBlock)
        {
            foreach (CZGBlock block in m_OutputBlocks.Keys)
                if (this[block] == matrixRowOutputBlock)
                    return block;
            return null;
        }
        #endregion
    }
}
