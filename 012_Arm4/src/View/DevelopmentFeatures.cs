/*
 * View models for the rows of a software update screen, each holding one chosen file: a
 * configuration archive, a core archive, or an sh.rtb/sh.elf file. ParseFile is the public entry
 * point. It resets the row, clears a private temporary folder, then calls the overridable
 * VirtualParseFile, which unpacks and checks the file and sets FileName only when every check
 * passes. Any exception becomes the row's Error text, which the view reads through IDataErrorInfo.
 * Version properties compare the parsed file against the owner's terminal configuration. Each row
 * owns its temp folder, created in the constructor and deleted in the finalizer.
 */
using Melrevio.CZGLib.CZGFileIO;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using Arm4.Model;
using Cfg.IO;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    /// <summary>
    /// Error is the row's single validation message. HasFile becomes true only after a subclass
    /// sets FileName on a successful parse, because every reset sets FileName to the empty string.
    /// </summary>
    internal abstract class FileDataRowViewModel : ViewModelBase<SoftwareUpdateViewModel>, IDataErrorInfo
    {
        /// <summary>
        /// Each instance gets a fresh random subfolder of the system temp path, so rows never share
        /// unpacked files.
        /// </summary>
        public string TempFolder { get; protected set; }
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public string FileName { get; set; }
        private string _visibleFileName;
        public string VisibleFileName
        {
            get { return _visibleFileName; }
            protected set
            {
                _visibleFileName = value;
                OnPropertyChanged(nameof(VisibleFileName));
            }
        }

        public CZGVersion CzgVersion { get; protected set; }
        public CZGVersion LzgVersion { get; protected set; }

        public bool HasFile => !string.IsNullOrEmpty(FileName);

        private bool _isVisible = true;
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        private bool _isReadonly;
        public bool IsReadonly
        {
            get { return _isReadonly; }
            set
            {
                _isReadonly = value;
                OnPropertyChanged(nameof(IsReadonly));
            }
        }

        public string Error { get; private set; } = null;
        /// <summary>
        /// Every property name gets the same message, so a bound control shows the row's error
        /// whichever property it binds.
        /// </summary>
        public string this[string name] => Error;

        internal FileDataRowViewModel(SoftwareUpdateViewModel owner)
            : base(owner)
        {
            // Path.GetRandomFileName only produces a random name and creates nothing;
            // ClearTempFolder then creates the directory.
            TempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            ClearTempFolder();
        }

        /// <summary>
        /// Returns true when VirtualParseFile completes without throwing. A ValidationException
        /// message is shown as is, while any other exception is logged and replaced by the generic
        /// parsing error. VisibleFileName keeps the chosen path in every case, but FileName stays
        /// empty unless the override set it.
        /// </summary>
        public bool ParseFile(string fileName)
        {
            Error = null;
            FileName = String.Empty;
            VisibleFileName = fileName;
            // Old unpacked files are deleted first so that a previous archive's contents cannot
            // satisfy the existence checks for the new one.
            ClearTempFolder();

            try
            {
                VirtualParseFile(fileName);
            }
            catch (ValidationException ex)
            {
                Error = ex.Message;
                VisibleFileName = fileName;
            }
            catch (Exception ex)
            {
                Logging.Error(Resources.ErrorParsingFile, ex);
                Error = Resources.ErrorParsingFile;
                VisibleFileName = fileName;
            }

            return Error == null;
        }

        /// <summary>
        /// The base version only repeats the reset. The overrides in this file do not call it; they
        /// rely on ParseFile having already done the reset.
        /// </summary>
        protected virtual void VirtualParseFile(string fileName)
        {
            Error = null;
            FileName = String.Empty;
            VisibleFileName = fileName;
            ClearTempFolder();
        }

        protected void ClearTempFolder()
        {
            if (Directory.Exists(TempFolder))
                Directory.Delete(TempFolder, true);
            Directory.CreateDirectory(TempFolder);
        }

        /// <summary>
        /// Unlike ParseFile, this leaves the temp folder and the version properties as they are.
        /// </summary>
        public virtual void ClearData()
        {
            Error = null;
            FileName = String.Empty;
            VisibleFileName = String.Empty;
        }

        /// <summary>
        /// Removes the unpacked files when the object is collected, so the folder lives until then.
        /// </summary>
        ~FileDataRowViewModel()
        {
            if (Directory.Exists(TempFolder))
                Directory.Delete(TempFolder, true);
        }
    }

    /// <summary>
    /// Row for a configuration archive. After unpacking, it keeps the path of the extracted czg
    /// file and its two version numbers.
    /// </summary>
    internal class CfgRowViewModel : FileDataRowViewModel
    {
        public string CzgFileName { get; private set; }

        public bool IsDown7107 => CzgVersion != null && CzgVersion < "4.5.0.7" &&
                                  Owner.Terminal.Config.CzgVersion >= "4.5.0.7";
        public bool IsUp7107 => CzgVersion != null && CzgVersion >= "4.5.0.7" &&
                                Owner.Terminal.Config.CzgVersion < "4.5.0.7";
        public bool IsUp7109Or8002 => CzgVersion != null && CzgVersion >= "4.5.0.9"
                                      && CzgVersion != "5.0.0.0"
                                      && CzgVersion != "5.0.0.1";

        public CfgRowViewModel(SoftwareUpdateViewModel owner)
            : base(owner)
        { }

        /// <summary>
        /// Cuts everything from the last underscore and appends Features.ArhFileExtension, so a
        /// title cfg_2.x becomes cfg followed by that extension. A title without '_' makes
        /// LastIndexOf return -1, and Substring then throws.
        /// </summary>
        public void RemoveIndexOfTitle()
        {
            Title = Title.Substring(0, Title.LastIndexOf('_')) + Features.ArhFileExtension;
        }

        protected override void VirtualParseFile(string fileName)
        {
            ArhFile.UnPack(fileName, TempFolder, ArhPasswordType.Config);

            // The czg file inside the archive must carry the name of the terminal's current config
            // file with the czg extension; any other name fails as an invalid structure.
            var retFilePath = Path.Combine(TempFolder,
                Path.ChangeExtension(Path.GetFileName(Owner.Terminal.ConfigFileName), Features.CzgFileExtension));

            if (!File.Exists(retFilePath))
                throw new ValidationException(Resources.InvalidFileStructure);

            CzgFileName = retFilePath;

            var etalDoc = new ETALDocument(retFilePath, false);
            ETALSection versionSection = etalDoc.GetSection("Version");
            // Ver and VerLzg in the Version section must both parse, otherwise the archive is
            // rejected.
            string czgVersionStr = ShIniFile.GetStringParameterValue(versionSection, "Ver");
            string lzgVersionStr = ShIniFile.GetStringParameterValue(versionSection, "VerLzg");

            CZGVersion czgVersion = default(CZGVersion);
            if (!CZGVersion.TryParse(czgVersionStr, out czgVersion))
                throw new ValidationException(Resources.InvalidFileStructure);
            CZGVersion lzgVersion = default(CZGVersion);
            if (!CZGVersion.TryParse(lzgVersionStr, out lzgVersion))
                throw new ValidationException(Resources.InvalidFileStructure);

            // Verification reads CzgFileName, which is why CzgFileName is assigned before this
            // call.
            Verification();

            // The results are stored only after every check has passed, so setting FileName here
            // is what makes HasFile true.
            CzgVersion = czgVersion;
            LzgVersion = lzgVersion;
            FileName = fileName;
        }

        /// <summary>
        /// The Project section may name a flexible-logic file and an IEC 61850 model file, and each
        /// one it names must be in the unpacked archive. Only the file name part is kept, so any
        /// stored directory is ignored and the file is looked up directly in TempFolder. Blank
        /// entries require no file.
        /// </summary>
        private void Verification()
        {
            var etalDoc = new ETALDocument(CzgFileName, false);
            ETALSection projectSection = etalDoc.GetSection("Project");
            string hfl = ShIniFile.GetStringParameterValue(projectSection, "FileNameFlexLog");
            string icdFileName =
                ShIniFile.GetStringParameterValue(projectSection, "FileNameModel61850");

            if (!string.IsNullOrWhiteSpace(hfl))
            {
                hfl = Path.Combine(TempFolder, Path.GetFileName(hfl));
                if (!File.Exists(hfl))
                    throw new ValidationException(string.Format(Resources.ThereIsNoFlexibleLogicSchemaFileInTheArchive,
                        (Path.GetFileName(hfl))));
            }

            if (!string.IsNullOrWhiteSpace(icdFileName))
            {
                icdFileName = Path.Combine(TempFolder, Path.GetFileName(icdFileName));
                if (!File.Exists(icdFileName))
                    throw new ValidationException(
                        string.Format(Resources.ThereIsNoIec61850ModelFileInTheArchive0,
                            (Path.GetFileName(icdFileName))));
            }
        }


        /// <summary>
        /// Tries a full open of the configuration with the given lzg file, the extracted czg file
        /// and the archive. Any exception becomes false, and its details are dropped.
        /// </summary>
        public bool CheckLoadConfig(string lzgFileName)
        {
            bool openResult = true;

            try
            {
                CzgConfigFactory.Open(lzgFileName, CzgFileName, FileName, string.Empty, true, false);
            }
            catch (Exception)
            {
                openResult = false;
            }

            return openResult;
        }
    }

    /// <summary>
    /// Row for the core archive. Archives whose header version is below HeaderVerion4 are unpacked
    /// and checked; newer ones are accepted without unpacking and flagged by Is1102.
    /// </summary>
    internal class CoreRowViewModel : FileDataRowViewModel
    {
        public const string CoreFileName = "core.arh";

        public bool IsUp7107 => LzgVersion != null && LzgVersion >= "4.1.0.7" && Owner.Terminal.Config.LzgVersion < "4.1.0.7";

        public string LzgFileName { get; private set; }

        public bool Is1102 { get; private set; }

        /// <summary>
        /// The location of sh.rtb once an older core archive has been unpacked into this row's
        /// folder.
        /// </summary>
        public string ShRtbFileName => Path.Combine(TempFolder, ShRtbRowViewModel.ShRtbFileName);

        public CoreRowViewModel(SoftwareUpdateViewModel owner)
            : base(owner)
        {
            Title = CoreFileName;
        }

        protected override void VirtualParseFile(string fileName)
        {
            // Resetting first means a row that held a newer archive does not keep the flag when an
            // older one is parsed.
            Is1102 = false;
            var arhVersion = Melrevio.CZGLib.CZGFileIO.ArhFile.GetArhVersion(fileName);

            if (arhVersion < Melrevio.CZGLib.CZGFileIO.ArhVersion.HeaderVerion4)
            {
                ArhFile.UnPack(fileName, TempFolder, ArhPasswordType.Core);
                string lzgFilePath = Path.Combine(TempFolder, Features.LzgFileName);
                if (!File.Exists(lzgFilePath))
                {
                    Logging.Error(string.Format(Resources.ThereIsNoFileInTheArchive0, lzgFilePath));
                    throw new ValidationException(Resources.InvalidFileStructure);
                }

                LzgConfig2 lzgConfig = new LzgConfig2();
                lzgConfig.Load(lzgFilePath, true, string.Empty);

                if (lzgConfig.LZGVersion < (CZGVersion)"5.0.0.0" && !File.Exists(ShRtbFileName))
                {
                    Logging.Error(string.Format(Resources.ThereIsNoFileInTheArchive0, ShRtbFileName));
                    throw new ValidationException(Resources.InvalidFileStructure);
                }
                
                LzgVersion = lzgConfig.LZGVersion;
                LzgFileName = lzgFilePath;
                FileName = fileName;
            }
            else
            {
                // Nothing is unpacked in this branch, so it sets neither LzgFileName nor
                // LzgVersion.
                FileName = fileName;
                Is1102 = true;
            }
        }

        public override void ClearData()
        {
            base.ClearData();

            Is1102 = false;
        }
    }

    /// <summary>
    /// Inherits the core row's properties but replaces its parsing: the chosen file is accepted as
    /// it is, with no unpacking or checks.
    /// </summary>
    internal class ShRtbRowViewModel : CoreRowViewModel
    {
        public const string ShRtbFileName = "sh.rtb";
        public const string ShElfFileName = "sh.elf";

        public ShRtbRowViewModel(SoftwareUpdateViewModel owner)
            : base(owner)
        {
            // The title depends on the terminal's Cfg300 flag, which selects the elf name or the
            // rtb name.
            Title = owner.Terminal.Cfg300 ? ShElfFileName : ShRtbFileName;
        }

        protected override void VirtualParseFile(string fileName)
        {
            FileName = fileName;
        }
    }
}
