using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.ARM.Diagnostic
{
    /// <summary>
    /// Diagnostics of an E3 terminal as the state panels show them: common state, other devices,
    /// board controller, ADCs, communication counters per interface and circuit faults per block.
    /// The lists follow the terminal's configuration (Config81); the Handle methods take the words
    /// read from the terminal's diagnostic buffers, least significant bit first.
    /// </summary>
    public class TermDiagnostic
    {
        public readonly CommonDiag CommonDiag = new CommonDiag();
        public readonly UControlDiag UControlDiag = new UControlDiag();
        public readonly ControllerDiag ControllerDiag = new ControllerDiag();
        public readonly List<ADCDiag> ADCDiag = new List<ADCDiag>();
        public readonly List<CommDiag> CommDiags = new List<CommDiag>();
        public readonly List<BlockDiag> BlockDiagList = new List<BlockDiag>();

        public TermDiagnostic(Terminal terminal)
        {
            for (var i = 0; i < CZGADCBlockChannelList.ADCBlockCount; i++)
                ADCDiag.Add(new ADCDiag(i));
            var config = terminal != null ? terminal.Config81 : null;
            if (config == null)
                return;
            foreach (CZGInterface czgInterface in config.InterfaceList)
                CommDiags.Add(new CommDiag(czgInterface));
            foreach (CZGBlock block in config.BlockList)
                BlockDiagList.Add(new BlockDiag(block));
        }

        /// <summary>
        /// Diagnostic buffer: word 0 - other devices, word 1 - board controller, word 2 - one bit per ADC.
        /// </summary>
        public void HandleDiagnosticData(List<byte> data)
        {
            SetStates(UControlDiag.Bits, GetWord(data, 0));
            SetStates(ControllerDiag.Bits, GetWord(data, 1));
            var adcWord = GetWord(data, 2);
            foreach (var adc in ADCDiag)
                adc.Bits[0].State = (adcWord & (1 << adc.ADCNumber)) != 0;
        }

        /// <summary>
        /// Communication buffer: CommDiag.Count counters (words) per interface, in the interfaces' order.
        /// </summary>
        public void HandleCommData(List<byte> data)
        {
            var word = 0;
            foreach (var commDiag in CommDiags)
                foreach (var bit in commDiag.Bits)
                    bit.Counter = GetWord(data, word++);
        }

        /// <summary>
        /// Common state: the PSW word's work bit, whether logic or IMOS emulation runs (any set bit in
        /// its buffer), and the PSW word's fault bit.
        /// </summary>
        public void HandleCommonData(List<byte> pswData, List<byte> emulLogicData, List<byte> emulImosData)
        {
            var psw = GetWord(pswData, 0);
            SetCommon(0, (psw & 1) != 0);
            SetCommon(1, emulLogicData != null && emulLogicData.Any(b => b != 0));
            SetCommon(2, emulImosData != null && emulImosData.Any(b => b != 0));
            SetCommon(3, (psw & 2) != 0);
        }

        /// <summary>
        /// Block faults: for each block in turn, one word per 16 circuits of possible operations and
        /// then as many words of false operations.
        /// </summary>
        public void HandleBlockData(List<byte> data)
        {
            var word = 0;
            foreach (var blockDiag in BlockDiagList)
            {
                if (blockDiag.Bits == null)
                    continue;
                var words = (blockDiag.Bits.Length + 15) / 16;
                for (var i = 0; i < blockDiag.Bits.Length; i++)
                {
                    blockDiag.Bits[i].PossibleOperation = (GetWord(data, word + i / 16) & (1 << (i % 16))) != 0;
                    blockDiag.Bits[i].FalseOperation = (GetWord(data, word + words + i / 16) & (1 << (i % 16))) != 0;
                }
                word += 2 * words;
            }
        }

        private void SetCommon(int index, bool state)
        {
            var bit = CommonDiag.Bits[index];
            bit.State = state;
            bit.Description = state ? Resources.Melrevio_ARM_RegSignalOn : Resources.Melrevio_ARM_RegSignalOff;
        }

        private static void SetStates(IEnumerable<DiagBitInfo> bits, int word)
        {
            foreach (var bit in bits)
                bit.State = bit.BitIndex >= 0 && (word & (1 << bit.BitIndex)) != 0;
        }

        private static int GetWord(List<byte> data, int index)
        {
            var offset = index * 2;
            return data != null && data.Count >= offset + 2 ? BitConverter.ToUInt16(new[] { data[offset], data[offset + 1] }, 0) : 0;
        }
    }
}
