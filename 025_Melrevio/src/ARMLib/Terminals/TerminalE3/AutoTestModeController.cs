/*
 * Reads and toggles a terminal's automatic test mode through memory block 108, chaining
 * asynchronous reader and writer requests by client id. Construction reads the current value;
 * ChangeAutoTestMode reads it again, the read callback writes the inverted value, the write
 * callback reads once more, and that final read raises AutoTestModeCompleteHandler with true. A
 * failed read or write raises it with false, except the initial read, which only resets the mode
 * to false. Requests are skipped when the terminal is not online or has no configuration, and then
 * no completion event is raised.
 */
using System;
using System.Collections.Generic;

using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    public class AutoTestModeCompleteEventArgs : EventArgs
    {
        public bool Mode;

        public AutoTestModeCompleteEventArgs(bool mode)
        {
            Mode = mode;
        }
    }

    public class AutoTestModeController : ISubscriber, ISubscriberWrite
    {
        #region Поля

        /// <summary>
        /// Writer client id; it equals GetAutoTestIDInit, but the two arrive through different
        /// interfaces, reader and writer, so they do not clash.
        /// </summary>
        private const int SetAutoTestID = 1;

        private const int GetAutoTestIDInit = 1;

        private const int GetAutoTestID = 2;

        private const int GetAutoTestIDComplete = 3;

        #endregion

        #region Свойства

        public Terminal Terminal { get; set; }

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="terminal"></param>
        public AutoTestModeController(Terminal terminal)
        {
            Terminal = terminal;

            // Only reads the current mode; the result updates Terminal.AutoTestMode and raises no
            // event.
            StartAutoTestGetData(GetAutoTestIDInit);
        }

        #endregion

        #region Команды управления режимом автоматического тестирования

        /// <summary>
        /// Инвертирует режим автоматического тестирования
        /// </summary>
        public void ChangeAutoTestMode()
        {
            StartAutoTestGetData(GetAutoTestID);
        }

        /// <summary>
        /// Устанавливает режим автоматического тестирования
        /// </summary>
        /// <param name="mode">режим</param>
        private void SetAutoTestMode(bool mode)
        {
            var autoTestModeBlock = Terminal.MemMapManager[108];
            if (autoTestModeBlock != null)
            {
                // Writes the 16-bit value 1 or 0 in BitConverter's platform byte order, with the
                // block's own address and size.
                var value = mode ? BitConverter.GetBytes((ushort) 1) : BitConverter.GetBytes((ushort) 0);
                Terminal.MemoryWriter.Add(new MemWriterInfo(autoTestModeBlock.Address, autoTestModeBlock.Size, new List<byte>(value)), this, SetAutoTestID);
            }
        }

        #endregion

        #region Извещения подписчикам

        public event EventHandler<AutoTestModeCompleteEventArgs> AutoTestModeCompleteHandler;

        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid)
            {
                case GetAutoTestIDInit:
                case GetAutoTestID:
                case GetAutoTestIDComplete:
                    // Ignores replies to requests this controller did not subscribe to.
                    if (memreaderinfo.Subscribers.ContainsKey(this))
                    {
                        if(!(memreaderinfo.Owner is TermMemReader))
                            throw new ArgumentException("Owner of MemReaderInfo is invalid. Must be TermMemReader.");

                        // The terminal is taken from the reader that owns the request, not from
                        // the Terminal property.
                        var t = (memreaderinfo.Owner as TermMemReader).Terminal;

                        // The mode is the signed 16-bit value starting at byte 4 of the reply;
                        // positive means on, zero or negative means off. Example: value 1 sets the
                        // mode true, and on a GetAutoTestID reply the write below then sends 0.
                        t.AutoTestMode = (BitConverter.ToInt16(data.ToArray(), 4) > 0);

                        if (clientid == GetAutoTestIDInit)
                        {
                        }
                        else if (clientid == GetAutoTestID)
                            SetAutoTestMode(!t.AutoTestMode);
                        else
                            OnAutoTestModeComplete(new AutoTestModeCompleteEventArgs(true));
                    }

                    break;
            }
        }

        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid)
            {
                case GetAutoTestIDInit:
                case GetAutoTestID:
                case GetAutoTestIDComplete:
                    // A failed read always leaves the mode off.
                    Terminal.AutoTestMode = false;

                    if (clientid != GetAutoTestIDInit)
                        OnAutoTestModeComplete(new AutoTestModeCompleteEventArgs(false));
                    break;
            }
        }

        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case SetAutoTestID:
                    DebugManager.AppendDebugMessageWithLevel(Resources.Terminal_Handle_Установка_значения_в_буфер_автоматического_тестирования_прошла_успешно_, DebugLevel.ServerMessage);

                    // After a successful write the block is read back, and only that confirming
                    // read reports success.
                    StartAutoTestGetData(GetAutoTestIDComplete);

                    break;
            }
        }

        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case SetAutoTestID:
                    DebugManager.AppendDebugMessageWithLevel(Resources.Terminal_HandleError_Установка_значения_в_буфер_автоматического_тестирования_провалилась_, DebugLevel.ServerMessage);
                    OnAutoTestModeComplete(new AutoTestModeCompleteEventArgs(false));
                    break;
            }
        }

        /// <summary>
        /// Сообщает о завершении переключения режимов
        /// </summary>
        private void OnAutoTestModeComplete(AutoTestModeCompleteEventArgs e)
        {
            EventHandler<AutoTestModeCompleteEventArgs> handler = AutoTestModeCompleteHandler;

            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Запросы

        /// <summary>
        /// Запрашивает данные
        /// </summary>
        /// <param name="clientid"></param>
        private void StartAutoTestGetData(int clientid)
        {
            // Without an online connection and a loaded configuration nothing is queued, so a call
            // to ChangeAutoTestMode then ends with no event.
            if (Terminal.WorkMode != TerminalWorkMode.Online || Terminal.Config == null)
                return;

            var autoTestModeBlock = Terminal.MemMapManager[108];

            // If block 108 is missing from the memory map, nothing is queued either.
            if (autoTestModeBlock != null)
            {
                Terminal.MemoryReader.Add(new MemReaderInfo(autoTestModeBlock.Address, autoTestModeBlock.Size, 0), this, clientid);
            }
        }

        #endregion
    }
}
