/*
 * Test page for discrete transmitter commands. OnUpdate builds one item per HF command whose mask
 * includes the configured function, or several items for commands that expand. Items get
 * consecutive bit indices into the shared State bit array. An item's Value reads its bit; setting
 * it calls SetValue, which writes a 12-byte command block to the device, waits, and reads it back
 * through UpdateData. UpdateData rebuilds State with at most one bit set. Offset links list
 * positions to device signal numbers in both directions, and test mode is read from and switched
 * by the owner page.
 */
namespace Arm4.View
{
    using Arm4.Model;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.UPASK;
    using Melrevio.CZGLib.LZG2.DigitalProcessUnit;
    using Syrotec.AltFXtension;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Логика тестирования Дискретные сигналы
    /// </summary>
    internal class TestDigitalTransmitterViewModel : TestPageViewModel
    {
        public bool TransmitterVisible { get; set; }

        /// <summary>
        /// Тест-режим
        /// </summary>
        public override bool TestMode => owner.TestMode;
        
        /// <summary>
        /// Состояние выходных сигналов
        /// </summary>
        public BitArray State;

        /// <summary>
        /// Команды отправки информации
        /// </summary>
        public List<TestDigitalTransmitterItemViewModel> Commands { get; private set; }

        public CzgConfig2 Config;

        /// <summary>
        /// Set in OnUpdate: ISHFTT and ISHFTK mark the ShftT and ShftK functions, ISHFT either one;
        /// ISHFT picks the offset and which byte of the read block holds the current signal.
        /// </summary>
        public bool ISHFTK, ISHFTT,ISHFT;
        
        /// <summary>
        /// Rotation between list position and device signal number: 3 for the ShftT and ShftK
        /// functions, 1 for every other function.
        /// </summary>
        public int Offset;

        private int _countWord;
        private readonly TestUpaskDigitalTranceiverViewModel owner;

        public TestDigitalTransmitterViewModel(TestUpaskDigitalTranceiverViewModel model, CzgConfig2 _config)
        {
            DeactivateAction = Deactivate;

            // Starts at 64 bits; UpdateData may replace it with an array sized to Commands.Count.
            State = new BitArray(64);
            Config = _config;
            this.owner = model;
        }

        /// <summary>
        /// Сдвигаем индекс в массиве
        /// </summary>
        /// <param name="index">Индекс, который необходимо сдвинуть</param>
        /// <returns>Сдвинутый индекс</returns>
        private int IndexOffset(int index)
        {
            // Adding Count before the modulo keeps the result non-negative when index is less than
            // Offset, e.g. with 10 commands and Offset 3, index 0 gives 7 and index 5 gives 2.
            // Commands must be non-empty, or the modulo divides by zero.
            return (index + Commands.Count - Offset) % Commands.Count;
        }

        protected override void OnUpdate()
        {
            TransmitterVisible = Config.UpaskSettings.HasTransmitter;

            Commands = new List<TestDigitalTransmitterItemViewModel>();
            // Function enum value minus one is the bit tested in each command's Mask, e.g. value 2
            // tests bit 1 (mask 0b10).
            var function = (int)Config.UpaskDigitalSettings.Function - 1;

            ISHFTT = Config.UpaskDigitalSettings.Function == UPASKFunction.ShftT;
            ISHFTK = Config.UpaskDigitalSettings.Function == UPASKFunction.ShftK;
            ISHFT = ISHFTT || ISHFTK;

            Offset = ISHFT ? 3 : 1;

            var commandsFunc = Config.LZGConfig.DigitalProcessBlock.TransmitterHFSignals
                                .Where(x => (x.Mask & (1 << function)) != 0);

            int i = 0;
            foreach (LzgDigitalProcessUnitHfCommand t in commandsFunc)
            {
                // A CmdCount of 0 gives a single item wrapping the command itself.
                if (t.CmdCount == 0)
                {
                    Commands.Add(new TestDigitalTransmitterItemViewModel(this, t, i++));
                }
                else
                {
                    // CmdCount above 1 gives that many items; a count of exactly 1 (or a negative
                    // count) expands to one item per configured transmitter signal.
                    var commands = t.CmdCount > 1 ? t.CmdCount : Config.UpaskDigitalSettings.Transmitter.Signals.Count;
                    int cmdNumber = 1;
                    string name = t.SignalName;

                    for (int j = 0; j < commands; j++)
                    {
                        // Each expanded item wraps its own new command object, so assigning Name
                        // renames that object and leaves t unchanged; a signal named "X" with 3
                        // commands gives "X 1", "X 2" and "X 3".
                        Commands.Add(new TestDigitalTransmitterItemViewModel(
                            this,
                            new LzgDigitalProcessUnitHfCommand(commandsFunc.ToList(),
                                                               new Melrevio.CZGLib.LZG2.LZGLangStringParameter("", "", ""),
                                                               0,
                                                               0,
                                                               false),
                            i++)
                              {
                                Name = name + " " + cmdNumber++
                              });
                    }


                }

            }
            // Raised once the list is complete, so bindings never see a partly built list.
            OnPropertyChanged(() => Commands);

            _countWord = WordsCount(Commands.Count, 16);
            State.SetAll(false);
        }

        public void ClearValues()
        {
            // Clears every bit, then has each item re-raise Value so the view shows all commands
            // off.
            State.SetAll(false);
            foreach (TestDigitalTransmitterItemViewModel transmitterItemViewModel in Commands)
            {
                transmitterItemViewModel.NotifyUpdate();
            }
        }

        public void UpdateData()
        {
            MemoryBlock transmitterTest = MainViewModel.T200Static.MemoryMap.DigitalTransmitterTest;
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(transmitterTest);

            // State is decoded only in test mode with a successful read; otherwise the previous
            // State stays until it is cleared below.
            if (TestMode && transmitterTest.Data != null)
            {
                // Получаем текущее состояние передатчика
                var _cmdWord1 = ISHFT ? transmitterTest.Data[9] : transmitterTest.Data[0];
                // A non-zero byte is a 1-based device signal number, mapped back to a list
                // position as the reverse of IndexOffset, e.g. with 10 commands and Offset 3,
                // signal 8 gives (8 - 1 + 3) % 10 = 0.
                State = _cmdWord1 != 0
                        ? new BitArray(Commands.Count) { [(_cmdWord1 - 1 + Offset) % Commands.Count] = true }
                        : new BitArray(Commands.Count);
            }

            foreach (var command in Commands)
                command.NotifyUpdate();

            if (!TestMode)
                State.SetAll(false);
        }

        /// <summary>
        /// Установка значения команды
        /// </summary>
        /// <param name="transmitterCell">модель ячейки</param>
        /// <param name="value">значение: 0 - выключить, 1 - включить</param>
        public void SetValue(TestDigitalTransmitterItemViewModel transmitterCell, bool value)
        {
            if (State == null)
            {
                return;
            }

            int bitIndex = transmitterCell.BitIndex;
            // Ignored outside test mode, or when the index does not fit the current State, which
            // may be sized to Commands.Count.
            if (!TestMode || bitIndex >= State.Length)
            {
                return;
            }

            // Sets only the chosen bit at once, so the view changes before the device readback
            // replaces it.
            State = new BitArray(64) { [bitIndex] = value };
            T200 t200 = MainViewModel.T200Static;
            MemoryBlock transmitterTest = t200.MemoryMap.DigitalTransmitterTest;

            var bytes = new List<byte>();
            // Both cases write 12 bytes: switching on gives 9 zeros, the signal number at byte 10
            // and two zeros; switching off gives 12 zeros.
            Enumerable.Range(1, value ? 9 : 12)
                .ToList().Each(x => bytes.Add(0));

            if (value)
            {
                // 10 байт - Word 3 - Номер управляющего сигнала
                bytes.Add((byte)(IndexOffset(transmitterCell.BitIndex) + 1));
            
                //  11 байт - Word 4, 12 байт - Word 4 доп.кодирование
                bytes.Add(0);
                bytes.Add(0);
            }

            // The 100 ms pause blocks the calling thread and gives the device time before
            // UpdateData reads the block back.
            t200.Connection.WriteMemoryLaddr(transmitterTest.Address, bytes.ToArray());
            Thread.Sleep(100);
            UpdateData();
        }

        public void Deactivate()
        {
            // Acts only while test mode is on, because ChangeTestMode toggles and would otherwise
            // switch it on.
            if (TestMode)
            {
                owner.ChangeTestMode();
            }
        }
    }

    /// <summary>
    /// Модель ячейки таблицы "Дискретные сигналы"
    /// </summary>
    internal class TestDigitalTransmitterItemViewModel : ViewModelBase<TestDigitalTransmitterViewModel>
    {
        public int Count => Owner.Commands.Count;

        /// <summary>
        /// 1-based position in the owner's list; it gives 0 when the item is not in the list.
        /// </summary>
        public int Index => Owner.Commands.IndexOf(this) + 1;

        private readonly LzgDigitalProcessUnitHfCommand _transmitterCommand;

        public UPASKFunction Function;
        
        public string Name
        {
            get
            {
                return _transmitterCommand.SignalName;
            }

            set
            {
                _transmitterCommand.SignalName = value;
            }
        }

        /// <summary>
        /// Position of this item's bit in the owner's State, fixed when the item is built.
        /// </summary>
        public readonly int BitIndex;
        
        public bool Value
        {
            /// <summary>
            /// Состояние ячейки
            /// </summary>
            get
            {
                // A null State reads as off.
                return Owner.State?[BitIndex] ?? false;
            }

            /// <summary>
            /// Устанавливаем значение
            /// </summary>
            set
            {
                // Writes to the device; the new value appears only after the owner's readback.
                Owner.SetValue(this, value);
            }
        }

        /// <summary>
        /// Конструктор модели
        /// </summary>
        /// <param name="owner">Модель основной вкладки (Test200)</param>
        /// <param name="transmitterSignal">Модель данных команды передатчика</param>
        /// <param name="index">индекс байта в массиве для хранения команд</param>
        public TestDigitalTransmitterItemViewModel(TestDigitalTransmitterViewModel owner, LzgDigitalProcessUnitHfCommand transmitterSignal, int index)
            : base(owner)
        {
            _transmitterCommand = transmitterSignal;
            BitIndex = index;
        }

        public void NotifyUpdate()
        {
            // Makes bindings re-read Value from the owner's State.
            OnPropertyChanged("Value");
        }
    }
}
