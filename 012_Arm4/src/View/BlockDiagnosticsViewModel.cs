/*
 * Builds the block diagnostics page by reading the terminal's hardware diagnosis memory block and
 * splitting its bytes into per-block state flags and error-state bit fields. OnUpdate walks the
 * configured blocks in a fixed order, taking each block's slice from a running byte offset, and
 * turns each slice into text and error codes through LzgBlockTypeDescription. Each shown block
 * becomes a BlockInfoViewModel, and each of its error codes becomes a BlockErrorViewModel. For
 * newer config versions, a BlockErrorViewModel takes its severity and text from the config's DSP
 * or SSF state tables, using the client's functionality code to pick the default severity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cfg.Properties;

using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Telerik.Windows.Controls;


namespace Arm4.View
{
    internal class BlockDiagnosticsViewModel : PageViewModel
    {
        public List<BlockInfoViewModel> Blocks { get; private set; }

        /// <summary>
        /// The Blocks list is only replaced when a read succeeds, so a missing diagnosis block or a
        /// failed read leaves the page showing the previous result.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            T200 t = MainViewModel.T200Static;

            var block = t.MemoryMap?.HardwareDiagnosis;
            if (block == null) return;

            if (t.Connection.ReadMemoryIntoBlock(block) == false)
            {
                ErrorManager.ErrorReadMemoryBlockUpdate(block);
                return;
            }

            Blocks = new List<BlockInfoViewModel>();

            // Bytes 0-5 hold 48 current-state flags and bytes 6-11 hold 48 last-physical-state
            // flags, with bit i-1 belonging to the i-th block in the enumeration below.
            var diagnosisBits = new BitArray(block.Data.Take(6).ToArray());
            var lastPhysicalDiagnosisBits = new BitArray(block.Data.Skip(6).Take(6).ToArray());

            // Bytes 20-21 and 22-23 give how many 16-bit error-state words the RegSSF and
            // RegStateDSP blocks use; every other block uses one word.
            var dspErrorStatesCount = BitConverter.ToUInt16(block.Data, 20);
            var ssfErrorStatesCount = BitConverter.ToUInt16(block.Data, 22);

            // Per-block error words start at byte 32 and are packed in enumeration order. Example:
            // a plain block takes bytes 32-33 (offset becomes 34), then an SSF block with a count
            // of 3 takes bytes 34-39 (offset becomes 40).
            int offset = 32;
            int i = 0;
            // Union drops duplicates, so a block that is both physical and listed among the wave
            // fault blocks takes only one bit and one slice.
            foreach (var cb2 in config.BlockList.Where(b => b.IsPhysical).Union(config.BlockList.WaveFaultIzmerBlocks))
            {
                int errorStateCount = 1;
                i++;

                if (cb2.LzgBlock.BlockType == LzgBlockType2.RegSSF)
                    errorStateCount = ssfErrorStatesCount;

                if (cb2.LzgBlock.BlockType == LzgBlockType2.RegStateDSP)
                    errorStateCount = dspErrorStatesCount;


                var errorStatesBits = new BitArray(block.Data.Skip(offset).Take(errorStateCount * 2).ToArray());
                // The offset and i advance before the skip below, so blocks without error
                // indication still use up their bytes and bit position, and the blocks after them
                // stay aligned.
                offset += errorStateCount * 2;

                if (cb2.LzgBlock.BlockTypeDescription.ErrorIndicationType == LzgBlockErrorIndicationType.None)
                    continue;

                LzgBlockTypeDescription.GetBlockStateStr(diagnosisBits[i - 1], lastPhysicalDiagnosisBits[i - 1], cb2.LzgBlock, errorStatesBits, out var infoStrings, out var errors);

                Blocks.Add(new BlockInfoViewModel(cb2, errors)
                {
                    Msg = string.Join("\r\n", infoStrings)
                });
            }

            // The whole list is built before a single change notification for Blocks is raised.
            OnPropertyChanged(nameof(Blocks));
        }
    }

    internal class BlockInfoViewModel : ViewModelBase
    {
        private readonly CzgBlock2 _block;

        public string Name => _block.Name;

        public string Type => _block.LzgName;

        public string Msg { get; set; }

        public List<BlockErrorViewModel> Errors { get; private set; }

        /// <summary>
        /// True when the block has at least one error code.
        /// </summary>
        public bool Vis => Errors.Any();

        public int Index => _block.Index;

        public BlockInfoViewModel(CzgBlock2 block, List<LzgBlockErrorCode> errors)
        {
            _block = block;
            Errors = errors.Select(e => new BlockErrorViewModel(e)).ToList();

        }
    }

    /// <summary>
    /// Uses RegStateKey as a 1-based index into the DSP or SSF state table, so key k reads entry
    /// k-1, and key 0 falls back to the code's own message and IsError flag.
    /// </summary>
    internal class BlockErrorViewModel : ViewModelBase
    {
        private readonly LzgBlockErrorCode _err;

        public int Code => _err.Code;

        public string Type { get; set; }

        public string Msg { get; set; }

        public BlockErrorViewModel(LzgBlockErrorCode err)
        {
            _err = err;
            var czg = MainViewModel.T200Static.Config;

            // Only SectionKey values RegStateDSP and RegSSF are handled; for any other key, Type
            // and Msg stay null.
            if (czg.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.5" && err.RegStateKey > 0)
            {
                switch (err.SectionKey)
                {
                    case "RegStateDSP":
                        var dsp = czg.DspStates[err.RegStateKey - 1];

                        if (!dsp.IsCustomParams)
                        {
                            var lzgState = czg.LZGConfig.RegStateDSPList.FirstOrDefault(x => x.Index == err.RegStateKey - 1);

                            // The functionality code picks the default severity: code 3 reads
                            // Defaults[2], and a Type of 2 there marks an error (Accid), anything
                            // else a warning. A code of 0 or below shows the "not set" text.
                            int functonalityCode = Convert.ToInt32(czg.Client.FunctionalityCodeDecrypted);

                            if (functonalityCode > 0 && lzgState != null)
                            {
                                // This writes IsError back onto the error code object that was
                                // passed in, not onto a copy.
                                err.IsError = lzgState.Defaults[functonalityCode - 1].Type == 2;
                                Type = err.IsError ? Cfg.Properties.Resources.Accid : Cfg.Properties.Resources.Warn;
                            }
                            else
                            {
                                Type = Cfg.Properties.Resources.TerminalFunctionalityCodeNotSet;
                            }

                            Msg = lzgState != null ? lzgState.Name : err.Message;
                        }
                        else if (dsp.Type == CzgStateType.Error)
                        {
                            Type = Cfg.Properties.Resources.Accid;
                            Msg = dsp.LzgStateDspSignal.Name;
                        }
                        else if (dsp.Type == CzgStateType.Warning)
                        {
                            Type = Cfg.Properties.Resources.Warn;
                            Msg = dsp.LzgStateDspSignal.Name;
                        }
                        else
                        {
                            Type = Cfg.Properties.Resources.Inf;
                            Msg = dsp.LzgStateDspSignal.Name;
                        }

                        break;
                    case "RegSSF":
                        var ssf = czg.SSFStates[err.RegStateKey - 1];

                        if (!ssf.IsCustomParams)
                        {
                            var lzgState = czg.LZGConfig.RegSSFList.FirstOrDefault(x => x.Index == err.RegStateKey - 1);
                            int functonalityCode = Convert.ToInt32(czg.Client.FunctionalityCodeDecrypted);

                            if (functonalityCode > 0 && lzgState != null)
                            {
                                err.IsError = lzgState.Defaults[functonalityCode - 1].Type == 2;
                                Type = err.IsError ? Cfg.Properties.Resources.Accid : Cfg.Properties.Resources.Warn;
                            }
                            else
                            {
                                Type = Cfg.Properties.Resources.TerminalFunctionalityCodeNotSet;
                            }

                            Msg = lzgState != null ? lzgState.Name : err.Message;
                        }
                        else if (ssf.Type == CzgStateType.Error)
                        {
                            Type = Cfg.Properties.Resources.Accid;
                            Msg = ssf.LzgStateSSFSignal.Name;
                        }
                        else if (ssf.Type == CzgStateType.Warning)
                        {
                            Type = Cfg.Properties.Resources.Warn;
                            Msg = ssf.LzgStateSSFSignal.Name;
                        }
                        else
                        {
                            Type = Cfg.Properties.Resources.Inf;
                            Msg = ssf.LzgStateSSFSignal.Name;
                        }
                        break;
                }
            }
            else
            {
                Type = err.IsError ? Cfg.Properties.Resources.Accid : Cfg.Properties.Resources.Warn;
                Msg = err.Message;
            }
        }
    }
}
