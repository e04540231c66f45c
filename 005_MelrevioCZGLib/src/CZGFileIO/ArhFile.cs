using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Melrevio.CZGLib.CZGFileIO
{
    /// <summary>
    /// ARH-файл: the project archive that holds the configuration (.czg), its resources (.rsx.xml)
    /// and the models beside it. Opening one unpacks it into TempDir, where its files are read and
    /// written by name; Dispose packs TempDir back into the archive when a file was opened for
    /// writing or ArhVersion was set, and removes TempDir. Files are kept as ZIP entries; the
    /// version is kept by name in an entry of its own that GetFiles does not list.
    /// </summary>
    public sealed class ArhFile : IDisposable
    {
        private const string VersionEntryName = ".arhversion";

        private ArhVersion _arhVersion;
        private bool _changed;

        public string FileName { get; }

        /// <summary>Folder holding the unpacked files while the archive is open.</summary>
        public string TempDir { get; }

        /// <summary>Version written when the archive is packed; setting it repacks on Dispose.</summary>
        public ArhVersion ArhVersion
        {
            get { return _arhVersion; }
            set
            {
                _arhVersion = value;
                _changed = true;
            }
        }

        public ArhFile(string fileName) : this(fileName, ArhVersion.None)
        {
        }

        /// <summary>
        /// Opens <paramref name="fileName"/>, or prepares a new archive when it does not exist.
        /// A version other than None is written on Dispose; None keeps the archive's own.
        /// </summary>
        public ArhFile(string fileName, ArhVersion arhVersion)
        {
            FileName = Path.GetFullPath(fileName);
            TempDir = Path.Combine(Path.GetTempPath(), "arh_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TempDir);
            _arhVersion = File.Exists(FileName) ? Unpack(FileName, TempDir) : ArhVersion.None;
            if (arhVersion != ArhVersion.None)
                ArhVersion = arhVersion;
        }

        /// <summary>Names (relative to the archive root) of the files that match the pattern, e.g. "*.czg".</summary>
        public IEnumerable<string> GetFiles(string searchPattern)
        {
            var option = searchPattern.Contains(Path.DirectorySeparatorChar) || searchPattern.Contains('/')
                ? SearchOption.TopDirectoryOnly
                : SearchOption.AllDirectories;
            return Directory.GetFiles(TempDir, searchPattern, option)
                .Select(path => path.Substring(TempDir.Length + 1))
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        public long GetFileSize(string name)
        {
            return new FileInfo(GetFullFileName(name)).Length;
        }

        /// <summary>Path of the unpacked file <paramref name="name"/>.</summary>
        public string GetFileName(string name)
        {
            return GetFullFileName(name);
        }

        public string GetFullFileName(string name)
        {
            return Path.Combine(TempDir, name);
        }

        /// <summary>Opens a file of the archive; opening for writing makes Dispose repack the archive.</summary>
        public Stream OpenFile(string name, FileMode mode, FileAccess access)
        {
            var path = GetFullFileName(name);
            if ((access & FileAccess.Write) != 0)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                _changed = true;
            }
            return new FileStream(path, mode, access);
        }

        /// <summary>Packs the archive into <paramref name="fileName"/> now; saving to its own file leaves nothing for Dispose to repack.</summary>
        public void Save(string fileName)
        {
            var path = Path.GetFullPath(fileName);
            Pack(TempDir, path, _arhVersion);
            if (path == FileName)
                _changed = false;
        }

        public void Dispose()
        {
            try
            {
                if (_changed)
                    Pack(TempDir, FileName, _arhVersion);
            }
            finally
            {
                if (Directory.Exists(TempDir))
                    Directory.Delete(TempDir, true);
            }
        }

        /// <summary>Version the archive was packed with; None when the file is missing or no archive.</summary>
        public static ArhVersion GetArhVersion(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return ArhVersion.None;
            try
            {
                using (var zip = ZipFile(fileName, ZipArchiveMode.Read))
                    return ReadVersion(zip);
            }
            catch (InvalidDataException)
            {
                return ArhVersion.None;
            }
        }

        /// <summary>True when the archive holds every named file (names compared without case).</summary>
        public static bool ArhContainsFiles(string fileName, params string[] names)
        {
            if (!File.Exists(fileName))
                return false;
            using (var zip = ZipFile(fileName, ZipArchiveMode.Read))
            {
                var entries = zip.Entries.Select(e => e.FullName.Replace('/', Path.DirectorySeparatorChar)).ToList();
                return names.All(name => entries.Any(e => string.Equals(e, name, StringComparison.OrdinalIgnoreCase)
                                                          || string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase)));
            }
        }

        /// <summary>Unpacks all files of the archive into <paramref name="directory"/>.</summary>
        public static void ExtractArhTo(string fileName, string directory)
        {
            Directory.CreateDirectory(directory);
            Unpack(fileName, directory);
        }

        /// <summary>Adds the files of <paramref name="folder"/> to the archive under <paramref name="folderNameInArh"/>.</summary>
        public static void AddFolderToArh(string folder, string folderNameInArh, string arhFileName)
        {
            using (var arh = new ArhFile(arhFileName))
            {
                foreach (var path in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    var name = Path.Combine(folderNameInArh, path.Substring(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar).Length + 1));
                    using (var source = File.OpenRead(path))
                    using (var target = arh.OpenFile(name, FileMode.Create, FileAccess.Write))
                        source.CopyTo(target);
                }
            }
        }

        private static ZipArchive ZipFile(string fileName, ZipArchiveMode mode)
        {
            var stream = mode == ZipArchiveMode.Read
                ? new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)
                : new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
            return new ZipArchive(stream, mode, false, Encoding.UTF8);
        }

        private static ArhVersion ReadVersion(ZipArchive zip)
        {
            var entry = zip.GetEntry(VersionEntryName);
            if (entry == null)
                return ArhVersion.None;
            using (var reader = new StreamReader(entry.Open()))
            {
                ArhVersion version;
                return Enum.TryParse(reader.ReadToEnd().Trim(), out version) ? version : ArhVersion.None;
            }
        }

        private static ArhVersion Unpack(string fileName, string directory)
        {
            using (var zip = ZipFile(fileName, ZipArchiveMode.Read))
            {
                foreach (var entry in zip.Entries.Where(e => e.FullName != VersionEntryName && !e.FullName.EndsWith("/")))
                {
                    var path = Path.GetFullPath(Path.Combine(directory, entry.FullName.Replace('/', Path.DirectorySeparatorChar)));
                    // Entries that would land outside the folder are skipped.
                    if (!path.StartsWith(Path.GetFullPath(directory), StringComparison.Ordinal))
                        continue;
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (var source = entry.Open())
                    using (var target = File.Create(path))
                        source.CopyTo(target);
                }
                return ReadVersion(zip);
            }
        }

        private static void Pack(string directory, string fileName, ArhVersion version)
        {
            var folder = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            var tempFile = fileName + ".tmp";
            using (var zip = ZipFile(tempFile, ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry(VersionEntryName).Open()))
                    writer.Write(version.ToString());
                foreach (var path in Directory.GetFiles(directory, "*", SearchOption.AllDirectories).OrderBy(p => p, StringComparer.Ordinal))
                {
                    var name = path.Substring(directory.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
                    using (var source = File.OpenRead(path))
                    using (var target = zip.CreateEntry(name).Open())
                        source.CopyTo(target);
                }
            }
            if (File.Exists(fileName))
                File.Delete(fileName);
            File.Move(tempFile, fileName);
        }

        /// <summary>Version argument of the archiver's command line for packing in the given format.</summary>
        public static string GetArchiveVersion(ArhVersion version)
        {
            return version == ArhVersion.None ? string.Empty : "-v " + version;
        }

        /// <summary>Removes a file from the archive (named by 019's backup restore); Dispose repacks it.</summary>
        public void Delete(string name)
        {
            File.Delete(GetFullFileName(name));
            _changed = true;
        }

        /// <summary>Copies the file at <paramref name="path"/> into the archive under <paramref name="nameInArh"/>, or under its own name when that is null; Dispose repacks it.</summary>
        public void AddFile(string path, string nameInArh)
        {
            var target = GetFullFileName(nameInArh ?? Path.GetFileName(path));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(path, target, true);
            _changed = true;
        }

        /// <summary>
        /// Unpacks the archive into <paramref name="directory"/> and returns the full names of the
        /// files written there; null when the archive cannot be read. The archive carries no
        /// password here, so every password type reads the same.
        /// </summary>
        public static string[] UnPack(string fileName, string directory, ArhPasswordType passwordType)
        {
            try
            {
                Directory.CreateDirectory(directory);
                Unpack(fileName, directory);
                return Directory.GetFiles(directory, "*", SearchOption.AllDirectories);
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>
        /// Packs <paramref name="directory"/> (the folder the configuration was saved in) into the
        /// archive <paramref name="fileName"/>; false when the archive cannot be written.
        /// </summary>
        public static bool PackConf(CZG2.CzgConfig2 config, string fileName, string directory)
        {
            try
            {
                Pack(Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar), Path.GetFullPath(fileName), GetArhVersion(fileName));
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Names (relative to the archive root) of all files of the archive.</summary>
        public IEnumerable<string> GetFiles()
        {
            return GetFiles("*");
        }

        /// <summary>Copies the file <paramref name="name"/> of the archive (relative, or a full name under TempDir) to <paramref name="destination"/>.</summary>
        public void ExtractFileTo(string name, string destination)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(destination));
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.Copy(GetFullFileName(name), destination, true);
        }

        /// <summary>Removes the named folders with their files from the archive; Dispose repacks it.</summary>
        public void RemoveFoldersFromArh(params string[] folders)
        {
            foreach (var folder in folders)
            {
                var path = GetFullFileName(folder);
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
            }
            _changed = true;
        }

        /// <summary>Adds the files to the archive <paramref name="arhFileName"/> (made when missing) under their own names, packed in the given version.</summary>
        public static void AddFilesToArh(IEnumerable<string> files, string arhFileName, ArhVersion arhVersion = ArhVersion.None)
        {
            using (var arh = new ArhFile(arhFileName, arhVersion))
            {
                foreach (var path in files)
                    arh.AddFile(path, null);
            }
        }
    }
}
