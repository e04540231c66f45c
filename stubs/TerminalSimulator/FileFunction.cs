// Stand-in for a relay-protection terminal: the Modbus file function 0x43 over a folder that stands
// for the terminal's C:\ (data-file key "files"). Request and answer layouts are the ones the Gate's
// GateFileManager/GateOscillManager and 017's ModbusClient build and parse: after the function
// code the sub-function, the data length (two bytes for 8 and 9, else one) and the data; numbers
// high byte first, names zero-terminated. A name that is not there is answered with the exception
// code the Gate reads as a DOS error (2 no such file, 3 no such path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TerminalSimulator
{
    public partial class Terminal
    {
        /// <summary>Folder that stands for the terminal's C:\ (files key); null: no file function.</summary>
        public string FilesRoot;

        /// <summary>Attributes set by sub-function 7 (the folder keeps none of its own).</summary>
        private readonly Dictionary<string, ushort> _attributes = new Dictionary<string, ushort>(StringComparer.OrdinalIgnoreCase);

        private const int MaxListing = 246; // 250 data bytes of an RTU answer less total and count

        private byte[] FileFunction(byte[] pdu)
        {
            if (FilesRoot == null || pdu.Length < 3) return Error(0x43, 1);
            var sub = pdu[1];
            var extended = sub == 8 || sub == 9;
            var length = extended ? (pdu[2] << 8) | pdu[3] : pdu[2];
            var data = pdu.Skip(extended ? 4 : 3).Take(length).ToArray();
            try
            {
                switch (sub)
                {
                    case 1: // file info: size, DOS date, DOS time, attributes
                    {
                        var path = Resolve(Text(data, 0));
                        if (!File.Exists(path) && !Directory.Exists(path)) return NotThere(path);
                        var isDir = Directory.Exists(path);
                        var time = File.GetLastWriteTime(path);
                        var answer = new List<byte> { 0x43, 1, 10 };
                        answer.AddRange(Big((uint)(isDir ? 0 : new FileInfo(path).Length), 4));
                        answer.AddRange(Big(DosDate(time), 2));
                        answer.AddRange(Big(DosTime(time), 2));
                        answer.AddRange(Big(isDir ? 0x10u : _attributes.TryGetValue(path, out var a) ? a : 0x20u, 2));
                        return answer.ToArray();
                    }
                    case 2: // listing from the name index asked for: total, names in this answer, names
                    {
                        var from = (data[0] << 8) | data[1];
                        var path = Resolve(Text(data, 2));
                        var pattern = "*";
                        if (Path.GetFileName(path).IndexOfAny(new[] { '*', '?' }) >= 0)
                        {
                            pattern = Path.GetFileName(path);
                            path = Path.GetDirectoryName(path);
                        }
                        if (!Directory.Exists(path)) return Error(0x43, 3);
                        var names = Directory.GetFileSystemEntries(path, pattern).Select(Path.GetFileName)
                            .OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
                        var listing = new List<byte>();
                        var count = 0;
                        foreach (var name in names.Skip(from))
                        {
                            var bytes = Encoding.UTF8.GetBytes(name + "\0");
                            if (listing.Count + bytes.Length > MaxListing) break;
                            listing.AddRange(bytes);
                            count++;
                        }
                        return new byte[] { 0x43, 2, (byte)(listing.Count + 4) }.Concat(Big((uint)names.Count, 2)).Concat(Big((uint)count, 2))
                            .Concat(listing).ToArray();
                    }
                    case 3: // rename: old name, new name
                    {
                        var oldName = Text(data, 0);
                        var from = Resolve(oldName);
                        var to = Resolve(Text(data, Encoding.UTF8.GetByteCount(oldName) + 1));
                        if (!File.Exists(from)) return NotThere(from);
                        if (File.Exists(to)) File.Delete(to);
                        File.Move(from, to);
                        return new byte[] { 0x43, 3, 0 };
                    }
                    case 4: // delete
                    {
                        var path = Resolve(Text(data, 0));
                        if (!File.Exists(path)) return NotThere(path);
                        File.Delete(path);
                        _attributes.Remove(path);
                        return new byte[] { 0x43, 4, 0 };
                    }
                    case 5: // read: offset, count, name
                        return Read(5, data, Resolve(Text(data, 5)), data[4]);
                    case 8: // extended read: offset, count (two bytes), name
                        return Read(8, data, Resolve(Text(data, 6)), (data[4] << 8) | data[5]);
                    case 6: // append: name, the bytes (the Gate's SEND_FILE puts their count before them)
                    {
                        var name = Text(data, 0);
                        var at = Encoding.UTF8.GetByteCount(name) + 1;
                        if (data.Length > at && data[at] == data.Length - at - 1) at++;
                        var path = Resolve(name);
                        if (!Directory.Exists(Path.GetDirectoryName(path))) return Error(0x43, 3);
                        using (var file = new FileStream(path, FileMode.Append, FileAccess.Write))
                            file.Write(data, at, data.Length - at);
                        return new byte[] { 0x43, 6, 0 };
                    }
                    case 9: // extended write: offset, count, name, the bytes
                    {
                        var offset = (long)BigNumber(data, 0, 4);
                        var name = Text(data, 6);
                        var at = 6 + Encoding.UTF8.GetByteCount(name) + 1;
                        var path = Resolve(name);
                        if (!Directory.Exists(Path.GetDirectoryName(path))) return Error(0x43, 3);
                        var count = Math.Min((int)BigNumber(data, 4, 2), data.Length - at);
                        using (var file = new FileStream(path, offset == 0 ? FileMode.Create : FileMode.OpenOrCreate, FileAccess.Write))
                        {
                            file.Position = offset;
                            file.Write(data, at, count);
                        }
                        return new byte[] { 0x43, 9, 0, 6 }.Concat(data.Take(4)).Concat(Big((uint)count, 2)).ToArray();
                    }
                    case 7: // set info: name, DOS date, DOS time, attributes (all zero: attributes cleared)
                    {
                        var name = Text(data, 0);
                        var at = Encoding.UTF8.GetByteCount(name) + 1;
                        var path = Resolve(name);
                        if (!File.Exists(path)) return NotThere(path);
                        var date = (ushort)BigNumber(data, at, 2);
                        var time = (ushort)BigNumber(data, at + 2, 2);
                        if (date != 0)
                            File.SetLastWriteTime(path, new DateTime(1980 + (date >> 9), Math.Max(1, (date >> 5) & 0x0F), Math.Max(1, date & 0x1F),
                                time >> 11, (time >> 5) & 0x3F, (time & 0x1F) * 2));
                        _attributes[path] = (ushort)BigNumber(data, at + 4, 2);
                        return new byte[] { 0x43, 7, 0 };
                    }
                    default:
                        return Error(0x43, 1);
                }
            }
            catch (IOException)
            {
                return Error(0x43, 5);
            }
            catch (UnauthorizedAccessException)
            {
                return Error(0x43, 5);
            }
        }

        /// <summary>Sub-functions 5 and 8: the bytes of the file from the offset asked for.</summary>
        private byte[] Read(byte sub, byte[] data, string path, int count)
        {
            if (!File.Exists(path)) return NotThere(path);
            var offset = (long)BigNumber(data, 0, 4);
            byte[] bytes;
            using (var file = File.OpenRead(path))
            {
                file.Position = Math.Min(offset, file.Length);
                bytes = new byte[Math.Min(Math.Min(count, sub == 5 ? 250 : 60000), file.Length - file.Position)];
                for (int done = 0, n; done < bytes.Length; done += n)
                    if ((n = file.Read(bytes, done, bytes.Length - done)) == 0) break;
            }
            if (sub == 5) return new byte[] { 0x43, 5, (byte)bytes.Length }.Concat(bytes).ToArray();
            return new byte[] { 0x43, 8 }.Concat(Big((uint)(6 + bytes.Length), 2)).Concat(data.Take(4)).Concat(Big((uint)bytes.Length, 2))
                .Concat(bytes).ToArray();
        }

        /// <summary>The local path of a terminal path (drive and either slash), matched without case.</summary>
        private string Resolve(string terminalPath)
        {
            var path = FilesRoot;
            var rest = terminalPath.Length > 1 && terminalPath[1] == ':' ? terminalPath.Substring(2) : terminalPath;
            foreach (var part in rest.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries).Where(p => p != "." && p != ".."))
            {
                var found = Directory.Exists(path)
                    ? Directory.GetFileSystemEntries(path).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase))
                    : null;
                path = found ?? Path.Combine(path, part);
            }
            return path;
        }

        private static byte[] NotThere(string path)
        {
            return Error(0x43, (byte)(Directory.Exists(Path.GetDirectoryName(path)) ? 2 : 3));
        }

        private static string Text(byte[] data, int at)
        {
            var end = at;
            while (end < data.Length && data[end] != 0) end++;
            return Encoding.UTF8.GetString(data, at, end - at);
        }

        private static IEnumerable<byte> Big(uint value, int size)
        {
            for (var i = size - 1; i >= 0; i--) yield return (byte)(value >> (8 * i));
        }

        private static uint BigNumber(byte[] data, int at, int size)
        {
            uint value = 0;
            for (var i = 0; i < size; i++) value = (value << 8) | data[at + i];
            return value;
        }

        private static uint DosDate(DateTime time)
        {
            return (uint)(((time.Year - 1980) << 9) | (time.Month << 5) | time.Day);
        }

        private static uint DosTime(DateTime time)
        {
            return (uint)((time.Hour << 11) | (time.Minute << 5) | (time.Second / 2));
        }
    }
}
