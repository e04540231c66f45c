/*
 * Collects static helpers shared by the desktop applications: licence and host-application state,
 * password storage in isolated storage, copying, deleting and zipping of files and folders,
 * message boxes, adjustments to controls and grids, numeric formulas for charts, and a BMP writer.
 * Most state lives in public static fields, so every caller reads and writes the same licence
 * dates, passwords and host type. The host type is either set by hand, which latches
 * HostAppTypeManualSet, or worked out on each read from the licence that LicenseCollector reports,
 * through a lazily built map. ReadPassFromHiddenStorage reads what WritePassToHiddenStorage stores
 * at the same level, and it accepts only text that starts and ends with '#' and splits into at
 * least three encrypted parts. Paths to the shared database go through GetCommonComplexPath, which
 * deletes the versioned data folder and ensures the DALBEZA folder on every call.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Forms;

using Melrevio.Common.Dialogs;
using Ionic.Zip;
using NLog;
using System.Net.Sockets;
using Melrevio.Common;
using System.Runtime.InteropServices;

namespace Melrevio.Common
{
    /// <summary>
    /// Общие функции для пользовательского интерфейса приложений Melrevio
    /// </summary>
    public class Common
    {
        public static int MaxFileSize = 52428800; //50 мегобайт =    50 * 1024 *1024; (1 мегобайт = 1024 * 1024;)

        /// <summary>
        /// Every logging call in the class writes through this one named NLog logger, so NLog rules
        /// for that name control all of their output.
        /// </summary>
        private static readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");

        public const int MaxPathLength = 259;
        public const int MaxWidth = 600; // ограничение по ширине для выпадающих списков DropDown

        /// <summary>
        /// Name of the shared data folder under the company folder (see GetCommonComplexPath),
        /// followed by its Data subfolder and the two database file names kept inside it.
        /// </summary>
        public const string AppDirName = "DALBEZA";
        public const string DbDirName = "Data";
        public const string MdbFileName = "ARMDB.mdb";
        public const string MdwFileName = "ARMDB.mdw";

        public static System.Threading.Thread ZipThread;

        /// <summary>
        /// Определяет, установлено ли каким-либо внешним классом значение <c>HostApplicationType</c>
        /// </summary>
        public static bool HostAppTypeManualSet = false;        
        /// <summary>
        /// Backing value for HostApplicationType. The getter returns it only while
        /// HostAppTypeManualSet is true, and the setter always writes both together.
        /// </summary>
        private static Melrevio.Common.HostApplicationType hostApplicationType = Melrevio.Common.HostApplicationType.None;

        // поддержка лицензий генератора
        public static EventHandler LogicGridUseChangeHandler;
        public static EventHandler LogicGridUseLoadHandler;
        public static EventHandler ArmButtonWriteSettingsEnableChangedHandler;
        /// <summary>
        /// Read by LicenceName, which returns this enum value's name in upper case.
        /// </summary>
        public static CzgGeneratorLicense AdditionalLicense = CzgGeneratorLicense.None;

        public static UserGroupRole ArmUserRole = UserGroupRole.None;
        /// <summary>
        /// A read returns the value set by hand once the setter has run. Otherwise every read asks
        /// LicenseCollector for the licence with FunctionalityCode.None and translates it through
        /// GetHostApplicationTypeByLicenseMap, so the result follows whatever licences are loaded
        /// at that moment. A licence value that is not among the map's keys makes the dictionary
        /// indexer throw KeyNotFoundException.
        /// </summary>
        public static HostApplicationType HostApplicationType
        {
            get
            {
                if (HostAppTypeManualSet)
                    return hostApplicationType;
                else
                    return GetHostApplicationTypeByLicenseMap()[LicenseCollector.GetLicenseByFuncCode(FunctionalityCode.None)];
            }
            // Setting latches manual mode. Nothing in this class sets HostAppTypeManualSet back to
            // false, so after a set, later reads ignore licences.
            set
            {
                hostApplicationType = value;
                HostAppTypeManualSet = true;
            }
        }

        /// <summary>
        /// True only for the four generator host types. Each read goes through the
        /// HostApplicationType getter, so without a manual set the answer can change when licences
        /// are reloaded.
        /// </summary>
        public static bool IsInGenerator => new[] { Melrevio.Common.HostApplicationType.CzgGeneratorAll, Melrevio.Common.HostApplicationType.CzgGeneratorFree, Melrevio.Common.HostApplicationType.CzgGeneratorFull, Melrevio.Common.HostApplicationType.CzgGeneratorPro }.Contains(HostApplicationType);

        /// <summary>
        /// True when either licence date is non-empty. Both dates start as empty strings.
        /// </summary>
        private static bool UseLicDate { get { return StartLicenseDate != string.Empty || EndLicenseDate != string.Empty; } }

        public static string LicenseSignature = "";
        public static string StartLicenseDate = "";
        public static string EndLicenseDate = "";

        public static int DaysToUse = 0;
        public static int DaysLeft = -1;

        /// <summary>
        /// ReadPassFromHiddenStorage fills these three fields from the first, second and third
        /// decrypted parts of the stored text, in that order.
        /// </summary>
        public static string DBPass = string.Empty;
        public static string ConfPass = string.Empty;
        public static string CorePass = string.Empty;

        /// <summary>
        /// Вид приложения конфигуратора, указывается при регистрации  лицензии. Это ключ в map
        /// </summary>
        public static HostApplicationType RegistrationHostApplicationType = Melrevio.Common.HostApplicationType.CzgGeneratorFree;

        // флаги ОС
        public static bool IsWineSystem = false;

        public static byte[] StringToByteArray(String hex)
        {
            // Takes two hex digits per byte at even offsets, so "0aFF" gives 0x0A and 0xFF. An odd
            // length makes the last Substring run past the end and throw
            // ArgumentOutOfRangeException. A pair that is not hex makes Convert.ToByte throw
            // FormatException.
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        /// <summary>
        /// Открытый ключ для генератора
        /// </summary>
        public static string PublicRsaKey = @"<RSAKeyValue><Modulus>0/KfprAk5Xs81upryWvoESgv2xWgWqm7VUiJCbiuXv3IbvW7g8EVP7SZg4BcC2R2qzHN3znr6waV9tB9BIG2rXcUl3/A93WqH/VWQBraZWu3o7ZJNXWNphGDwKx1HZJGBZEzQZ5tCK3S2/lgA3HSz3ItOKU6PEnZAETO3hfJGy0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        private static Dictionary<string, CzgGeneratorLicense> generatorLicenceMap;
        private static Dictionary<string, HostApplicationType> applicationLicenceMap;
        private static Dictionary<HostApplicationType, ConfiguratorMode> configuratorModeMap;
        private static Dictionary<CzgGeneratorLicense, HostApplicationType> applicationByLicenceMap;
        /// <summary>
        /// Получение отображения лицензии в тип приложения
        /// </summary>
        /// <returns></returns>
        public static Dictionary<CzgGeneratorLicense, HostApplicationType> GetHostApplicationTypeByLicenseMap()
        {
            // Built on the first call and cached in applicationByLicenceMap, so every later call
            // returns the same dictionary instance. All the free variants, and None, map to
            // CzgGeneratorFree, so a machine without a generator licence still resolves to the
            // free host type.
            return applicationByLicenceMap ?? (applicationByLicenceMap = new Dictionary<CzgGeneratorLicense, HostApplicationType>
            {
                {CzgGeneratorLicense.All, HostApplicationType.CzgGeneratorAll},
                {CzgGeneratorLicense.Full, HostApplicationType.CzgGeneratorFull},
                {CzgGeneratorLicense.Pro, HostApplicationType.CzgGeneratorPro},
                {CzgGeneratorLicense.Free, HostApplicationType.CzgGeneratorFree},

                {CzgGeneratorLicense.FreeBC, HostApplicationType.CzgGeneratorFree},
                {CzgGeneratorLicense.FreeBCInt, HostApplicationType.CzgGeneratorFree},
                {CzgGeneratorLicense.FreeRPAInt, HostApplicationType.CzgGeneratorFree},
                {CzgGeneratorLicense.None, HostApplicationType.CzgGeneratorFree},
            });
        }

        public static Dictionary<HostApplicationType, ConfiguratorMode> GetConfiguratorModeMap()
        {
            // Cached in the same lazy way as the licence map. Each of the three non-generator host
            // types, and None, map to ConfiguratorMode.None. A key outside these eight makes the
            // indexer throw KeyNotFoundException.
            return configuratorModeMap ?? (configuratorModeMap = new Dictionary<HostApplicationType, ConfiguratorMode>
            {
                {HostApplicationType.CzgGeneratorAll, ConfiguratorMode.All},
                {HostApplicationType.CzgGeneratorFull, ConfiguratorMode.Full},
                {HostApplicationType.CzgGeneratorPro, ConfiguratorMode.Pro},
                {HostApplicationType.CzgGeneratorFree, ConfiguratorMode.Free},

                {HostApplicationType.Arm, ConfiguratorMode.None},
                {HostApplicationType.ArmLapnu, ConfiguratorMode.None},
                {HostApplicationType.ArmUpask, ConfiguratorMode.None},

                {HostApplicationType.None, ConfiguratorMode.None},
            });
        }

        /// <summary>
        /// Pumps pending window messages on the calling thread. Handlers for those messages may run
        /// before this call returns.
        /// </summary>
        public static void DoEvents()
        {
            Application.DoEvents();
        }       

        /// <summary>
        /// Проверку, что дата сфальcифицирована через время создания директории
        /// </summary>
        /// <returns>true - есь фальсификация зверской наглая и приводящая в ярость</returns>
        public static bool DateTimeIsFake()
        {
            var actTime = default(DateTime);
            // Makes up to five attempts. Each attempt creates an empty file with a fresh GUID name
            // in the temp folder, reads its creation time and deletes it. Any I/O failure waits
            // 500 ms and moves on to the next attempt. The first attempt that succeeds decides the
            // result: true when the file's creation year or day of year differs from DateTime.Now,
            // for example a creation time on day 40 while the clock reports day 41.
            for (var i = 0; i < 5; i++)
            {
                var sName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                try
                {
                    using (var f = File.Create(sName))
                    {
                        f.Close();
                    }
                    actTime = File.GetCreationTime(sName);
                    File.Delete(sName);
                }
                catch
                {
                    System.Threading.Thread.Sleep(500);
                    continue;
                }
                // Only the date parts are compared, so the seconds between creating the file and
                // reading the clock do not matter. A run that straddles midnight sees two
                // different days and returns true.
                return actTime.Year != DateTime.Now.Year || !(actTime.DayOfYear == DateTime.Now.DayOfYear);
            }

            // Reached only when all five attempts threw. The check then reports the date as
            // falsified.
            Log.Trace("License error 1");
            return true;
        }

        public static void WritePassToHiddenStorage(string text, int level = 0)
        {
            // Opens the machine-scoped store and takes the directory for the given level with
            // HStorageOpenMode.CreateDirAndOpen. It deletes every file already there and writes
            // text into one new file with a GUID name, so after a successful call the level holds
            // a single file. If a delete throws, the exception leaves the method before anything
            // is written.
            using(var isoStore = GetIsolatedStorageFile())
            {
                var dir = HiddenStorage.GetDirByLevel(isoStore, level, HiddenStorage.HStorageOpenMode.CreateDirAndOpen);
                
                var list = isoStore.GetFileNames(Path.Combine(dir, "*")).ToList();
                list.ForEach(_ =>
                {
                    isoStore.DeleteFile(Path.Combine(dir, _));
                });

                HiddenStorage.WriteText(isoStore, Path.Combine(dir, Guid.NewGuid().ToString()), text);
            }
        }

        /// <summary>
        /// Метод удаления директории со всеми вложенными директориями и файлами скрытого хранилища.
        /// Также используется в методе <c>DeleteHiddenStorage()</c>
        /// </summary>
        /// <param name="storage"> Хранилище, содержащее папку</param>
        /// <param name="folderPath">Путь к папке</param>
        public static void DeleteRecursiveStorageFolder(IsolatedStorageFile storage, string folderPath, bool deleteDirectory = true)
        {
            // A missing folder is a no-op. Subfolders are emptied depth-first and always removed,
            // the files of this folder come next, and the folder itself is deleted only when
            // deleteDirectory is true, so passing false clears the contents but keeps the folder.
            // A failed file delete is logged and skipped. Any other exception is logged and ends
            // the walk of this folder, leaving whatever remains.
            if (!storage.DirectoryExists(folderPath)) return;
            try
            {
                // GetDirectoryNames and GetFileNames return bare names, so each one is combined
                // with folderPath before it is used.
                foreach (string childFolderPath in storage.GetDirectoryNames(Path.Combine(folderPath, "*")))
                {
                    DeleteRecursiveStorageFolder(storage, Path.Combine(folderPath, childFolderPath), true);
                }
                var files = storage.GetFileNames(Path.Combine(folderPath, "*"));
                foreach (string file in files)
                {
                    try
                    {
                        storage.DeleteFile(Path.Combine(folderPath, file));
                    }
                    catch (Exception e)
                    {
                        Log.Info(e.Message);
                    }
                }
                if (deleteDirectory)
                    storage.DeleteDirectory(folderPath);
            }
            catch (Exception e)
            {
                Log.Info(e.Message);
            }
        }

        public static IsolatedStorageFile GetIsolatedStorageFile()
        {
            // A machine-wide store isolated by domain and assembly, so all users of the machine
            // who run the same assembly share it. The caller owns the returned object and must
            // dispose it, as the callers here do with using.
            return IsolatedStorageFile.GetStore(IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly | IsolatedStorageScope.Machine, null, null);
        }

        public static string CutTextByWidth(string text, Graphics g, Font font, int maxWidth)
        {
            var modifiedText = text;
            // Text narrower than maxWidth comes back unchanged. The test is strict, so text
            // exactly maxWidth wide is shortened.
            if (g.MeasureString(modifiedText, font).Width < maxWidth)
                return modifiedText;

            // Tries ever shorter prefixes plus "...", from Length-2 characters down to one. For
            // "abcdef" the candidates are "abcd...", "abc...", "ab..." and "a...", and the first
            // one narrower than maxWidth wins. When none fits, and for any text of two characters
            // or fewer, an empty string is returned.
            for (var i = text.Length - 2; i > 0; i--)
            {
                modifiedText = text.Substring(0, i) + "...";
                if (g.MeasureString(modifiedText, font).Width < maxWidth)
                    return modifiedText;
            }

            return String.Empty;
        }

        /// <summary>
        /// Чтение файла из скрытого хранилища по имени с паттерном File*.dat
        /// и расшифровка его содержимого 
        /// Невидимый файл содержит 3 пароля, разделенных хэштегом
        /// </summary>
        public static void ReadPassFromHiddenStorage(int level = 0)
        {
            using (var isoStore = GetIsolatedStorageFile())
            {
                try
                {
                    var paths = HiddenStorage.GetFileNamesByLevel(isoStore, level, "*").ToList();

                    // Files come from HiddenStorage.GetFileNamesByLevel with the "*" mask and are
                    // read in order. Text that does not both start and end with '#' is mapped to
                    // string.Empty so that FirstOrDefault skips it. eraseText is null only when no
                    // file qualifies, and then all three passwords keep their current values.
                    var eraseText = paths.Select(x =>
                    {
                        var s = HiddenStorage.ReadText(isoStore, x);
                        
                        if (!s.StartsWith("#") || !s.EndsWith("#")) return string.Empty;

                        return s;
                    }).FirstOrDefault(x => !string.IsNullOrEmpty(x));
                    if (eraseText == null) return;

                    // RemoveEmptyEntries drops the empty leading and trailing pieces, so "#a#b#c#"
                    // yields a, b and c, each passed to Cryptography.Decrypt. Any exception, such
                    // as fewer than three parts or a failed decrypt, lands in the catch, which
                    // resets only DBPass. A ConfPass assigned before a later failure keeps its new
                    // value.
                    var eraseTextSplit = eraseText.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    DBPass = Cryptography.Decrypt(eraseTextSplit[0]);
                    ConfPass = Cryptography.Decrypt(eraseTextSplit[1]);
                    CorePass = Cryptography.Decrypt(eraseTextSplit[2]);
                }
                catch (Exception)
                {
                    //пгде-то не так... и это пока все, что мы знаем.
                    DBPass = string.Empty;
                }
            }
        }

        public static void AdjustComboBoxWidth(ComboBox comboBox, bool addScrollBarPadding = false)
        {
            if (comboBox == null || comboBox.Items.Count == 0) return;

            var maxWidth = 0;

            // Every non-empty item text is measured with TextRenderer, using the combo box's own
            // Graphics and Font. The Graphics is disposed before the new width is applied.
            using (var g = comboBox.CreateGraphics())
            {
                foreach (var item in comboBox.Items)
                {
                    var sItem = comboBox.GetItemText(item);
                    if (String.IsNullOrEmpty(sItem)) { continue; }
                    Size size = System.Windows.Forms.TextRenderer.MeasureText(g, sItem, comboBox.Font);
                    if (size.Width > maxWidth)
                        maxWidth = size.Width;
                }
            }

            // The widest item is capped at MaxWidth, and the result is never narrower than the box
            // itself. Items up to 750 px in a 200 px box give 600, and items up to 150 px in a 200
            // px box give 200. The optional scroll-bar padding is added after the cap, so the
            // drop-down can exceed MaxWidth by that amount.
            int width = Math.Min(maxWidth, MaxWidth);
            if (width < comboBox.Width)
                width = comboBox.Width;

            if (addScrollBarPadding)
                width = width + SystemInformation.VerticalScrollBarWidth;

            comboBox.DropDownWidth = width;
        }

        public static void InitLicence()
        {
            // ClearMaps runs before LoadLicences on every call, so each reload starts from cleared
            // maps.
            LicenseCollector.ClearMaps();
            LicenseCollector.LoadLicences();
        }

        /// <summary>
        /// Win32 window-style access, used by SetNativeEnabled.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        /// <summary>
        /// Native entry point in Dll_Locator.dll. The three paths are marshalled as ANSI strings
        /// using the C calling convention, and the int result is passed back unchanged.
        /// </summary>
        [DllImport("Dll_Locator.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int calculateOmp(string xmlPath, string oscPath, string resPath);
        /// <summary>
        /// GWL_STYLE selects a window's style word, and WS_DISABLED is the style bit that marks a
        /// window as disabled.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_DISABLED = 0x8000000;

        public static string LicenceName { get { return AdditionalLicense.ToString().ToUpper(); } }

        public enum ConfiguratorMode
        {
            None, All, Full, Pro, Free,
            // named by 019 LogicEditor; only a name is known
            LUACompilerMode,
            md,
            v4,
            // Named by the configurator's views (031).
            DFC,
            UROV,
            // Named by the configurator's main window (022): Main is the library mode it falls back to.
            Main,
            New
        }

        public static bool SocketConnected(Socket s)
        {
            // Poll waits up to 1000 microseconds for the socket to become readable. A socket that
            // is readable but has no bytes available has been closed by the peer, so that case
            // gives false. Every other case, including a poll that simply times out, counts as
            // connected.
            bool part1 = s.Poll(1000, SelectMode.SelectRead);
            bool part2 = (s.Available == 0);
            if (part1 && part2)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Выполняет команду CancelEdit всех <see cref="DataGridView"/> контрола
        /// </summary>
        public static void DataGridViewCancelEdit(Control ctrl)
        {
            // Walks the control tree depth-first and calls CancelEdit on each DataGridView it
            // finds. The children of a grid are not searched.
            if (ctrl == null)
                return;
            var dg = ctrl as DataGridView;
            if (dg != null)
            {
                dg.CancelEdit();
            }
            else
                foreach (Control control in ctrl.Controls)
                    DataGridViewCancelEdit(control);
        }

        public static void SetCellBackColor(DataGridView dg)
        {
            if (dg == null)
                return;
            for (var i = 0; i < dg.RowCount; i++)
            {
                for (var j = 0; j < dg.ColumnCount; j++)
                {
                    // Read-only cells get the Control colour and editable cells get the Window
                    // colour. The colour is not updated by itself when ReadOnly flags change
                    // later, so run this again after such a change.
                    dg[j, i].Style.BackColor = dg[j, i].ReadOnly ? SystemColors.Control : SystemColors.Window;
                }
            }
        }

        /// <summary>
        /// CancelEventHandler for FileOk event
        /// обработчк сохранения/открытия файла
        /// </summary>
        public static void OpenSaveDialogFileOk (object sender, CancelEventArgs e)
        {
            // Meant as a FileOk handler. If reading FileNames or a name from it throws, an error
            // box is shown and e.Cancel keeps the dialog open for another choice. fileNamesOrName
            // holds the last name read before the failure; when it is null, dg.FileName is shown
            // instead.
            object fileNamesOrName = null;
            var dg = sender as FileDialog;
            if (dg == null)
                return;
            try
            {
                var names = dg.FileNames;
                foreach (var n in names)
                    fileNamesOrName = Path.GetFileName(n);
            }
            catch (Exception exc)
            {
                if (exc is PathTooLongException)
                    ShowError(Properties.Resources.FilePathTooLong);
                else
                    ShowError(Properties.Resources.FileOpeningError.TrimEnd('.') + " \"" + (fileNamesOrName ?? dg.FileName) + "\".");

                e.Cancel = true;
            }
        }

        public static void MoveFile(string sourceFileName, string destFileName)
        {
            try
            {
                // File.Move does not replace an existing destination, so the destination is
                // deleted first. A failure in the delete or the move is only logged, and the
                // caller gets no sign that the file stayed where it was.
                if (File.Exists(destFileName))
                    File.Delete(destFileName);

                File.Move(sourceFileName, destFileName);
            }
            catch
            {
                Log.Info(string.Format(CultureInfo.CurrentCulture, Properties.Resources.Common_ErrorMovingFile, destFileName));
            }
        }

        public static void DeleteRecursiveFolder(string pFolderPath, bool deleteDirectory = true)
        {
            // Does the same walk as DeleteRecursiveStorageFolder, on the real file system:
            // subfolders first, then files, then the folder itself when deleteDirectory is true.
            // Attributes are reset to Normal before each delete because a read-only file cannot be
            // deleted. Denied access is logged with the folder path, and nothing is rethrown.
            if (!Directory.Exists(pFolderPath)) return;
            try
            {
                foreach (string childFolderPath in Directory.GetDirectories(pFolderPath))
                {
                    DeleteRecursiveFolder(childFolderPath, true);
                }
                string[] files = Directory.GetFiles(pFolderPath);
                foreach (string file in files)
                {
                    try
                    {
                        File.SetAttributes(file, FileAttributes.Normal);
                        File.Delete(file);
                    }
                    catch (Exception e)
                    {
                        Log.Info(e.Message);
                    }
                }
                if (deleteDirectory)
                    Directory.Delete(pFolderPath);
            }
            catch (UnauthorizedAccessException)
            {
                Log.Info(string.Format(Properties.Resources.FileFolderAccessError, pFolderPath));
            }
            catch (Exception e)
            {
                Log.Info(e.Message);
            }
        }

        /// <summary>
        /// Удаление папки на диске с последующим контролем выполнения
        /// </summary>
        /// <param name="path">Путь каталога, который требуется удалить</param>
        /// <param name="timeout">Время ожидания в миллисекундах</param>
        public static void DeleteDirectorySync(string path, int timeout = 3000)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("path");

            // если папка не существует => выходим
            if (!Directory.Exists(path))
                return;

            // эвристика - так гарантируется, что в качестве path передается именно директория,
            // а также исключается удаление корневой директории
            path = path.TrimEnd(Path.DirectorySeparatorChar);

            // After trimming, "C:\Data\Tmp\" becomes "C:\Data\Tmp", and its parent "C:\Data" is
            // the folder watched. A drive root such as "C:\" has no parent directory, so it is
            // rejected here.
            var pathDirectory = Path.GetDirectoryName(path);
            if (string.IsNullOrEmpty(pathDirectory))
                throw new ArgumentException("path");

            // The watcher is enabled before the delete starts, so the Deleted event for path
            // cannot be missed. The method then waits up to timeout milliseconds and returns after
            // either the event or the timeout without reporting which, so a caller that needs
            // certainty must check Directory.Exists itself.
            var gotdeletion = new System.Threading.ManualResetEventSlim();
            using (var fileSystemWatcher = new FileSystemWatcher(pathDirectory))
            {
                // FileSystemWatcher должен зарегистрировать событие удаления директории
                fileSystemWatcher.Deleted += (sender, args) =>
                {
                    // The event fires for any deletion inside the parent. Only the exact folder
                    // path, compared case-insensitively, releases the wait.
                    if (args.FullPath.Equals(path, StringComparison.InvariantCultureIgnoreCase))
                    {
                        gotdeletion.Set();
                    }
                };
                fileSystemWatcher.EnableRaisingEvents = true;

                // удаление папки при помощи своих методов
                DeleteRecursiveFolder(path, true);

                gotdeletion.Wait(timeout);
                fileSystemWatcher.EnableRaisingEvents = false;
            }
        }

        public static bool CalcMeasCharsIsEnabled(string name, out int pos)
        {
            // Each character is lower-cased and looked up in the allowed set of Latin and Cyrillic
            // letters, digits, space and the listed punctuation. pos receives the index of the
            // first character outside the set, for example 3 for "Ток!", and false is returned.
            // When every character passes, including for an empty name, pos is -1 and the result
            // is true.
            for (var i = 0; i < name.Length; i++)
            {
                if ("abcdefghijklmnopqrstuvwxyz0123456789_ абвгдеёжзийклмнопрстуфхцчшщъыьэюя~().<>,-:№=%+#@$^&*/".IndexOf(name[i].ToString().ToLower()) < 0)
                {
                    pos = i;
                    return false;
                }
            }
            pos = -1;
            return true;
        }

        public static void EnableControls(Control ctrl, bool enable)
        {
            // Only the direct children change. ctrl itself and deeper descendants keep their own
            // Enabled values.
            foreach (var c in ctrl.Controls)
            {
                var control = c as Control;
                if (control != null)
                    control.Enabled = enable;
            }
        }

        /// <summary>
        /// Установка свойства видимости элемента
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="enable"></param>
        /// <param name="target">targetType - Если не указан - устанавливается в соответствии флагом</param>
        /// <returns></returns>
        public static bool SetEnableControl(Control ctrl, bool enable, Control target = null)
        {
            // Without target, every descendant of ctrl, but not ctrl itself, is set to enable.
            // With target, the tree is searched depth-first and the target's flag is set. When
            // enabling, each control on the path back up to ctrl's direct child is enabled as
            // well, and the search stops. When disabling, only the target changes, and the result
            // is true only when ctrl is the target itself.
            if (ctrl == null)
                return false;

            if (ctrl == target)
            {
                target.Enabled = enable;
                return true;
            }

            foreach (var c in ctrl.Controls)
            {
                var control = c as Control;
                if (control == null)
                    continue;

                if (target == null)
                {
                    control.Enabled = enable;
                    SetEnableControl(control, enable);
                }
                else
                {
                    // Example for form, then panel, then textbox, enabling the textbox: the
                    // recursive call on panel finds the textbox, enables it and returns true. The
                    // panel is then enabled, and true is returned to the form's caller.
                    if ((SetEnableControl(control, enable, target)) && enable)
                    {
                        control.Enabled = enable;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Поиск свободного по номеру для вставляемого объекта
        /// </summary>
        /// <param name="template">Объект, в котором присутсвует строковый паттерн подстановки номера. Например Signal{0}</param>
        /// <param name="names">Список уже присутсвующих имен</param>
        /// <returns>Строковое выражение имени объекта с конечным номером</returns>
        public static string FindVacantNumeredName(string template, IEnumerable<string> names)
        {
            // Counts up lazily from 1 and stops at the first number whose formatted name is not in
            // names. Template "Signal{0}" with Signal1 and Signal2 taken gives "Signal3". A gap is
            // reused, so with only Signal2 taken the result is "Signal1". names is enumerated once
            // for each number tried.
            var val = Enumerable.Range(1, int.MaxValue).
                                FirstOrDefault(x => !names.Contains(string.Format(template, x)));
            return string.Format(template, val);
        }

        /// <summary>
        /// удаление файлов из каталога
        /// </summary>
        /// <param name="dir">каталог</param>
        /// <param name="mask">маска</param>
        /// <param name="searchOption">флаг удаления подкаталогов</param>
        /// <returns>успешно</returns>
        public static bool DeleteFilesFromDir(string dir, string mask = "*.*", SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            // A missing directory or an empty argument gives false. Files that vanish between the
            // listing and their turn are skipped and do not affect the result. Attributes are not
            // reset, so a read-only file fails to delete. One failure makes the result false
            // without stopping the remaining deletes.
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
                return false;

            var files = new DirectoryInfo(dir).GetFiles(mask, searchOption);
            var result = true;
            foreach (var file in files)
            {
                if (!File.Exists(file.FullName))
                {
                    continue;
                }
                try
                {
                    File.Delete(file.FullName);
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Добавление каталогов в архив
        /// </summary>
        /// <param name="dirList"> Список каталогов </param>
        /// <param name="archFileName"> Имя архива </param>
        /// <param name="ignoreErrors"> Флаг игнорирования ошибок </param>
        /// <param name="showOpenDialog"></param>
        /// <param name="archProgressHandler"> Обработчик прогресса архивации </param>
        public static bool ArchiveDirectoryWithTempCopy(List<string> dirList, string archFileName, bool ignoreErrors, bool showOpenDialog, EventHandler<SaveProgressEventArgs> archProgressHandler)
        {
            // Empty input or no archive name gives false before anything on disk is touched.
            if (dirList == null || dirList.Count == 0 || String.IsNullOrEmpty(archFileName))
                return false;
            // Characters in this set are replaced with '_' across the whole archive path, not only
            // in its file name.
            var invalidFileNameChars = @",""$%^&*<>";

            invalidFileNameChars.ToCharArray().ToList().ForEach((chr) => 
            {
                archFileName = archFileName.Replace(chr, '_');
            });         

            // The staging folder name is a fresh temporary-file path with a GUID appended. Any
            // existing folder of that name is removed first.
            var tempDir = Path.GetTempFileName() + Guid.NewGuid();
            if (Directory.Exists(tempDir))
                Directory.Delete(tempDir, true);

            Directory.CreateDirectory(tempDir);
            string[] tmpDirs = null;
            // With a single source directory, its files are copied straight into the staging root
            // and its subdirectories become the list to copy, so the archive holds the directory's
            // contents rather than the directory itself. With several sources, each one becomes a
            // top-level folder in the archive.
            if (dirList.Count == 1)
            {
                tmpDirs = Directory.GetDirectories(dirList[0]);
                foreach (var file in Directory.GetFiles(dirList[0]))
                    File.Copy(file, Path.Combine(tempDir, Path.GetFileName(file)));
            }
            else
            {
                tmpDirs = dirList.ToArray();
            }

            foreach (var dir in tmpDirs)
            {
                var sdir = dir;
                // Trailing separators are stripped only to name the copy: "C:\A\B\" yields "B"
                // from Path.GetFileName, while the copy still reads from the original dir. When
                // ignoreErrors is false, copy errors here reach the caller before the try below
                // starts.
                for (; sdir[sdir.Length - 1] == Path.DirectorySeparatorChar; sdir = sdir.Substring(0, sdir.Length - 1))
                {
                }
                DirectoryCopy(dir, Path.Combine(tempDir, Path.GetFileName(sdir)), true, ignoreErrors);
            }
            try
            {
                try
                {
                    // The name is cleaned a second time, this time of the platform's invalid path
                    // characters, and the archive's folder is created when it is missing.
                    archFileName = RemoveInvalidPathChars(archFileName);                    
                    if (!Directory.Exists(Path.GetDirectoryName(archFileName)))
                        Directory.CreateDirectory(Path.GetDirectoryName(archFileName));

                    // The progress handler is attached only for this one Zip call and detached
                    // again inside the using block.
                    using (var zipper = new ZIP.ZipPacker(archFileName, 0))
                    {
                        zipper.ProgressHandler += archProgressHandler;
                        zipper.AddDirectory(tempDir).Zip();
                        zipper.ProgressHandler -= archProgressHandler;
                    }
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    // An abort of the running thread is logged. The runtime raises
                    // ThreadAbortException again when this catch ends, so the finally still
                    // removes the staging folder, but the question below is never reached.
                    Log.Info(ex.Message);
                }
                catch (Exception ex)
                {
                    // Any other failure is shown to the user with its stack trace and returned as
                    // false, after the finally has removed the staging folder.
                    ShowError(ex);
                    return false;
                }
            }
            finally
            {
                //согласно соглашению об именовании выражение для удаления временной папки будет выглядить так
                if (Directory.Exists(tempDir))
                    Directory.Delete(tempDir, true);
            }
            // The question is asked on the UI thread (the first open form's): called from the zip
            // thread, a dialog of that thread hangs under Mono beside the UI thread's painting.
            var answer = DialogResult.None;
            Action ask = () => answer = ShowInfoYesNo(Properties.Resources.Melrevio_ARM_ReportStr53 + Environment.NewLine + archFileName + Environment.NewLine +
                                  Properties.Resources.OpenArchiveDirectoryQuestion);
            if (showOpenDialog)
                if (Application.OpenForms.Count > 0) Melrevio.UUtils.ControlUtils.InvokeControlAction(Application.OpenForms[0], ask); else ask();
            // Explorer selects the archive when the file exists, and otherwise opens its folder.
            // The method returns true whether or not the question was asked.
            if (answer == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start("explorer", File.Exists(archFileName) ? "/select, \"" + archFileName + "\"" : Path.GetDirectoryName(archFileName));
                }
            return true;
        }

        /// <summary>
        /// Копирование каталогов
        /// </summary>
        /// <param name="sourceDirName"> Исходный каталог </param>
        /// <param name="destDirName"> Конечный каталог </param>
        /// <param name="copySubDirs"> Флаг копирования подкаталогов </param>
        /// <param name="ignoreErrors"> Флаг игнорирования ошибок </param>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool ignoreErrors = false)
        {
            var sourceDir = new DirectoryInfo(sourceDirName);

            // A missing source throws DirectoryNotFoundException. With ignoreErrors set, the
            // method returns quietly instead.
            if (!sourceDir.Exists)
            {
                if (!ignoreErrors)
                    throw new DirectoryNotFoundException(
                        "Source directory does not exist or could not be found: " + sourceDirName);
                return;
            }
            try
            {
                // Subdirectories are listed before the destination is created, so a destination
                // inside the source is not walked at this level.
                var subdirs = sourceDir.GetDirectories();
                if (!Directory.Exists(destDirName))
                {
                    Directory.CreateDirectory(destDirName);
                }

                var files = sourceDir.GetFiles();
                foreach (var file in files)
                {
                    var tempPath = Path.Combine(destDirName, file.Name);
                    // CopyTo with overwrite false throws when the target file exists. Any
                    // exception in this directory stops the rest of it. Without ignoreErrors it is
                    // replaced by an InvalidOperationException with a resource message, and the
                    // original exception is dropped. With ignoreErrors, the remaining files and
                    // subfolders at this level are left uncopied without notice.
                    file.CopyTo(tempPath, false);
                }

                if (copySubDirs)
                {
                    foreach (var subdir in subdirs)
                    {
                        var temppath = Path.Combine(destDirName, subdir.Name);
                        DirectoryCopy(subdir.FullName, temppath, copySubDirs, ignoreErrors);
                    }
                }
            }
            catch (Exception)
            {
                if (!ignoreErrors)
                    throw new InvalidOperationException(Properties.Resources.FileCopyError);
            }
        }

        /// <summary>
        /// Создание временной папки с уникальным именем и возвращение полного пути к ней
        /// </summary>
        /// <param name="defaultPath"> путь к папке расположения временной папки 
        /// (системная директория временных файлов по умолчанию) </param>
        /// <returns> Полный путь к папке </returns>
        public static string CreateTempDir(string defaultPath = "")
        {
            // maxPath starts empty, so the first test checks currPath itself. When that folder
            // exists, GUID names are drawn until one is unused. When currPath does not exist, the
            // loop never runs and currPath itself is created and returned, so a missing
            // "D:\Work\New" comes back as is. A failed create returns an empty string instead of
            // throwing.
            var currPath = string.IsNullOrWhiteSpace(defaultPath) ? Path.GetTempPath() : defaultPath;
            var maxPath = string.Empty;
            while (Directory.Exists(Path.Combine(currPath, maxPath)))
            {
                maxPath = Guid.NewGuid().ToString();
            }
            maxPath = Path.Combine(currPath, maxPath);
            try
            {
                Directory.CreateDirectory(maxPath);
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return maxPath;
        }

        /// <summary>
        /// Копирование файла с удалением атрибутов "только для чтения"
        /// </summary>
        /// <param name="source"> Исходный путь </param>
        /// <param name="destination"> Конечный путь </param>
        public static void CopyFileWithClearAttributes(string source, string destination, bool overwrite = false)
        {
            // Copying onto the same path, ignoring case, is skipped. A read-only destination would
            // block the overwrite, so its attributes are reset first. After the copy they are
            // reset again, so the copy does not keep a read-only flag from the source. With
            // overwrite false, an existing destination makes File.Copy throw.
            if (source.Equals(destination, StringComparison.InvariantCultureIgnoreCase))
                return;
            if (File.Exists(destination) & overwrite)
                File.SetAttributes(destination, FileAttributes.Normal);
            File.Copy(source, destination, overwrite);
            File.SetAttributes(destination, FileAttributes.Normal);
        }

        public static void ShowError(Exception exc)
        {
            // Shows both the exception message and its stack trace in a standard message box.
            MessageBox.Show(string.Format("{0} \n {1}", exc.Message, exc.StackTrace), Properties.Resources.Melrevio_Common_ErrorText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static void ShowError(string pmessage)
        {
            // Unlike the other ShowError overloads, this one goes through ArmMessageBox.
            ArmMessageBox.Show(pmessage, Properties.Resources.Melrevio_Common_ErrorText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// A call such as ShowError(fmt, "a", "b") binds to this string[] overload, while
        /// non-string arguments go to the object[] one. Both use string.Format, so a placeholder
        /// index beyond the values given throws FormatException.
        /// </summary>
        public static void ShowError(string pmessage, params string[] values)
        {
            MessageBox.Show(string.Format(pmessage, values), Properties.Resources.Melrevio_Common_ErrorText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static void ShowError(string pmessage, params object[] values)
        {
            MessageBox.Show(string.Format(pmessage, values), Properties.Resources.Melrevio_Common_ErrorText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static void ShowError(string pmessage, Exception exc)
        {
            MessageBox.Show(string.Format("{0} \n {1} \n {2}", pmessage, exc.Message, exc.StackTrace), Properties.Resources.Melrevio_Common_ErrorText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static void ShowInfo(string pmessage)
        {
            MessageBox.Show(pmessage, Properties.Resources.Melrevio_Common_InfoText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static DialogResult GetShowInfo(string pmessage)
        {
            return ArmMessageBox.Show(pmessage, Properties.Resources.Melrevio_Common_InfoText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static void ShowWarning(string pmessage)
        {
            MessageBox.Show(pmessage, Properties.Resources.Melrevio_ARM_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowInfoYesNo(string pmessage)
        {
            return ArmMessageBox.Show(pmessage, Properties.Resources.Melrevio_Common_InfoText, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);    
        }

        public static DialogResult ShowInfoYesNoCancel(string pmessage, IList<string> buttonsText = null)
        {
            // buttonsText is passed to ArmMessageBox unchanged.
            return ArmMessageBox.Show(pmessage, Properties.Resources.Melrevio_Common_InfoText, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk, buttonsText);
        }

        public static DialogResult ShowInfoYesNoWarning(string pmessage)
        {
            return MessageBox.Show(pmessage, Properties.Resources.Melrevio_ARM_Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowInfoOkCancelWarning(string pmessage)
        {
            // The second button, Cancel, is the default, so pressing Enter cancels.
            return MessageBox.Show(pmessage, Properties.Resources.Melrevio_ARM_Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        }


        public static void WriteLogStackTrace(string message, Exception exc)
        {
            // Written at Trace level. Only the exception's stack trace is logged next to message;
            // the exception's own message is not.
            Log.Trace(CultureInfo.CurrentCulture, string.Format("{0} - {1}", message, exc.StackTrace));
        }

        /// <summary>
        /// Расчет рассеяния координаты <c> Т </c> диаграммы
        /// </summary>
        /// <param name="x"> Координата Х </param>
        /// <param name="y"> Координата Y </param>
        /// <returns> Искомое значенме </returns>
        public static double GetAmplitude(double x, double y)
        {
            // Length of the vector (x, y); for example, (3, 4) gives 5.
            return Math.Sqrt((x * x) + (y * y));
        }

        public static int GetDecimalNumbCount(double val)
        {
            // Decimal places needed to show val. For 0.05, floor(log10 0.05) = -2, giving 2; 0.5
            // gives 1; any value of 1 or more gives 0. Log10 of zero or a negative number is
            // -Infinity or NaN, so only positive input gives a meaningful count.
            var count = (int)Math.Floor(Math.Log10(val));
            count = count > 0 ? 0 : Math.Abs(count);
            return count;
        }

        /// <summary>
        /// Расчет рассеяния углов диаграммы
        /// </summary>
        /// <param name="x"> Координата Х </param>
        /// <param name="y"> Координата Y </param>
        /// <returns> Искомое значенме </returns>
        public static double GetAngleAmplitude(short x, short y)
        {
            // Angle of the vector (x, y) in degrees, from -180 to 180. (1, 1) gives 45, (-1, 0)
            // gives 180 and (0, -5) gives -90, and the origin gives 0.
            double res = 0.0;
            if (x != 0)
                res = Math.Atan2((double)y, (double)x) * 180.0 / Math.PI;
            else if (y == 0)
                res = 0.0;
            else if (y > 0)
                res = 90.0;
            else
                res = -90.0;
            return res;
        }
        /// <summary>
        /// Возвращает угол в координатах <c> Х </c>, <c> Y </c>
        /// </summary>
        /// <param name="a"> Координата Х </param>
        /// <param name="b"> Координата Y </param>
        /// <returns> Значение угла </returns>
        public static double GetAngle(double a, double b)
        {
            // Angle of (a, b) in radians, normalised to the range 0 up to 2π. (1, -1) gives -π/4 +
            // 2π = 7π/4, (-1, 1) gives -π/4 + π = 3π/4 and (0, -2) gives 3π/2. The origin returns
            // 0 before any division.
            if ((a == 0.0) && (b == 0.0)) return 0.0;

            double result = 0.0;

            if (a != 0.0)
                result = (Math.Atan(b / a));
            else
                result = (b > 0 ? Math.PI / 2 : 3 * Math.PI / 2);

            if (a < 0) result += Math.PI;

            if ((b < 0) && (a > 0)) result += 2 * Math.PI;

            return result;
        }
        /// <summary>
        /// Расчет обратных функций
        /// </summary>
        /// <param name="num"> Номер функции </param>
        /// <param name="M"> Число Маха </param>
        /// <param name="k"> Значение константы для заданной функции </param>
        /// <returns> Результат </returns>
        public static double InverseFunc(uint num, double M, double k)
        {
            double result = 0.0;

            // num selects one of twelve curves, 0 to 11, each a function of M, and the chosen
            // value is multiplied by k. Any other num leaves result at 0, so the return is 0
            // whatever k is. Example: num 1 with M = 2 gives 13.5 / (2 - 1) = 13.5, times k. In
            // cases 0 to 9, M = 1 makes the denominator zero, and double division then yields
            // infinity or NaN rather than an exception.
            switch (num)
            {
                case 0:
                    result = 0.14 / (Math.Pow(M, 0.02) - 1);
                    break;
                case 1:
                    result = 13.5 / (M - 1);
                    break;
                case 2:
                    result = 80.0 / (M * M - 1);
                    break;
                case 3:
                    result = 120.0 / (M - 1);
                    break;
                case 4:
                    result = 0.0515 / (Math.Pow(M, 0.02) - 1) + 0.114;
                    break;
                case 5:
                    result = 19.61 / (M * M - 1) + 0.491;
                    break;
                case 6:
                    result = 28.2 / (M * M - 1) + 0.1217;
                    break;
                case 7:
                    result = 8.9341 / (Math.Pow(M, 2.0938) - 1) + 0.17966;
                    break;
                case 8:
                    result = 0.2663 / (Math.Pow(M, 1.2969) - 1) + 0.03393;
                    break;
                case 9:
                    result = 5.6143 / (M - 1) + 2.18592;
                    break;
                case 10:
                    result = 1 / (0.339 - (0.236 / M));
                    break;
                case 11:
                    result = 5.8 - 1.35 * Math.Log(M);
                    break;
            }

            return result * k;
        }
        public static double GetAsixStep(double step)
        {
            // Finds the smallest power of ten not below step: 37 passes 1 and 10 and stops at 100,
            // and 10 stops at 10 itself. When step is at most 1 the loop never runs, and the
            // result is 1 for values above 0.5 and 0.5 otherwise. So 0.3 gives 0.5, 0.7 gives 1,
            // and negative steps give 0.5.
            var value = 0;
            while (step > Math.Pow(10, value))
                value++;

            if (value == 0)
                step = step > 0.5 ? 1 : 0.5;
            else
                step = Math.Pow(10, value);

            return step;
        }
        public static double GetAsixLittleStep(double step)
        {
            // Steps below 0.5 are rounded to two decimals by formatting with F2 and parsing back,
            // both in the current culture, so 0.123 becomes 0.12 and 0.004 becomes 0. Larger steps
            // pass through unchanged.
            return step < 0.5 ? Convert.ToDouble(string.Format("{0:F2}", step)) : step;
        }

        public static int GetStringLength(string str)
        {
            return !string.IsNullOrEmpty(str) ? str.Length : 0;
        }

        /// <summary>
        /// Расчет количества дней, которые были потрачены 
        /// </summary>
        /// <param name="day"> День </param>
        /// <param name="month"> Месяц </param>
        /// <param name="year"> Год </param>
        /// <returns> Количество дней </returns>
        public static uint DateToCountDay(int day, int month, int year)
        {
            // Shifts the calendar to start in March, so January and February count as months 10
            // and 11 of the previous year and the leap day falls at the end of the year. Whole
            // centuries, years within the century and the month's days are then counted with
            // integer division, and the day is added. For 1 January 2000: month 10, year 1999, c =
            // 19, ya = 99, giving 693960 + 36159 + 306 + 1 + 1721119 = 2451545, the Julian day
            // number of that date.
            if (month > 2)
            {
                month -= 3;
            }
            else
            {
                month += 9;
                year--;
            }

            var c = (uint)(year / 100);
            var ya = (uint)(year - 100 * c);
            return (uint)((146097 * c) / 4 + (1461 * ya) / 4 + (153 * month + 2) / 5 + day + 1721119);
        }

        public static int GetFirstNumericInString(string s)
        {
            var num = string.Empty;
            // Collects the first run of consecutive digits and stops at the first non-digit after
            // it. "ab12c34" gives 12, and a string without digits gives 0. A run too long for int
            // makes int.Parse throw OverflowException.
            foreach (var chr in s)
            {
                if (char.IsDigit(chr))
                    num += chr.ToString();
                else if (num != string.Empty)
                {
                    break;
                }
            }
            return num == string.Empty ? 0 : int.Parse(num);
        }

        /// <summary>
        /// Путь к папке данных текущего пользователя с обязательным существованием подпапок компании и продукта
        /// </summary>
        public static string ApplicationData(bool includeProductVersion = false)
        {
            // Only builds the path: the roaming application-data folder, then the assembly's
            // company and product names, plus ProductVersion as one more folder when requested.
            // Nothing is created on disk here.
            var applicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var companyName = Application.CompanyName;
            var productName = Application.ProductName;
            var productVersion = Application.ProductVersion;
            var path = Path.Combine(applicationData, companyName, productName);

            if (includeProductVersion) // Add (optional) product version subdir
                path = Path.Combine(path, productVersion);

            return path;
        }
        /// <summary>
        /// Путь к папке верхнего уровня данных программы (без подпапки версии) и иные какие-нибудь вещи, непонятно...
        /// </summary>
        public static string GetCommonPath()
        {
            // The side effect comes first: the versioned folder from ApplicationData(true) is
            // deleted with all its contents, and any failure is only logged. The path returned is
            // the unversioned company\product folder with a trailing separator, and it is not
            // created.
            var appRoamingDataFolder = ApplicationData(true);

            try
            {
                if (Directory.Exists(appRoamingDataFolder))
                    Directory.Delete(appRoamingDataFolder, true);
            }
            catch (Exception e)
            {
                Log.Info(e.Message);
            }

            var applicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var companyName = Application.CompanyName;
            var commonPath = Application.ProductName;
            var path = Path.Combine(applicationData, companyName, commonPath);
            appRoamingDataFolder = path + Path.DirectorySeparatorChar;
            return appRoamingDataFolder;
        }

        /// <summary>
        /// Each read calls GetCommonComplexPath, so reading either property also deletes the
        /// versioned data folder and creates the shared DALBEZA folder. The database files
        /// themselves are not checked.
        /// </summary>
        public static string UsingMdbFilename { get {return Path.Combine(GetCommonComplexPath(), DbDirName, MdbFileName); } }
		public static string UsingMdwFilename { get {return Path.Combine(GetCommonComplexPath(), DbDirName, MdwFileName); } }


		/// <summary>
		/// Database files in the Data subfolder next to the running executable, independent of the
		/// user's profile.
		/// </summary>
		public static string LocalMdbFileName { get {return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DbDirName, MdbFileName); } }
        public static string LocalMdwFileName { get {return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DbDirName, MdwFileName); } }

        public static string GetCommonPathDB()
        {
            return Path.Combine(GetCommonPath(), DbDirName);
        }
        public static string GetLocalPathDB()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DbDirName);
        }

        public static string GetCommonComplexPath()
        {
            // Like GetCommonPath, it first deletes the versioned product folder. It then returns
            // company\DALBEZA with a trailing separator and creates that folder when it is
            // missing, so callers can write into it at once. Path.Combine with a single argument
            // returns AppDirName unchanged.
            var appRoamingDataFolder = ApplicationData(true);

            try
            {
                if (Directory.Exists(appRoamingDataFolder))
                    Directory.Delete(appRoamingDataFolder, true);
            }
            catch (Exception e)
            {
                Log.Info(e.Message);
            }

            var applicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var companyName = Application.CompanyName;
            var commonPath = Path.Combine(AppDirName);
            var path = Path.Combine(applicationData, companyName, commonPath);
            appRoamingDataFolder = path + Path.DirectorySeparatorChar;
            if (!Directory.Exists(appRoamingDataFolder))
                Directory.CreateDirectory(appRoamingDataFolder);

            return appRoamingDataFolder;
        }

        /// <summary>
        /// Метод устраняет в имени файла символы, которые не дают записать такой файл
        /// </summary>
        /// <param name="path"> Имя записываемого файла </param>
        /// <returns> Валидное имя файла </returns>
        public static string RemoveInvalidPathChars(string path)
        {
            // Every character that the platform reports as invalid in a path becomes '_'.
            // Directory separators are not in that set, so the folder structure is kept.
            var ch = Path.GetInvalidPathChars();
            Enumerable.ToList<char>(ch).ForEach((chr)=>
            {
                path = path.Replace(chr, '_');
            });
            return path;
        }

        public static bool CheckFileOrFolderNameForInvalidChars(string filename)
        {
            // The root is stripped first, so "C:\report.txt" is checked as "report.txt". An empty
            // remainder, which includes a null name and a bare root, counts as valid.
            string root = Path.GetPathRoot(filename);
            // Mono gives no root for a drive such as "C:"; it is taken as Windows takes it.
            if (string.IsNullOrEmpty(root) && filename != null)
                root = System.Text.RegularExpressions.Regex.Match(filename, @"^[A-Za-z]:\\?").Value;
            if (!string.IsNullOrEmpty(root))
                filename = filename.Replace(root, "");
            if (string.IsNullOrEmpty(filename))
                return true;
            // What remains must be a single name. Reserved device names such as CON, PRN, COM1 or
            // LPT2, with or without an extension, names starting with a dot, and any of \ ? * : "
            // | / are rejected, ignoring case. Because backslash is rejected, a path with
            // subfolders such as "Docs\a.txt" returns false.
            return System.Text.RegularExpressions.Regex.IsMatch(filename,
                            @"^(?!^(PRN|AUX|NUL|CON|COM\d|LPT\d|\..*)(\..+)?$)[^\\\?\*\:\""|/]+$",
                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
        public static bool CheckSizeOfFileForTerminal(string fileName, FileInfo fn = null)
        {
            // When fn is given it is used instead of fileName, which then only names the file in
            // the log. A missing file passes. A file larger than MaxFileSize bytes fails and is
            // logged: exactly 52428800 bytes passes, 52428801 does not.
            if (fn != null || File.Exists(fileName))
            {
                FileInfo fi = fn ?? new FileInfo(fileName);
                if (fi.Length > MaxFileSize)
                {
                    Log.Info(string.Format(Properties.Resources.FileCopyError, fileName) + " " + string.Format(Properties.Resources.FileSizeLargerAllowed, Properties.Resources.Size50Mb));
                    return false;
                }
            }
            return true;
        }

        public static string RemoveInvalidFileNameChars(string fname)
        {
            // Invalid path characters and then invalid file-name characters become '_'. The second
            // set includes separators and colons, so "a/b:c" on Windows becomes "a_b_c".
            fname = RemoveInvalidPathChars(fname);
            Array.ForEach(Path.GetInvalidFileNameChars(), (ch) =>
            {
                fname = fname.Replace(ch, '_');
            }
            );
            return fname;
        }

        /// <summary>
        /// Вывод сообщения об ошибке, если операция с буфером обмена невозможна
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static bool IsClipboardException(Exception e)
        {
            // Only an ExternalException with this exact error code counts as a busy clipboard: the
            // user sees an error box and true is returned. Every other exception, and null, gives
            // false without any message.
            var err = e as System.Runtime.InteropServices.ExternalException;
            if (null != err && err.ErrorCode == -2147221040) // буфер занят другой программой
            {
                ShowError(Properties.Resources.Common_IsClipboardException_Буфер_обмена_занят_другим_процессом_Повторите_попытку_позже_);
                return true;
            }
            return false;
        }

        /// <param name="handle"></param>
        /// <param name="enabled"></param>
        public static void SetNativeEnabled(IntPtr handle, bool enabled)
        {
            // Reads the current style, clears the disabled bit, and sets it again only when
            // disabling, so all other style bits stay as they were.
            SetWindowLong(handle, GWL_STYLE, (GetWindowLong(handle, GWL_STYLE) & ~WS_DISABLED) | (enabled ? 0 : WS_DISABLED));
        }
        
        /// <summary>
        /// Проверяет размер окна формы + корректировка
        /// </summary>
        /// <param name="form"></param>
        public static void FixFormSize(Form form)
        {
            // Applies only to a window in the normal state, not a maximised or minimised one.
            // Height and width are shrunk to the working area of the screen that holds the form,
            // and the location is not changed.
            if (form == null || form.WindowState != FormWindowState.Normal)
                return;

            if(form.Height > Screen.FromControl(form).WorkingArea.Height)
                form.Height = Screen.FromControl(form).WorkingArea.Height;

            if(form.Width > Screen.FromControl(form).WorkingArea.Width)
                form.Width = Screen.FromControl(form).WorkingArea.Width;
        }

        public static TEnum ToEnum<TEnum>(string strEnumValue, TEnum defaultValue)
        {
            // Enum.IsDefined with a string checks exact, case-sensitive member names, so a
            // lower-case variant or a numeric string returns defaultValue instead of reaching
            // Enum.Parse. A null string makes IsDefined throw ArgumentNullException.
            if (!Enum.IsDefined(typeof(TEnum), strEnumValue))
                return defaultValue;

            return (TEnum)Enum.Parse(typeof(TEnum), strEnumValue);
        }

        public static double ParseStringToDouble(string str)
        {
            // Blank text gives 0. Both '.' and ',' become the current culture's decimal separator,
            // so "1.5" and "1,5" both give 1.5 in any culture. A failed parse yields 0, because
            // TryParse sets result to 0 and its return value is not checked; "1,234.5" ends up
            // with two separators and gives 0.
            if (String.IsNullOrWhiteSpace(str))
                return 0;
            double result;
            Double.TryParse(str.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator).
                                Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), NumberStyles.Number, CultureInfo.CurrentCulture, out result);
            return result;
        }

        #region Отрисовка закладок контролов
        /// <summary>
        /// Fill colour for the selected tab in DrawTabItem.
        /// </summary>
        private static Color TabControlSelectedItemColor = Color.FromArgb(176, 218, 174);

        public static void DrawTabItem(object sender, DrawItemEventArgs e, TabControl tabControl)
        {
            // Meant as the DrawItem handler of an owner-drawn TabControl. An index past the last
            // page is ignored. The selected tab gets the green fill and the others get the system
            // Control colour, and the caption is drawn in black over the tab's whole bounds.
            if (tabControl.TabPages.Count <= e.Index)
                return;

            var backColor = (e.Index == tabControl.SelectedIndex) ? TabControlSelectedItemColor : SystemColors.Control;
            using (var b = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(b, e.Bounds);
            }
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, tabControl.TabPages[e.Index].Text, e.Font, e.Bounds, Color.Black);
            e.DrawFocusRectangle();
        }
        #endregion
        
        public static void SaveBmp(FileStream stream, System.Windows.Media.Imaging.BitmapSource bitmapSource)
        {
            // Writes bitmapSource as an uncompressed BMP: a 14-byte file header, a 40-byte info
            // header, a two-entry palette only for 1 bit per pixel, then the rows from bottom to
            // top, as a positive height requires. Disposing the BinaryWriter at the end also
            // closes stream, so the stream cannot be used after the call.
            if (stream == null || bitmapSource == null)
                return;
            
            int width = bitmapSource.PixelWidth;
            int height = bitmapSource.PixelHeight;
            int bitsPerPixel = bitmapSource.Format.BitsPerPixel;

            // bytesPerPixel holds the row stride in bytes, rounded up to a multiple of four as BMP
            // rows require. For example, 10 pixels at 24 bits take (240 + 7) / 8 = 30 bytes,
            // padded to 32.
            int bytesPerPixel = (width * bitsPerPixel + 7) / 8;
            bytesPerPixel = (bytesPerPixel + 3) & ~3;
            byte[] pixelData =
            new byte[height * bytesPerPixel];
            bitmapSource.CopyPixels(pixelData, bytesPerPixel, 0);
            // For 1 bit per pixel the header size includes the 8-byte palette, so the pixel-data
            // offset written below is 14 + 48 = 62; otherwise it is 14 + 40 = 54.
            int dibSize = (bitsPerPixel == 1) ? (40 + 2 * 4) : (40);
            int fileHeaderSize = 14;
            int size = fileHeaderSize + dibSize + pixelData.Length;           
            using (var bw = new BinaryWriter(stream))
            {
                // File header
                bw.Write((ushort)0x4D42);       // File type
                bw.Write((int)size);            // File size
                bw.Write((ushort)0);            // Reserved1
                bw.Write((ushort)0);            // Reserved2
                bw.Write((int)(fileHeaderSize + dibSize));  //dibHeaderSize
                // DIB Header
                bw.Write((int)40);              // HeaderSize
                bw.Write((int)width);           // Width
                bw.Write((int)height);          // Height
                bw.Write((ushort)(1));          // Planes
                bw.Write((ushort)bitsPerPixel); // BitsPerPixel
                bw.Write((int)0);               // Compression
                bw.Write((int)pixelData.Length);    //ImageSize
                // 2835 pixels per metre is about 72 dpi.
                bw.Write((int)(2835));          // Xpxm
                bw.Write((int)(2835));          // Ypxm
                bw.Write((int)((bitsPerPixel == 1)?2:0));    //ColorsUsed
                bw.Write((int)0);               // ColorsImportant                //Palette
                // Palette entries are stored as blue, green, red and a reserved byte: black first,
                // then white.
                if (bitsPerPixel == 1) {
                    bw.Write((byte)(0x00));
                    bw.Write((byte)(0x00));
                    bw.Write((byte)(0x00));
                    bw.Write((byte)(0x00));
                    bw.Write((byte)(0xFF));
                    bw.Write((byte)(0xFF));
                    bw.Write((byte)(0xFF));
                    bw.Write((byte)(0x00));
                }
                // Pixel data                
                for (int y = height-1; y >= 0; y--)
                    bw.Write(pixelData, y * bytesPerPixel, bytesPerPixel);           
            }
        }

        /// <summary>
        /// Коды типа значения SV (LzgCpuSvStates.Type); named by 019's CPU SV inputs correction, which counts the current channels.
        /// </summary>
        public static class SV_VALUE_NUMBER
        {
            public const int CURRENT = 0;
        }
    }
}
