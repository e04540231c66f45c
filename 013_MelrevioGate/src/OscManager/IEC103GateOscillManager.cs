/*
 * Downloads disturbance records (oscillograms) from IEC 60870-5-103 terminals, saves them as
 * COMTRADE-style .cfg/.dat pairs, and answers client requests for the list and contents of records
 * already on disk. AddTask dispatches each new task by command. A download task is accepted only
 * once a DCF description of the device has been parsed. It is then queued, and each DoWork call
 * advances the first queued task one step through a state machine. Replies from the device arrive
 * through OnAsduForTaskRecieved, which stores the latest ASDU on the matching task for the next
 * DoWork step to read. Tasks whose BaseTask has reached a final state are moved from the queue to
 * the done list at the end of each DoWork pass.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Melrevio.CZGLib;
using Melrevio.CZGWpfPresentation;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Gate.DeviceProtocols.IEC103;
using Melrevio.Gate.Exceptions;
using Melrevio.Gate.Properties;
using Melrevio.Gate.TaskManager;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor;
using Melrevio.DcfParser;
using NLog;
using File = System.IO.File;
using Path = System.IO.Path;

namespace Melrevio.Gate.OscManager
{
    /// <summary>
    /// Holds its own queue of download tasks. All device traffic goes out through the owning task
    /// manager's slave objects, and all logging goes through the owner's owner. The two
    /// paths-and-files helpers (GetOscDir and the file-name methods) are shared by saving, by
    /// skipping records already on disk, and by reading saved records back for clients.
    /// </summary>
    class IEC103GateOscillManager
    {
        /// <summary>
        /// Backing field for Owner. It is written only through the property setter, so the protocol
        /// check below runs on every assignment.
        /// </summary>
        private IEC103GateTaskManager _owner;
        /// <summary>
        /// Assigning a non-null owner whose Protocol is not an IEC103DeviceProtocol throws
        /// GateException, so a manager can only be built over an IEC 103 task manager. A null owner
        /// skips the check and leaves _protocol as it was.
        /// </summary>
        private IEC103GateTaskManager Owner
        {
            get { return _owner; }
            set
            {
                _owner = value;
                if (_owner != null)
                {
                    _protocol = _owner.Protocol as IEC103DeviceProtocol;
                    if (_protocol == null)
                        throw new GateException(Resources.IEC103GateOscillManager_Owner__IEC103GateOscillManager_cs__19);
                }
            }
        }

        /// <summary>
        /// Set only by the Owner setter, as the owner's protocol cast to the IEC 103 type.
        /// </summary>
        private IEC103DeviceProtocol _protocol;

        /// <summary>
        /// задачи, выполненные на данный момент
        /// </summary>
        public List<IEC103GateOscTask> DoneTasks
        {
            // Returns the live internal list rather than a copy, so callers see tasks as DoWork
            // adds them.
            get { return _executedTasks; }
        }

        /// <summary>
        /// во время выполнения работы задачи могут переводить себя в выполненные
        /// эти выполненные задачи складываются здесь, а потом удаляются
        /// </summary>
        private readonly List<IEC103GateOscTask> _executedTasks = new List<IEC103GateOscTask>();

        /// <summary>
        /// задачи, в данный момент вычитывающиеся 
        /// </summary>
        private readonly List<IEC103GateOscTask> _downloadOscillTasks = new List<IEC103GateOscTask>();

        /// <summary>
        /// Used here only to record directories that could not be enumerated while scanning saved
        /// oscillograms. Task progress goes to the owner's own log instead.
        /// </summary>
        private NLog.Logger _log = LogManager.GetLogger("Melrevio.Gate");

        /// <param name="owner">объект класса IEC103GateTaskManager </param>
        public IEC103GateOscillManager(IEC103GateTaskManager owner)
        {
            // Goes through the property so that a manager over a non-IEC 103 protocol fails at
            // construction.
            Owner = owner;
        }


        /// <summary>
        /// добавление задания в менеджер
        /// </summary>
        /// <param name="task"> задание </param>
        public void AddTask(BaseTask task)
        {
            // Only Idle tasks are taken. Switching the state to Work before dispatch means a
            // repeated AddTask call for the same task does nothing. Commands other than the three
            // below are also marked Work, but no handler runs for them.
            if (task.State == TaskState.Idle)
            {
                task.State = TaskState.Work;

                // DOWNLOAD_OSCILL is queued for step-by-step work in DoWork. The two Get commands
                // are answered at once from files on disk and leave the task Stopped.
                switch (task.Command)
                {
                    case Commands.DOWNLOAD_OSCILL:
                        AcceptDownloadOscillogramTask(task); break;
                    case Commands.GetOscillogram:
                        ExecuteGetOscillogram(task); break;
                    case Commands.GetOscillogramInfoList:
                        ExecuteGetOscillogramInfoList(task); break;
                }
            }
        }

        /// <summary>
        /// Выполнение работ по задаче
        /// </summary>
        public void DoWork()
        {
            // Only the head of the queue is advanced on each call, so several terminals' downloads
            // run one after another, not interleaved. A task stays at the head until its BaseTask
            // state becomes final and it is removed below.
            var task = _downloadOscillTasks.FirstOrDefault();
            if (task != null)
            {
                ExecuteDownloadOscillogram(task);
            }

            // Every queued task is checked, not just the head. A task that reports it can no
            // longer be done is forced to EndLoad and ErrorStop, so it leaves the queue this pass
            // even if it never got a turn.
            foreach (var osctask in _downloadOscillTasks)
            {
                if (!osctask.Task.CanBeDone)
                {
                    osctask.State = IEC103OscillLoadOpState.EndLoad;
                    osctask.Task.State = TaskState.ErrorStop;
                }
                // Stopped, ErrorStop and Timeouted are treated as final. Any other state keeps the
                // task queued.
                if (osctask.Task.State == TaskState.Stopped ||
                    osctask.Task.State == TaskState.ErrorStop || osctask.Task.State == TaskState.Timeouted)
                {
                    // Finished tasks are collected here first and removed in a second loop,
                    // because removing from _downloadOscillTasks while the foreach above
                    // enumerates it would throw InvalidOperationException.
                    _executedTasks.Add(osctask);
                    Owner.Owner.AppendToLog(LogLevel.Debug, String.Format("{0} task has completed. [CTaskId={1}, State={2}]", osctask.Task.Command, osctask.Task.GetClientTaskIDs(), osctask.State));

                }
            }
            // Walks the whole done list, including tasks removed in earlier passes. The Contains
            // check makes those entries harmless.
            foreach (var osctask in _executedTasks)
            {
                if (_downloadOscillTasks.Contains(osctask)) _downloadOscillTasks.Remove(osctask);
            }
        }

        /// <summary>
        /// Called for replies addressed to a task. Only the most recent ASDU is kept, so a reply
        /// that arrives before DoWork consumes the previous one overwrites it. ASDUs for tasks that
        /// are not queued are dropped.
        /// </summary>
        public void OnAsduForTaskRecieved(PermanentAsdu asdu, BaseTask baseTask)
        {
            var task = GetOscTask(baseTask);
            if (task == null)
                return;

            // The state machine in ExecuteDownloadOscillogram reads this field and sets it back to
            // null once a reply has been used. In some states it is left in place on purpose, so
            // the next state can act on the same ASDU.
            task.Response = asdu;
        }

        /// <summary>
        /// Получение пути до папки с осциллограммами
        /// </summary>
        /// <param name="oscDate">дата осциллограммы</param>
        /// <param name="terminal">пусковой орган</param>
        /// <returns>путь</returns>
        public string GetOscDir(DateTime oscDate, GateTerminal terminal, int terminalAddress)
        {
            // Builds terminal folder + date/terminal-dependent subpath from the folder settings.
            // For example, terminal address 5 on port ID 2 gives OscFolder\IEC103\5_2\ followed by
            // whatever GetPath returns for that date.
            var dir = Path.Combine(GetTerminalOscFolder(terminalAddress),
                Owner.Owner.Owner.GateSettings.CommonSettingsObj.OscillogrammFolderSettings.GetPath(oscDate, terminal.TerminalInfo));

            // The trailing separator marks the result as a directory. Path.Combine still joins it
            // correctly with a file name.
            return dir + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Получение имени файла осциллограммы
        /// </summary>
        /// <param name="oscDate">дата осциллограммы</param>
        /// <param name="terminal">пусковой орган</param>
        /// <param name="oscFaultNumber">номер осциллограммы</param>
        /// <returns>имя файла cfg </returns>
        public string GetOscCfgFileName(DateTime oscDate, GateTerminal terminal, int oscFaultNumber, int addr)
        {
            // The file name is the local time of the record as HHmmss, then the fault number. A
            // record at 14:03:07 with fault number 12 becomes 140307_12 plus the cfg extension.
            // GetOscList parses names back in exactly this shape, so the two must change together.
            return Path.Combine(GetOscDir(oscDate, terminal, addr), oscDate.ToString("HHmmss") + "_" + oscFaultNumber + Features.CfgFileExtension);


        }

        /// <summary>
        /// Получение имени файла данных осциллограммы
        /// </summary>
        /// <param name="oscDate">дата осциллограммы</param>
        /// <param name="terminal">пусковой орган</param>
        /// <param name="oscFaultNumber">номер осциллограммы</param>
        /// <returns>имя файла dat</returns>
        public string GetOscDatFileName(DateTime oscDate, GateTerminal terminal, int oscFaultNumber, int addr)
        {
            // Same stem as the .cfg name, so each .cfg/.dat pair differs only by extension.
            return Path.Combine(GetOscDir(oscDate, terminal, addr),
                oscDate.ToString("HHmmss") + "_" + oscFaultNumber + Features.DatFileExtension);
        }

        /// <summary>
        /// Получение списка осциллограмм терминала, сохранённых на диске
        /// </summary>
        IList<DisturbanceInfo> GetOscList(GateTerminal gateTerminal)
        {
            // Rebuilds the search template from the same folder settings that GetOscDir uses. A
            // directory is therefore recognised as an oscillogram folder only if it matches the
            // current template and date-folder format.
            var gateSettings = Owner.Owner.Owner;
            var basePath = gateSettings.GateSettings.CommonSettingsObj.OscillogrammFolderSettings.BasePath;
            // Full search pattern: base path followed by the terminal-specific template used to
            // recognise oscillogram directories.
            var pathTemplate = Owner.Owner.Owner.GateSettings.CommonSettingsObj.OscillogrammFolderSettings.BasePath
                               +
                               Owner.Owner.Owner.GateSettings.CommonSettingsObj.OscillogrammFolderSettings.
                                   GetPathTemplateForSearch(gateTerminal.TerminalInfo);
            // The date-folder format is split at the separator so that each path level can be
            // matched against its own part of the date.
            var templateStrings =
                Owner.Owner.Owner.GateSettings.CommonSettingsObj.OscillogrammFolderSettings.GetStartDateTypeFolderNameFormat(
                    Owner.Owner.Owner.GateSettings.CommonSettingsObj.OscillogrammFolderSettings.StartDateType).Split(Path.DirectorySeparatorChar);
            // Only directories below BasePath are scanned. BasePath itself is never added to the
            // candidates.
            var baseDir = new DirectoryInfo(basePath);
            // Each first-level directory is expanded separately below, so a failure in one subtree
            // loses only that subtree.
            var allDirectories = baseDir.GetDirectories("*");
            var dirs = new List<string>();
            foreach (var dir in allDirectories)
            {
                try
                {
                    // A whole-subtree enumeration that fails (for example, access denied somewhere
                    // inside) throws before the Add calls. That first-level directory and its
                    // descendants are then skipped and only the message is logged.
                    var dirs1 = Directory.GetDirectories(dir.FullName, "*", SearchOption.AllDirectories);
                    dirs.Add(dir.FullName);
                    dirs.AddRange(dirs1);
                }
                catch (Exception e)
                {
                    _log.Info(e.Message);
                }
            }
            // Deferred LINQ query. The template match runs as the loop below enumerates it.
            var allowedDirectories = dirs.Where(dirInfo =>
                                                DateTimeDirectory.IsIdenticDirectoryWithoutTemplate(templateStrings,
                                                                                       pathTemplate, dirInfo));
            var infosList = new List<DisturbanceInfo>();
            foreach (var allowedDirectory in allowedDirectories)
            {
                // The record's date comes from the directory name, and its time of day from the
                // file name. Directories whose name yields no date are ignored.
                var dateTimeFromDirName = DateTimeDirectory.DateTimeFromDirectoryName(templateStrings, pathTemplate,
                                                                            allowedDirectory);
                if (dateTimeFromDirName == null) continue;
                // Only top-level files of each matched directory with an underscore and the cfg
                // extension are listed. Subfolders are reached because they are candidates in
                // their own right.
                foreach (var file in Directory.GetFiles(allowedDirectory, "*_*" + Features.CfgFileExtension, SearchOption.TopDirectoryOnly))
                {
                    var fileInfo = new FileInfo(file);
                    // Size reported to the client is the .cfg length plus the length of the .dat
                    // file with the same stem.
                    var szFile = fileInfo.Length;
                     fileInfo = new FileInfo(Path.ChangeExtension(file, "dat"));
                     szFile += fileInfo.Length;
                     var filenameStrings = Path.GetFileNameWithoutExtension(file);
                    if (filenameStrings == null) continue;
                    // For 140307_12 this gives [140307, 12]. Names with fewer than two parts are
                    // skipped. Any further parts after the second are ignored.
                    var name = filenameStrings.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                    if (name.Length < 2) continue;
                    // The first part is read as hours, minutes and seconds, so 140307 becomes
                    // 14:03:07. It is added to the directory date to rebuild the record's
                    // timestamp.
                    var time = TimeSpan.ParseExact(name[0],"hhmmss", CultureInfo.InvariantCulture);
                    // The second part becomes the fault number, so 12 gives FaultNumber 12. A
                    // value outside the UInt16 range or a non-numeric part throws out of this
                    // method.
                    infosList.Add(new DisturbanceInfo(){DateTime=dateTimeFromDirName.Value.Add(time), FaultNumber=Convert.ToUInt16(name[1]),Size = szFile});

                }
            }
            return infosList;

        }



        /// <summary>
        /// проверка существования задачи
        /// </summary>
        /// <param name="task">задача</param>
        /// <returns>да/нет</returns>
        internal bool Exists(BaseTask task)
        {
            // Matching is by BaseTask reference, not by address or command.
            return _downloadOscillTasks.Find(t => t.Task == task) != null;
        }

        /// <summary>
        /// Получить задачу по BaseTask
        /// </summary>
        /// <param name="task">задача</param>
        /// <returns>задача</returns>
        internal IEC103GateOscTask GetOscTask(BaseTask task)
        {
            return _downloadOscillTasks.Find(t => t.Task == task);
        }

        /// <summary>
        /// Обработчик задачи-прерыватели
        /// </summary>
        /// <param name="delTask">задача прерыватель</param>
        internal void TryStopTask(BaseTask delTask)
        {
            // The oscillogram task is dropped from the queue without touching its state, so it
            // does not pass through the done list and no completion message is logged. Nothing is
            // sent to the device to interrupt a transfer in progress.
            var curOscTask = _downloadOscillTasks.Find(t => t.Task == delTask);

            if (curOscTask != null)
            {//остановим задачу только если она есть в списках выполняемых задач менеджера задач
                _downloadOscillTasks.Remove(curOscTask);
            }
        }

        private string GetTerminalOscFolder(int terminalAddress)
        {
            // Per-terminal folder named address_portID under an IEC103 subfolder of the gate's
            // oscillogram folder. This keeps terminals with the same address on different ports
            // apart.
            return Path.Combine(Owner.Owner.Owner.GatePathSettings.OscFolder, "IEC103",
                                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", terminalAddress,
                                              Owner.Owner.DevicePort.PortSettings.ID));
        }

        /// <summary>
        /// Обработка задачи DOWNLOAD_OSCILL
        /// </summary>
        /// <param name="task">задача</param>
        private void AcceptDownloadOscillogramTask(BaseTask task)
        {
            // Same BaseTask instance already being downloaded: the new request is simply stopped.
            if (_downloadOscillTasks.Any(item => item.Task == task))
            {//такая задача уже есть в списке выполняемых
                task.State = TaskState.Stopped;
            }
            else
            {
                // The DCF file describes the device's channels and masks. Without it the download
                // cannot map channel numbers to names, so it is a hard precondition.
                var gcsFile = Owner.GateFileMngr.GetDcfFileName(task.Address);

                // When the DCF is missing, one BGetInf system task is queued to fetch the device
                // information, and this request is stopped.
                if (!File.Exists(gcsFile))
                {
                    //т.е. DCF файл отсутствует                
                    //для каждого задания определяется свой набор задач, его надо остановить, поставить в конец
                    //очереди на массовую обработку 

                    var res =
                        Owner.TaskList.Any(
                            taskItem => taskItem.Address == task.Address && taskItem.Command == Commands.BGetInf);

                    // Avoids stacking duplicate BGetInf tasks when several download requests
                    // arrive for the same address before the DCF appears.
                    if (!res)
                    {
                        // Run once (no period, no repeats) as soon as possible.
                        Owner.Add(new BaseTask()
                                  {
                                      Address = task.Address,
                                      Command = Commands.BGetInf,
                                      Period = 0,
                                      Repeats = 0,
                                      State = TaskState.Idle,
                                      Type = TaskType.System,
                                      NextHandleTime = DateTime.Now
                                  });
                    }

                    // Stopped rather than failed. Nothing here retries the download, so a new
                    // DOWNLOAD_OSCILL request is needed once the DCF file exists.
                    task.State = TaskState.Stopped;
                    Owner.Owner.AppendToLog(LogLevel.Info, string.Format("DOWNLOAD_OSCILL task has stoped: waiting for dcf-file. [Address={0}].", task.Address));
                }
                else
                {
                    // Wraps the BaseTask with the download state. Its starting state is the one
                    // handled as Start in ExecuteDownloadOscillogram.
                    var osctask = new IEC103GateOscTask(task);
                                        
                    try
                    {
                        // The stream is opened only for parsing and is closed before the task is
                        // queued.
                        using (Stream stream = new FileStream(gcsFile, FileMode.Open))
                        {
                            osctask.Dcf = DcfParser.E1Device.CreateDeviceFromDcf(stream);
                        }
                        // Queued only after the DCF parses, so every queued task has a non-null
                        // Dcf for the later steps and for SaveOscillogram.
                        _downloadOscillTasks.Add(osctask);
                        Owner.Owner.AppendToLog(LogLevel.Trace, string.Format(Resources.IEC103GateOscillManager_AcceptDownloadOscillogramTask, task.Address));
                        Owner.Owner.AppendToLog(LogLevel.Info, string.Format("DOWNLOAD_OSCILL task started [Address={0}].", task.Address));
                    }
                    catch (System.Security.SecurityException ex)
                    {
                        // Any failure while opening or parsing the DCF stops the task with an
                        // error log and leaves it out of the queue. The three handlers differ only
                        // in the message.
                        task.State = TaskState.Stopped;
                        Owner.Owner.AppendToLog(LogLevel.Error,
                                                             string.Format("DOWNLOAD_OSCILL task has been stopped because threre is no permission to access DCF file. [Address={0}]",
                                                                           task.Address));
                    }
                    catch (System.IO.IOException ex)
                    {
                        // Also reached when the file disappears between the Exists check and
                        // opening it, since FileNotFoundException derives from IOException.
                        task.State = TaskState.Stopped;
                        Owner.Owner.AppendToLog(LogLevel.Error,
                                                             string.Format("DOWNLOAD_OSCILL task has been stopped because threre is the DCF file reading error occured. [Address={0}]",
                                                                           task.Address));
                    }
                    catch (Exception ex)
                    {
                        // Parser and other errors are logged with the exception message followed
                        // by the address.
                        task.State = TaskState.Stopped;
                        Owner.Owner.AppendToLog(LogLevel.Error,
                                                             string.Format(ex.Message + "[Address={0}]", task.Address));

                    }
                }
            }
        }

        /// <summary>
        /// Чтение осциллограммы
        /// </summary>
        private void ExecuteDownloadOscillogram(IEC103GateOscTask task)
        {
            // May be null for an unknown address. The Start step guards against that, but
            // SelectOscill and SaveOscillogram use the terminal without a check.
            var terminal = Owner.Owner.GetTerminalByAddress(task.Task.Address);
            switch (task.State)
            {
                // Copies the DCF description into the terminal info, then asks the device for the
                // analog-channel oscillography mask. The mask's GIN is taken from the DCF header
                // with the matching name. A missing header or property throws, and the catch sends
                // the task to EndLoad.
                case IEC103OscillLoadOpState.Start:
                    try
                    {
                        if (terminal != null)
                        {
                            // Surrounding whitespace and every double quote are stripped from the
                            // DCF values before they are stored on the terminal.
                            terminal.TerminalInfo.CAPTION_ = task.Dcf.Properties["Название объекта"].Trim().Replace("\"", "");
                            terminal.TerminalInfo.PROTECT_OBJ_ = task.Dcf.Properties["Место установки"].Trim().Replace("\"", "");
                            terminal.TerminalInfo.NAME_ = task.Dcf.Properties["Название"].Trim().Replace("\"", "");
                        }

                        // First() throws when the DCF has no such header. This is handled as a
                        // failed start by the catch below.
                        var header =
                            (Header)
                            task.Dcf.Root.GetAllSubItems().Where(
                                x => x is Header && "Маска осциллографирования аналоговых каналов".Equals(x.Name)).
                                                        First();

                        // Kept on the task so the reply can be matched by GIN in the next state.
                        task.MskGin = header.GroupGin;
                        var asduReq = new AsduOfGenericCommand {Address = (byte) task.Task.Address};

                        // A generic command with one identifier asking for the data at that GIN.
                        var tagH = new GenericElementIdentifier(task.MskGin, KindOfDescription.GetDataCatalog);
                        asduReq.Items.Add(tagH);
                        asduReq.Command = TypeOfGenericCommand.GeneralInterrogation;

                        // Sent through the slave object for this link address. The reply is stored
                        // on the task by OnAsduForTaskRecieved.
                        Owner.getSlaveByAdress((byte) task.Task.Address).pushAsdu(asduReq);
                        task.State = IEC103OscillLoadOpState.GetAnalogMasks;                        
                        Owner.Owner.AppendToLog(LogLevel.Debug, String.Format("Analog channels masks request sent."));
                    }
                    catch (Exception)
                    {
                        task.State = IEC103OscillLoadOpState.EndLoad;
                    }
                    break;
                // Waits, without a limit of its own, for a generic-data reply with exactly one
                // data unit whose GIN equals the requested mask GIN. Any other reply is ignored
                // and left in Response.
                case IEC103OscillLoadOpState.GetAnalogMasks:
                    {
                        var asdu = task.Response as AsduOfGenericData;
                        // Only the first typed element of the unit is used as the analog mask.
                        // Element i tells whether DCF analog channel i is recorded.
                        if (asdu != null && asdu.DataUnits.Count == 1 && asdu.DataUnits[0].Gin.Equals(task.MskGin))
                        {
                            // The cast throws if the device sends something other than a bool
                            // array. That exception is outside the try below and propagates out of
                            // DoWork.
                            task.AnalogMasks = (bool[])asdu.DataUnits[0].TypedData[0];
                            try
                            {
                                var header =
                                    (Header)
                                    task.Dcf.Root.GetAllSubItems().Where(
                                        x => x is Header && "Маска осциллографирования дискретных сигналов".Equals(x.Name)).
                                                                First();

                                // MskGin is reused for the discrete mask request, so the next
                                // state matches against this new GIN.
                                task.MskGin = header.GroupGin;

                                var asduReq = new AsduOfGenericCommand { Address = (byte)task.Task.Address };

                                var tagH = new GenericElementIdentifier(task.MskGin, KindOfDescription.GetDataCatalog);
                                asduReq.Items.Add(tagH);
                                asduReq.Command = TypeOfGenericCommand.GeneralInterrogation;

                                Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(asduReq);
                                task.State = IEC103OscillLoadOpState.GetDisreteMasks;
                                Owner.Owner.AppendToLog(LogLevel.Debug, String.Format("Discrete channels masks request sent."));
                            }
                            catch (Exception)
                            {
                                task.State = IEC103OscillLoadOpState.EndLoad;
                            }
                            // Cleared after a matching reply, whether the discrete request was
                            // sent or the header lookup failed.
                            task.Response = null;
                        }
                    }
                    break;
                // The discrete mask may come split across several bool arrays in one data unit.
                // They are concatenated in order, giving one flag per discrete signal index as
                // computed in SaveOscillogram.
                case IEC103OscillLoadOpState.GetDisreteMasks:
                    {
                        var asdu = task.Response as AsduOfGenericData;
                        if (asdu != null && asdu.DataUnits.Count == 1 && asdu.DataUnits[0].Gin.Equals(task.MskGin))
                        {
                            // Elements that are not bool arrays are skipped by OfType.
                            var gumask = new List<bool>();
                            foreach (var e in asdu.DataUnits[0].TypedData.OfType<bool[]>())
                            {
                                gumask.AddRange(e);
                            }
                            // Moves straight on to requesting the record list. Response is left
                            // set, and the next state clears it after sending.
                            task.DiscreteMasks = gumask.ToArray();
                            //На этом этапе получаем список имеющихся в терминале осциллограмм
                            task.State = IEC103OscillLoadOpState.RequestOscList;
                            // Leaves the switch early. The outer break covers the case of an
                            // unmatched reply.
                            break;
                        }
                    }
                    break;

                // Fresh Order and Ack objects are made for each pass. Later states reuse them,
                // changing only order type, fault number and channel number before each resend.
                case IEC103OscillLoadOpState.RequestOscList:
                    {
                        // The acknowledgement is filled in during the transfer and sent at tag,
                        // channel and record boundaries.
                        task.Ack=new AsduOfAckForDisturbanceDataTransm();
                        // Entered again from Continue before every record after the first, so the
                        // list is re-read from the device each time and OscIndex indexes into the
                        // newest list.
                        task.Order = new AsduOfOrderForDisturbDataTransm
                                     { Address = (byte)task.Task.Address, OrderType = TypeOfOrder.RequestForListOfRecordedDisturbances };
                        Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(task.Order);
                        task.State = IEC103OscillLoadOpState.GetOscList;
                        // Clears any stale reply so the next state only reacts to what arrives
                        // after this request.
                        task.Response = null;
                    }
                    break;

                // Waits for the list-of-recorded-disturbances ASDU. Other replies are ignored.
                case IEC103OscillLoadOpState.GetOscList:
                    {
                        var asdu = task.Response as AsduOfListOfRecorderedDisturbances;
                        if (asdu != null)
                        {
                            // Replaces any earlier list. OscIndex keeps counting, so with 3
                            // records the second pass re-reads the list and selects element 1.
                            task.OscList = asdu.Disturbances;
                            Owner.Owner.AppendToLog(LogLevel.Info, String.Format("Found {0} oscillograms.", task.OscList.Count));

                            // A device with no records ends the task as Stopped at once. DoWork
                            // then moves it to the done list.
                            if (task.OscList.Count == 0)
                            {
                                task.Task.State = TaskState.Stopped;
                                task.State = IEC103OscillLoadOpState.Stop;
                            }
                            else
                            {
                                task.State = IEC103OscillLoadOpState.SelectOscill;
                            }
                            task.Response = null;
                        }
                    }
                    break;

                // Chooses the record at OscIndex. If its .cfg already exists it is skipped.
                // Otherwise the record's metadata is kept and the fault is selected on the device.
                case IEC103OscillLoadOpState.SelectOscill:
                    {
                        // Throws if the re-read list has become shorter than OscIndex. The
                        // exception is not caught here.
                        var oscInfo = task.OscList.ElementAt(task.OscIndex);
                        Owner.Owner.AppendToLog(LogLevel.Info, string.Format("Selecting oscillogram #{0} at {1}", oscInfo.FaultNumber, oscInfo.DateTime));

                        var cfgFile = GetOscCfgFileName(oscInfo.DateTime, terminal, oscInfo.FaultNumber, task.Task.Address);

                        // Existence of the .cfg alone counts as already saved. The .dat file is
                        // not checked.
                        if (File.Exists(cfgFile))
                        {
                            Owner.Owner.AppendToLog(LogLevel.Info, string.Format("Oscillogram #{0} at {1} already on disc.", oscInfo.FaultNumber, oscInfo.DateTime));
                            task.State = IEC103OscillLoadOpState.Continue;
                        }
                        else
                        {
                            // Holds the record's metadata from the list entry. Samples are added
                            // to it as channels arrive.
                            task.Oscillogram = new Oscillogram
                                               {
                                                   Number = oscInfo.FaultNumber,
                                                   DateTime = oscInfo.DateTime,
                                                   DateTimeIsInvalid = oscInfo.TimeIsInvalid,
                                                   Trip = oscInfo.Trip,
                                                   TestMode = oscInfo.TestMode,
                                                   InitByProtection = oscInfo.InitByProtection
                                               };

                            // Order and Ack both carry the fault number. Every later reply is
                            // matched against Oscillogram.Number, so replies for another fault are
                            // ignored.
                            task.Order.FaultNumber = oscInfo.FaultNumber;
                            task.Ack.FaultNumber = oscInfo.FaultNumber;
                            // Select this fault on the device. Its reply, ready-for-transmission
                            // of disturbance data, is expected in RequestData.
                            task.Order.OrderType = TypeOfOrder.SelectionOfFault;
                            
                            Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(task.Order);
                            task.State = IEC103OscillLoadOpState.RequestData;
                        }
                    }
                    break;

                // Waits for the ready-for-transmission reply for the selected fault. It stores the
                // record-wide parameters and requests the disturbance data.
                case IEC103OscillLoadOpState.RequestData:
                    {
                        var asdu = task.Response as AsduOfReadyForTransmOfDisturbData;
                        if (asdu != null)
                        {
                            // A ready reply for a different fault number is ignored and the task
                            // keeps waiting.
                            if (asdu.FaultNumber == task.Oscillogram.Number)
                            {
                                Owner.Owner.AppendToLog(LogLevel.Info, String.Format("Oscillogram selected, num = {0}, channels count = {1}", asdu.FaultNumber, asdu.ChannelsCount));

                                // PointsCount later sets how many .dat lines are written.
                                // ChannelsCount is the number of analog channels expected before
                                // the record counts as complete.
                                task.Oscillogram.NumberOfGridFaults = asdu.NumberOfGridFaults;
                                task.Oscillogram.PointsCount = asdu.ChannelLength;
                                task.Oscillogram.IntervalMicroseconds = asdu.Interval;
                                task.Oscillogram.TriggerTime = asdu.Time;
                                task.Oscillogram.TriggerTimeIsInvalid = asdu.TimeIsInvalid;
                                task.ChannelsCount = asdu.ChannelsCount;
                                
                                // Same Order object, now asking for the data of the selected
                                // fault.
                                task.Order.OrderType = TypeOfOrder.RequestForDisturbanceData;                               
                                Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(task.Order);

                                task.State = IEC103OscillLoadOpState.RequestTags;
                            }
                        }
                    }
                    break;

                // The device announces tags first, goes straight to channels, or ends. Response is
                // not cleared on the channel and end branches, so the following state handles that
                // same ASDU on the next DoWork call.
                case IEC103OscillLoadOpState.RequestTags:
                    // Tags announced: request them and collect them in LoadTags.
                    if (task.Response is AsduOfReadyForTransmissionOfTags && 
                        ((AsduOfReadyForTransmissionOfTags)task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        
                        task.Order.OrderType = TypeOfOrder.RequestForTags;
                        Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(task.Order);
                        task.State = IEC103OscillLoadOpState.LoadTags;
                        Owner.Owner.AppendToLog(LogLevel.Debug, String.Format("Start load discrete part, num = {0}", task.Oscillogram.Number));
                    }

                    // No tags: StartLoadChannel will act on this same ready-for-channel ASDU.
                    if (task.Response is AsduOfReadyForTransmOfChannel && 
                        ((AsduOfReadyForTransmOfChannel)task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        task.State = IEC103OscillLoadOpState.StartLoadChannel;
                    }

                    // Ended before any data: EndLoad will judge this ASDU and, with no channels
                    // loaded, report a failed transfer.
                    if (task.Response is AsduOfEndOfTransmission && 
                        ((AsduOfEndOfTransmission)task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        task.State = IEC103OscillLoadOpState.EndLoad;
                    }
                    break;

                // Collects tag (discrete change) ASDUs until end of transmission. Every item in
                // one ASDU gets that ASDU's Position as its offset.
                case IEC103OscillLoadOpState.LoadTags:
                    if (task.Response is AsduOfTransmissionOfTags && 
                        ((AsduOfTransmissionOfTags)task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        var asdu = (AsduOfTransmissionOfTags) task.Response;
                        // Each item becomes one discrete point carrying its function type,
                        // information number and value.
                        foreach (var point in asdu.Items.Select(unit => new Oscillogram.DiscretePoint
                                                                     {
                                                                         Offset = asdu.Position,
                                                                         Fun = unit.Fun,
                                                                         Inf = unit.Inf,
                                                                         Value = unit.Value
                                                                     }))
                        {
                            task.Oscillogram.DiscretePoints.Add(point);
                        }

                        // Cleared so the same tag ASDU is not appended twice on the next call.
                        task.Response = null;

                    }

                    // End of tags: move on to the analog channels.
                    if (task.Response is AsduOfEndOfTransmission &&
                        ((AsduOfEndOfTransmission)task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        task.State = IEC103OscillLoadOpState.StartLoadChannel;
                        Owner.Owner.AppendToLog(LogLevel.Debug, String.Format("End load discrete part, num = {0}, num of loaded points = {1}", task.Oscillogram.Number, task.Oscillogram.PointsCount));

                        // A positive acknowledgement is sent only when the tags ended without
                        // abortion. Otherwise the task goes on to channels without acknowledging.
                        if (((AsduOfEndOfTransmission)task.Response).OrderType == TypeOfOrder.EndOfTagsWithoutAbortion)
                        {
                            task.Ack.OrderType = TypeOfOrder.TagsTransmittedSuccessfully;
                            Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(task.Ack);
                        }
                        task.Response = null;

                    }
                    break;

                // Starts one analog channel per ready-for-channel ASDU. The channel is appended to
                // AnalogChannels in the order the device offers it, which SaveOscillogram relies
                // on when pairing channels with DCF entries.
                case IEC103OscillLoadOpState.StartLoadChannel:
                    // A new channel object collects samples in LoadChannel. The retry budget is
                    // reset for each channel.
                    if (task.Response is AsduOfReadyForTransmOfChannel && 
                        ((AsduOfReadyForTransmOfChannel)task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        var asdu = (AsduOfReadyForTransmOfChannel)task.Response;
                        // Primary and secondary ratings are used later for the .cfg primary value.
                        // The reference factor is kept with the channel.
                        task.Channel = new Oscillogram.AnalogChannel
                                       {
                                           Number = asdu.ChannelNumber,
                                           RatedPrimaryValue = asdu.RatedPrimaryValue,
                                           RatedSecondaryValue = asdu.RatedSecondaryValue,
                                           ReferenceFactor = asdu.ReferenceFactor
                                       };
                        task.Oscillogram.AnalogChannels.Add(task.Channel);

                        // The Order now asks for this channel. RestartLoadChannel resends it
                        // unchanged.
                        task.Order.ChannelNumber = asdu.ChannelNumber;
                        task.Order.OrderType = TypeOfOrder.RequestForChannel;
                        Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(task.Order);

                        task.State = IEC103OscillLoadOpState.LoadChannel;
                        Owner.Owner.AppendToLog(LogLevel.Info, String.Format("Start load channel, num = {0}", asdu.ChannelNumber));
                        task.Response = null;
                        // Each channel gets MaxAttemptsCount restarts. LoadChannel only restarts
                        // while the count is above zero.
                        task.AttemptsCount = IEC103GateOscTask.MaxAttemptsCount;
                    }

                    // End of transmission instead of another channel: EndLoad decides, from the
                    // channel count, whether the record is complete.
                    if (task.Response is AsduOfEndOfTransmission && 
                        ((AsduOfEndOfTransmission)task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        task.State = IEC103OscillLoadOpState.EndLoad;
                    }
                    break;

                // After a broken channel transfer, waits for the device to offer a channel again,
                // then resends the request for the same channel number. The existing channel
                // object is reused after clearing, so it is not added to AnalogChannels twice.
                case IEC103OscillLoadOpState.RestartLoadChannel:
                    if (task.Response is AsduOfReadyForTransmOfChannel && 
                        ((AsduOfReadyForTransmOfChannel) task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        // One restart attempt used. For example, with a budget of 3 the fourth
                        // broken transfer of the same channel ends the load.
                        task.AttemptsCount--;

                        // Order still has RequestForChannel and the channel number set in
                        // StartLoadChannel.
                        Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(task.Order);
                        Owner.Owner.AppendToLog(LogLevel.Info, String.Format("Restart load channel, num = {0}", task.Order.ChannelNumber));
                        task.Response = null;
                        task.State = IEC103OscillLoadOpState.LoadChannel;
                    }

                    if (task.Response is AsduOfEndOfTransmission && 
                        ((AsduOfEndOfTransmission)task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        task.State = IEC103OscillLoadOpState.EndLoad;
                    }
                    break;


                // Appends sample ASDUs to the current channel while they arrive in sequence. At
                // end of transmission it either acknowledges and asks for the next channel or goes
                // to EndLoad once all announced channels are present.
                case IEC103OscillLoadOpState.LoadChannel:
                    if (task.Response is AsduOfTransmissionOfDisturbValues && 
                        ((AsduOfTransmissionOfDisturbValues)task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        var asdu = (AsduOfTransmissionOfDisturbValues)task.Response;
                        // Each block must belong to the current channel and start exactly where
                        // the collected samples end. After blocks of 100 and 100 the next offset
                        // must be 200, and a block at offset 300 means samples were lost.
                        if (asdu.ChannelNumber != task.Channel.Number || asdu.Offset != task.Channel.RawPoints.Count)
                        {
                            // With retries left, the channel is emptied and acknowledged, and the
                            // task waits for the device to offer a channel again. Out of retries,
                            // the load ends, and EndLoad will normally report failure.
                            if (task.AttemptsCount > 0)
                            {
                                // Both the converted and raw sample lists are emptied so a restart
                                // begins again at offset 0.
                                task.Channel.Points.Clear();
                                task.Channel.RawPoints.Clear();
                                task.Ack.OrderType = TypeOfOrder.ChannelTransmittedSuccessfully;
                                Owner.getSlaveByAdress((byte)task.Task.Address).pushAsdu(task.Ack);
                                task.State = IEC103OscillLoadOpState.RestartLoadChannel;
                            }
                            else
                            {
                                task.State = IEC103OscillLoadOpState.EndLoad;
                            }
                            // Response is left set. RestartLoadChannel only acts on a
                            // ready-for-channel or end ASDU, so this block is never counted again.
                            break;
                        }
                        else
                        {
                            // Only raw values are kept. The .dat file is written from raw points.
                            for (var i = 0; i < asdu.Values.Count; i++)
                            {
                                task.Channel.RawPoints.Add(asdu.RawValues[i]);
                            }
                        }

                        // Cleared so the block is appended once.
                        task.Response = null;
                    }

                    // End of one channel. While fewer channels than the device announced have been
                    // loaded, the channel is acknowledged and the next one is awaited.
                    if (task.Response is AsduOfEndOfTransmission && 
                        ((AsduOfEndOfTransmission) task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        Owner.Owner.AppendToLog(LogLevel.Debug, String.Format("End load channel"));

                        // Compares channels started so far with ChannelsCount from RequestData.
                        // With 4 announced and 2 loaded, the next channel is awaited.
                        if (task.Oscillogram.AnalogChannels.Count < task.ChannelsCount)
                        {
                            task.Ack.OrderType = TypeOfOrder.ChannelTransmittedSuccessfully;
                            Owner.getSlaveByAdress((byte) task.Task.Address).pushAsdu(task.Ack);

                            task.State = IEC103OscillLoadOpState.StartLoadChannel;
                            task.Response = null;
                        }
                        else
                        {
                            // All channels loaded. Response still holds the end ASDU, so EndLoad
                            // evaluates it on the next call.
                            task.State = IEC103OscillLoadOpState.EndLoad;
                        }
                    }
                    break;

                // Final check of a record. It passes only if the end ASDU for this fault reports
                // an end without abortion and every announced analog channel was received.
                // Anything else stops the whole task, leaving remaining records unloaded.
                case IEC103OscillLoadOpState.EndLoad:
                    if (task.Response is AsduOfEndOfTransmission && 
                        ((AsduOfEndOfTransmission)task.Response).FaultNumber == task.Oscillogram.Number)
                    {
                        var asdu = (AsduOfEndOfTransmission)task.Response;
                        // Either end kind is accepted, because the last ASDU may close the
                        // disturbance or only the last channel.
                        if ((asdu.OrderType == TypeOfOrder.EndOfDisturbanceWithoutAbortion ||
                             asdu.OrderType == TypeOfOrder.EndOfChannelWithoutAbortion) && 
                            task.Oscillogram.AnalogChannels.Count == task.ChannelsCount)
                        {
                            Owner.Owner.AppendToLog(LogLevel.Info, String.Format("Oscillogram loaded successfully."));
                            task.Ack.OrderType = TypeOfOrder.ChannelTransmittedSuccessfully;
                            Owner.getSlaveByAdress((byte) task.Task.Address).pushAsdu(task.Ack);
                            task.State = IEC103OscillLoadOpState.SaveOscill;
                        }
                        else
                        {
                            // The negative acknowledgement tells the device the disturbance was
                            // not received. The task is Stopped, so DoWork removes it on this same
                            // pass.
                            Owner.Owner.AppendToLog(LogLevel.Error, String.Format("Oscillogram load error."));
                            task.Task.State = TaskState.Stopped;
                            task.Ack.OrderType = TypeOfOrder.DisturbTransmittedNotSuccessfully;
                            Owner.getSlaveByAdress((byte) task.Task.Address).pushAsdu(task.Ack);
                        }
                        task.Response = null;
                    }
                    else
                    {
                        // Reached with no matching end ASDU, for example from a failed start or an
                        // exhausted retry count. The task stops without sending anything to the
                        // device.
                        Owner.Owner.AppendToLog(LogLevel.Warn, String.Format("Oscillogram load aborted."));
                        task.Task.State = TaskState.Stopped;
                    }
                    break;

                // Writes the files, then goes to Continue whatever the outcome. An exception
                // thrown from SaveOscillogram leaves the osc state at SaveOscill and propagates
                // out of DoWork.
                case IEC103OscillLoadOpState.SaveOscill:
                    SaveOscillogram(task);
                    task.State = IEC103OscillLoadOpState.Continue;
                    break;

                // Advances to the next record, or finishes once every record of the current list
                // has been visited. Skipped records pass through here too.
                case IEC103OscillLoadOpState.Continue:
                    task.OscIndex++;
                    // With a 3-entry list, the task stops after OscIndex reaches 3, that is after
                    // the third record.
                    if (task.OscIndex == task.OscList.Count)
                    {
                        task.Task.State = TaskState.Stopped;
                        task.State = IEC103OscillLoadOpState.Stop;
                    }
                    else
                    {
                        // Back to RequestOscList, which re-reads the list before selecting the
                        // next record.
                        task.State = IEC103OscillLoadOpState.RequestOscList;
                    }
                    break;

                case IEC103OscillLoadOpState.Stop:
                    break;
            }
        }

        /// <summary>
        /// Answers at once. The task is Stopped, and its result bytes are the serialized array of
        /// records found on disk for the terminal.
        /// </summary>
        private void ExecuteGetOscillogramInfoList(BaseTask task)
        {
            // Set first, so the task counts as finished even if scanning or serializing throws.
            task.State = TaskState.Stopped;
            task.ReturnMessage = Messages.OscillogrammsInfoList;
            var list = new List<DisturbanceInfo>();
            
            list.AddRange((GetOscList(Owner.Owner.GetTerminalByAddress(task.Address))));
            

            //Сериализуем список в последовательность байт. Пользовательская клиентская часть 
            //развернёт массив байт в список.
            using (var ms = new MemoryStream())
            {
                // BinaryFormatter writes .NET type information with the data, so the client must
                // deserialize with matching DisturbanceInfo types.
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, list.ToArray());
                task.TaskResult.AddRange(ms.ToArray());
            }
        }

        /// <summary>
        /// Returns one saved record, chosen by its position in the list that GetOscList produces.
        /// Result layout: the index byte, then the byte block from GetOscillBytes.
        /// </summary>
        private void ExecuteGetOscillogram(BaseTask task)
        {
            task.State = TaskState.Stopped;
            byte oscIndex;
            try
            {
                //Первый байт — индекс осциллограммы в списке присланном ExecuteGetOscillogramInfoList
                oscIndex = task.TaskParams[0];
                // The list is rebuilt from disk here, so the index refers to a fresh scan. Records
                // added or removed since the client's list request shift which record an index
                // selects.
                var list = GetOscList(Owner.Owner.GetTerminalByAddress(task.Address));
                // Indexes past the end of the current list are answered with a failure message and
                // no result bytes.
                if (oscIndex >= list.Count)
                {
                    task.ReturnMessage = Messages.GetOscillogramFail;
                    return;
                }
                // Echoes the index so the client can tell which request this reply answers.
                task.TaskResult.Add(oscIndex);
                task.TaskResult.AddRange(GetOscillBytes(list[oscIndex].DateTime, list[oscIndex].FaultNumber, task.Address));
                task.ReturnMessage = Messages.GetOscillogramOk;
            }
            catch
            {
                // An empty TaskParams, a missing file or any other error ends up here. Bytes
                // already added to TaskResult stay there.
                task.ReturnMessage = Messages.GetOscillogramFail;
            }
        }

        /// <summary>
        /// Writes the downloaded record as a COMTRADE-style text pair: a .cfg description built
        /// from the DCF and the device masks, and an ASCII .dat file of samples. If mail reports
        /// are enabled, the pair is then handed to the mail manager.
        /// </summary>
        private void SaveOscillogram(IEC103GateOscTask task)
        {
            var terminal = Owner.Owner.GetTerminalByAddress(task.Task.Address);
            var dir = GetOscDir(task.Oscillogram.DateTime, terminal, task.Task.Address);
            // Creates the full date/terminal directory chain if missing. Nothing happens if it
            // already exists.
            Directory.CreateDirectory(dir);


            var cfgFile = GetOscCfgFileName(task.Oscillogram.DateTime, terminal, task.Oscillogram.Number, task.Task.Address);


            Owner.Owner.AppendToLog(LogLevel.Info, String.Format("Saving oscillogram to file: {0}", cfgFile));


            // The .cfg is overwritten if present and written in code page 1251, so DCF names in
            // Cyrillic are stored as single bytes.
            using (var cfg = new StreamWriter(cfgFile, false, Encoding.GetEncoding(1251)))
            {
                // Station line: the three DCF name fields with leading quotes trimmed, the
                // terminal ID, and 1999 as the revision year.
                cfg.WriteLine(task.Dcf.Properties["Название объекта"].TrimStart(Convert.ToChar(@""""))
                              + " " + task.Dcf.Properties["Место установки"].TrimStart(Convert.ToChar(@""""))
                              + " " + task.Dcf.Properties["Название"].TrimStart(Convert.ToChar(@"""")) + ","
                              + terminal.TerminalInfo.TERM_ID_ + ",1999");
                // Channel-count line, for example 10,4A,6D for 4 analog and 6 discrete channels.
                cfg.Write((task.Oscillogram.GetDiscreteChannelsCount() + task.Oscillogram.AnalogChannels.Count).ToString());
                cfg.WriteLine("," + task.Oscillogram.AnalogChannels.Count + "A,"+ task.Oscillogram.GetDiscreteChannelsCount() + "D");
                // DCF analog channels are filtered by the analog mask. Index i is kept only if the
                // mask has an element i that is true. With mask [true,false,true], DCF channels 0
                // and 2 remain.
                var aChannels = task.Dcf.GetBlockContent("Аналоговые каналы").Cast<AnalogChanelString>().ToList();
                // The mask's length caps which DCF channels can be kept. Channels beyond the mask
                // are dropped.
                var includedAChannels = Enumerable.Range(0, aChannels.Count)
                .Where(index => index < task.AnalogMasks.Length && task.AnalogMasks[index])
                .Select(index => aChannels[index]).ToList();
                foreach (var channelIndex in Enumerable.Range(0, includedAChannels.Count))
                {
                    
                    var channel = includedAChannels[channelIndex];
                    
                    // Primary-to-secondary ratio, rounded to a whole number. 1000 A rated primary
                    // over 5 A secondary gives 200. The n-th kept DCF channel is paired with the
                    // n-th channel received from the device, so fewer received channels than kept
                    // DCF channels makes this index throw.
                    var  value = Math.Round((task.Oscillogram.AnalogChannels[channelIndex].RatedPrimaryValue /
                                  task.Oscillogram.AnalogChannels[channelIndex].RatedSecondaryValue),0);
                    
                    // Analog channel line: number, name, phase, circuit, unit, multiplier rounded
                    // to 8 decimals, offset 0, skew 0, range -32768 to 32768, primary ratio,
                    // secondary 1, and S marking secondary-side values.
                    cfg.WriteLine(channelIndex + 1 + "," + channel.NameSms + "," + channel.Phase + "," +
                                  channel.ConnectionName + "," + channel.Unit2 + "," +
                                  Math.Round(channel.RankOfSecond, 8).ToString(CultureInfo.InvariantCulture)
                                  + ",0.0,0.0,-32768,32768," + value +
                                  ",1,S");
                }
                // Discrete signals from the DCF block DS, each keyed by word and bit number.
                var discreteChannels = task.Dcf.GetBlockContent("DS").Cast<Alarm>().ToList();
                // Index = word × 16 + bit, so word 2 bit 3 maps to mask element 35. Signals whose
                // index lies beyond the mask or whose flag is false are left out.
                var includedDiscreteChannels = discreteChannels
                    .Select(channel => new {channel, idx = ((channel.WordNumber << 4) + channel.BitNumber)})
                    .Where(a => a.idx < task.DiscreteMasks.Length && task.DiscreteMasks[a.idx])
                    .Select(a => a.channel).ToList();
                foreach(var channel in includedDiscreteChannels)
                {
                    // Channels are numbered from 1 in list order.
                    var i = includedDiscreteChannels.IndexOf(channel)+1;
                    // Writing stops once the number reaches the count of discrete channels in the
                    // received record. Extra DCF signals are not described.
                    if (i > task.Oscillogram.GetDiscreteChannelsCount())
                    {
                        break;
                    }
                    // Discrete line: number, then information number and name as the channel ID,
                    // empty phase and circuit, normal state 0.
                    cfg.WriteLine(i + "," + channel.Inf + " " + channel.IndName + ", , ,0");
                }
                // Line frequency 50, one sampling rate, written as 1200 Hz up to the last sample,
                // PointsCount.
                cfg.WriteLine("50");
                cfg.WriteLine("1");
                // The rate written here is fixed. Sample times in the .dat come from the interval
                // reported by the device instead.
                cfg.WriteLine("1200," + task.Oscillogram.PointsCount);
                var date = task.Oscillogram.DateTime.Date;
                // The trigger time of day from RequestData is placed on the record's date and
                // written as the trigger timestamp.
                var endDateTime = date.Add(task.Oscillogram.TriggerTime);
                // The first-sample timestamp is 0.5 s before the trigger. A trigger at 14:03:07.25
                // gives a first sample at 14:03:06.75.
                var startDateTime = endDateTime.AddSeconds(-0.5);
                // The slashes are escaped so they are written literally, not replaced by the
                // culture's date separator. FFFFFF omits trailing zeros of the fraction.
                cfg.WriteLine(startDateTime.ToString("dd\\/MM\\/yyyy,HH:mm:ss.FFFFFF"));
                cfg.WriteLine(endDateTime.ToString("dd\\/MM\\/yyyy,HH:mm:ss.FFFFFF"));
                cfg.WriteLine("ASCII");
                cfg.WriteLine("1.0");
            }

            var datFile = GetOscDatFileName(task.Oscillogram.DateTime, terminal, task.Oscillogram.Number, task.Task.Address);
            Owner.Owner.AppendToLog(LogLevel.Debug, String.Format("Saving oscillogram data to file: {0}", datFile));

            // The .dat file is overwritten, and has one line per sample.
            using (var dat = new StreamWriter(datFile, false, Encoding.Default))
            {
                for (var i = 1; i <= task.Oscillogram.PointsCount; i++)
                {
                    // Line starts with the 1-based sample number and the time offset in
                    // microseconds. With a real interval of 1000 µs, sample 3 gets 2000.
                    var line = i + "," + (int)Math.Round(task.Oscillogram.IntervalMicrosecondsReal * (i - 1));
                    var tag = i;
                    // Raw values of every received analog channel, in reception order, appended
                    // with a comma and space.
                    line = task.Oscillogram.AnalogChannels.Aggregate(line, (current, channel) => current + ", " + channel.GetRawPoint(tag - 1));
                    // Discrete states follow as 1 or 0 for the same sample index. Each discrete
                    // channel must have at least PointsCount points.
                    line = task.Oscillogram.GetDiscreteChannels().Aggregate(line, (current, channel) => current + (channel.Points[tag - 1] ? ", 1" : ", 0"));
                    dat.WriteLine(line);
                }
            }

            Owner.Owner.AppendToLog(LogLevel.Info, String.Format("Saving oscillogram completed."));

            //отсылаем оповещение о новой осциллограмме
            if (Owner.EnableMailOscReport)
            {
                // First() throws if no SendOscillViaMail task exists in the owner's list while
                // mail reports are enabled.
                var                baseTask = Owner.TaskList.First(x => x.Command == Commands.SendOscillViaMail);
                Owner.OscMailManager.AddTask(baseTask, new[] { cfgFile, datFile }, terminal, 
                                              task.Oscillogram.DateTime);
            }
        }

        /// <summary>
        /// Копирование файлов осциллограмм и их покадровое считывание в байтовый массив
        /// </summary>
        /// <param name="oscDate">дата осциллограммы</param>
        /// <param name="oscNumber">номер осциллограммы</param>
        /// <param name="addr">номер терминала</param>
        private IEnumerable<byte> GetOscillBytes(DateTime oscDate, int oscNumber, int addr)
        {
            var terminal = Owner.Owner.GetTerminalByAddress(addr);
            // The byte block is [4-byte .cfg length][.cfg bytes][.dat bytes]. A 1500-byte .cfg
            // gives a length prefix of 1500, the .cfg at bytes 4 to 1503, and the .dat from byte
            // 1504. The length uses BitConverter, which follows the machine's byte order.
            var fileBuffer = File.ReadAllBytes(GetOscCfgFileName(oscDate, terminal, oscNumber, addr)).ToList();
            // записали длину .cfg файла
            fileBuffer.InsertRange(0, BitConverter.GetBytes(fileBuffer.Count));
            // подклеили .dat файл
            fileBuffer.AddRange(File.ReadAllBytes(GetOscDatFileName(oscDate, terminal, oscNumber, addr)));
            // Only the .cfg length is encoded. The .dat part is simply the rest of the block.
            return fileBuffer;
        }




    }
}
