/*
 * Gathers diagnostic material for a bug report into a private temporary folder, packs the chosen
 * parts into a zip and opens a mail draft. The constructor fills that folder with truncated copies
 * of the application's log files, the project files and a system information dump. Send then adds
 * a screenshot, calls CompileAttachmentFile to prune and zip the folder, shows the zip in Explorer
 * and starts the mail client. The temporary folder is the state these calls share, and it stays on
 * disk until Cleanup removes it, so Cleanup belongs after Send or CompileAttachmentFile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Melrevio.CZGLib;

namespace Melrevio.CzgServices.Reports
{
    public class BugReport
    {
        /// <summary>
        /// CompileAttachmentFile reads only the four Attach* bits, so the later members change
        /// nothing in its filtering.
        /// </summary>
        [Flags]
        public enum BugReportFlags
        {
            AttachNone          = 0x00,
            AttachLog           = 0x01,
            AttachSystemInfo    = 0x02,
            AttachScreenShot    = 0x04,
            AttachProjectFile   = 0x08,
            // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free bits.
            Log = 0x10,
            None = 0,
            Project = 0x20,
            Screenshot = 0x40,
            SysInfo = 0x80
        }

        /// <summary>
        /// Byte limit for each copied log; a longer log keeps only its last 1,000,000 bytes, after
        /// a header.
        /// </summary>
        private const int MaxSentLogFileLength = 1000000;
        private const string ScreenShotFileName = "Screenshot.png";
        private const string SysInfoFileName = "SysInfo.txt";

        /// <summary>
        /// Random folder under the user temp path; it holds every file that can end up in the zip
        /// and is deleted by Cleanup.
        /// </summary>
        private readonly string _tempFolder;
        private readonly List<string> _sentLogFiles;
        private readonly string _projectFilePath;
        private readonly string _sysInfoFilePath;

        public string Author { get; set; }
        public string Email { get; set; }
        public string Desc { get; set; }
        public string Type
        { 
            get; 
            set; 
        }
        public List<string> Types { get; set; }
        public bool SendProject { get; set; }
        public bool SendLog { get; set; }
        public bool SendScreenshot { get; set; }
        public bool SendSysInfo { get; set; }
        public string CommonPath { get; set; }

        public BugReport(List<string> projectPaths, string appDirectory)
        {
            // Создать временную папку
            _tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // If a folder of that random name exists anyway, its content is removed so stale files
            // cannot enter the report.
            if (Directory.Exists(_tempFolder))
                Directory.Delete(_tempFolder, true);
            Directory.CreateDirectory(_tempFolder);

            // Скопировать туда все файлы логов из каталога приложения
            _sentLogFiles = new List<string>();
            string[] logExtensions = new[] { ".log", Features.TxtFileExtension };
            // The extension match ignores case through ToLower, and only the top level of
            // appDirectory is scanned. Each copy is truncated at once, so no log in the folder is
            // longer than the limit plus the header.
            foreach (var srcLogPath in Directory.GetFiles(appDirectory, "*.*")
                .Where(f => logExtensions.Contains(Path.GetExtension(f).ToLower()))
                .ToArray())
            {
                var fileName = Path.GetFileName(srcLogPath);
                if (fileName == null)
                    continue;
                var destLogPath = Path.Combine(_tempFolder, fileName);
                _sentLogFiles.Add(destLogPath);
                File.Copy(srcLogPath, destLogPath);
                TruncateLogFileForSend(destLogPath);
            }

            if (projectPaths.Any())
            {
                foreach (var projectPath in projectPaths.ToList())
                {
                    var projectFileName = Path.GetFileName(projectPath);
                    if (projectFileName == null)
                        continue;
                    if (File.Exists(projectPath))
                    {
                        // Each existing project path is copied into the folder, and the field
                        // keeps the path of the last one copied; a later file with the same name
                        // overwrites an earlier copy.
                        _projectFilePath = Path.Combine(_tempFolder, projectFileName);
                        File.Copy(projectPath, _projectFilePath, true);
                    }
                }
            }

            _sysInfoFilePath = Path.Combine(_tempFolder, SysInfoFileName);
            // System information is written as Windows-1251 text, replacing any earlier file of
            // that name.
            using (StreamWriter sw = new StreamWriter(_sysInfoFilePath, false, Encoding.GetEncoding("Windows-1251")))
            {
                sw.Write(GetSysInfo());
                sw.Close();
            }

            // All Send* switches start on, and the report type starts as the first entry of Types.
            SendLog = true;
            SendProject = true;
            SendScreenshot = true;
            SendSysInfo = true;

            Types = new List<string> { Properties.Resources.BugReport_BugReport_Ошибка, Properties.Resources.BugReport_BugReport_Улучшение };
            Type = Properties.Resources.BugReport_BugReport_Ошибка;
        }

        /// <summary>
        /// Captures only the primary screen, at its full bounds, into Screenshot.png in the temp
        /// folder; a second call overwrites the earlier capture.
        /// </summary>
        private void TakeScreenshot()
        {
            // Сделать скриншот экрана и сохранить его с именем Screenshot.png
            string screenshotPath = Path.Combine(_tempFolder, ScreenShotFileName);
            int width = Screen.PrimaryScreen.Bounds.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;
            using (Bitmap bmp = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(Point.Empty, Point.Empty, new Size(width, height));
                }
                bmp.Save(screenshotPath, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Builds the text for SysInfo.txt. It reads the standard output of system32\systeminfo.exe
        /// under %systemroot% to the end in code page 866, then adds a blank line and every
        /// environment variable as name=value, sorted by name. Without systemroot only the variable
        /// list is produced; if the executable is missing, an error box is shown and the list still
        /// follows.
        /// </summary>
        private static string GetSysInfo()
        {
            StringBuilder res = new StringBuilder();
            string systemDirecory = Environment.GetEnvironmentVariable("systemroot");
            if (systemDirecory != null)
            {
                var systeminfoExe = Path.Combine(systemDirecory, "system32\\systeminfo.exe");
                if (File.Exists(systeminfoExe))
                {
                    ProcessStartInfo info = new ProcessStartInfo
                    {
                        FileName = systeminfoExe,
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        StandardOutputEncoding = Encoding.GetEncoding("cp866"),
                        RedirectStandardOutput = true
                    };

                    var process = Process.Start(info);
                    var outputReader = process.StandardOutput;
                    // ReadToEnd blocks until the process closes its output, so the constructor
                    // waits for systeminfo to finish.
                    res.Append(outputReader.ReadToEnd());
                }
                else
                    MessageBox.Show(String.Format(Properties.Resources.BugReport_FileNotFound, systeminfoExe), Properties.Resources.BugReport_BugReport_Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            res.AppendLine();
            res.AppendLine("Env vars:");
            foreach (var env in Environment.GetEnvironmentVariables().Keys.Cast<string>().OrderBy(env => env))
                res.AppendLine(env + "=" + Environment.GetEnvironmentVariable(env));

            return res.ToString();
        }

        /// <summary>
        /// The screenshot is taken here and not in the constructor, so it shows the screen at the
        /// moment of sending. Any failure while opening Explorer or the mail client is swallowed.
        /// If the zip fails, the path is empty and only the mail draft opens.
        /// </summary>
        public void Send(BugReportFlags flag)
        {
            TakeScreenshot();

            // The subject joins the current Type, fixed text and the file name of the running
            // executable, taken from the first command line argument.
            string subject = Type
                             + ": BRADENEX-SP bug report (" + Path.GetFileName(Environment.GetCommandLineArgs()[0]) + ")";

            string attachFile = CompileAttachmentFile(flag);
	        try
	        {
                if (File.Exists(attachFile))
                {
                    MessageBox.Show(Properties.Resources.BugReport_Send_AttachFile, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Process.Start(new ProcessStartInfo("explorer.exe", " /select, " + attachFile));
                }
		        // Desc is put into the body as it is. The mail link carries no attachment, so the
		        // user is pointed to the zip through the message box and Explorer.
		        Process.Start(String.Format("MailTo:bugreports@vendor.example?subject={0}&body={1}", subject, Desc));
	        }
	        catch (Exception)
	        { }
        }

        /// <summary>
        /// Returns the path of a zip in the user's documents folder, named from the current local
        /// time down to the second. It returns an empty string when nothing is left to pack or when
        /// any step throws.
        /// </summary>
        public string CompileAttachmentFile(BugReportFlags flag)
        {
            try
            {
                // When CommonPath contains the ARM marker and AttachLog is set, two named ARM logs
                // and every file of the gate log folder are copied in too. The gate folder is
                // found by cutting CommonPath at the marker and appending the gate log subfolder,
                // so for D:\apps\<marker>\bin the prefix D:\apps\ is kept. A missing file throws
                // and ends in the empty-string result.
                if ((CommonPath != null) && CommonPath.Contains("Melrevio.ARM") && flag.HasFlag(BugReportFlags.AttachLog))
                {
                    //Отсылка логов ARM на монтажке
                    var pathForTeminal = Path.Combine(CommonPath.Remove(CommonPath.IndexOf("Melrevio.ARM", StringComparison.Ordinal)), "Melrevio.Gate\\log");
                    File.Copy(Path.Combine(CommonPath, "DebugARM.log"), Path.Combine(_tempFolder, "DebugARM.log"));
                    File.Copy(Path.Combine(CommonPath, "arm.log"), Path.Combine(_tempFolder, "arm.log"));
                    var gateLogs = Directory.GetFiles(pathForTeminal);
                    foreach (var gateLog in gateLogs)
                        File.Copy(gateLog, Path.Combine(_tempFolder, Path.GetFileName(gateLog)), true);
                }

                string resultFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + Features.ZipFileExtension);

                // Picks the files to drop: the screenshot without AttachScreenShot, SysInfo.txt
                // without AttachSystemInfo, and files with the archive or project extensions
                // without AttachProjectFile. Log files never match, so they stay whatever the
                // flag. The deletion is permanent, so a later call with more flags cannot bring
                // these files back.
                IEnumerable<string> files = Directory.GetFiles(_tempFolder).Where(s =>
                {
                    string fileName = Path.GetFileName(s);
                    return ((flag & BugReportFlags.AttachScreenShot) == 0 && fileName == ScreenShotFileName) ||
                    ((flag & BugReportFlags.AttachSystemInfo) == 0 && fileName == SysInfoFileName) ||
                    ((flag & BugReportFlags.AttachProjectFile) == 0 &&
                     (Path.GetExtension(s).ToLower() == Features.ArhFileExtension ||
                      Path.GetExtension(s).ToLower() == Features.CzgFileExtension));
                });

                foreach (var file in files)
                    File.Delete(file);

                // The folder is read again after deletion; an empty folder gives no zip and an
                // empty result.
                files = Directory.GetFiles(_tempFolder);
                if (files.Count() > 0)
                {
                    using (var zipFile = new Ionic.Zip.ZipFile(resultFile, new UTF8Encoding()))
                    {
                        // UpdateDirectory adds the folder's contents to the archive, using the
                        // UTF-8 encoding passed above.
                        zipFile.UpdateDirectory(_tempFolder);
                        zipFile.Save();
                    }
                }
                else
                    resultFile = string.Empty;
                return resultFile;
            }
            catch
            {
                return string.Empty;
            }

        }
        /// <summary>
        /// Removes the temporary folder with everything in it; after this, Send and
        /// CompileAttachmentFile have no material to work with.
        /// </summary>
        public void Cleanup()
        {
            Directory.Delete(_tempFolder, true);
        }

        /// <summary>
        /// Keeps only the final bytes of an oversized log. For example, a 1,500,000-byte file is
        /// read from offset 500,000 and then recreated as the formatted header, in the system
        /// default encoding, followed by those 1,000,000 bytes. Files at or under the limit are
        /// left as they are.
        /// </summary>
        private static void TruncateLogFileForSend(string logFilePath)
        {
            FileInfo fi = new FileInfo(logFilePath);
            if (fi.Length <= MaxSentLogFileLength)
                return;

            byte[] buf = new byte[MaxSentLogFileLength];
            using (FileStream fs = new FileStream(logFilePath, FileMode.Open))
            {
                // Перейти на отстоящее от конца файла n байт и прочитать n байт
                fs.Seek(-MaxSentLogFileLength, SeekOrigin.End);
                fs.Read(buf, 0, MaxSentLogFileLength);
            }
            using (FileStream fs = new FileStream(logFilePath, FileMode.Create))
            {
                string truncateHeader = String.Format(Properties.Resources.BugReport_FileTruncated, MaxSentLogFileLength);
                byte[] truncateHeaderBytes = Encoding.Default.GetBytes(truncateHeader);
                fs.Write(truncateHeaderBytes, 0, truncateHeaderBytes.Length);
                fs.Write(buf, 0, buf.Length);
            }
        }
    }
}
