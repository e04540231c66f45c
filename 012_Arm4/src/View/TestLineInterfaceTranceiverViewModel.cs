/*
 * Test page that coordinates two line-interface cards. On a config update it builds and updates
 * the receiver models (state and command check for each card), then the transmitter models (state
 * for both cards and command sending for card 1). Each timer tick first rereads the test-mode
 * flag, bit 64 in the first byte of the terminal-mode block, and clears values when the flag is
 * off. It then refreshes all seven child models. ChangeTestMode switches the flag by writing 0 or
 * 64, and switching off first zeroes the device's command and receiver buffers.
 */
namespace Arm4.View
{
    using System.Linq;
    using Arm4.Model;
    using Melrevio.CZGLib.CZG2;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Вид для приемо-передатчика интерфейсного модуля
    /// </summary>
    internal class TestLineInterfaceTranceiverViewModel : TestPageViewModel
    {
        /// <summary>
        /// Доступны ли кнопка переключения Тест-режима
        /// </summary>
        public bool _testModeBtnEnabled;

        /// <summary>
        /// Интерфейсный модуль "Состояние передатчика" - Карта 1
        /// </summary>
        public TestLineInterfaceTransmitterViewModel TestStateFirstInterfaceTransmitter { get; set; }

        /// <summary>
        /// Интерфейсный модуль "Состояние приемника" - Карта 1
        /// </summary>
        public TestLineInterfaceReceiverViewModel TestStateFirstInterfaceReceiver { get; set; }

        /// <summary>
        /// Интерфейсный модуль "Осуществление подачи команды" - Карта 1
        /// </summary>
        public TestLineInterfaceTransmitterViewModel TestInterfaceTransmitter { get; set; }

        /// <summary>
        /// Интерфейсный модуль "Проверка команды" - Карта 1
        /// </summary>
        public TestLineInterfaceReceiverViewModel TestFirstInterfaceReceiver { get; set; }

        /// <summary>
        /// Интерфейсный модуль "Состояние передатчика" - Карта 2
        /// </summary>
        public TestLineInterfaceTransmitterViewModel TestStateSecondInterfaceTransmitter { get; set; }

        /// <summary>
        /// Интерфейсный модуль "Состояние приемника" - Карта 2
        /// </summary>
        public TestLineInterfaceReceiverViewModel TestStateSecondInterfaceReceiver { get; set; }

        /// <summary>
        /// Интерфейсный модуль "Проверка команды" - Карта 2
        /// </summary>
        public TestLineInterfaceReceiverViewModel TestSecondInterfaceReceiver { get; set; }

        /// <summary>
        /// Включен ли первый интерфейсный модуль
        /// </summary>
        public bool IsFirstInterfaceEnabled { get; set; }

        /// <summary>
        /// Включен ли второй интерфейсный модуль
        /// </summary>
        public bool IsSecondInterfaceEnabled { get; set; }

        public DelegateCommand ChangeTestModeCommand { get; set; }

        public DelegateCommand EnableLineInterfaceOpenCommand { get; set; }

        public DelegateCommand TestLineInterfaceCloseCommand { get; set; }

        /// <summary>
        /// Доступна ли кнопка переключения Тест-режима
        /// </summary>
        public bool TestModeBtnEnabled
        {
            get { return _testModeBtnEnabled; }
            set
            {
                _testModeBtnEnabled = value;
                OnPropertyChanged("TestModeBtnEnabled");
            }
        }

        /// <summary>
        /// Номер первого интерфейсного модуля (нумерация с 1-го индекса)
        /// </summary>
        public int FirstLineInterface = 1;

        /// <summary>
        /// Номер второго интерфейсного модуля (нумерация с 1-го индекса)
        /// </summary>
        public int SecondLineInterface = 2;

        /// <summary>
        /// Wires the deactivation hook and the two commands used by the view.
        /// </summary>
        public TestLineInterfaceTranceiverViewModel()
        {
            DeactivateAction = Deactivate;
            ChangeTestModeCommand = new DelegateCommand(ChangeTestModeFunc);
            EnableLineInterfaceOpenCommand = new DelegateCommand(EnableLineInterfaceOpenFunc);
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            // A null config leaves both cards disabled; ?. guards only config, and indices 0 and 1
            // expect at least two line interfaces.
            IsFirstInterfaceEnabled = config?.UpaskInterfaceSettings.LineInterfaces[0].GeneralParams.EnableLineInterface ?? false;
            IsSecondInterfaceEnabled = config?.UpaskInterfaceSettings.LineInterfaces[1].GeneralParams.EnableLineInterface ?? false;

            // Сначала необходимо инициализировать качественные сигналы
            TestStateFirstInterfaceReceiver = new TestLineInterfaceReceiverViewModel(this, 0, true);
            // Arguments are the card index (0 or 1) and whether the model shows state (true) or
            // command checks (false).
            TestFirstInterfaceReceiver = new TestLineInterfaceReceiverViewModel(this, 0, false);
            TestStateSecondInterfaceReceiver = new TestLineInterfaceReceiverViewModel(this, 1, true);
            TestSecondInterfaceReceiver = new TestLineInterfaceReceiverViewModel(this, 1, false);
            TestStateFirstInterfaceReceiver.Update(config);
            TestFirstInterfaceReceiver.Update(config);
            TestStateSecondInterfaceReceiver.Update(config);
            TestSecondInterfaceReceiver.Update(config);

            // Card 2 gets no command-sending transmitter; only card 1 can send commands.
            TestStateFirstInterfaceTransmitter = new TestLineInterfaceTransmitterViewModel(this, 0, true);
            TestInterfaceTransmitter = new TestLineInterfaceTransmitterViewModel(this, 0, false);
            TestStateSecondInterfaceTransmitter = new TestLineInterfaceTransmitterViewModel(this, 1, true);

            TestStateFirstInterfaceTransmitter.Update(config);
            TestInterfaceTransmitter.Update(config);
            TestStateSecondInterfaceTransmitter.Update(config);
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // UpdateState runs before the children refresh, so each child reads the test mode just
            // taken from the device.
            base.OnUpdateTimer(connection, memoryMap);
            // The button is enabled from the first tick on.
            TestModeBtnEnabled = true;
            UpdateState();
            TestStateFirstInterfaceReceiver.UpdateData();
            TestFirstInterfaceReceiver.UpdateData();
            TestStateFirstInterfaceTransmitter.UpdateData();
            TestInterfaceTransmitter.UpdateData();
            TestStateSecondInterfaceReceiver.UpdateData();
            TestSecondInterfaceReceiver.UpdateData();
            TestStateSecondInterfaceTransmitter.UpdateData();
            OnPropertyChanged("TestMode");
            OnPropertyChanged("TestModeBtnEnabled");
        }

        public void ChangeTestModeFunc(object obj) => ChangeTestMode();

        /// <summary>
        /// деактивация Тест200
        /// </summary>
        public void Deactivate()
        {
            // Toggles only while test mode is on, so deactivation never switches it on.
            if (TestMode)
                ChangeTestMode();
        }

        /// <summary>
        /// Только ли для чтения модуль (не поддерживается конфигурацией)
        /// </summary>
        /// <returns>Признак только для чтения</returns>
        public override bool CheckReadonly()
        {
            // Read-only when the current configuration does not support DIU.
            return !MainViewModel.T200Static.Config.DIUSupported();
        }

        /// <summary>
        /// Очистка значений управляющих команд и ответов
        /// </summary>
        public void ClearValues()
        {
            // Clears only the local values of all seven child models; device memory is not touched
            // here.
            TestStateFirstInterfaceTransmitter.Clear();
            TestStateSecondInterfaceTransmitter.Clear();
            TestInterfaceTransmitter.Clear();
            TestFirstInterfaceReceiver.Clear();
            TestSecondInterfaceReceiver.Clear();
            TestStateFirstInterfaceReceiver.Clear();
            TestStateSecondInterfaceReceiver.Clear();
        }

        /// <summary>
        /// Обновление состояния Тест-режима
        /// </summary>
        public void UpdateState()
        {
            MemoryMap memoryMap = MainViewModel.T200Static.MemoryMap;
            MemoryBlock regimeBlock = memoryMap.LineInterfaceTerminalModeState;
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(regimeBlock);

            // On only when the read returned data with bit 64 set in the first byte, e.g. 0x41 is
            // on and 0x01 is off; a null or empty read counts as off.
            TestMode = regimeBlock.Data != null && regimeBlock.Data.Any() && (regimeBlock.Data[0] & 64) != 0;

            if (!TestMode)
            {
                // Сброс значений при выходе из тест-режима
                ClearValues();
            }

            // Notifies the mode and the properties shown for it, so the message and button text
            // follow the device.
            OnPropertyChanged ("TestMode");
            OnPropertyChanged ("TestModeMsg");
            OnPropertyChanged ("TestModeBtn");
        }

        /// <summary>
        /// Очистка автоматического кодирования команд, что бы не срабатывал таймер команд
        /// Очистка состояний приёмников
        /// </summary>
        public void ClearTestCommandValues()
        {
            MemoryMap memoryMap = MainViewModel.T200Static.MemoryMap;
            // 24 zero bytes clear both the transmitter and receiver command blocks.
            byte[] clearVal = new byte[24];
            MainViewModel.T200Static.Connection.WriteMemoryLaddr(memoryMap.LineInterfaceTestTransmitterCommands.Address, clearVal);
            MainViewModel.T200Static.Connection.WriteMemoryLaddr(memoryMap.LineInterfaceTestReceiverCommands.Address, clearVal);

            // Then 4 zero bytes clear each card's state receiver block.
            clearVal = new byte[4];
            MainViewModel.T200Static.Connection.WriteMemoryLaddr(memoryMap.LineInterfaceTestFirstStateReceiver.Address, clearVal);
            MainViewModel.T200Static.Connection.WriteMemoryLaddr(memoryMap.LineInterfaceTestSecondStateReceiver.Address, clearVal);

            // Writes 0 while TestMode is on (and 64 otherwise); the mode word is written after the
            // buffers are cleared.
            MainViewModel.T200Static.Connection.Client.WriteWord(
                MainViewModel.T200Static.MemoryMap.LineInterfaceTerminalModeState.Address, TestMode ? 0 : 64);
            ClearValues();
        }

        public void ChangeTestMode()
        {
            // Returns without any change when CheckTestMode refuses the switch.
            if (!CheckTestMode())
                return;
            if (TestMode)
            {
                // Отключение тест-режима
                ClearTestCommandValues();
            }
            else
            {
                // Включение тест-режима
                if (!MainViewModel.T200Static.Connection.Client.WriteWord(
                    MainViewModel.T200Static.MemoryMap.LineInterfaceTerminalModeState.Address,TestMode ? 0 : 64))
                    Message.Error(Cfg.Properties.Resources.ErrorWritingToBuffer);
            }
            // TestMode itself is not reread here, so children refresh with the old mode; the new
            // mode appears after the next UpdateState.
            TestStateFirstInterfaceReceiver.UpdateData();
            TestFirstInterfaceReceiver.UpdateData();
            TestStateFirstInterfaceTransmitter.UpdateData();
            TestInterfaceTransmitter.UpdateData();
            TestStateSecondInterfaceReceiver.UpdateData();
            TestSecondInterfaceReceiver.UpdateData();
            TestStateSecondInterfaceTransmitter.UpdateData();
            OnPropertyChanged("TestMode");
            OnPropertyChanged("TestModeMsg");
            OnPropertyChanged("TestModeBtn");
        }

        private void EnableLineInterfaceOpenFunc(object obj)
        {
            // Opens the page whose title matches the common-parameters resource; if no page
            // matches, null is passed.
            MainViewModel.SelectionPage(Parent.Pages.FirstOrDefault(x => x.Title.Equals(Cfg.Properties.Resources.CommonParameters)));
        }
    }
}
