/*
 * Manages the child measuring blocks of a wave fault calculation block, using the CzgConfig2
 * passed to the constructor for its chain list, block list and interfaces. Adding, replacing,
 * removing and clearing children also keeps each chain's SensorOutput link consistent. Replacement
 * relinks the affected chains to the new block; removal sets them to null. New blocks take the
 * first free bus address from 1 to 24 and the first free numbered name. UpdateReceptCircuits names
 * the circuits of the linked InputBlock and OutputBlock for the configured wave fault lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Blocks {
    [Serializable]
    public class CzgWaveFaultCalcBlock : CzgBlock2<LzgWaveFaultCalcBlock> {
        private readonly CzgChildObjectList<CzgWaveFaultIzmerBlock> Blocks_Param;
        /// <summary>
        /// Each read builds a new list, so changing the returned list does not change the children.
        /// All changes go through Blocks_Param.
        /// </summary>
        public List<CzgWaveFaultIzmerBlock> Blocks => Blocks_Param.ToList();
        private CzgConfig2 CzgConfig;
        public CzgDigitalInputsBlock InputBlock;
        public CzgDigitalOutputsBlock OutputBlock;

        public CzgWaveFaultCalcBlock(LzgWaveFaultCalcBlock lzgBlock, CzgConfig2 conf) : base(lzgBlock)
        {
            // The child list is registered with the base object. The config is kept because every
            // method below reads its chain list, block list or interfaces.
            RegisterChildEntities(Blocks_Param = new CzgChildObjectList<CzgWaveFaultIzmerBlock>(this));
            CzgConfig = conf;
        }

        public IEnumerable<CZGInterface> SupportedInterfaces()
        {
            // Enabled interfaces come first, then the wave fault location interfaces. This order
            // decides which mask bit belongs to each item.
            var b = (CzgConfig.InterfaceList.EnabledInterfaces.Concat(CzgConfig.WaveFaultLocationParameters.InterfaceList)).ToList();
            var index = 0;
            // Each item's position in the list picks its bit, so bit n of InterfacesMask
            // selects the nth interface, e.g. a mask of 5 selects items 0 and 2. An empty list or
            // a missing LzgBlock yields nothing.
            var enumerable = b.Any() && LzgBlock != null ? b.Where((item, i) => (LzgBlock.InterfacesMask & (1 << (index + i))) != 0) : Enumerable.Empty<CZGInterface>();
            return enumerable;
        }

        /// <summary>
        /// A null sensor gives null and adds nothing. The block is added before its name and
        /// address are chosen. Its Owner is the config's block list, not this block.
        /// </summary>
        public CzgWaveFaultIzmerBlock AddWaveIzmerBlock(LzgSensor2 lzgBlock)
        {
            if (lzgBlock == null) return null;

            var block = new CzgWaveFaultIzmerBlock(lzgBlock, CzgConfig);
            Blocks_Param.Add(block);
            block.Name = GetFirstFreeNameInCassette();
            block.Owner = CzgConfig.BlockList;
            block.BlockAddress = GetFirstFreeAddressesInCassette();
            return block;
        }

        /// <summary>
        /// The old block is removed first, while its reference is kept to find the chains. Only
        /// Real chains fed by its outputs are collected. The new block takes the same position and
        /// the old name, gets a fresh address, and those chains are pointed at its first output.
        /// </summary>
        public void ChangeWaveIzmerBlock(int index, LzgSensor2 lzgBlock)
        {
            var oldBlock = Blocks[index];
            var oldName = oldBlock.Name;
            Blocks_Param.Remove(oldBlock);
            var chainsIndex = CzgConfig.ChainList.Where(chain => chain.ChainGroup.ChainType == CzgChainType2.Real && oldBlock.Outputs.Contains(chain.SensorOutput)).Select(ch => ch.Index).ToArray();
            var block = new CzgWaveFaultIzmerBlock(lzgBlock, CzgConfig);
            Blocks_Param.Insert(index, block);
            block.Name = oldName;
            block.Owner = CzgConfig.BlockList;
            block.BlockAddress = GetFirstFreeAddressesInCassette();
            chainsIndex.Each(ind=> CzgConfig.ChainList[ind].SensorOutput = block.Outputs.FirstOrDefault());
        }

        /// <summary>
        /// Chains of any type fed by this block are unlinked before it is removed. An index outside
        /// Blocks throws from the list indexer.
        /// </summary>
        public void RemoveWaveBlock(int index)
        {
            var block = Blocks[index];
            CzgConfig.ChainList.Where(ch => ch.SensorOutput != null && ch.SensorOutput.Sensor == block).ToList().ForEach(x => x.SensorOutput = null);
            Blocks_Param.Remove(block);
        }

        /// <summary>
        /// Возвращает первый свободный адрес присоединения в данной кассете
        /// </summary>
        public int GetFirstFreeAddressesInCassette()
        {
            // Addresses used by blocks in this cassette and by all wave measuring blocks count as
            // taken. For example, taken {1, 2, 4} gives 3. When all 24 are taken, FirstOrDefault
            // returns 0.
            var a = CzgConfig.BlockList.Where(block => block.Cassette == Cassette).Concat(CzgConfig.BlockList.WaveFaultIzmerBlocks).Select(block => block.BlockAddress).OrderBy(a1 => a1).ToList();
            return Enumerable.Range(1, 24).Except(a).FirstOrDefault();
        }

        /// <summary>
        /// Возвращает первое свободное имя сенсора во всем КЗГ
        /// </summary>
        public string GetFirstFreeNameInCassette()
        {
            // This picks the smallest n from 1 whose formatted name is not among the trimmed names
            // of all wave measuring blocks, so gaps are reused. For example, names for 1 and 3
            // taken gives 2.
            var names = CzgConfig.BlockList.WaveFaultIzmerBlocks.Select(x => x.Name.Trim()).ToList();
            var num = Enumerable.Range(1, int.MaxValue).First(item => names.All(i => i != String.Format(Resources.IName, item)));
            return String.Format(Resources.IName, num);
        }

        /// <summary>
        /// All child addresses are zeroed first so their old values stop counting as taken. Each
        /// child then takes the next free address in turn, and the bus change is announced once.
        /// </summary>
        public void RecalculateBlockAddressForWaveIzmerBlocks()
        {
            if (Blocks.IsEmpty()) return;
            Blocks.Each(izmer => izmer.SetCzgParameterValue(izmer.BlockAddress_Param, 0));
            Blocks.Each(izmer => izmer.SetCzgParameterValue(izmer.BlockAddress_Param, GetFirstFreeAddressesInCassette()));
            OnAddressInTheBusChanged();
        }

        /// <summary>
        /// Chains fed by any child are unlinked first. The removal loop runs over the Blocks
        /// snapshot, so removing from Blocks_Param does not disturb the iteration.
        /// </summary>
        public void Clear()
        {
            if (Blocks.Any())
                CzgConfig.ChainList.Where(ch => ch.SensorOutput != null && ch.SensorOutput.Sensor.In(Blocks)).ToList().ForEach(x => x.SensorOutput = null);

            Blocks.ForEach(block => Blocks_Param.Remove(block));
        }

        public void UpdateReceptCircuits(bool isClearCircuitsCommand = false)
        {
            if (InputBlock != null && OutputBlock != null && InputBlock.Circuits.Count >= InputBlock.LzgBlock.CircuitsCount &&
                OutputBlock.Circuits.Count >= OutputBlock.LzgBlock.CircuitsCount)
            {
                var config = OwnerHelper.GetOwner<CzgConfig2>(InputBlock.Owner);
                int lineCount = Math.Min(config.WaveFaultLocationParameters.ParametersLines.Count, Features.MaxParametersLineForWaveFault);
                if (isClearCircuitsCommand)
                {
                    InputBlock.Circuits.ToList().Where(k => k.GroupIndex > 2 * lineCount + 1).Each(c => c.Name = string.Empty);
                    OutputBlock.Circuits.ToList().Where(k => k.GroupIndex > 2 * lineCount + 1).Each(c => c.Name = string.Empty);
                }
                else
                {
                    List<string> inputNames = config.LZGConfig.WaveFaultDiscreteInputsSignals.Select(x => x.Data).ToList();
                    List<string> outputNames = config.LZGConfig.WaveFaultDiscreteOutputsSignals.Select(x => x.Data).ToList();
                    if (!inputNames.Any() || !outputNames.Any()) return;
                    InputBlock.Circuits[0].Name = inputNames.First();
                    OutputBlock.Circuits[0].Name = outputNames.First();
                    for (int i = 1; i <= lineCount; i++)
                    {
                        InputBlock.Circuits[2 * i - 1].Name = string.Format("{0} {1}", inputNames[1], i);
                        InputBlock.Circuits[2 * i].Name = string.Format("{0} {1}", inputNames[2], i);
                        OutputBlock.Circuits[2 * i - 1].Name = string.Format("{0} {1}", outputNames[1], i);
                        OutputBlock.Circuits[2 * i].Name = string.Format("{0} {1}", outputNames[2], i);
                    }
                }
            }
        }
    }
}
