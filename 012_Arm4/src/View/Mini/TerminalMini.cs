/*
 * Terminal for Mini devices whose configuration, settings and events travel as files over the
 * connection. LoadConfiguration fetches the arm XML (from a zip when the device has one), builds
 * MiniCfg, sets up the auth buffer and the command list, then loads the settings files; MiniCfg
 * must exist before the other members are used. A command runs by checking an enable word, setting
 * a start word and polling a completion word. WriteSettings uploads the generated settings files
 * and then runs the save command. OnUninitializing disposes MiniCfg and clears it.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Arm4.Model;
using Arm4.Model.Mini;
using Cfg.Modbus;
using Cfg.Properties;
using Melrevio.Base;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.Registrator;
using Melrevio.Switch;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using Telerik.Windows.Zip.Extensions;
using Application = System.Windows.Application;
using MenuItem = Arm4.Model.MenuItem;

#endregion

namespace Arm4.View.Mini
{
    internal class TerminalMini : TerminalBase
    {
        public const string EventZipSrcFileName = @"C:\work\events.zip";
        public const string EventSrcFileName = @"C:\events.xml";

        public const string ArmZipSrcFileName = @"C:\work\arm.zip";
        public const string ArmSrcFileName = @"C:\arm.xml";

        public MiniCfg MiniCfg { get; private set; }

        public string EventDstFileName => GetDataPath(Path.GetFileName(EventSrcFileName));

        public TerminalMini(TermConnection connection) : base(connection)
        {
        }

        public override void InitDesignMode()
        {
            // This terminal supports neither design mode, nor saving a config file, nor writing
            // settings to a named file.
            throw new NotSupportedException();
        }

        public override void LoadConfiguration()
        {
            base.LoadConfiguration();

            var dstFileName = GetDataPath(Path.GetFileName(ArmSrcFileName));
            // Passing true lets an unchanged cached zip be reused instead of downloaded again.
            DownloadZipFile(ArmZipSrcFileName, ArmSrcFileName, dstFileName, true);

            MiniCfg = new MiniCfg();
            MiniCfg.LoadArmXml(dstFileName);

            MiniCfg.AuthBuffer?.SetConnection(Connection);
            // User login is offered only when the configuration defines an auth buffer.
            IsUserEnabled = MiniCfg.AuthBuffer != null;

            Commands = new List<DropDownItemViewModel>();
            foreach (var cfgCommand in MiniCfg.Commands)
            {                
                Commands.Add(new DropDownItemViewModel(cfgCommand.Name)
                {
                    Action = () =>
                    {                        
                        // Each command first checks permissions, then runs under a progress view.
                        // Success is reported only when ProgressView.Execute returns true.
                        if (Authorization(cfgCommand) &&
                       ProgressView.Execute(Resources.ExecuteCommandProgress, () => { ExecuteCommand(cfgCommand); }))
                            Message.Info(Resources.CommandCompletedSuccess);
                    }
                });
            }           
            OnPropertyChanged("Commands");

            LoadSettings();
        }


        public override void SaveConfigFile()
        {
            throw new NotSupportedException();
        }

        public override void WriteSettings(string fileName, int timeout)
        {
            throw new NotSupportedException();
        }

        public override void WriteSettings()
        {
		// GenerateFile yields a local path that is uploaded and then deleted. A failed upload
		// throws before the delete runs.
		var data = MiniCfg.Settings.GenerateFile();


		if (!Connection.UploadFile(data, "C:\\update\\settings.bin"))
            throw new InfoException(Resources.ErrorUploadConfigFile);
		if (File.Exists(data)) File.Delete(data);
		if (MiniCfg.DspSettings != null)
		{
			var dspData = MiniCfg.DspSettings.GenerateFile();
			if (!Connection.UploadFile(dspData, "C:\\update\\dsp_settings.bin"))
				throw new InfoException(Resources.ErrorUploadDspConfigFile);
			if (File.Exists(dspData)) File.Delete(dspData);
		}

		if (!ExecuteCommand(MiniCfg.SaveConfigCommand))
            throw new InfoException(Resources.CommandWriteSettingsFailed);
        }

        public void LoadSettings()
        {

			// settings.bin is downloaded only when settings are declared; dsp_settings.bin only
			// when DSP settings exist.
			if (MiniCfg.Settings.Count > 0)
			{
				var dstFileName = GetDataPath(Path.GetFileName(@"C:\settings.bin"));
				if (!Connection.DownloadFile(@"C:\settings.bin", dstFileName,
					null, null, true))
					throw new FileUploadException(@"C:\settings.bin");

				MiniCfg.Settings.LoadData(dstFileName);
			}

			if (MiniCfg.DspSettings != null)
			{

			    var dspDstFileName = GetDataPath(Path.GetFileName(@"C:\dsp_settings.bin"));
			    if (!Connection.DownloadFile(@"C:\dsp_settings.bin", dspDstFileName,
			        null, null, true))
			    {
			        throw new FileUploadException(@"C:\dsp_settings.bin");
			    }

			    MiniCfg.DspSettings.LoadData(dspDstFileName);


            }
		}

        private bool ExecuteCommand(BaseCommand command)
        {
            // The enable word must read 1 before the start word is set; otherwise the command is
            // refused.
            if (!WriteWordCommandResult(command.EnableAddr))
                throw new InfoException(Resources.CommandExecuteError + Environment.NewLine +
                                      Resources.ThereIsNoWayToExecuteACommand);
            if(!Connection.Client.WriteWord(command.StartExecAddr,1))
                   throw new InfoException(Resources.CommandExecuteError);           
            var dateTime = DateTime.Now;
            // Polls the completion word with no delay until it reads 1, and gives up after five
            // minutes.
            while (!WriteWordCommandResult(command.CompleteResultAddr))
            {                
                if (dateTime.AddMinutes(5) < DateTime.Now)
                    throw new InfoException(Resources.CommandExecuteError + Environment.NewLine +
                                          Resources.TheTimeoutForWaitingCommand);
				
            }
            // Reads the completion word again; this returns true unless the word changed after the
            // last poll.
            return WriteWordCommandResult(command.CompleteResultAddr);
        }

        private bool WriteWordCommandResult(ushort address)
        {
           // Reads one word at the address. A reply shorter than two bytes is an execution error,
           // and the result is true only when the word equals 1.
           var data = Connection.Client.ReadMemory(address,1);
            if (data == null || data.Length < 2)
                throw new InfoException(Resources.CommandExecuteError);
            return  BitConv.GetUInt16(data, 0) == 1;
        }

        public override bool Authorization(AuthorizationResult authRes, string login, string password, out string msg)
        {
            var res = MiniCfg.AuthBuffer.SessionAuthorization(login, password);
            if (res == AuthBufferResult.success)
            {
                User = new UserTerminal(login, password, true);
                ActionTerminalLog.Write(Resources.SuccessLogin);
                msg = string.Empty;
                return true;
            }
            else
            {
                msg = AuthBuffer.GetResultName(res);
                // On failure, msg carries the result name, and true is returned only for
                // errorAnswer.
                return res == AuthBufferResult.errorAnswer;
            }
        }

        public bool Authorization(BaseCommand command)
        {
            // Permission 0 needs neither a login nor a confirmation.
            if (command.Permission == 0)
                return true;

            if (User == null)
            {
                Message.Error(Resources.LoginRequired);
                return false;
            }

            var isPass = false;
            // Compares the entered password with the logged-in user's; the login argument is not
            // checked.
            bool Validate(string login, string password, out string error)
            {
                isPass = password == User.Password;
                error = isPass ? string.Empty : Resources.WrongPassword;
                return isPass;
            }

            UserDataValidation validator = null;  
            // The dialog is shown again until the password matches. A null or false result aborts
            // the command.
            do
            {
                var res = DialogService.ShowWriteConfirmView(Resources.ConfirmTheOperation, null,
                    validator ?? (validator = Validate), false, true, true);
                if (res == null || res == false)
                    return false;
            } while (!isPass);

            // After local confirmation, the device's auth buffer checks the command's permission
            // for this user.
            var authResult = MiniCfg.AuthBuffer.OperationAuthorization(command.Permission, User);
		    if (authResult != AuthBufferResult.success)
		    {
					Message.Error(AuthBuffer.GetResultName(authResult));
					return false;
			}
            return true;            
        }

        public void LoadEvents()
        {
            // The device builds the event file first; it is then downloaded with cache reuse off.
            if(!ExecuteCommand(MiniCfg.CreateRegFileCommand))
                throw new InfoException(Resources.EventFileCreationCommandFailed);

            DownloadZipFile(EventZipSrcFileName, EventSrcFileName, EventDstFileName);
        }

		public void DownloadZipFile(string zipSrcFileName, string srcFileName, string dstFileName, bool isCache = false)
		{		    
		    // The old local copy is removed first, so a stale file cannot pass the existence check
		    // after extraction.
		    if (File.Exists(dstFileName))
		        File.Delete(dstFileName);

			if (Connection.IsFileExist(zipSrcFileName))
			{
				var zipFn = GetDataPath(Path.GetFileName(zipSrcFileName));
				var zipFileInfo = Connection.Client.GetFileInfo(zipSrcFileName);
				if (zipFileInfo != null)
				{
					// The zip is fetched again unless caching is allowed, a local copy exists and
					// the remote file info equals it.
					if(!File.Exists(zipFn) || !zipFileInfo.Equals(zipFn) || !isCache)
					{
						if (File.Exists(zipFn))
							File.Delete(zipFn);
						if (!Connection.DownloadFile(zipSrcFileName, zipFn,
							null, null, true))
							throw new FileUploadException(zipSrcFileName);
					}
				}
				ExtractZipToDirectory(zipFn, GetDataPath(""));
				// The wanted file must appear in the data folder after extraction, or unpacking is
				// reported as failed.
				if(! File.Exists(dstFileName))
					throw new InfoException(string.Format(Resources.ErrorUnpackingArchive0, Path.GetFileName(zipFn)));
			}
			else
			{
			    // When the device has no zip, the plain file is downloaded directly.
			    if (!Connection.DownloadFile(srcFileName, dstFileName, null, null, true))
			        throw new FileUploadException(srcFileName);
			}
		}

		private static void ExtractZipToDirectory(string zipFn, string directory)
		{
			var baseDir = Path.GetFullPath(directory);
			// The trailing separator makes the prefix check exact, so a sibling folder such as
			// "data2" cannot pass for "data".
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseDir += Path.DirectorySeparatorChar;
			using (var archive = ZipFile.OpenRead(zipFn))
			{
				foreach (var entry in archive.Entries)
				{
					var entryPath = Path.GetFullPath(Path.Combine(baseDir, entry.FullName));
					// Any entry whose full path lands outside the target folder, for example
					// through "..", aborts the whole extraction.
					if (!entryPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
						throw new InfoException(string.Format(Resources.ErrorUnpackingArchive0, Path.GetFileName(zipFn)));
					// An empty Name marks a directory entry. For file entries, parent folders are
					// created and existing files overwritten.
					if (string.IsNullOrEmpty(entry.Name))
					{
						Directory.CreateDirectory(entryPath);
						continue;
					}
					Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
					entry.ExtractToFile(entryPath, true);
				}
			}
		}

		public bool CheckConfigHasChanged()
		{			
			var dstFileName = GetDataPath(Path.GetFileName(ArmSrcFileName));
			var fileInfo= Connection.Client.GetFileInfo(ArmSrcFileName);
			// If the remote file info cannot be read, the configuration counts as unchanged.
			if(fileInfo == null)
				return false;
			// The configuration counts as changed when there is no local copy or the remote file
			// info differs from it.
			return !File.Exists(dstFileName) || !fileInfo.Equals(dstFileName);
		}

		public override void OnUninitializing(bool isConnectionDispose = true)
        {
            // MiniCfg is set to null after disposal, so later code sees null instead of a disposed
            // object.
            base.OnUninitializing(isConnectionDispose);
            MiniCfg?.Dispose();
            MiniCfg = null;
        }
    }
}
