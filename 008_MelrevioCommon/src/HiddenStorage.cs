/*
 * Extension methods for an IsolatedStorageFile that locate a directory by depth and read or write
 * whole files. GetDirByLevel walks down a fixed number of levels, always taking the first
 * subdirectory returned at each level, and GetFileNamesByLevel lists the files found there.
 * WriteText stores text as UTF-16, and ReadText reads it back the same way.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;

namespace Melrevio.Common
{
    public static class HiddenStorage
    {
        public enum HStorageOpenMode { OpenDir=0, CreateDirAndOpen=1 };

        /// <summary>
        /// Returns a path ending in a separator. For example, level 2 gives "a\b\" when the first
        /// directory at the root is a and the first inside it is b; level 0 gives the empty string,
        /// meaning the store root. Which directory counts as first depends on the order
        /// GetDirectoryNames returns. In OpenDir mode, a level with no subdirectory ends the walk
        /// and returns the path found so far.
        /// </summary>
        public static string GetDirByLevel(this IsolatedStorageFile store, int level, HStorageOpenMode mode)
        {
            var str = string.Empty;
            string dirName = string.Empty;

            if (level == 0)
                return str;

            for (int i = 0; i < level; i++)
            {
                dirName = store.GetDirectoryNames(str + "*").FirstOrDefault();

                if (string.IsNullOrEmpty(dirName))
                {
                    switch (mode)
                    {
                        case HStorageOpenMode.OpenDir:
                            return str;
                        case HStorageOpenMode.CreateDirAndOpen:
                            // CreateDirAndOpen makes a directory named with a new GUID at this
                            // level.
                            str += Path.DirectorySeparatorChar + Guid.NewGuid().ToString();
                            store.CreateDirectory(str);
                            break;
                    }
                }
                
                str += dirName + Path.DirectorySeparatorChar;
            }

            return str;
        }
        
        public static string[] GetFileNamesByLevel(this IsolatedStorageFile store, int level, string mask)
        {
            var dir = GetDirByLevel(store, level, HStorageOpenMode.OpenDir);
            if (dir == null)
                return new string[] { };

            // GetFileNames returns names relative to dir, so each is prefixed with dir to give a
            // path usable with the store.
            return store.GetFileNames(Path.Combine(dir, mask)).Select(x => Path.Combine(dir, x)).ToArray();
        }

        public static byte[] ReadAllBytes(this IsolatedStorageFile store, string fileName)
        {
            using (var fs = store.OpenFile(fileName, FileMode.Open, FileAccess.Read))
            {
                using (var memStream = new MemoryStream())
                {
                    // Copies one byte at a time until the position reaches the file length.
                    while (fs.Position < fs.Length)
                        memStream.WriteByte((byte)fs.ReadByte());
                    return memStream.ToArray();
                }
            }
        }

        public static void WriteAllBytes(this IsolatedStorageFile store, string fileName, byte[] data)
        {
            // FileMode.Create replaces any existing file of the same name.
            using (var fs = store.OpenFile(fileName, FileMode.Create, FileAccess.Write))
            {
                fs.Write(data, 0, data.Length);
            }
        }

        public static void WriteText(this IsolatedStorageFile store, string fileName, string data)
        {
            // A null string writes nothing and leaves any existing file as it was; an empty string
            // writes an empty file.
            if (data == null) return;
            var bytes = Encoding.Unicode.GetBytes(data);
            WriteAllBytes(store, fileName, bytes);
        }


        public static string ReadText(this IsolatedStorageFile store, string fileName)
        {
            var bytes = ReadAllBytes(store, fileName);
            var str = Encoding.Unicode.GetString(bytes);

            return str;
        }
    }
}
