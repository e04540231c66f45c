/*
 * Turns events from terminals, memory readers and writers, general interrogation readers and
 * oscillogram managers into ARMTask requests made through CreateTask, and runs each terminal's
 * configuration-loading cycle. A start handler builds a byte parameter list of command codes,
 * addresses, counts or data and creates a task keyed by a system task ID. The matching stop
 * handler finds the running task in TaskList by the same ID and creates a stop task whose
 * DependedRemoveTasks hold the running ones. TerminalInitHandler queues configuration file
 * downloads on the terminal's file manager. The config-loaded handlers then decide whether the
 * terminal stays, subscribe to it and raise ConfigLoadedHandler. Under the OPC driver host,
 * SemEvent is shared between them: init waits on it and resets it, and the E3 config-loaded
 * handler, or init's own catch block, sets it again.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.OscillFS;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.UUtils;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;

#endregion

namespace Melrevio.ARMLib.Classes
{
    public partial class Core : IDisposable
    {
        #region Core

        /// <summary>
        ///     Обработчик запроса на удаления для чтателя общего опроса
        /// </summary>
        /// <param name="sender"> Объект отправитель</param>
        /// <param name="e">Параметры события</param>
        private void GlReader_RemoveReaderHandler(Object sender, GeneralInterrogationReader.ReaderEventArgs e)
        {
            // Stop parameters for the general interrogation task are the command code GetAll, then
            // the ID of the running task, each written as a 32-bit value by BitConverter in
            // machine byte order.
            System.Collections.Generic.List<Byte> param = new System.Collections.Generic.List<Byte>();
            ulong adr = (ulong)Commands.GetAll;
            param.AddRange(BitConverter.GetBytes((Int32) adr));

            // Looks up the terminal's running general interrogation task; its ID is what the stop
            // command names.
            var task = TaskList.GetTaskBySysTaskID(e.Terminal, (UInt16)SysTasks.GenInterrogationTask);
            if (task == null)
            {
                // With no running task, the handler throws only when E1 terminals exist and TCP
                // connections are open; otherwise there is nothing to stop and it returns quietly.
                if (Terminals.ExistsTerminalE1() && tcpConnections.Count > 0)
                    throw new ARMException(Melrevio.Common.Properties.Resources.Melrevio_ARM_ParmaIsNull + " armtask can't be null at MemoryReader_RemoveReaderHandler.");

                return;
            }
            adr = (ulong)task.ID;
            param.AddRange(BitConverter.GetBytes((Int32) adr));

            // The stop goes out as STOP_ONE_COMMAND with period 0. Every task of this terminal
            // registered under GenInterrogationTask becomes a dependent of the stop task.
            var t = CreateTask(e.Terminal, SysTasks.GenInterrogationTask, 0, Commands.STOP_ONE_COMMAND, param, 0,
                String.Format(Resources.Core_GINDataReader_RemoveReaderHandler_TaskStop, adr));
            // зависимая задача - сама активная задача
            t.DependedRemoveTasks = TaskList.GetTasksBySysTaskID(e.Terminal, (UInt16)SysTasks.GenInterrogationTask);
        }

        /// <summary>
        ///     Обработчик запроса на создание нового читателя общего опроса
        /// </summary>
        /// <param name="sender">Объект отправитель</param>
        /// <param name="e">Параметры события</param>
        private void GlReader_NewReaderHandler(Object sender, GeneralInterrogationReader.ReaderEventArgs e)
        {
            // A missing terminal is only logged at MeasuresMessage level, and no task is created.
            if (e.Terminal == null)
            {
                DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_ParmaIsNull + String.Format(Melrevio.Common.Properties.Resources.Core_ModuleMethod, "Core.cs.", "GlReader_NewReaderHandler()"),
                    DebugLevel.MeasuresMessage);
                return;
            }
            var param = new System.Collections.Generic.List<Byte>();

            // Requests GetAll with no parameters. The value 30000 sits where the memory reader
            // handlers pass their reader period. The sender is passed as the command subscriber
            // and becomes null when it does not implement ICommandSubscriber.
            CreateTask(e.Terminal, SysTasks.GenInterrogationTask, 0, Commands.GetAll, param, 30000,
                string.Format("Request General Interrogation data!"), sender as ICommandSubscriber);
        }

        /// <summary>
        ///     Обработчик события запроса выгрузки списка осцилограмм для определённого терминала
        /// </summary>
        /// <param name="sender">Объект отправитель</param>
        /// <param name="e">Параметры события</param>
        private void OscillogramManager_UpdateOscillogramInfoListRequested(Object sender, EventArgs e)
        {
            // The direct cast throws InvalidCastException for any sender that is not an
            // OscillogramManagerE1; the task goes to that manager's terminal.
            var oscillMgerE1 = (OscillogramManagerE1)sender;

            // The task uses system task 0 and an empty parameter list, so only the command code
            // tells the terminal what is wanted.
            CreateTask(oscillMgerE1.Terminal, 0,
                       -1, Commands.GetOscillogramList, new List<byte>(), 0,
                       Properties.Resources.Core_OscillogramManager_UpdateOscillogramInfoListRequested_Msg);
        }

        /// <summary>
        ///     Обработчик требования выгрузки осцилограммы для определённого терминала
        /// </summary>
        /// <param name="sender">Объект отправитель</param>
        /// <param name="e">Параметры события</param>
        private void OscillogramManager_LoadOscillogramRequested(Object sender, LoadOscillogramRequestedEventArgs e)
        {
            var oscillMgerE1 = (OscillogramManagerE1)sender;

            // The oscillogram index is sent as one byte, so only its low 8 bits reach the
            // terminal: index 300 would be sent as 44.
            CreateTask(oscillMgerE1.Terminal, 0,
                       -1, Commands.GetOscillogram, new List<byte> { (byte)e.OscillogramIndex }, 0,
                       Resources.Core_OscillogramManager_LoadOscillogramRequested_Msg);
        }

        #endregion

        #region Обработчики событий по терминалу

        /// <summary>
        ///     Обработчик события завершения загрузки конфигурации терминала
        /// </summary>
        /// <param name="sender">Терминал, загрузивший конфигурацию</param>
        /// <param name="e">Параметры события</param>
        public void terminalE3_AfterLoadConfigHandler(Object sender, TerminalE3.AfterLoadConfigHandlerEventArgs e)
        {
            DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_Debug_LoadConfigSuccess, DebugLevel.ConfigMessage);
            // A sender that is not a Terminal leads to the early return below, which still passes
            // through finally, so under the OPC driver the semaphore is still released.
            var terminal = sender as Terminal;
            try
            {
                if (terminal == null)
                    return;

                var allowed = false;
                // An incorrect configuration is only logged; the access checks still run.
                if (terminal.WorkMode == TerminalWorkMode.IncorrectConfiguration)
                    Log.Info(Melrevio.Common.Properties.Resources.Melrevio_ARM_ConfigLoadingError, terminal.GetCaption());
                else
                    Log.Info(Melrevio.Common.Properties.Resources.Melrevio_ARM_StrConfigFilesLoaded, terminal.GetCaption());

                if (terminal.WorkMode == TerminalWorkMode.Offline)
                    allowed = true;

                // The functionality code counts only when it is non-empty and not "0". It is
                // decrypted and parsed as an integer, and a value greater than 1 grants access. A
                // result that does not parse makes int.Parse throw, which reaches the catch below.
                if (!allowed && terminal.Config != null && terminal.Config.Versions[CZGVersionType.CZG] >= "4.3.0.0")
                {
                    var client = terminal.Config.Client;
                    if (client != null && !string.IsNullOrEmpty(client.FunctionalityCode) && client.FunctionalityCode != "0" &&
                        int.Parse(Melrevio.Common.Cryptography.Decrypt(client.FunctionalityCode, "")) > 1)
                        allowed = true;
                }

                if (!allowed && Terminals.ExistsTerminal(terminal))
                {
                    int position = Terminals.GetTerminalPosition(terminal);
                    // The first terminals in the list, up to the licensed default count, pass by
                    // position. With CountDefaultTerms 3, positions 0, 1 and 2 pass, while
                    // position 3 passes only if TermInLicense accepts it.
                    allowed = position >= 0 && position < CoreVariable.License.CountDefaultTerms;
                    if (!allowed && TermInLicense(terminal))
                        allowed = true;
                }

                // A refused terminal is deleted, its TerminalInfo is added to _blackList, and the
                // refusal is logged.
                if (!allowed)
                {
                    DeleteTerminal(terminal);
                    _blackList.Add(terminal.TerminalInfo);
                    Log.Info(Melrevio.Common.Properties.Resources.Melrevio_ARM_StrNoAccess, terminal.GetCaption());
                    return;
                }

                // In the ARM host applications a terminal that is not offline needs a logged-in
                // user. Without one the terminal is only removed from the list, not blacklisted.
                if ((HostApp == TerminalHostApp.ARM || HostApp == TerminalHostApp.ARMLAPNU || HostApp == TerminalHostApp.ARMUPASK) &&
                    CoreVariable.CurrentUser == null && terminal.WorkMode != TerminalWorkMode.Offline)
                {
                    Terminals.RemoveTerminal(terminal);
                    return;
                }

                // Terminals outside the current filter are removed the same way, without
                // blacklisting.
                if (!TermFilter.ContainTerminal(terminal))
                {
                    Terminals.RemoveTerminal(terminal);
                    return;
                }

                if (terminal.Registrator != null)
                {
                    // Unsubscribing before subscribing keeps a single
                    // Registrator_RegRefreshHandler subscription when this handler runs again for
                    // the same terminal.
                    terminal.Registrator.RegRefreshHandler -= Registrator_RegRefreshHandler;
                    terminal.Registrator.RegRefreshHandler += Registrator_RegRefreshHandler;
                }

                // Listeners hear about the terminal only after it has passed every check above.
                ConfigLoadedHandler?.Invoke(this, terminal);

                // Starts the terminal state's data requests; this is reached only by terminals
                // that were kept.
                terminal.TerminalState.StartMinDSPIdleTimeGetData();
                terminal.TerminalState.StartControlMovelImosGetData();
                terminal.TerminalState.StartControlMovelECK1GetData();
                terminal.TerminalState.StartActiveSettingGetData();

                if (terminal.SettingsWriterObject != null)
                    terminal.SettingsWriterObject.WaitCompleteHandler += SettingsWriterObject_WaitCompleteHandler;
            }
            catch (Exception err)
            {
                // Errors are logged with their stack trace and rethrown unchanged.
                DebugManager.AppendDebugMessageWithLevel(err.Message + Environment.NewLine + err.StackTrace, DebugLevel.SystemMessage);
                throw;
            }
            finally
            {
                // Under the OPC driver, the semaphore taken in TerminalInitHandler is set on every
                // exit path: normal completion, early returns, refusals and exceptions. This lets
                // the next terminal's initialization proceed.
                if (HostApp == TerminalHostApp.OpcDriver)
                {
                    SemEvent.Set();
                    DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.Core_terminalE3_AfterLoadConfigHandler_EventSet), DebugLevel.SystemMessage);
                }
            }
        }

        /// <summary>
        ///     Обработчик события завершения загрузки конфигурации терминала Е1
        /// </summary>
        /// <param name="sender">Терминал Е-1</param>
        /// <param name="e">Параметры события</param>
        public void terminalE1_AfterLoadConfigHandlerE1(Object sender, TerminalE3.AfterLoadConfigHandlerEventArgs e)
        {
            DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_Debug_LoadConfigSuccess, DebugLevel.ConfigMessage);
            // Unlike the E3 handler, E1 terminals get no license or functionality check, and the
            // user check applies only to the ARM host.
            var terminalE1 = sender as TerminalE1;
            if (HostApp == TerminalHostApp.ARM && CoreVariable.CurrentUser == null && terminalE1.WorkMode != TerminalWorkMode.Offline)
            {
                Terminals.RemoveTerminal(terminalE1);
            }
            else if (!TermFilter.ContainTerminal(terminalE1))
            {
                Terminals.RemoveTerminal(terminalE1);
            }
            else
            {
                if (terminalE1.Registrator != null)
                {
                    terminalE1.Registrator.RegRefreshHandler -= Registrator_RegRefreshHandler;
                    terminalE1.Registrator.RegRefreshHandler += Registrator_RegRefreshHandler;
                }
                Log.Info(Melrevio.Common.Properties.Resources.Melrevio_ARM_StrConfigFilesLoaded, terminalE1.GetCaption());
                ConfigLoadedHandler?.Invoke(this, terminalE1);

                // Here the OPC semaphore is set only in this accepted branch.
                if (HostApp == TerminalHostApp.OpcDriver)
                {
                    SemEvent.Set();
                    DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.Core_terminalE3_AfterLoadConfigHandler_EventSet), DebugLevel.SystemMessage);
                }
            }
        }

         /// <summary>
        ///     Обработчик запроса на удаление Контроллера чтения
        /// </summary>
        /// <param name="sender">Объект отправитель</param>
        /// <param name="e">Параметры события</param>
        private void MemoryReader_RemoveReaderHandler(Object sender, TermMemReader.RemoveReaderEventArgs e)
        {
            // Only periodic readers have a running task to stop; for other readers the handler
            // does nothing.
            if (e.ReaderInfo.IsPeriodic)
            {
                List<Byte> param = new List<Byte>();
                // The stop parameters start with the command code the periodic reader was started
                // with. The choice here mirrors MemoryReader_NewReaderHandler: ReadMem for a range
                // wholly below ADCAdress, ReadMemAdv for one that reaches it, and
                // ReadMemWithTranslation for that from version 4.1.0.0.
                bool adcArea = e.ReaderInfo.Adress >= MemMapConst.ADCAdress ||
                               e.ReaderInfo.Adress + e.ReaderInfo.Count >= MemMapConst.ADCAdress;
                ulong adr = (ulong)(!adcArea
                   ? Commands.GET_DATA : Commands.GET_DATA_ADC);
                if (e.Terminal.Config.Versions[CZGVersionType.CZG] >= "4.1.0.0" && adcArea)
                    adr = (ulong)Commands.GET_DATA_LADDR;
                param.AddRange(Utils.ToByteArray((Int32)adr));

                // The running task is found by SysTasks.MeasReader plus the reader ID, the same
                // sum the new-reader handler registers it under.
                var task = TaskList.GetTaskBySysTaskID(e.Terminal, (Int32)SysTasks.MeasReader + e.ReaderInfo.ID);
                if (task == null)
                {
                    // A missing task is only logged here, while the writer and interrogation stop
                    // handlers throw in the same situation.
                    if (Terminals.ExistsTerminalE3() && tcpConnections.Count > 0)
                    {
                        DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.Core_MemoryReader_RemoveReaderHandler__Error)
                            , DebugLevel.MeasuresMessage);
                    }
                    return;
                }
                adr = (ulong)task.ID;
                param.AddRange(Utils.ToByteArray((Int32)adr));

                // The stop goes out as STOP_ONE_COMMAND_BY_CLIENT under MeasReaderStop, and every
                // task with this reader's system ID becomes a dependent of the stop task.
                ARMTask t = CreateTask(e.Terminal, SysTasks.MeasReaderStop, 0, Commands.STOP_ONE_COMMAND_BY_CLIENT, param, 0,
                    String.Format(Resources.Core_GINDataReader_RemoveReaderHandler_TaskStop, adr));
                // зависимая задача - сама активная задача
                t.DependedRemoveTasks = TaskList.GetTasksBySysTaskID(e.Terminal, (Int32)SysTasks.MeasReader + e.ReaderInfo.ID);
            }
        }

        /// <summary>
        ///     Обработчик запроса на создание Читателя памяти
        /// </summary>
        /// <param name="sender">Объект отправитель</param>
        /// <param name="e">Параметры события</param>
        private void MemoryReader_NewReaderHandler(Object sender, TermMemReader.NewReaderEventArgs e)
        {
            // A missing terminal is only logged, and no reader task is created.
            if (e.Terminal == null)
            {
                DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_ParmaIsNull + String.Format(Melrevio.Common.Properties.Resources.Core_ModuleMethod, "Core.cs.", "MemoryReader_NewReaderHandler()"),
                    DebugLevel.MeasuresMessage);
                return;
            }
            // Sets this thread's UI culture to _lang, so the resource strings used below for task
            // messages come in the core's language.
            Thread.CurrentThread.CurrentUICulture = _lang;
            var terminalConfig = e.Terminal.Config;
            var param = new System.Collections.Generic.List<Byte>();

            // The plain GET_DATA path is taken only when the range ends below ADCAdress. An Adress
            // + Count exactly equal to ADCAdress already counts as the ADC area.
            if (!(e.ReaderInfo.Adress >= MemMapConst.ADCAdress ||
                  e.ReaderInfo.Adress + e.ReaderInfo.Count >= MemMapConst.ADCAdress))
            {
                //если адрес меньше чем начальный адрес осциллограмм и адрес + кол-во слов не попадают в диапазон адресов осциллограмм
                ulong adr = (ulong)e.ReaderInfo.Adress;
                param.AddRange(Utils.ToByteArray((Int32)adr));
                adr = (ulong)e.ReaderInfo.Count;
                param.AddRange(Utils.ToByteArray((Int32)adr));
                // The task's system ID is SysTasks.MeasReader plus the reader ID, cast to UInt16
                // so the sum wraps within 16 bits. The reader's Period is passed as the task
                // period.
                CreateTask(e.Terminal, (SysTasks)(UInt16)((UInt16)SysTasks.MeasReader + e.ReaderInfo.ID), 0,
                    Commands.GET_DATA, param, e.ReaderInfo.Period,
                    string.Format(Resources.Core_MemoryReader_NewReaderHandler_Msg2, e.ReaderInfo.Adress));
            }
            else
            {
                // With no configuration the version cannot be read, so no task is created for an
                // ADC-area reader.
                if (terminalConfig != null)
                {
                    if (terminalConfig.Versions[CZGVersionType.CZG] >= "4.1.0.0" && (e.Terminal.Mode == TerminalE3.TerminalMode.Init || e.Terminal.Mode == TerminalE3.TerminalMode.Ready))
                    {
                        //Обращение к виртуальному адресному пространству
                        ulong adr = (ulong)e.ReaderInfo.Adress;
                        param.AddRange(Utils.ToByteArray((Int32)adr));
                        adr = (ulong)e.ReaderInfo.Count;
                        param.AddRange(Utils.ToByteArray((Int32)adr));
                        CreateTask(e.Terminal, (SysTasks)(UInt16)((UInt16)SysTasks.MeasReader + e.ReaderInfo.ID), 0,
                            Commands.GET_DATA_LADDR, param, e.ReaderInfo.Period,
                            string.Format(Resources.Core_MemoryReader_NewReaderHandler_Msg, e.ReaderInfo.Adress));
                    }
                    else if (terminalConfig.Versions.GetVersion(CZGVersionType.CZG) >= "4.0.2.0" &&
                        e.Terminal.MemMapManager.CountBlocks > 41)
                    {
                        //Обращение к физическому адресному пространству
                        LZGMemoryBlock block40 = e.Terminal.MemMapManager[40];
                        LZGMemoryBlock block41 = e.Terminal.MemMapManager[41];

                        if (ReferenceEquals(block40, null) || ReferenceEquals(block41, null))
                            return;

                        // GET_DATA_ADC parameters, in order: block 40 address and size, block 41
                        // address, the word count, then the page and offset split from the reader
                        // address.
                        Int32 value = block40.Address;
                        param.AddRange(Utils.ToByteArray(value));
                        value = block40.Size;
                        param.AddRange(Utils.ToByteArray(value));
                        value = block41.Address;
                        param.AddRange(Utils.ToByteArray(value));
                        // The word count is clamped to block 41's size: Count 100 with a block
                        // size of 64 sends 64.
                        value = e.ReaderInfo.Count > block41.Size ? block41.Size : e.ReaderInfo.Count;
                        param.AddRange(Utils.ToByteArray(value));
                        UInt16[] pg = new UInt16[2];
                        // The reader address is split at 0x10000: for Adress 0x30005, pg[0] is 3 -
                        // 1 = 2 and pg[1] is 5.
                        pg[0] = (UInt16)(e.ReaderInfo.Adress / 0x10000 - 1);
                        pg[1] = (UInt16)(e.ReaderInfo.Adress % 0x10000);
                        value = pg[0];
                        param.AddRange(Utils.ToByteArray(value));
                        value = pg[1];
                        param.AddRange(Utils.ToByteArray(value));
                        ARMTask t = CreateTask(e.Terminal, (SysTasks)(UInt16)((UInt16)SysTasks.MeasReader + e.ReaderInfo.ID), 0,
                            Commands.GET_DATA_ADC, param, e.ReaderInfo.Period,
                            string.Format(Resources.Core_MemoryReader_NewReaderHandler_Msg1, e.ReaderInfo.Adress));
                        // Only this path stores the created task on the reader info; the other two
                        // paths leave ReaderInfo.Task as it was.
                        e.ReaderInfo.Task = t;
                    }
                }
            }
        }


        /// <summary>
        ///     Обработчик событий завершения операции формирования матрицы или переназначения выходных реле.
        /// </summary>
        /// <param name="sender">Терминал для которого было запущено формирование матрицы или переназначения выходных реле</param>
        /// <param name="e">Событие сформированное в методе по формирвнаю матрицы или переназначения выходных реле</param>
        private void ArhControlObject_ArhOperationCompleteHandler(Object sender, ArhOperationCompleteEventArgs e)
        {
            // The operation's completion message is both logged and raised to Core's listeners as
            // an Info message.
            Log.Info(e.Message);
            OnMessage(new MessageEventArgs(MessageType.Info, e.Message, null));
        }

        /// <summary>
        ///     Обработчик события запроса на создание терминала
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры события</param>
        public void TerminalInitHandler(Object sender, TerminalE3.InitEventHandlerArgs e)
        {
            // Records whether this call took the OPC semaphore, so the catch block releases it
            // only in that case.
            bool semCaptured = false;
            try
            {
                // BeforeInitializeTerminal is raised first, with the original sender and
                // arguments.
                BeforeInitializeTerminal?.Invoke(sender, e);

                DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_Debug_GetConfigRequest, DebugLevel.FileOperationMessage);

                // Only requests from a TerminalList are handled; for other senders the handler
                // raises the event, logs and does nothing more.
                if (sender is TerminalList)
                {
                    var terminalE3 = e.terminal as Terminal;
                    if (terminalE3 != null) //Если терминал относится к терминалам E3 или производным классам
                    {
                        Log.Info(Melrevio.Common.Properties.Resources.Melrevio_ARM_StrConfigRequest, terminalE3.GetCaption());

                        if (HostApp == TerminalHostApp.OpcDriver)
                        {
                            DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.Core_TerminalInitHandler_WaitingSemaphore, terminalE3.TerminalInfo.TERM_ID_), DebugLevel.SystemMessage);
                            
                            // Blocks until SemEvent is set, then resets it at once. The next E3
                            // terminal's init therefore waits until this terminal's config-loaded
                            // handler, or the catch below, sets it again.
                            SemEvent.WaitOne();
                            SemEvent.Reset();
                            semCaptured = true;

                            DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.Core_TerminalInitHandler_SemaphoreCaptured, terminalE3.TerminalInfo.TERM_ID_), DebugLevel.SystemMessage);
                        }
                        
                        // File requests are queued in this order. The CZG configuration file, the
                        // tree directory file and the sh ini file are always requested.
                        terminalE3.fileManager.AddTask(1, 0, FileOperationType.Recieve, terminalE3.FullCzgName,
                            terminalE3.FullLocalCzgName, terminalE3);
                        TermInfo ti = terminalE3.fileManager.Terminal_ != null
                            ? terminalE3.fileManager.Terminal_.TerminalInfo
                            : null;

                        // The DZG file is requested only when the terminal info exists, its CVER_
                        // parses, and the version is below 4.0.3.0.
                        CZGVersion czgVer = (string)null;
                        if (ti != null &&
                            CZGVersion.TryParse(terminalE3.fileManager.Terminal_.TerminalInfo.CVER_, out czgVer) &&
                            czgVer < "4.0.3.0")
                            terminalE3.fileManager.AddTask(1, 0, FileOperationType.Recieve, terminalE3.FullDzgName,
                                terminalE3.FullLocalDzgName, terminalE3);
                        terminalE3.fileManager.AddTask(1, 0, FileOperationType.Recieve,
                            terminalE3.FullTreeDirName, terminalE3.FullLocalTreeDirName, terminalE3);
                        terminalE3.fileManager.AddTask(1, 0, FileOperationType.Recieve, terminalE3.FullShIniName,
                            terminalE3.FullLocalShIniName, terminalE3);
                        // With no terminal info the spec name is empty, File.Exists returns false
                        // for it, and the LZG file is downloaded.
                        string specLzgName = ti != null ? ti.FullSpecLzgFileName : string.Empty;

                        // The terminal's local directory is created if it does not exist yet.
                        if (!Directory.Exists(terminalE3.FullTerminalDir)) Directory.CreateDirectory(terminalE3.FullTerminalDir);
                        //Проверим файл прворки спецификации на наличие атрибута Только для чтения, если он есть - снимем
                        if (File.Exists(specLzgName))
                        {
                            (new FileInfo(specLzgName)).Attributes &= ~FileAttributes.ReadOnly;
                            // When the spec LZG file is already present, the task is FileInfoOnly
                            // with the same path as source and target, so no copy to the local LZG
                            // name is requested.
                            terminalE3.fileManager.AddTask(1, 0, FileOperationType.FileInfoOnly, terminalE3.FullLzgName,
                                terminalE3.FullLzgName, terminalE3);
                        }
                        else
                        {
                            terminalE3.fileManager.AddTask(1, 0, FileOperationType.Recieve, terminalE3.FullLzgName,
                                terminalE3.FullLocalLzgName, terminalE3);
                        }
                        if (czgVer >= "7.1.0.7")
                        {
                            terminalE3.fileManager.AddTask(1, 0, FileOperationType.Recieve,
                                terminalE3.FullLib61850Name, terminalE3.FullLocalLib61850Name, terminalE3);

                            if (czgVer >= "7.1.0.9" && czgVer != "8.0.0.0" && czgVer != "8.0.0.1")
                            {
                                string specRsxXmlName = ti != null
                                                            ? Path.Combine(ti.FullNetDirectoryName,
                                                                           Path.GetFileName(
                                                                               terminalE3.FullRsxXmlName))
                                                            : string.Empty;
                                if (File.Exists(specRsxXmlName))
                                {
                                    (new FileInfo(specRsxXmlName)).Attributes &= ~FileAttributes.ReadOnly;
                                    terminalE3.fileManager.AddTask(1, 0, FileOperationType.FileInfoOnly,
                                                                   terminalE3.FullRsxXmlName,
                                                                   terminalE3.FullRsxXmlName, terminalE3);
                                }
                                else
                                {
                                    terminalE3.fileManager.AddTask(1, 0, FileOperationType.Recieve,
                                                                   terminalE3.FullRsxXmlName,
                                                                   terminalE3.FullLocalRsxXmlName, terminalE3);
                                }

                                terminalE3.fileManager.AddTask(1, 0, FileOperationType.Recieve,
                                                               terminalE3.FullLzgXmlName, terminalE3.FullLocalLzgXmlName,
                                                               terminalE3);
                                // Adds both XML files to the terminal's WaitObjects flags.
                                terminalE3.WaitObjects |= WaitFiles.RsxXmlFile | WaitFiles.LzgXmlFile;
                            }
                        }
                        else
                        {
                            terminalE3.fileManager.AddTask(0, 4, FileOperationType.FileInfoOnly,
                               terminalE3.FullShIniName, terminalE3.FullShIniName, terminalE3);
                        }
                        // The config timer starts only after all file requests are queued.
                        terminalE3.StartConfigTimer();
                    }
                    else //или к терминалам E1 (TerminalE1)
                    {
                        var terminalE1 = e.terminal as TerminalE1;
                        if (terminalE1 != null) //Если терминал относится к терминалам E1 или производным классам
                        {
                            // E1 terminals get their oscillogram save directory set before the
                            // configuration request.
                            terminalE1.OscillogramManager.OscillogramsSaveDirectory =
                                terminalE1.FullTerminalOscillDir;

                            Log.Info(Melrevio.Common.Properties.Resources.Melrevio_ARM_StrConfigRequest, terminalE1.TerminalInfo.TERM_ID_);

                            // The E1 configuration is one file, named by CZG_NAME_ in the terminal
                            // info. It is fetched with RecieveFromServ from the server's
                            // DIR_CONFIG directory.
                            terminalE1.fileManager.AddTask(1, 0, FileOperationType.RecieveFromServ,
                                                           terminalE1.TerminalInfo.CZG_NAME_,
                                                           terminalE1.FullLocalConfigName, terminalE1, DIR.DIR_CONFIG);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_Debug_GetConfigRequestError, err,
                                                         DebugLevel.FileOperationMessage);
                // The config timer retries the request later, and a captured OPC semaphore is
                // released so the next terminal does not wait forever.
                (e.terminal as Terminal)?.StartConfigTimer();
                if (semCaptured)
                {
                    SemEvent.Set();
                    DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.Core_terminalE3_AfterLoadConfigHandler_EventSet), DebugLevel.SystemMessage);
                }
            }
        }


        /// <summary>
        ///     Событие записи настроек терминала Е1
        /// </summary>
        /// <param name="sender">Терминал Е-1</param>
        /// <param name="e">Параметры события</param>
        private void terminalE1_WriteSettingHandler(object sender, WriteSettingEventArgs e) 
        {
            // Senders that are not TerminalE1 are ignored. The settings parameters go unchanged
            // into a SET_SETTINGS task with period 0.
            var terminalE1 = sender as TerminalE1;
            if (terminalE1 != null)
                CreateTask(terminalE1, SysTasks.SET_SETTINGS, 0,
                    Commands.WRITE_SETTING, e.Params,
                    0, Resources.Core_terminalE1_WriteSettingHandler);
        }

        #endregion

        #region MemoryWritter——обрабоптчик запросов на записи
        /// <summary>
        ///     Обработчик запроса на удаление Контроллера записи
        /// </summary>
        /// <param name="sender">Объект отправитель</param>
        /// <param name="e">Параметры события</param>
        private void MemoryWriter_RemoveWriterHandler(Object sender, TermMemWriter.RemoveWriterEventArgs e)
        {
            // Only periodic writers have a running task to stop.
            if (e.WriterInfo.IsPeriodic)
            {
                List<Byte> param = new List<Byte>();
                // The first stop parameter is SET_DATA for addresses up to 0xFFFF and
                // SET_DATA_LADDR above: 0xFFFF gives SET_DATA, and 0x10000 gives SET_DATA_LADDR.
                ulong adr = (ulong)(e.WriterInfo.Adress <= 0xFFFF ? Commands.SET_DATA : Commands.SET_DATA_LADDR);
                param.AddRange(Utils.ToByteArray((Int32)adr));

                // The task is looked up by MeasWriter plus the writer ID. If it is missing,
                // ARMException is thrown when E3 terminals and TCP connections exist; otherwise
                // the handler returns.
                var task = TaskList.GetTaskBySysTaskID(e.Terminal, (Int32)SysTasks.MeasWriter + e.WriterInfo.ID);
                if (task == null)
                {
                    if (Terminals.ExistsTerminalE3() && tcpConnections.Count > 0)
                        throw new ARMException(Melrevio.Common.Properties.Resources.Melrevio_ARM_ParmaIsNull + " armtask can't be null at MemoryWriter_RemoveWriterHandler.");

                    return;
                }
                adr = (ulong)task.ID;
                param.AddRange(Utils.ToByteArray((Int32)adr));

                // The stop goes out as STOP_ONE_COMMAND under MeasWriterStop, and every task with
                // this writer's system ID becomes a dependent of it.
                var t = CreateTask(e.Terminal, SysTasks.MeasWriterStop, 0, Commands.STOP_ONE_COMMAND,
                    param, 0, string.Format(Resources.Core_GINDataReader_RemoveReaderHandler_TaskStop, adr));
                // зависимая задача - сама активная задача
                t.DependedRemoveTasks = TaskList.GetTasksBySysTaskID(e.Terminal, (Int32)SysTasks.MeasWriter + e.WriterInfo.ID);

            }
        }

        /// <summary>
        ///     Обработчик запроса на создание Контроллера записи
        /// </summary>
        /// <param name="sender">Объект отправитель</param>
        /// <param name="e">Параметры события</param>
        private void MemoryWriter_NewWriterHandler(Object sender, TermMemWriter.NewWriterEventArgs e)
        {
            // A missing terminal is only logged, and no writer task is created.
            if (e.Terminal == null)
            {
                DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_ParmaIsNull + String.Format(Melrevio.Common.Properties.Resources.Core_ModuleMethod, "Core.cs.", "MemoryWriter_NewWriterHandler()"),
                    DebugLevel.MeasuresMessage);
                return;
            }
            var terminalConfig = e.Terminal.Config;
            if ((e.Terminal.Mode == TerminalE3.TerminalMode.Init || e.Terminal.Mode == TerminalE3.TerminalMode.Ready) && terminalConfig != null &&
                terminalConfig.Versions[CZGVersionType.CZG] >= "4.1.0.0" &&
                e.WriterInfo.Adress > 0xFFFF)
            {
                // Parameters are the address, then the word count, then the writer's data bytes
                // appended unchanged.
                List<Byte> param = new List<Byte>();
                ulong adr = (ulong)e.WriterInfo.Adress;
                param.AddRange(Utils.ToByteArray((Int32)adr));
                adr = (ulong)e.WriterInfo.Count;
                param.AddRange(Utils.ToByteArray((Int32)adr));
                param.AddRange(e.WriterInfo.Data.ToArray());
                CreateTask(e.Terminal, (SysTasks)(UInt16)((UInt16)SysTasks.MeasWriter + e.WriterInfo.ID), 0,
                    Commands.SET_DATA_LADDR, param, e.WriterInfo.Period,
                    string.Format(Resources.Core_MemoryWriter_NewWriterHandler_Msg, e.WriterInfo.Adress));
            }
            else
            {
                // Same layout as the other branch, sent as SET_DATA. The task ID is MeasWriter
                // plus the writer ID, wrapped to 16 bits, and the writer's Period is passed as the
                // task period.
                List<Byte> param = new List<Byte>();
                ulong adr = (ulong)e.WriterInfo.Adress;
                param.AddRange(Utils.ToByteArray((Int32)adr));
                adr = (ulong)e.WriterInfo.Count;
                param.AddRange(Utils.ToByteArray((Int32)adr));
                param.AddRange(e.WriterInfo.Data.ToArray());
                CreateTask(e.Terminal, (SysTasks)(UInt16)((UInt16)SysTasks.MeasWriter + e.WriterInfo.ID), 0,
                    Commands.SET_DATA, param, e.WriterInfo.Period,
                    string.Format(Resources.Core_MemoryWriter_NewWriterHandler_Msg1, e.WriterInfo.Adress));
            }
        }
        #endregion
    }
}
