/*
 * Builds a cabinet's test-protocol Excel workbook from a base workbook kept beside the
 * application, and copies the matching description documents into a folder next to it. Run drives
 * Excel and Word through COM. It walks the base sheets from index 5 and reads each sheet's
 * protocol title from its right header. A sheet that no pending protect needs is deleted; the rest
 * get page numbers, and a sheet is cloned once per protect when that protect has its own protocol.
 * Page numbers continue per title, starting after the pages of that title's description document
 * as counted by Word, and progress is reported through ProgressChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;

using Melrevio.CzgServices.Reports;

using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Protocols
{
    /// <summary>
    /// Subscribe to ProgressChanged before calling Run to receive the 0 to 100 progress values it
    /// reports.
    /// </summary>
    public class CabinetTestProtocolsGenerator
    {
        /// <summary>
        /// Produces "&lt;client name&gt; №&lt;number&gt;.xls" and a fresh "Тексты протоколов"
        /// folder under savePath. Excel is left open and visible on success and quit on failure.
        /// Word is quit in every case.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Run(CZGConfig czgConfig, string savePath)
        {
            if (null == czgConfig)
            {
                throw new ArgumentNullException( "czgConfig" );
            }
            
            if (null == savePath)
            {
                throw new ArgumentNullException( "savePath" );
            }

            // Both template locations are resolved against the application's startup folder, so
            // they are checked before any Office process is started.
            if (false == File.Exists(ProtocolsBaseFileFullPath))
            {
                throw new FileNotFoundException("Protocols Base file not found.");
            }

            if (false == Directory.Exists(ProtocolsDescriptionsDirectoryFullPath))
            {
                throw new DirectoryNotFoundException("Protocols Descriptions Directory not found.");
            }

            //// обновляемProgressBar
            OnProgressChanged(0);

            Application excelApp = null;
            Microsoft.Office.Interop.Word._Application wordApp = null;
            try
            {
                var protocolsDescriptionsDirName = Path.Combine(savePath, ProtocolsDescriptionsDirectoryName);

                // Any earlier descriptions folder is removed, so the folder holds only this run's
                // files; a failed delete is wrapped with the folder name.
                if (Directory.Exists(protocolsDescriptionsDirName))
                {
                    try
                    {
                        Directory.Delete(protocolsDescriptionsDirName, true);
                    }
                    catch (Exception ex)
                    {
                        throw new CzgServiceException( string.Format(CultureInfo.CurrentCulture, "Ошибка при удалении папки {0}", protocolsDescriptionsDirName), ex);
                    }
                }
                Directory.CreateDirectory(protocolsDescriptionsDirName);

                // Link-update prompts and alert dialogs are switched off so the batch is not
                // blocked waiting for the user; they are switched back on after saving.
                excelApp = new ApplicationClass { AskToUpdateLinks = false, DisplayAlerts = false };
                wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();

                // Adding a workbook with the base file as its template gives a new unsaved copy,
                // so the base file itself is not changed.
                var baseProtocolsWb = excelApp.Workbooks.Add(ProtocolsBaseFileFullPath);
                var protocols = baseProtocolsWb.Sheets;

                // Maps each description file's leading number to its full path, for lookup by the
                // number taken from a protocol title.
                var descriptionFiles = GetProtocolsDescriptionsFiles();

                // Holds the next page number to print for each protocol title, carried across
                // every sheet with that title.
                var protocolPageLastNumbers = new Dictionary<string, int>();
                // Holds protects that already have a sheet, so a later base sheet with the same
                // title does not pick them up again.
                var performedProtects = new List<CZGProtect>();
                // Holds titles whose description was already copied and counted, so that work is
                // done once per title.
                var performedProtocols = new List<string>();
                
                {
                    // индекс первого листа защиты в базе протоколов
                    int protocolSheetIndex = 5;

                    // переменные для progressBar
                    int i = 0, maxDivider = protocols.Count;

                    #region обработка листов Excel. удаляем те, что не нужны
                    // The live Count is read on each pass because deletions shrink the collection
                    // and copies grow it. A deleted sheet does not advance the index, since the
                    // next sheet moves into its place.
                    while (protocolSheetIndex <= protocols.Count)
                    {
                        // Sheets is 1-based, so index 5 is the fifth sheet.
                        var protocol = (Worksheet)protocols[protocolSheetIndex];

                        var protocolTitle = GetProtocolTitleFrom(protocol);

                        // выбираем защиты с таким типом протокола, которые еще не выполнялись
                        var testProtocolProcol = czgConfig.ProtectList.GetProtectsByTestProtocol(protocolTitle)
                            .Where(item => !performedProtects.Contains(item)).ToArray();

                        // если есть защиты с таким типом протокола
                        if (testProtocolProcol.Any())
                        {
                            // первая защита с таким типом протокола
                            var firstTestProtocolProect = testProtocolProcol.First();

                            // если такой протокол еще не создавался, то создаются новые документы
                            // документов может быть много, поскольку каждая опорная группа имеет свою html-страницу описания
                            // например, для ДФЗ: п.12.1, 12.1.03, 12.1.05
                            if (false == performedProtocols.Contains(protocolTitle))
                            {
                                // новая нумерация страниц для нового протокола
                                protocolPageLastNumbers[protocolTitle] = 1;

                                // генерируем описание
                                var descriptionFileName = GenerateProtocolDescriptionFile(
                                    protocolsDescriptionsDirName, protocolTitle, descriptionFiles);

                                //  считаем количество страниц описания
                                if (false == string.IsNullOrEmpty(descriptionFileName))
                                {
                                    // Word's Open takes every argument by ref as object.
                                    // Missing.Value leaves an argument at Word's default.
                                    object temp = descriptionFileName;

                                    object defaultValue = Missing.Value;

                                    // открываем файл
                                    object readOnly = true;
                                    // This false is passed as AddToRecentFiles in Open and as
                                    // SaveChanges in Close.
                                    object ignoreRO = false;
                                    // Worked numbers: a description of 3 pages moves the title's
                                    // counter from 1 to 4, so its first Excel sheet starts
                                    // numbering at page 4.
                                    var wDoc = wordApp.Documents.Open(ref temp, ref defaultValue, ref readOnly, ref ignoreRO, ref defaultValue, ref defaultValue, ref defaultValue, ref defaultValue, ref defaultValue, ref defaultValue, ref defaultValue, ref defaultValue, ref defaultValue, ref defaultValue, ref defaultValue, ref defaultValue);

                                    // вычисляем количество страниц
                                    protocolPageLastNumbers[protocolTitle] += wDoc.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticPages, ref defaultValue);

                                    // закрываем статью Word
                                    wDoc.Close(ref ignoreRO, ref defaultValue, ref defaultValue);
                                }

                                // The title is recorded even when no description file matched; in
                                // that case numbering starts at 1.
                                performedProtocols.Add(protocolTitle);
                            }

                            // The first matching protect decides for the whole batch. With its own
                            // protocol, each protect gets a renamed sheet and is marked done, so a
                            // later base sheet with this title is deleted. Otherwise only page
                            // numbering is set and nothing is marked, so later sheets with the
                            // same title are kept and continue the numbering.
                            if (firstTestProtocolProect.LibProtect.HasOwnProtocol)
                            {
                                // последний лист с таким типом протокола
                                var lastTestProtocolProect = testProtocolProcol.Last();
                                // Copies are inserted before the template, and the template itself
                                // serves the last protect. For protects A, B and C at index 5, A's
                                // copy ends at 5, B's at 6, and the original sheet renamed to C at
                                // 7, with the index left at 8.
                                foreach (var proect in testProtocolProcol)
                                {
                                    // "&P" in the footer prints Excel's page number. Each sheet
                                    // starts at the counter and then adds its own printed page
                                    // count: a sheet starting at 4 that prints 2 pages leaves 6
                                    // for the next one.
                                    performedProtects.Add(proect);

                                    // протокол текущей защиты
                                    Worksheet currentSheet = protocol;

                                    // лист не последний -> копируем
                                    if (proect != lastTestProtocolProect)
                                    {
                                        // копируем протокол
                                        protocol.Copy(protocol, Missing.Value);
                                        // изменяем текущуй лист на скопированный
                                        currentSheet = (Worksheet)protocol.Previous;
                                    }

                                    // переименовываем лист
                                    currentSheet.Name = proect.Name;

                                    // устанавливаем нижний штамп
                                    currentSheet.PageSetup.RightFooter = "&P";

                                    // первый номер листа
                                    currentSheet.PageSetup.FirstPageNumber = protocolPageLastNumbers[protocolTitle];

                                    // вычисляем кол-во страниц в протоколе
                                    // последний номер является первым для следующего листа
                                    protocolPageLastNumbers[protocolTitle] += ExcelHelper.GetPrintingPagesCount(currentSheet);  

                                    // следующий лист
                                    ++protocolSheetIndex;
                                }
                            }
                            else
                            {
                                // устанавливаем нижний штамп
                                protocol.PageSetup.RightFooter = "&P";

                                // первый номер листа
                                protocol.PageSetup.FirstPageNumber = protocolPageLastNumbers[protocolTitle];

                                // вычисляем кол-во страниц в протоколе
                                // последний номер является первым для следующего листа
                                protocolPageLastNumbers[protocolTitle] += ExcelHelper.GetPrintingPagesCount(protocol); 

                                // следующий лист
                                ++protocolSheetIndex;
                            }
                        }
                        else
                        {
                            // защит нет или их протоколы уже выполнены, а значит - лист нам не нужен 
                            protocol.Delete();
                        }

                        // обновляем ProgressBar
                        OnProgressChanged(++i * 100 / maxDivider);
                    }
                    #endregion
                }

                // устанавливаем выделенный лист на первый существующий
                ((Worksheet)protocols[1]).Select(Missing.Value);

                // сохраняем протокол
                try
                {
                    // The loop reports progress against the sheet count taken before any changes;
                    // for example, 10 base sheets give 6 passes and a report of 60. The closing
                    // 100 is sent only after this save succeeds. Selecting sheet 1 just before
                    // saving makes the workbook open on its first sheet.
                    baseProtocolsWb.SaveAs(savePath + Path.DirectorySeparatorChar + GetProtocolFileName(czgConfig) + ".xls",
                        Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                        XlSaveAsAccessMode.xlNoChange,
                        Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                }
                catch (Exception ex)
                {
                    throw new CzgServiceException("Ошибка сохранения файла протокола.", ex);
                }

                // восстанавливаем параметры
                excelApp.AskToUpdateLinks = true;
                // Restoring the prompts and showing Excel hands the saved workbook to the user;
                // Excel is deliberately not quit on this path.
                excelApp.DisplayAlerts = true;
                excelApp.Visible = true;

                // обновляем ProgressBar
                OnProgressChanged( 100);
            }
            catch
            {
                // On any failure, including the CzgServiceException wrappers, the hidden Excel
                // instance is closed and the original exception is rethrown unchanged.
                if (null != excelApp)
                {
                    excelApp.Quit();
                }
                throw;
            }
            finally
            {
                if (null != wordApp)
                {
                    // Word only opened descriptions read-only, so it is quit without saving; the
                    // two remaining Quit arguments are left at their defaults.
                    object saveChanges = false;
                    object temp = Type.Missing;
                    wordApp.Quit(ref saveChanges, ref temp, ref temp);
                }
            }
        }

        /// <summary>
        /// Reports whether the top level of directoryPath already holds the protocol workbook named
        /// for this configuration or a descriptions folder, that is, the outputs Run would replace.
        /// </summary>
        public bool DirectoryContainsProtectsTestProtocolFiles( string directoryPath, CZGConfig czgConfig)
        {
            #region argument checks

            if (null == directoryPath)
            {
                throw new ArgumentNullException( "directoryPath");
            }

            if (false == Directory.Exists(directoryPath))
            {
                throw new DirectoryNotFoundException();
            }

            #endregion argument checks

            var directory = new DirectoryInfo(directoryPath);

            // Either one is enough to return true; subfolders are not searched.
            return (
                       directory.GetFiles(GetProtocolFileName(czgConfig) + ".xls", SearchOption.TopDirectoryOnly).Any()
                   || directory.GetDirectories(ProtocolsDescriptionsDirectoryName, SearchOption.TopDirectoryOnly).Any()
                   );
        }

        private const string ProtocolsBaseFile = @"ProtocolTemplate\База протоколов.xls";
        private static readonly string ProtocolsBaseFileFullPath = Path.Combine(System.Windows.Forms.Application.StartupPath, ProtocolsBaseFile);

        private const string ProtocolsDescriptionsDirectory = @"ProtocolTemplate\ProtocolsDespriptions";
        private static readonly string ProtocolsDescriptionsDirectoryFullPath = Path.Combine(System.Windows.Forms.Application.StartupPath, ProtocolsDescriptionsDirectory);

        /// <summary>
        /// A file whose name does not start with a digit is skipped. Two files with the same
        /// leading number make Dictionary.Add throw.
        /// </summary>
        private static IDictionary<string, string> GetProtocolsDescriptionsFiles()
        {
            var descriptionsFiles = new Dictionary<string, string>();

            string[] files = Directory.GetFiles(ProtocolsDescriptionsDirectoryFullPath);

            foreach (var file in files)
            {
                var fileName = Path.GetFileName(file);

                // For a name like "12.1.05.htm" the match is "12.1.05", because each dot must be
                // followed by digits to extend the number.
                var match = reg.Match(fileName);

                if (!match.Success)
                {
                    continue;
                }

                var docFilePrefix = match.Groups[docFilePrefixGroupName].Value;

                descriptionsFiles.Add(docFilePrefix, file);
            }

            return descriptionsFiles;
        }

        private const string ProtocolSheetPassword = "007";

        private const int FirstProtectSheetIndex = 5;

        /// <summary>
        /// Captures a run of digit groups separated by dots at the start of a string; the group
        /// name must equal docFilePrefixGroupName.
        /// </summary>
        private const string regex = @"^(?<docFilePrefix>\d+([.]\d+)*)";

        private static Regex reg = new Regex(
            regex,
            RegexOptions.Multiline
                | RegexOptions.IgnoreCase
                | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Captures the first hyphen-led number in a title, with at most one dotted part, so
        /// "-12.1.03" yields "12.1".
        /// </summary>
        private const string regex2 = @"[-](?<docFilePrefix>\d+([.]\d+)?)";

        private static Regex reg2 = new Regex(regex2,
                                              RegexOptions.Multiline
                                                  | RegexOptions.IgnoreCase
                                                  | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Gives an empty string when the title has no hyphen followed by digits; the caller then
        /// copies no description.
        /// </summary>
        private static string GetTestProtocolDescriptionFilePrefix(string testProtocolTitle)
        {
            var match = reg2.Match(testProtocolTitle);

            if (match.Success)
            {
                return match.Groups[docFilePrefixGroupName].Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Takes the non-space run that begins with "ЭКРА", matched case-insensitively.
        /// </summary>
        private const string regex3 = @"(?<protocolTitle>ЭКРА[\S]+)";
        private static Regex reg3 = new Regex(
            regex3,
            RegexOptions.Multiline
                | RegexOptions.IgnoreCase
                | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// The protocol title lives in the sheet's right page header; a header without that text
        /// gives an empty title.
        /// </summary>
        private static string GetProtocolTitleFrom(Worksheet protocolSheet)
        {
            var match = reg3.Match(protocolSheet.PageSetup.RightHeader);

            return match.Success ? match.Groups["protocolTitle"].Value : string.Empty;
        }

        /// <summary>
        /// File.Copy without overwrite fails on an existing target, so any old copy is deleted
        /// first.
        /// </summary>
        private static void GenerateProtocolDescriptionFile(string dstFileName, string descriptionFilePath)
        {
            if (File.Exists(dstFileName))
            {
                File.Delete(dstFileName);
            }

            File.Copy(descriptionFilePath, dstFileName);            
        }
        /// <summary>
        /// Returns the path of the copied description, or an empty string when the title has no
        /// number or no file has that leading number.
        /// </summary>
        private static string GenerateProtocolDescriptionFile(string dstPath, string testProtocolTitle, IDictionary<string, string> protocolsDescriptionsFiles)
        {
            var descriptionFilePrefix = GetTestProtocolDescriptionFilePrefix(testProtocolTitle);

            if (!string.IsNullOrEmpty(descriptionFilePrefix) && protocolsDescriptionsFiles.ContainsKey(descriptionFilePrefix))
            {
                var descriptionFilePath = protocolsDescriptionsFiles[descriptionFilePrefix];

                // The copy keeps the source file's name inside the output descriptions folder.
                var dstFileName = Path.Combine(dstPath, Path.GetFileName(descriptionFilePath));

                GenerateProtocolDescriptionFile( dstFileName, descriptionFilePath);

                // dstFileName - путь сохранения Html-страницы описания защиты
                return dstFileName;

            }

            return string.Empty;
        }

        private static string GetProtocolFileName(CzgConfigBase config)
        {
            // Formats the name with the current culture; both Run and
            // DirectoryContainsProtectsTestProtocolFiles rely on it to name the same workbook.
            return string.Format( CultureInfo.CurrentCulture, "{0} №{1}", config.Client.Name, config.Client.Num );
        }

        private const string ProtocolsDescriptionsDirectoryName = "Тексты протоколов";
        private const string docFilePrefixGroupName = "docFilePrefix";

        private void OnProgressChanged(int progress)
        {
            // The handler list is copied to a local first, so an unsubscribe between the null
            // check and the call cannot leave it null.
            var handlers = ProgressChanged;
            if (null != handlers)
            {
                // The progress value goes out as a percentage with no user state.
                handlers.Invoke(this, new ProgressChangedEventArgs(progress, null));
            }            
        }

        public event ProgressChangedEventHandler ProgressChanged;

    }
}
