namespace Melrevio.ARMLib.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
#if !NOGUI
    using System.Windows.Forms;
#endif
    using System.Threading;
    using CzgServices;
    using Melrevio.ARMLib.Debug;
    using Melrevio.ARMLib.FileManager;
    using Melrevio.ARMLib.Properties;
    using Melrevio.ARMLib.Terminals;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.ARM;
    using Melrevio.ARM.Registrator;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZG2;
    using static Melrevio.Common.Types;
    using Melrevio.Licensing;
    using Melrevio.UUtils;
    using NLog;
    using Melrevio.Common;
    using Melrevio.Registrator;
    using System.Net.Sockets;
    using System.Net;
#if !NOGUI
    using IEC61850TreeModel;
#endif

    public partial class Core : IDisposable
    {
        private void terminalE1_RefreshEventsHandler(object sender, RefreshEventsEventArgs e)
        {
            TerminalE1 terminal = sender as TerminalE1;
            if (terminal != null)
                CreateTask(
                    terminal,
                    SysTasks.cstArmRegFormatRefresh,
                    0,
                    Melrevio.Common.Types.Commands.cwREGREADREQUEST,
                    e.Params, 
                    0,
                    String.Format(Resources.Core_terminalE1_RefreshEventsHandler, terminal.GetCaption()),
                    e.CommandSubscriber
                );
        }

        private void terminalE3_MsgNotifyHandler(object sender, EventArgs e)
        {
            Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminalE3 = sender as Melrevio.ARMLib.Terminals.TerminalE3.Terminal;
            if (terminalE3 != null)
            {
                List<String> messages = terminalE3.GetMessages();
                foreach (String str in messages)
                    Log.Info(str);
            }
        }


        private void terminalE3_UpdateConfigCompleteHandler(object sender, EventArgs e)
        {
            Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminalE3 = sender as Melrevio.ARMLib.Terminals.TerminalE3.Terminal;
            if (terminalE3 != null)
            {
                terminalE3.Registrator.RegRefreshHandler -= Registrator_RegRefreshHandler;
                terminalE3.Registrator.RegRefreshHandler += Registrator_RegRefreshHandler;

                terminalE3.SettingsWriterObject.WaitCompleteHandler -= SettingsWriterObject_WaitCompleteHandler;
                terminalE3.SettingsWriterObject.WaitCompleteHandler += SettingsWriterObject_WaitCompleteHandler;
                if (ConfigUpdatedHandler != null)
                    ConfigUpdatedHandler(this, terminalE3);
            }
        }

        void Registrator_RegRefreshHandler(object sender, RegRefreshEventArgs e)
        {
            ARM.Registrator.Registratorr registratorr = sender as ARM.Registrator.Registratorr;
            if (registratorr != null)
            {
                Registrator_3_0_0_1 reg_3_0_0_1 = registratorr as Registrator_3_0_0_1;
                if (reg_3_0_0_1 != null)
                {
                    if (reg_3_0_0_1.Terminal.MemMapManager.CountBlocks > 35)
                    {
                        List<byte> buffer = new List<byte>();
                        int tempInt = reg_3_0_0_1.Terminal.MemMapManager[34].Address;
                        buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(tempInt));
                        tempInt = reg_3_0_0_1.Terminal.MemMapManager[33].Address;
                        buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(tempInt));
                        
                        int currPos = reg_3_0_0_1.CurrentPos;
                        buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(currPos));
                        tempInt = reg_3_0_0_1.Terminal.MemMapManager[32].Address;
                        buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(tempInt));
                        
                        tempInt = 0;
                        buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray((ushort)tempInt));
                        tempInt = reg_3_0_0_1.Terminal.MemMapManager[35].Address;
                        buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(tempInt));
                        tempInt = (ushort)reg_3_0_0_1.Terminal.MemMapManager[35].Size;
                        buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray((ushort)tempInt));
                        Melrevio.CZGLib.CZG.Registrator.CZGRegistrator cfg = reg_3_0_0_1.Terminal.Config is CzgConfig2 ? (reg_3_0_0_1.Terminal.Config as CzgConfig2).Registrator : (reg_3_0_0_1.Terminal.Config as CZGConfig).Registrator;
                        buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray((ushort)cfg.MaxSliceSize));
                        CreateTask(
                            reg_3_0_0_1.Terminal,
                            SysTasks.sysREGISTRATORREQUEST,
                            e.FormID,
                            (this.HostApp == TerminalHostApp.EventsCollector || 
                                this.HostApp == TerminalHostApp.ARMCommon ||
                                this.HostApp == TerminalHostApp.JSClient) && reg_3_0_0_1.Terminal.tcpConnection.ServVersion >= new CZGVersion(3, 0, 0, 0) 
                                    ? Commands.cwREGREADREQUESTX 
                                    : Commands.cwREGREADSLICEREQUEST,
                            buffer, 
                            0, 
                            String.Format(Resources.Core_Registrator_RegRefreshHandler_Cmd),
                            e.CommandSubscriber
                        );
                    }
                }
                else
                {
                    Registrator_3_0_0_0 reg_300_0_0 = registratorr as Registrator_3_0_0_0;
                    if (reg_300_0_0 != null)
                    {
                        if (reg_300_0_0.Terminal.MemMapManager.CountBlocks > 35)
                        {
                            List<byte> buffer = new List<byte>();
                            ushort tempInt = (ushort)reg_300_0_0.Terminal.MemMapManager[34].Address;
                            buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(tempInt));
                            tempInt = (ushort)reg_300_0_0.Terminal.MemMapManager[33].Address;
                            buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(tempInt));
                            int currPos = reg_300_0_0.CurrentPos;
                            buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(currPos));
                            tempInt = (ushort)reg_300_0_0.Terminal.MemMapManager[32].Address;
                            buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(tempInt));
                            tempInt = 0;
                            buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(tempInt));
                            tempInt = (ushort)reg_300_0_0.Terminal.MemMapManager[35].Address;
                            buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(tempInt));
                            CreateTask(
                                reg_300_0_0.Terminal,
                                SysTasks.sysREGISTRATORSIMPLEREQUEST,
                                e.FormID,
                                Melrevio.Common.Types.Commands.cwREGREADREQUEST,
                                buffer, 
                                0,
                                String.Format(Resources.Core_Registrator_RegRefreshHandler_RegReadRequest),
                                e.CommandSubscriber
                            );
                        }
                    }//Старый регистратор
                    else if (registratorr is Registrator_2_0_0_0)
                    {
                        IFileWaitObject ifileWaitObject = e.CommandSubscriber as IFileWaitObject;
                        if (ifileWaitObject != null)
                            registratorr.Terminal.fileManager.AddTask(
                                (ushort)SysTasks.cstArmRegFormatRefresh, 
                                e.FormID, 
                                FileOperationType.Recieve,
                                registratorr.Terminal.FullRegName, 
                                registratorr.Terminal.FullLocalRegName, 
                                ifileWaitObject);
                        else
                            DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_RegFormNotFound, DebugLevel.RegistratorMessage);
                    }
                    else if (registratorr is Registrator_1_0_0_0)
                    {
                        IFileWaitObject ifileWaitObject = e.CommandSubscriber as IFileWaitObject;
                        if (ifileWaitObject != null)
                        {
                            registratorr.Terminal.fileManager.AddTask(
                                (ushort)SysTasks.cstArmRegFormatRefresh, 
                                e.FormID, 
                                FileOperationType.Recieve,
                                registratorr.Terminal.FullRegName, 
                                registratorr.Terminal.FullLocalRegName, 
                                ifileWaitObject);
                            registratorr.Terminal.fileManager.AddTask(
                               (ushort)SysTasks.cstArmRegFormatRefresh, 
                               e.FormID, 
                               FileOperationType.Recieve,
                               registratorr.Terminal.FullRegDatName, 
                               registratorr.Terminal.FullLocalRegDatName, 
                               ifileWaitObject);
                            
                        }
                        else
                            DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_RegFormNotFound, DebugLevel.RegistratorMessage);
                    }
                }
            }
        }

        private void SettingsWriterObject_WaitCompleteHandler(object sender, SettingsWriterOperationEventArgs e)
        {
            Melrevio.ARM.SettingsWriterObject settingsWriterObject = (Melrevio.ARM.SettingsWriterObject)sender;
            switch (e.Status)
            {
                case SettingsWriterOperation.Success:
                    Log.Info(Resources.Core_SettingsWriterObject_WaitCompleteHandler_SettingsApplied, e.Terminal != null ? e.Terminal.GetCaption() : String.Empty);
                    settingsWriterObject.WriteErrorFlag = false;
                    break;
                case SettingsWriterOperation.Error:
                    String terminalCaption = e.Terminal != null ? e.Terminal.GetCaption() : String.Empty;
                    Log.Error(Resources.Core_SettingsWriterObject_WaitCompleteHandler_Error, terminalCaption);
                    this.OnMessage(new MessageEventArgs(MessageType.Error, String.Empty, new Exception(Melrevio.CZGLib.Properties.Resources.ECSRErrorState + Environment.NewLine + GetStatusWriteSettings(e.CodeError))));
                    settingsWriterObject.WriteErrorFlag = true;
                    break;
                case SettingsWriterOperation.SettingFilesNotEqualError:
                    Log.Error(Resources.Core_SettingsWriterObject_WaitCompleteHandler_NotEqualError);
                    this.OnMessage(new MessageEventArgs(MessageType.Error, string.Empty, new Exception(String.Format(Resources.Core_SettingsWriterObject_WaitCompleteHandler_NotEqualError, e.Terminal != null ? e.Terminal.GetCaption() : string.Empty))));
                    settingsWriterObject.WriteErrorFlag = true;
                    break;
                default:
                    throw new InvalidOperationException();
            }
        }

        private static string GetStatusWriteSettings(short status)
        {
            switch (status)
            {
                case -20:
                    return Melrevio.CZGLib.Properties.Resources.ECSRWaitingTimeout;
                case -10:
                    return Melrevio.CZGLib.Properties.Resources.ECSRNotSaveSettings;
                case -4:
                    return Melrevio.CZGLib.Properties.Resources.ECSR_CfgCreatedFromOldCfg;
                case 0:
                    return Melrevio.CZGLib.Properties.Resources.ECSRUnknownError;
                case -2:
                    return Melrevio.CZGLib.Properties.Resources.ECSRErrorState;
                case -3:
                    return Melrevio.CZGLib.Properties.Resources.ECSRErrorWriteDSP;
                case -99:
                    return Melrevio.CZGLib.Properties.Resources.ECSRExeption;
                default:
                    return String.Format(Melrevio.CZGLib.Properties.Resources.ECSRCodeError, status);
            }
        }

        private void TimerGarbageMethod(object stateInfo)
        {
            lock (this.GarbageCollectorObject)
            {
                if (this.GarbageCollectorObject != null)
                {
                    int lastIndex = this.GarbageCollectorObject.Terminals.Count - 1;
                    for (int i = lastIndex; i >= 0; i--)
                    {
                        DeleteTerminal(this.GarbageCollectorObject.Terminals[i]);
                        this.GarbageCollectorObject.Terminals.RemoveAt(i);
                    }
                    if (lastIndex >= 0)
                        this.Terminals.OnUpdateTerminalList();
                }
            }
        }

        public static void Authorize(TCPConnection connection, string userName, byte[] password)
        {
            if(userName != null)
            {
                List<byte> data = new List<byte>() { (byte)userName.Length, (byte)password.Length };
                data.AddRange(System.Text.Encoding.ASCII.GetBytes(userName));
                data.AddRange(password);
                connection.Send(PutModBusPacket.ToArray(0, Melrevio.Common.Types.Commands.cwCONNECT, 0, 0, data), 0);
            }
        }

        public void RemoveOfflineTerminals()
        {
            if (this.Terminals.ExistsTerminalE3())
            {
                Melrevio.ARMLib.Terminals.TerminalE3.Terminal[] terminals = this.Terminals.E3TerminalsArray();
                List<Melrevio.ARMLib.Terminals.TerminalE3.Terminal> removedTerminals =
                    terminals.Where(terminal => terminal.WorkMode == TerminalWorkMode.Offline).ToList();
                foreach (Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal in removedTerminals)
                    this.GarbageCollectorObject.AddGarbage(GarbageType.Terminal, terminal);
            }

            if (this.Terminals.ExistsTerminalE1())
            {
                TerminalE1[] _terminals = this.Terminals.E1TerminalsArray();
                List<TerminalE1> removedTerminals =
                    _terminals.Where((terminal => terminal.WorkMode == Melrevio.ARMLib.Terminals.TerminalE3.TerminalWorkMode.Offline)).ToList();
                foreach (TerminalE1 terminal in removedTerminals)
                    this.GarbageCollectorObject.AddGarbage(GarbageType.Terminal, terminal);
            }
        }

        /// <summary>
        /// Уничтожение ресурсов пользовательского интерфейса.
        /// </summary>
        public void CloseUserResources()
        {
            foreach(Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal in this.Terminals.E3TerminalsArray())
            {
                if(terminal.Emulation)
                {
                    terminal.Emulator.WaitStop();
                    Thread.Sleep(1000);
                }
            }

            DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_Debug_ConnectClosing, DebugLevel.SystemMessage);
            for (int i = 0; i < tcpConnections.Count; i++)
            {
                List<ARMTask> lstTasks = TaskList.ToArray();
                foreach (ARMTask task in lstTasks)
                {
					if (tcpConnections.Count > i && ((task.Term != null && task.Term.tcpConnection == tcpConnections[i]) || (task.TermE1 != null && task.TermE1.tcpConnection == tcpConnections[i])))
					{
						Int32 taskID = task.ID;
						List<byte> buffer = new List<byte>();
						buffer.AddRange(Melrevio.UUtils.Utils.ToByteArray(taskID));
						if (task.Term != null)
							CreateTask(
								task.Term,
								(SysTasks)(ushort)task.SysTaskID,
								0,
								Melrevio.Common.Types.Commands.STOP_ONE_COMMAND,
								buffer, 
								0,
								String.Format(Resources.Core_GINDataReader_RemoveReaderHandler_TaskStop, taskID)
							);
						else
							CreateTask(
								task.TermE1,
								(SysTasks)(ushort)task.SysTaskID,
								0,
								Melrevio.Common.Types.Commands.STOP_ONE_COMMAND,
								buffer, 
								0,
								String.Format(Resources.Core_GINDataReader_RemoveReaderHandler_TaskStop, taskID)
							);
						TaskList.Remove(task.ID);
					}
                }
				if(tcpConnections.Count > i)
				{
					TCPConnection connection = tcpConnections[i];
					if (connection != null)
                        connection.Close();
				}
            }
            TCPConnection[] connections = tcpConnections.ToArray();
            foreach (TCPConnection connection in connections)
            {
                connection_DisconnectHandler(connection, null);
            }
            tcpConnections.Clear();
            DebugManager.AppendDebugMessageWithLevel(Resources.Core_CloseUserResources_Success, DebugLevel.SystemMessage);
            lock (_loginedAddresses)
            {
                _loginedAddresses.Clear();
            }
            this.Terminals.Dispose();
            this.Terminals.Clear();
        }

        /// <summary>
        /// Подключение к серверам, указанным в конфигурации.
        /// </summary>
        public void ConnectToServers()
        {
            String[] servers = CoreVariable.ServerList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string ipHostPort in servers)
            {
                bool localHost = false;
                var ipPortCount = ipHostPort.Split(':');
                if (ipPortCount.Length == 3)
                {
                    if (ipPortCount[0].Equals("127.0.0.1"))
                    {
                        try
                        {
                            localHost = true;
                            var hostName = Dns.GetHostEntry("127.0.0.1");
                            var addrRus = hostName.AddressList.FirstOrDefault(addr => addr.AddressFamily == AddressFamily.InterNetwork);
                            if (addrRus != null)
                                ipPortCount[0] = addrRus.ToString();
                        }
                        catch (SocketException e)
                        {
                            this.OnMessage(new MessageEventArgs(MessageType.Error, Melrevio.Common.Properties.Resources.Melrevio_ARM_DnsError, e));
                            continue;
                        }
                    }
                    byte[] ip_buff;
                    try
                    {
                        ip_buff = IPAddress.Parse(ipPortCount[0]).GetAddressBytes();
                    }
                    catch (Exception e)
                    {
                        this.OnMessage(new MessageEventArgs(MessageType.Error, Melrevio.Common.Properties.Resources.Melrevio_ARM_SetUnknownIP + ipPortCount[0], e));
                        continue;
                    }
                    int connections = Convert.ToInt32(ipPortCount[2].Trim());
                    int port = Convert.ToInt32(ipPortCount[1].Trim());
                    for (int connectionCounter = 0; connectionCounter < connections; connectionCounter++)
                    {
                        if (FindConnection(new IPAddress(ip_buff), port + connectionCounter))
                        {
                            continue;
                        }
                        TCPConnection connection = new TCPConnection(ip_buff, port + connectionCounter, connectionCounter + 1);
                        try
                        {
                            connection.IsLocal = localHost;
                            tcpConnections.Add(connection);
                            connection.ConnectHandler += new ConnectEventHandler(OnConnect);
                            connection.DisconnectHandler += new DisconnectEventHandler(connection_DisconnectHandler);
                            connection.Open();
                            connection.PacketHandler += new PacketEventHandler(CoreVariable.PacketDelegate);
                            Log.Info(Melrevio.Common.Properties.Resources.Melrevio_ARM_StrConnectSucc, ipPortCount[0], connectionCounter + 1);
                        }
                        catch (SocketException socketException)
                        {
                            if (socketException.SocketErrorCode == SocketError.TimedOut)
                                connection.SetError();
                            connection_DisconnectHandler(connection, null);
                            connection.Close();
                            DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_StrRemovingConnections + socketException.Message, DebugLevel.ServerMessage);
                            tcpConnections.Remove(connection);
                        }
                        catch (Exception ex)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_Debug_ErrorAtConnectToServ, ex, DebugLevel.ServerMessage);
                        }
                    }
                }
                else
                    this.OnMessage(new MessageEventArgs(MessageType.Info, Melrevio.Common.Properties.Resources.Melrevio_ARM_ServParamsError + ipHostPort, null));
            }
        }
        
        /// <summary>
        /// Исключить неиспользуемые подключения к серверам
        /// </summary>
        public void ExcludeNotUsableServers()
        {
            String[] serverRecords = CoreVariable.ServerList.Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
			List<TCPConnection> usableConnections = new List<TCPConnection>();
			foreach (String record in serverRecords)
			{
				if (String.IsNullOrEmpty(record.Trim()))
				{
					continue;
				}
				String[] recordParams = record.Split(new String[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
				if (recordParams.Length == 0)
				{
					continue;
				}
				String RemoteIPAddress = recordParams[0].Trim();
                if (RemoteIPAddress == "127.0.0.1")
				{
					try
					{
						RemoteIPAddress = Dns.GetHostEntry("127.0.0.1").AddressList.Where(item => item.AddressFamily == AddressFamily.InterNetwork).Select(item => item.ToString()).FirstOrDefault();
					}
					catch (SocketException e)
					{
						this.OnMessage(new MessageEventArgs(MessageType.Error, Melrevio.Common.Properties.Resources.Melrevio_ARM_DnsError, e));
						continue;
					}
				}
				foreach (TCPConnection connection in this.tcpConnections)
				{
					if (connection.RemoteIPAddress.Trim() == RemoteIPAddress)
					{
						if (!usableConnections.Contains(connection))
							usableConnections.Add(connection);
					}
				}
			}
			foreach (TCPConnection connection in tcpConnections.Except(usableConnections).ToArray())
			{
                connection_DisconnectHandler(connection, null);
                connection.Close();
            }
        }

        private Boolean FindConnection(IPAddress ip, int port)
        {
            lock (tcpConnections)
            {
                return tcpConnections.Any(connection => connection != null && connection.IsConnectedTo(ip, port));
            }
        }

        private void OnConnect(object sender, ConnectEventArgs e)
        {
            DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_Debug_TermsRequest, DebugLevel.ServerMessage);
            TCPConnection connection = sender as TCPConnection;
            if(connection != null)
            {
                // The Gate's version (SERV_VERSION) goes to the host, which logs in to a Gate from 3.0 on.
                connection.Send(PutModBusPacket.ToArray(0, Melrevio.Common.Types.Commands.GET_VERSION, 0, 0, null), 0);
                connection.Send(PutModBusPacket.ToArray(0, Melrevio.Common.Types.Commands.GET_TERM_LIST, 0, 0, null), 0);
            }
            if (ConnectHandler != null)
                ConnectHandler(sender, e);
        }

        private void connection_DisconnectHandler(object sender, DisconnectEventArgs e)
        {
            var connection = sender as TCPConnection;
            if (connection == null) return;
            if (connection.Closing) return;
            connection.Closing = true;
            List<BaseTerminal> terminals = new List<BaseTerminal>(this.Terminals.E3TerminalsArray().Where((Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal) => terminal.tcpConnection == connection).Cast<BaseTerminal>());
            terminals.AddRange(this.Terminals.E1TerminalsArray().Where((TerminalE1 terminal) => terminal.tcpConnection == connection));
            foreach (BaseTerminal terminal in terminals)
                this.GarbageCollectorObject.AddGarbage(GarbageType.Terminal, terminal);
            connection.PacketHandler -= CoreVariable.PacketDelegate;
            if (tcpConnections.Any(_connection => _connection == connection))
                tcpConnections.Remove(connection);
            lock (_loginedAddresses)
            {
                _loginedAddresses.RemoveAll((IPAddress addr) => addr.ToString().Equals(connection.RemoteIPAddress));
            }
            if (DisconnectHandler != null)
                DisconnectHandler(sender, e);
            DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_MFServDisconnected, DebugLevel.ServerMessage);

            if (HostApp == Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.OpcDriver)
            {
                SemEvent.Set();
                DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.ARMLib.Properties.Resources.Core_terminalE3_AfterLoadConfigHandler_EventSet), Melrevio.ARMLib.Debug.DebugLevel.SystemMessage);
            }
        }

        public void DeleteTerminal(BaseTerminal term)
        {
            if (term == null)
                return;
            term.Mode = TerminalMode.Deleting;
            if (BeforeDeleteTerminalHandler != null)
                BeforeDeleteTerminalHandler(this,term);
            RemoveTerminalTasks(term);
            this.Terminals.RemoveTerminal(term);
        }

        public bool TermInLicense(Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal)
        {
            return CanWorkWithoutLicence(terminal.TerminalInfo.GetFuncCode()) || 
                this.CoreVariable.License.LicenseTerms.Any(t =>
                                                    t.Name == terminal.Config.Client.Name &&
                                                    t.Num == terminal.Config.Client.Num.ToString() &&
                                                    t.Half == ((int)terminal.Config.Client.Half).ToString()) ||
                (this.CoreVariable.License.LicenseVersion >= 2 && terminal.Config.Versions[CZGVersionType.CZG] >= "4.3.0.0" &&
                    !String.IsNullOrEmpty(terminal.Config.Client.StationCode) &&
                    terminal.Config.Client.StationCode != "0" &&
                    CoreVariable.License.StationCodes.Contains(Melrevio.Common.Cryptography.Decrypt(terminal.Config.Client.StationCode, "")));
        }

        public void UpdateConfigUpdatePeriod(int configUpdatesPeriod)
        {
            this.CoreVariable.ConfigUpdatesPeriod = configUpdatesPeriod;
            this.Terminals.UpdateConfigUpdatePeriod(configUpdatesPeriod);
        }

        public void RemoveTerminals()
        {
            this.Terminals.Clear();
        }

        public void SaveRegistratorToFile(string fileName)
        {
            int i = 1;
            try
            {
                foreach (var terminal in this.Terminals.E3TerminalsArray())
                    if (terminal.Registrator != null)
                        terminal.Registrator.SaveToFile(fileName, i++);
            }
            catch(UnauthorizedAccessException)
            {
                Melrevio.Common.Common.ShowError(String.Format(Melrevio.Common.Properties.Resources.FileFolderAccessError, fileName));
            }
        }

    }
}
