using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Properties;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.Switch;
using Melrevio.Common.Properties;

namespace Melrevio.ARMLib.Switch
{
    /// <summary>
    /// A switching device bound to a terminal; it writes the reset command to terminal memory and
    /// receives the outcome of the write through ISubscriberWrite.
    /// </summary>
    public class ArmDeviceSwitch : DeviceSwitch, ISubscriberWrite
    {
        public Terminal Terminal { get; set; }
        private bool m_IsResetState;
        /// <summary>
        /// The write client id is this base plus the switch index, so each switch's reset write has
        /// its own id; switch index 2 gives id 3.
        /// </summary>
        private const int ResetSwitchClientID = 1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ArmDeviceSwitch(Terminal terminal, CZGSwitch czgswitch) : base(terminal.Config, czgswitch)
        {
            Terminal = terminal;
        }

        /// <summary>
        /// Переход в резервное состояние
        /// </summary>
        public bool IsResetState
        {
            get { return m_IsResetState; }
            set
            {
                // The flag is stored even when the memory map entry is missing; the command is
                // sent only when it is set to true.
                m_IsResetState = value;
                var mem = Terminal.MemMapManager[62];
                if (mem != null && m_IsResetState)
                {
                    DebugManager.AppendDebugMessageWithLevel(string.Format(global::Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchResetCommand), DebugLevel.RegistratorMessage);
                    // The payload is the switch index followed by the bytes 0, 1, 0; it is written
                    // at the address and size of memory map entry 62.
                    var lst = new List<byte>(new byte[] {(byte) CZGSwitch.Index, 0, 1, 0});
                    Terminal.MemoryWriter.Add(new MemWriterInfo(mem.Address, mem.Size, lst), this,
                        ResetSwitchClientID + CZGSwitch.Index);
                }
            }
        }

        /// <summary>
        /// Метод, запрашивающий уставки тестирования для пускового сигнала
        /// </summary>
        /// <param name="index">Индекс пускового сигнала</param>
        /// <returns>Возвращает уставку</returns>
        protected override double TestStartResource(int index)
        {
            // Falls back to the base setting only when Terminal is null; a null SwitchManager
            // throws.
            return Terminal?.SwitchManager.TestModeSettings[index] ?? base.TestStartResource(index);
        }

        /// <summary>
        /// Метод, возвращающий список событий коммутатора по дате
        /// </summary>
        /// <param name="dateTime">Дата события</param>
        /// <returns>Список событий</returns>
        public List<SwitchEvent> GetEventsByDate(DateTime dateTime)
        {
            // Only events with the exact date and the current test mode are returned, so test and
            // live events are never mixed.
            return SwitchEvents.Where(switchEvent => switchEvent.Date == dateTime && switchEvent.IsTestEvent == Terminal.SwitchManager.TestMode).ToList();
        }

        /// <summary>
        /// Метод, возвращающий список событий коммутатора по дате и номеру фазы
        /// </summary>
        /// <param name="dateTime">Дата события</param>
        /// <param name="phaseNo">Номер фазы</param>
        /// <returns>Список событий</returns>
        public List<SwitchEvent> GetEventsByDateAndSwitchPhase(DateTime dateTime, int phaseNo)
        {
            return SwitchEvents.Where(switchEvent => switchEvent.Date == dateTime && switchEvent.SwitchPhaseNo == phaseNo && switchEvent.IsTestEvent == Terminal.SwitchManager.TestMode).ToList();
        }

        /// <summary>
        /// Метод обработки удачного выполнения записи информации в память
        /// </summary>
        /// <param name="data">Данные для записи</param>
        /// <param name="memwriterinfo">Информация для записи</param>
        /// <param name="clientid">ID обработчика</param>
        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            // Only the reset write id is expected; any other client id is treated as an error.
            if (clientid == (ResetSwitchClientID + CZGSwitch.Index))
                DebugManager.AppendDebugMessageWithLevel(string.Format(global::Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchResetSuccess, CZGSwitch.Name), DebugLevel.RegistratorMessage);
            else
                throw new System.InvalidOperationException(Properties.Resources.DeviceSwitch_Handle_Error);
        }

        /// <summary>
        /// Метод обработки ошибки записи информации в память
        /// </summary>
        /// <param name="data">Данные для записи</param>
        /// <param name="memwriterinfo">Информация для записи</param>
        /// <param name="clientid">ID обработчика</param>
        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            // A failed reset is only logged, and the reset flag is left as it is.
            if (clientid == (ResetSwitchClientID + CZGSwitch.Index))
                DebugManager.AppendDebugMessageWithLevel(string.Format(global::Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchResetError, CZGSwitch.Name), DebugLevel.RegistratorMessage);
            else
                throw new System.InvalidOperationException(Properties.Resources.DeviceSwitch_Handle_Error);
        }
    }
}
