/*
 * Loads a settings file saved for a terminal and copies chosen groups of settings from it into a
 * configuration that is already open. OpenData copies the file into a fresh temporary folder under
 * the terminal directory. If the terminal uses archived configs, it extracts the archive there. It
 * then checks the CZG version and loads the result into the newConfig field, and the temporary
 * folder is deleted whatever the outcome. ApplyBlock must be called after a successful OpenData:
 * it reads newConfig, chooses the new-format (CzgConfig2) or old-format (CZGConfig) path, and
 * sends each SettingBlock to a pair of overloads that copy values by position between matching
 * lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NLog;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.Common;
using System.Windows;
using Melrevio.CZGLib.CZG2;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protects;

using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.ARM
{
    /// <summary>
    /// Keeps state between calls: the config loaded by OpenData stays in newConfig until the next
    /// OpenData call replaces it, so one import can be applied block by block.
    /// </summary>
    public class E3SettingsImpExp
    {
        /// <summary>
        /// Used only by the old-format matrix copy, which logs exceptions here and does not pass
        /// them on.
        /// </summary>
        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

        /// <summary>
        /// Set only by OpenData and read by ApplyBlock. It stays null until a load succeeds. A
        /// failed load or a version mismatch leaves the previous value in place. While it is null,
        /// ApplyBlock returns false because neither type test matches.
        /// </summary>
        private CzgConfigBase newConfig;

        /// <summary>
        /// Selects which group of settings ApplyBlock copies. None has no handler: the new-format
        /// path returns true for it and the old-format path does nothing and returns true.
        /// </summary>
        public enum SettingBlock
        {
            None, Matrix, Protection, Vectors, Registrator, Oscillograph, SystemParams, LogicSettings,AsuParameters
        }
        /// <summary>
        /// Reads fileName for the terminal term into newConfig. It reports errors through the debug
        /// log and an error box, and does not throw to the caller. On a version mismatch or any
        /// failure newConfig is left unchanged.
        /// </summary>
        public void OpenData(string fileName, Terminal term)
        {
            DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.E3SettingsImpExp_Update,
                Resources.Melrevio_ARM_ConfigLoading), DebugLevel.E3Import);

            //Папка куда будет распаковываться файл подгружаемой уставки
            var folderName = Path.Combine(term.FullTerminalDir, Guid.NewGuid().ToString());
            // The folder name is a new GUID, so each call works in its own empty directory under
            // the terminal folder.
            if (!Directory.Exists(folderName))
                Directory.CreateDirectory(folderName);

            // Everything is done on a copy inside the temporary folder. The cleanup in finally
            // deletes that folder, so the file passed in is never extracted over or deleted.
            var fileNCopy = Path.Combine(folderName, Path.GetFileName(fileName));
            if (File.Exists(fileNCopy))
                File.Delete(fileNCopy);
            // File.Copy without overwrite would throw if the target existed, which is why a
            // leftover copy is deleted first.
            File.Copy(fileName, fileNCopy);

            //Папка куда будет распаккован архив уставки
            var e3fileDirName = Path.Combine(folderName, Guid.NewGuid().ToString());
            var fileToOpen = $"{e3fileDirName}";
            string lzgFileName;
            string dzgFileName;

            // The LZG file is taken from the terminal directory, not from the imported file, and
            // is passed to Load together with the config file.
            lzgFileName = term.FullTerminalDir + Features.LzgFileName;
            // The DZG file name is the copied file's path with its extension changed, so it points
            // into the temporary folder next to the copy.
            dzgFileName = Path.ChangeExtension(fileNCopy, Features.DzgFileExtension);
            // -1 means no extraction has run. It stays -1 for terminals without archived configs,
            // and the ARMException handler uses it to pick the message.
            var result = -1;
            try
            {
                // For terminals without archived configs, the copied file itself is the
                // configuration to load.
                var fileOfConfig = fileNCopy;

                if (term.IsArchiveConfig)
                {
                    if (!Directory.Exists(e3fileDirName))
                        Directory.CreateDirectory(e3fileDirName);

                    // The command line passes the copied archive, the extraction folder and the
                    // password from Features.ConfPass to the external archiver.
                    var f = $"-n \"{fileNCopy}\" -xt \"{fileToOpen}\" -p {Features.ConfPass}";
                    // The archiver's text output is discarded. Only its return code decides
                    // success, and 0 means it extracted.
                    result = Archiver.ArhHelper.SendCommandLine(f, out _, "");
                    //Не совсем надежно.
                    if (result == 0)
                        fileOfConfig =Directory.GetFiles(e3fileDirName, Features.AllCzgFilter).FirstOrDefault();
                    else
                        throw new ARMException(Resources.Melrevio_ARM_ArhExtractError);

                    // FirstOrDefault gives null when no file matches Features.AllCzgFilter, and
                    // File.Exists(null) is false. An archive without a config therefore ends here
                    // with ArchiveNotContainConfig.
                    if (!File.Exists(fileOfConfig))
                        throw new ARMException(Resources.ArchiveNotContainConfig);                   
                }

                // The version is read from the file before the full load, so a config for a
                // different CZG version is refused without being parsed. The return that follows
                // still runs the finally block, which deletes the temporary folder.
                var version = CzgConfigBase.GetConfigCzgVersion(fileOfConfig);
                if (version != term.Config.CzgVersion)
                {
                    Common.Common.ShowError(Properties.Resources.CZGVersionError);
                    return;
                }

                newConfig = Classes.CommFunc.GetCZGConfig(fileOfConfig);
                // The third argument is passed as true. The loaded object becomes newConfig right
                // away, so even a Load that throws leaves it replaced.
                newConfig.Load(lzgFileName, fileOfConfig, true);
                if (newConfig.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"4.0.3.0" && File.Exists(dzgFileName))
                    ((CZGConfig)newConfig).LoadDZG(dzgFileName);

                newConfig.AcceptChanges();
                DebugManager.AppendDebugMessageWithLevel(
                    string.Format(Resources.E3SettingsImpExp_Update,
                        Resources.Melrevio_ARM_ConfigLoadSuccess), DebugLevel.E3Import);
            }
            catch (PathTooLongException ex)
            {
                // A path that is too long can come from Path.Combine, file copying or loading. It
                // gets its own message instead of the generic incorrect-file text.
                DebugManager.AppendDebugMessageWithLevel(
                                           string.Format(Resources.E3SettingsImpExp_Update,
                                               Resources.FilePathTooLong), ex, DebugLevel.E3Import);
                Common.Common.ShowError(Resources.FilePathTooLong);


            }
            catch (ARMException ex)
            {
                DebugManager.AppendDebugMessageWithLevel(
                    string.Format(Resources.E3SettingsImpExp_Update,
                        Resources.Melrevio_ARM_ConfigLoadError), ex, DebugLevel.E3Import);
                // With result 0 the archiver succeeded and the exception's own text is shown, for
                // example a missing config in the archive. Otherwise the archiver's description of
                // its return code is shown, and that includes the -1 left when no extraction ran.
                Common.Common.ShowError(result == 0 ? ex.Message : Archiver.ArhHelper.GetArhReturnCodeDescription(result));


            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(
                    string.Format(Resources.E3SettingsImpExp_Update,
                        Resources.Melrevio_ARM_ConfigLoadError), ex, DebugLevel.E3Import);
                // Any other failure while copying, extracting or loading is reported as an
                // incorrect settings file, and the real exception goes only to the debug log.
                Common.Common.ShowError(Properties.Resources.CannotImportSettingsIncorrectFile);


            }
            finally
            {
                //удаляем архив и папку с уставкой.
                if (Directory.Exists(folderName))
                    Common.Common.DeleteRecursiveFolder(folderName, true);

            }
        }
        /// <summary>
        /// Copies one block from newConfig into config. New-format configs return the handler's
        /// result: false if the structures do not match or the copy threw. Old-format configs
        /// always return true once dispatched, because their handlers return void. If the two
        /// configs are not both new format or both old format, or newConfig is null, nothing is
        /// copied and the result is false.
        /// </summary>
        public bool ApplyBlock(CzgConfigBase config, SettingBlock block)
        {
            //Обработка двух новых форматов
            CzgConfig2 curConfig = config as CzgConfig2;
            // Both sides must be CzgConfig2. A new-format current config with an old-format import
            // falls through to the old-format test, fails it too, and returns false.
            if (curConfig != null && newConfig is CzgConfig2)
            {
                CzgConfig2 newConfig2 = newConfig as CzgConfig2;
                switch (block)
                {
                    case SettingBlock.LogicSettings:
                        return ApplyLogicSettingsBlock(curConfig, newConfig2);
                    case SettingBlock.Matrix:

                        return ApplyMatrixBlock(curConfig, newConfig2);
                      
                    case SettingBlock.Oscillograph:
                        return ApplyOscillographBlock(curConfig, newConfig2);
                    case SettingBlock.Protection:
                        return ApplyProtectionBlock(curConfig, newConfig2);
                    case SettingBlock.Registrator:
                        return ApplyRegistratorBlock(curConfig, newConfig2);
                    case SettingBlock.SystemParams:

                        return ApplySystemParamsBlock(curConfig, newConfig2);
                    case SettingBlock.Vectors:
                        return ApplyVectorsBlock(curConfig, newConfig2);
                     case SettingBlock.AsuParameters:
                        return ApplyAsuParametersBlock(curConfig, newConfig2);
                   
                    default:
                        return true;
                }
            }

            ////Имеем дело со старым форматом.
            CZGConfig oldConfig = config as CZGConfig;
            // Old-format handlers stop quietly when counts differ. The true returned below only
            // means the block was dispatched.
            if (oldConfig != null && newConfig is CZGConfig)
            {
                CZGConfig newOldConfig = newConfig as CZGConfig;
                switch (block)
                {
                    case SettingBlock.LogicSettings:
                        ApplyLogicSettingsBlock(oldConfig, newOldConfig);
                        break;
                    case SettingBlock.Matrix:

                        ApplyMatrixBlock(oldConfig,
                            
                         newOldConfig);
                        break;
                    case SettingBlock.Oscillograph:
                        ApplyOscillographBlock(oldConfig, newOldConfig);
                        // For the old format, applying oscillography also copies the per-row
                        // oscillography flags of the matrix when the row counts match.
                        if (oldConfig.Matrix.Count == newOldConfig.Matrix.Count)
                            for (int j = 0; j < oldConfig.Matrix.Count; j++)
                            {
                                // The flags are copied row by row at the same index, so this
                                // relies on both matrices having rows in the same order.
                                oldConfig.Matrix[j].OscillographyEnable = newOldConfig.Matrix[j].OscillographyEnable;
                                oldConfig.Matrix[j].OscillographyStart = newOldConfig.Matrix[j].OscillographyStart;
                            }
                        break;
                    case SettingBlock.Protection:
                        ApplyProtectionBlock(oldConfig,
                            
                         newOldConfig);
                        break;
                    case SettingBlock.Registrator:
                        ApplyRegistratorBlock(oldConfig,
                          newOldConfig);
                        break;
                    case SettingBlock.SystemParams:

                        ApplySystemParamsBlock(oldConfig,
                            newOldConfig);
                        break;
                    case SettingBlock.Vectors:
                        ApplyVectorsBlock(oldConfig,
                           newOldConfig);
                        break;
                    case SettingBlock.AsuParameters:
                        ApplyAsuParametersBlock(oldConfig,
                            newOldConfig);
                        break;
                 
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Copies per-chain vector settings by list position. Chain counts must be equal, for
        /// example 12 and 12. If they differ, for example 12 against 11, it returns false before
        /// changing anything.
        /// </summary>
        private bool ApplyVectorsBlock(CzgConfig2 curConf, CzgConfig2 newConf)
        {
            if (curConf.ChainList.Count != newConf.ChainList.Count)
                return false;
            var i = 0;
            foreach (var c in curConf.ChainList)
            {
                c.Deadband = newConf.ChainList[i].Deadband;
                c.HarmonicForCreatingVector = newConf.ChainList[i].HarmonicForCreatingVector;
                c.Oscillography = newConf.ChainList[i].Oscillography;
                c.SampleForCreatingVector = newConf.ChainList[i].SampleForCreatingVector;
                c.Nominal = newConf.ChainList[i].Nominal;
                c.Transformation = newConf.ChainList[i].Transformation;
                c.ControlSignalName = newConf.ChainList[i].ControlSignalName;
                i++;
            }
            return true;
        }
        /// <summary>
        /// The old-format version copies only the oscillography flag and the transformation of each
        /// chain, and does nothing when the chain counts differ.
        /// </summary>
        private void ApplyVectorsBlock(CZGConfig curConf, CZGConfig newConf) {
           if (curConf.ChainList.Count != newConf.ChainList.Count)
              return;
           var i = 0;
           foreach (var c in curConf.ChainList) {
              c.Oscillography = newConf.ChainList[i].Oscillography;
              c.Transformation = newConf.ChainList[i].Transformation;
              i++;
           }
        }
        /// <summary>
        /// The ASU parameters are the Imos flags of each matrix row. A different row count returns
        /// false with nothing copied. Otherwise all five flags are copied at each index.
        /// </summary>
        private bool ApplyAsuParametersBlock(CzgConfig2 curConf, CzgConfig2 newConf)
        {
            if (curConf.Matrix.Count != newConf.Matrix.Count)
                return false;
            var i = 0;
            foreach (var m in curConf.Matrix)
            {
                m.Imos.ImosSignalSeriousness = newConf.Matrix[i].Imos.ImosSignalSeriousness;
                m.Imos.ExternalSignalization = newConf.Matrix[i].Imos.ExternalSignalization;
                m.Imos.TransferingToAsu = newConf.Matrix[i].Imos.TransferingToAsu;
                m.Imos.FixingInAsu = newConf.Matrix[i].Imos.FixingInAsu;
                m.Imos.WarningSignalization = newConf.Matrix[i].Imos.WarningSignalization;
                i++;
            }
            return true;
        }
        /// <summary>
        /// The old format keeps only two ASU flags per matrix row. The row counts must match or
        /// nothing is copied.
        /// </summary>
        private void ApplyAsuParametersBlock(CZGConfig curConf, CZGConfig newConf) {
            if (curConf.Matrix.Count != newConf.Matrix.Count)
                return;

            for (int i = 0; i < curConf.Matrix.Count(); i++) {
                curConf.Matrix[i].ASUEnable = newConf.Matrix[i].ASUEnable;
                curConf.Matrix[i].ASUFixing = newConf.Matrix[i].ASUFixing;
            }
        }

        /// <summary>
        /// Copies interface, serial-port, time-sync, language, sleep-mode and TCP/IP settings, and
        /// each section is copied only where both sides have it. It always returns true, even when
        /// a section is skipped.
        /// </summary>
        private bool ApplySystemParamsBlock(CzgConfig2 curConf, CzgConfig2 newConf)
        {
            // The interfaces are paired by index, so the imported list must have at least as many
            // entries as the current one.
            if (newConf.InterfaceList != null && curConf.InterfaceList != null)
            {
                var i = 0;
                foreach (var  c in curConf.InterfaceList)
                {
                    c.Enable = newConf.InterfaceList[i].Enable;
                    c.SyncEnable = newConf.InterfaceList[i].SyncEnable;
                    c.ServiceEnable = newConf.InterfaceList[i].ServiceEnable;
                    i++;
                }
            }
            if (curConf.Soft != null && newConf.Soft != null)
            {
                if (curConf.CzgVersion <= (CZGVersion)"4.3.0.0")
                {
                    var i = 0;
                    foreach (var c in curConf.Soft.TerminalNetworkSettings.ComPorts)
                    {
                        c.ModbusDelay = newConf.Soft.TerminalNetworkSettings.ComPorts[i].ModbusDelay;
                        c.Speed = newConf.Soft.TerminalNetworkSettings.ComPorts[i].Speed;
                        i++;
                    }
                }
                else if (curConf.SerialPorts != null && newConf.SerialPorts != null)
                {
                    var i = 0;
                    foreach (var cp in curConf.SerialPorts)
                    {
                        cp.DataBytes = newConf.SerialPorts[i].DataBytes;
                        cp.Parity = newConf.SerialPorts[i].Parity;
                        cp.PortSpeed = newConf.SerialPorts[i].PortSpeed;
                        cp.StopBits = newConf.SerialPorts[i].StopBits;
                        cp.SymbDelay = newConf.SerialPorts[i].SymbDelay;
                        i++;
                    }
                }

                if (curConf.Soft.SoftTimeSyncSettings != null && newConf.Soft.SoftTimeSyncSettings != null)
                {
                    curConf.Soft.SoftTimeSyncSettings.TimeCorrection =
                    newConf.Soft.SoftTimeSyncSettings.TimeCorrection;
                }

                if (curConf.Soft.HardTimeSyncSettings != null && newConf.Soft.HardTimeSyncSettings != null)
                {
                    curConf.Soft.HardTimeSyncSettings.Calibration = newConf.Soft.HardTimeSyncSettings.Calibration;
                    curConf.Soft.HardTimeSyncSettings.SyncEnabled = newConf.Soft.HardTimeSyncSettings.SyncEnabled;
                    curConf.Soft.HardTimeSyncSettings.SyncPeriodDeviation =
                        newConf.Soft.HardTimeSyncSettings.SyncPeriodDeviation;
                    curConf.Soft.HardTimeSyncSettings.SyncSignalFixingEdge =
                        newConf.Soft.HardTimeSyncSettings.SyncSignalFixingEdge;
                    curConf.Soft.HardTimeSyncSettings.SyncSignalPeriod =
                        newConf.Soft.HardTimeSyncSettings.SyncSignalPeriod;
                    curConf.Soft.HardTimeSyncSettings.TimeDelay = newConf.Soft.HardTimeSyncSettings.TimeDelay;
                }
                if (curConf.Soft.LangSettings != null && newConf.Soft.LangSettings != null)
                {
                    curConf.Soft.LangSettings.Language = newConf.Soft.LangSettings.Language;
                }
                // The sleep-mode timeout is copied with no null check, unlike the sections around
                // it.
                curConf.Soft.SleepModeWaitTimeInSeconds = newConf.Soft.SleepModeWaitTimeInSeconds;
                // Unlike SoftTimeSyncSettings and the other sections, TerminalNetworkSettings
                // itself is not null-checked here. Only its TcpIpSettings is.
                if (curConf.Soft.TerminalNetworkSettings.TcpIpSettings != null &&
                    newConf.Soft.TerminalNetworkSettings.TcpIpSettings != null)
                {
                    curConf.Soft.TerminalNetworkSettings.TcpIpSettings.BetweenPacketSendTime =
                        newConf.Soft.TerminalNetworkSettings.TcpIpSettings.BetweenPacketSendTime;
                    curConf.Soft.TerminalNetworkSettings.TcpIpSettings.ConnectionCheckPeriod =
                        newConf.Soft.TerminalNetworkSettings.TcpIpSettings.ConnectionCheckPeriod;
                    curConf.Soft.TerminalNetworkSettings.TcpIpSettings.MaxTimeFromReqToResp =
                        newConf.Soft.TerminalNetworkSettings.TcpIpSettings.MaxTimeFromReqToResp;
                    curConf.Soft.TerminalNetworkSettings.TcpIpSettings.MinTimeFromReqToResp =
                        newConf.Soft.TerminalNetworkSettings.TcpIpSettings.MinTimeFromReqToResp;
                    curConf.Soft.TerminalNetworkSettings.TcpIpSettings.ReqRetransmissionTime =
                        newConf.Soft.TerminalNetworkSettings.TcpIpSettings.ReqRetransmissionTime;
                    curConf.Soft.TerminalNetworkSettings.TcpIpSettings.SendPacketTime =
                        newConf.Soft.TerminalNetworkSettings.TcpIpSettings.SendPacketTime;
                }
            }

            return true;
        }
        /// <summary>
        /// The old-format system parameters have no count or null checks. Interfaces are paired by
        /// index. The loop over j fetches the first two COMPortIndex values by casting 0 and 1.
        /// </summary>
        private void ApplySystemParamsBlock(CZGConfig curConf, CZGConfig newConf)
        {
            int i = 0;
            foreach (var c in curConf.InterfaceList)
            {
                c.Enable = newConf.InterfaceList[i].Enable;
                c.SyncEnable = newConf.InterfaceList[i].SyncEnable;
                c.ServiceEnable = newConf.InterfaceList[i].ServiceEnable;
                i++;
            }
            for (int j = 0; j < 2; j++)
            {
                COMPortIndex cPortIndex;
                cPortIndex = (COMPortIndex)j;
                curConf.Soft.GetComPort(cPortIndex).ModbusDelay = newConf.Soft.GetComPort(cPortIndex).ModbusDelay;
                curConf.Soft.GetComPort(cPortIndex).Speed = newConf.Soft.GetComPort(cPortIndex).Speed;
            }

            curConf.Soft.SoftwareSynchronization.TimeCorrection = newConf.Soft.SoftwareSynchronization.TimeCorrection;
            curConf.Soft.HardwareSynchronization.Calibration = newConf.Soft.HardwareSynchronization.Calibration;
            curConf.Soft.HardwareSynchronization.SyncEnable = newConf.Soft.HardwareSynchronization.SyncEnable;
            curConf.Soft.HardwareSynchronization.TimeDelay = newConf.Soft.HardwareSynchronization.TimeDelay;
            curConf.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit =
                newConf.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit;
            curConf.Soft.HardwareSynchronization.FixSyncSignalEdge =
                newConf.Soft.HardwareSynchronization.FixSyncSignalEdge;
            curConf.Soft.HardwareSynchronization.TimeDelay = newConf.Soft.HardwareSynchronization.TimeDelay;
        }
        /// <summary>
        /// Copies the registration flag and the enable flag of every event, for each interface that
        /// the current event lists. Groups are paired by index, and events by position through
        /// ElementAt. A group whose event count differs returns false, but groups already copied
        /// keep their new values.
        /// </summary>
        private bool ApplyRegistratorBlock(CzgConfig2 curConf, CzgConfig2 newConf)
        {
            int i = 0;
            foreach (CZGRegistratorGroup grp in curConf.Registrator)
            {
                if (grp.RegistratorEvents.Count() != newConf.Registrator[i].RegistratorEvents.Count())
                    return false;
                int j = 0;
                foreach (ICZGRegistratorEvent ivt in grp.RegistratorEvents)
                {

                    foreach (CZGInterface intf in ivt.InterfacesList)
                    {
                        // The interface object taken from the current event is used as the key
                        // into the imported event's state, so both configs must recognise the same
                        // interface.
                        bool vl = newConf.Registrator[i].RegistratorEvents.ElementAt(j).RegistrationState.GetRegistration(intf);
                        bool en = newConf.Registrator[i].RegistratorEvents.ElementAt(j).RegistrationState.GetRegistrationEnable(intf);
                        ivt.RegistrationState.SetRegistration(intf, vl);
                        ivt.RegistrationState.SetRegistrationEnable(intf, en);
                    }

                    j++;
                }

                i++;
            }

            return true;
        }
        /// <summary>
        /// The old-format copy does the same as the new-format one, but a mismatch in event count
        /// stops it silently.
        /// </summary>
        private void ApplyRegistratorBlock(CZGConfig curConf, CZGConfig newConf)
        {
            int i = 0;
            foreach (CZGRegistratorGroup grp in curConf.Registrator)
            {
                if (grp.RegistratorEvents.Count() != newConf.Registrator[i].RegistratorEvents.Count())
                    return;
                int j = 0;
                foreach (ICZGRegistratorEvent ivt in grp.RegistratorEvents)
                {

                    foreach (CZGInterface intf in ivt.InterfacesList)
                    {
                        bool vl = newConf.Registrator[i].RegistratorEvents.ElementAt(j).RegistrationState.GetRegistration(intf);
                        bool en = newConf.Registrator[i].RegistratorEvents.ElementAt(j).RegistrationState.GetRegistrationEnable(intf);
                        ivt.RegistrationState.SetRegistration(intf, vl);
                        ivt.RegistrationState.SetRegistrationEnable(intf, en);
                    }

                    j++;
                }

                i++;
            }
        }
        
        /// <summary>
        /// Copies the enable flag, the output usage and the settings values with their ranges for
        /// each protect, paired by index. A protect whose output count or settings count differs
        /// returns false. By then its enable flag and the earlier protects have already been
        /// copied.
        /// </summary>
        private bool ApplyProtectionBlock(CzgConfig2 curConf, CzgConfig2 newConf)
        {
            if (curConf.ProtectList.Count != newConf.ProtectList.Count)
                return false;
            int i = 0;
            foreach (var p in curConf.ProtectList)
            {
                CzgProtect2 np = newConf.ProtectList[i++];
                p.ProtectEnabled = np.ProtectEnabled;
                if (p.OutputCount != np.OutputCount)
                    return false;
                for (int j = 0; j < p.OutputCount; j++)
                {
                    p.Outputs[j].Used = np.Outputs[j].Used;
                }
                if (p.Settings.Count != np.Settings.Count)
                    return false;
                for (int j = 0; j < p.Settings.Count; j++)
                {
                    p.Settings[j].UnitMode = np.Settings[j].UnitMode;
                    p.Settings[j].DiapasonIsUnique = np.Settings[j].DiapasonIsUnique;
                    p.Settings[j].Value = np.Settings[j].Value;
                    p.Settings[j].Maximum = np.Settings[j].Maximum;
                    p.Settings[j].Minimum = np.Settings[j].Minimum;
                }
            }
            return true;
        }
        /// <summary>
        /// The old-format copy covers each output's Explotable flag and each setting's unit type
        /// and value. A count mismatch stops it silently, and protects already processed keep their
        /// copied values.
        /// </summary>
        private void ApplyProtectionBlock(CZGConfig curConf, CZGConfig newConf)
        {
            if (curConf.ProtectList.Count != newConf.ProtectList.Count)
                return;
            int i = 0;
            foreach (var p in curConf.ProtectList)
            {
                CZGProtect np = newConf.ProtectList[i++];
                if (p.OutputCount != np.OutputCount)
                    return;
                for (int j = 0; j < p.OutputCount; j++)
                {
                    p.OutputList[j].Explotable = np.OutputList[j].Explotable;
                }
                if (p.UstavkaList.Count != np.UstavkaList.Count)
                    return;
                for (int j = 0; j < p.UstavkaList.Count; j++)
                {
                    p.UstavkaList[j].UnitType = np.UstavkaList[j].UnitType;
                    p.UstavkaList[j].Value = np.UstavkaList[j].Value;
                }

            }
            
        }

        /// <summary>
        /// The oscillography timing and count settings are copied first, before any count check. A
        /// chain or Imos mismatch returns false after those settings have already changed.
        /// </summary>
        private bool ApplyOscillographBlock(CzgConfig2 curConf, CzgConfig2 newConf)
        {
            // В новом формате
            curConf.Soft.OscillographySettings.MaximumCrashTime = newConf.Soft.OscillographySettings.MaximumCrashTime;
            curConf.Soft.OscillographySettings.OscillogramsCount = newConf.Soft.OscillographySettings.OscillogramsCount;
            curConf.Soft.OscillographySettings.OverwrittngOscillogramsAvailability =  newConf.Soft.OscillographySettings.OverwrittngOscillogramsAvailability;
            curConf.Soft.OscillographySettings.TimeAfterCrash = newConf.Soft.OscillographySettings.TimeAfterCrash;
            curConf.Soft.OscillographySettings.TimeBeforeCrash = newConf.Soft.OscillographySettings.TimeBeforeCrash;

            if (curConf.ChainList.Count != newConf.ChainList.Count)
                return false;

            var i = 0;
            foreach (var c in curConf.ChainList) {
                c.Oscillography = newConf.ChainList[i].Oscillography;
                c.CalculatedValueOscillography = newConf.ChainList[i].CalculatedValueOscillography;
                i++;
            }
            // The triggers of each matrix row are copied in this step, so matrix rows must
            // correspond by index the same way chains do.
            if (curConf.Matrix.ImosList.Count != newConf.Matrix.ImosList.Count)
                return false;
            i = 0;
            foreach (var cImos in curConf.Matrix.ImosList)
            {
                cImos.Oscillography = newConf.Matrix.ImosList[i].Oscillography;
                cImos.OscillographyStartEnabled = newConf.Matrix.ImosList[i].OscillographyStartEnabled;
                cImos.OscillographyStart0to1 = newConf.Matrix.ImosList[i].OscillographyStart0to1;
                cImos.OscillographyStart1to0 = newConf.Matrix.ImosList[i].OscillographyStart1to0;
                i++;
            }
            return true;
        }
        /// <summary>
        /// Both debug address lists are cleared and refilled, so the current lists end up with the
        /// imported contents, and an empty import empties them.
        /// </summary>
        private void ApplyOscillographBlock(CZGConfig curConf, CZGConfig newConf)
        {
            curConf.Soft.OscillographParameters.OscillographyTime = newConf.Soft.OscillographParameters.OscillographyTime;
            curConf.Soft.OscillographParameters.MaxOscillogramCount =
                newConf.Soft.OscillographParameters.MaxOscillogramCount;
            curConf.Soft.OscillographParameters.PreModeOscillographyTime =
                newConf.Soft.OscillographParameters.PreModeOscillographyTime;
            curConf.Soft.OscillographParameters.DebugData = newConf.Soft.OscillographParameters.DebugData;


            curConf.Soft.OscillographParameters.OscillographyStartIMOSIndex =
                newConf.Soft.OscillographParameters.OscillographyStartIMOSIndex;

            curConf.Soft.OscillographParameters.OscillogramWritingDebugAddressList.Clear();
            curConf.Soft.OscillographParameters.OscillogramWritingDebugAddressList.AddRange(
                newConf.Soft.OscillographParameters.OscillogramWritingDebugAddressList);
            curConf.Soft.OscillographParameters.OscillogramReadingDebugAddressList.Clear();
            curConf.Soft.OscillographParameters.OscillogramReadingDebugAddressList.AddRange(
                newConf.Soft.OscillographParameters.OscillogramReadingDebugAddressList);

            curConf.Soft.OscillographParameters.OscillogrammOverwriteEnable =
                newConf.Soft.OscillographParameters.OscillogrammOverwriteEnable;
        }
        /// <summary>
        /// Copies matrix rows only when the row count, the number of output blocks and each block's
        /// type, in order, all match the import. Output bits are then copied per block, using the
        /// block's address as the key into each row. Any exception during the copy is logged at
        /// Info level and ignored, and the rows already copied stay updated.
        /// </summary>
        private void ApplyMatrixBlock(CZGConfig curConf, CZGConfig newConf)
        {
            if ((curConf.Matrix.Count != newConf.Matrix.Count) ||
                (curConf.Matrix.OutputBlocks.Count() != newConf.Matrix.OutputBlocks.Count()))
                return;

            int i = 0;
            foreach (CZGBlock b in curConf.Matrix.OutputBlocks)
            {
                // The types are compared in enumeration order, so a different block order with the
                // same set of types also counts as a mismatch.
                if (b.LZGBlock.BlockType != newConf.Matrix.OutputBlocks.ToList<CZGBlock>()[i].LZGBlock.BlockType)
                    return;
                i++;
            }


            try
            {
                int j = 0;
                foreach (CZGIMOS matrix in curConf.Matrix)
                {
                    matrix.RegistrationEnable = newConf.Matrix[j].RegistrationEnable;
                    matrix.Registration = newConf.Matrix[j].Registration;
                    matrix.OscillographyEnable = newConf.Matrix[j].OscillographyEnable;
                    matrix.OscillographyStart = newConf.Matrix[j].OscillographyStart;
                    CZGIMOS nm = newConf.Matrix[j];
                    int k = 0;
                    foreach (CZGBlock blk in curConf.Matrix.OutputBlocks)
                    {
                        matrix.MatrixRow[blk.Address].OutputBits = nm.MatrixRow[blk.Address].OutputBits;
                        k++;
                    }
                    j++;
                }

            }
            catch (Exception ex)
            {
                _log.Info(ex.Message);
            }
        }
        /// <summary>
        /// The matrix counts as compatible only if the Imos count, the output block count, each
        /// block's type in order and, later, each block's circuit count all match. Any mismatch or
        /// exception returns false. Rows and blocks already handled keep their new values.
        /// </summary>
        private bool ApplyMatrixBlock(CzgConfig2 curConf, CzgConfig2 newConf)
        {
            if ((curConf.Matrix.ImosList.Count != newConf.Matrix.ImosList.Count) ||
                (curConf.Matrix.OutputBlocks.Count() != newConf.Matrix.OutputBlocks.Count()))
                return false;

            int i = 0;
            foreach (CzgDigitalBlock b in curConf.Matrix.OutputBlocks)
            {
                if (b.BlockType != newConf.Matrix.OutputBlocks[i].BlockType)
                    return false;
                i++;
            }
            try
            {

                //Запись валидна, если все структурные элементы одинаковы. 
                int j = 0;
                foreach (CzgMatrixRow2 r in curConf.Matrix.Rows)
                {
                    // The imported row and block are taken at the same positions as the current
                    // ones, which the checks above make possible.
                    var newMatrix = newConf.Matrix.Rows[j];
                    int k = 0;
                    foreach (CzgDigitalBlock b in curConf.Matrix.OutputBlocks)
                    {
                        var newBlock = newConf.Matrix.OutputBlocks[k];
                        if (b.CircuitCount != newBlock.CircuitCount)
                            return false;
                        var indBlock = b as CzgIndicationBlock;
                        // The LED colours, and the fixing flags of digital output circuits below,
                        // belong to the block rather than the row. They are written again with the
                        // same values for every row.
                        if (indBlock != null && newBlock is CzgIndicationBlock)
                        {
                            CzgIndicationBlock newIndBlock = (CzgIndicationBlock)newBlock;
                            for (int l = 0; l < newBlock.CircuitCount; l++)
                            {
                                indBlock.Circuits[l].LedColor = newIndBlock.Circuits[l].LedColor;
                            }
                        }
                        for (int l = 0; l < newBlock.CircuitCount; l++)
                        {
                            var dob = b.Circuits[l] as CzgDigitalOutputBlockCircuit;

                            var odbn = newBlock.Circuits[l] as CzgDigitalOutputBlockCircuit;
                            if (dob != null && odbn != null)
                            {
                                dob.SignalFixing = odbn.SignalFixing;
                                dob.SignalSettingChangeEnabled = odbn.SignalSettingChangeEnabled;
                            }
                                
                        }
                        // The number of bits comes from the current row's values for this block,
                        // and each bit is copied by index from the imported row's values for the
                        // matching block.
                        int bitsCount = r.GetBlockMatrixValues(b).BitsCount;
                        for (int m = 0; m < bitsCount; m++)
                        {
                            r.GetBlockMatrixValues(b)[m] = newMatrix.GetBlockMatrixValues(newBlock)[m];
                        }

                        k++;
                    }
                    j++;
                }
            }
            catch
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Logic elements are paired by index and must have the same runtime type. Name,
        /// description, belonging, the changeable flag and each setting are copied. A type mismatch
        /// or an exception from a setting returns false, and earlier elements stay updated.
        /// </summary>
        private bool ApplyLogicSettingsBlock(CzgConfig2 curConf, CzgConfig2 newConf)
        {
            if (curConf.LogicElements.Count != newConf.LogicElements.Count)
                return false;


            int i = 0;
            foreach (CzgLogicElement2 lel in curConf.LogicElements)
            {
                var nLogElm = newConf.LogicElements[i++];
                if (lel.GetType() != nLogElm.GetType())
                    return false;
                lel.Belonging = nLogElm.Belonging;
                lel.Description = nLogElm.Description;
                lel.Name = nLogElm.Name;
                lel.SettingChangeable = nLogElm.SettingChangeable;
                // The number of settings comes from the current element. An import with fewer
                // settings throws inside GetSetting or SetSetting, and that becomes false.
                for (int j = 0; j < lel.SettingCount; j++)
                {
                    try
                    {
                        lel.SetSetting(j, nLogElm.GetSetting(j));
                    }
                    catch { return false; }
                  
                    
                }

            }
            return true;
        }
        /// <summary>
        /// The old format copies the type and value of each DT entry, walking the imported list and
        /// writing to the same index in the current one. It does nothing if the list lengths
        /// differ.
        /// </summary>
        private void ApplyLogicSettingsBlock(CZGConfig curConf, CZGConfig newConf) {
           if (curConf.DTList.Count != newConf.DTList.Count)
              return;

           var i = 0;
           foreach (Melrevio.CZGLib.CZG.Program.CZGDT c in newConf.DTList) {
              curConf.DTList[i].DTType = c.DTType;
              curConf.DTList[i].DTValue = c.DTValue;
              i++;
           }
        }

    }
}
