/*
 * Runs the IEC 60870-5-103 side of one gate connection: the constructor builds a network with one
 * slave per configured terminal, subscribes to each slave's incoming ASDUs, creates the file,
 * setting, registrator and oscillograph managers, and then starts DoWork on a background task.
 * DoWork repeatedly walks TaskList, expires tasks that have lived too long and executes the due
 * ones, which reaches HandleCommand. HandleCommand either answers from local data, pushes a
 * request ASDU to the addressed slave, or hands the task to a sub-manager. Answers arrive
 * asynchronously in AsduRecieved, which finds waiting tasks by address and command, fills
 * TaskResult, stops them and raises OnTaskExecuted. TaskList, the task states and _lastCmdMsg are
 * shared between the loop and the ASDU handler, and RemoveTask is the single path that drops a
 * task and tells every manager to stop it.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using static Melrevio.Common.Types;
using Melrevio.Gate.DeviceConnection;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.FileManager;
using Melrevio.Gate.OscManager;
using Melrevio.Gate.Properties;
using Melrevio.Gate.RegManager;
using Melrevio.Gate.SettingManager;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor;
using Melrevio.UUtils;
using NLog;
using BinaryFormatter = System.Runtime.Serialization.Formatters.Binary.BinaryFormatter;

#endregion

namespace Melrevio.Gate.TaskManager
{
    /// <summary>
    /// Gate task manager for 103 terminals; it adds protocol request/response matching to the
    /// generic scheduling inherited from GateTaskManager.
    /// </summary>
    class IEC103GateTaskManager: GateTaskManager
    {
        /// <summary>
        /// Receives every ASDU addressed to an oscillograph start-mode or upload-address task, and
        /// runs its own work when HandleCommand finds the task registered with it.
        /// </summary>
        readonly IEC103GateOscillManager _oscManager;
        /// <summary>
        /// All outgoing ASDUs go through net.slaveByAdr(address).pushAsdu, and every reply comes
        /// back through the AsduRecieved event of the slave with that address.
        /// </summary>
        readonly Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor.IEC103Network net;

        /// <summary>
        /// Collects tasks built from unsolicited measurand ASDUs; they are created already Stopped
        /// and are not put into TaskList, so the work loop never executes them.
        /// </summary>
        private readonly List<BaseTask> _readyTaskList = new List<BaseTask>(); 

        /// <summary>
        /// While true, DoWork only processes CmdSet tasks; it is reset to false whenever a CmdSet
        /// task is removed by the loop.
        /// </summary>
        public bool Ustavki { get; set; }

        #region Conecpts
        /// <summary>
        /// Created in the constructor with this manager as owner; HandleCommand hands it the file
        /// commands and runs its DoWork for tasks it holds.
        /// </summary>
        public IEC103GateFileManager GateFileMngr { get; set; }
        /// <summary>
        /// Receives CmdSet tasks and refused ASDUs whose cause is CommandNotPermitted.
        /// </summary>
        public IEC103SettingManager SettingManager { get; set; }
        /// <summary>
        /// Receives CmdReqStorageData tasks and the spontaneous or power-on ASDUs addressed to
        /// them.
        /// </summary>
        public IEC103RegistratorManager RegManager { get; set; }
        #endregion

        /// <summary>
        /// The order matters: slaves exist and are subscribed before the managers are created, and
        /// the work loop starts last, so DoWork never sees a manager that is still null.
        /// </summary>
        public IEC103GateTaskManager( DeviceConnectionObj owner, IDeviceProtocol protocol ): base( owner )
        {
            Protocol = protocol;
            // Explicit cast, so a device port that does not implement IBasePort throws here and no
            // manager is created.
            net = new IEC103Network((IBasePort)owner.DevicePort);
            foreach (var terminal in Owner.LineOptions.TeminalList)
                net.newSlave((byte)terminal);

            // Every slave created from the line options reports to the same handler; slaves added
            // later in HandleCommand subscribe themselves.
            foreach (var slave in net.Slaves)
                slave.AsduRecieved += AsduRecieved;

            GateFileMngr = new IEC103GateFileManager( this );
            Owner.AppendToLog(LogLevel.Debug, Resources.IEC103GateTaskManager_IEC103GateTaskManager_Created);
            
            SettingManager = new IEC103SettingManager ( this );
            Owner.AppendToLog(LogLevel.Debug, Resources.IEC103GateTaskManager_IEC103SettingManager_Created);
            
            RegManager = new IEC103RegistratorManager( this );
            Owner.AppendToLog(LogLevel.Debug, Resources.IEC103GateTaskManager_IEC103RegistratorManager_Created);
            
            _oscManager = new IEC103GateOscillManager( this );
            Owner.AppendToLog(LogLevel.Debug, Resources.IEC103GateTaskManager_IEC103GateOscillManager_Created);
            
            // The same token goes to StartNew and to DoWork, so a cancellation before the task
            // starts skips it and one afterwards ends the loop.
            System.Threading.Tasks.Task.Factory.StartNew( () => DoWork( workTaskTs.Token ), workTaskTs.Token );
        }

        /// <summary>
        /// Direct lookup in the network; HandleCommand treats a null result as an address with no
        /// slave yet.
        /// </summary>
        public IEC103Slave getSlaveByAdress(byte adress)
        {
            return net.slaveByAdr( adress );
        }

        /// <summary>
        /// Runs for each ASDU any slave receives. A null Asdu means the slave got a refusal; only
        /// the CommandNotPermitted refusal is acted upon. For a real ASDU the blocks below are
        /// independent ifs, so one ASDU can update several tasks of different commands.
        /// </summary>
        private void AsduRecieved(object sender,AsduEventArgs e)
        {
            if (null == e.Asdu)
            {
                // обработаем отказ
                if ( e.NotAccepted )
                {
                    switch( e.RefusedAsdu.CauseOfTransmission )
                    {
                        case CauseOfTransmToControl.CommandNotPermitted:
                            SettingManager.AsduRefused(e.RefusedAsdu);
                            break;

                    }
                }
            }
            else
            {
                // Both causes close a general interrogation task at that address: LocalOperation
                // stops it and reports it, while the termination cause with a time-tagged message
                // appends three bytes (Fun, Inf, value) per message without stopping the task.
                if (e.Asdu.CauseOfTransmission == CauseOfTransmToMonitor.TerminationOfGeneralInterrog ||
                    e.Asdu.CauseOfTransmission == CauseOfTransmToMonitor.LocalOperation)
                {
                    // сообщение о конце общего опроса
                    foreach( var t in TaskList.Where( x => x.Address == e.Asdu.Address && x.Command == Commands.CmdGeneralInterrogation ) )
                    {
                        if (e.Asdu.CauseOfTransmission == CauseOfTransmToMonitor.LocalOperation)
                        {
                            t.ReturnMessage = Messages.MsgGeneralInterrogationDone;
                            t.State = TaskState.Stopped;
                            _lastCmdMsg = ProtocolMsg.CommandExecuted;
                            OnTaskExecuted(new TaskExecuteEventArgs(t, _lastCmdMsg));
                            Owner.AppendToLog(LogLevel.Debug, string.Format("Handled GI command at gate."));
                        }
                        else
                        if( e.Asdu is AsduOfTimeTaggedMessage )
                        {
                            var message = e.Asdu as AsduOfTimeTaggedMessage;
                            t.TaskResult.Add( message.Fun );
                            t.TaskResult.Add( message.Inf );
                            t.TaskResult.Add( Convert.ToByte( message.Value ) );
                        }
                    }
                }

                // Each positive acknowledgement with this Inf counts one answer to a CmdGeneral
                // request; TaskParams[0] holds how many requests HandleCommand sent and
                // TaskParams[1] the answers so far, e.g. with 3 sent the task stops on the third
                // ack.
                if( e.Asdu is AsduOfTimeTaggedMessage )
                    if( e.Asdu.CauseOfTransmission == CauseOfTransmToMonitor.PositiveAckOfCommand && e.Asdu.Inf == 0x13 )
                    {
                        foreach( var t in TaskList.Where( x => x.Address == e.Asdu.Address && x.Command == Commands.CmdGeneral ) )
                        {
                            ++t.TaskParams[1];

                            if( t.TaskParams[0] == t.TaskParams[1] )
                            {
                                t.ReturnMessage = Messages.MsgGeneralCmdResultDone;
                                t.State = TaskState.Stopped;
                                _lastCmdMsg = ProtocolMsg.CommandExecuted;
                                OnTaskExecuted( new TaskExecuteEventArgs( t, _lastCmdMsg ) );
                            }

                            Owner.AppendToLog( LogLevel.Debug, string.Format( "Handled general command at gate." ) );
                        }
                    }
                
                // A raw reply is matched to the CmdRawSend task whose TaskParams[0] and [1] equal
                // its Fun and Inf; TaskResult becomes type, structure, cause, address, Fun, Inf,
                // then the raw content bytes.
                if( e.Asdu is UnknownPermanentAsdu )
                {
                    var unknownPermanentAsdu = e.Asdu as UnknownPermanentAsdu;

                    foreach( var t in TaskList.Where( x => x.Address == e.Asdu.Address ).Where( b => b.Command == Commands.CmdRawSend && b.TaskParams[0] == unknownPermanentAsdu.Fun && b.TaskParams[1] == unknownPermanentAsdu.Inf ) )
                    {
                        t.ReturnMessage = Messages.MsgRecvRaw;
                        t.TaskResult.Clear();
                        t.TaskResult.Add( unknownPermanentAsdu.RawType );
                        t.TaskResult.Add( (byte)unknownPermanentAsdu.Structure );
                        t.TaskResult.Add( (byte)unknownPermanentAsdu.CauseOfTransmission);
                        t.TaskResult.Add( unknownPermanentAsdu.Address );
                        t.TaskResult.Add( unknownPermanentAsdu.Fun );
                        t.TaskResult.Add( unknownPermanentAsdu.Inf );
                        t.TaskResult.AddRange( unknownPermanentAsdu.BinaryContent );
                        t.State = TaskState.Stopped;
                        _lastCmdMsg = ProtocolMsg.CommandExecuted;
                        OnTaskExecuted( new TaskExecuteEventArgs( t, _lastCmdMsg ) );
                    }
                }

                // The identification string is appended as ASCII, where ASCIIEncoding turns any
                // non-ASCII character into '?'; unlike the generic device type reply below,
                // TaskResult is not cleared first.
                if ( e.Asdu is Melrevio.IEC103.IO.Iec60870Part5.Protocol103.AsduOfIdentification)
                {
                    string identificationString = (e.Asdu as Melrevio.IEC103.IO.Iec60870Part5.Protocol103.AsduOfIdentification).IdentificationString;

                    foreach ( var t in TaskList.Where( x => x.Address == e.Asdu.Address ).Where( b => b.Command == Commands.CmdGetDevType) )
                    {
                        t.ReturnMessage = Messages.MsgGetDevType;
                        System.Text.ASCIIEncoding encode = new System.Text.ASCIIEncoding();
                        t.TaskResult.AddRange( encode.GetBytes(identificationString) );
                        t.State = TaskState.Stopped;
                        _lastCmdMsg = ProtocolMsg.CommandExecuted;
                        OnTaskExecuted(new TaskExecuteEventArgs(t, _lastCmdMsg));
                    }
                }

                // Measurands arrive without a request, so a new task is built holding each
                // measurand's bytes in order and parked in _readyTaskList.
                if ( e.Asdu is AsduOfMeasurands2)
                {
                    var t = new BaseTask { Address = e.Asdu.Address, Command = Commands.CmdGetE2Data, ReturnMessage = Messages.MsgGetGroup };
                    foreach (float measurand in ((e.Asdu as Melrevio.IEC103.IO.Iec60870Part5.Protocol103.AsduOfMeasurands2).Measurands))
                        t.TaskResult.AddRange(Melrevio.UUtils.Utils.ToByteArray(measurand));
                    t.State = TaskState.Stopped;
                    _readyTaskList.Add(t);
                }

                // Generic data is checked against every task of the same address, and each command
                // below has its own GIN test.
                if( e.Asdu is AsduOfGenericData )
                {
                    var asd = e.Asdu as AsduOfGenericData;
                    foreach( var t in TaskList.Where( x => x.Address == asd.Address ) )
                    {
                        // Ответ на запрос уставок
                        if( t.Command == Commands.CmdGetGroup && asd.DataUnits.Count > 0 && asd.DataUnits[0].Gin.Group == t.TaskParams[0] && asd.DataUnits[0].Gin.Entry == t.TaskParams[1] )
                        {
                            t.ReturnMessage = Messages.MsgGetGroup;
                            
                            // An error-stopped task keeps its state and old result, but is still
                            // reported and then removed below.
                            if( t.State != TaskState.ErrorStop )
                            {
                                t.State = TaskState.Stopped;
                                t.TaskResult.Clear();
                                t.TaskResult.AddRange( asd.ByteArray );
                            }

                            _lastCmdMsg = ProtocolMsg.CommandExecuted;
                            OnTaskExecuted( new TaskExecuteEventArgs( t, _lastCmdMsg ) );

                            //если пришел ответ на стоп и задача периодическая, то ставим её в очередь
                            if((t.State == TaskState.Stopped || t.State == TaskState.Idle) && t.IsPeriodic)
                            {
                                // The next run is measured from when the task began, not from now:
                                // BeginHandleTime 10:00:00.000 with Period 500 gives 10:00:00.500,
                                // and the Idle state keeps it out of the removal test below.
                                t.NextHandleTime = t.BeginHandleTime.AddMilliseconds(t.Period);
                                t.State = TaskState.Idle;
                            }
                            //если задача не периодическая, или пришла ошибка, то удалем её
                            if(t.State == TaskState.Stopped || t.State == TaskState.ErrorStop)
                            {
                                RemoveTask(t);
                            }
                        }

                        // A single data unit with GIN 0x78/0x01 answers a device type request sent
                        // in the generic format, which is the counterpart of the identification
                        // ASDU handled above.
                        // The same answer tells a presence poll (IsPresent) that the terminal is there;
                        // a periodic poll then waits for its next period.
                        if( ( t.Command == Commands.CmdGetDevType || t.Command == Commands.IsPresent ) && asd.DataUnits.Count == 1 )
                        {
                            if( asd.DataUnits[0].Gin.Equals( new GIN( 0x78, 0x01 ) ) )
                            {
                                var deviceName = ( ( (ReadOnlyCollection<object>)asd.DataUnits[0].TypedData )[0] ).ToString();
                                t.ReturnMessage = Messages.MsgGetDevType;
                                var encode = new System.Text.ASCIIEncoding();
                                t.TaskResult.Clear();
                                t.TaskResult.AddRange( encode.GetBytes( deviceName ) );
                                t.State = TaskState.Stopped;
                                _lastCmdMsg = ProtocolMsg.CommandExecuted;
                                OnTaskExecuted( new TaskExecuteEventArgs( t, _lastCmdMsg ) );
                                if( t.Command == Commands.IsPresent && t.IsPeriodic )
                                {
                                    t.NextHandleTime = t.BeginHandleTime.AddMilliseconds( t.Period );
                                    t.State = TaskState.Idle;
                                }
                            }
                        }

                        // File and archive directory tasks only collect the version string here;
                        // they are not stopped, since the file manager drives them.
                        if( ( t.Command == Commands.CmdGetFile || t.Command == Commands.CmdGetArchDir ) && asd.DataUnits.Count == 1 )
                        {
                            if( asd.DataUnits[0].Gin.Equals( new GIN( 0x78, 0x03 ) ) )
                            {
                                var version = ( ( (ReadOnlyCollection<object>)asd.DataUnits[0].TypedData )[0] ).ToString();
                                var encode = new System.Text.ASCIIEncoding();
                                t.TaskResult.AddRange( encode.GetBytes( version ) );
                            }
                        }

                        // The 0x78/0x0b value (the factory number of a GetFactoryNumber task) stops
                        // the task, which is reported and removed.
                        if( ( t.Command == Commands.CmdRawGeneral || t.Command == Commands.GetFactoryNumber ) && asd.DataUnits.Count == 1 )
                        {
                            if( asd.DataUnits[0].Gin.Equals( new GIN( 0x78, 0x0b ) ) )
                            {
                                t.TaskResult.AddRange( asd.DataUnits[0].Data );
                                t.State = TaskState.Stopped;
                                _lastCmdMsg = ProtocolMsg.CommandExecuted;
                                OnTaskExecuted( new TaskExecuteEventArgs( t, _lastCmdMsg ) );
                                RemoveTask( t );
                            }
                        }
                    }
                }

                // For CmdSet tasks at that address, one byte is appended per matching setting
                // report: 0 when it came under the general interrogation cause, 1 under its
                // termination cause.
                if( ( e.Asdu.CauseOfTransmission == CauseOfTransmToMonitor.TerminationOfGeneralInterrog ||
                    e.Asdu.CauseOfTransmission == CauseOfTransmToMonitor.GeneralInterrogation ||
                    e.Asdu.CauseOfTransmission == CauseOfTransmToMonitor.GeneralInterrogation ) &&
                    e.Asdu is AsduOfGenericData )
                {
                    var asd = e.Asdu as AsduOfGenericData;
                    foreach( var t in TaskList.Where( x => x.Address == e.Asdu.Address && x.Command == Commands.CmdSet ) )
                    {
                        // Only data units whose GIN the setting manager knows, or one of the two
                        // GINs named here, are counted.
                        if( SettingManager.ContainsGinSetting( asd.DataUnits[0].Gin ) || asd.DataUnits[0].Gin.Equals( new GIN( 0x72, 0x03 ) ) || asd.DataUnits[0].Gin.Equals( new GIN( 0x72, 0x07 ) ) )
                        {
                            t.TaskResult.Add( e.Asdu.CauseOfTransmission == CauseOfTransmToMonitor.GeneralInterrogation ? (byte)0 : (byte)1 );
                        }
                    }
                }

                // The time synchronization acknowledgement only sets the matching tasks to
                // Stopped; no event is raised from here.
                if( e.Asdu is AsduOfAckTimeSynchronization )
                {
                    foreach( var t in TaskList.Where( x => x.Address == e.Asdu.Address ).Where( b => b.Command == Commands.CmdSynchronizeTime ) )
                    {
                        t.State = TaskState.Stopped;
                    }
                }

                // The oscillograph manager sees every ASDU for its task types and decides itself
                // what applies.
                foreach( var t in TaskList.Where( x => x.Address == e.Asdu.Address && ( x.Command == Commands.CmdOscilStartMode || x.Command == Commands.CmdGetOscilUploadAddress || x.Command == Commands.CmdSetOscilUploadAddress ) ) )
                    _oscManager.OnAsduForTaskRecieved( e.Asdu, t );

                // Storage data tasks react only to spontaneous or power-on ASDUs from their
                // terminal.
                if( e.Asdu.CauseOfTransmission == CauseOfTransmToMonitor.Spontaneous || e.Asdu.CauseOfTransmission == CauseOfTransmToMonitor.PowerOn )
                    foreach( var t in TaskList.Where( x => x.Address == e.Asdu.Address && x.Command == Commands.CmdReqStorageData ) )
                        RegManager.OnAsduForTaskRecieved( e.Asdu, t );
            }
        }

        /// <summary>
        /// Ignores null and unknown tasks, so removing the same task twice has no effect; the task
        /// leaves TaskList before the managers are told, so their stop handling no longer finds it
        /// queued here.
        /// </summary>
        public override void RemoveTask( BaseTask task )
        {
            if (task == null) return;
            if (!TaskList.Contains(task)) return;
            
            TaskList.Remove(task);
            GateFileMngr.TryStopTask(task);
            SettingManager.TryStopTask(task);
            _oscManager.TryStopTask( task );
            RegManager.TryStopTask( task );
            // The mail manager, held by the base class, is also told so it drops any work tied to
            // this task.
            _oscMailManager.TryStopTask(task);
        }

        /// <summary>
        /// Work loop run on the task started by the constructor. Each pass waits for permission to
        /// run, expires old tasks, then executes or removes each eligible task according to its
        /// state.
        /// </summary>
        public override void DoWork( System.Threading.CancellationToken token)
        {
            //необходимо для смены языка интерфейса
            Settings.ApplyLanguage();
            try
            {
                while (true)
                {
                    if( token.IsCancellationRequested ) return;
                    // Pauses the loop until workTaskMres lets it continue or the token is
                    // cancelled.
                    workTaskMres.Wait(token);
                    // A one millisecond pause per pass keeps the loop from spinning a core while
                    // tasks are waiting for answers.
                    System.Threading.Thread.Sleep(1);

                    // Tasks are only touched while the manager state is Work; in any other state
                    // the loop keeps waiting.
                    if( State != TaskMngrState.Work ) continue;
                    // After Dispose every remaining task is marked ErrorStop and the loop ends
                    // without removing them.
                    if( _disposed )
                    {
                        foreach( var t in TaskList )
                            t.State = TaskState.ErrorStop;

                        break;
                    }

                    // A task is expired once it has lived longer than _taskLifeTime since
                    // BeginHandleTime; e.g. with a 30 s lifetime a one-shot CmdGetGroup begun 31 s
                    // ago becomes ErrorStop and is removed further down, while a periodic one is
                    // simply made due again now.
                    foreach( var t in TaskList.Where( task => ( DateTime.Now - task.BeginHandleTime ) > _taskLifeTime ) )
                    {
                        if( t.IsPeriodic )
                        {
                            t.NextHandleTime = DateTime.Now;
                            t.State = TaskState.Idle;
                        }
                        else
                        {
                            // These long-running commands are left alone on expiry because their
                            // progress is tracked by the file, registrator or request handling.
                            if( t.Command != Commands.CmdReqStorageData && t.Command != Commands.CmdReq && t.Command != Commands.CmdOscilUpload && t.Command != Commands.CmdGetFile && t.Command != Commands.CmdGetArchDir )
                                t.State = TaskState.ErrorStop;
                        }
                    }

                    // With Ustavki set only CmdSet tasks run; otherwise every task is considered.
                    foreach( var t in TaskList.Where( x => x.Command == Commands.CmdSet || !Ustavki ) )
                    {
                        switch( t.State )
                        {
                            case TaskState.Idle:
                            case TaskState.Work:
                                // если задача периодическая и пришло время исполнения ещё не наступило
                                if( t.IsPeriodic && t.NextHandleTime > DateTime.Now )
                                    continue;

                                byte[] output;
                                // Runs the command through the base class; the output array is not
                                // used here, results travel in TaskResult.
                                ExecuteCommand( t, out output );

                                // Raised after every execution with whatever _lastCmdMsg holds at
                                // this point.
                                OnTaskExecuted( new TaskExecuteEventArgs( t, _lastCmdMsg ) );

                                //если записывались или считывались сигналы, то если задача периодическая, то ставим её в очередь
                                if( ( t.State == TaskState.Stopped || t.State == TaskState.Idle ) && t.IsPeriodic )
                                {
                                    // Same rescheduling rule as for replies: the next run is
                                    // BeginHandleTime plus Period milliseconds.
                                    t.NextHandleTime = t.BeginHandleTime.AddMilliseconds( t.Period );
                                    t.State = TaskState.Idle;
                                }

                                //если задача не периодическая, или пришла ошибка, то удалем её
                                if( t.State == TaskState.Stopped || t.State == TaskState.ErrorStop )
                                {
                                    RemoveTask( t );
                                    // A finished or failed CmdSet task releases the Ustavki
                                    // restriction so the other tasks run again.
                                    if( t.Command == Commands.CmdSet )
                                        Ustavki = false;
                                }

                                // очищаем общие списки обрабатываемых ASDU сообщений
                                GateFileMngr.DoneTasks.Clear();
                                _oscManager.DoneTasks.Clear();
                                RegManager.DoneTasks.Clear();

                                break;
                            // Failed tasks, including those expired above, are removed on the next
                            // pass without executing them.
                            case TaskState.ErrorStop:
                                RemoveTask( t );
                                if( t.Command == Commands.CmdSet )
                                    Ustavki = false;
                                break;
                            default:
                                break;
                        }

                        // если было однозначное подтверждение о выполнении команды, то обнулим количество попыток повтора
                        if( Protocol.Message == ProtocolMsg.CommandExecuted )
                            t.TimeOuts = 0;
                    }
                }
            }
            //чтоб не зависала программа на любой непредвиденной ошибке
            catch( Exception ex )
            {
                // The message combines the type name, the exception text and the stack trace; the
                // rethrow ends the loop, and the exception is kept by the task started in the
                // constructor.
                Owner.AppendToLog( LogLevel.Error, string.Format( Resources.IEC103GateTaskManager_DoWork_Exception, GetType() + ex.Message + Environment.NewLine + ex.StackTrace ), ex );
                throw;
            }
        }

        /// <summary>
        /// Called after the base handling. Commands answered from local data finish with Stopped;
        /// commands that need a reply set WaitAsdu so later passes do not resend the request;
        /// manager commands are queued, and at the end every manager holding the task gets to run.
        /// </summary>
        protected override void HandleCommand( BaseTask task, out byte[] output )
        {
            base.HandleCommand( task, out output );
            switch( task.Command )
            {
                #region Спец команды
                case Commands.CmdNone:
                case Commands.CmdKeepAlive:
                    break;
                #endregion
                #region Диагностические функции
                case Commands.CmdGetLinksStatus:
                    task.ReturnMessage = Messages.MsgLinkStatus;
                    task.TaskResult.Clear();

                    // A leading 0 marks this layout; per terminal it holds the id, name, port
                    // type, buffer and caption, while the extended variant below starts with 1 and
                    // adds the port name.
                    task.TaskResult.AddRange( new byte[1] );
                    foreach( var terminal in Owner.TerminalList )
                    {
                        task.TaskResult.AddRange( BitConverter.GetBytes( terminal.TerminalInfo.TERM_ID_ ) );
                        task.TaskResult.AddRange( EncodingHelper.GetZeroBazedByteArrayFromString(terminal.TerminalInfo.CZG_NAME_) );
                        task.TaskResult.AddRange( BitConverter.GetBytes( terminal.TerminalInfo.PORT_TYPE ) );
                        task.TaskResult.AddRange( BitConverter.GetBytes( terminal.TerminalInfo.BUF_ ) );
                        task.TaskResult.AddRange( EncodingHelper.GetZeroBazedByteArrayFromString(terminal.TerminalInfo.CAPTION_) );
                    }

                    task.State = TaskState.Stopped;
                    break;
                #endregion
                #region Работа с файлами
                case Commands.CmdGetFileInfo:
                    GateFileMngr.AddTask( task, GateFileCommand.GetFileInfo );
                    break;
                case Commands.CmdGetFile:
                    GateFileMngr.AddTask( task, GateFileCommand.RecvFileTcpIPFromServer );
                    break;
                case Commands.CmdGetArchDir:
                    GateFileMngr.AddTask( task, GateFileCommand.RecvArchDirTcpIPFromServer );
                    break;
                case Commands.CmdResetFileBuffer:
                    GateFileMngr.AddTask( task, GateFileCommand.RecvFile );
                    break;
                #endregion
                #region Команды IEC-103
                case Commands.CmdGetGroup://запрос группы уставок
                    // The request is sent once; while the task waits, repeated calls do nothing
                    // until AsduRecieved or the lifetime check changes its state.
                    if( task.State != TaskState.WaitAsdu )
                    {
                        task.State = TaskState.WaitAsdu;
                        var gen = new AsduOfGenericCommand { Address = (byte)task.Address };
                        // The GIN is built from TaskParams, whose group and entry bytes are what
                        // AsduRecieved compares against the reply.
                        gen.Items.Add( new GenericElementIdentifier( new GIN( task.TaskParams ), KindOfDescription.ActualValue ) );
                        gen.Command = TypeOfGenericCommand.ReadValueOrAttrib;
                        net.slaveByAdr( (byte)task.Address ).pushAsdu( gen );
                    }
                    break;
                case Commands.CmdRawSend://необработанная посылка данных
                    if( task.State != TaskState.WaitAsdu )
                    {
                        task.State = TaskState.WaitAsdu;
                        // Fun and Inf come from TaskParams[0] and [1], the same pair used to match
                        // the UnknownPermanentAsdu reply.
                        var rawCmd = new RawAlterableAsdu
                                         {
                                             RawStructure = 1,
                                             CauseOfTransmission = 0,
                                             Address = (byte)task.Address,
                                             Fun = task.TaskParams[0],
                                             Inf = task.TaskParams[1]
                                         };

                        net.slaveByAdr( (byte)task.Address ).pushAsdu( rawCmd );
                    }
                    break;
                case Commands.CmdGeneralInterrogation://Общий опрос сигналов для обновления состояния защит и сигнализации
                    if( task.State != TaskState.WaitAsdu )
                    {
                        task.State = TaskState.WaitAsdu;
                        // The ASDU carries no address of its own; choosing the slave determines
                        // which terminal is asked.
                        var genInt = new AsduOfGeneralInterrogation();
                        net.slaveByAdr( (byte)task.Address ).pushAsdu( genInt );
                    }
                    break;
                case Commands.CmdGeneral: // генеральный запрос
                    if( task.State != TaskState.WaitAsdu )
                    {
                        task.State = TaskState.WaitAsdu;
                        // Any parameters sent with the task are replaced: [0] becomes the number
                        // of Protection values and [1] the acknowledgement counter used by
                        // AsduRecieved.
                        task.TaskParams = new byte[2];
                        task.TaskParams[0] = (byte)Enum.GetValues( typeof( Protection ) ).Length; //сохраняем количество отправленных запросов
                        task.TaskParams[1] = 0; //изначально количество полученных сообщение равно нулю

                        // One general command per Protection value, so a Protection enum with 3
                        // members sends 3 ASDUs and expects 3 acknowledgements.
                        foreach( var protection in Enum.GetValues( typeof( Protection ) ).Cast<Protection>() )
                        {
                            var genCmd = new AsduOfGeneralCommand( protection, GeneralCommand.General );
                            net.slaveByAdr( (byte)task.Address ).pushAsdu( genCmd );
                        }
                    }
                    break;
                #endregion
                #region  Команды работы с настройками

                case Commands.CmdSet:
                    SettingManager.AddTask( task );
                    break;
                #endregion
                #region Команды работы с регистраторами
                // Answers at once from the terminal's E1 file: it is copied under the
                // registrator's lock to a tmp_ copy in BasePath, e.g. e1.dat becomes tmp_e1.dat,
                // and the copy's path is the result. If the file is missing or the copy fails, the
                // result stays empty but the task still stops with MsgReqResult.
                case Commands.CmdReq:
                    task.State = TaskState.Work;
                    task.TaskResult.Clear();
                    var reqTerminal = Owner.GetTerminalByAddress( task.Address );
                    var tmpFile = Path.Combine( reqTerminal.BasePath, "tmp_" + Path.GetFileName( reqTerminal.RegistratorE1.FileName ) );
                    if( File.Exists( reqTerminal.RegistratorE1.FileName ) )
                    {
                        reqTerminal.RegistratorE1.Lock();
                        try
                        {
                            // Overwrite is allowed, so each request replaces the previous
                            // temporary copy.
                            File.Copy( reqTerminal.RegistratorE1.FileName, tmpFile, true );
                            task.TaskResult.AddRange( EncodingHelper.GetZeroBazedByteArrayFromString(tmpFile) );
                        }
                        catch( Exception ex )
                        {
                            Owner.AppendToLog( LogLevel.Error, string.Format( "Error of copying file {0}", reqTerminal.RegistratorE1.FileName ), ex );
                        }
                        finally
                        {
                            reqTerminal.RegistratorE1.UnLock();
                        }
                    }
                    task.State = TaskState.Stopped;
                    task.ReturnMessage = Messages.MsgReqResult;
                    break;
                case Commands.CmdReqStorageData:
                    RegManager.AddTask( task );
                    break;
                #endregion

                #region Команды общего назначения
                case Commands.CmdSynchronizeTime:
                    //отправим запрос на сигнал
                    var s0 = net.slaveByAdr( (byte)task.Address );
                    // A terminal without a slave is skipped silently; the task state is not
                    // changed here.
                    if (s0 != null)
                    {
                        var syncAsdu = new AsduOfTimeSynchronization();
                        s0.pushAsdu(syncAsdu);
                    }

                    break;
                case Commands.IsPresent:
                    // A 103 terminal's presence poll is the device type request below, answered in
                    // AsduRecieved. A request still unanswered when its wait (the poll period, at
                    // least the line's timeout) is over counts as a timeout.
                    if( task.State == TaskState.Work )
                    {
                        if( DateTime.Now < task.NextHandleTime ) break;
                        task.State = TaskState.Stopped;
                        _lastCmdMsg = ProtocolMsg.CommandTimeout;
                        break;
                    }
                    task.State = TaskState.Work;
                    // The wait is the larger of the poll period and the line timeout: Period 1000
                    // with Timeout 3000 gives 3000 ms.
                    task.NextHandleTime = DateTime.Now.AddMilliseconds( Math.Max( task.Period, Owner.LineOptions.Timeout.Value ) );
                    // After arming the wait, the presence poll sends exactly the same request as a
                    // device type query.
                    goto case Commands.CmdGetDevType;
                case Commands.CmdGetDevType: //запрашивание типа устройства
                    // Terminals missing from the line options get a slave on demand, subscribed to
                    // the same handler so the reply reaches AsduRecieved.
                    if( net.slaveByAdr( (byte)task.Address ) == null )
                    {
                        net.newSlave( (byte)task.Address );
                        net.slaveByAdr( (byte)task.Address ).AsduRecieved += AsduRecieved;
                    }
                    var g0 = new AsduOfGenericCommand { Address = (byte)task.Address };
                    g0.Items.Add( new GenericElementIdentifier( new GIN( 0x78, 0x01 ), KindOfDescription.ActualValue ) );
                    g0.Command = TypeOfGenericCommand.ReadValueOrAttrib;
                    net.slaveByAdr( (byte)task.Address ).pushAsdu( g0 );
                    break;
                case Commands.GetFactoryNumber:
                case Commands.CmdRawGeneral:
                    // Same on-demand slave creation as for the device type query.
                    if( net.slaveByAdr( (byte)task.Address ) == null )
                    {
                        net.newSlave( (byte)task.Address );
                        net.slaveByAdr( (byte)task.Address ).AsduRecieved += AsduRecieved;
                    }
                    var g2 = new AsduOfGenericCommand { Address = (byte)task.Address };
                    g2.Items.Add( new GenericElementIdentifier( new GIN( 0x78, 0x0b ), KindOfDescription.ActualValue ) );
                    g2.Command = TypeOfGenericCommand.ReadValueOrAttrib;
                    net.slaveByAdr( (byte)task.Address ).pushAsdu( g2 );
                    break;
                #endregion

                #region Команды осциллографированием
                case Commands.CmdOscilStartMode:
                    _oscManager.AddTask( task );
                    break;
                case Commands.CmdOscilRecieve:
                    task.State = TaskState.Work;
                    try
                    {
                        // TaskParams holds the command as an Int32 in bytes 0-3 and the client ip
                        // as an Int32 in bytes 4-7, read in machine byte order; fewer than eight
                        // bytes, or a task without subscribers, throws into the catch.
                        var cmd = (Commands)BitConverter.ToInt32( task.TaskParams, 0 );
                        var ip = BitConverter.ToInt32( task.TaskParams, 4 );
                        // The first subscriber's connection is unsubscribed from every task
                        // running the given command.
                        foreach( var t in TaskList.Where( x => x.Command == cmd ) )
                            t.UnSubscribe( ip, task.Subscribers.First().ClientConnection );

                        task.ReturnMessage = Messages.MsgOscilStartRecord;
                    }
                    catch
                    {
                        task.State = TaskState.ErrorStop;
                    }
                    task.State = TaskState.Stopped;
                    break;
                #endregion

                #region Команды общего назначения
                case Commands.CmdGetLinksStatusEx:
                    task.ReturnMessage = Messages.MsgLinkStatusEx;
                    task.TaskResult.Clear();

                    // Leading 1 marks the extended layout, which adds the port name after the port
                    // type.
                    task.TaskResult.AddRange( new byte[] { 1 } );
                    foreach( var terminal in Owner.TerminalList )
                    {
                        task.TaskResult.AddRange( BitConverter.GetBytes( terminal.TerminalInfo.TERM_ID_ ) );
                        task.TaskResult.AddRange( EncodingHelper.GetZeroBazedByteArrayFromString(terminal.TerminalInfo.CZG_NAME_) );
                        task.TaskResult.AddRange( BitConverter.GetBytes( terminal.TerminalInfo.PORT_TYPE ) );
                        task.TaskResult.AddRange( EncodingHelper.GetZeroBazedByteArrayFromString(terminal.TerminalInfo.PORT_NAME) );
                        task.TaskResult.AddRange( BitConverter.GetBytes( terminal.TerminalInfo.BUF_ ) );
                        task.TaskResult.AddRange( EncodingHelper.GetZeroBazedByteArrayFromString(terminal.TerminalInfo.CAPTION_) );
                    }

                    task.State = TaskState.Stopped;
                    break;
                #endregion

                #region Команды автоматической выгрузки записей
                case Commands.CmdSetOscilUploadAddress:
                case Commands.CmdGetOscilUploadAddress:
                    _oscManager.AddTask( task );
                    break;
                #endregion

                #region Команды получения списка всех устройств
                case Commands.CmdGetDevList:
                    task.ReturnMessage = Messages.MsgGetDevlistDone;
                    task.TaskResult.Clear();
                    // Layout: a 4-byte terminal count, then per terminal an 8-byte length
                    // (MemoryStream.Length is a long) followed by that many BinaryFormatter bytes;
                    // two terminals of n bytes each give 4 + 2 × (8 + n) bytes.
                    task.TaskResult.AddRange( BitConverter.GetBytes( Owner.TerminalList.Count ) );

                    foreach( var terminal in Owner.TerminalList )
                    {
                        var binFormatter = new BinaryFormatter();
                        using( var mStream = new MemoryStream() )
                        {
                            binFormatter.Serialize( mStream, terminal.TerminalInfo );
                            task.TaskResult.AddRange( BitConverter.GetBytes( mStream.Length ) );
                            task.TaskResult.AddRange( mStream.ToArray() );
                            mStream.Close();
                        }
                    }

                    task.State = TaskState.Stopped;
                    break;
                #endregion
            }

            // Every manager that holds the task runs after the switch, so a task queued above is
            // processed in this same call.
            if( GateFileMngr.Exists( task ) )
                GateFileMngr.DoWork( task );

            if( SettingManager.Exists( task ) )
                SettingManager.DoWork( task );

            // The oscillograph and mail managers run all their work, not just this task.
            if( _oscManager.Exists( task ) )
                _oscManager.DoWork();

            if( RegManager.Exists( task ) )
                RegManager.DoWork( task );

            if( OscMailManager.Exists( task ) )
                OscMailManager.DoWork();
        }

        /// <summary>
        /// The flag and the cancellation both stop the loop, whichever it sees first; then each
        /// slave is disposed.
        /// </summary>
        public override void Dispose()
        {
            _disposed = true;
            workTaskTs.Cancel();

            foreach ( var slave in net.Slaves )
            {
                slave.Dispose();
            }
            
        }

        /// <summary>
        /// The address is cast to byte before removal, so only values 0 to 255 name a slave.
        /// </summary>
        internal void RemoveSlave(int address)
        {
            net.removeSlave((byte) address);
        }
    }
}
