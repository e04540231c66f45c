using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NLog;
using Melrevio.Common;
using Melrevio.DcfParser;
using Melrevio.Gate.RegManager;
using Melrevio.Gate.DeviceConnection;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Gate.OscManager;

namespace Melrevio.Gate
{
    internal class GateTerminal
    {
        #region Поля

        private static readonly Logger Log = LogManager.GetLogger("Melrevio.Gate");

        internal readonly DeviceConnectionObj Owner;

        internal int FactoryNumber { get; private set; }
        internal TermInfo TerminalInfo;
        internal string DcfFileName { get; private set; }
        // ReSharper disable once InconsistentNaming
        internal string BasePath = string.Empty;

        internal OscillInfo OscillInfo;
        private LoadedOscillInfo _loadedOscillInfo;
        internal TermRegistrator3 GateRegistrator { get; set; }
        //Регистратор для 103 протокола
        internal TermRegistratorE1 RegistratorE1 { get; set; }
        //Регистратор для 61850 протокола
        internal TermRegistratorBE2704 RegistratorBE2704 { get; set; }
        internal Encoding Encoding { get; private set; }
        internal bool СheckingOscillList { get; set; }
        #endregion

        #region .ctor

        public GateTerminal(DeviceConnectionObj owner, TermInfo termInfo)
        {

            GateRegistrator = null;
            Owner = owner;
            TerminalInfo = termInfo;
            // A null termInfo takes the 866 branch. Initialize then returns at once, leaving
            // BasePath empty and creating no registrator or oscillogram record.
            Encoding = termInfo != null && (termInfo.CVER_ >= new CZGVersion(6, 0, 0, 0))
                ? new UTF8Encoding()
                : Encoding.GetEncoding(866);
            Initialize();

        }
        #endregion

        #region Методы

        /// <summary>
        /// Удаление временных файлов библиотеки DotNetZip, котоые остались после работы библиотеки в случае, когда архивация произведена неудачно. 
        /// Вызывается 1. при инициализации устройства 2. перед упаковкой архива при долгой сессии 3. в конце сессии 
        /// </summary>
        private void DeleteTempFiles()
        {
            if (LogUtil.ZipPackerFlag)
                return;

            // Only DotNetZip*.tmp files in the archive folder are removed. The first failing
            // delete ends the loop and is logged only at debug level, so the remaining files wait
            // for the next call.
            var tempZipFiles = Directory.GetFiles(Owner.Owner.GatePathSettings.ArcFolder, "DotNetZip*.tmp");
            try
            {
                foreach (var fileName in tempZipFiles)
                    File.Delete(fileName);
            }
            catch (Exception)
            {
                Gate.Log.Debug(Melrevio.Gate.Properties.Resources.TempFilesDeletingError);
            }
        }

        private void Initialize()
        {
            if (TerminalInfo == null) return;

            string ptString = TerminalInfo.PortTypeAsString();

            // The folder name joins terminal id, name, number and port text. For example, id 3,
            // name T1, number 12 and port P give 3_T1_12_P\. The trailing backslash is needed
            // because CreateLocalTerminalFile appends file names by plain concatenation.
            BasePath = Path.Combine(Owner.Owner.GatePathSettings.NetFolder, string.Format("{0}_{1}_{2}_{3}\\",
                                                                                              TerminalInfo.TERM_ID_,
                                                                                              TerminalInfo.NAME_,
                                                                                              TerminalInfo.NUM_,
                                                                                              ptString));

            if (!Directory.Exists(BasePath)) Directory.CreateDirectory(BasePath);

            // At most one of these two registrators is created, depending on the line protocol;
            // any other protocol leaves both null. GateRegistrator is not set here and stays null
            // from the constructor.
            if (Owner.LineOptions.ProtocolType.Value == DeviceProtocols.DevProtocolType.Iec103) 
                RegistratorE1 = new TermRegistratorE1(this);
            if (Owner.LineOptions.ProtocolType.Value  == DeviceProtocols.DevProtocolType.Iec61850)
                RegistratorBE2704 = new TermRegistratorBE2704(this);
            // Cleanup runs now and is also stored in LogUtil.DeleteTempFiles for later calls. Each
            // terminal that initializes replaces that delegate with its own.
            DeleteTempFiles();
            // Удаление временных файлов в случае некорректного завершения работы библиотеки DotNetZip
            LogUtil.DeleteTempFiles = DeleteTempFiles;
            _loadedOscillInfo = new LoadedOscillInfo();
            // A stored record keyed by the terminal's CheckSum is reused. If none is returned, an
            // empty record tagged with that checksum is started.
            OscillInfo = _loadedOscillInfo.ReadLoadedOscillInfo(TerminalInfo.CheckSum) ?? new OscillInfo { TerminalInfoHash = TerminalInfo.CheckSum };
            СheckingOscillList = true;
        }

        internal string CreateLocalTerminalFile(string terminalFile)
        {
            string path = BasePath;
            if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
            // Returns a path only and creates no file. The path is BasePath plus the file name
            // part of terminalFile.
            path += Path.GetFileName(terminalFile);
            return path;
        }

        internal string CreateLocalTerminalTempFile(string terminalFile)
        {
            // Each call makes a new GUID-named subfolder, so two calls for the same file name get
            // different paths.
            var path = Path.Combine(BasePath, Guid.NewGuid().ToString());
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            return Path.Combine(path, Path.GetFileName(terminalFile));
        }

        internal string GetDcfFilePath()
        {
            // For example, factory number 1234 gives BasePath\1234.dcf; before SetFactoryNumber it
            // is 0.dcf.
            return Path.Combine(BasePath, FactoryNumber + ".dcf");
        }

        /// <summary>
        /// Records the number and derives the DCF path. It then copies a cached DCF named after the
        /// number from the shared Devices folder under ApplicationData, and finally reads caption,
        /// protected object, name and program version from the DCF into TerminalInfo.
        /// </summary>
        internal void SetFactoryNumber(int number)
        {
            FactoryNumber = number;
            TerminalInfo.CZG_NAME_ = FactoryNumber + ".dcf";
            // In the default unchecked context the cast keeps only the low 16 bits, so 70000
            // becomes 4464.
            TerminalInfo.NUM_ = (ushort)number; 
            DcfFileName = GetDcfFilePath();
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SYBENOR", "Common", "Devices");
            if (Directory.Exists(folder))
            {
                string cachedPath = null;
                foreach (var filePath in Directory.EnumerateFiles(folder))
                {
                    uint hash;
                    // Files whose name is not an unsigned integer are skipped, and the first file
                    // whose number equals FactoryNumber is used. A negative FactoryNumber never
                    // matches.
                    if (!UInt32.TryParse(Path.GetFileNameWithoutExtension(filePath), out hash)) continue;
                    if (hash != FactoryNumber) continue;
                    cachedPath = filePath;
                    break;
                }
                if (!String.IsNullOrEmpty(cachedPath) && File.Exists(cachedPath))
                {
                    try
                    {
                        File.Copy(cachedPath, DcfFileName, true);
                        // Resetting the attributes clears a read-only flag carried over from the
                        // cache, so a later overwriting copy can replace the file.
                        File.SetAttributes(DcfFileName, FileAttributes.Normal);
                    }
                    catch (UnauthorizedAccessException) { Log.Info(Properties.Resources.FileAccess_Error, cachedPath); }
                    catch (IOException) { Log.Info(Properties.Resources.FileIO_Error, cachedPath); }
                    catch (Exception ex) { Log.Info(ex.Message); }
                }
            }
            // An empty DcfFileName means no configuration is available. Otherwise the file,
            // whether copied just now or already present, is parsed.
            if (!File.Exists(DcfFileName)) DcfFileName = String.Empty;
            else
            {
                using (var fileStream = new FileStream(DcfFileName, FileMode.Open))
                {
                    var device = E1Device.CreateDeviceFromDcf(fileStream);
                    // Each value is trimmed and has its double quotes removed; the keys are the
                    // Russian property names used in the DCF.
                    TerminalInfo.CAPTION_ = device.Properties["Название объекта"].Trim().Replace("\"", "");
                    TerminalInfo.PROTECT_OBJ_ = device.Properties["Место установки"].Trim().Replace("\"", "");
                    TerminalInfo.NAME_ = device.Properties["Название"].Trim().Replace("\"", "");
                    TerminalInfo.CVER_ = device.Properties["Версия программы"].Trim().Replace("\"", "");
                }
            }
        }

        internal void ProvideConfig(string path)
        {
            // The path uses the current FactoryNumber. On access or I/O errors the path is cleared
            // only if no earlier DCF exists there, and other exceptions propagate.
            DcfFileName = GetDcfFilePath();
            try
            {
                File.Copy(path, DcfFileName, true);
                File.SetAttributes(DcfFileName, FileAttributes.Normal);
                // Runs only after the copy and the attribute reset have succeeded.
                Owner.StartGetFactoryNumberTask(this);
            }
            catch (UnauthorizedAccessException)
            {
                if (!File.Exists(DcfFileName)) DcfFileName = String.Empty;
            }
            catch (IOException)
            {
                if (!File.Exists(DcfFileName)) DcfFileName = String.Empty;
            }
        }

        internal void SaveLoadedOscilList()
        {
            // Needs Initialize to have run with a TerminalInfo, because otherwise
            // _loadedOscillInfo and OscillInfo are null; the same holds for
            // CheckLoadedOscillPathsList.
            _loadedOscillInfo.OverwriteLoadedOscillInfo(OscillInfo);
        }

        internal Dictionary<string, OscillParams> CheckLoadedOscillPathsList(List<string> oscFileNames)
        {
            return _loadedOscillInfo.CheckLoadedOscillPathsList(oscFileNames, OscillInfo.OscillPathsList);
        }
        #endregion
    }
}
