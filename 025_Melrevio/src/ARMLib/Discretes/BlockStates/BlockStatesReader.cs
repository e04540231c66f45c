using Melrevio.CzgServices.CZGImport;
using System.Collections.Generic;
using System.Linq;
using System;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.ARMLib.Discretes.BlockStates
{
    public class BlockStatesReader : ISubscriber, IDisposable
    {
        #region Private fields wrappers
        private Melrevio.CZGLib.LZG.Memory.LZGMemoryBlock lzgMemoryBlock;
        private Melrevio.ARMLib.Terminals.TerminalE3.Terminal m_Terminal;
        private Melrevio.ARMLib.Terminals.TerminalE3.Terminal Terminal
        {
            get { return m_Terminal; }
            set
            {
                m_Terminal = value;
                // A null terminal returns early, so the memory block and Leds from any earlier
                // terminal are left unchanged.
                if (m_Terminal==null)
                    return;
                lzgMemoryBlock = m_Terminal.MemMapManager[36]; // Блок OPC сервера

                // Cleared before rebuilding so that assigning a new terminal doesn't keep the old
                // terminal's LEDs.
                Leds.Clear();

                if (m_Terminal.Config.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] < "4.1.0.0")
                {

                    foreach (var block in m_Terminal.Config81.BlockList)
                    {
                        if (block.Address <= 0) continue;
                        foreach (CZGBlockCircuit circuit in block.Circuits)
                        {
                            BlockLedInfo info = new BlockLedInfo { BlockIndex = block.Index, BlockAddress = block.Address, BitNumber = circuit.Index, Value = false };
                            // The conditional operator binds looser than &&, so the LED is red
                            // only when all three hold: the circuit isn't VLS, the block's LZG
                            // name isn't the one compared here, and a protect of the block owner's
                            // owner uses this circuit as its on/off indication. Otherwise it is
                            // green.
                            info.Color = circuit.CircuitType != Melrevio.CZGLib.LZG.Block8Type.VLS &&
                                        block.LzgName.Trim().Equals("ЭS2112", StringComparison.InvariantCultureIgnoreCase)==false &&
                                        (block.Owner.Owner.ProtectList.FirstOrDefault(prot => prot.OnOffIndicationVD != null && prot.OnOffIndicationVD == circuit) != null) ? LedColor.Red : LedColor.Green;

                            // The checks below run in order and later matches overwrite earlier
                            // ones, so a protect mapping beats a receiving block, which beats
                            // these PSW bits. The receiving-block case keeps any bit number set
                            // here. A circuit set in this block's error-bit mask goes to PSW bit
                            // 30, and the SrabBits check below sends it to bit 31.
                            if (m_Terminal.Config81.Soft.ErrorBit.Block==block && ((((uint)m_Terminal.Config81.Soft.ErrorBit.CircuitSetMask & ((uint)1 << circuit.Index)))>0))
                            {
                                info.BitNumber=30;  //bitErr
                                info.BufferType = BitBufferType.PSW;
                            }
                            if (m_Terminal.Config81.Soft.SrabBits.Block==block && ((((uint)m_Terminal.Config81.Soft.SrabBits.CircuitSetMask & ((uint)1 << circuit.Index)))>0))
                            {
                                info.BitNumber=31;  //bitTr
                                info.BufferType = BitBufferType.PSW;
                            }

                            if (block.ReceptBlockNumber > 0)
                            {
                                info.BufferType = BitBufferType.ReceptBlock;
                                // Handle treats BlockAddress as a 0-based four-byte group, so
                                // receiving block number 3 reads bytes 8–11 of its section.
                                info.BlockAddress=block.ReceptBlockNumber - 1;
                            }

                            CZGProtect prot2 = m_Terminal.Config81.ProtectList.FirstOrDefault(p => p.OnOffIndicationVD != null
                                                                                        && ((CZGBlockCircuit)p.OnOffIndicationVD).Block == block
                                                                                        && p.OnOffIndicationVD == circuit);
                            if (prot2 != null)
                            {
                                info.BufferType = BitBufferType.InOutProtect;
                                // A protect index splits into a 32-bit group and a bit: index 70
                                // gives BlockAddress 2 and BitNumber 6.
                                info.BlockAddress = prot2.Index / 32;
                                info.BitNumber = prot2.Index % 32;
                            }

                            Leds.Add(info);
                        }
                    }

                    // Two fixed green PSW LEDs, not tied to any circuit, are appended after all
                    // blocks.
                    Leds.Add(new BlockLedInfo(0, 100, 0, BitBufferType.PSW, LedColor.Green, false));
                    Leds.Add(new BlockLedInfo(30, 100, 0, BitBufferType.PSW, LedColor.Green, false));
                }
                else
                {
                    foreach (var block in m_Terminal.Config91.BlockList)
                    {
                        // Only indication modules with a positive address are used, and the
                        // as-cast also drops any such block that isn't a CzgIndicationBlock.
                        if (block.BlockAddress <= 0 || block.BlockType != LzgBlockType2.Module_Indication ) continue;
                        var bl = block as CzgIndicationBlock;
                        
                        if (bl!=null)
                        {
                            foreach (var circuit in bl.Circuits)
                            {
                                BlockLedInfo info = new BlockLedInfo {BlockIndex = block.Index,
                                    BlockAddress = block.BlockAddress,
                                    BitNumber = circuit.Index,
                                    Value = false,
                                    Color = (circuit.LedColor == IndicationBlockLedColor.Red ? LedColor.Red : LedColor.Green),
                                    BufferType = BitBufferType.MatrixOut};
                                Leds.Add(info);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Public fields
        public event EventHandler DataReadHandler;

        /// <summary>
        /// Shared by the Terminal setter, which rebuilds it, and by Handle, which updates each
        /// entry's Value in place before DataReadHandler fires.
        /// </summary>
        public List<BlockLedInfo> Leds = new List<BlockLedInfo>();
        #endregion
        #region Constructor

        public BlockStatesReader(Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal)
        {
            this.Terminal = terminal;
        }

        #endregion
        #region Private constants
        private const int OpcServerDataClientID = 1;

        #endregion
        #region ISubscriber Members

        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            if (m_Terminal.Config.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] < "4.1.0.0")
            {
                // The data starts with 4 bytes, then the date/time and IMOS sections. Each
                // MemMapManager size is doubled to become a byte offset, and the sections are
                // walked in this order: protects, receiving blocks, output matrix, PSW.
                int index = (4 + m_Terminal.MemMapManager.OPCServerDateTimeBlockSize * 2 +                          //Дата, время, системная ошибка
                             m_Terminal.MemMapManager.OPCServerIMOSBlockSize * 2); //ИМОС

                switch (clientid)
                {
                    case OpcServerDataClientID://event from OpcServerData
                        // A block address selects a 4-byte (32-bit) group, and the bit number
                        // picks the byte and mask. Example: address 2, bit 6 reads byte index+8
                        // with mask 0x40.
                        foreach (var bl in Leds)
                            if (bl.BufferType == BitBufferType.InOutProtect)
                                bl.Value = (data[index + (bl.BlockAddress << 2) + (bl.BitNumber / 8)] & (1 << (bl.BitNumber % 8))) > 0;

                        index += m_Terminal.MemMapManager.OPCServerInOutZaBlockSize * 2;//ОКК

                        foreach (var bl in Leds)
                            if (bl.BufferType == BitBufferType.ReceptBlock)
                                bl.Value = (data[index + (bl.BlockAddress << 2) + (bl.BitNumber / 8)] & (1 << (bl.BitNumber % 8))) > 0;

                        index += m_Terminal.MemMapManager.OPCServerPrcBlockSize * 2;//Приемные блоки

                        foreach (var bl in Leds)
                        {
                            // Output-matrix addresses start at 1, so 1 is subtracted before
                            // scaling; address 1, bit 9 reads byte index+1 with mask 0x02.
                            if (bl.BufferType == BitBufferType.MatrixOut)
                                bl.Value = (data[index + ((bl.BlockAddress - 1) << 2) + (bl.BitNumber / 8)] & (1 << (bl.BitNumber % 8))) > 0;
                        }
                        index += m_Terminal.MemMapManager.OPCServerOutMatrSize * 2;

                        foreach (var bl in Leds)
                        {
                            // PSW bits have no block offset: bit 30 reads byte index+3 with mask
                            // 0x40.
                            if (bl.BufferType == BitBufferType.PSW)
                                bl.Value = (data[index + (bl.BitNumber / 8)] & (1 << (bl.BitNumber % 8))) > 0;
                        }
                        break;
                }
            }
            else
            {
                int index = (4 + m_Terminal.MemMapManager.OPCServerDateTimeBlockSize * 2 +                          //Дата, время, системная ошибка
                             m_Terminal.MemMapManager.OPCServerIMOSBlockSize * 2); //ИМОС

                switch (clientid)
                {
                    case OpcServerDataClientID://event from OpcServerData
                        // Newer layouts hold only output-matrix LEDs, so the protect and
                        // receiving-block sections are skipped to reach that section.
                        index += m_Terminal.MemMapManager.OPCServerInOutZaBlockSize * 2;//ОКК
                        index += m_Terminal.MemMapManager.OPCServerPrcBlockSize * 2;//Приемные блоки

                        foreach (var bl in Leds)
                        {
                            if (bl.BufferType == BitBufferType.MatrixOut)
                                bl.Value = (data[index + ((bl.BlockAddress - 1) << 2) + (bl.BitNumber / 8)] & (1 << (bl.BitNumber % 8))) > 0;
                        }
                        break;
                }

            }

            // Raised for any client ID, even when nothing was decoded.
            OnDataRead(EventArgs.Empty);
        }

        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid)
            {
                case OpcServerDataClientID://reading events from OpcServerData
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARMLib.Properties.Resources.BlockStatesReader_HandleError, DebugLevel.MeasuresMessage);
                    break;
                default:
                    DebugManager.AppendDebugMessageWithLevel(Melrevio.ARMLib.Properties.Resources.ShConfigFile_Handle_UncknownError, DebugLevel.MeasuresMessage);
                    break;
            }
            // Raised after a failed read too, so listeners are notified on every reader callback.
            OnDataRead(EventArgs.Empty);
        }

        #endregion

        #region Protected members

        private void OnDataRead(EventArgs e)
        {
            // Copying the delegate first means a handler removed after the null check can't cause
            // a call on null.
            var eh = DataReadHandler;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        #endregion
        #region Public members

        public void Run()
        {
            // Needs a non-null Terminal so that lzgMemoryBlock is set. The whole OPC block is
            // requested at the terminal's measures period.
            Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlock.Address, lzgMemoryBlock.Size, Terminal.TerminalMeasuresPeriod), this, OpcServerDataClientID);
        }
        public void RunOnce()
        {
            // The same request, with period 0 in place of the measures period.
            Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlock.Address, lzgMemoryBlock.Size, 0), this, OpcServerDataClientID);
        }
        public void Stop()
        {
            Terminal.MemoryReader.ExplicitRemove(this);
        }
        public void Dispose()
        {
            Stop();
            // GetInvocationList returns a copy, so removing handlers while iterating over it is
            // allowed; afterwards DataReadHandler is null.
            if (DataReadHandler != null)
            {
                foreach (EventHandler d in DataReadHandler.GetInvocationList().Cast<EventHandler>())
                {
                    DataReadHandler -= d;
                }
            }
        }
        #endregion
    }
}
