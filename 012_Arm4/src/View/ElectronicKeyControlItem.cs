/*
 * Represents one electronic key on the page: it exposes the key's texts and number, holds the
 * state last read by the owner's poll, and sends a new state to the device. Setting State checks
 * StateEnabled and asks for confirmation, then writes through one of two memory protocols chosen
 * by Is4512Or5003. The write leaves _state unchanged, so the shown state changes only when the
 * next poll calls UpdateState.
 */
using Arm4.Model;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using System;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View
{ 
    class ElectronicKeyControlItem : ViewModelBase<EckPageViewModel>
    {
         bool _state;

        private const int ConfirmationTimeoutMs = 5000;
        private const int ConfirmationPollMs = 50;

        public ElectronicKeyControlItem(EckPageViewModel owner, ElectronicKey eKey, int numeric = -1) : base(owner)
        {
            ElectronicKey = eKey;
            // Index is derived from ElectronicKey, so ElectronicKey must be assigned first. A
            // negative numeric, as passed by the unsupported branch, falls back to the one-based
            // key index.
            Numeric = numeric < 0 ? Index : numeric;
        }

        public ElectronicKey ElectronicKey { get; }

        public CzgConfig2 Config2 { get => MainViewModel.T200Static.Config; }

        public int Index { get => ElectronicKey.Index + 1; }

        public int Numeric { get; private set; }

        public string Name { get => ElectronicKey.Name; }

        public string DescA { get => ElectronicKey.DescActive; }

        public string DescP { get => ElectronicKey.DescPassive; }

        public bool State
        {
            get => _state;
            set => SetState(value);
        }

        public bool EckEnabled { get => MainViewModel.AllowUserPermission(Terminal200Permissions.S_Ctrl); }

        public bool StateEnabled
        {
            // Editing needs the control permission, loaded terminal info and no local-remote
            // control. In the LocalRelaySecondStage mode on the two listed versions, the key with
            // Index 1 stays locked.
            get => EckEnabled && MainViewModel.Instance.TerminalInfo != null
                && !((TerminalInfoViewModel)MainViewModel.Instance.TerminalInfo).LocalRemoteControl
                && (!(Config2.ControlModeSource.ControlMode == CzgControlSourceMode.LocalRelaySecondStage
                    && (Config2.CzgVersion == "4.5.1.1" || Config2.CzgVersion == "4.5.0.8"))
                || Index != 1);
        }

        public void UpdateState(bool state)
        {
            _state = state;
            OnPropertyChanged("State");
            OnPropertyChanged("StateEnabled");
        }
        public void SetState(bool value)
        {
            if (!StateEnabled)
                return;

            if (!Message.Question(string.Format(Cfg.Properties.Resources.SwitchEcuToState, Index, value ? "1" : "0")))
                return;

            this.WriteValue(value);
        }

        public bool WriteValue(bool value)
        {
            return Config2.Is4512Or5003 ?
                WriteValueFor7112(value) : WriteValue(value, ElectronicKey.Index);
        }

        /// <summary>
        /// Handshake on EckControl: write 1 to unlock, then read the status (3 means unavailable,
        /// and anything but 1 fails). Next it sends the command, waits for a reply and writes 3 to
        /// lock. Each failure throws InfoException inside ProgressView.Execute.
        /// </summary>
        public static bool WriteValue(bool value, int index)
        {
            return ProgressView.Execute(Cfg.Properties.Resources.Processing, () =>
            {
                var term = MainViewModel.T200Static;

                var errorMessage = Cfg.Properties.Resources.EcuControlError;

                //lets write 1 to unlock eckcontrol
                if (!term.Connection.Client.WriteWord(term.MemoryMap.EckControl.Address, 0x0001))
                    throw new InfoException(errorMessage);

                //read status
                if (!term.Connection.ReadMemoryIntoBlock(term.MemoryMap.EckControl))
                    throw new InfoException(errorMessage);

                //test status
                if (term.MemoryMap.EckControl.Data[0] == 3) // no available
                    throw new InfoException(Cfg.Properties.Resources.ControlEckNotAvailable);

                if (term.MemoryMap.EckControl.Data[0] != 1) // unlocked
                    throw new InfoException(errorMessage);

                //lets write command
                byte[] buffer = new byte[6];
                // Six-byte command: byte 0 is 2, bytes 2–3 hold the zero-based key index in
                // BitConverter's byte order, and byte 4 holds the new value; bytes 1 and 5 stay
                // zero.
                buffer[0] = 2;  // set command
                Buffer.BlockCopy(System.BitConverter.GetBytes((short)index), 0, buffer, 2, 2);
                buffer[4] = (byte)(value ? 1 : 0);

                if (!term.Connection.WriteMemoryLaddr(term.MemoryMap.EckControl.Address, buffer))
                    throw new InfoException(errorMessage);

                // Clears the cached status so the loop below waits for a new, non-zero reply from
                // the device, for at most ConfirmationTimeoutMs.
                term.MemoryMap.EckControl.Data[0] = 0;

                //waiting confirmation
                var waitTimer = System.Diagnostics.Stopwatch.StartNew();
                while (term.MemoryMap.EckControl.Data[0] == 0)
                {
                    if (waitTimer.ElapsedMilliseconds > ConfirmationTimeoutMs)
                        throw new InfoException(errorMessage);
                    if (!term.Connection.ReadMemoryIntoBlock(term.MemoryMap.EckControl))
                        throw new InfoException(errorMessage);
                    // Sleeping only while the reply is still zero lets a reply end the loop
                    // without an extra 50 ms delay.
                    if (term.MemoryMap.EckControl.Data[0] == 0)
                        System.Threading.Thread.Sleep(ConfirmationPollMs);
                }

                //lets lock again
                if (!term.Connection.Client.WriteWord(term.MemoryMap.EckControl.Address, 0x0003))
                    throw new InfoException(errorMessage);

            }, false, false);
        }

        public bool WriteValueFor7112(bool value)
        {
            return ProgressView.Execute(Cfg.Properties.Resources.Processing, () =>
            {
                var term = MainViewModel.T200Static;
                var block = term.MemoryMap?.EckControl;
                if (block == null)
                    return;

                // A missing block or a failed read returns without writing and without raising an
                // error.
                if (!term.Connection.ReadMemoryIntoBlock(term.MemoryMap.EckControl))
                    return;

                // Each 16-bit word holds four keys as 4-bit nibbles. Key Index 5 reads the word at
                // byte offset SkipCountByte + 2 and changes nibble 1 (bits 4–7).
                var readValue = System.BitConverter.ToUInt16(block.Data, Owner.SkipCountByte + (ElectronicKey.Index / 4 * 2));
                var m16 = new byte[4];
                for (int i = 0; i < m16.Length; i++)
                    m16[i] = (byte)((readValue >> (i * 4)) & 0xf);

                m16[ElectronicKey.Index % 4] = (byte)(value ? 1 : 0);
                short i16_var = 0;
                // The nibbles occupy separate bits, so adding the shifted values rebuilds the word
                // with only the chosen key changed.
                for (int i = 0; i < m16.Length; i++)
                    i16_var +=(short)(m16[i] << (4 * i));

                // The word is written back at Address + SkipCountByte / 2 + Index / 4, which for
                // Index 5 is Address + SkipCountByte / 2 + 1.
                term.Connection.WriteMemoryLaddr(term.MemoryMap.EckControl.Address + (Owner.SkipCountByte / 2) + ElectronicKey.Index / 4, BitConverter.GetBytes(i16_var));
            }, false, false);
        }
    }
}
