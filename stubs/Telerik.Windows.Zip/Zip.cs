// Stand-in for Telerik.Windows.Zip (not served here): the archive types used by 012, handing on to System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sys = System.IO.Compression;

namespace Telerik.Windows.Zip
{
    /// <summary>
    /// Only Create is defined here, while Telerik's enum also has Read and Update.
    /// </summary>
    public enum ZipArchiveMode { Create = 1 }

    public enum CompressionLevel { Optimal = 6 }

    public class ZipArchive : IDisposable
    {
        internal readonly Sys.ZipArchive Inner;

        public ZipArchive(Stream stream, ZipArchiveMode mode, bool leaveStreamOpen, Encoding entryNameEncoding)
        {
            Inner = new Sys.ZipArchive(stream, (Sys.ZipArchiveMode)mode, leaveStreamOpen, entryNameEncoding);
        }

        internal ZipArchive(Sys.ZipArchive inner) { Inner = inner; }

        public IEnumerable<ZipArchiveEntry> Entries => Inner.Entries.Select(e => new ZipArchiveEntry(e)).ToList();

        public ZipArchiveEntry CreateEntry(string entryName) => new ZipArchiveEntry(Inner.CreateEntry(entryName));

        public void Dispose() => Inner.Dispose();
    }

    public class ZipArchiveEntry : IDisposable
    {
        internal readonly Sys.ZipArchiveEntry Inner;

        internal ZipArchiveEntry(Sys.ZipArchiveEntry inner) { Inner = inner; }

        public string FullName => Inner.FullName;
        public string Name => Inner.Name;

        public Stream Open() => Inner.Open();

        public void Dispose() { }
    }
}

namespace Telerik.Windows.Zip.Extensions
{
    public static class ZipFile
    {
        /// <summary>
        /// The compressionLevel argument is ignored and Optimal is always used, while Telerik's
        /// ZipFile applies the level passed.
        /// </summary>
        public static void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName,
            CompressionLevel compressionLevel, bool includeBaseDirectory)
            => Sys.ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName, Sys.CompressionLevel.Optimal, includeBaseDirectory);

        public static void ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName)
            => Sys.ZipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName);

        public static ZipArchive OpenRead(string archiveFileName) => new ZipArchive(Sys.ZipFile.OpenRead(archiveFileName));
    }

    public static class ZipFileExtensions
    {
        public static void ExtractToFile(this ZipArchiveEntry source, string destinationFileName, bool overwrite)
            => Sys.ZipFileExtensions.ExtractToFile(source.Inner, destinationFileName, overwrite);
    }
}
