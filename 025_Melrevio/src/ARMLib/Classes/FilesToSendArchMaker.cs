/*
 * Builds an archive of terminal files after every terminal in the list reports that its mail files
 * are complete. Start creates one DownloadFileMailMaker per terminal, in the same order as
 * TerminalList, and subscribes to each terminal's completion event. When the last terminal
 * reports, each terminal is asked to read memory block 144, and the replies arrive through the
 * ISubscriber methods, which save the read text as a diagnostics file. When no maker is still
 * downloading or waiting, ArchFiles runs on a new thread, zips the directories, deletes the
 * temporary mail directories and clears InProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;

using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib;
using Melrevio.Common;
using Melrevio.ARMLib.Terminals.TerminalE3;
using NLog;

using Ionic.Zip;


namespace Melrevio.ARMLib.Classes
{
    public class FilesToSendArchMaker : ISubscriber
    {
        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

        /// <summary>
        /// Set by Start and cleared when ArchFiles finishes, or when DisconnectTerminal leaves no
        /// terminals to archive.
        /// </summary>
        public bool InProcess { set; get; }

        public List<Terminal> TerminalList { set; get; }
        /// <summary>
        /// Kept index-aligned with TerminalList, because the client id passed to the memory reader
        /// indexes both lists.
        /// </summary>
        public List<DownloadFileMailMaker> DownloadFileMailMakerList;
        /// <summary>
        /// Set when the archive thread is launched and reset only by Start, so the completion and
        /// disconnect paths do not launch it a second time.
        /// </summary>
        bool ArchFilesProccess;

        public FilesToSendArchMaker()
        {
            InProcess = false;
            DownloadFileMailMakerList = new List<DownloadFileMailMaker>();

        }

        /// <summary>
        /// With no terminals this returns without setting InProcess. Otherwise the maker list is
        /// rebuilt and each terminal's wait object is re-initialised, so each run starts from a
        /// clean state.
        /// </summary>
        public void Start()
        {
            if (TerminalList == null || TerminalList.Count == 0)
                return;
            
            InProcess = true;
            ArchFilesProccess = false;
            DownloadFileMailMakerList.Clear();
            TerminalList.ForEach(t => DownloadFileMailMakerList.Add(new DownloadFileMailMaker(t, false)));

            foreach (Terminal Term in TerminalList)
            {
                Term.MailCompleteFilesHandler += MailCompleteFilesHandler;
                Term.MailMakerWaitObject.ReInit();
            }
        }

        private void ArchFiles()
        {
            try
            {
                try
                {

                    // The name is the terminal's ToString when there is one terminal, otherwise
                    // "arch_to_send", followed by a timestamp in the pattern _yyyy-MM-dd--HH-mm-ss
                    // and the zip extension. The file is placed in the first terminal's mail
                    // directory.
                    string filename = Common.Common.RemoveInvalidPathChars(TerminalList.FirstOrDefault().FullTerminalMailDir + Common.Common.RemoveInvalidFileNameChars((TerminalList.Count == 1 ? TerminalList.FirstOrDefault().ToString() : "arch_to_send") + DateTime.Now.ToString("_yyyy-MM-dd--HH-mm-ss") + Features.ZipFileExtension));
                    var dirsToBeArchived = new List<string>() { Path.Combine(Common.Common.GetCommonPath(), BaseTerminal.TerminalFilesDir.ToString()) };
                    // With WithOfflineTerms set, the whole common terminal files directory is
                    // archived instead of each listed terminal's own directory.
                    Common.Common.ArchiveDirectoryWithTempCopy(WithOfflineTerms ? dirsToBeArchived
                                                                                 : TerminalList.Select(term => term.FullTerminalDir).ToList(),
                                                                filename, true, true, ArchProgressHandler);

                    // Removing the temporary mail directories also removes the diagnostics files
                    // written by Handle. Failures are only logged, so one locked directory does
                    // not stop the others from being deleted.
                    foreach (var dirName in TerminalList.Select(term => term.FullTerminalTempMailDir))
                    {
                        try
                        {
                            if (Directory.Exists(dirName))
                                Directory.Delete(dirName, true);
                        }
                        catch (Exception ex)
                        {
                            _log.Info(ex.Message);
                        }
                    }
                }
                catch (Exception e)
                {
                    _log.Info(e.Message);
                }
            }
            finally
            {
                // Runs even when archiving throws, so InProcess cannot stay stuck at true.
                InProcess = false;
            }
        }

        public event EventHandler<SaveProgressEventArgs> ArchProgressHandler = null;

        public bool WithOfflineTerms = false;
        void MailCompleteFilesHandler(object sender, EventArgs e)
        {
            Terminal terminal = (Terminal)sender;
            if (terminal == null)
                return;

            // Unsubscribing makes each terminal count only once toward completion.
            terminal.MailCompleteFilesHandler -= MailCompleteFilesHandler;
            terminal.MailMakerWaitObject.InProcess = false;
            if (DownloadFileMailMakerList.Any(loader => loader.Term == terminal))
                DownloadFileMailMakerList.Find(loader => loader.Term == terminal).IsDownload = true;
            // Continues only when this is the last terminal still marked in process.
            if (TerminalList.Any(term => term.MailMakerWaitObject.InProcess)) 
                return;

            TerminalList.ForEach(t => RequestReadingDiagnostic(t));

            // If no terminal has block 144, no maker is waiting, so archiving starts here at once;
            // otherwise Handle or HandleError starts it after the last reply.
            if (!ArchFilesProccess && !DownloadFileMailMakerList.Any(loader => loader.IsWaitReadBuffer)) 
            {
                StartArchFiles();
            }
        }

        /// <summary>
        /// A terminal that has not finished downloading is dropped from both lists, while a
        /// finished one stays and is archived. If every remaining terminal is finished, archiving
        /// starts; if none remain, the run simply ends.
        /// </summary>
        public void DisconnectTerminal(Terminal terminal)
        {
            terminal.MailCompleteFilesHandler -= MailCompleteFilesHandler;
            terminal.MailMakerWaitObject.InProcess = false;
            if (ArchFilesProccess)
                return;
            if (DownloadFileMailMakerList.Any(loader => loader.Term == terminal) && !DownloadFileMailMakerList.Find(loader => loader.Term == terminal).IsDownload)
            {
                DownloadFileMailMakerList.Remove(DownloadFileMailMakerList.Find(loader => loader.Term == terminal));
                TerminalList.Remove(terminal);
            }
            if (!TerminalList.Any(term => !DownloadFileMailMakerList.Find(loader => loader.Term == term).IsDownload))
            {
                if(TerminalList.Count > 0)
                {
                    StartArchFiles();
                }
                else InProcess = false;
            }
        }

        LZGMemoryBlock m_lzgMemoryBlockRTTarget;

        private void RequestReadingDiagnostic(Terminal terminal)
        {
            m_lzgMemoryBlockRTTarget = terminal.MemMapManager[144];
            if (m_lzgMemoryBlockRTTarget != null)
            {
                // The client id is the index of this terminal's maker, which Handle later uses to
                // index both lists.
                terminal.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockRTTarget.Address, 1, 0, null), this, DownloadFileMailMakerList.FindLastIndex(t => t.Term == terminal));
                //терминал заполняет буфер диагностикой и записывает ее размер
                //после этого нужно считать этот размер и скопировать указанное количество байт в промежуточный буфер, чтобы потом записать в файл
                DownloadFileMailMakerList.Find(t => t.Term == terminal).IsWaitReadBuffer = true;
            }
        }

        private void StartArchFiles()
        {
            ArchFilesProccess = true;
            Common.Common.ZipThread = new Thread(ArchFiles) { CurrentUICulture = Thread.CurrentThread.CurrentUICulture };
            Common.Common.ZipThread.Start();
        }

        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // A value of -1 marks that the size has not been read yet, so this reply is the
            // one-unit size read.
            if (DownloadFileMailMakerList[clientid].RTTargetBufferSize == -1)
            {
                var tmp = new byte[2];
                // Bytes 4 and 5 of the reply hold the size, decoded in machine byte order. For
                // example, bytes 0x10 and 0x00 give 16, so 15 more units are read starting one
                // past the block address.
                data.CopyTo(4, tmp, 0, tmp.Length);
                var tmpArr = BitConverter.ToUInt16(tmp.ToArray(), 0);

                DownloadFileMailMakerList[clientid].RTTargetBufferSize = tmpArr;
                // A size of zero means there is no diagnostics text, so the terminal stops waiting
                // and its size is reset for the next run.
                if (tmpArr > 0)
                    TerminalList[clientid].MemoryReader.Add(new MemReaderInfo(TerminalList[clientid].MemMapManager[144].Address + 1, tmpArr - 1, 0, null), this, clientid);
                else
                { DownloadFileMailMakerList[clientid].IsWaitReadBuffer = false; 
                    DownloadFileMailMakerList[clientid].RTTargetBufferSize = -1; 
                }
            }
            else
            {
                // The first four bytes are dropped before the rest is decoded as ASCII text.
                data.RemoveRange(0, 4);

                System.Text.ASCIIEncoding converter = new System.Text.ASCIIEncoding();
                string text = converter.GetString(data.ToArray());
                string filename = Path.Combine(TerminalList[clientid].FullTerminalTempMailDir, Properties.Resources.FilesToSendArchMaker_Diagnostics + " " + DateTime.Now.ToString("yyyy-MM-dd--HH-mm-ss") + Features.TxtFileExtension);
                if (!Directory.Exists(TerminalList[clientid].FullTerminalTempMailDir))
                    Directory.CreateDirectory(TerminalList[clientid].FullTerminalTempMailDir);
                // Any file with the same name, down to the second, is replaced.
                if (File.Exists(filename))
                    File.Delete(filename);
                File.WriteAllText(filename, text);

                DownloadFileMailMakerList[clientid].IsWaitReadBuffer = false;
                DownloadFileMailMakerList[clientid].RTTargetBufferSize = -1;
            }
            // Archiving starts only when every maker is downloaded and none is still waiting for a
            // buffer.
            if (DownloadFileMailMakerList.Any(loader => !loader.IsDownload || loader.IsWaitReadBuffer)) 
                return;
            StartArchFiles();
        }

        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // A failed read counts as finished for this terminal, so archiving can still start; no
            // diagnostics file is written for it.
            DownloadFileMailMakerList[clientid].IsWaitReadBuffer = false;
            if (DownloadFileMailMakerList.Any(loader => !loader.IsDownload || loader.IsWaitReadBuffer)) 
                return;
            StartArchFiles();
        }
    }
}
