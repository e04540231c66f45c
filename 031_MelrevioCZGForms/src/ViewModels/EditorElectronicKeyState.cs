/*
 * Switches an electronic key on or off on a terminal through a handshake over memory block 149.
 * Each step is queued on the terminal's memory writer or reader, which calls back into this object
 * with a client id that marks the step. The chain writes 1, reads and checks for status 1, writes
 * the key command, polls until the status is no longer 0, then writes 3. IsRun and the terminal's
 * SettingsUpdating mark the handshake as in progress, and error paths restore Index to the active
 * settings index.
 */
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGForms.Properties;
using System.Linq;
using Melrevio.Common;
using System;
using Melrevio.ARMLib.Terminals.TerminalE3;
using System.Collections.Generic;

namespace Melrevio.CZGForms.ViewModels
{
    public class EditorElectronicKeyState : ISubscriberWrite, ISubscriber
    {
        private readonly LZGMemoryBlock lzgMemoryBlockTest = null;
        public bool IsRun = false;
        Terminal _terminal;
        ElectronicKey _ekey;
        /// <summary>
        /// Starts as the active settings index. StartСhange sets it to the suite named after the
        /// key, and errors reset it.
        /// </summary>
        public int Index = 0;
        bool _newState;
        public delegate void WriteLogHandler(string message);
        public WriteLogHandler WriteLog;
        public EditorElectronicKeyState(Terminal terminal)
        {
            _terminal = terminal;
            lzgMemoryBlockTest = _terminal?.MemMapManager[149];
            Index = terminal?.Config91.SettingSuiteList.ActiveSettingsIndex ?? 0;
        }
        /// <summary>
        /// When err is true, Index goes back to the active suite and SettingsUpdating is cleared.
        /// </summary>
        public void UpdateEckForm(bool err=false)
        {
            _terminal.UpdateECKForm?.Invoke();
            if (err)
            {
                Index = _terminal.Config91.SettingSuiteList.ActiveSettingsIndex;
                _terminal.SettingsUpdating = false;
            }
        }
        public void StartСhange(ElectronicKey ekey, bool newState)
        {
            _ekey = ekey;
            _newState = newState;
            IsRun = true;
            _terminal.SettingsUpdating = true;
            var setting = _terminal.Config91.SettingSuiteList.FirstOrDefault(gr => gr.Name == ekey.Name);
            // If no settings suite has the key's name, the previous Index is kept.
            Index = setting?.Index ?? Index;
            _terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockTest.Address, 1, BitConverter.GetBytes((short)1).ToList()), this, 0);
        }
        /// <summary>
        /// A completed write with id 0 or 1 is followed by a read of the whole block under the same
        /// id. The closing write with id 2 ends the chain.
        /// </summary>
        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case 0:
                    _terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTest.Address, lzgMemoryBlockTest.Size), this, 0); break;
                case 1:
                    _terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTest.Address, lzgMemoryBlockTest.Size), this, 1); break;
            }
        }        
        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            IsRun = false;
            // A failure of the closing write (id 2) is not reported, because success has already
            // been logged by then.
            if (clientid != 2)
                ShowError();            
        }
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // The first four bytes of the read are dropped, so that data[0] is the status byte.
            data.RemoveRange(0, 4);
            switch (clientid)
            {
                case 0:
                    if (data[0] == 1)
                    {
                        // The command frame is 2, the key index, then 1 or 0 for the new state,
                        // with each value followed by a zero byte.
                        var d = new byte[] { 0x02, 0x00, (byte)_ekey.Index, 0x00, (byte)(_newState ? 0x01 : 0x00), 0x00 }.ToList();
                        _terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockTest.Address, 3, d), this, 1);
                    }
                    else
                    {
                        ShowError();
                    }
                    break;
                case 1:
                    // Status 2 or 3 is a failure and status 0 triggers another read of the same
                    // block. Any other value counts as success.
                    if (data[0] == 2 || data[0] == 3)
                    {
                        ShowError();
                    }
                    else if (data[0] == 0)
                    {
                        _terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTest.Address, lzgMemoryBlockTest.Size), this, 1);
                    }
                    else
                    {
                        _terminal.MemoryWriter.Add(new MemWriterInfo(lzgMemoryBlockTest.Address, 1, BitConverter.GetBytes((short)3).ToList()), this, 2);
                        WriteLog?.Invoke(string.Format(Resources.EditorElectronicKeyState_ECKstateChangedSuccessfully, _ekey.Index + 1, _ekey.Name));
                        IsRun = false;
                        _terminal.SettingsUpdating = false;
                        UpdateEckForm();
                    }
                    break;
            }
        }
        /// <summary>
        /// A failed read restores state without showing a message.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            IsRun = false;
            UpdateEckForm(true);
        }
        /// <summary>
        /// The same text goes to the log and to an error dialog, and the key number is shown as
        /// Index + 1.
        /// </summary>
        void ShowError()
        {
            WriteLog?.Invoke(string.Format(Resources.EditorElectronicKeyState_ECKstateNotChanged, _ekey.Index + 1, _ekey.Name));
            Common.Common.ShowError(string.Format(Resources.EditorElectronicKeyState_ECKstateNotChanged, _ekey.Index + 1, _ekey.Name));
            UpdateEckForm(true);
            IsRun = false;
        }
    }
}
