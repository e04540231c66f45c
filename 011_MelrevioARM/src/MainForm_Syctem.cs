/*
 * Builds and prints reports for the terminal selected in the tree. The reports are: settings
 * reports as text or Word, Excel, Modbus, ASU/OPC, IEC 103 and 104 signal lists, IEC 61850
 * signals, and a blank setting sheet. Each click handler takes CurrTreeSelTerminal and calls
 * ReportGeneratingStart when IsOffline is false. It then picks a generator by configuration type
 * or CZG version and gets the result through reportGenerator_Completed or its own Completed
 * handler. GenerateSettingsReport fixes the file name on the calling thread, then builds and runs
 * a list of generators on a background task, whose Completed handler renames, prints or announces
 * each output. Printing goes through PrintSettings, which prints each file as its own job, then
 * deletes the files and ends report generation for the selected terminal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.ARM.Properties;
using Melrevio.ARMForms;
using Melrevio.ARMLib.Classes;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Archiver;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGForms;
using Melrevio.Licensing;
using NLog;
using Melrevio.ARMLib.Terminals;
using Melrevio.UUtils;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Reports_v6;
using Melrevio.CzgServices.Reports_v6.ModbusDataDescription;
using Melrevio.CzgServices.Reports_v6.Protocol104DataReport;
using System.Threading.Tasks;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Export;
using CommonResources = Melrevio.Common.Properties.Resources;
using CZGVersion = Melrevio.CZGLib.CZG.Version.CZGVersion;
using CZGVersionType = Melrevio.CZGLib.CZG.Version.CZGVersionType;


namespace Melrevio.ARM {
    public sealed partial class MainForm {

        #region print config report

        /// <summary>
        /// Settings report button. An online terminal is sent through BeginReportGenerating. Any
        /// other work mode builds the report at once from the config already held, but only when
        /// its version table is loaded.
        /// </summary>
        private void toolStripButtonSettingsReport_Click(object sender, EventArgs e) {
            var term = CurrTreeSelTerminal as Terminal;
            if (term == null) {
                return;
            }
            if (!IsOffline) {
                ReportGeneratingStart(term);
            }
            if (term.WorkMode == TerminalWorkMode.Online) {
                // Only one online report request may be pending across all E3 terminals: a
                // non-null ReportWaitObject on any of them means a request is still in flight, so
                // this one is refused with an info message.
                if (ApplicationCore.Terminals.E3TerminalsArray().ToList().Any(t => t.ReportWaitObject != null)) {
                    Common.Common.ShowInfo(CommonResources.Melrevio_ARM_ReportStr54);
                    return;
                }
                // Returns right after starting the online request, so the direct
                // GenerateSettingsReport call below never runs for an online terminal.
                BeginReportGenerating(term, null, false, false);
                return;
            }
            if (term.Config != null && term.Config.Versions != null) {
                GenerateSettingsReport(term, null);
            }
        }

        /// <summary>
        /// Сохранить отчет по уставкам терминала на диск
        /// по умолчанию в папке Settings/Reports в директории терминала
        /// </summary>
        /// <param name="terminal">terminal</param>
        /// <param name="pfilename">filename for report when print</param>
        /// <param name="toPrint">was run from "Print" button? if yes - don't ask about filename from user</param>
        /// <param name="isMailMaker">Control call from MailForm?</param>
        void GenerateSettingsReport(Terminal terminal, string pfilename, bool toPrint = false, bool isMailMaker = false) {
            // The pending request is read once into a local, so the background task and the
            // Completed handlers still see it after terminal.ReportWaitObject is cleared to null.
            if (terminal == null) return;
            var reportWaitObject = terminal.ReportWaitObject;

            #region Check valid config
            if (terminal.Config == null || terminal.Config.CzgVersion == (CZGVersion)"0.0.0.0")
                return;
            #endregion Check valid config

            // The dialog is built even when it is never shown, because its FilterIndex and
            // FileName are read later. They decide the extension, whether the full generator is
            // added, and which result branch runs in the Completed handler.
            var saveReportDialog = new SaveFileDialog {
                Filter = Resources.MainForm_GenerateSettingsReport_TextReport
            };
            saveReportDialog.FileOk += Common.Common.OpenSaveDialogFileOk;
            saveReportDialog.InitialDirectory = terminal.DefaultSettingReportsDirectory;

            // Filter 1 is handled as the text report and filter 2 as the Word report, as the
            // extension checks below show. When the dialog is not shown, the index stays 1.
            saveReportDialog.FilterIndex = 1;

            // The suggested name comes from GetReportSettingsFileName. An empty name aborts before
            // any dialog or task starts. This lower-case filename variable is checked again in the
            // print condition of the full generator.
            var filename = GetReportSettingsFileName(terminal);
            saveReportDialog.FileName = Path.GetFileName(filename);
            if (string.IsNullOrEmpty(saveReportDialog.FileName))
                return;
            // A pending online request decides print mode through its own ToPrint flag, overriding
            // the toPrint argument. A non-empty pfilename without print mode is treated as a mail
            // report.
            var print = reportWaitObject != null ? reportWaitObject.ToPrint : toPrint;
            var mayBeMailReport = !string.IsNullOrEmpty(pfilename);
            // Only an interactive save asks the user for a path. Cancelling clears the pending
            // request, re-enables the refresh button and resets ReportGenerating, the same cleanup
            // that each Completed handler performs.
            if (!print && !mayBeMailReport) {
                if (saveReportDialog.ShowDialog() != DialogResult.OK) {
                    terminal.ReportWaitObject = null;
                    toolStripButtonRefreshSettings.Enabled = true;
                    terminal.ReportGenerating = false;
                    return;
                }
            }

            var fileName = saveReportDialog.FileName;
            var fileNamesGroupReports = new List<string>();
            // Print mode uses pfilename unchanged. Mail mode appends the text extension to
            // pfilename and removes invalid path characters. Otherwise the name chosen in the
            // dialog is cleaned the same way.
            fileName = print ? pfilename : mayBeMailReport ? Common.Common.RemoveInvalidPathChars(pfilename + Features.TxtFileExtension) : Common.Common.RemoveInvalidPathChars(fileName);
            // Adds the extension that matches the selected filter when the name lacks it, so the
            // later EndsWith checks on fileName see the expected extension.
            if (saveReportDialog.FilterIndex == 1 && !fileName.EndsWith(Features.TxtFileExtension)) {
                fileName = fileName + Features.TxtFileExtension;
            }
            if (saveReportDialog.FilterIndex == 2 && !fileName.EndsWith(Features.DocxFileExtension)) {
                fileName = fileName + Features.DocxFileExtension;
            }

            // The form thread's UI culture is copied into the worker thread, so resource strings
            // used in logs and messages come out in the same language.
            var ownerThreadCulture = Thread.CurrentThread.CurrentUICulture;
            // Generation runs on a thread-pool task wrapped in FormsUtilities.DoWithoutException.
            // The ContinueWith at the end clears terminal.ReportWaitObject once the task finishes.
            Task.Factory.StartNew(() => FormsUtilities.DoWithoutException(() => {
                Thread.CurrentThread.CurrentUICulture = ownerThreadCulture;

                Log.Info(Resources.MainForm_BeginGeneratingSettingsReport, terminal.GetCaption());

                // remove ":" since it may not perform
                // remove Export folder if exists since we don't need 
                // this folder during the generating process
                var exportfileDirectory = Path.GetDirectoryName(fileName);
                var exportFileName = Path.GetFileNameWithoutExtension(fileName).Replace(":", "");
                var generateList = new List<CzgConfigReportGenerator>();
                // typeReport is Full on every path in this method. It only chooses between the
                // settings-report and summary-report wording of the saved-file message.
                var typeReport = ConfigReportTypes.Full;

                // Configuration types v01 to v05 are cast to CZGConfig and get the single setpoint
                // generator. Every other type is cast to CzgConfig2 and goes through the
                // switch-group check and the report-type selection.
                switch (terminal.Config.ConfigType) {
                    case CzgConfigType.v01_Cf_mb_DOS: case CzgConfigType.v02_Cf_Target_Old_50Hz: case CzgConfigType.v03_Cf_Target_FreqIndependent:
                        generateList.Add(new CzgConfigUstavkaReportGenerator((CZGConfig)terminal.Config));
                        break;
                    case CzgConfigType.v04_Cf_Target_FreqIndependent:
                        generateList.Add(new CzgConfigUstavkaReportGenerator((CZGConfig)terminal.Config));
                        break;
                    case CzgConfigType.v05_Cf_Target_FreqIndependent:
                        generateList.Add(new CzgConfigUstavkaReportGenerator((CZGConfig)terminal.Config));
                        break;
                    default:
                        // An exception anywhere in this block, including a failed cast to
                        // CzgConfig2, shows one fixed error message about an outdated settings
                        // editor. Generators already added to the list stay in it and still run.
                        try {
                            // Если переключённых выключателей нет
                            if (returnMarkedActiveGroups() == 0) {
                                generateList.Add(new CzgConfigAdvancedReportGenerator((CzgConfig2)terminal.Config));
                                generateList.Add(new CZG91ConfigReportGenerator((CzgConfig2)terminal.Config));
                            }
                            // Проверка есть ли выключатели, работающие через несколько групп
                            if (returnMarkedActiveGroups() > 0) {
                                // returnMarkedActiveGroups is called separately for each check. A
                                // count of 0 adds the advanced and CZG91 generators, any positive
                                // count adds only the switch generator, and a negative count adds
                                // neither.
                                generateList.Add(new CzgConfigAdvancedViklyuchateliReportGenerator((CzgConfig2)terminal.Config));
                            }

                            // A pending online request supplies the report types and target
                            // folder. Otherwise ConfigReportView is shown: OK sets Summary | Full
                            // with an empty folder, and cancelling leaves None, so no summary or
                            // full generator is added.
                            var reportType = ConfigReportTypes.None;
                            var pathName = string.Empty;
                            if (reportWaitObject != null) {
                                reportType = reportWaitObject.ConfigReportType;
                                pathName = reportWaitObject.SaveReportPath;
                            } else {
                                var classReport = new ConfigReportView(Terminal.DefaultConfigReportType);
                                if (classReport.ShowDialog(this) == DialogResult.OK) {
                                    reportType = ConfigReportTypes.Summary | ConfigReportTypes.Full;
                                    pathName = string.Empty;
                                }
                            }
                            if (reportType != ConfigReportTypes.None) {

                                // The flags are tested bit by bit, so Summary | Full adds both
                                // generators. An empty pathName makes the name start with the
                                // directory separator; for example, exportFileName "T1" gives the
                                // separator, then the fixed Russian prefix, then "T1.docx".
                                if ((reportType & ConfigReportTypes.Summary) == ConfigReportTypes.Summary) {
                                    var summaryFile = pathName + Path.DirectorySeparatorChar +
                                                     "Отчет по уставкам - " + exportFileName + ".docx";
                                    generateList.Add(new CzgConfigSummaryReportGenerator((CzgConfig2)terminal.Config,
                                        ((Terminal)terminal).Version, summaryFile));
                                }

                                if ((reportType & ConfigReportTypes.Full) == ConfigReportTypes.Full) {
                                    typeReport = ConfigReportTypes.Full;
                                    // This overwrites the outer fileName with a .docx name. The
                                    // Completed handlers and the generation loop below both
                                    // capture that same variable, so they use this name.
                                    fileName = pathName + Path.DirectorySeparatorChar +
                                               "Отчет по уставкам - " + exportFileName + ".docx";
                                    // The full generator is added only in print mode with a
                                    // suggested name, or when the current fileName ends with the
                                    // extension that belongs to the selected filter.
                                    if (print && filename != null
                                        || saveReportDialog.FilterIndex == 1 && fileName.EndsWith(Features.TxtFileExtension)
                                        || saveReportDialog.FilterIndex == 2 && fileName.EndsWith(Features.DocxFileExtension)) {
                                        generateList.Add(new CzgConfigFullReportGenerator((CzgConfig2)terminal.Config,
                                            ((Terminal)terminal).Version, fileName, isMailMaker));
                                    }
                                }

                            }
                        } catch (Exception) {
                            Common.Common.ShowError(
                                "Возможно ваша версия приложения \"Редактор уставок\" устарела. Для корректной работы с отчетом по уставкам - обновите редактор уставок.");
                        }
                        break;
                }

                // One Completed handler is attached to every generator in the list. On error it
                // shows and logs the message only when there is no pending online request. On
                // success it moves the output next to the chosen file, then prints it, opens the
                // text report, or announces the saved file.
                generateList.ForEach(generator => generator.Completed += (_1, eg) => {
                    if (eg.Error != null) {
                        if (reportWaitObject == null) {
                            var term = terminal;
                            Common.Common.ShowError(string.Format(Resources.MainForm_WhenGeneratingSettingsErrorIn_0__1_,
                                term.GetCaption(), eg.Error.Message));
                            Log.Error(Resources.MainForm_WhenGeneratingSettingsErrorIn_0__1_, term.GetCaption(),
                                eg.Error.Message.Trim());
                        }
                    } else {
                        Log.Info(Resources.MainForm_GeneratingSettingsTrueIn_0_, terminal.GetCaption());

                        if (terminal != null) {
                            // Path.PathSeparator is the path-list separator (';' on Windows), not
                            // the directory separator; trailing ones are trimmed before the output
                            // path is compared with the target.
                            var fileNameInFolder = generator.FileName.Trim().TrimEnd(Path.PathSeparator);
                            var trimFileName = Path.GetFileName(fileName);
                            // The chosen name is split on '.', and only the first two pieces are
                            // used. Example: "Report.docx" in folder D gives "D\Report прод.docx",
                            // while "a.b.docx" gives "D\a прод.b".
                            var allFileName = trimFileName.Split('.');
                            var newFileName = exportfileDirectory + Path.DirectorySeparatorChar + allFileName[0] + " прод." + allFileName[1];
                            // If the "прод." file already exists, it is copied over a "сводный."
                            // name and the target switches to the "доп сигн." name. The earlier
                            // file is therefore kept, and this output lands beside it.
                            if (System.IO.File.Exists(newFileName)) {
                                var newFileNameMerge = exportfileDirectory + Path.DirectorySeparatorChar + allFileName[0] + " сводный." + allFileName[1];
                                try {
                                    System.IO.File.Copy(newFileName, newFileNameMerge, true);
                                } catch (Exception ex) {
                                    Log.Info("Ошибка при записи файла \"Отчет по уставкам\":\n" + ex);
                                }
                                newFileName = exportfileDirectory + Path.DirectorySeparatorChar + allFileName[0] + " доп сигн." + allFileName[1];
                            }

                            try {
                                // An existing target is deleted first because File.Move does not
                                // overwrite. Copy and move failures are only logged, and the rest
                                // of the handler goes on with newFileName either way.
                                if (fileNameInFolder != newFileName) {
                                    if (System.IO.File.Exists(newFileName)) {
                                        System.IO.File.Delete(newFileName);
                                    }
                                    System.IO.File.Move(fileNameInFolder, newFileName);
                                }

                            } catch (Exception ex) {
                                Log.Info("Ошибка при переименовании файла \"Отчет по уставкам\":\n" + ex);
                            }


                            // The flag element is true only for an interactive save with the text
                            // filter. GenerateTxtSettingsReportHandler receives terminal, path and
                            // this flag as an object array.
                            var txtSettingsReport = !print && !mayBeMailReport && saveReportDialog.FilterIndex == 1
                                ? new[] { terminal, newFileName, (object)true }
                                : new[] { terminal, newFileName, (object)null };

                            // In print mode, each finished report goes straight to the printer on
                            // its own; PrintSettings deletes the file afterwards.
                            if (print) {
                                // При печати без диалога - заранее не определяем формат
                                if (generator.FileName.EndsWith(Features.TxtFileExtension)) {
                                    btnPrintReportHandler(terminal, newFileName);
                                }
                                if (generator.FileName.EndsWith(Features.DocxFileExtension)) {
                                    fileNamesGroupReports.Add(newFileName);
                                    PrintSettings(newFileName);
                                }
                            } else if (saveReportDialog.FilterIndex == 1 &&
                                       newFileName.EndsWith(Features.TxtFileExtension)) {
                                GenerateTxtSettingsReportHandler(txtSettingsReport);
                            } else if (saveReportDialog.FilterIndex == 2 &&
                                       newFileName.EndsWith(Features.DocxFileExtension)) {
                                // Mail reports skip the confirmation box. The wording of the
                                // message depends on typeReport, which is Full on every path here.
                                if (!mayBeMailReport) {
                                    var msg = string.Format(Resources.MainForm_FileSuccessfullySaved,
                                        typeReport == ConfigReportTypes.Full
                                            ? Resources.MainForm_SettingsReport
                                            : Resources.MainForm_SummaryReport);
                                    Common.Common.ShowInfo(msg);
                                }
                            }
                        }
                    }

                    // Runs after both success and error, so a failed generator also releases the
                    // pending request and the refresh button. With several generators, each
                    // completion repeats this cleanup.
                    terminal.ReportWaitObject = null;

                    toolStripButtonRefreshSettings.Enabled = true;
                    terminal.ReportGenerating = false;
                });

                // Generators run one after another on this task, in list order. For each, the
                // target path and whether the list's generator or an intermediate one writes
                // depend on NeedUstavkaExport, the duty layer and the set number.
                if (generateList.Count > 0) {
                    generateList.ForEach(generator => {
                        Log.Info(Resources.MainForm_BeginGeneratingSettingsReport, terminal.GetCaption());
                        bool flagUstavkaExport = false;

                        // LastActiveDutyLayer is compared only with 1 and 0; any other value
                        // leaves both flags false.
                        var isLastDutyLayer =
                                terminal.Config.ConfigurationSettings.Settings.Environment.LastActiveDutyLayer == 1;
                        var isFirstDutyLayer =
                            terminal.Config.ConfigurationSettings.Settings.Environment.LastActiveDutyLayer == 0;

                        if (terminal.NeedUstavkaExport()
                          ) {
                            var packGenerator = new CzgPackGenerator(terminal);
                            var pack = packGenerator.GenerateUstavkaForTerminal(terminal, null);

                            // удалим временные файлы
                            File.Delete(pack.FullConfigurationName);

                            // dir sits beside the chosen report file and is named from the
                            // settings-report resource, the device name without colons, and "
                            // (Ustavka)". It is listed before this branch creates it, so it must
                            // already exist at that point.
                            var dir = Path.Combine(Path.GetDirectoryName(fileName),
                                                   Resources.MainForm_SettingsReport + " ("
                                                   + terminal.PureDeviceName.Replace(":", "") + ") " + " (Ustavka)");

                            var filesInConfigDir = Directory.GetFiles(terminal.FullConfigDir);
                            var filesInUstavki = Directory.GetFiles(dir);

                            // Each way of setting the flag also requires filesInUstavki to be
                            // non-empty, so in effect the flag equals filesInUstavki.Any(). The
                            // config folder and its subfolders are still listed.
                            if (filesInUstavki.Any() && filesInConfigDir.Any()) {
                                flagUstavkaExport = true;
                            } else {
                                var dirs = Directory.GetDirectories(terminal.FullConfigDir);

                                if (filesInUstavki.Any()) {
                                    flagUstavkaExport = true;
                                }

                                foreach (var config in dirs) {
                                    if (filesInUstavki.Any() && Directory.GetFiles(Path.Combine(config)).Any()) {
                                        flagUstavkaExport = true;
                                    }
                                }
                            }

                            // Layer 0 with ustavka files and WriteUCComtrade equal to 1 uses the
                            // intermediate generator, built with true, in the configuration
                            // folder. Any layer other than 0 writes into the ustavka folder. Layer
                            // 0 without those conditions falls through to the list's own
                            // generator.
                            if (isFirstDutyLayer && flagUstavkaExport && ((Terminal)terminal).TerminalConfigEditor.ezcadConfiguration.WriteUCComtrade == 1) {
                                var generator1 = new IntermidateUstavkaExportReportGenerator((Terminal)terminal, true);
                                // Example: FullConfigDir "C:\T", ConfigurationName "Cfg" and
                                // device "COM1:" give "C:\T\Cfg\" + the settings-report resource +
                                // " COM1" + the .docx extension.
                                generator1.GenerateReport(Path.Combine(
                                        ((Terminal)terminal).FullConfigDir, terminal.ConfigurationName,
                                        Resources.MainForm_SettingsReport) + " "
                                        + terminal.PureDeviceName.Replace(":", "") + Features.DocxFileExtension, typeReport);
                            } else if (!isFirstDutyLayer) {
                                var generator1 = new IntermidateUstavkaExportReportGenerator((Terminal)terminal, false);

                                string fullDir;

                                if (!Directory.Exists(dir)) {
                                    Directory.CreateDirectory(dir);
                                }

                                fullDir = dir;

                                // When FunctionalWSId is at most ExtSettingsSignal and fewer than
                                // two applied switches are active, two files are written: a
                                // No_Skip file from the intermediate generator and a Skip file
                                // from the list's generator. Otherwise only the intermediate
                                // generator writes, with no suffix.
                                if (((Terminal)terminal).TerminalConfigEditor.ezcadConfiguration.Parameters.FunctionalWSId <= (int)Terminal.TerminalFunctionalityId.ExtSettingsSignal && loadSettings.AdvancedFilteredUstavkaParamsSelector.amount_of_Active_Aplicated_Switches < 2) {
                                    generator1.GenerateReport(fullDir + Path.DirectorySeparatorChar + Resources.MainForm_SettingsReport + " ("
                                        + terminal.PureDeviceName.Replace(":", "") + ") " + " (Ustavka)"
                                        + " (No_Skip)" + Features.DocxFileExtension, typeReport);
                                    generator.GenerateReport(fullDir + Path.DirectorySeparatorChar + Resources.MainForm_SettingsReport + " ("
                                        + terminal.PureDeviceName.Replace(":", "") + ") " + " (Ustavka)"
                                        + " (Skip)" + Features.DocxFileExtension, typeReport);
                                } else {
                                    generator1.GenerateReport(fullDir + Path.DirectorySeparatorChar + Resources.MainForm_SettingsReport + " ("
                                        + terminal.PureDeviceName.Replace(":", "") + ") " + " (Ustavka)"
                                        + Features.DocxFileExtension, typeReport);
                                }
                            } else {
                                generator.GenerateReport(Path.Combine(
                                        ((Terminal)terminal).FullConfigDir, terminal.ConfigurationName,
                                        Resources.MainForm_SettingsReport) + " "
                                        + terminal.PureDeviceName.Replace(":", "") + Features.DocxFileExtension, typeReport);
                            }
                        } else {
                            // Without ustavka export, the current value of the SET_NUMBER
                            // environment parameter, converted to int, is appended to a per-client
                            // folder name. Example: ConfigurationName "Cfg", client "A" and value
                            // 2 give FullConfigDir + separator + "Cfg A_2".
                            var gln = (CzgConfig2)terminal.Config;
                            var gl = gln.Environments;
                            var gle = gl.Environment;
                            var glep = gle.EvironmentParams.EnvironmentParam[(uint)GlobalMeasuringType.SET_NUMBER];
                            var glepv = (int)glep.Current.Value;
                            var fullDir = ((Terminal)terminal).FullConfigDir + Path.DirectorySeparatorChar + terminal.ConfigurationName + " " +
                                          terminal.Config.ConfigurationSettings.Settings.Client.Name + "_" + glepv;
                            // Example, continuing the one above: with device "COM1:", fullDirProd
                            // is that folder + separator + the settings-report resource + "
                            // (COM1)_0".
                            var fullDirProd = ((Terminal)terminal).FullConfigDir + Path.DirectorySeparatorChar + terminal.ConfigurationName + " " +
                                          terminal.Config.ConfigurationSettings.Settings.Client.Name + "_" + glepv + System.IO.Path.DirectorySeparatorChar + Resources.MainForm_SettingsReport + " (" + terminal.PureDeviceName.Replace(":", "") + ")_" + 0.ToString();
                            // The "_0" production folder is made where it is missing, even when glepv is not 0.
                            var dirProd = Directory.CreateDirectory(fullDirProd).GetFiles();

                            // Set number 0 ensures the configuration folder exists and writes the
                            // intermediate report, built with true, there. The list's own
                            // generator writes nothing in this case.
                            if (glepv == 0) {
                                Directory.CreateDirectory(Path.Combine(terminal.FullConfigDir, terminal.ConfigurationName));
                                var generator1 = new IntermidateUstavkaExportReportGenerator((Terminal)terminal, true);
                                generator1.GenerateReport(Path.Combine(
                                    ((Terminal)terminal).FullConfigDir, terminal.ConfigurationName,
                                    Resources.MainForm_SettingsReport) + " "
                                    + terminal.PureDeviceName.Replace(":", "") + Features.DocxFileExtension, typeReport);
                            } else {
                                // For other set numbers the ustavka folder sits under fullDir. As
                                // in the export branch, it is listed before it is created, and the
                                // flag comes down to whether it holds files.
                                var dir = fullDir;
                                dir += Path.DirectorySeparatorChar + Resources.MainForm_SettingsReport + " ("
                                       + terminal.PureDeviceName.Replace(":", "") + ") " + " (Ustavka)";

                                var filesInConfigDir = Directory.GetFiles(terminal.FullConfigDir);
                                var filesInUstavki = Directory.GetFiles(dir);

                                if (filesInUstavki.Any() && filesInConfigDir.Any()) {
                                    flagUstavkaExport = true;
                                } else {
                                    var dirs = Directory.GetDirectories(terminal.FullConfigDir);

                                    if (filesInUstavki.Any()) {
                                        flagUstavkaExport = true;
                                    }

                                    foreach (var config in dirs) {
                                        if (filesInUstavki.Any() && Directory.GetFiles(Path.Combine(config)).Any()) {
                                            flagUstavkaExport = true;
                                        }
                                    }
                                }

                                // Same layout as the export branch but keyed to layer 1 instead of
                                // 0, with the intermediate generator built through its shorter
                                // constructor. Here the No_Skip/Skip pair depends only on
                                // FunctionalWSId being 0.
                                if (isLastDutyLayer && flagUstavkaExport && ((Terminal)terminal).TerminalConfigEditor.ezcadConfiguration.WriteUCComtrade == 1) {
                                    var generator1 = new IntermidateUstavkaExportReportGenerator((Terminal)terminal);
                                    generator1.GenerateReport(Path.Combine(
                                       ((Terminal)terminal).FullConfigDir, terminal.ConfigurationName,
                                       Resources.MainForm_SettingsReport) + " "
                                       + terminal.PureDeviceName.Replace(":", "") + Features.DocxFileExtension, typeReport);
                                } else if (!isLastDutyLayer) {
                                    var generator1 = new IntermidateUstavkaExportReportGenerator((Terminal)terminal, false);

                                    string fullDir1;

                                    if (!Directory.Exists(dir)) {
                                        Directory.CreateDirectory(dir);
                                    }

                                    fullDir1 = dir;

                                    if (((Terminal)terminal).TerminalConfigEditor.ezcadConfiguration.Parameters.FunctionalWSId == 0) {
                                        generator1.GenerateReport(fullDir1 + Path.DirectorySeparatorChar + Resources.MainForm_SettingsReport + " ("
                                            + terminal.PureDeviceName.Replace(":", "") + ") " + " (Ustavka)"
                                            + " (No_Skip)" + Features.DocxFileExtension, typeReport);
                                        generator.GenerateReport(fullDir1 + Path.DirectorySeparatorChar + Resources.MainForm_SettingsReport + " ("
                                            + terminal.PureDeviceName.Replace(":", "") + ") " + " (Ustavka)"
                                            + " (Skip)" + Features.DocxFileExtension, typeReport);
                                    } else {
                                        generator1.GenerateReport(fullDir1 + Path.DirectorySeparatorChar + Resources.MainForm_SettingsReport + " ("
                                            + terminal.PureDeviceName.Replace(":", "") + ") " + " (Ustavka)"
                                            + Features.DocxFileExtension, typeReport);
                                    }
                                } else {
                                    generator.GenerateReport(Path.Combine(
                                       ((Terminal)terminal).FullConfigDir, terminal.ConfigurationName,
                                       Resources.MainForm_SettingsReport) + " "
                                       + terminal.PureDeviceName.Replace(":", "") + Features.DocxFileExtension, typeReport);
                                }
                            }

                            // After each generator in the non-export branch, an Export folder
                            // beside the chosen report file is removed with all its contents. The
                            // export branch does not touch it.
                            if (Directory.Exists(exportfileDirectory + Path.DirectorySeparatorChar + "Export")) {
                                Directory.Delete(exportfileDirectory + Path.DirectorySeparatorChar + "Export", recursive: true);
                            }
                        }
                    });

                }
            })).ContinueWith(task => terminal.ReportWaitObject = null);
        }

        private void toolStripMenuItemModbusReport_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null) {
                return;
            }

            if (!IsOffline) {
                ReportGeneratingStart(terminal);
            }

            Log.Info(Resources.MainForm_BeginGeneratingModbusReport, terminal.GetCaption());

            if (terminal.Config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.1.0.0") {
                var generator = new CZGModBusDataExcelReportGenerator();
                using (var optionsForm = new ModBusOpcReportOptionsForm()) {
                    var options = new ReportOptions();
                    if (optionsForm.Execute(options)) {
                        generator.GenerateReportAsync(terminal.Config81, options);
                        generator.ReportGenerationCompleted += reportGenerator_Completed;
                    }
                }
            } else {
                var generator = new ModbusDataDescriptionReportGenerator();
                // Only this branch disables the refresh button before starting;
                // reportGenerator_Completed receives the result.
                toolStripButtonRefreshSettings.Enabled = false;
                generator.Completed += reportGenerator_Completed;
                generator.GenerateReportAsync((CzgConfig2)terminal.Config, ResourceHelper.GetParameter(CommonParamType.Language).ToString());
            }
        }

        /// <summary>
        /// Сохранить отчет по уставкам на диск в формате Microsoft Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemSettingsReportExcel_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null) {
                return;
            }

            if (!IsOffline) {
                ReportGeneratingStart(terminal);
            }

            var config = terminal.Config;
            Log.Info(Resources.MainForm_BeginGeneratingSettingsReport, terminal.GetCaption());

            // From v06 on, the asynchronous settings Excel generator runs and finishes through
            // reportGenerator_Completed. Older types are written synchronously by the xls
            // generator, and generation is then ended here when online.
            if (config.ConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent) {
                var generator = new CZGConfigSettingsExcelReportGenerator();
                generator.Completed += reportGenerator_Completed;
                generator.GenerateReportAsync((CzgConfig2)config, ResourceHelper.GetParameter(CommonParamType.Language).ToString());
                return;
            }

            var excelGenerator = new CzgConfigUstavkaXlsReportGenerator();
            excelGenerator.GenerateReport((CZGConfig)config);
            if (!IsOffline) {
                ReportGeneratingEnd(terminal);
            }
        }

        /// <summary>
        ///  Сгенерить Excel-приложение к каждой АСУ-форме конфигурации, если такая форма существует.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemASUReport_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null) {
                return;
            }

            if (!IsOffline) {
                ReportGeneratingStart(terminal);
            }

            var config = terminal.Config;

            // Only configs from v06 on get an OPC report. For older types, nothing runs after
            // ReportGeneratingStart.
            if (config.ConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent) {
                Log.Info(Resources.MainForm_BeginGeneratingASUReport, terminal.GetCaption());
                var generator = new OPCDataReportGenerator();
                generator.Completed += reportGenerator_Completed;
                generator.GenerateReportAsync((CzgConfig2)config, ResourceHelper.GetParameter(CommonParamType.Language).ToString());
            }
        }

        private void toolStripMenuItem103Report_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null) {
                return;
            }

            if (!IsOffline) {
                ReportGeneratingStart(terminal);
            }

            var config = terminal.Config;

            // As with the ASU report, only configs from v06 on produce the IEC 103 report.
            if (config.ConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent) {
                Log.Info(Resources.MainForm_BeginGenerating103Report, terminal.GetCaption());
                var generator = new Protocol103DataExcelReportGenerator();
                generator.Completed += reportGenerator_Completed;
                generator.GenerateReportAsync((CzgConfig2)config, ResourceHelper.GetParameter(CommonParamType.Language).ToString());
            }
        }

        private void toolStripMenuItem104Report_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null) {
                return;
            }
            if (!IsOffline) {
                ReportGeneratingStart(terminal);
            }

            var config = terminal.Config;
            if (config.ConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent) {
                var configType = config as CzgConfig2;
                // The ASDU address is taken from the IEC 104 additional parameter with index
                // IndexAddressesASDU, but only when its Russian parameter name equals "Адрес
                // ASDU". Otherwise, or when the parameter is missing, the address is empty.
                var asduAdressValue = configType?.EthernetProtocols?.Iec104?.AdditionalParameters
                    .FirstOrDefault(x => x.Index == IndexAddressesASDU);

                var asduAdress = asduAdressValue?.Limit?.ParamName_Param?.Ru_Param == "Адрес ASDU"
                    ? asduAdressValue.Value?.ToString()
                    : string.Empty;
                Log.Info(Resources.MainForm_BeginGenerating104Report, terminal.GetCaption());
                var generator = new Protocol104ReportGenerator(asduAdress);
                generator.Completed += reportGenerator_Completed;
                generator.GenerateReportAsync(configType, ResourceHelper.GetParameter(CommonParamType.Language).ToString());
            }
        }

        /// <summary>
        /// Сгенерить форму уставок(бланк документа).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void settingSheetToolStripMenuItem_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;
            // Needs both Config and Config91, and the blank is built from Config91.
            if (terminal == null || terminal.Config == null || terminal.Config91 == null) {
                return;
            }

            if (!IsOffline) {
                ReportGeneratingStart(terminal);
            }

            var config = terminal.Config91;
            var generator = new SettingBlankDocXReportGenerator(config);
            // The Completed handler logs and shows errors, logs success, and in both cases ends
            // report generation when online.
            generator.Completed += (_1, le) => {
                if (le.Error != null) {
                    Log.Error(Resources.MainForm_WhenGeneratingSettingFormError, terminal.GetCaption(), le.Error.Message.Trim());
                    Common.Common.ShowError(string.Format(Resources.MainForm_WhenGeneratingSettingFormError, terminal.GetCaption(), le.Error.Message));
                } else {
                    Log.Info(string.Format(Resources.MainForm_GeneratingSettingFormTrue, terminal.GetCaption()));
                }

                if (!IsOffline) {
                    ReportGeneratingEnd(terminal);
                }
            };
            // The folder dialog opens at the terminal's default reports folder. Setting
            // SaveFolderPath may throw PathTooLongException, which is reported and stops the
            // command. An existing blank is replaced only after the user answers Yes.
            using (var dialog = new FolderBrowserDialog()) {
                dialog.Description = Resources.MainForm_SettingFormSaveFolder;
                dialog.SelectedPath = terminal.DefaultSettingReportsDirectory;
                if (dialog.ShowDialog() == DialogResult.OK) {
                    try { 
                    generator.SaveFolderPath = dialog.SelectedPath;
                    } catch (PathTooLongException) {
                        Common.Common.ShowError(CommonResources.ExplorerDirPathTooLong);
                        return;
                    }
                    if (generator.HasBlankFile()) {
                        var result = Common.Common.ShowInfoYesNo(CommonResources.SettingBlankExists);
                        if (result != DialogResult.Yes) {
                            return;
                        }
                    }
                    Log.Info(string.Format(Resources.MainForm_GeneratingSettingFormStart, terminal.GetCaption()));
                    generator.GenerateReportAsync(config, ResourceHelper.GetParameter(CommonParamType.Language).ToString());
                }
            }
        }

        private void toolStripMenuItemGenerate61850_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null) {
                return;
            }

            if (!IsOffline) {
                ReportGeneratingStart(terminal);
            }

            if (terminal.Config91 != null && terminal.Config91.CzgVersion >= (CZGVersion)"4.5.0.6") {
                terminal.GetSignalXml();
                if (!IsOffline) {
                    ReportGeneratingEnd(terminal);
                }
                return;
            }

            terminal.FindIcdCompleteHandler += terminal_FindIcdCompleteHandlerFor61850Generation;
            terminal.FindIcdCidFile();
        }

        /// <summary>
        /// Печать отчета по уставкам терминала
        /// </summary>
        /// <param name="sender">objreport</param>
        /// <param name="e">event</param>
        private void toolStripMenuItemPrintSettings_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null) {
                return;
            }

            if (!IsOffline) {
                ReportGeneratingStart(terminal);
            }

            // is any terminal generate report now?
            if (ApplicationCore.TerminalE3Array.ToList().Any(term => term.ReportWaitObject != null)) {
                Common.Common.ShowInfo(CommonResources.Melrevio_ARM_ReportStr54);
                return;
            }

            // FullTerminalDir is joined directly to the resource prefix, with no separator added
            // here, followed by a timestamp and the text extension.
            var fileName = terminal.FullTerminalDir
                           + Resources.MainForm_toolStripMenuItemPrintSettings_Click__Отчет_по_уставкам +
                           DateTime.Now.ToString("_yyyy.MM.dd_HH-mm-ss") + Features.TxtFileExtension;
            // Online terminals go through BeginReportGenerating with print set; offline ones call
            // GenerateSettingsReport with toPrint true, which skips the save dialog. Only
            // exceptions thrown before the background task starts reach this catch.
            try {
                if (terminal.WorkMode == TerminalWorkMode.Online) {
                    BeginReportGenerating(terminal, fileName, true, false);
                } else {
                    GenerateSettingsReport(terminal, fileName, true);
                }
            } catch (Exception) {
                Common.Common.ShowError(Resources.MainForm_toolStripMenuItemPrintSettings_Click_Ошибка_при_выводе_на_печать_);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        private void terminal_FindIcdCompleteHandlerFor61850Generation(
            object sender,
            FindIcdCompleteEventArgs e) {
            var terminal = sender as Terminal;
            if (terminal == null) {
                throw new NullReferenceException("terminal");
            }

            // The handler is detached before the error check, so each FindIcdCidFile call drives
            // at most one generation and repeated clicks do not stack handlers.
            terminal.FindIcdCompleteHandler -= terminal_FindIcdCompleteHandlerFor61850Generation;

            if (e.IsError) {
                Common.Common.ShowError(string.Format("{0} {1}", Resources.MainForm_FileNotFound, e.FileName));
                return;
            }

            // The found file is copied from the terminal into the temp folder under its own file
            // name. The read-complete handler continues once FileReaderObject reports the read as
            // done.
            terminal.IcdFilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(e.FileName));
            terminal.FileReaderObject.SingleWaitCompleteHandler += FileReaderObject_ReadIcdForReportSingleWaitCompleteHandler;
            terminal.FileReaderObject.AddFileToRead(WaitFiles.WAIT_TXT_FILE, e.FileName, terminal.IcdFilename);
        }

        private void FileReaderObject_ReadIcdForReportSingleWaitCompleteHandler(object sender) {
            // The terminal comes from the current tree selection, not from sender; the handler is
            // detached before generation starts.
            var terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null) {
                return;
            }

            terminal.FileReaderObject.SingleWaitCompleteHandler -= FileReaderObject_ReadIcdForReportSingleWaitCompleteHandler;
            Log.Info(Resources.MainForm_IcdExportSuccess);
            var ownerThreadCulture = Thread.CurrentThread.CurrentUICulture;
            // Parsing and generation run on a background task with the UI culture copied in. Parse
            // and generate errors are only logged, and the finished message is logged either way.
            Task.Factory.StartNew(() => {
                Thread.CurrentThread.CurrentUICulture = ownerThreadCulture;
                Log.Info(Resources.MainForm_BeginGenerating61850Report, terminal.GetCaption());

                var icdParser = new IcdParser();

                try {
                    icdParser.ParseSignals(terminal.IcdFilename);
                    // The report's configuration name is the client's delivery name and name,
                    // joined by a space.
                    icdParser.ConfigName = terminal.Config.Client.DeliveryName + " " + terminal.Config.Client.Name;
                    var generator = new Iec61850SignalReportGenerator();
                    generator.GenerateReport(icdParser);
                } catch (Exception ex) {
                    Log.Error(ex.Message + " " + ex.StackTrace);
                }

                Log.Info(Resources.MainForm_FinishedGenerating61850Report, terminal.GetCaption());
            });
        }

        private void PrintSettings(string fileName) {
            // Wraps one file in a list, so it gets the same batch dialog, error handling and
            // deletion.
            PrintSettings(
                new List<string> {
                    fileName
                });
        }

        private void PrintSettings(List<string> fileNames) {
            try {
                // If any file is missing, nothing is printed, but the finally block still deletes
                // the files that exist and ends report generation.
                if (fileNames.Any(fileName => !File.Exists(fileName))) {
                    return;
                }
                printDocument.DocumentName = string.Format(
                    Resources.MainForm_toolStripMenuItemPrintSettings_Click_Отчет_по_уставкам__0_,
                    DateTime.Now.ToString("HH_mm_ss_yyyy_MM_dd"));
                printDocument.DefaultPageSettings.Landscape = true;
                printDialog.Document = printDocument;
                // The print dialog is shown once for the whole batch. Each file then becomes its
                // own print job, named after the file.
                if (printDialog.ShowDialog() != DialogResult.OK) {
                    return;
                }

                foreach (var fileName in fileNames) {
                    printDocument.DocumentName = Path.GetFileName(fileName);
                    // Each file is read with the system default encoding. _printLines is replaced
                    // with the rebuilt lines before every Print call, so it always holds the
                    // current file.
                    _printLines = new List<string>(File.ReadAllLines(fileName, System.Text.Encoding.Default));
                    _printLines = RebuildPrintLines(_printLines);
                    try {
                        printDocument.Print();
                    } catch (Win32Exception e) {
                        // A cancelled print job is ignored and the loop moves on to the next file.
                        // Any other Win32 error is rethrown to the outer catch, which shows it and
                        // stops the batch.
                        if (e.NativeErrorCode != ERROR_PRINT_CANCELLED) {
                            throw;
                        }
                    }
                }
            } catch (Exception ex) {
                Common.Common.ShowError(
                    string.Format("{0} {1}",
                    Resources.MainForm_toolStripMenuItemPrintSettings_Click_Ошибка_при_выводе_на_печать_,
                                  ex.Message));
            } finally {
                // Files are deleted whether printing succeeded, failed or was cancelled.
                // Generation is then ended for the terminal currently selected in the tree.
                foreach (var fileName in fileNames) {
                    if (File.Exists(fileName)) {
                        File.Delete(fileName);
                    }
                }

                var term = CurrTreeSelTerminal as Terminal;
                if (term != null) {
                    ReportGeneratingEnd(term);
                }
            }
        }
    }
    #endregion print config report

}
