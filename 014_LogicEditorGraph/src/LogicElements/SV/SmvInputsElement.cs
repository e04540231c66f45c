/*
 * Keeps the outputs of a reception-chain graph element in step with the sample-value blocks of a
 * configuration, and draws the element as a labelled table whose rows line up with those outputs.
 * Assigning SmvBlock or SmvAllBlocks captures the configuration. Assigning SmvBlock also rebuilds
 * the outputs through UpdateProperties, but only for configurations where IsCpSvVersion is false.
 * For configurations where it is true, callers run AddOutputs, DeleteOutputs or UpdateOutputs.
 * These insert or remove outputs per block, ASDU and chain, then let BitNumberSync renumber them
 * and MarkupData rewrite every tag in the row order that DrawSvAsdus paints. Draw picks one of
 * three layouts using the same version tests, so output counts and drawn rows stay aligned only
 * while each place filters the state list by ShowInArm, Type and Group in the same way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using LogicEditor.Properties;

namespace LogicEditor.Graph.LogicElements.SV
{
    /// <summary>
    /// Element whose outputs stand for state rows of sample-value blocks. The configuration it
    /// works against is taken from whichever block property was assigned last.
    /// </summary>
    [Serializable]
    public class SmvInputsElement : ReceptionChain
    {

        /// <summary>
        /// Every output-building method returns early while this is null. Each block setter
        /// overwrites it, so the last assignment decides which configuration is used.
        /// </summary>
        private CzgConfig2 _config;
       
        /// <summary>
        /// Single-block source used by UpdateProperties and by the two older drawing layouts.
        /// </summary>
        private CzgSvBlock _smvBlock;
        /// <summary>
        /// Block list walked by AddOutputs, DeleteOutputs, UpdateOutputs, MarkupData and
        /// DrawSvAsdus. The order of this list fixes the order of the output rows.
        /// </summary>
        private List<CzgSvBlock> _smvAllBlocks;

        public CzgSvBlock SmvBlock
        {
            get { return _smvBlock; }
            // A null value is ignored rather than clearing the block. A non-null block refreshes
            // _config and rebuilds the outputs at once.
            set
            {
                if (value == null)
                    return;
                _smvBlock = value;
                // If the owner's configuration is not a CzgConfig2, _config becomes null and
                // UpdateProperties returns without changing anything.
                _config = value.Owner.CzgConfig as CzgConfig2;
                UpdateProperties();
            }
        }

        public List<CzgSvBlock> SmvAllBlocks
        {
            get { return _smvAllBlocks; }
            // Unlike SmvBlock, this setter does not touch the outputs, so callers follow it with
            // AddOutputs, DeleteOutputs or UpdateOutputs. An empty list leaves _config null
            // through FirstOrDefault.
            set
            {
                if (value == null)
                    return;
                _smvAllBlocks = value;
                _config = value.FirstOrDefault()?.Owner.CzgConfig as CzgConfig2;
            }
        }

        /// <summary>
        /// Produces an element with no outputs tied to blocks yet. Assigning a block property
        /// afterwards is what builds them.
        /// </summary>
        public SmvInputsElement(Graphics canvas,Point location, Size boxsize, bool addOutput = true)
            : base(location,boxsize,addOutput)
        {
            // Name doubles as the caption drawn above the element by every layout.
            Name = "SmvInputProperties";
            ElementType = ElementType.ReceptionChain;
            ReceptionChainElement = ReceptionChainElementType.SmvInputProperties;
        }

        /// <summary>
        /// Grows the output list so that each block, ASDU and chain has its rows. Afterwards it
        /// renumbers all outputs and re-tags them. Nothing happens unless _config is set and
        /// IsCpSvVersion is true.
        /// </summary>
        public void AddOutputs()
        {
            if (_config == null)
                return;
            if (_config.IsCpSvVersion())
            {
                var states = _config.LZGConfig.SmvBlockStatesList;
                // Group-1 states give rows shared by an ASDU, and group-2 states give rows
                // repeated for each chain. Only states that are ShowInArm and of Quality type are
                // counted, matching DrawSvAsdus.
                var states1 = states.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Quality && s.Group == 1).ToList();
                var states2 = states.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Quality && s.Group == 2).ToList();
                // Outputs that exist but carry no CzgTagSv at all are only re-tagged, and none are
                // added. An empty output list falls through to the else branch instead.
                if (Outputs.Count > 0 && Outputs.Select(output => output.CzgTag as CzgTagSv).All(x => x == null))
                {
                    MarkupData(states1, states2);
                }
                else
                {
                    // Distinct makes a sensor output shared by several chains count once.
                    var chains = _config.ChainList.OfType<CzgRealChain2>().
                        Where(c => c.SensorOutput is CzgSvSensorOutput).Select(x => x.SensorOutput).Distinct().ToArray();
                    if (chains.IsEmpty())
                        return;
                    var chainsBlock = chains.OfType<CzgSvSensorOutput>().ToArray();
                    var blockCount = chainsBlock.Select(x => x.ASDU.OwnerBlock).Distinct().Count();
                    // Expected count: group-1 states times distinct owner blocks, plus group-2
                    // states times distinct sensor outputs. For example, 2 group-1 states, 3
                    // group-2 states and 4 sensor outputs spread over 2 blocks give 2*2 + 3*4 =
                    // 16.
                    var count1 = states1.Count*blockCount;
                    var count2 = states2.Count*chains.Count();
                    var chainCount = count1 + count2;
                    // When the count already matches, no outputs are inserted, and the code goes
                    // straight to renumbering and re-tagging.
                    if (chainCount != Outputs.Count)
                    {
                        foreach (var block in SmvAllBlocks)
                        {
                            var chainsForBlock = chainsBlock.Where(x => x.ASDU.OwnerBlock == block).ToArray();
                            if (chainsForBlock.IsEmpty())
                                continue;
                            // Outputs whose tag is not a CzgTagSv turn into null here and are
                            // dropped by the Block comparison.
                            var qualityInfoAsdu = Outputs.Select(output => output.CzgTag as CzgTagSv).Where(output => output?.Block == block).ToArray();
                            // Non-quality tags are the group-1 rows written by MarkupData. A block
                            // without any such rows is treated as never loaded and gets the full
                            // set through FirstLoad. Otherwise only chains missing from its
                            // quality tags are added.
                            var qualityInfo = qualityInfoAsdu.Where(x => !x.IsQuality).ToArray();
                            var isQuality = qualityInfoAsdu.Where(x => x.IsQuality).ToArray();
                            if (qualityInfo.IsEmpty())
                            {
                                FirstLoad(block, states1.Count, states2.Count);
                            }
                            else
                            {
                                CreateNewChain(block, chainsForBlock, isQuality, states1.Count, states2.Count);
                            }
                        }
                    }

                    // MarkupData assigns tags by position, so the outputs inserted above must
                    // first be renumbered to their indexes.
                    BitNumberSync();
                    MarkupData(states1, states2);
                }
            }
        }

        /// <summary>
        /// For each sensor output of the block that no quality tag references, inserts the rows it
        /// needs. If its ASDU has no tagged output yet, the ASDU gets group-1 plus group-2 rows
        /// after the block's last output. Otherwise only group-2 rows are added right after that
        /// ASDU's last output.
        /// </summary>
        private void CreateNewChain(CzgSvBlock block, CzgSvSensorOutput[] chainsBlock, CzgTagSv[] qualityInfoAsdu, int states1Count, int states2Count)
        {
            var newChains =
                chainsBlock.Where(x => !qualityInfoAsdu.Select(y => y.Chain).Contains(x)).ToArray();
            for (var chainIndex = 0; chainIndex < newChains.Length; chainIndex++)
            {
                // Re-read on every pass because earlier passes insert outputs and tags. A second
                // new chain on the same ASDU then finds the tags set below and takes the else
                // branch.
                var qualityAsdu = Outputs.Select(output => output.CzgTag as CzgTagSv).Where(output => output?.Block == block).ToArray();
                var qualityAsduE =
                    qualityAsdu.Any(x => x.Asdu == newChains[chainIndex].ASDU);
                if (!qualityAsduE)
                {
                    var lastOutput =
                        Outputs.LastOrDefault(
                            output => (output.CzgTag as CzgTagSv) != null && (output.CzgTag as CzgTagSv).Block == block);
                    // BitNumber is used as a list position here, which holds because BitNumberSync
                    // runs after each insertion. A block with no outputs yet gets its rows at
                    // position 0.
                    var bitNumber = lastOutput != null ? lastOutput.BitNumber + 1 : 0;
                    for (var i1 = 0; i1 < states1Count; i1++)
                    {
                        // The Asdu tag marks this ASDU as present for later passes. MarkupData
                        // replaces these tags afterwards.
                        InsertOutput(bitNumber++, relocateAndResize: true, czgTag: new CzgTagSv {Asdu = newChains[chainIndex].ASDU, Block = block});
                    }
                    for (var i1 = 0; i1 < states2Count; i1++)
                    {
                        InsertOutput(bitNumber++, relocateAndResize: true, czgTag: new CzgTagSv { Asdu = newChains[chainIndex].ASDU, Block = block });
                    }
                    // Keeps BitNumber equal to the index, so the next pass can use BitNumber + 1
                    // as an insert position.
                    BitNumberSync();
                }
                else
                {
                    var lastOutputAsdu =
                        Outputs.LastOrDefault(
                            output =>
                                (output.CzgTag as CzgTagSv) != null && (output.CzgTag as CzgTagSv).Block == block &&
                                (output.CzgTag as CzgTagSv).Asdu == newChains[chainIndex].ASDU);
                    // The match above used the same block and ASDU tests, so this output is
                    // expected to exist. Reaching the throw means the tags and the match disagree.
                    if (lastOutputAsdu == null)
                        throw new NullReferenceException("lastOutpust");
                    for (var i1 = 0; i1 < states2Count; i1++)
                    {
                        // Each insert goes to the same index, so the new untagged outputs stack
                        // directly after that output. For example, with the last match at position
                        // 8 and 3 group-2 states, the new rows occupy positions 9, 10 and 11.
                        InsertOutput(lastOutputAsdu.BitNumber + 1, relocateAndResize: true);
                    }
                    BitNumberSync();
                }
            }
        }

        /// <summary>
        /// Appends rows for every ASDU of a block that has chains: group-1 rows once, then group-2
        /// rows once per distinct sensor output. For example, 2 group-1 states, 3 group-2 states
        /// and 2 sensor outputs on an ASDU append 2 + 6 = 8 outputs.
        /// </summary>
        private void FirstLoad(CzgSvBlock block, int states1Count, int states2Count)
        {
            for (var asdusIndex = 0; asdusIndex < block.ASDUsOwnerCount; asdusIndex++)
            {
                var ch =
                _config.ChainList.OfType<CzgRealChain2>().
                    Where(c => (c.SensorOutput as CzgSvSensorOutput) != null && (c.SensorOutput as CzgSvSensorOutput).ASDU == block.ASDUsOwners[asdusIndex]).
                    Select(x => x.SensorOutput).Distinct().Count() * states2Count;
                // ch is also zero when states2Count is zero, so such an ASDU gets no group-1 rows
                // either.
                if (ch == 0)
                    continue;
                // Appends after the last output, relying on BitNumber equal to position. An empty
                // list starts at 0.
                var bitNumber = Outputs?.LastOrDefault()?.BitNumber + 1 ?? 0;
                for (var i1 = 0; i1 < states1Count; i1++)
                {
                    InsertOutput(bitNumber++, relocateAndResize: true);
                }
                for (var chainIndex = 0; chainIndex < ch; chainIndex++)
                {
                    InsertOutput(bitNumber++, relocateAndResize: true);
                }
            }
        }

        /// <summary>
        /// Removes outputs of blocks and chains that have disappeared from the configuration, then
        /// renumbers and re-tags the rest. Blocks without tagged outputs are skipped.
        /// </summary>
        public void DeleteOutputs()
        {
            if (_config == null)
                return;
            if (_config.IsCpSvVersion())
            {
                var chains = _config.ChainList.OfType<CzgRealChain2>().
                    Where(c => c.SensorOutput is CzgSvSensorOutput).Select(x => x.SensorOutput).Distinct().ToArray();
                var chainsBlock = chains.OfType<CzgSvSensorOutput>().ToArray();
                foreach (var block in SmvAllBlocks)
                {
                    var chainsForBlock = chainsBlock.Where(x => x.ASDU.OwnerBlock == block).ToArray();
                    var qualityInfoAsdu = Outputs.Select(output => output.CzgTag as CzgTagSv).Where(output => output?.Block == block).ToArray();
                    if (qualityInfoAsdu.IsEmpty())
                        continue;
                    // A block with no sensor outputs left, or one that reports no ASDUs, loses
                    // every output tagged with it.
                    if (chainsForBlock.Length == 0 || (chainsForBlock.Length != 0 && block.ASDUsOwnerCount == 0))
                    {
                        // ToArray snapshots the matches before removal begins, so removing does
                        // not disturb the enumeration.
                        foreach (var blockTag in Outputs.Where(output => (output.CzgTag as CzgTagSv)!= null && (output.CzgTag as CzgTagSv).Block == block).ToArray())
                            RemoveOutput(blockTag);
                    }
                    else
                    {
                        // Only quality tags carry a Chain, so only they can show which chains have
                        // gone.
                        var isQuality = qualityInfoAsdu.Where(x => x.IsQuality).ToArray();
                        DeleteChain(chainsForBlock, isQuality);
                    }
                }
                var states = _config.LZGConfig.SmvBlockStatesList;
                var states1 = states.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Quality && s.Group == 1).ToList();
                var states2 = states.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Quality && s.Group == 2).ToList();
                BitNumberSync();
                MarkupData(states1, states2);
            }
        }

        /// <summary>
        /// For each chain referenced by a quality tag but no longer among the block's sensor
        /// outputs, removes all outputs tagged with that chain. When no quality row remains for
        /// that chain's ASDU, the ASDU's remaining rows, which are its group-1 rows, go too.
        /// </summary>
        private void DeleteChain(CzgSvSensorOutput[] chainsBlock, CzgTagSv[] qualityInfoAsdu)
        {
            var deleteChains =
                qualityInfoAsdu.Where(x => !chainsBlock.Contains(x.Chain)).DistinctByField(x => x.Chain).ToArray();
            for (var chainIndex = 0; chainIndex < deleteChains.Length; chainIndex++)
            {
                var qalInpCh = Outputs.Where(output => (output.CzgTag as CzgTagSv) != null &&
                                                       (output.CzgTag as CzgTagSv).Chain == deleteChains[chainIndex].Chain).ToArray();
                foreach (var output in qalInpCh)
                    RemoveOutput(output);
                // This match is on ASDU alone, without a block test. For example, if one of two
                // chains on an ASDU is removed, the other chain's quality rows keep the group-1
                // rows alive. Removing the last chain drops them as well.
                var qalInpAsdu = Outputs.Where(output => (output.CzgTag as CzgTagSv) != null &&
                                                         (output.CzgTag as CzgTagSv).Asdu == deleteChains[chainIndex].Asdu).ToArray();
                if (!qalInpAsdu.Any(output => (output.CzgTag as CzgTagSv) != null && (output.CzgTag as CzgTagSv).IsQuality))
                    foreach (var output in qalInpAsdu)
                        RemoveOutput(output);
            }
        }

        /// <summary>
        /// For each block that already has tagged outputs, drops vanished chains and then inserts
        /// rows for new ones. Blocks with no tagged outputs are left alone here; AddOutputs is the
        /// path that loads them through FirstLoad.
        /// </summary>
        public void UpdateOutputs()
        {
            if (_config == null)
                return;
            if (_config.IsCpSvVersion())
            {
                var chains = _config.ChainList.OfType<CzgRealChain2>().
                    Where(c => c.SensorOutput is CzgSvSensorOutput).Select(x => x.SensorOutput).Distinct().ToArray();
                var chainsBlock = chains.OfType<CzgSvSensorOutput>().ToArray();
                foreach (var block in SmvAllBlocks)
                {
                    var chainsForBlock = chainsBlock.Where(x => x.ASDU.OwnerBlock == block).ToArray();
                    var qualityInfoAsdu = Outputs.Select(output => output.CzgTag as CzgTagSv).Where(output => output?.Block == block).ToArray();
                    if (qualityInfoAsdu.IsEmpty())
                        continue;
                    var isQuality = qualityInfoAsdu.Where(x => x.IsQuality).ToArray();
                    DeleteChain(chainsForBlock, isQuality);
                    var states = _config.LZGConfig.SmvBlockStatesList;
                    var states1 = states.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Quality && s.Group == 1).ToList();
                    var states2 = states.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Quality && s.Group == 2).ToList();
                    // isQuality was captured before DeleteChain ran. CreateNewChain uses it only
                    // to tell which of the current sensor outputs are new.
                    CreateNewChain(block, chainsForBlock, isQuality, states1.Count, states2.Count);
                    // Re-tags the whole output list, not just this block, on every pass of the
                    // loop.
                    MarkupData(states1, states2);
                }
            }
        }

        /// <summary>
        /// Rewrites the BitNumber and CzgTag of outputs by position, walking blocks, then ASDUs
        /// that have chains, then group-1 states, then chains times group-2 states. For example, 2
        /// group-1 states, 3 group-2 states and 2 chains on the first ASDU tag outputs 0 to 7. The
        /// output list must hold at least that many entries, or the indexing throws. Outputs past
        /// the last row are left unchanged.
        /// </summary>
        private void MarkupData(List<LzgSmvBlockStates> states1, List<LzgSmvBlockStates> states2)
        {
            var bitIndex = 0;
            // A running row number across all blocks. It becomes each output's BitNumber and
            // advances for every state looked at.
            var asduIndex = 0;
            foreach (var block in SmvAllBlocks)
            {
                for (var asdusIndex = 0; asdusIndex < block.ASDUsOwnerCount; asdusIndex++)
                {
                    var chCount =_config.ChainList.OfType<CzgRealChain2>().
                        Where(c => (c.SensorOutput as CzgSvSensorOutput) != null && (c.SensorOutput as CzgSvSensorOutput).ASDU == block.ASDUsOwners[asdusIndex]).
                        Select(x => x.SensorOutput).Distinct().ToArray();
                    if (chCount.IsEmpty())
                        continue;
                    var asdu = block.ASDUsOwners[asdusIndex];
                    foreach (var states in states1)
                    {
                        if (states.ShowInArm)
                        {
                            // Tags are replaced, not matched, so an output's meaning follows its
                            // position in the list.
                            var output = Outputs[bitIndex];
                            output.BitNumber = asduIndex;
                            output.CzgTag = new CzgTagSv
                                              {
                                                  Block = block,
                                                  Asdu = asdu,
                                              };
                            bitIndex++;
                            // Group-1 rows are visible only for the block's first ASDU. If that
                            // ASDU has no chains it is skipped, and none of the block's group-1
                            // rows are visible.
                            output.Visible = asdusIndex == 0;
                        }
                        asduIndex++;
                    }

                    for (var chainIndex = 0; chainIndex < chCount.Count(); chainIndex++)
                    {
                        for (var stateIndex = 0; stateIndex < states2.Count; stateIndex++)
                        {
                            if (states2[stateIndex].ShowInArm)
                            {
                                var output = Outputs[bitIndex];
                                output.BitNumber = asduIndex;
                                output.CzgTag = new CzgTagSv
                                                  {
                                                      Block = block,
                                                      Asdu = asdu,
                                                      Chain = chCount[chainIndex],
                                                      IsQuality = true
                                                  };
                                bitIndex++;
                            }
                            asduIndex++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets every output's BitNumber to its index. The insert-position arithmetic in
        /// CreateNewChain and FirstLoad depends on this.
        /// </summary>
        private void BitNumberSync()
        {
            for (int i = 0; i < Outputs.Count; i++)
            {
                Outputs[i].BitNumber = i;
            }
        }

        /// <summary>
        /// Rebuilds outputs from SmvBlock for configurations where IsCpSvVersion is false.
        /// Configurations at or above the version threshold get rows for common states plus data
        /// sets times ASDU states. Older ones get a fixed four outputs per data set name.
        /// </summary>
        private void UpdateProperties()
        {
            if (_config == null || _config.IsCpSvVersion())
                return;
            if (_config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.5")
            {
                LzgSmvBlockStatesList states = _config.LZGConfig.SmvBlockStatesList;
                List<string> dataSetNames = SmvBlock.GetDataSetNames();
                List<CzgSvBlockASDU> svblockAsdu = SmvBlock.GetSvblockAsdu();
                List<LzgSmvBlockStates> commonStates = states.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Common && s.Group == 0).ToList();
                List<LzgSmvBlockStates> asduStates = states.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Quality && s.Group > 0).ToList();

                // For example, 2 data set names, 3 ASDU states and 4 common states give 2*3 + 4 =
                // 10 outputs.
                int newOutputCount = dataSetNames.Count * asduStates.Count + commonStates.Count;
                if (Outputs.Count < newOutputCount)  
                {
                    if (svblockAsdu.Any())
                    {
                        // Slots after the common rows are walked one per ASDU and state. Where a
                        // slot is tagged with a different ASDU, a new output is inserted there so
                        // that existing rows keep their ASDU. Slots past the end are appended.
                        int index = commonStates.Count; 
                        foreach (CzgSvBlockASDU blockAsdu in svblockAsdu)
                        {
                            foreach (LzgSmvBlockStates asduState in asduStates)
                            {
                                if (index < Outputs.Count)
                                {
                                    // The tag is cast to CzgSvBlockASDU, so a tag of any other
                                    // type throws here.
                                    if (Outputs[index].CzgTag != null && blockAsdu != (CzgSvBlockASDU)Outputs[index].CzgTag)
                                        InsertOutput(index, relocateAndResize: true);
                                }
                                else
                                    AddOutput();
                                index++;
                            }
                        }
                    }
                    else
                        while (Outputs.Count < newOutputCount)
                            AddOutput();
                }   
                if (Outputs.Count > newOutputCount)
                {
                    int index = commonStates.Count;
                    foreach (CzgSvBlockASDU blockAsdu in svblockAsdu)
                    {
                        foreach (LzgSmvBlockStates asduState in asduStates)
                        {
                            // Removes slots tagged with a different ASDU until the slot matches or
                            // the list runs out. Any surplus left after that is trimmed from the
                            // end.
                            while (index < Outputs.Count && Outputs[index].CzgTag != null && blockAsdu != (CzgSvBlockASDU)Outputs[index].CzgTag)
                                RemoveOutputAt(index);
                            index++;
                        }
                    }
                    while (Outputs.Count > newOutputCount)
                        RemoveOutputAt(Outputs.Count - 1);
                }

                int idx = 0;
                LzgSmvBlockStates[] tmp = states.Where(s => s.Type == LzgSvBlockStatesType.Common).ToArray();
                int i = 0;
                // Common-state bit numbers count hidden states too. For example, with three Common
                // states where the second is hidden, the first two outputs get bits 0 and 2.
                for (; i < tmp.Length; i++)
                    if (tmp[i].ShowInArm)
                        Outputs[idx++].BitNumber = i;
                // i carries on from the common count, so quality bits follow the common ones. With
                // 3 Common states and 4 Quality states, the first ASDU's rows get bits 3 to 6 and
                // the second ASDU's rows get bits 7 to 10.
                tmp = states.Where(s => s.Type == LzgSvBlockStatesType.Quality).ToArray();
                for (int sourceIndex = 0; sourceIndex < svblockAsdu.Count && idx < Outputs.Count; sourceIndex++)
                {
                    foreach (LzgSmvBlockStates state in tmp)
                    {
                        if (state.ShowInArm)
                        {
                            BlockConnector output = Outputs[idx++];
                            output.BitNumber = i;
                            output.CzgTag = svblockAsdu[sourceIndex];
                        }
                        i++;
                    }
                }
            }
            else
            {
                // Four outputs per data set name; the shift by 2 multiplies by 4.
                int newOutputCount = SmvBlock.GetDataSetNames().Count << 2;
                while (Outputs.Count < newOutputCount)
                    AddOutput();
                while (Outputs.Count > newOutputCount)
                    RemoveOutputAt(Outputs.Count - 1);

                int bitNumber = 0;
                int idx = 0;
                // Numbers run consecutively except that after every 16th output the next number
                // jumps by 4. For example, outputs 0 to 15 get bits 0 to 15, and output 16 gets
                // bit 20.
                while (idx < Outputs.Count)
                {
                    Outputs[idx++].BitNumber = bitNumber;
                    bitNumber++;
                    if ((idx % 16) == 0)
                        bitNumber += 4;
                }
            }
        }

        /// <summary>
        /// Draws only with a canvas and at least one block. Primitives are painted first, and the
        /// table is drawn over them.
        /// </summary>
        public override void Draw(Rectangle rectangle)
        {
            if(Canvas != null &&
                (SmvBlock != null || (SmvAllBlocks != null && !SmvAllBlocks.IsEmpty())))
            {
                foreach (var primitive in Primitives)
                    primitive.Draw(rectangle);

                // SmvBlock's configuration is preferred over the list's first block. When neither
                // is a CzgConfig2, drawing throws.
                var cfg = SmvBlock?.Owner.CzgConfig as CzgConfig2 ?? (SmvAllBlocks?.FirstOrDefault()?.Owner.CzgConfig as CzgConfig2);
                if (cfg == null)
                    throw new NullReferenceException("cfg");

                // Same version tests as the output builders, so each layout expects the output
                // count that its matching builder produced.
                if (cfg.IsCpSvVersion())
                    DrawElement_4_5_1_4(cfg);
                else if (cfg.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.5")
                    DrawElement_4_5_0_5(cfg);
                else
                    DrawElement(cfg);
            }
        }

        private void DrawElement_4_5_1_4(CzgConfig2 cfg)
        {
            // The drawing rectangle is the scaled border in absolute coordinates, shortened by
            // half a unit in each direction.
            var location = Border.GetAbsoluteLocation();
            var rec = new RectangleF(location.X, location.Y, (float)(Border.Width * ScaleX - 0.5), (float)(Border.Height * ScaleY - 0.5));
            DrawElementTitle(rec);
            DrawSvAsdus(cfg, rec);
        }
        
        private void DrawElementTitle(RectangleF rec)
        {
            // The caption is centred horizontally and sits one unit above the rectangle, at the
            // font's height.
            var captionSize = Canvas.MeasureString(Name, CaptionFont);
            Canvas.DrawString(Name, CaptionFont, Pen.Brush, rec.X + 0.5f * rec.Width - captionSize.Width / 2, rec.Y - CaptionFont.Height - 1);
        }

        /// <summary>
        /// Paints three columns at 15%, 45% and 40% of the width: ASDU names, then chain or common
        /// labels, then state names. Each output takes one row of equal height, so the picture
        /// lines up only when the outputs match the rows MarkupData produced.
        /// </summary>
        private void DrawSvAsdus(CzgConfig2 cfg, RectangleF rec)
        {
            var commonStates = cfg.LZGConfig.SmvBlockStatesList.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Quality && s.Group == 1).ToList();
            var asduStates = cfg.LZGConfig.SmvBlockStatesList.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Quality && s.Group == 2).ToList();
            float height = rec.Height / Outputs.Count;
            const float dataNameWidth = 0.15f;
            const float statesWidth = 0.45f;
            const float smvdataWidth = 0.40f;
            float x1 = rec.X + rec.Width * dataNameWidth;
            float x2 = x1 + rec.Width * statesWidth;
            Canvas.DrawLine(Pen, x1, rec.Y, x1, rec.Y + rec.Height);
            Canvas.DrawLine(Pen, x2, rec.Y, x2, rec.Y + rec.Height);
            float offset = 0;
            foreach (var block in SmvAllBlocks)
            {
                var dataSetNames = block.GetDataSetNames();
                for (var asdusIndex = 0; asdusIndex < block.ASDUsOwnerCount; asdusIndex++)
                {
                    var asdu = block.ASDUsOwners[asdusIndex];
                    var smvChains = cfg.ChainList.OfType<CzgRealChain2>().
                        Where(c => (c.SensorOutput as CzgSvSensorOutput) != null && (c.SensorOutput as CzgSvSensorOutput).ASDU == asdu).
                        Select(x => x.SensorOutput).Distinct().ToArray();
                    // ASDUs without chains are skipped here, as in MarkupData.
                    if (smvChains.Length == 0)
                    {
                        //✖ Доп. вывод для ASDU, в которых нет заведенных цепей не заводить.
                        continue;
                    }
                    // Band height for this ASDU. For example, with a row height of 10, 2 group-1
                    // states, 3 group-2 states and 2 chains, the band is 20 + 60 = 80.
                    var y = height * commonStates.Count + height * asduStates.Count * smvChains.Length;
                    // The band's bottom line is drawn before offset moves down through the rows.
                    Canvas.DrawLine(Pen, rec.X, rec.Y + offset + y, rec.X + rec.Width, rec.Y + offset + y);
                    DrawVerticalCenteredRotateText(dataSetNames[asdusIndex], CaptionFont, Pen.Brush, new RectangleF(rec.X, rec.Y + offset, rec.Width * dataNameWidth, y));
                    var rectangle = new RectangleF(x1, rec.Y + offset, rec.Width * statesWidth, height * commonStates.Count);
                    DrawFullCenteredText(Resources.SmvInputsElement_DrawElement_Common, CaptionFont, Pen.Brush, rectangle);
                    foreach (var commonState in commonStates)
                    {
                        DrawVerticalCenteredText(commonState.DataName, CaptionFont, Pen.Brush, new RectangleF(x2, rec.Y + offset, rec.Width * smvdataWidth, height));
                        offset += height;
                        Canvas.DrawLine(Pen, x2, rec.Y + offset, rec.X + rec.Width, rec.Y + offset);
                    }
                    // Closes the common-label cell in the middle column before the chain cells
                    // begin.
                    Canvas.DrawLine(Pen, x1, rec.Y + offset, x2, rec.Y + offset);
                    foreach (var smvChain in smvChains)
                    {
                        rectangle = new RectangleF(x1, rec.Y + offset, rec.Width * statesWidth, asduStates.Count * height);
                        DrawFullCenteredText(smvChain.Name, CaptionFont, Pen.Brush, rectangle);
                        foreach (var asduState in asduStates)
                        {
                            var rect = new RectangleF(x2, rec.Y + offset, rec.Width * smvdataWidth, height);
                            DrawVerticalCenteredText(asduState.DataName, CaptionFont, Pen.Brush, rect);
                            offset += rect.Height;
                            // Separators are skipped after the last state and the last chain,
                            // where the band's bottom line already runs.
                            if (asduState != asduStates.Last())
                                Canvas.DrawLine(Pen, x2, rec.Y + offset, rec.X + rec.Width, rec.Y + offset);
                        }
                        if (smvChain != smvChains.Last())
                            Canvas.DrawLine(Pen, x1, rec.Y + offset, rec.X + rec.Width, rec.Y + offset);
                    }
                }
            }
        }

        /// <summary>
        /// Centres text both ways in the rectangle, measured with the current font. A fill, when
        /// given, is painted first so the text stays on top.
        /// </summary>
        private void DrawFullCenteredText(string text, Font font, Brush brush, RectangleF rect, Brush fill = null)
        {
            if(fill != null)
                Canvas.FillRectangle(fill, rect);
            var size = Canvas.MeasureString(text, font);
            float x = rect.X + (rect.Width - size.Width) / 2;
            float y = rect.Y + (rect.Height - size.Height) / 2;
            Canvas.DrawString(text, font, brush, x, y);
        }

        private void DrawVerticalCenteredText(string text, Font font, Brush brush, RectangleF rect)
        {
            var size = Canvas.MeasureString(text, font);
            // Left-aligned with two units of padding and centred vertically.
            Canvas.DrawString(text, font, brush, rect.X + 2 , rect.Y + (rect.Height - size.Height) / 2 );
        }

        private void DrawVerticalCenteredRotateText(string text, Font font, Brush brush, RectangleF rect)
        {
            // The saved state is restored at the end, so the translation and rotation do not
            // affect later drawing.
            var state = Canvas.Save();
            var size = Canvas.MeasureString(text, font);
            Canvas.TranslateTransform(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            // After moving the origin to the rectangle's centre, a rotation of -90 degrees makes
            // the text read upward, centred on that point.
            Canvas.RotateTransform(-90);
            Canvas.DrawString(text, font, brush, -size.Width / 2, -size.Height / 2);
            Canvas.Restore(state);
        }

        /// <summary>
        /// Layout for the version-threshold branch of UpdateProperties. A top band shows the common
        /// states; below it, one band per data set name shows the ASDU states with chain names.
        /// While drawing, it also writes each output's Tag as a pair of group label and sub-label.
        /// </summary>
        private void DrawElement_4_5_0_5(CzgConfig2 cfg)
        {
            var location = Border.GetAbsoluteLocation();
            var x1 = (float)(location.X);
            var y1 = location.Y;
            var w = (float)(Border.Width * ScaleX - 0.5);
            var h = (float)(Border.Height * ScaleY - 0.5);

            var dataSetNames = SmvBlock.GetDataSetNames().ToArray();

            var states = cfg.LZGConfig.SmvBlockStatesList;
            var dataSetStates = states.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Common && s.Group == 0).ToArray();
            var asduStates = states.Where(s => s.ShowInArm && s.Type == LzgSvBlockStatesType.Quality && s.Group > 0).ToArray();

            var brush = Pen.Brush;
            var size = Canvas.MeasureString(Name, CaptionFont);
            Canvas.DrawString(Name, CaptionFont, brush, x1 + 0.5f * w - size.Width / 2, y1 - CaptionFont.Height - 1);

            // One output per row, matching UpdateProperties' common plus data sets times ASDU
            // states count.
            float outputHeight = h / Outputs.Count;

            float dataSetTotalHeight = outputHeight * dataSetStates.Length;
            float asduTotalHeight = outputHeight * asduStates.Length;

            float y = y1 + dataSetTotalHeight;
            var x2 = x1 + w * 0.6f;
            Canvas.DrawLine(Pen, x2, y1, x2, y1 + h);
            // The name column starts below the common band, so the common rows span the full
            // width.
            Canvas.DrawLine(Pen, x1 + w * 0.15f, y, x1 + w * 0.15f, y1 + h);

            string dataSetGroup = Resources.SmvInputsElement_DrawElement_BlockState + SmvBlock.LzgBlock.Name;
            size = Canvas.MeasureString(dataSetGroup, CaptionFont);
            Canvas.DrawString(dataSetGroup, CaptionFont, brush, x1 + 0.5f * w * 0.6f - size.Width / 2, y1 + dataSetTotalHeight / 2 - CaptionFont.Height / 2);

            int outputIndex = 0;
            float yy = y1;
            float xx = x1 + w;
            for (int i = 0; i < dataSetStates.Length; i++)
            {
                if (i > 0)
                {
                    Canvas.DrawLine(Pen, x2, yy, xx, yy);
                }
                string dName = dataSetStates[i].DataName;
                Canvas.DrawString(dName, CaptionFont, brush, x2 + 2, yy + 2);
                yy += outputHeight;
                if (outputIndex < Outputs.Count)
                    Outputs[outputIndex].Tag = new string[2]{dataSetGroup, string.Empty};
                outputIndex++;
            }

            int id = 0;
            int asduInputOffset = 0;
            float dy = 0;
            var x3 = x1 + w * 0.6f;
            var x4 = x1 + w * 0.375f;
            var x5 = 0.15f * w;
            for (int i = 0; i < dataSetNames.Length; i++)
            {
                // id advances separately from i, because an IU data set covers two consecutive
                // names.
                var dataSet = SmvBlock.ASDUs[id];
                string asduGroup = string.Empty;

                size = Canvas.MeasureString(dataSetNames[i], CaptionFont);
                var matrix = Canvas.Transform;
                // Transform is saved and restored around the rotated name, so the rotation does
                // not leak into later drawing.
                Canvas.TranslateTransform(x1 + (x5 - size.Height) / 2, y1 + dy + (asduTotalHeight + size.Width) / 2);
                Canvas.RotateTransform(270);
                Canvas.DrawString(dataSetNames[i], CaptionFont, brush, 0, 0);
                Canvas.Transform = matrix;

                var yyy = y + dy;
                Canvas.DrawLine(Pen, x1, yyy, xx, yyy);

                int svgroup = 1;
                float ddd = 0;
                for (int j = 0; j < asduStates.Length; j++)
                {
                    if (j == 0)
                    {
                        var str = asduGroup = Resources.SmvInputsElement_DrawElement_Common;
                        size = Canvas.MeasureString(str, CaptionFont);
                        Canvas.DrawString(str, CaptionFont, brush, x4 - size.Width / 2, yyy + dataSetTotalHeight / 2 + size.Height / 2 + 1);
                    }

                    // When the group changes, chains on this ASDU whose Index equals the previous
                    // group minus 1 plus asduInputOffset are listed in the middle column. The last
                    // name listed becomes the sub-label for later rows' tags.
                    if (svgroup != asduStates[j].Group)
                    {
                        var svStates = cfg.ChainList.OfType<CzgRealChain2>().Where(c => (c.SensorOutput as CzgSvSensorOutput) != null &&
                                                (c.SensorOutput as CzgSvSensorOutput).ASDU == dataSet && (c.SensorOutput as CzgSvSensorOutput).Index == svgroup - 1 + asduInputOffset).ToArray();
                        // A single chain name is pushed down half a text height.
                        var w1 = svStates.Length == 1 ? size.Height / 2 : 0;
                        var yy1 = yyy + ddd + w1 + 1 + dataSetTotalHeight * 0.5f;
                        for (int k = 0; k < svStates.Length; k++)
                        {
                            size = Canvas.MeasureString(svStates[k].FullName, CaptionFont);
                            Canvas.DrawString(svStates[k].FullName, CaptionFont, brush, x4 - size.Width / 2, yy1);
                            asduGroup = svStates[k].FullName;
                            yy1 += size.Height + 1;
                        }       
                        Canvas.DrawLine(Pen, x1 + x5, yyy + ddd, xx, yyy + ddd);
                        svgroup = asduStates[j].Group;
                    }
                    if (j > 0)
                    {
                        Canvas.DrawLine(Pen, x3, yyy + ddd, xx, yyy + ddd);
                    }
                    var name = asduStates[j].DataName;
                    Canvas.DrawString(name, CaptionFont, brush, x3 + 2, yyy + ddd + 2);
                    if (outputIndex < Outputs.Count)
                        Outputs[outputIndex].Tag = new string[2]{dataSetNames[i], asduGroup};
                    outputIndex++;
                    ddd += outputHeight;
                }
                // For an IU data set the same ASDU is used twice: first with offset 0, then with
                // offset 4. After that, id moves on. For example, ASDUs[0] of type IU serves names
                // 0 and 1, and name 2 uses ASDUs[1].
                if (dataSet.DataSetType == SVDataSetType.IU && asduInputOffset == 0)
                    asduInputOffset = 4;
                else
                {
                    id++;
                    asduInputOffset = 0;
                }
                dy += asduTotalHeight;
            }
        }

        /// <summary>
        /// Oldest layout, with columns at 20% and 40% of the width. The height is split evenly per
        /// data set name and then into quarters, matching the four outputs per name that
        /// UpdateProperties creates. Each shown state group is labelled with its first state's
        /// DataName.
        /// </summary>
        private void DrawElement(CzgConfig2 cfg)
        {
            var location = Border.GetAbsoluteLocation();
            int x1 = location.X;
            int y1 = location.Y;
            int w = (int)Math.Round(Border.Width * ScaleX);
            int h = (int)Math.Round(Border.Height * ScaleY);

            double dataSetWidth = w * 0.2;
            double dataWidth = dataSetWidth + dataSetWidth;
            double smvdataWidth = dataWidth + dataSetWidth;

            var x1AbsolutePosition = (int)Math.Round(x1 + dataSetWidth);
            var x2AbsolutePosition = (int)Math.Round(x1 + dataWidth);

            Canvas.DrawLine(Pen, x1AbsolutePosition, y1, x1AbsolutePosition, y1 + h);
            Canvas.DrawLine(Pen, x2AbsolutePosition, y1, x2AbsolutePosition, y1 + h);

            var brush = Pen.Brush;
            var size = Canvas.MeasureString(Name, CaptionFont);
            Canvas.DrawString(Name, CaptionFont, brush, x1 + 0.5f * w - size.Width / 2, y1 - CaptionFont.Height - 1);

            double height = h;
            // Groups come in the order they first appear in the state list, and j below counts
            // these groups, not Group values.
            var states = cfg.LZGConfig.SmvBlockStatesList.GroupBy(smvState => smvState.Group).ToList();

            var datsaSets = SmvBlock.GetDataSetNames();

            // With no data set names both heights are zero, so nothing is divided by zero.
            var dataSetHeight = datsaSets.Count == 0 ? 0 : height/datsaSets.Count;
            // For example, 3 data set names give rows of h/12.
            var dataHeight = datsaSets.Count == 0 ? 0 : height / (datsaSets.Count * 4);

            Canvas.DrawLine(Pen, x1, y1, x1 + w, y1);

            size = Canvas.MeasureString(SmvBlock.Name + " " + SmvBlock.LzgName, BoldFont);
            var matrix = Canvas.Transform;
            Canvas.TranslateTransform((int)Math.Round(x1 + (dataSetWidth - size.Height) / 2),
                                      (int)Math.Round(y1 + (height + size.Width) / 2));
            Canvas.RotateTransform(270);
            Canvas.DrawString(SmvBlock.Name + " " + SmvBlock.LzgName, BoldFont, brush, 0, 0);
            Canvas.Transform = matrix;

            int outputNumber = 0;
            double offset = 0;
            for (int i = 0; i < datsaSets.Count; i++)
            {
                Canvas.DrawLine(Pen, x1AbsolutePosition, y1 + (int)Math.Round(offset), x1 + w, y1 + (int)Math.Round(offset));

                size = Canvas.MeasureString(datsaSets[i], Font8);
                matrix = Canvas.Transform;
                Canvas.TranslateTransform(x1AbsolutePosition + (int)Math.Round((dataSetWidth - size.Height) / 2), (int)Math.Round(y1 + offset + (dataSetHeight + size.Width) / 2));
                Canvas.RotateTransform(270);
                Canvas.DrawString(datsaSets[i], Font8, brush, 0, 0);
                Canvas.Transform = matrix;

                for (int j = 0; j < states.Count; j++)
                {
                    // The first data set shows the first four groups, and every later data set
                    // shows the groups from the fifth on.
                    if (((i == 0 && j < 4) || (i > 0 && j >= 4)))
                    {
                        var smvState = states[j].FirstOrDefault();
                        if (smvState != null)
                        {
                            var y =outputNumber*dataHeight;
                            Canvas.DrawLine(Pen, x2AbsolutePosition, y1 + (int) Math.Round(y), x1 + w,y1 + (int) Math.Round(y));
                            size = Canvas.MeasureString(smvState.DataName, Font);
                            Canvas.DrawString(smvState.DataName, Font, brush,
                            x2AbsolutePosition + (int)(Math.Round(smvdataWidth - size.Width) / 2), (int)Math.Round(y1 + y + (dataHeight - size.Height)/2));
                        }
                        // The row counter advances even for an empty group, so later rows keep
                        // their positions.
                        outputNumber++;
                    }
                }
                offset += dataSetHeight;
            }
        }


        public override LogicSchemeObject Copy()
        {
            // The copy starts with empty location and size; CopyPropertiesTo then brings over the
            // base properties.
            var newElement = new SmvInputsElement(Canvas, Point.Empty, Size.Empty);
            CopyPropertiesTo(newElement);
            newElement.ReceptionChainElement = ReceptionChainElement;
            newElement.Word = Word;
            // The setter stores the same list reference, so the copy shares its block list with
            // this element.
            newElement.SmvAllBlocks = SmvAllBlocks;
            // Assigned last, so a non-null SmvBlock sets the copy's _config and rebuilds its
            // outputs. A null one is ignored and leaves the configuration from the list.
            newElement.SmvBlock = SmvBlock;
            return newElement;
        }

        /// <summary>
        /// Equality checks the type, Word and base parameters only. The assigned blocks are not
        /// compared.
        /// </summary>
        public override bool ParamsEqual(LogicalElement element)
        {
            var isEqual = element as SmvInputsElement;
            return isEqual != null && Word == isEqual.Word && base.ParamsEqual(element);
        }
    }
}
