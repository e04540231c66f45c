/*
 * Carries a file's date, size and attribute bits, and converts .NET file attributes into DOS-style
 * attribute bits. FromFile fills a FileInfoObject from the local file system, and
 * DosFileAttributes.FromAttributes maps the stored ushort attributes onto DOS bit values.
 */
using System;
using System.IO;

namespace Melrevio.ARMLib.FileManager
{
    public class FileInfoObject
    {
        public ushort Attributes;
        public DateTime Date = DateTime.Now;
        public int Size;

        public FileInfoObject(DateTime date, int size, ushort attributes)
        {
            Date = date;
            Size = size;
            Attributes = attributes;
        }

        /// <summary>
        /// If the file does not exist, returns a DateTime of zero ticks with size 0 and attributes
        /// 0. Otherwise it returns the last write time, the attributes cut to 16 bits and the
        /// length cast to int.
        /// </summary>
        public static FileInfoObject FromFile(string fileName)
        {
            var res = new FileInfoObject(new DateTime(0), 0, 0);
            if (File.Exists(fileName))
            {
                var info = new FileInfo(fileName);
                res.Date = info.LastWriteTime;
                res.Attributes = (ushort) info.Attributes;
                res.Size = (int) info.Length;
            }
            return res;
        }
    }

    public class DosFileAttributes
    {
        private static ushort _A_NORMAL = 0;
        private static ushort _A_RDONLY = 1;
        private static ushort _A_HIDDEN = 2;
        private static ushort _A_SYSTEM = 4;
        private static ushort _A_VOLID = 8;
        private static ushort _A_SUBDIR = 16;
        private static ushort _A_ARCH = 32;

        /// <summary>
        /// Tests ReadOnly, Hidden, System and Archive one at a time and sets the matching DOS bit.
        /// For example, ReadOnly|Archive (0x21) gives 1|32 = 33. Directory and the other flags are
        /// not carried over.
        /// </summary>
        public static ushort FromAttributes(ushort attributes)
        {
            var attr = (FileAttributes) attributes;
            ushort res = 0;
            if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) res |= _A_RDONLY;
            if ((attr & FileAttributes.Hidden) == FileAttributes.Hidden) res |= _A_HIDDEN;
            if ((attr & FileAttributes.System) == FileAttributes.System) res |= _A_SYSTEM;
            if ((attr & FileAttributes.Normal) == FileAttributes.Normal) res |= _A_NORMAL;
            if ((attr & FileAttributes.Archive) == FileAttributes.Archive) res |= _A_ARCH;
            return res;
        }
    }
}
