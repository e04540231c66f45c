/*
 * Drains union tasks from the blocking collection on one background task. Each task with more than
 * one COMTRADE path is loaded, merged with the pattern's channel prefixes, output encoding and
 * frequency option, and written to the pattern's result folder. The file name is built from
 * trigger time, time offset and pattern name. A text report beside the result lists each device
 * and whether its folder supplied a file. Any exception is logged along with that report, and the
 * loop goes on. The loop ends when the collection is completed or the token is cancelled.
 */
using AutoUnionOscilCore.Model;
using Comtrade;
using Shared;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AutoUnionOscilCore.Services
{
    internal class UniteOscilsTaskConsumer
    {
        internal Task RunAsync(BlockingCollection<UniteOscillsTask> blockingCollection, CancellationToken cancellationToken)
        {
            if (blockingCollection == null)
            {
                throw new ArgumentNullException("blockingCollection");
            }

            var task = new Task(() => {
                // GetConsumingEnumerable blocks until an item arrives and throws
                // OperationCanceledException when the token is cancelled, which ends the task as
                // cancelled.
                foreach (var item in blockingCollection.GetConsumingEnumerable(cancellationToken))
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    // A task with zero or one path has nothing to merge and is skipped without a
                    // log entry.
                    if (item.ComtradePaths.Count() > 1)
                    {
                        var paths = item.ComtradePaths.ToList();

                        try
                        {
                            var encoding = Helper.GetEncoding(SupportedEncodings.Windows1251);
                            // Input files are always read as Windows-1251; the pattern's
                            // OutputEncoding applies only to the merged result.
                            var comtrades = ComtradeOperations.LoadOscills(paths, encoding, true, false); 
                            var uniteComtrade = ComtradeOperations.UniteComtrades(comtrades, item.ChannelPrefixes.ToList(), Helper.GetEncoding(item.Pattern.OutputEncoding), item.Pattern.UseMinFrequency);
                            uniteComtrade.Encoding = Helper.GetEncoding(item.Pattern.OutputEncoding) ?? new System.Text.ASCIIEncoding();
                            // Example: trigger time T, offset 10 and pattern P give "T,10,P"
                            // before the name is cleaned.
                            var pathUnionFile = item.TriggerTime + "," + item.TimeOffset + "," + item.Pattern.Name;

                            // Dots and colons in the joined text become commas, so the
                            // ChangeExtension calls below do not treat part of the time as an
                            // extension.
                            pathUnionFile = CorrectFileName(pathUnionFile);
                            var resultFileNamePath = Path.Combine(item.Pattern.ResultOscillogramFolder, pathUnionFile);

                            // If name.cfg or name.cff already exists, the loop tries name(1),
                            // name(2) and so on until neither file exists; each suffix is added to
                            // the base name, not to the previous attempt.
                            var i = 0;
                            while (File.Exists(Path.ChangeExtension(resultFileNamePath, FileConstants.CfgFileExtension)) ||
                                   File.Exists(Path.ChangeExtension(resultFileNamePath, FileConstants.CffFileExtension)))
                            {
                                resultFileNamePath = Path.Combine(item.Pattern.ResultOscillogramFolder, pathUnionFile + string.Format("({0})", i=i + 1));
                            }

                            // CfgDat writes a configuration and data file pair; any other format
                            // writes a single CFF file.
                            if (item.Pattern.SaveFormatUnionOscill == ComtradeFile.CfgDat)
                            {
                                uniteComtrade.SaveFiles(Path.ChangeExtension(resultFileNamePath, FileConstants.CfgFileExtension), false, false);
                            }
                            else
                            {
                                uniteComtrade.SaveCffFile(resultFileNamePath, false, false);
                            }
                            // The report goes to a .txt file with the same base name;
                            // AppendAllLines creates it or appends to it.
                            File.AppendAllLines(Path.ChangeExtension(resultFileNamePath, FileConstants.TxtFileExtension), GetInfo(paths,item.Pattern,true));
                        }
                        catch (Exception exception)
                        { 
                            // paths is built before the try, so the failure report can still list
                            // the inputs.
                            item.Logger.WriteError("UniteOscillsTask", "Объединение осциллограмм", exception.Message);
                            item.Logger.WriteInfo(GetInfo(paths, item.Pattern,false));
                        }
                    }
                }
            }, cancellationToken, TaskCreationOptions.AttachedToParent);

            task.Start();

            return task;
        }

        /// <summary>
        /// Builds the report lines: the outcome with a matched/total count, the pattern name, the
        /// device count, and then one line per device. Example: 2 paths and 3 devices give "(2/3)".
        /// </summary>
        private IEnumerable<String> GetInfo(IEnumerable<String> paths, Pattern pattern,bool success)
        {
            if (paths == null)
            {
                throw new ArgumentNullException("paths");
            }

            if (pattern == null)
            {
                throw new ArgumentNullException("pattern");
            }

            var result = new List<String>()
            {
                String.Format("Результат объединения: {0} ({1}/{2})",success?"Успешно":"Неуспешно",paths.Count(),pattern.Devices.Count),
                "Наименование шаблона: " + pattern.Name,
                String.Format("Количество устройств в шаблоне = {0}",pattern.Devices.Count)
            };

            // A device counts as present when any input path contains its FolderPath as a
            // substring; device numbering starts at 0.
            result.AddRange(pattern.Devices.Select((d, i) => String.Format("Устройство {0}: \"{1}\" - {2}", i, d.Prefix, paths.Any(p => p.Contains(d.FolderPath))?"да":"нет")));

            return result; 
        }

        /// <summary>
        /// Null gives an empty string. Line breaks are removed, then every invalid path character
        /// and '/', '.', ':' becomes a comma; for example "12:30.5" becomes "12,30,5".
        /// </summary>
        private static string CorrectFileName(string fileName)
        {
            if (fileName == null) return string.Empty;

            fileName = fileName.RemoveCRLF();

            var   invalidChars = Path.GetInvalidPathChars().ToList();
            invalidChars.AddRange(new []{'/', '.', ':' });

            foreach (char c in invalidChars)
            {
                fileName = fileName.Replace(c, ',');
            }
            return fileName;
        }
    }
}
