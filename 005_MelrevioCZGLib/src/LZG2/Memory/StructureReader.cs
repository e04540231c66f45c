/*
 * Turns raw bytes into sequentially laid out structs by copying each struct-sized chunk into a
 * pinned buffer and marshaling it. ReadAsList reads records one after another until fewer bytes
 * than one record remain. A 45-byte input with a 20-byte record yields two items and ignores the
 * last 5 bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Melrevio.CZGLib.LZG2.Memory
{
    static class StructureReader
    {
        public static int SizeOf<T>()
        {
            return Marshal.SizeOf(typeof(T));
        }

        public static T Read<T>(Stream stream)
        {
            var bytes = new byte[Marshal.SizeOf(typeof(T))];
            stream.Read(bytes, 0, Marshal.SizeOf(typeof(T)));
            // The array is pinned so its address stays fixed while PtrToStructure copies from it;
            // the handle is released right after.
            var gcHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            T result = (T)Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), typeof(T));
            gcHandle.Free();
            return result;
        }

        public static IList<T> ReadAsList<T>(byte[] data)
        {
            var result = new List<T>();
            using (var stream = new MemoryStream(data))
            {
                int size = SizeOf<T>();
                while (stream.Length - stream.Position >= size)
                    result.Add(Read<T>(stream));
            }
            return result;
        }

        public static IList<T> ReadAsList<T>(IEnumerable<byte> data)
        {
            return ReadAsList<T>(data.ToArray());
        }
    }
}
