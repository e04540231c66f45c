/*
 * Models one hardware block of a configuration as a set of stored parameters (LZG block
 * description, address, recept block number, cassette slot and cassette) over a list of circuits.
 * The circuits fall into four groups of eight, and each group is classified by its first circuit.
 * The 32-bit masks map bit i to circuit i, and only output circuits take part. Recept circuits are
 * selected once at construction, from type, position in the group and LZG block name. Name,
 * address and recept-number changes are forwarded to the owning CZGBlockList so it can rebuild its
 * flat circuit lists and raise events.
 */
namespace Melrevio.CZGLib.CZG.Blocks
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Melrevio.CZGLib.CZGConceptModel.Blocks;
    using Melrevio.CZGLib.LZG;
    using Melrevio.CZGLib.Properties;

    [Serializable]
    public class CZGBlock : CZGElement<CZGBlockList>, ICzgDigitalBlock
    {
        /// <summary>
        /// Created once in the constructor and registered as child entities. It is exposed
        /// read-only through Circuits and the ICzgDigitalBlock members.
        /// </summary>
        private CZGBlockCircuitList m_Circuits;

        /// <summary>
        /// The order matters. The parameters are created before the circuits. ReceptCircuits is
        /// computed only after the circuit list exists and LZGBlock is set. CorrentCircuitsNames
        /// runs after Name is set. AcceptChanges comes last, after every value above is in place.
        /// Cassette starts at 1.
        /// </summary>
        public CZGBlock(CZGBlockList owner, LZGBlock lzgBlock, string blockName, int blockAddress)
            : base(owner)
        {
            this.LZGBlock_Param = this.CreateCzgParameter(lzgBlock);
            this.Address_Param = this.CreateCzgParameter(blockAddress);
            this.ReceptBlockNumber_Param = this.CreateCzgParameter<int>();
            this.PositionInCassette_Param = this.CreateCzgParameter<int>();
            this.Cassette_Param = this.CreateCzgParameter(1);
            this.RegisterChildEntities(this.m_Circuits = new CZGBlockCircuitList(this, lzgBlock));
            this.Name = blockName;
            // Fixed for the lifetime of the block. Later changes to LZGBlock do not recompute it.
            this.ReceptCircuits = this.GetReceptCircuits().ToList().AsReadOnly();
            this.CorrentCircuitsNames();
            this.AcceptChanges();
        }

        #region Parameters

        public ICzgParameter<LZGBlock> LZGBlock_Param { get; private set; }

        public ICzgParameter<int> Address_Param { get; private set; }

        public ICzgParameter<int> ReceptBlockNumber_Param { get; private set; }

        public ICzgParameter<int> PositionInCassette_Param { get; private set; }

        public ICzgParameter<int> Cassette_Param { get; private set; }

        #endregion

        public LZGBlock LZGBlock
        {
            get { return this.GetCzgParameterValue(this.LZGBlock_Param); }
            set { this.SetCzgParameterValue(this.LZGBlock_Param, value); }
        }

        /// <summary>
        /// The owner is notified only on a real change, because the owner's output-circuit order
        /// depends on block addresses.
        /// </summary>
        public int Address
        {
            get { return this.GetCzgParameterValue(this.Address_Param); }
            set
            {
                if (value != this.Address_Param.Value)
                {
                    this.SetCzgParameterValue(this.Address_Param, value);
                    this.OnAddressChanged();
                }
            }
        }

        /// <summary>
        /// Номер рецептного блока
        /// </summary>
        public int ReceptBlockNumber
        {
            get { return this.GetCzgParameterValue(this.ReceptBlockNumber_Param); }
            // A change renames the service circuits, through CorrentCircuitsNames. It also lets
            // the owner move any other block that already has this number.
            set
            {
                if (this.ReceptBlockNumber_Param.Value != value)
                {
                    this.SetCzgParameterValue(this.ReceptBlockNumber_Param, value);
                    this.OnReceptBlockNumberChanged();
                }
            }
        }

        public int PositionInCassette
        {
            get { return this.GetCzgParameterValue(this.PositionInCassette_Param); }
            set { this.SetCzgParameterValue(this.PositionInCassette_Param, value); }
        }

        /// <summary>
        /// Кассета 1 или 2
        /// </summary>
        public int Cassette { get { return this.GetCzgParameterValue(this.Cassette_Param); } set { this.SetCzgParameterValue(this.Cassette_Param, value); } }

        public CZGBlockCircuitList Circuits { get { return this.m_Circuits; } }

        /// <summary>
        /// Bit i is circuit i, and the loop reads indexes 0–31, so the circuit list must hold at
        /// least 32 entries. Non-output circuits contribute 0 bits and are left unchanged by the
        /// setter. Example: outputs at 0 and 3 enabled → 0x9.
        /// </summary>
        public uint OutputEnableMask
        {
            get
            {
                var outputEnableMask = 0u;
                for (var i = 0; i < 32; i++)
                {
                    var ic = this.m_Circuits[i] as CZGOutputBlockCircuit;
                    if (ic != null && ic.OutputEnabled)
                    {
                        outputEnableMask |= (1u << i);
                    }
                }
                return outputEnableMask;
            }
            set
            {
                for (var i = 0; i < 32; i++)
                {
                    var ic = this.m_Circuits[i] as CZGOutputBlockCircuit;
                    if (ic != null)
                        ic.OutputEnabled = ((value & (1u << i)) != 0);
                }
            }
        }

        /// <summary>
        /// Follows the same bit-to-circuit mapping as OutputEnableMask, but for the OutputFix flag.
        /// </summary>
        public uint OutputFixMask
        {
            get
            {
                var outputFixMask = 0u;
                for (var i = 0; i < 32; i++)
                {
                    var ic = this.m_Circuits[i] as CZGOutputBlockCircuit;
                    if (ic != null && ic.OutputFix)
                    {
                        outputFixMask |= (1u << i);
                    }
                }
                return outputFixMask;
            }
            set
            {
                for (var i = 0; i < 32; i++)
                {
                    var ic = this.m_Circuits[i] as CZGOutputBlockCircuit;
                    if (ic != null)
                    {
                        ic.OutputFix = ((value & (1u << i)) != 0);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same bit-to-circuit mapping as OutputEnableMask, but for the Relay flag.
        /// </summary>
        public uint RelayMask
        {
            get
            {
                var relayMask = 0u;
                for (var i = 0; i < 32; i++)
                {
                    var ic = this.m_Circuits[i] as CZGOutputBlockCircuit;
                    if (ic != null && ic.Relay)
                    {
                        relayMask |= (1u << i);
                    }
                }
                return relayMask;
            }
            set
            {
                for (var i = 0; i < 32; i++)
                {
                    var ic = this.m_Circuits[i] as CZGOutputBlockCircuit;
                    if (ic != null)
                    {
                        ic.Relay = ((value & (1 << i)) != 0);
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает значение, показывающее является ли BlockType = Recept или Exit
        /// </summary>		
        public bool IsDigitalBlock
        {
            get
            {
                // True as soon as any of the four eight-circuit groups of the LZG block has a type
                // other than None.
                for (var index = 0; index < 4; index++)
                    if (LZGBlock.GetBlock8Type(index) != Block8Type.None)
                        return true;

                return false;
            }
        }

        public bool IsVirtualBlock { get { return this.ContainsCircuitsOfType(Block8Type.Virtual); } }

        /// <summary>
        /// Each group of eight counts as a whole, by the direction of its first circuit (indexes 0,
        /// 8, 16, 24). Example: groups 0 and 2 are output → 16.
        /// </summary>
        public int OutputCircuitCount
        {
            get
            {
                var totalCount = 0;
                for (var i = 0; i < 4; i++)
                {
                    if (Circuits[i << 3].Direction == BlockCircuitDirection.Output)
                        totalCount += 8;
                }
                return totalCount;
            }
        }

        public int ReceptCircuitCount { get { return this.ReceptCircuits.Count; } }

        public ReadOnlyCollection<CZGReceptCircuit> ReceptCircuits { get; private set; }

        #region ServiceReceptCircuitsNames

        /// <summary>
        /// Service names for circuits 0–4, in the same order in all three languages.
        /// CorrentCircuitsNames picks the array by configuration language.
        /// </summary>
        private string[] ServiceReceptCircuitsNames_ru = new[]
        {
            Resources.CZGBlock_ServiceReceptCircuitsNames_ru_Готовность,
            Resources.CZGBlock_ServiceReceptCircuitsNames_ru_Работа,
            Resources.CZGBlock_ServiceReceptCircuitsNames_ru_Вывод,
            Resources.CZGBlock_ServiceReceptCircuitsNames_ru_Вызов,
            Resources.CZGBlock_ServiceReceptCircuitsNames_ru_Сброс,
        };

        private string[] ServiceReceptCircuitsNames_en = new[]
        {
            Resources.CZGBlock_ServiceReceptCircuitsNames_en_Ready,
            Resources.CZGBlock_ServiceReceptCircuitsNames_en_Work,
            Resources.CZGBlock_ServiceReceptCircuitsNames_en_Out_of_work,
            Resources.CZGBlock_ServiceReceptCircuitsNames_en_Indication,
            Resources.CZGBlock_ServiceReceptCircuitsNames_en_Reset,
        };

        private string[] ServiceReceptCircuitsNames_es = new[]
        {
            Resources.CZGBlock_ServiceReceptCircuitsNames_es_Ready,
            Resources.CZGBlock_ServiceReceptCircuitsNames_es_Work,
            Resources.CZGBlock_ServiceReceptCircuitsNames_es_Out_of_work,
            Resources.CZGBlock_ServiceReceptCircuitsNames_es_Indication,
            Resources.CZGBlock_ServiceReceptCircuitsNames_es_Reset,
        };
        #endregion

        /// <summary>
        /// A circuit counts as ordinary only if it is of Recept type and is not the last circuit
        /// (index % 8 == 7) of its group. Two LZG block names, compared ordinally with resource
        /// strings, get fixed index ranges. Every other block excludes indexes 0–4, the service
        /// circuits. Example: all four groups recept on a default block → 5, 6, 8–14, 16–22, 24–30,
        /// which is 23 circuits.
        /// </summary>
        private bool IsOrdinalReceptCircuit(int circuitIndex)
        {
            var circuit = this.Circuits[circuitIndex];
            if (circuit.CircuitType != Block8Type.Recept)
                // Не рецептная цепь
                return false;

            if (circuitIndex % 8 == 7)
                // Последняя цепь в блоке8
                return false;

            if (String.CompareOrdinal(this.LZGBlock.Name, Resources.CZGBlock_IsOrdinalReceptCircuit_ЭI2180) == 0)
            {
                return circuitIndex >= 8 && circuitIndex <= 13;

            }

            if (String.CompareOrdinal(this.LZGBlock.Name, Resources.CZGBlock_IsOrdinalReceptCircuit_ЭI2230) == 0)
            {
                return circuitIndex >= 5 && circuitIndex <= 11;
            }


            return circuitIndex >= 5;
        }

        private IEnumerable<CZGReceptCircuit> GetReceptCircuits()
        {
            // The cast requires every circuit that passes the filter to be a CZGReceptCircuit.
            var circuits = Enumerable.Range(0, 32)
                .Where(i => IsOrdinalReceptCircuit(i))
                .Select(i => (CZGReceptCircuit)Circuits[i]);

            // For one LZG block name the order is reversed, so recept index 0 is the
            // highest-numbered circuit.
            if (String.CompareOrdinal(this.LZGBlock.Name, Resources.CZGBlock_GetReceptCircuits_ЭI1940) == 0)
            {
                return circuits.Reverse();
            }

            return circuits;
        }

        /// <summary>
        /// Only the first circuit of each group is inspected, matching how OutputCircuitCount
        /// classifies groups.
        /// </summary>
        public bool ContainsCircuitsOfType(Block8Type circuitType)
        {
            for (var index = 0; index < 4; index++)
            {
                // Достаточно проверить только первую цепь в блоке из 8-ми.
                if (this.m_Circuits[index << 3].CircuitType == circuitType)
                    return true;
            }

            return false;
        }

        public CZGReceptCircuit GetReceptCircuit(int receptCircuitIndex)
        {
            // Only the upper bound is checked here. A negative index is left to the
            // ReadOnlyCollection indexer, which throws ArgumentOutOfRangeException.
            if (receptCircuitIndex >= this.ReceptCircuitCount)
                throw new ArgumentOutOfRangeException("receptCircuitIndex");

            return this.ReceptCircuits[receptCircuitIndex];
        }

        /// <summary>
        /// The index counts output circuits only, in circuit order across all groups. Example:
        /// groups 1 and 3 are output → index 8 is circuit 24.
        /// </summary>
        public CZGOutputBlockCircuit GetOutputCircuit(int index)
        {
            if (index >= this.OutputCircuitCount)
                throw new ArgumentOutOfRangeException("index");

            var currentIndex = 0;
            foreach (CZGBlockCircuit c in this.Circuits)
            {
                if (c.Direction == BlockCircuitDirection.Output)
                {
                    if (currentIndex == index)
                        return (CZGOutputBlockCircuit)c;

                    currentIndex++;
                }
            }

            return null;
        }

        /// <summary>
        /// Acts only when the first group is Recept. Recept block number 1 gets the localized
        /// service names on circuits 0–4, and any other number clears them. Without an owner chain
        /// the language defaults to Russian. English selects English, and every other language
        /// selects the Spanish array.
        /// </summary>
        public void CorrentCircuitsNames()
        {
            if (this.LZGBlock.GetBlock8Type(0) == Block8Type.Recept)
            {
                if (this.ReceptBlockNumber == 1)
                {
                    var language = CzgConfigLanguage.Russian;
                    if ((this.Owner != null) && (this.Owner.Owner != null))
                        language = this.Owner.Owner.ConfigLanguage;
                    var serviceNames = language == CzgConfigLanguage.Russian ? this.ServiceReceptCircuitsNames_ru : language == CzgConfigLanguage.English ? this.ServiceReceptCircuitsNames_en : this.ServiceReceptCircuitsNames_es;

                    for (var i = 0; i < 5; i++)
                        // Цепи готовности, работы, вывода, вызова, сброса
                        this.Circuits[i].Name = serviceNames[i];
                }
                else
                {
                    for (var i = 0; i < 5; i++)
                        // Цепи готовности, работы, вывода, вызова, сброса
                        this.Circuits[i].Name = string.Empty;
                }
                // Clears the name of the last circuit of every recept group. Example: i = 2 → ((3)
                // << 3) − 1 = 23.
                for (var i = 0; i < 4; i++)
                {
                    if (this.LZGBlock.GetBlock8Type(i) == Block8Type.Recept)
                    {
                        // Седьмая цепь
                        this.Circuits[((i + 1) << 3) - 1].Name = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Находит рецептную цепь в блоке
        /// </summary>
        /// <param name="receptCircuit">Рецептная цепь внутри текущего логического блока</param>
        /// <returns>Индекс рецептной цепи внутри блока</returns>
        public int IndexOfReceptCircuit(CZGReceptCircuit receptCircuit)
        {
            if (receptCircuit == null)
                throw new ArgumentNullException("receptCircuit");

            // Compares with ==, so the index is the circuit's position in ReceptCircuits, not its
            // position in Circuits.
            for (var i = 0; i < this.ReceptCircuitCount; i++)
                if (this.GetReceptCircuit(i) == receptCircuit)
                    return i;

            return -1;
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Forwards to the owning list so it can raise BlockNameChanged.
        /// </summary>
        protected override void OnNameChanged()
        {
            base.OnNameChanged();

            if (this.Owner != null)
                this.Owner.OnBlockNameChanged(this);
        }

        protected virtual void OnAddressChanged()
        {
            if (Owner != null)
                Owner.OnBlockAddressChanged(this);
        }

        /// <summary>
        /// Circuit names are refreshed before the owner resolves duplicate numbers and rebuilds its
        /// recept list.
        /// </summary>
        protected virtual void OnReceptBlockNumberChanged()
        {
            this.CorrentCircuitsNames();

            if (this.Owner != null)
                this.Owner.OnReceptBlockNumberChanged(this);
        }

        #region ICzgDigitalBlock Members

        public int CircuitCount { get { return this.m_Circuits.Count; } }

        /// <summary>
        /// Unlike GetReceptCircuit, both bounds are checked here.
        /// </summary>
        public ICzgBlockCircuit GetCircuit(int index)
        {
            if (index < 0 || index >= this.m_Circuits.Count)
                throw new ArgumentOutOfRangeException("index");
            return this.m_Circuits[index];
        }

        public string LzgName { get { return this.LZGBlock.Name; } }

        IEnumerable<ICzgBlockCircuit> ICzgDigitalBlock.Circuits { get { return this.m_Circuits.Cast<ICzgBlockCircuit>(); } }

        #endregion
    }
}
