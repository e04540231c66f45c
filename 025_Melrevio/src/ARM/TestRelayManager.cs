/*
 * Sends test relay commands to a terminal by writing one fixed-size block of its memory, then
 * reports how the write ended. The constructor picks the block, using the 2191 variant when the
 * terminal reports IsADSP2191. Each Write overload packs 16-bit words: a leading command word 1, 2
 * or 3, followed by buffer codes and masks and then zero padding. It queues the buffer on the
 * terminal's MemoryWriter under client id 1. The writer then calls Handle or HandleError, which
 * raise CompleteHandler with Ok or Error and log a message.
 */
using System;
using System.Collections.Generic;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.Common;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Properties;

namespace Melrevio.ARM
{
    /// <summary>
    /// Зависимый слэйв, отвечающий за функционал управляющий релейкой
    /// </summary>

    public class TestRelayManager : ISubscriberWrite
    {
        /// <summary>
        /// The client id given to MemoryWriter; Handle and HandleError ignore replies that carry
        /// any other id.
        /// </summary>
        const int TestRelayClientWriteID = 1;

        private Terminal m_Terminal;
        /// <summary>
        /// Write-only and set once from the constructor. A null terminal leaves the block unset, so
        /// Write needs a non-null terminal.
        /// </summary>
        private Terminal Terminal
        {
            set
            {
                m_Terminal = value;
                if (m_Terminal == null) return;
                lzgMemoryBlockTestRelaySettings = m_Terminal.IsADSP2191 ? m_Terminal.MemMapManager[MemoryIndexes.INPUT_TestRelay_DSP2191] : m_Terminal.MemMapManager[MemoryIndexes.INPUT_TestRelay];
            }
        }

        private LZGMemoryBlock lzgMemoryBlockTestRelaySettings;

        public event CompleteEventHandler CompleteHandler = null;

        public TestRelayManager(Terminal terminal)
        {
            Terminal = terminal;
        }

        /// <summary>
        /// Listeners of CompleteHandler run before the debug message is logged.
        /// </summary>
        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case TestRelayClientWriteID:
                    OnComplete(new CompleteEventArgs(CompleteState.Ok));
                    DebugManager.AppendDebugMessageWithLevel(Resources.TestRelayManager_Handle, DebugLevel.AutoMessage);
                    break;
            }
        }

        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case TestRelayClientWriteID:
                    OnComplete(new CompleteEventArgs(CompleteState.Error));
                    DebugManager.AppendDebugMessageWithLevel(Resources.TestRelayManager_HandleError, DebugLevel.AutoMessage);
                    break;
            }
        }

        private void OnComplete(CompleteEventArgs e)
        {
            if (CompleteHandler != null)
                CompleteHandler(this, e);
        }

        /// <summary>
        /// Command 1 carries three words: the command, the source buffer code and the source mask.
        /// Zero words then bring the buffer to Size words; Size 10 adds 7 zeros, for 20 bytes. For
        /// Size below 3, no padding is added. Each word uses BitConverter's machine byte order.
        /// </summary>
        public void Write(UInt16 TestRelayFromBufferCode, UInt16 TestRelayFromMask)
        {
            DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.TestRelayManager_Write_Msg, TestRelayFromBufferCode, TestRelayFromMask), DebugLevel.AutoMessage);
            // создание буфера для записи {
            List<byte> data = new List<byte>();
            UInt16 val = 1;
            data.AddRange(BitConverter.GetBytes(val));
            val = TestRelayFromBufferCode;
            data.AddRange(BitConverter.GetBytes(val));
            val = TestRelayFromMask;
            data.AddRange(BitConverter.GetBytes(val));
            val = 0;
            for (int i = 0; i < (lzgMemoryBlockTestRelaySettings.Size - 3); i++) data.AddRange(BitConverter.GetBytes(val));
            // }
            m_Terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockTestRelaySettings.Address, lzgMemoryBlockTestRelaySettings.Size, data, 0, null), this, TestRelayClientWriteID);
        }

        /// <summary>
        /// Command 2 carries seven words: the test relay source, an additional send source and an
        /// additional send target, each given as a buffer code and a mask, followed by padding to
        /// Size words.
        /// </summary>
        public void Write(UInt16 TestRelayFromBufferCode, UInt16 TestRelayFromMask, UInt16 AddSendFromBufferCode, UInt16 AddSendFromMask, UInt16 AddSendToBufferCode, UInt16 AddSendToMask)
        {
            DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.TestRelayManager_Write_Msg2, TestRelayFromBufferCode, TestRelayFromMask, AddSendFromBufferCode, AddSendFromMask, AddSendToBufferCode, AddSendToMask), DebugLevel.AutoMessage);
            // создание буфера для записи {
            List<byte> data = new List<byte>();
            UInt16 val = 2;
            data.AddRange(BitConverter.GetBytes(val));
            val = TestRelayFromBufferCode;
            data.AddRange(BitConverter.GetBytes(val));
            val = TestRelayFromMask;
            data.AddRange(BitConverter.GetBytes(val));
            val = AddSendFromBufferCode;
            data.AddRange(BitConverter.GetBytes(val));
            val = AddSendFromMask;
            data.AddRange(BitConverter.GetBytes(val));
            val = AddSendToBufferCode;
            data.AddRange(BitConverter.GetBytes(val));
            val = AddSendToMask;
            data.AddRange(BitConverter.GetBytes(val));
            val = 0;
            for (int i = 0; i < (lzgMemoryBlockTestRelaySettings.Size - 7); i++) data.AddRange(BitConverter.GetBytes(val));
            // }
            m_Terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockTestRelaySettings.Address, lzgMemoryBlockTestRelaySettings.Size, data, 0, null), this, TestRelayClientWriteID);
        }

        /// <summary>
        /// Command 3 keeps command 2's seven-word layout but leaves words four and five zero,
        /// putting the logic element code and mask in words six and seven.
        /// </summary>
        public void Write(UInt16 TestRelayFromBufferCode, UInt16 TestRelayFromMask, UInt16 LogicElementBufferCode, UInt16 LogicElementMask)
        {
            DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.TestRelayManager_Write_Msg3, TestRelayFromBufferCode, TestRelayFromMask, LogicElementBufferCode, LogicElementMask), DebugLevel.AutoMessage);
            // создание буфера для записи {
            List<byte> data = new List<byte>();
            UInt16 val = 3;
            data.AddRange(BitConverter.GetBytes(val));
            val = TestRelayFromBufferCode;
            data.AddRange(BitConverter.GetBytes(val));
            val = TestRelayFromMask;
            data.AddRange(BitConverter.GetBytes(val));
            val = 0;
            data.AddRange(BitConverter.GetBytes(val));
            val = 0;
            data.AddRange(BitConverter.GetBytes(val));
            val = LogicElementBufferCode;
            data.AddRange(BitConverter.GetBytes(val));
            val = LogicElementMask;
            data.AddRange(BitConverter.GetBytes(val));
            val = 0;
            for (int i = 0; i < (lzgMemoryBlockTestRelaySettings.Size - 7); i++) data.AddRange(BitConverter.GetBytes(val));
            // }
            m_Terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockTestRelaySettings.Address, lzgMemoryBlockTestRelaySettings.Size, data, 0, null), this, TestRelayClientWriteID);
        }
    }
}
