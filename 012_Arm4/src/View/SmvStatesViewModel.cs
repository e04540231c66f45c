/*
 * Builds a flat list of per-bit SV state signals from the loaded configuration and refreshes their
 * values from the SV states memory block on each timer tick. OnUpdate picks one of three bit
 * layouts by device series and version. It walks the SV blocks and the state descriptions in the
 * LZG configuration, giving each shown signal a running bit index into that block and a group
 * label built from the sensor chains tied to its ASDU input. OnUpdateTimer reads the block once
 * and lets each signal pick out its own bit. OnUpdate has to run first, since Signals stays null
 * until then.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Telerik.Windows.Controls;
using Melrevio.Base;


namespace Arm4.View
{
    class SmvBlockStatesViewModel : PageViewModel
    {
        /// <summary>
        /// Replaced by a new list on each OnUpdate; every bit index inside refers to the SV states
        /// memory block.
        /// </summary>
        public List<SmvBlockStateViewModel> Signals { get; private set; }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Signals = new List<SmvBlockStateViewModel>();
            bool complexBlocks = config.IsCpSvVersion();
            if (config.CzgVersion.IsSeries300())
            {
                // Only the first CPU SV block found is used.
                var svblocks = config.BlockList.GetBlocksOfType(LzgBlockType2.BlockCpuSv).Where(block => block is CzgCpuSvBlock).Cast<CzgCpuSvBlock>();
                var cpuSvBlock = svblocks.FirstOrDefault();
                if (cpuSvBlock != null)
                {
                    var smvBlockStatesList = config.LZGConfig.CpuSvStatesList;
                    var names = cpuSvBlock.GetDataSetNames();
                    // Counts every state, shown or hidden, so hidden states still take up their
                    // bit.
                    int bitIndex = 0;

                    // Type 1 entries are per-ASDU states, and the same set repeats for each ASDU
                    // of the block.
                    var chains = smvBlockStatesList.Where(s => s.Type == 1).ToArray();
                    for (var i = 0; i < cpuSvBlock.ASDUs.Count; i++)
                    {
                        foreach (Melrevio.CZGLib.LZG2.LzgCpuSvStates asduState in chains)
                        {
                            // Skipping still advances bitIndex so that later bits keep their
                            // positions.
                            if (!asduState.ShowInArm)
                            {
                                bitIndex += 1;
                                continue;
                            }
                            string group;
                            if (asduState.Group == 1)
                                group = Resources.General;
                            else
                            {
                                // Looks for real chains whose SV sensor output sits on this ASDU
                                // at input index Group - 2.
                                var chs2 = config.ChainList.OfType<CzgRealChain2>().Where(c => c.SensorOutput is CzgSvSensorOutput && ((CzgSvSensorOutput)c.SensorOutput).ASDU == cpuSvBlock.ASDUs[i]
                                                                                    && (((CzgSvSensorOutput)c.SensorOutput).Index == asduState.Group - 2)).ToList();
                                // Example: Group 3 gives "Inn2" and looks for input index 1, and
                                // Group 7 gives "Unn2" and looks for index 5; any matching chain
                                // names follow after a colon.
                                group =(asduState.Group <= 5 ? "Inn" + (asduState.Group - 1) :  "Unn" + (asduState.Group - 5)) + (chs2.Any() ? ": " + string.Join(",", chs2.Select(c => c.FullName)) : string.Empty);
                            }
                            // The ASDU data set name becomes the signal's Group and the computed
                            // label its SubGroup, following the constructor's parameter order.
                            Signals.Add(new SmvBlockStateViewModel(cpuSvBlock, bitIndex, names[i], asduState.DataName, asduState.Name, group));
                            bitIndex += 1;
                        }
                        // общие сигналы 32 слова
                        bitIndex += 32 - chains.Count(s => s.Group == 1);
                    }
                }
            }
            else if (complexBlocks)
            {
                // All SV blocks share one running bitIndex, so their bits follow one another in
                // the same memory block.
                CzgSvBlock[] svblocks = config.BlockList.GetBlocksOfType(LzgBlockType2.BlockSv).Cast<CzgSvBlock>().ToArray();
                // Starts one word in, so the first WordBitsCount bits are not mapped to signals
                // here.
                int bitIndex = Melrevio.CZGLib.Features.WordBitsCount;
                foreach (CzgSvBlock svblock in svblocks)
                {
                    // Counts chains found in this block; the unused sensor-output words are
                    // skipped after the block.
                    int realChainsCount = 0;

                    // The first SmvBlocksStatesGeneralCount entries are the general ASDU states,
                    // and entries 9 and 10 are the two per-chain states.
                    var chains = config.LZGConfig.SmvBlockStatesList.Where(s => s.Type == 1).ToArray();
                    foreach (CzgSvBlockASDU asdu in svblock.ASDUsOwners)
                    {
                        // An ASDU whose ChainsUseSensorMask is zero contributes no bits at all.
                        if (asdu.ChainsUseSensorMask == 0)
                            continue;

                        for (int i = 0; i < CzgFeaturesSv.SmvBlocksStatesGeneralCount; i++)
                            Signals.Add(new SmvBlockStateViewModel(svblock, bitIndex++, asdu.NameOfAsdu, chains[i].DataName,
                                chains[i].Name, Resources.General));

                        foreach (CzgSvSensorOutput sensorOutput in asdu.SensorOutputs)
                        {
                            // Finds the chain wired to this exact sensor output; an output with no
                            // chain takes no bits.
                            var chain =
                                config.ChainList.OfType<CzgRealChain2>().FirstOrDefault(c =>
                                {
                                    var output = c.SensorOutput as CzgSvSensorOutput;
                                    return output != null && output == sensorOutput;
                                });
                            if (chain == null)
                                continue;

                            Signals.Add(new SmvBlockStateViewModel(svblock, bitIndex++, asdu.NameOfAsdu, chains[9].DataName,
                                chains[9].Name,
                                chain.FullName));
                            Signals.Add(new SmvBlockStateViewModel(svblock, bitIndex++, asdu.NameOfAsdu, chains[10].DataName,
                                chains[10].Name,
                                chain.FullName));
                            realChainsCount++;
                            // Each chain takes one whole word: with W bits per word, the two adds
                            // above plus W - 2 here move bitIndex forward by exactly W.
                            bitIndex += Melrevio.CZGLib.Features.WordBitsCount - 2;
                        }
                    }

                    // Moves back by one word plus two bits, then forward by one word per unused
                    // sensor-output slot. With R chains and virtual limit V, R ≤ V adds (V - R)
                    // words; R > V uses MaxSensorOutputsInSvBlock in place of V.
                    bitIndex -= Melrevio.CZGLib.Features.WordBitsCount + 2;
                    bitIndex += realChainsCount > CzgFeaturesSv.MaxSensorOutputsInVirtualSvBLock
                        ? (CzgFeaturesSv.MaxSensorOutputsInSvBlock - realChainsCount) * Melrevio.CZGLib.Features.WordBitsCount
                        : (CzgFeaturesSv.MaxSensorOutputsInVirtualSvBLock - realChainsCount) *
                          Melrevio.CZGLib.Features.WordBitsCount;


                }
            }
            else if (config.CzgVersion >= "4.5.0.5")
            {
                // Blocks are ordered by BlockAddress and only the lowest is used.
                var svblocks = config.BlockList.GetBlocksOfType(LzgBlockType2.BlockSv).Cast<CzgSvBlock>().OrderBy(input => input.BlockAddress);
                var smvBlock = svblocks.FirstOrDefault();
                if (smvBlock != null)
                {
                    var dataSetsNames = smvBlock.GetDataSetNames();
                    var dataSetTypeNames = ASDUDataSetTypeNames(smvBlock.ASDUs.ToList());

                    // Type 0 entries are block-level states whose bit is their position i, so
                    // hidden ones still hold their bit.
                    var blockStates = config.LZGConfig.SmvBlockStatesList.Where(s => s.Type == 0).ToArray();
                    for (int i = 0; i < blockStates.Length; i++)
                        if (blockStates[i].ShowInArm)
                            Signals.Add(new SmvBlockStateViewModel(smvBlock, i, Resources.BlockStatus, blockStates
                                [i].DataName,
                                blockStates[i].Name, null));

                    // Per-data-set states start right after the block-level bits.
                    int bitIndex = blockStates.Length;
                    blockStates = config.LZGConfig.SmvBlockStatesList.Where(s => s.Type == 1).ToArray();
                    int asduIndex = 0;
                    int asduInputOffset = 0;
                    // Loops over data sets rather than ASDUs, because one Extended ASDU covers two
                    // data sets.
                    for (int i = 0; i < dataSetsNames.Count; i++)
                    {
                        CzgSvBlockASDU asdu = smvBlock.ASDUs[asduIndex];
                        for (int j = 0; j < blockStates.Length; j++)
                        {
                            string group;
                            if (blockStates[j].ShowInArm)
                            {
                                if (blockStates[j].Group == 1)
                                    group = Resources.General;
                                else
                                {
                                    // Matches chains on this ASDU at input Group - 2, shifted by 4
                                    // for the second data set of an Extended ASDU.
                                    var chains = config.ChainList.OfType<CzgRealChain2>()
                                        .Where(c => c.SensorOutput is CzgSvSensorOutput &&
                                                    ((CzgSvSensorOutput) c.SensorOutput).ASDU == asdu &&
                                                    ((CzgSvSensorOutput) c.SensorOutput).Index ==
                                                    blockStates[j].Group - 2 + asduInputOffset)
                                        .ToArray();
                                
                                    // Example: data set type "Unn" and Group 3 give "Unn2",
                                    // followed by the names of any matched chains.
                                    group = dataSetTypeNames[i] + (blockStates[j].Group-1) + (chains.Any() ? ": " + string.Join(",", chains.Select(c => c.FullName)) : string.Empty);
                                }

                                Signals.Add(new SmvBlockStateViewModel(smvBlock, bitIndex, dataSetsNames[i],
                                    blockStates[j].DataName, blockStates[j].Name, group));
                            }

                            // Hidden states still advance the bit position.
                            bitIndex++;
                        }



                        // For ASDUs [Extended, other], data set 0 maps to ASDU 0 at offset 0, data
                        // set 1 to ASDU 0 at offset 4, and data set 2 to ASDU 1 at offset 0.
                        if (asdu.DataSetType == SVDataSetType.Extended && asduInputOffset == 0)
                        {

                            asduInputOffset = 4;
                        }
                        else
                        {
                            asduIndex++;
                            asduInputOffset = 0;
                        }
                    }
                }
            }

            // Raised whichever branch ran, so the view also sees an empty list.
            OnPropertyChanged(() => Signals);
        }

        /// <summary>
        /// Adds "Inn" then "Unn" per ASDU, so one ASDU with both flags yields two entries; OnUpdate
        /// reads this list by data set index.
        /// </summary>
        private static List<string> ASDUDataSetTypeNames(List<CzgSvBlockASDU> ASDUs)
        {
            var result=new List<string>();
            foreach (var t in ASDUs)
            {
                if (t.HasCurrentType)
                    result.Add("Inn");
                if (t.HasVoltageType)
                    result.Add("Unn");
            }
            return result;
        }

        /// <summary>
        /// Reads the whole SvStates block once; on a failed read the error is reported and every
        /// signal keeps its last value.
        /// </summary>
        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            MemoryBlock memBlockStates = memoryMap.SvStates;
            if (!connection.ReadMemoryIntoBlock(memBlockStates))
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memBlockStates);
            else
                foreach (var signal in Signals)
                    signal.UpdateValue(memBlockStates);
        }

        /// <summary>
        /// True if the configuration has either a CPU SV block or an SV block.
        /// </summary>
        public static bool HasBlock(CzgConfig2 config)
        {
            return config.BlockList.GetBlocksOfType(LzgBlockType2.BlockCpuSv).Where(block => block is CzgCpuSvBlock).Cast<CzgCpuSvBlock>().Any()
                   || config.BlockList.GetBlocksOfType(LzgBlockType2.BlockSv).Cast<CzgSvBlock>().Any();
        }
    }


    /// <summary>
    /// One state bit of an SV block, placed by its absolute bit index in the SV states memory
    /// block.
    /// </summary>
    class SmvBlockStateViewModel : ViewModelBase
    {
        private readonly Melrevio.CZGLib.CZG2.Blocks.SV.CzgSvBlock _smvBlock;
        private readonly int _bitIndex;

        public string BlockName
        {
            get { return string.Format("{0} {1}", _smvBlock.Name, _smvBlock.LzgBlock.Name); }
        }

        public string Group { get; }

        public string SubGroup { get; }

        public string Name { get; }

        public string Description { get; }


        public bool Value { get; set; }

        /// <summary>
        /// SubGroup defaults to empty; block-level states pass null instead.
        /// </summary>
        public SmvBlockStateViewModel(CzgSvBlock smvBlock, int bitIndex, string group, string name, string description, string subGroup = "")
        {
            _smvBlock = smvBlock;
            _bitIndex = bitIndex;
            Group = group;
            Name = name;
            Description = description;
            SubGroup = subGroup;
        }


        public void UpdateValue(MemoryBlock memoryBlock)
        {
            // The bit index is absolute within the block, not relative to an ASDU or word.
            Value = memoryBlock.GetBitValue(_bitIndex);
            OnPropertyChanged(() => Value);
        }
    }
}
