using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Chains;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Класс, представляющий множество цепей.
    /// </summary>
    [Serializable]
    public class CZGChainList :
                        CzgElementListComponent<CZGChain, CZGConfig>,
                        ICZGChainList
    {
        #region CzgElementListComponent Impl

        public const string _ComponentName = "Chain";

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        #endregion
        
        #region События

        /// <summary>
        /// Происходит после добавления цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGChain>> ChainAdded;

        /// <summary>
        /// Происходит при добавлении цепи.
        /// </summary>
        /// <param name="chain">Цепь.</param>
        protected virtual void OnChainAdded(CZGChain chain)
        {
            if (ChainAdded != null)
                ChainAdded(this, new CzgElementEventArgs<CZGChain>(chain));
        }

        /// <summary>
        /// Происходит при начале удаления цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGChain>> ChainRemoving;

        /// <summary>
        /// Происходит при начале удаления цепи.
        /// </summary>
        /// <param name="chain">Цепь.</param>
        protected virtual void OnChainRemoving(CZGChain chain)
        {
            if (ChainRemoving != null)
                ChainRemoving(this, new CzgElementEventArgs<CZGChain>(chain));
        }

        /// <summary>
        /// Происходит после удаления цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGChain>> ChainRemoved;

        /// <summary>
        /// Происходит после удаления цепи.
        /// </summary>
        /// <param name="chain">Цепь.</param>
        protected virtual void OnChainRemoved(CZGChain chain)
        {
            if (ChainRemoved != null)
                ChainRemoved(this, new CzgElementEventArgs<CZGChain>(chain));
        }

        /// <summary>
        /// Происходит после перемещения цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGChain>> ChainMoved;

        /// <summary>
        /// Происходит после перемещения цепи.
        /// </summary>
        /// <param name="chain">Цепь.</param>
        protected virtual void OnChainMoved(CZGChain chain)
        {
            if (ChainMoved != null)
                ChainMoved(this, new CzgElementEventArgs<CZGChain>(chain));
        }

        /// <summary>
        /// Происходит после изменения входного сигнала измерительного преобразователя цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGChain>> ChainSensorInputChanged;

        /// <summary>
        /// Происходит после изменения входного сигнала измерительного преобразователя цепи.
        /// </summary>
        /// <param name="chain">Цепь, у которой был изменен входной сигнал.</param>
        internal virtual void OnChainSensorInputChanged(CZGChain chain)
        {
            this.RaiseTrigger(ChainSensorInputChangedTrigger, new CzgElementEventArgs<CZGChain>(chain));
            if (ChainSensorInputChanged != null)
                ChainSensorInputChanged(this, new CzgElementEventArgs<CZGChain>(chain));
        }

        /// <summary>
        /// Происходит после изменения признака осциллографирования цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGChain>> ChainOscillographyChanged;

        /// <summary>
        /// Происходит после изменения признака осциллографирования цепи.
        /// </summary>
        /// <param name="chain">Цепь.</param>
        internal void OnChainOscillographyChanged(CZGChain chain)
        {
            if (ChainOscillographyChanged != null)
                ChainOscillographyChanged(this, new CzgElementEventArgs<CZGChain>(chain));
        }

        /// <summary>
        /// Происходит после изменения блока АЦП цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGChain>> RealChainAdcBlockChanged;
        
        /// <summary>
        /// Происходит после изменения блока АЦП реальной цепи.
        /// </summary>
        /// <param name="chain">Реальная цепь.</param>
        internal void OnRealChainAdcBlockChanged(CZGRealChain chain)
        {
            if (RealChainAdcBlockChanged != null)
                RealChainAdcBlockChanged(this, new CzgElementEventArgs<CZGChain>(chain));
        }
        #endregion событи
        /// <summary>
        /// Происходит после изменения входного сигнала измерительного преобразователя цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGChain>> ChainSensorInputChangedTrigger;
        
        #region Методы

        /// <summary>
        /// Создает реальную цепь.
        /// </summary>
        /// <param name="name">Наименование.</param>
        /// <returns>Цепь.</returns>
        public virtual CZGRealChain CreateRealChain(string name)
        {
            return new CZGRealChain(this, name);
        }

        /// <summary>
        /// Создает вычисляемую цепь.
        /// </summary>
        /// <param name="name">Наименование.</param>
        /// <returns>Цепь.</returns>
        public virtual CZGCalculatedChain CreateCalculatedChain(string name)
        {
            return new CZGCalculatedChain(this, name);
        }

        /// <summary>
        /// Создает цепь прореживания.
        /// </summary>
        /// <param name="name">Наименование.</param>
        /// <returns>Цепь.</returns>
        public virtual CZGDecimationChain CreateDecimationChain(string name)
        {
            return new CZGDecimationChain(this, name);
        }

        #endregion

        /// <summary>
        /// Получает количество осциллографируемых цепей.
        /// </summary>
        /// <returns>Количество осциллографируемых цепей.</returns>
        public int OscillographicChainCount
        {
            get { return this.Count(chain => chain.Oscillography); }
        }  

        public CZGChainList(CZGConfig owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Numbers triples of neighbouring Real chains from 1 when their names share a base and end
        /// in "AB","BC","CA" or " A"," B"," C". The scan stops at the first non-Real chain in any
        /// of the three positions checked.
        /// </summary>
        internal void SettleChainsPhaseGroups()
        {
            int phaseGroup = 1;
            int i = 0;
            // Example: "Ua A","Ua B","Ua C","X" give group 1 to the first three; the window then
            // moves on by 3.
            while (i + 2 < Count
                    && GetChain(i).ChainType == CZGChainType.Real
                    && GetChain(i + 1).ChainType == CZGChainType.Real
                    && GetChain(i + 2).ChainType == CZGChainType.Real)
            {
                var chain1 = (CZGRealChain)GetChain(i);
                // A name shorter than two characters matches no triple.
                if (chain1.Name.Length < 2
                    || ((CZGRealChain)GetChain(i + 1)).Name.Length < 2
                    || ((CZGRealChain)GetChain(i + 2)).Name.Length < 2)
                {
                    i++;
                    continue;
                }
                string syllabe1 = chain1.Name.Substring(chain1.Name.Length - 2, 2);
                string chain1base = chain1.Name.Substring(0, chain1.Name.Length - 2).Trim();

                var chain2 = (CZGRealChain)GetChain(i + 1);
                string syllabe2 = chain2.Name.Substring(chain2.Name.Length - 2, 2);
                string chain2base = chain2.Name.Substring(0, chain2.Name.Length - 2).Trim();

                var chain3 = (CZGRealChain)GetChain(i + 2);
                string syllabe3 = chain3.Name.Substring(chain3.Name.Length - 2, 2);
                string chain3base = chain3.Name.Substring(0, chain3.Name.Length - 2).Trim();

                if ((syllabe1 == "AB" && syllabe2 == "BC" && syllabe3 == "CA" && chain1base == chain2base && chain2base == chain3base)
                    || (syllabe1 == " A" && syllabe2 == " B" && syllabe3 == " C" && chain1base == chain2base && chain2base == chain3base))
                {
                    chain1.PhaseGroup = phaseGroup;
                    chain2.PhaseGroup = phaseGroup;
                    chain3.PhaseGroup = phaseGroup;
                    phaseGroup++;
                    i += 3;
                }
                else
                {
                    // When nothing matches, the window slides by one, so a triple may start at any
                    // index. Chains that are never matched keep their previous PhaseGroup.
                    i++;
                }
            }
        }
        
        #region Реализация ICZGChainList
        
        /// <summary>
        /// Добавляет цепь .
        /// </summary>
        /// <param name="chain">Цепь.</param>
        public void AddChain(CZGChain chain)
        {
            // The list is kept in type blocks Real, Calculated, Decimation, so a chain is inserted
            // at the end of its own block and not at the end of the list.
            if (Contains(chain))
                throw new ArgumentException(Resources.CZGChainList_AddChain_Ошибка_добавления_цепи__Цепь_уже_включена_в_конфигурацию_);
            // A duplicate is rejected before insertion, so ChainAdded fires once per chain.
            Insert(GetChainIndexForAdd(chain.ChainType), chain);
            OnChainAdded(chain);
        }

        /// <summary>
        /// Создает и добавляет в конец множества реальную цепь.
        /// </summary>
        /// <param name="name">Наименование.</param>
        /// <returns>Цепь.</returns>
        public CZGRealChain AddRealChain(string name)
        {
            var retVal = CreateRealChain(name);
            AddChain(retVal);

            return retVal;
        }

        /// <summary>
        /// Создает и добавляет в конец множества вычисляемую цепь.
        /// </summary>
        /// <param name="name">Наименование.</param>
        /// <returns>Вычисляемая цепь.</returns>
        public CZGCalculatedChain AddCalculatedChain(string name)
        {
            var retVal = CreateCalculatedChain(name);
            AddChain(retVal);

            return retVal;
        }

        /// <summary>
        /// Создает и добалвяет в конец множества цепь прореживания.
        /// </summary>
        /// <param name="name">Наименование.</param>
        /// <returns>Цепь прореживания.</returns>
        public CZGDecimationChain AddDecimationChain(string name)
        {
            var retVal = CreateDecimationChain(name);
            AddChain(retVal);

            return retVal;
        }

        /// <summary>
        /// Получает цепь по индексу.
        /// </summary>
        /// <param name="chainIndex">Индекс в коллекции.</param>
        /// <returns>Цепь, <b>null</b> - при отсутсвии цепи с заданным индексом.</returns>
        public CZGChain GetChain(int chainIndex)
        {
            return this[chainIndex];
        }

        /// <summary>
        /// Удаляет цепь из множества.
        /// </summary>
        /// <param name="chain">Цепь.</param>
        /// <returns><b>true</b> - если элемент был встречен в коллекции и был затем удален, иначе <b>false</b>.</returns>
        public bool RemoveChain(CZGChain chain)
        {
            if (!Contains(chain))
                return false;
            // ChainRemoving fires while the chain is still in the list, ChainRemoved fires after
            // it is gone.
            OnChainRemoving(chain);
            bool retVal = Remove(chain);
            OnChainRemoved(chain);
            return retVal;
        }

        /// <summary>
        /// Удаляет из коллекции цепь с заданным номером.
        /// </summary>
        /// <param name="index">Индекс удаляемой цепи.</param>
        public void RemoveChainAt(int index)
        {
            // Unlike RemoveChain, this raises no ChainRemoving or ChainRemoved events.
            if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");
            Remove(this[index]);
        }

        /// <summary>
        /// Перемещает цепь в заданную позицию.
        /// </summary>
        /// <param name="chain">Перемещаемая цепь.</param>
        /// <param name="index">Число позиций-1, на которые перемещается цепь (число с <b>0</b> по <b>count-1</b>), где <b>count</b> - число цепей в множестве).</param>
        public void MoveTo(CZGChain chain, int index)
        {
            // A chain may move only to a slot that holds a chain of its own type, so the type
            // blocks stay in order.
            if (!Contains(chain)) throw new ArgumentException(Resources.CZGChainList_MoveTo_The_chain_not_exists_in_the_Chain_List_, "chain");
            if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");
            if (chain.ChainType != this[index].ChainType)
                throw new ArgumentException(Resources.CZGChainList_MoveTo_Нарушение_порядка_типов_цепей_);
            // Moving a chain to its current slot raises no event.
            if (chain.Index != index)
            {
                MoveTo(index, chain);
                OnChainMoved(chain);
            }
        }

        /// <summary>
        /// Получает множество используемых блоков АЦП.
        /// </summary>
        /// <returns>Коллекция интдексов используемых в конфигурации блоков АЦП.</returns>
        public IList<CZGADCBlockIndex> GetUsedAdcBlocks()
        {
            // Only ADC blocks 1 and 2 are counted; the search stops once both have been found.
            var retVal = new List<CZGADCBlockIndex>();
            foreach (CZGRealChain chain in this.OfType<CZGRealChain>())
            {
                if (chain.ADCBlock == 1
                    || chain.ADCBlock == 2)
                {
                    if(!retVal.Contains((CZGADCBlockIndex)chain.ADCBlock))
                        retVal.Add((CZGADCBlockIndex)chain.ADCBlock);
                }
            
                if (retVal.Count == 2) break;
            }
            return retVal.AsReadOnly();
        }

        /// <summary>
        /// Упорядочивает реальные цепи по их номерам.
        /// </summary>
        public void SortRealChains()
        {
            IList<CZGRealChain> sortedRealChains = RealChainsByAdcSorter.Sort(this.OfType<CZGRealChain>());
            for (int i = 0; i < sortedRealChains.Count; i++)
                if (this[i] != sortedRealChains[i]) MoveTo(sortedRealChains[i], i);
        }

        /// <summary>
        /// Проверяет, упорядочены ли реальные цепи. 
        /// </summary>
        /// <returns><b>true</b> - если реальные цепи упорядочены, <b>false</b> - если не упорядочены.</returns>
        public bool IsRealChainsSorted()
        {
            IEnumerable<CZGRealChain> oldRealChains = this.OfType<CZGRealChain>();
            IList<CZGRealChain> newRealChains = RealChainsByAdcSorter.Sort(this.OfType<CZGRealChain>());
            // OfType is evaluated lazily, so this compares the current order against the sorted
            // order.
            return oldRealChains.SequenceEqual(newRealChains);
        }

        #endregion

        #region Вспомогательные методы
        
        private int GetLastIndexOfType(CZGChainType chainType)
        {
            for (int i = Count - 1; i >= 0; i--)
                if (GetChain(i).ChainType == chainType) return i;
            return -1;
        }


        /// <summary>
        /// An empty block takes the slot just after the previous type's block. Example: Real at
        /// 0..2 and no Calculated chains, so a new Decimation chain goes to index 3.
        /// </summary>
        private int GetChainIndexForAdd(CZGChainType chainType)
        {
            switch (chainType)
            {
                case CZGChainType.Real:
                    // With no Real chains, a Real chain goes to index 0.
                    return GetLastIndexOfType(CZGChainType.Real) != -1 ? GetLastIndexOfType(CZGChainType.Real) + 1 : 0;
                case CZGChainType.Calculated:
                    return GetLastIndexOfType(CZGChainType.Calculated) != -1 ? GetLastIndexOfType(CZGChainType.Calculated) + 1 : GetChainIndexForAdd(CZGChainType.Real);
                case CZGChainType.Decimation:
                    return GetLastIndexOfType(CZGChainType.Decimation) != -1 ? GetLastIndexOfType(CZGChainType.Decimation) + 1 : GetChainIndexForAdd(CZGChainType.Calculated);
                default:
                    throw new ArgumentException("Error Chain Type");
            }
        }

        
        #endregion Вспомогательные методы

        #region Реализация интерфейса ICZGChainList

        ICzgChain ICZGChainList.this[int index]
        {
            get { return this[index]; }
        }

        IEnumerable<ICzgChain> ICZGChainList.Items
        {
            get { return this; }
        }

        #endregion Реализация интерфейса ICZGChainList
    }
}
