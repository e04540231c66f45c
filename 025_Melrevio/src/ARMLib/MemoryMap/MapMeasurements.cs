using System;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARMLib.MemoryMap
{

    /// <summary>
    /// Структура, описывающая факт, какие секции памяти считаны
    /// </summary>
    public enum WaitReadSections { None = 0, ConfigDescription = 1, AnaloguesDescription = 2, ProtectsDescription = 4, SystemInfo = 8 }

    /// <summary>
    /// Класс, обобщающий набор считанных измерений
    /// </summary>
    public class MapMeasurements : IDisposable
    {
        /// <summary>
        /// Массив описывающих структур для флагов дискретных входов
        /// </summary>
        public ConfigDescription ConfigDescription;

        /// <summary>
        /// Массив описывающих структур для аналоговых входов
        /// </summary>
        public AnaloguesDescription AnaloguesDescription;

        /// <summary>
        /// Массив описывающих структур для выходных команд
        /// </summary>
        public ProtectsDescription ProtectsDescription;

        /// <summary>
        /// Класс, описывающий структуру системной информации
        /// </summary>
        public SystemInfoReader SystemInfo;

        /// <summary>
        /// Событие, генерирующееся после окончания чтения
        /// </summary>
        public event EventHandler ReadCompleteHandler;

        /// <summary>
        /// Был ли завершен процесс считывания описания осциллограмм
        /// </summary>
        public bool IsReaded { get; set; }

        /// <summary>
        /// Счетчик считанных секций
        /// </summary>
        private WaitReadSections _counter = WaitReadSections.None;

        /// <summary>
        /// Список текущих причин завершения чтения 
        /// </summary>
        private WaitReadSections _countMax = WaitReadSections.None;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="terminal">Объект терминала, с которого производится чтение</param>
        public MapMeasurements(Terminal terminal)
        {
            // The completion mask starts with the two description sections every version reads;
            // the Terminal setter below may add ConfigDescription and SystemInfo to it.
            _countMax = WaitReadSections.AnaloguesDescription | WaitReadSections.ProtectsDescription;
            Terminal = terminal;

            // The sub-readers are created after Terminal is assigned, so the setter's null checks
            // skip them here and the constructor passes the terminal in directly.
            ConfigDescription = new ConfigDescription(terminal);
            ConfigDescription.ConfigDescUpdateHandler += ConfigDescriptionConfigDescUpdateHandler;

            AnaloguesDescription = new AnaloguesDescription(terminal);
            AnaloguesDescription.AnalogueInputsUpdateHandler += AnaloguesDescriptionAnalogueInputsUpdateHandler;

            ProtectsDescription = new ProtectsDescription(terminal);
            ProtectsDescription.ProtectsUpdateHandler += ProtectsDescriptionProtectsUpdateHandler;

            SystemInfo = new SystemInfoReader(terminal);
            SystemInfo.SystemInfoUpdateHandler += SystemInfoOnSystemInfoUpdateHandler;
        }

        /// <summary>
        /// Метод-обработчик для вставки в атрибут ConfigDescUpdateHandler
        /// </summary>		
        /// <param name="sender">Объект, от которого пришел сигнал</param>
        /// <param name="e">Параметры, которые передал сигнал</param>
        private void ConfigDescriptionConfigDescUpdateHandler(object sender, EventArgs e)
        {
            // ConfigDescription finishing does not call OnReadComplete itself; completion is only
            // checked when one of the dependent sections arrives.
            _counter |= WaitReadSections.ConfigDescription;
            AnaloguesDescription.Read();
            ProtectsDescription.Read();

            // SystemInfo is read only when the setter found block 57 in the memory map, otherwise
            // its flag would never be set and completion would never fire.
            if ((_countMax & WaitReadSections.SystemInfo) == WaitReadSections.SystemInfo)
                SystemInfo.Read();
        }

        /// <summary>
        /// Метод-обработчик для вставки в атрибут SystemInfoUpdateHandler
        /// </summary>		
        /// <param name="sender">Объект, от которого пришел сигнал</param>
        /// <param name="eventArgs">Параметры, которые передал сигнал</param>
        private void SystemInfoOnSystemInfoUpdateHandler(object sender, System.EventArgs eventArgs)
        {
            _counter |= WaitReadSections.SystemInfo;
            OnReadComplete();
        }


        /// <summary>
        /// Метод-обработчик для вставки в атрибут AnalogueInputsUpdateHandler
        /// </summary>
        /// <param name="sender">Объект, от которого пришел сигнал</param>
        /// <param name="e">Параметры, которые передал сигнал</param>
        private void AnaloguesDescriptionAnalogueInputsUpdateHandler(object sender, EventArgs e)
        {
            // Sections may finish in any order; each handler ORs its own flag and lets
            // OnReadComplete decide whether all expected flags are present.
            _counter |= WaitReadSections.AnaloguesDescription;
            OnReadComplete();
        }

        /// <summary>
        /// Метод-обработчик для вставки в атрибут ProtectsUpdateHandler
        /// </summary>
        /// <param name="sender">Объект, от которого пришел сигнал</param>
        /// <param name="e">Параметры, которые передал сигнал</param>
        private void ProtectsDescriptionProtectsUpdateHandler(object sender, EventArgs e)
        {
            _counter |= WaitReadSections.ProtectsDescription;
            OnReadComplete();
        }

        /// <summary>
        /// Метод, обрабатывающий завершение чтения конфигурации
        /// </summary>
        private void OnReadComplete()
        {
            // Fires only when every flag in _countMax is set, e.g. mask Analogues|Protects = 6
            // needs both 2 and 4; extra bits in _counter are ignored.
            if ((_counter & _countMax) == _countMax)
            {
                IsReaded = true;
                // The counter is reset here so a later round of updates has to set every expected
                // flag again before the event fires a second time.
                _counter = WaitReadSections.None;
                OnReadCompleteHandler();
            }
        }

        /// <summary>
        /// Генератор события ReadCompleteHandler
        /// </summary>        
        private void OnReadCompleteHandler()
        {
            if (ReadCompleteHandler != null)
                ReadCompleteHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Объект терминала
        /// </summary>
        public Terminal Terminal
        {
            get { return m_Terminal; }
            set
            {
                m_Terminal = value;
                // The mask is rebuilt from scratch on every assignment so flags from a previous
                // terminal do not carry over to a new one.
                _countMax = WaitReadSections.AnaloguesDescription | WaitReadSections.ProtectsDescription;

                if (this.ConfigDescription != null)
                    this.ConfigDescription.Terminal = value;

                if (this.AnaloguesDescription != null)
                    this.AnaloguesDescription.Terminal = value;

                if (this.ProtectsDescription != null)
                    this.ProtectsDescription.Terminal = value;

                if (SystemInfo != null)
                    SystemInfo.Terminal = value;

                // Состав ожидаемых секций зависит от версии конфигурации и наличия блока системной информации
                if (m_Terminal != null)
                {
                    if (m_Terminal.Config91 != null && m_Terminal.Config91.Versions[CZGLib.CZG.Version.CZGVersionType.CZG] >= "4.3.0.0")
                        _countMax |= WaitReadSections.ConfigDescription;

                    // Block 57 counts as present only when the indexer returns non-null, i.e. the
                    // map has that entry and it is not all-zero address and size.
                    if (m_Terminal.MemMapManager[57] != null)
                        _countMax |= WaitReadSections.SystemInfo;
                }
            }
        }


        /// <summary>
        /// Метод, производящий считывание
        /// </summary>
        public void Read()
        {
            if (Terminal.Config != null && Terminal.Config.CzgVersion < "4.1.0.0")
                return;

            // Progress is cleared before starting so flags from an earlier, possibly unfinished,
            // round cannot complete this one.
            IsReaded = false;
            _counter = WaitReadSections.None;

            // Для версий от 4.3.0 сначала считывается описание конфигурации, после чего
            // считываются остальные секции. В остальных случаях секции считываются сразу.
            if (Terminal.Config91 != null && Terminal.Config91.Versions[CZGLib.CZG.Version.CZGVersionType.CZG] >= "4.3.0.0")
                ConfigDescription.Read();
            else
            {
                // Without a configuration description the remaining sections are requested at
                // once, with the same SystemInfo condition as the chained path.
                AnaloguesDescription.Read();
                ProtectsDescription.Read();

                if ((_countMax & WaitReadSections.SystemInfo) == WaitReadSections.SystemInfo)
                    SystemInfo.Read();
            }
        }

        #region Переменные класса

        /// <summary>
        /// Объект терминала
        /// </summary>
        private Terminal m_Terminal;
        #endregion


        public void Dispose()
        {
            SystemInfo.Dispose();
        }
    }
}
