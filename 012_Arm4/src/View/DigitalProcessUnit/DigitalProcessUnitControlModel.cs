using Arm4.Model;
using Cfg.Modbus;
using Cfg.Properties;
using Melrevio.Base;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Blocks;
using static Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Arm4.View.DigitalProcessUnit
{
    /// <summary>
    /// Control page for the digital processing unit. Commands write to device registers only while
    /// control mode is read back as on.
    /// </summary>
    internal class DigitalProcessUnitControlModel : PageViewModelBase
    {
        private T200 _t200;
        public Timer _timer;
        private DateTime? _repeatStartTime;

        /// <summary>
        /// Команда "Сброс"
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand ResetCommand { get; set; }
        
        /// <summary>
        /// Команда "Пуск-Пн"
        /// </summary>
        public TimedRepeatCommand StartPnCommand { get; set; }
        
        /// <summary>
        /// Команда "Ручной пуск"
        /// </summary>
        public TimedRepeatCommand ManStartCommand { get; set; }
        
        /// <summary>
        /// Команда "Тестовая проверка"
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand StartTestCommand { get; set; }
        
        /// <summary>
        /// Команда "АК проверка выключателя"
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand StartAkCommand { get; set; }
        
        /// <summary>
        /// Команда "Дистанционный сброс"
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand RemoteResetCommand { get; set; }

        /// <summary>
        /// Команда "Дистанционный пуск"
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand RemoteStartCommand { get; set; }

        /// <summary>
        /// Команда "Дистанционный ручной пуск"
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand RemoteManStartCommand { get; set; }

        /// <summary>
        /// Команда "Дистанционный сброс 2-й конец"
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand RemoteResetTwoCommand { get; set; }

        /// <summary>
        /// Команда "Дистанционный пуск 2-й конец"
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand RemoteStartTwoCommand { get; set; }

        /// <summary>
        /// Команда "Дистанционный ручной пуск 2-й конец"
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand RemoteManStartTwoCommand { get; set; }

                
        /// <summary>
        /// Switches control mode off and clears the start commands; see ControlModeFunction.
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand ControlModeCommand { get; set; }

        /// <summary>
        /// Тип блока - трансивер
        /// </summary>
        public bool IsTransceiver => _t200?.Config?.UpaskDigitalSettings.Function == UPASKFunction.Transceiver;

        /// <summary>
        /// Определяет, что у УПАСКа 3 контроллера
        /// </summary>
        public bool IsLineTypeThreeEnd => _t200?.Config?.UpaskDigitalSettings.DigitalProcessParams.LineType == Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData.LineType.ThreeEnd;

        /// <summary>
        /// Тип подключаемого УСП - ПВЗ-90
        /// </summary>
        public bool isRemotePVZ90 => _t200?.Config?.UpaskDigitalSettings.Compatable.RemoteDevice == RemoteDevice.PVZ90;

        /// <summary>
        /// Тип подключаемого УСП - ПВЗ-Л
        /// </summary>
        public bool isRemotePVZL => _t200?.Config?.UpaskDigitalSettings.Compatable.RemoteDevice == RemoteDevice.PVZL;

        /// <summary>
        /// Тип подключаемого УСП - ПВЗ-АКМ
        /// </summary>
        public bool isRemotePVZAKM => _t200?.Config?.UpaskDigitalSettings.Compatable.RemoteDevice == RemoteDevice.PVZAKM;

        /// <summary>
        /// Определяет, что показывать в информационном сообщении "Тестовая проверка"
        /// </summary>
        public string StatusRequestText => string.Format(Resources.StatusRequest, IsLineTypeThreeEnd ? "1" : string.Empty);

        /// <summary>
        /// Определяет, что показывать в информационном сообщении для второй линии "Тестовая проверка"
        /// </summary>
        public string StatusRequestTwoText => string.Format(Resources.StatusRequest, IsLineTypeThreeEnd ? "2" : string.Empty);

        /// <summary>
        /// Определяет, что показывать в ремоут "Дистанционный сброс"
        /// </summary>
        public string RemoteResetText => string.Format(Resources.RemoteReset, IsLineTypeThreeEnd && !(isRemotePVZAKM || isRemotePVZ90 || isRemotePVZL) ? "1" : string.Empty);

        /// <summary>
        /// Определяет, что показывать в ремоут "Дистанционный пуск"
        /// </summary>
        public string RemoteStartText => string.Format(Resources.RemoteStart, IsLineTypeThreeEnd && !(isRemotePVZAKM || isRemotePVZ90 || isRemotePVZL) ? "1" : string.Empty);

        /// <summary>
        /// Определяет, что показывать в ремоут "Дистанционный ручной пуск"
        /// </summary>
        public string RemoteManStartText => string.Format(Resources.RemoteManStart, IsLineTypeThreeEnd && !(isRemotePVZAKM || isRemotePVZ90 || isRemotePVZL) ? "1" : string.Empty);
        
        /// <summary>
        /// Если РУС ПВЗ-АКМ или ПВЗ-90, первый ремоут не отображается
        /// </summary>
        public bool isRemoteStartFirstVis => isRemotePVZ90 || isRemotePVZAKM ? true : false;

        /// <summary>
        /// Если РУС ПВЗ-АКМ или ПВЗ-90, первый ремоут не отображается
        /// </summary>
        public bool isRemoteManStartVis => isRemoteStartFirstVis || isRemotePVZL ? true : false;

        /// <summary>
        /// Если РУС ПВЗ-АКМ, 2-й ремоут не отображается
        /// </summary>
        public bool isRemoteSlowCheckTwoVis => IsLineTypeThreeEnd && isRemotePVZAKM ? true : false;

        /// <summary>
        /// Если не указано, что РУС ПВЗ-АКМ, показывать только 1 или 2 в DP_RemoteTwoCommon
        /// </summary>
        public bool isRemoteTwoVis => IsLineTypeThreeEnd && !(isRemotePVZAKM || isRemotePVZ90 || isRemotePVZL) ? true : false;

        /// <summary>
        /// Высота элементов управления, чтобы при Трансивере -1  в методах не находило 
        /// </summary>
        public int Height => IsLineTypeThreeEnd ? 240 : 150;

        /// <summary>
        /// Результат после нажатия кнопок управления
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// Определяет, активирована ли кнопка "Пуск-Пн" или "Ручной пуск"
        /// если кнопка активирована, то она обеспечивает кол-во повторений команд 30 сек. Если за это время не пришел ответ(сброс кнопки), то сама выключается
        /// </summary>
        public bool IsStartPnInRepeatMode => StartPnCommand?.IsInStartMode ?? false;
        public bool IsManStartInRepeatMode => ManStartCommand?.IsInStartMode ?? false;

        /// <summary>
        /// Проверка режима управления дискретной иформацией
        /// Active - можно управлять командами в элементе управления, меняем цифровые входы в серии
        /// Deactive - нельзя управлять командами в элементе управления, модель автоматически вернет значения к нулю установленные в цифровых входах и выходах
        /// </summary>
        public bool ControlMode { get; set; }

        /// <summary>
        /// В зависимости, что выставлено в режиме управления высвечивается текст во вкладке
        /// </summary>
        public string ControlModeMsg => Resources.ControlModeSpace + (ControlMode ? Resources.ModeIsOn : Resources.ModeIsOff);

        /// <summary>
        /// Изменяет надпись в кнопке После обновлении элемнтов управления на странице начального состояния
        /// </summary>
        public string ControlModeBtn => ControlMode ? Resources.Disable : Resources.Enable;

        /// <summary>
        /// Все кнопки в модуле, так как не проверяем соединение
        /// </summary>
        public bool IsEnabled => true;

        /// <summary>
        /// Метод конструктора
        /// Присваивает new команды
        /// </summary>
        /// <param name="t200"></param>
        public DigitalProcessUnitControlModel(T200 t200)
        {
            // Keeps the device for the configuration flags, while register writes go through
            // MainViewModel.T200Static.
            _t200 = t200;
            // Pulses 128 into the line interface mode register, then writes 0 back.
            ResetCommand = new Telerik.Windows.Controls.DelegateCommand((object o) => ResetFunction(null, 128));
            // Start-Pn and manual start shut each other off: turning one on resets the other,
            // which writes 0 before the new value is repeated.
            StartPnCommand = new TimedRepeatCommand (
                start: () => StartFunction(null, 2),
                reset: () => StartFunction(null, 0),
                onActivate: () => ManStartCommand.Reset(),
                timeout: TimeSpan.FromSeconds(30)
            );
            ManStartCommand = new TimedRepeatCommand
            (
                start: () => StartFunction(null, 3),
                reset: () => StartFunction(null, 0),
                onActivate: () => StartPnCommand.Reset(),
                timeout: TimeSpan.FromSeconds(30)
            );
            // One-shot commands pulse their value into the register and clear it after 100 ms.
            StartTestCommand = new Telerik.Windows.Controls.DelegateCommand((object o) => StartAndResetFunction(null, 1));
            StartAkCommand = new Telerik.Windows.Controls.DelegateCommand((object o) => StartAndResetFunction(null, 4));
            // Remote commands take the high byte, 256 to 1536 in steps of 256, and are ORed with
            // the low byte just read from the device.
            RemoteResetCommand = new Telerik.Windows.Controls.DelegateCommand((object o) => StartAndResetFunction(null, 256, true));
            RemoteStartCommand = new Telerik.Windows.Controls.DelegateCommand((object o) => StartAndResetFunction(null, 512, true));
            RemoteManStartCommand = new Telerik.Windows.Controls.DelegateCommand((object o) => StartAndResetFunction(null, 768, true));
            RemoteResetTwoCommand = new Telerik.Windows.Controls.DelegateCommand((object o) => StartAndResetFunction(null, 1024, true));
            RemoteStartTwoCommand = new Telerik.Windows.Controls.DelegateCommand((object o) => StartAndResetFunction(null, 1280, true));
            RemoteManStartTwoCommand = new Telerik.Windows.Controls.DelegateCommand((object o) => StartAndResetFunction(null, 1536, true));
            ControlModeCommand = new Telerik.Windows.Controls.DelegateCommand(ControlModeFunction);
            // Leaving the page runs the same path as the control mode button.
            DeactivateAction = Deactivate;
        }

        /// <summary>
        /// Метод освобождения ресурсов таймера
        /// </summary>
        public new void Dispose()
        {
            // Also disposes the timer field, which is never set in this class, so that call does
            // nothing here.
            _timer?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Метод обновления 
        /// </summary>
        protected override void OnUpdate()
        {
            // Only the layout flags are raised; the remote label text properties get no notice
            // here.
            OnPropertyChanged("IsLineTypeThreeEnd");
            OnPropertyChanged("isRemotePVZAKM");
            OnPropertyChanged("isRemoteStartFirstVis");
            OnPropertyChanged("isRemoteManStartVis");
            OnPropertyChanged("isRemoteSlowCheckTwoVis");
            OnPropertyChanged("isRemoteTwoVis");
        }

        /// <summary>
        /// Метод повтоного запуска команд при нажатии кнопок "Пуск-Пн" и "Ручной пуск"
        /// </summary>
        private void ManStartUpdate()
        {
            // Re-sends the active start value on each timer tick so the device keeps seeing it
            // until repeat mode ends. Start-Pn wins if both appear active.
            if (ControlMode)
            {
                if (IsStartPnInRepeatMode) StartFunction(null, 2);
                else if (IsManStartInRepeatMode) StartFunction(null, 3);

                OnPropertyChanged("IsManStartInRepeatMode");
                OnPropertyChanged("IsStartPnInRepeatMode");
            }
        }

        /// <summary>
        /// Методв, записывающий результат в общую память по адресу
        /// </summary>
        private void EnableControlModeTest(bool isEnabledMode = true)
        {
            // Writes 1 by default. Writes 0 only when called with false while control mode is on,
            // so the button can only switch the mode off from here.
            var mem = MainViewModel.T200Static.MemoryMap;
            // Skips the write when the map has no control mode register; a failed write shows an
            // error.
            if (mem.DigitalControlModeState != null && !MainViewModel.T200Static.Connection.Client.WriteWord(mem.DigitalControlModeState.Address, !isEnabledMode && ControlMode ? 0 : 1))
                Message.Error(Resources.ErrorWritingToBuffer);
        }

        /// <summary>
        /// При вызове первого вызова METHODS, методы выполняются один раз. 
        /// Методы повторяются только при вызове функции в методе ManStartUpdate. 
        /// Этот метод срабатывает один раз при нажатии кнопки "Пуск-Пн" или "Ручной пуск"
        /// </summary>
        public override void OnUpdateTimer(ITerminal term)
        {
            // Reads the mode first so the writes below use the current device state.
            UpdateState();
            // Writes 1 again on each tick while the mode is on.
            if (ControlMode) EnableControlModeTest();
            ManStartUpdate();
        }

        /// <summary>
        /// Метод, записывающий в сброс
        /// после выполнения функции, делает паузу в 0,1 сек и занулит значение кнопки, возвращая её в начальное состояние
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        private void ResetFunction(object obj, int value) // три сброса НП
        {
            // The write results are ignored, and the 100 ms sleep blocks the calling thread, which
            // is the UI thread for button commands.
            MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.LineInterfaceTerminalModeState.Address, value);
            Thread.Sleep(100);
            MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.LineInterfaceTerminalModeState.Address, 0);
        }

        /// <summary>
        /// Метод, записывающий в регистр дискретного управления.
        /// Если по ремоуту, то делает запрос на текущее состояние регистра состояния 
        /// После перемещает в созданный буфер начало старший разряд, значение состояния кнопок сбрасывается, но сохраняются значения процесса УПАСКА.
        /// и переводит значение в формат UInt16
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        /// <param name="state"></param>
        private void StartFunction(object obj, int value, bool state = false) // треугольник команд ДУ
        {
            // Does nothing unless control mode is on and the register exists in the map.
            if (MainViewModel.T200Static.MemoryMap.DigitalUpaskState != null && ControlMode)
            {
                if (state)
                {
                    MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(MainViewModel.T200Static.MemoryMap.DigitalUpaskState);
                    // Reads the first two data bytes little-endian, as BitConverter does on x86,
                    // so the low byte of the word is the first byte.
                    ushort mask = BitConverter.ToUInt16(MainViewModel.T200Static.MemoryMap.DigitalUpaskState.Data, 0);
                    // Keeps the unit's own process bits in the low byte and replaces only the
                    // command bits above them, for example 0x0025 | 512 gives 0x0225.
                    var value2 = mask & 0x00FF; // проверяем регистры процесса УПАСКА, если не сбрасываем только кнопки
                    value = value2 | value;
                }
                if (MainViewModel.T200Static.MemoryMap.DigitalUpaskState != null)
                    MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.DigitalUpaskState.Address, value);
            }
        }
        
        /// <summary>
        /// Метод, записывающий в регистр дискретного управления.
        /// Если по ремоуту, то делает запрос на текущее состояние регистра состояния 
        /// Останавливается на 100 мсек
        /// Перемещает в созданный буфер начало старший разряд, значение состояния кнопок сбрасывается, но сохраняются значения процесса УПАСКА.
        /// и переводит значение в формат UInt16
        /// и стирает записанное состояние кнопок
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        /// <param name="state"></param>
        private void StartAndResetFunction(object obj, int value, bool state = false) //командой сброса НП и треугольник команд ДУ
        {
            // Same as StartFunction, but the command is cleared to 0 after 100 ms, so it acts as a
            // pulse.
            if (MainViewModel.T200Static.MemoryMap.DigitalUpaskState != null && ControlMode)
            {
                if (state)
                {
                    MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(MainViewModel.T200Static.MemoryMap.DigitalUpaskState);
                    ushort mask = BitConverter.ToUInt16(MainViewModel.T200Static.MemoryMap.DigitalUpaskState.Data, 0);
                    var value2 = mask & 0x00FF; // проверяем регистры процесса УПАСКА, если не сбрасываем только кнопки
                    value = value2 | value;
                }
                if (MainViewModel.T200Static.MemoryMap.DigitalUpaskState != null)
                {
                    MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.DigitalUpaskState.Address, value);
                    Thread.Sleep(100);
                    // Writing 0 also clears the low byte that was just preserved.
                    MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.DigitalUpaskState.Address, 0);
                }
            }
        }

        /// <summary>
        /// Метод переключения в режим управления
        /// При переключении в режим управления, все кнопки ДУ в регистре возвращаются к пустому значению, а регистр состояния удаляется до пустого значения
        /// </summary>
        /// <param name="obj"></param>
        private void ControlModeFunction(object obj) // имитация автомата
        {
            // Before the mode is turned off, repeat commands are reset and the command register is
            // cleared, so no start value is left behind.
            if (ControlMode)
            {
                this.StartPnCommand.Reset();
                this.ManStartCommand.Reset();
                this.StartFunction(null, 0, false);
            }
            EnableControlModeTest(false);
        }
        
        /// <summary>
        /// Метод обновляет информацию по режиму управления, так как нет счетчика, обновляется только при активации данной страницы
        /// Меняет надпись на кнопке в зависимости от состояния вкл/выкл режим управления
        /// </summary>
        public void UpdateState()
        {
            var state = MainViewModel.T200Static.MemoryMap.DigitalControlModeState;
            if (state != null) MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(state);
            // The mode counts as on only when the first byte read is exactly 1; empty or missing
            // data means off.
            ControlMode = (state?.Data?.Any() ?? false) && state.Data[0] == 1 && IsEnabled;
            OnPropertyChanged("ControlMode");
            OnPropertyChanged("ControlModeMsg");
            OnPropertyChanged("ControlModeBtn");
        }

        public void Deactivate()
        {
            // Called when the page is left, so control mode is switched off and the commands are
            // cleared.
            if (ControlMode) ControlModeFunction(null);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _t200 = null;
        }
        
        /// <summary>
        /// Toggle command: the first press sends start and opens a timed window, and a press inside
        /// the window sends reset. It never raises CanExecuteChanged.
        /// </summary>
        public class TimedRepeatCommand : ICommand
        {
            private readonly Action _startAction;
            private readonly Action _resetAction;
            private readonly Action _onActivate;
            private readonly TimeSpan _timeout;
            private DateTime? _startTimestamp = null;
            private bool _isInStartMode = false;
            
            public TimedRepeatCommand(Action start, Action reset, Action onActivate, TimeSpan timeout)
            {
                _startAction = start;
                _resetAction = reset;
                _timeout = timeout;
                _onActivate = onActivate;
            }

            public bool IsInStartMode => _isInStartMode && (_startTimestamp.HasValue &&
                                                            (DateTime.UtcNow - _startTimestamp.Value) <= _timeout);
            
            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter)
            {
                // Once the window has expired, a press starts again instead of resetting, with no
                // reset sent for the old run.
                if (IsInStartMode) 
                {
                    Reset();
                } 
                else
                {
                    _startAction?.Invoke();
                    _isInStartMode = true;
                    _startTimestamp = DateTime.UtcNow;

                    // Runs after the state is set, so a Reset called back from this action sees
                    // this command as active.
                    _onActivate?.Invoke();
                }
            }

            public void Reset()
            {
                // Guarded so the reset action runs only once, and only for a command that was
                // started.
                if (_isInStartMode)
                {
                    _isInStartMode = false;
                    _startTimestamp = null;
                    _resetAction?.Invoke();
                }
            }
        }
    }
}
