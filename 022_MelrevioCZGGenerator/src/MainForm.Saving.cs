/*
 * Implements the save side of the main window: choosing and validating the target path, saving a
 * CZG document as a plain or archived project, and creating new documents. SaveDocumentAs is the
 * central path. It backs up any existing target file, converts or merges archive contents when the
 * target is an archive, signs and trims the configuration, and then calls the document's own
 * SaveAs. After that it persists file settings, refreshes the archive dump and checks ADC channel
 * counts. The instance field errorSave is shared state: backup failure sets it and cancels the
 * rest of the save. The verification helpers, logging helpers and dock-visibility helpers support
 * these flows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms;
using Melrevio.CZGForms.Views;
using Melrevio.CZGGenerator.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.CzgVerification;
using LogicEditor;
using LogicEditor.Graph;
using NLog;
using WeifenLuo.WinFormsUI.Docking;
using Config = Melrevio.CZGLib.CZG.CZGConfig;

namespace Melrevio.CZGGenerator
{
    /// <summary>
    /// Главное окно
    /// </summary>
    public partial class MainForm : Form, ICzgDocumentHostApplication
    {
        /// <summary>
        /// Запрос имени файла для сохранения конфигурации
        /// </summary>
        /// <param name="fileName">Файл</param>
        /// <param name="isArh">IsArh</param>
        /// <param name="czgConfig">Конфигурация</param>
        /// <returns>Успешно ли это было сделано пользователем. Если пользователь нажал OK, то возвращает true</returns>
        private bool RequestCzgFileNameForSave(ref string fileName, bool isArh, ICzgConfig czgConfig)
        {
            if (this.HostApplicationType != HostApplicationType.ProtectionScheme)
                openFileDialog.Filter = openFileDialog.Filter.Replace(@"*.czg;", "");

            saveFileDialog1.DefaultExt = isArh ? "arh" : "czg";
            saveFileDialog1.FileName = fileName;

            // The dialog is shown again after each rejected name, so the loop ends only on a valid
            // name (true) or when the user cancels (false). On cancel, fileName keeps the value
            // passed in.
            while (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Reading FileName can throw PathTooLongException for an over-long path; the
                    // name is cleared and the dialog reopens instead of letting the exception
                    // escape.
                    fileName = saveFileDialog1.FileName ?? string.Empty;
                }
                catch (PathTooLongException error)
                {
                    MessageBox.Show(error.Message);
                    saveFileDialog1.FileName = string.Empty;
                    continue;
                }

                // DocumentFileNameIsValid shows its own message box, so an invalid name only needs
                // the field cleared before the dialog is shown again.
                if (!DocumentFileNameIsValid(fileName))
                {
                    saveFileDialog1.FileName = string.Empty;
                    continue;
                }

                var ext = isArh ? Features.ArhFileExtension : Features.CzgFileExtension;
                // A wrong or missing extension is replaced, not rejected. For example, "plan.txt"
                // chosen while isArh is true becomes "plan" with the archive extension, compared
                // case-insensitively.
                if (string.Compare(Path.GetExtension(fileName), ext, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    fileName = Path.ChangeExtension(fileName, ext);
                }

                // Only CzgConfig2 records the chosen path; other config types (or null) pass
                // through unchanged.
                var czgConfig2 = czgConfig as CzgConfig2;
                if (czgConfig2 != null)
                {
                    czgConfig2.SaveAsFileNamePath = fileName;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Проверка файла на корректность (длина файла, имя файла и т.д.)
        /// </summary>
        /// <param name="path">Проверяемый файл</param>
        /// <returns>True - файл корректен; иначе false</returns>
        private static bool DocumentFileNameIsValid(string path)
        {
            // Precondition: the path must be non-empty, otherwise this throws rather than
            // returning false.
            if (String.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            var fileName = Path.GetFileName(path);

            // Both limits are exclusive. A 31-character file name passes, but a 32-character one
            // fails, and any full path of 248 characters or more fails regardless of the file
            // name.
            if (fileName.Length >= 32 || (248 <= path.Length))
            {
                MessageBox.Show(Resources.PathLengthError);
                return false;
            }
            // Features.PatternFileName describes forbidden characters: a match means the name is
            // rejected.
            if (Regex.IsMatch(Path.GetFileName(fileName), Features.PatternFileName))
            {
                MessageBox.Show(Resources.ErrorCharsFileName, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            } return true;
        }

        /// <summary>
        /// Изменение прогресса операций CZG-документа (задан прогресс и описание подоперации)
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        void CZGDocumentFactory_CZGDocumentOperationProgressChanged(object sender, CzgDocumentOperationProgressChangedEventArgs e)
        {
            // Forwards the factory's progress value and sub-operation text to the form's progress
            // display.
            UpdateProcessProgressShowing(e.Progress, e.CurrentSubOperationDescription);
        }

        private static void LogErrorAndNotifyUser(Logger logger, string message, Exception exc)
        {
            // Logs with the exception, then shows the message with the exception's message
            // appended on a new line when exc is not null.
            logger.Error(message, exc);
            String m = message;
            if (exc != null)
                m = m + Environment.NewLine + exc.Message;

            MessageBox.Show(m, Resources.MainForm_LogErrorAndNotifyUser_CZG_генератор__Ошибка_, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static void LogErrorAndNotifyUser(Logger logger, string message)
        {
            // Variant without an exception: the same text goes to the log and to an error box.
            logger.Error(message);

            MessageBox.Show(message, Resources.MainForm_LogErrorAndNotifyUser_CZG_генератор__Ошибка_, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static void LogInfoAndNotifyUser(Logger logger, string message)
        {
            // Same pattern as the error variants, but logged at Info level and shown with an
            // information icon.
            logger.Info(message);

            MessageBox.Show(message, Resources.MainForm_LogInfoAndNotifyUser_CZG_генератор__Сообщение_, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected void LogErrorAndNotifyUserWithoutException(string message, Exception exc)
        {
            // Writes the message and stack trace only at Trace level, then shows just the message;
            // exc must not be null because its StackTrace is read.
            _log.Trace(CultureInfo.CurrentCulture, string.Format(@"{0} - {1}", message, exc.StackTrace));
            MessageBox.Show(message, Resources.MainForm_LogErrorAndNotifyUser_CZG_генератор__Ошибка_, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void LogInfoFormat(string format, params object[] args)
        {
            // Info messages are dropped when there is no logger or when the _isLogging flag is
            // off.
            if (Log == null || !_isLogging)
                return;
            Log.Info(CultureInfo.CurrentCulture, format, args);
        }

        private void LogErrorFormat(string format, params object[] args)
        {
            // Unlike LogInfoFormat, errors are written whenever a logger exists, regardless of
            // _isLogging.
            if (Log == null)
                return;
            Log.Error(format, args);
        }

        private static bool CzgProjectIsArh(string fileName)
        {
            var ext = Path.GetExtension(fileName);
            // Case-insensitive extension check, so "Plan.ARH" counts as an archive project; a name
            // without an extension yields false.
            return String.Compare(ext, Features.ArhFileExtension, true) == 0;
        }

        private static string BackupFile(string fileName)
        {
            // Returns an empty string when there is nothing to back up; SaveDocumentAs stores that
            // value in doc.BackFileName as-is.
            if (!File.Exists(fileName))
                return string.Empty;

            var dfi = new DateTimeFormatInfo();
            // The "F" format below uses this pattern, so the backup name becomes the original full
            // name followed by "(yyyy.MM.dd HH-mm-ss)" and the backup extension.
            dfi.FullDateTimePattern = @"yyyy.MM.dd HH-mm-ss";
            var name = fileName + @"(" + DateTime.Now.ToString(@"F", dfi) + @")";
            var ext = Features.BakFileExtension;
            var backupFileName = name + ext;
            var num = 2;
            // On a clash within the same second, a counter is appended starting at 2 with a
            // literal ".bak" suffix: name_2.bak, then name_3.bak, and so on until a free name is
            // found.
            while (File.Exists(backupFileName))
            {
                backupFileName = string.Format(CultureInfo.InvariantCulture, @"{0}_{1}.bak", name, num);
                num++;
            }

            // File.Copy without overwrite; the loop above guarantees the target did not exist when
            // checked.
            File.Copy(fileName, backupFileName);

            return backupFileName;
        }

        private static void SaveArhProjectDump(string fileName, bool saveUnPackedLogic)
        {
            // The dump folder sits next to the archive, named after it plus "_dump". For example,
            // "proj.arh" gets "proj.arh_dump".
            var dumpDirName = Path.Combine(Path.GetDirectoryName(fileName) ?? string.Empty, Path.GetFileName(fileName) + "_dump");
            string unpackDirectoryPath = dumpDirName + Path.DirectorySeparatorChar;
            // Existing contents are emptied but the folder itself is kept, so the extract always
            // starts from an empty directory.
            if (Directory.Exists(unpackDirectoryPath))
            {
                // Удаляем все подкаталоги и файлы
                foreach (var d in Directory.GetDirectories(unpackDirectoryPath))
                {
                    Directory.Delete(d, true);
                }
                foreach (var file in Directory.GetFiles(unpackDirectoryPath))
                {
                    File.Delete(file);
                }
            }
            ArhFile.ExtractArhTo(fileName, unpackDirectoryPath);

            // When requested, each packed logic-scheme XML gets an unpacked copy beside it with
            // "_unpacked" appended; unpacked ones are skipped.
            if (saveUnPackedLogic)
            {
                var unpackedDir = new DirectoryInfo(unpackDirectoryPath);
                foreach (var xmlFile in unpackedDir.GetFiles(Features.AllXmlFilter))
                {
                    var fullName = xmlFile.FullName;
                    if (!MainLogicSchemeCore.IsLogicSchemePacked(fullName))
                        continue;
                    var unpackedLogicSchemeName = fullName + "_unpacked";
                    MainLogicSchemeCore.UnpackLogicScheme(fullName, unpackedLogicSchemeName);
                }
            }
        }

        private void SaveDocumentAs(ICzgDocument doc, string fileName)
        {
            if (doc.CzgConfig.CzgVersion >= ((CZGVersion)"5.0.0.0"))
                fileName = fileName.ToLower();

            // Reset per call; only a failed backup sets it, and then the whole save body below is
            // skipped.
            errorSave = false;

            var backupFileName = string.Empty;
            MainLogicScheme scheme = doc.LogicScheme;
            // flag is true only for CzgConfigBase projects whose EditHardLogic is enabled; other
            // config types give false.
            bool flag = (doc.CzgConfig is CzgConfigBase) && (doc.CzgConfig as CzgConfigBase).Project.EditHardLogic;

            // Operator precedence groups this as (Configurator and flag) or ConfigWpfTest, and in
            // either case a logic scheme must exist before hard logic is disabled.
            if ((this.HostApplicationType == HostApplicationType.Configurator && flag || this.HostApplicationType == HostApplicationType.ConfigWpfTest) && scheme != null)
                scheme.EnabledHardLogic = false;

            // reserveOld describes the file the document was loaded from, and reserveNow describes
            // the target; together they select the conversion steps below.
            bool reserveOld = CzgProjectIsArh(doc.FileName);
            bool reserveNow = CzgProjectIsArh(fileName);

            // если не удалось создать бэкап, ошибки кидаются внутри, надо просто отменить сохранение, осталась в наследство эта переменная errorSave =(
            if (File.Exists(fileName))
            {
                try
                {
                    // Backup happens only when the target already exists, so saving under a new
                    // name never creates a backup.
                    backupFileName = BackupFile(fileName);
                    LogInfoFormat(Resources.MainForm_SaveDocumentAs_Сделана_копия_файла_конфигурации___0__, backupFileName);
                }
                catch (UnauthorizedAccessException error)
                {
                    Common.Common.ShowError(String.Format(Resources.CannotCreateBackupFile, fileName) + @". " + error.Message);
                    LogErrorFormat(Resources.CannotCreateBackupFile, backupFileName);
                    errorSave = true;
                }
                catch (Exception error)
                {
                    Common.Common.ShowError(String.Format(Resources.CannotCreateBackupFile, fileName) + @". " + error.Message);
                    errorSave = true;
                }
            }

            if (!errorSave)
            {

                // Converting a plain project into an archive: the current config file, plus its
                // logic file if present in the same folder, are packed into a fresh archive at the
                // target before the document is saved there.
                if (reserveNow && !reserveOld)
                {
                    var czgPath = doc.CzgConfig.FileName;
                    if (File.Exists(czgPath))
                    {
                        var fileNames = new List<string> { czgPath };
                        var lzgPath = Path.Combine(Path.GetDirectoryName(czgPath) ?? string.Empty, doc.LogicFileName);
                        if (File.Exists(lzgPath))
                            fileNames.Add(lzgPath);
                        // Any previous file at the target is removed so the archive is built from
                        // scratch; the backup was already taken above.
                        if (File.Exists(fileName))
                            File.Delete(fileName);
                        ArhFile.AddFilesToArh(fileNames, fileName);
                    }
                }

                // Archive-to-archive save in the Configurator without hard-logic editing, or in
                // ConfigWpfTest. XML files that exist only in the old archive are carried over
                // into the new one.
                if (reserveNow && reserveOld && (this.HostApplicationType == HostApplicationType.Configurator && !flag || this.HostApplicationType == HostApplicationType.ConfigWpfTest))
                {
                    using (var reserveNewArh = new ArhFile(fileName, ArhVersion.Version2))
                    {
                        var newFiles = reserveNewArh.GetFiles();
                        using (var reserveOldArh = new ArhFile(doc.FileName, ArhVersion.Version2))
                        {
                            var oldFiles = reserveOldArh.GetFiles(Features.AllXmlFilter);
                            foreach (var file in oldFiles)
                            {
                                if (!newFiles.Contains(file))
                                {
                                    // Each missing file is extracted to its own folder under a new
                                    // GUID in the temp directory, added to the new archive under
                                    // the same entry name, then the temp file and folder are
                                    // removed.
                                    var tempExtract = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), file);
                                    if (!Directory.Exists(Path.GetDirectoryName(tempExtract)))
                                        Directory.CreateDirectory(Path.GetDirectoryName(tempExtract));
                                    reserveOldArh.ExtractFileTo(file, tempExtract);
                                    if (File.Exists(tempExtract))
                                    {
                                        reserveNewArh.AddFile(tempExtract, file);
                                        File.Delete(tempExtract);
                                    }
                                    if (Directory.Exists(Path.GetDirectoryName(tempExtract)))
                                        Directory.Delete(Path.GetDirectoryName(tempExtract));
                                }
                            }
                        }
                    }
                }

                // и подпишем конфигурацию
                if (doc.CzgConfig.CzgVersion >= ((CZGVersion)"4.0.3.0"))
                {
                    doc.CzgConfig.IfIs<CzgConfigBase>(SignConfig);
                }

                // удаляем данные МЭК когда не выбраны протоколы
                if (doc.CzgConfig is CzgConfig2)
                {
                    var czgConfig2 = doc.CzgConfig as CzgConfig2;
                    // IEC 61850 data is cleared only when the Ethernet protocol list exists and
                    // lacks IEC 61850; a null protocol list leaves the data untouched.
                    if (czgConfig2.EthernetProtocols != null && !czgConfig2.EthernetProtocols.Iec61850IsPresent)
                    {
                        if (czgConfig2.Iec61850Settings != null)
                        {
                            var fac = czgConfig2.Iec61850Settings;
                            LogInfoFormat(Resources.MainForm_SaveDocumentAs_IECDelete);
                            // Наборы данных
                            if (fac.DataSets != null)
                            {
                                // Iterates over a copied list so that removing items does not
                                // change the sequence being enumerated.
                                foreach (var dataSet in fac.DataSets.ToList())
                                {
                                    fac.DataSets.Remove(dataSet);
                                }
                            }
                            // GOOSE
                            if (fac.InGooseSettings != null && fac.InGooseSettings.PacketSettings != null)
                            {
                                fac.InGooseSettings.PacketSettings.RemoveAllPacketSetting();
                            }
                            // Отчёты
                            if (fac.ReportBlocks != null)
                            {
                                foreach (var reportBlock in fac.ReportBlocks.ToList())
                                {
                                    fac.ReportBlocks.Remove(reportBlock);
                                }
                            }
                        }
                    }

                    // пересчитываем временный буфер только при сохранении
                    if (doc.CzgConfig.CzgVersion >= ((CZGVersion) "4.4.0.0"))
                    {
                        CalculateTempBuffer((CzgConfig2) doc.CzgConfig, doc.LogicScheme);
                    }

                }

                LogInfoFormat(Resources.MainForm_SaveDocumentAs_Сохраняется_конфигурация_как__0____, fileName);
                // The device code is stamped into the config owner and the backup name is handed
                // to the document just before SaveAs. On failure, the method returns early:
                // settings, dump, ADC check and command history are all left untouched.
                try
                {
                    
                    ((CzgConfigBase)doc.CzgConfig).User.OwnerConfig.DeviceID = Melrevio.UUtils.DeviceHelper.GetDeviceCode();
                    doc.BackFileName = backupFileName;
                    doc.SaveAs(fileName);

                }
                catch (Exception e)
                {
                    Common.Common.ShowError(String.Format(Resources.MainForm_tlStrpMnuItmSaveAs_Click_Ошибка_при_сохранении_конфигурации___0____Подробности_смотрите_в_окне_вывода_, fileName));
                    LogErrorFormat(@"{0}", e.Message);
                    return;
                }
                // File settings are persisted to application settings only after a successful
                // save.
                CzgFileSettingsManager.SaveCzgFileSettings(doc.CzgConfig);
                Settings.Default.CzgFilesSettings = CzgFileSettingsManager.GetAsString();
                Settings.Default.Save();
                LogInfoFormat(Resources.MainForm_SaveDocumentAs_Конфигурация_успешно_сохранена_как__0__, fileName);

                // For archive targets, the dump folder is rebuilt from the saved archive without
                // unpacking logic. A dump failure is reported but does not undo the completed
                // save.
                if (reserveNow)
                {
                    try
                    {
                        SaveArhProjectDump(fileName, false);
                        LogInfoFormat(Resources.MainForm_SaveDocumentAs_Сохранен_дамп_архива_проекта_);
                    }
                    catch (Exception error)
                    {
                        Common.Common.ShowError(Resources.MainForm_SaveDocumentAs_Ошибка_при_сохранении_дампа_архива_проекта_);
                        LogErrorFormat(@"{0}", error.Message);
                    }
                }

                if (doc.CzgConfig is Config)
                {
                    Config config = (Config)doc.CzgConfig;
                    IEnumerable<IGrouping<int, CZGRealChain>> adcChains =
                        config.ChainList.OfType<CZGRealChain>().GroupBy(item => item.ADCBlock);
                    // Checked after saving, so it only warns. Chains are grouped by ADC block, and
                    // any block with more than 24 chains using both precise and rough channels
                    // triggers the message; for example, 25 such chains on one block fail.
                    if (adcChains.Any(adcChains2 => (from chain2 in adcChains2 where chain2.PreciseADCChannel != 0 && chain2.RoughADCChannel != 0 select chain2).Count() > 24))
                    {
                        LogErrorAndNotifyUser(Log, Resources.MainForm_SaveDocumentAs_);
                    }
                    // The same message applies when a block has more than 48 chains using only a
                    // precise channel (rough channel 0).
                    if (adcChains.Any(adcChains2 => (from chain2 in adcChains2 where chain2.PreciseADCChannel != 0 && chain2.RoughADCChannel == 0 select chain2).Count() > 48))
                    {
                        LogErrorAndNotifyUser(Log, Resources.MainForm_SaveDocumentAs_);
                    }
                }

                // Both names are removed from prevConfigs after the save.
                prevConfigs.Remove(doc.CzgConfig.FileName);
                prevConfigs.Remove(configFileName);
                doc.UpdateView();
                // после сохранения все изменения входят в загруженный документ
                doc.CzgCommandManager.Clear();
            }
        }

        /// <summary>
        /// Runs the verifier and always hands the result to the result form. The form is docked and
        /// shown only when there are messages, and then false is returned.
        /// </summary>
        private bool VerifyConfig(ICzgConfig czgConfig)
        {
            Log.Info(Resources.MainForm_VerifyConfig_Выполняется_проверка_конфигурации___);
            CzgConfigVerificationResult verificationResult = _configVerifier.Verify(czgConfig);
            _configVerificationResultForm.ConfigVerificationResult = verificationResult;

            // Если обнаружены ошибки, то покажем их
            if (verificationResult.MessagesCount != 0)
            {
                _configVerificationResultForm.Show(dockPanel);
                Log.Info(Resources.MainForm_VerifyConfig_В_конфигурации_обнаружены_ошибки_);
                return false;
            }

            Log.Info(Resources.MainForm_VerifyConfig_Конфигурация_успешно_проверена_);

            return true;
        }

        /// <summary>
        /// Unlike VerifyConfig, errors open a modal dialog. On OK, only the errors the user
        /// selected are resolved against czgConfig, and true is returned even if other errors
        /// remain; cancelling returns false.
        /// </summary>
        private bool VerifyConfigBeforSave(ICzgConfig czgConfig)
        {
            Log.Info(Resources.MainForm_VerifyConfig_Выполняется_проверка_конфигурации___);
            CzgConfigVerificationResult verificationResult = _configVerifier.Verify(czgConfig);

            if (verificationResult.MessagesCount != 0)
            {
                Log.Info(Resources.MainForm_VerifyConfig_В_конфигурации_обнаружены_ошибки_);

                using (var saveConfigWithErroDialog = new CzgWithVerificationErrorsSaveDialog(false))
                {
                    saveConfigWithErroDialog.VerificationResult = verificationResult;

                    if (saveConfigWithErroDialog.ShowDialog() == DialogResult.OK)
                    {
                        foreach(CzgConfigVerificationMessage errorMessage in saveConfigWithErroDialog.ResolvingErrors)
                        {
                            errorMessage.ErrorResolver.Resolve(czgConfig);
                            Log.Info(Resources.MainForm_VerifyConfigBeforSave_Исправлена_ошибка_в_конфигурации__ + errorMessage.Text);
                        }

                        return true;
                    }
                    
                    return false;
                }
            }

            Log.Info(Resources.MainForm_VerifyConfig_Конфигурация_успешно_проверена_);

            return true;
        }

        /// <summary>
        /// Config types kept in an archive together with their related files: cabinet level and later.
        /// </summary>
        private static readonly CzgConfigType[] ConfigTypesMustBeSavedAsArh = { CzgConfigType.v06_Cf_Target_FreqIndependent, CzgConfigType.v07_Cf_Target_FreqIndependent, CzgConfigType.v08_M300_Platform };

        /// <summary>
        /// Membership test against the fixed list above. NewDocument instead picks the extension by
        /// comparing the config type's numeric value with v06.
        /// </summary>
        private static bool ConfigMustBeSavedAsArh(ICzgConfig czgConfig)
        {
            return ConfigTypesMustBeSavedAsArh.Contains(czgConfig.ConfigType);
        }

        private static void UnhideDockContent(DockContent dockContent)
        {
            // For any of the four auto-hide states, IsHidden and Visible are set directly instead
            // of calling Show.
            if (dockContent.VisibleState == DockState.DockLeftAutoHide || dockContent.VisibleState == DockState.DockRightAutoHide ||
                dockContent.VisibleState == DockState.DockTopAutoHide || dockContent.VisibleState == DockState.DockBottomAutoHide)
            {
                dockContent.IsHidden = false;
                dockContent.Visible = true;
                return;
            }

            dockContent.Show();
        }

        private static void HideDockContent(DockContent dockContent)
        {
            dockContent.Hide();
        }

        private static void SetDockContentVisibility(DockContent dockContent, bool visibility)
        {
            // Acts only when the requested state differs from the current IsHidden flag, so
            // repeated calls with the same value do nothing.
            if (visibility && dockContent.IsHidden)
                UnhideDockContent(dockContent);
            else if (!visibility && !dockContent.IsHidden)
                HideDockContent(dockContent);
        }

        /// <summary>
        /// Создать новый документ
        /// </summary>
        /// <returns>Созданный документ</returns>
        public CzgDocumentBase NewDocument()
        {
            // Returns null when the options form is not confirmed.
            using (var formCreateConfigOptions = new CZGConfigCreateOptionsForm())
            {
                if (formCreateConfigOptions.Execute())
                {
                    // Progress display is started here and always ended in the finally block, even
                    // if opening or creating the document throws.
                    BeginProcessProgressShowing();
                    CzgDocumentBase doc;
                    try
                    {
                        if (formCreateConfigOptions.IsConfigLibrary)
                        {
                            // A library-based project unpacks its mnemo files into a new temp
                            // folder, then opens the library file with that folder and the chosen
                            // logic file.
                            var tmpDir = Common.Common.CreateTempDir(String.Empty);
                            UnpackingMnemoFilesFromArh(formCreateConfigOptions.ConfigLibraryFileName, tmpDir);
                            doc = _czgDocumentFactory.Open(formCreateConfigOptions.ConfigLibraryFileName, CzgConfigLanguage.Russian, false, formCreateConfigOptions.LzgFilePath, tmpDir, true);

                            // The verification result is not used here; any errors are shown in
                            // the docked result form. AcceptChanges then marks the freshly opened
                            // library as unmodified.
                            VerifyConfig(doc.CzgConfig);
                            doc.CzgConfig.AcceptChanges();
                        }
                        else
                            doc = _czgDocumentFactory.Create(formCreateConfigOptions.ConfigType, formCreateConfigOptions.AdvVersion, formCreateConfigOptions.ConfigLanguage, formCreateConfigOptions.LzgFilePath);
                    }
                    finally
                    {
                        EndProcessProgressShowing();
                    }

                    // Types numerically at or above v06 get the archive extension. For example, a
                    // v07 config is named with ".arh"-style extension, while older types use the
                    // CZG one.
                    var ext = (int)doc.CzgConfig.ConfigType >= (int)CzgConfigType.v06_Cf_Target_FreqIndependent ? Features.ArhFileExtension : Features.CzgFileExtension;
                    doc.FileName = Resources.MainForm_NewDocument_Новый_проект + ext;
                    _openedDocuments.Add(doc);
                    _projectTreeFrom.AddDocument(doc, CzgDocumentTreeBuilder.DocumentInfo.NewDocument);

                    // Opens the tree's first view for the document only if the tree provides one.
                    var installedView = _projectTreeFrom.GetDocumentFirstView(doc);
                    if (installedView.IsNotNull())
                        doc.OpenDocumentView(installedView);

                    _projectTreeFrom.Activate();

                    // New documents are signed immediately after being registered, before the
                    // first save.
                    SignConfig(doc.CzgConfig);

                    Log.Info(CultureInfo.CurrentCulture, Resources.MainForm_NewDocument_Создана_новая_конфигурация__0_, doc.FileName);

                    return doc;
                }
            }

            return null;
        }
    }
}
