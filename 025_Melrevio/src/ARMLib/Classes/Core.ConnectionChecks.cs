/*
 * Part of Core covering the TCP check connections to the configured servers, the stopping of a
 * terminal's tasks, the import of offline terminal archives from zip files, and user-given
 * terminal names. CreateCheckConnections opens a range of ports per listed server, and
 * FreeCheckConnections closes them all. ImportOfflineTerminalsFromZip unpacks into a temporary
 * folder and copies the result into terminal folders. The static UserTerminalNames list is shared
 * by SaveUserTerminalName and LoadUserTerminalName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Filter;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.UUtils;
using Ionic.Zip;
using NLog;

namespace Melrevio.ARMLib.Classes
{
	public partial class Core: IDisposable
	{
		private static ManualResetEvent SemEvent = new ManualResetEvent(true);

	    /// <summary>
	    /// Entries are keyed by the terminal info triple NUM_, NAME_ and HALF_; Save adds an entry
	    /// only for a new triple, so each triple appears at most once.
	    /// </summary>
	    public static List<UserTerminalName> UserTerminalNames = new List<UserTerminalName>();

        private void IedReaderOnRemoveReaderHandler(object sender, IedDataReader.ReaderEventArgs readerEventArgs)
		{
		}

		/// <summary>
		/// A new reader becomes a READ_ARCHIVE task with the GET_CUSTOM_DATA command, whose payload
		/// is the node string as UTF-8 bytes; events without a terminal are ignored.
		/// </summary>
		private void IedReaderOnNewReaderHandler(object sender, IedDataReader.ReaderEventArgs readerEventArgs)
		{
            if (readerEventArgs.Terminal == null) return;
			var data = Encoding.UTF8.GetBytes(readerEventArgs.Node).ToList();
		    CreateTask(readerEventArgs.Terminal, SysTasks.READ_ARCHIVE, readerEventArgs.ClientId, Commands.GET_CUSTOM_DATA, data, 0, string.Empty);
		}

		private void terminalE3_VerifyHandler(object sender, TerminalE3.VerifyEventHandlerArgs e)
		{
			if (VerifyCoreHandler != null)
				VerifyCoreHandler(this, e);
		}

		/// <summary>
		/// The filter is always applied to Terminals, but the terminals it returns are deleted only
		/// for a non-empty filter string, so clearing the filter removes nothing.
		/// </summary>
		public void ApplyFilter(string p)
		{
			var del = TermFilter.SetNewFilter(p, Terminals);
			if (string.IsNullOrEmpty(p)) return;
			foreach (var baseTerminal in del)
			{
				DeleteTerminal(baseTerminal);
			}
		}
		#region проверка соединений

        public void UpdateMeasurePeriod(int period)
        {
            CoreVariable.MeasurePeriod = period;
            Terminals.UpdateMeasurePeriod(period);
        }
		
        public void LanguageChanged()
        {
            Terminals.UpdateLanguage(SoftLanguage);
        }
        
        public void AddLoginedAddresses(IPAddress ipAddress)
        {
            lock (_loginedAddresses)
            {
                _loginedAddresses.Add(ipAddress);
            }
        }

		/// <summary>
		/// Метод, который создает новые соединения по URI
		/// </summary>
        public void CreateCheckConnections()
        {
            // ServerList holds ';'-separated "address:port:count" entries, and empty entries are
            // skipped. An entry with port 5000 and count 3 opens ports 5000, 5001 and 5002 as
            // connections numbered 1 to 3.
            var servers = CoreVariable.ServerList.Split(';').Where(s => !string.IsNullOrEmpty(s));
            foreach (var serv in servers)
            {
                var servConnect = serv.Split(':');
                byte[] addr;
                int count, port;
                // Entries without exactly three parts are reported as an info message and skipped.
                if (servConnect.Length == 3)
                {
                    // The loopback address is replaced by the first IPv4 address DNS returns for
                    // it, and a DNS failure skips this entry.
                    if (servConnect[0].Equals("127.0.0.1"))
                    {
                        try
                        {
                            servConnect[0] = Dns.GetHostEntry("127.0.0.1").AddressList.FirstOrDefault(addr1 => addr1.AddressFamily == AddressFamily.InterNetwork).ToString();
                        }
                        catch (SocketException ex)
                        {
                            OnMessage(new MessageEventArgs(MessageType.Error, Common.Properties.Resources.Melrevio_ARM_DnsError, ex));
                            continue;
                        }

                    }
                    try
                    {
                        // An address that doesn't parse skips the entry, with an error message.
                        addr = IPAddress.Parse(servConnect[0]).GetAddressBytes();
                    }
                    catch (Exception ex)
                    {
                        OnMessage(new MessageEventArgs(MessageType.Error, Common.Properties.Resources.Melrevio_ARM_SetUnknownIP + servConnect[0], ex));
                        continue;
                    }

                    count = Convert.ToInt32(servConnect[2].Trim());
                    port = Convert.ToInt32(servConnect[1].Trim());
                    for (var i = 0; i < count; i++)
                    {
                        var tcpConnection = new TCPConnection(addr, port + i, i + 1);
                        try
                        {
                            // The connection is listed before Open, and the packet handler is
                            // attached only after Open succeeds. On a socket error the connection
                            // is closed and removed again; on any other exception it stays in
                            // CheckConnections.
                            CheckConnections.Add(tcpConnection);
                            tcpConnection.Open();
                            tcpConnection.PacketHandler += CoreVariable.PacketDelegate;
                            Log.Info(Common.Properties.Resources.Melrevio_ARM_StrConnectSucc ?? "{0} : {1}", servConnect[0] ?? string.Empty, (i + 1).ToString(CultureInfo.InvariantCulture));
                        }
                        catch (SocketException ex)
                        {
                            if (ex.SocketErrorCode == SocketError.TimedOut)
                                tcpConnection.SetError();
                            tcpConnection.Close();
                            Log.Error(Common.Properties.Resources.Melrevio_ARM_StrConnectFail, servConnect[0], i + 1);
                            DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_StrRemovingConnections + ex.Message, DebugLevel.ServerMessage);
                            CheckConnections.Remove(tcpConnection);
                        }
                        catch (Exception ex)
                        {
                            Log.Error(Common.Properties.Resources.Melrevio_ARM_StrConnectFail, servConnect[0], i + 1);
                            DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_Debug_ErrorAtConnectToServ, ex, DebugLevel.ServerMessage);
                        }
                    }
                }
                else
                    OnMessage(new MessageEventArgs(MessageType.Info, Common.Properties.Resources.Melrevio_ARM_ServParamsError + serv, null));
            }
        }

        public void FreeCheckConnections()
        {
            lock (CheckConnections)
            {
                // Closing runs over a copy, so the loop is not disturbed if Close changes
                // CheckConnections. The list is cleared once at the end, all under the lock.
                var connectionsCopy = CheckConnections.ToList();
                foreach (var connection in connectionsCopy)
                {
                    connection.Close();
                }
                CheckConnections.Clear();
            }
        }

		/// <summary>
		/// Удаляет все запущенные задачи у данного прибора
		/// </summary>
		/// <param name="terminal"></param>
		public void RemoveTerminalTasks(BaseTerminal terminal)
		{
			// ToArray takes a snapshot because matching tasks are removed from TaskList inside the
			// loop.
			foreach (var task in TaskList.ToArray())
			{
			    // Tasks are matched by reference on Term. Each match queues a STOP_READ_ARCHIVE
			    // task carrying the task ID bytes and is then removed from the list.
			    if (!ReferenceEquals(task.Term, terminal)) continue;
			    var id = task.ID;
			    var data = new List<byte>();
			    data.AddRange(Utils.ToByteArray(id));
			    if (task.Term != null)
			        CreateTask(task.Term, (SysTasks)task.SysTaskID, 0, Commands.STOP_READ_ARCHIVE, data, 0, string.Format(Resources.Core_GINDataReader_RemoveReaderHandler_TaskStop, id));
			    else
			        CreateTask(task.TermE1, (SysTasks)task.SysTaskID, 0, Commands.STOP_READ_ARCHIVE, data, 0, string.Format(Resources.Core_GINDataReader_RemoveReaderHandler_TaskStop, id));
			    TaskList.Remove(task.ID);
			}
		}

	    public static string[] ImportOfflineTerminalsFromZip(string zipFile)
	    {
	        // Returns null for a missing file, or for any failure after showing the error.
	        // Otherwise it returns the created terminal folders, which may be none.
	        if (!File.Exists(zipFile)) return null;
	        var tempFolderPath = Common.Common.CreateTempDir(String.Empty);
	        var folders = new List<string>();
	        try
	        {
	            using (var zip = new ZipFile(zipFile, Encoding.GetEncoding(866)))
	            {
	                var basePath = Path.GetFullPath(tempFolderPath);
	                // The trailing separator keeps a sibling folder whose name merely begins with
	                // the temporary folder's name from passing the StartsWith test.
	                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)))
	                    basePath += Path.DirectorySeparatorChar;
	                // Every entry path is resolved against the temporary folder before anything is
	                // extracted; one that resolves outside it, for example through "..", aborts
	                // the whole import.
	                foreach (var entry in zip)
	                {
	                    var entryPath = Path.GetFullPath(Path.Combine(basePath, entry.FileName));
	                    if (!entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
	                        throw new IOException("Archive entry path is outside the extraction folder: " + entry.FileName);
	                }
	                zip.ExtractAll(tempFolderPath, ExtractExistingFileAction.OverwriteSilently);
	            }
	            var arhs = new DirectoryInfo(tempFolderPath).GetFiles(Features.AllArhFilter);
	            var shIni = new DirectoryInfo(tempFolderPath).GetFiles("sh.ini").FirstOrDefault();
	            if (shIni != null)
	            {
	                var shIniReader = new XmlINIReader(shIni.FullName, true);
	                var archName = string.Empty;
	                // The keys S1, S2, ... are read in order until one is missing, and UseSet
	                // picks one of them by 1-based position; UseSet 2 selects the S2 name.
	                if (shIniReader.SectionExists("ListUstUser") && shIniReader.SectionKeyExists("ListUstUser", "UseSet"))
	                {
	                    var setNum = shIniReader.ReadInt("ListUstUser", "UseSet", 0);
	                    var i = 1;
	                    var saveList = new List<string>();
	                    while (shIniReader.SectionKeyExists("ListUstUser", string.Format("S{0}", i)))
	                    {
	                        saveList.Add(shIniReader.ReadSubString("ListUstUser", string.Format("S{0}", i), 0, string.Empty));
	                        i++;
	                    }
	                    saveList = saveList.Select(s => Path.GetFileNameWithoutExtension(s)).ToList();
	                    var arhWithoutConfig = arhs.FirstOrDefault(f => !saveList.Contains(Path.GetFileNameWithoutExtension(f.FullName)));
	                    archName = saveList[setNum - 1];
	                    // If no archive carries that name, the name falls back to the Project
	                    // section's CZG file name, or to an empty string.
	                    if (!arhs.Select(f => Path.GetFileNameWithoutExtension(f.FullName)).Contains(archName))
	                        archName = shIniReader.SectionExists("Project") && shIniReader.SectionKeyExists("Project", "CzgFilename") ? Path.GetFileNameWithoutExtension(shIniReader.ReadSubString("Project", "CzgFileName", 0, string.Empty)) : string.Empty;
	                    // The first archive not named in the list is renamed to the chosen name,
	                    // so the later steps see it under that name.
	                    if (arhWithoutConfig != null)
	                        File.Move((arhWithoutConfig.FullName), Path.Combine(Path.GetDirectoryName(arhWithoutConfig.FullName), archName + Features.ArhFileExtension));
	                }
	            }
	            arhs = new DirectoryInfo(tempFolderPath).GetFiles(Features.AllArhFilter);
	            foreach (var file in arhs)
	            {
	                // Archive names are split on '_'; a second part, if present, names the
	                // settings group and the .ncs marker file.
	                var arhFile = Path.GetFileNameWithoutExtension(file.FullName).Split('_');
	                if (!arhFile.Any()) continue; // terminalInfo is not on arhive file name!
	                var terminalName = Path.GetFileNameWithoutExtension(zipFile);
	                while (terminalName[terminalName.Length - 1] == '_')
	                    terminalName = terminalName.Substring(0, terminalName.Length - 1);
	                var oldConfig = CzgConfigBase.GetConfigCzgVersion(file.FullName) < ((CZGLib.CZG.Version.CZGVersion)"4.5.0.7");
	                terminalName = Path.Combine(Common.Common.GetCommonPath(), BaseTerminal.TerminalFilesDir, terminalName) + ((arhFile.Count() > 1 && oldConfig) ? Resources.Core_SettingsGroup + arhFile[1] : string.Empty);
	                // An existing folder of the same name is deleted first, so the import replaces
	                // the previous copy.
	                if (Directory.Exists(terminalName))
	                    Common.Common.DeleteRecursiveFolder(terminalName, true);
	                Directory.CreateDirectory(terminalName);
	                // The whole extracted tree is copied, then every other archive is deleted from
	                // the copy, leaving one archive per folder.
	                Common.Common.DirectoryCopy(tempFolderPath, terminalName, true);
	                var except = arhs.Except(new List<FileInfo> { file });
	                foreach (var f in except)
	                    File.Delete(Path.Combine(terminalName, Path.GetFileName(f.FullName)));
	                if (arhFile.Count() > 1)
	                    File.Create(Path.Combine(terminalName, arhFile[1] + ".ncs")).Close();
	                folders.Add(terminalName);
	                if (!oldConfig) break;
	            }
	            // When there are no archives at all but there are CZG files, the extracted tree is
	            // still copied whole into one folder named after the zip.
	            if (!arhs.Any())
	            {
	                var czgs = new DirectoryInfo(tempFolderPath).GetFiles(Features.AllCzgFilter);
	                if (czgs.Any())
	                {
	                    var archPath = Path.GetFileNameWithoutExtension(zipFile);
	                    archPath = Path.Combine(Common.Common.GetCommonPath(), BaseTerminal.TerminalFilesDir, archPath);
	                    if (Directory.Exists(archPath))
	                        Common.Common.DeleteRecursiveFolder(archPath, true);
	                    Directory.CreateDirectory(archPath);
	                    Common.Common.DirectoryCopy(tempFolderPath, archPath, true);
	                    folders.Add(archPath);
	                }
	            }
	        }
	        catch (Exception e)
	        {
	            Common.Common.ShowError(Resources.MainForm_ToolStripMenuItemOpenOfflineArchiv_Click_Err + e.Message);
	            return null;
	        }
	        finally
	        {
	            if (Directory.Exists(tempFolderPath))
	                Common.Common.DeleteRecursiveFolder(tempFolderPath, true);
	        }
	        return folders.ToArray();
	    }

	    /// <summary>
	    /// Creates an entry for a terminal seen for the first time, then stores its current user
	    /// name; a null terminal is ignored.
	    /// </summary>
	    public static void SaveUserTerminalName(TerminalE3.Terminal terminal)
	    {
	        if (terminal == null) return;
	        var termName =
	            UserTerminalNames.FirstOrDefault(
	                name => name.NUM_ == terminal.TerminalInfo.NUM_ && name.NAME_ == terminal.TerminalInfo.NAME_ && name.HALF_ == terminal.TerminalInfo.HALF_);
	        if (termName == null)
	        {
	            termName = new UserTerminalName(terminal.TerminalInfo.NUM_, terminal.TerminalInfo.NAME_, terminal.TerminalInfo.HALF_);
	            UserTerminalNames.Add(termName);
	        }
	        termName.UserName = terminal.UserTerminalName;
	    }

	    public static void LoadUserTerminalName(TerminalE3.Terminal terminal)
	    {
	        if (terminal == null) return;
	        var termName =
	            UserTerminalNames.FirstOrDefault(
	                name => name.NUM_ == terminal.TerminalInfo.NUM_ && name.NAME_ == terminal.TerminalInfo.NAME_ && name.HALF_ == terminal.TerminalInfo.HALF_);
	        // Without a stored entry the terminal keeps its current name, and the status panel is
	        // refreshed in either case.
	        if (termName != null)
	            terminal.UserTerminalName = termName.UserName;
	        terminal.TerminalStatusPanel.UpdateName();
	    }
		#endregion
	}
}
