/*
 * Static helpers used across the application. They build the roaming app-data path and sanitize
 * file and path names. They delete folders and files, create temp folders, and zip a folder
 * through a temp file after a free-space check. They also load WPF pack-URI images, start threads
 * and tasks that carry the caller's culture, open Explorer, parse doubles with either decimal
 * separator, and split bytes into 4-bit groups. DeleteFile and DeleteRecursiveFolder catch
 * exceptions and show them in a message instead of throwing. MoveTempFileWithCheckFreeSpace and
 * CreateZipArchiveFromPath let their exceptions reach the caller.
 */
using Melrevio.CZGLib;
using Melrevio.CZGLib.ETAL;
using HFTProtocols;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Zip;
using Telerik.Windows.Zip.Extensions;

namespace Arm4.Model
{
    class Utility
    {
        #region static fields

        /// <summary>
        /// Read once, when the class is first used, so later changes to the UI culture do not
        /// affect it.
        /// </summary>
        private static readonly string Separator = System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
        public static string RoamingFolder { get; set; } = "GRIDVOLT";

        #endregion

        #region Attributes

        public static string AppName => Assembly.GetExecutingAssembly().GetName().Name;

        public static string AppFolder { get; set; }

        #endregion

        /// <summary>
        /// On the first call with no AppFolder set, this sets AppFolder to the assembly name. The
        /// result is the roaming AppData folder, then RoamingFolder, then AppFolder. The directory
        /// is not created here.
        /// </summary>
        public static string GetAppDataPath()
        {
            var localApp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (string.IsNullOrEmpty(AppFolder))
                AppFolder = AppName;
            return Path.Combine(localApp, RoamingFolder, AppFolder);
        }

        /// <summary>
        /// Drops invalid characters entirely by splitting and joining. RemoveInvalidFileNameChars
        /// below replaces them with underscores instead: "a?b" becomes "ab" here but "a_b" there.
        /// </summary>
        public static string RemoveInvalidFilenameChars(string filename) => string.Join("", filename.Split(Path.GetInvalidFileNameChars()));
        #region File/folder operations

        /// <summary>
        /// Works depth-first: subfolders first, then files, then the folder itself. A file that
        /// fails to delete is reported and the loop goes on. The folder is then still non-empty,
        /// and the outer catch reports that Directory.Delete failure as well.
        /// </summary>
        public static void DeleteRecursiveFolder(string pFolderPath, bool isShowError = true)
        {
            if (!Directory.Exists(pFolderPath))
                return;

            try
            {
                foreach (var d in Directory.GetDirectories(pFolderPath))
                {
                    DeleteRecursiveFolder(d, isShowError);
                }

                foreach (var fileName in Directory.GetFiles(pFolderPath))
                {
                    try
                    {
                        // Clearing the attributes lets read-only files be deleted.
                        File.SetAttributes(fileName, FileAttributes.Normal);
                        File.Delete(fileName);
                    }
                    catch (Exception exc)
                    {
                        Logging.Error(exc);
                        if (isShowError)
                            View.Message.Error(exc.Message);
                    }
                }

                Directory.Delete(pFolderPath);
            }
            catch (Exception exc)
            {
                Logging.Error(exc);
                if (isShowError)
                    View.Message.Error(exc.Message);
            }
        }

        /// <summary>
        /// A missing file is not an error. Delete failures are shown to the user, but they are
        /// neither logged nor rethrown.
        /// </summary>
        public static void DeleteFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
            catch (Exception ex)
            {
                View.Message.Error(ex.Message);
            }
        }

        /// <summary>
        /// The name starts empty, and Path.Combine then yields the temp folder itself, which
        /// exists. So the loop always draws at least one GUID and repeats until the name is unused.
        /// </summary>
        public static string CreateTempFolder()
        {
            var tempDirectory = Path.GetTempPath();
            var name = string.Empty;

            while (Directory.Exists(Path.Combine(tempDirectory, name)))
            {
                name = Guid.NewGuid().ToString();
            }

            name = Path.Combine(tempDirectory, name);
            Directory.CreateDirectory(name);
            return name;
        }

        public static string RemoveInvalidFileNameChars(string fname)
        {
            fname = RemoveInvalidPathChars(fname);
            var invalidFnChars = "\\/|*?\"<>".ToList();
            invalidFnChars.ForEach(ch => fname = fname.Replace(ch, '_'));
            return fname;
        }

        public static string RemoveInvalidPathChars(string path)
        {
            var invalidPathChars = Path.GetInvalidPathChars();
            invalidPathChars.ToList().ForEach(ch => path = path.Replace(ch, '_'));
            return path;
        }

        public static string PreparePathToSaveFileDialog(string path)
        {
            var ext = Path.GetExtension(path);
            var name = Path.GetFileNameWithoutExtension(path);
            return RemoveInvalidFileNameChars(name + DateTime.Now.ToString("_yyyy-MM-dd--HH-mm-ss") + ext);
        }

        /// <summary>
        /// Compares the free space on the destination's drive with the source file's length. Throws
        /// InvalidOperationException when the destination has no directory part.
        /// </summary>
        public static bool CheckFreeSpaceForMoveFile(string srcFileName, string dstFileName)
        {
            var pathRoot = Path.GetDirectoryName(dstFileName);
            if (string.IsNullOrEmpty(pathRoot)) throw new InvalidOperationException();
            var availableFreeSpace = new DriveInfo(pathRoot).AvailableFreeSpace;
            return availableFreeSpace >= new FileInfo(srcFileName).Length;
        }

        #endregion

        /// <summary>
        /// The archive is built in the temp folder under the target's file name, then moved. An old
        /// temp file with that name is deleted first so the archive can be created there.
        /// </summary>
        public static void CreateZipArchiveFromPath(string path, string zipFileName)
        {
            var tmpFileName = Path.Combine(Path.GetTempPath(), Path.GetFileName(zipFileName));
            DeleteFile(tmpFileName);
            ZipFile.CreateFromDirectory(path, tmpFileName, CompressionLevel.Optimal, false);
            MoveTempFileWithCheckFreeSpace(tmpFileName, zipFileName);
        }

        /// <summary>
        /// Throws NotEnoughSpaceDiskException, carrying the destination root, when space is short.
        /// An existing destination file is replaced. The finally block removes the temp file
        /// whether or not the move succeeded; after a successful move it no longer exists and
        /// DeleteFile does nothing.
        /// </summary>
        public static void MoveTempFileWithCheckFreeSpace(string tmpFileName, string dstFileName)
        {
            try
            {
                var hasEnoughSpace = CheckFreeSpaceForMoveFile(tmpFileName, dstFileName);
                if (!hasEnoughSpace) throw new NotEnoughSpaceDiskException(Path.GetPathRoot(dstFileName));
                DeleteFile(dstFileName);
                File.Move(tmpFileName, dstFileName);
            }
            finally
            {
                DeleteFile(tmpFileName);
            }
        }

        /// <summary>
        /// Builds a pack URI into this assembly's Images folder, so the image must be compiled into
        /// the assembly as a WPF resource.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage CreateResourceBitmapImage(string imgFileName)
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(string.Format("pack://application:,,,/{0};component/Images/{1}", AppName, imgFileName)));
        }

        /// <summary>
        /// Inserts the current language before the extension. For example, "logo.png" with language
        /// "en" becomes "Images/logo-en.png".
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage CreateLocalizedResourceBitmapImage(string imgFileName)
        {
            var basicName = Path.GetFileNameWithoutExtension(imgFileName);
            var ext = Path.GetExtension(imgFileName);
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(string.Format("pack://application:,,,/{0};component/Images/{1}-{2}{3}", 
                AppName, basicName, View.BaseUserSettings.Instance.Language, ext)));
        }

        #region Save culture

        public static void CreateAndStartThreadWithSaveCulture(Action action)
        {
            // The culture is captured on the calling thread, because otherwise a new thread starts
            // with the default culture. The thread is a background thread, so it does not keep the
            // process alive, and a null action just ends the thread.
            var ownerCurrentCulture = Thread.CurrentThread.CurrentCulture;
            var ownerCurrentUiCulture = Thread.CurrentThread.CurrentUICulture;
            var thread = new Thread(() =>
            {
                Thread.CurrentThread.CurrentCulture = ownerCurrentCulture;
                Thread.CurrentThread.CurrentUICulture = ownerCurrentUiCulture;
                action?.Invoke();
            }) {IsBackground = true};
            thread.Start();
        }

        public static Task StartNewTaskWithSaveCulture(Action action)
        {
            var ownerCurrentCulture = Thread.CurrentThread.CurrentCulture;
            var ownerCurrentUiCulture = Thread.CurrentThread.CurrentUICulture;
            // Sets the culture on whichever pool thread runs the task and does not restore it
            // afterwards.
            return Task.Factory.StartNew(() =>
            {
                Thread.CurrentThread.CurrentCulture = ownerCurrentCulture;
                Thread.CurrentThread.CurrentUICulture = ownerCurrentUiCulture;
                action?.Invoke();
            });
        }

        public static Task StartNewTaskWithSaveCulture(Action action, CancellationToken cancellationToken)
        {
            var ownerCurrentCulture = Thread.CurrentThread.CurrentCulture;
            var ownerCurrentUiCulture = Thread.CurrentThread.CurrentUICulture;
            // The token only prevents the task from starting if it is cancelled first; the action
            // itself never sees it.
            return Task.Factory.StartNew(() =>
            {
                Thread.CurrentThread.CurrentCulture = ownerCurrentCulture;
                Thread.CurrentThread.CurrentUICulture = ownerCurrentUiCulture;
                action?.Invoke();
            }, cancellationToken);
        }

        public static void SetCurrentCulture(string name)
        {
            // GetCultureInfo throws for an unknown culture name. Only the current thread is
            // changed.
            var culture = CultureInfo.GetCultureInfo(name);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        #endregion

        public static void CopyFileToFolder(string fileName, string newPath)
        {
            var destFile = Path.Combine(newPath, Path.GetFileName(fileName));
            // Overwrites a file with the same name in newPath.
            File.Copy(fileName, destFile, true);
        }

        public static void ExploreFileInFolder(string filePath)
        {
            if (!File.Exists(filePath))
                return;
            // Explorer is given the full path, so a relative path does not depend on Explorer's
            // working directory.
            filePath = Path.GetFullPath(filePath);
            Process.Start("explorer.exe", string.Format("/select,\"{0}\"", filePath));
        }

        public static void ExploreFolder(string folderPath)
        {
            if (!Directory.Exists(folderPath))
                return;
            Process.Start("explorer.exe", " \"" + folderPath + "\"");
        }

        #region Window functions

        /// <summary>
        /// Creates a temp file and compares its creation date with the current date; a different
        /// year or day of year returns true. Makes up to 5 tries and waits 500 ms after each failed
        /// one. The first successful try returns at once, and if every try fails the result is
        /// true.
        /// </summary>
        public static bool DateTimeIsFake()
        {
            var dt = new DateTime(2000, 1, 1);
            for (int i = 0; i < 5; i++)
            {
                var fName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                try
                {
                    var f = File.Create(fName);
                    f.Close();
                    dt = File.GetCreationTime(fName);
                    File.Delete(fName);
                }
                catch
                {
                    Thread.Sleep(500);
                    continue;
                }
                var time = DateTime.Now;
                return dt.Year != time.Year || dt.DayOfYear != time.DayOfYear;
            }
            return true;
        }

        public static void ResizeWindow(Window window)
        {
            window.Width = Math.Min(window.Width, SystemParameters.PrimaryScreenWidth);
            // The height is capped at 100 units less than the primary screen height.
            window.Height = Math.Min(window.Height, SystemParameters.PrimaryScreenHeight - 100);
        }

        #endregion

        public static bool TryParseDouble(string strVal, out double val)
        {
            // Both '.' and ',' become the current decimal separator, so "1.5" and "1,5" parse in
            // any culture. A group separator therefore can't be used: "1,000.5" becomes "1.000.5"
            // and fails.
            var str = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            str = str.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            return double.TryParse(str, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out val);
        }

        public static double ParseDouble(string strVal, double defaultVal = 0)
        {
            double ret;
            // Returns defaultVal when parsing fails. A null strVal throws in Replace.
            return TryParseDouble(strVal, out ret) ? ret : defaultVal;
        }

        public static bool CheckSizeOfFileForTerminal(string fileName)
        {
            // 52428800 bytes is 50 × 1024 × 1024, matching the 50 MB limit in the message. A
            // missing file counts as allowed.
            if (File.Exists(fileName) && new FileInfo(fileName).Length > 52428800)
            {
                View.Message.Error(string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TerminalDocuments_FileCopyError, fileName) + "\n" +
                                   string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TerminalDocuments_FileSizeLargerAllowed, Cfg.Properties.Resources.TerminalDocuments_Size50Mb));
                return false;
            }
            return true;
        }

        ///<summary>Извлекает положения 4-х кнопок ТУ из 2-х байт</summary>
        public static byte[] GetPositionButtonsFromBits(ushort b)
        {
            var buttons = new byte[4];
            for (var i = 0; i < buttons.Length; i++)
                buttons[i] = (byte)((b >> i * 4) & 0x0F);
            return buttons.ToArray();
        }

        ///<summary>Разбивает один байт на два байта</summary>
        public static byte[] SplitByte(byte b)
        {
            var buttons = new byte[2];
            for (var i = 0; i < buttons.Length; i++)
                buttons[i] = (byte)((b >> i * 4) & 0x0F);
            return buttons.ToArray();
        }

        public static string GetPathEkraLocatorViewer()
        {
            var fname = Features.DefaultPathx86SybenorLocatorViewer;
            var res = System.Windows.Forms.DialogResult.OK;
            // Repeats while the file is missing and the user has not cancelled, each time showing
            // a prompt and a dialog filtered to the viewer executable. On cancel it returns the
            // last path tried, which may not exist.
            while (!File.Exists(fname) && res == System.Windows.Forms.DialogResult.OK)
            {
                View.Message.Info(Cfg.Properties.Resources.PathSybenorViewerLocator);
                using (var dlg = new System.Windows.Forms.OpenFileDialog())
                {
                    dlg.Filter = @"Ekra.Locator.Viewer|Ekra.Locator.Viewer.exe";
                    res = dlg.ShowDialog();
                    if (res == System.Windows.Forms.DialogResult.OK)
                        fname = dlg.FileName;
                }
            }
            return fname;
        }

    }
}
