// Stand-in for a relay-protection terminal (a device the Gate polls). It is no part of the product:
// it listens on 127.0.0.1 and answers Modbus requests the way the Gate's ModbusDeviceProtocol and
// ModbusRTUProtocolDep3 frame them, from the registers in a small data file and a folder of files.
//   TerminalSimulator.exe [port] [data file] [--rtu | --iec103]
// Default port 502 (Modbus TCP, MBAP header; the TCP auto-search on UDP 50000 is answered too);
// --rtu answers RTU frames with CRC16 over TCP, as the Gate's "Modbus RTU by TCP" lines send them;
// --iec103 answers IEC 60870-5-103 FT1.2 frames over TCP (Iec103Slave.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TerminalSimulator
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var rtu = args.Contains("--rtu");
            var iec103 = args.Contains("--iec103");
            var rest = args.Where(a => a != "--rtu" && a != "--iec103").ToArray();
            var port = rest.Length > 0 ? int.Parse(rest[0], CultureInfo.InvariantCulture) : 502;
            var file = rest.Length > 1 ? rest[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "terminal.txt");
            var terminal = Terminal.Load(file);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Terminal stand-in on 127.0.0.1:{0} ({1}), units {2}, data {3}", port,
                iec103 ? "IEC 60870-5-103" : rtu ? "Modbus RTU by TCP" : "Modbus TCP", string.Join(",", terminal.Units), file);
            if (!rtu && !iec103)
            {
                try
                {
                    new SearchResponder(terminal, SearchResponder.SearchPort, port).Start();
                }
                catch (SocketException e)
                {
                    Console.WriteLine("No answer to the TCP auto-search (UDP {0}): {1}", SearchResponder.SearchPort, e.Message);
                }
            }
            while (true)
            {
                var client = listener.AcceptTcpClient();
                if (iec103)
                    new Thread(() => Iec103Slave.Serve(client, terminal)) { IsBackground = true }.Start();
                else
                    new Thread(() => Serve(client, terminal, rtu)) { IsBackground = true }.Start();
            }
        }

        /// <summary>Answers requests on one connection until the client closes it.</summary>
        public static void Serve(TcpClient client, Terminal terminal, bool rtu)
        {
            Console.WriteLine("Client {0} connected", client.Client.RemoteEndPoint);
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        byte[] answer;
                        if (rtu)
                        {
                            var frame = ReadRtuFrame(stream);
                            if (frame == null) break;
                            if (Crc16(frame, frame.Length) != 0) continue; // a frame with a bad CRC is not answered
                            var pdu = terminal.Answer(frame[0], frame.Skip(1).Take(frame.Length - 3).ToArray());
                            if (pdu == null) continue;
                            answer = new[] { frame[0] }.Concat(pdu).ToArray();
                            var crc = Crc16(answer, answer.Length);
                            answer = answer.Concat(new[] { (byte)(crc & 0xFF), (byte)(crc >> 8) }).ToArray();
                        }
                        else
                        {
                            var header = ReadExactly(stream, 7);
                            if (header == null) break;
                            var length = (header[4] << 8) | header[5];
                            var body = ReadExactly(stream, length - 1);
                            if (body == null) break;
                            var pdu = terminal.Answer(header[6], body);
                            if (pdu == null) continue;
                            answer = new byte[7 + pdu.Length];
                            Array.Copy(header, answer, 4);
                            answer[4] = (byte)((pdu.Length + 1) >> 8);
                            answer[5] = (byte)((pdu.Length + 1) & 0xFF);
                            answer[6] = header[6];
                            pdu.CopyTo(answer, 7);
                        }
                        stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (IOException) { }
            }
            Console.WriteLine("Client disconnected");
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int done = 0, n; done < count; done += n)
                if ((n = stream.Read(buffer, done, count - done)) == 0) return null;
            return buffer;
        }

        /// <summary>Reads one RTU request: its length follows from the function code.</summary>
        private static byte[] ReadRtuFrame(Stream stream)
        {
            var head = ReadExactly(stream, 2);
            if (head == null) return null;
            int rest;
            switch (head[1])
            {
                case 0x03: case 0x04: case 0x06: rest = 4 + 2; break;
                case 0x11: rest = 2; break;
                case 0x44: rest = 6 + 2; break;
                case 0x43:
                    // sub-function, then the data length: two bytes for the extended read and
                    // write (8, 9), one byte for the others
                    var sub = ReadExactly(stream, 1);
                    if (sub == null) return null;
                    var size = ReadExactly(stream, sub[0] == 8 || sub[0] == 9 ? 2 : 1);
                    if (size == null) return null;
                    var body = ReadExactly(stream, (size.Length == 2 ? (size[0] << 8) | size[1] : size[0]) + 2);
                    return body == null ? null : head.Concat(sub).Concat(size).Concat(body).ToArray();
                case 0x10:
                case 0x45:
                    var fixedPart = ReadExactly(stream, head[1] == 0x10 ? 5 : 7);
                    if (fixedPart == null) return null;
                    var tail = ReadExactly(stream, fixedPart[fixedPart.Length - 1] + 2);
                    return tail == null ? null : head.Concat(fixedPart).Concat(tail).ToArray();
                default: rest = 2; break;
            }
            var more = ReadExactly(stream, rest);
            return more == null ? null : head.Concat(more).ToArray();
        }

        /// <summary>Modbus CRC16 (polynomial 0xA001, start 0xFFFF); 0 over a frame with its CRC.</summary>
        public static ushort Crc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (var i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (var bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }
    }

    /// <summary>The registers of the simulated terminals and the answers built from them.</summary>
    public partial class Terminal
    {
        private readonly Dictionary<uint, ushort> _holding = new Dictionary<uint, ushort>();
        private readonly Dictionary<uint, ushort> _input = new Dictionary<uint, ushort>();
        private readonly object _lock = new object();
        public readonly List<byte> Units = new List<byte>();
        public byte[] SlaveId = new byte[0];
        /// <summary>Name answered to the TCP auto-search: the identity's caption, or the id text.</summary>
        public string Name = string.Empty;
        /// <summary>Register of the settings re-init block (reinit key), if any.</summary>
        public uint? ReinitRegister;
        /// <summary>Register of the workstation's identification block (ident key), if any.</summary>
        public uint? IdentRegister;

        public static Terminal Load(string path)
        {
            var terminal = new Terminal();
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (parts[0].ToLowerInvariant())
                {
                    case "unit": terminal.Units.Add((byte)Number(parts[1])); break;
                    case "id":
                        terminal.Name = line.Substring(2).Trim();
                        terminal.SlaveId = Encoding.ASCII.GetBytes(terminal.Name);
                        break;
                    case "terminfo":
                        terminal.SlaveId = TermInfoBlock(line.Substring(8).Trim());
                        terminal.Name = Encoding.ASCII.GetString(terminal.SlaveId, 13 + 5, 31).TrimEnd('\0');
                        break;
                    case "fill":
                        for (uint i = 0, at = Number(parts[1]); i < Number(parts[2]); i++)
                            terminal._holding[at + i] = (ushort)Number(parts[3 + (int)(i % (parts.Length - 3))]);
                        break;
                    case "reinit": terminal.ReinitRegister = Number(parts[1]); break;
                    case "ident": terminal.IdentRegister = Number(parts[1]); break;
                    case "files":
                        terminal.FilesRoot = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), line.Substring(5).Trim());
                        // a terminal's C:\tmp\ and C:\Config\, where the workstation's settings write puts its file
                        foreach (var folder in new[] { "tmp", "Config" }) Directory.CreateDirectory(Path.Combine(terminal.FilesRoot, folder));
                        break;
                    case "gin": terminal.GenericData[((byte)Number(parts[1]), (byte)Number(parts[2]))] = string.Join(" ", parts.Skip(3)); break;
                    case "gin16": terminal.GenericNumbers[((byte)Number(parts[1]), (byte)Number(parts[2]))] = (ushort)Number(parts[3]); break;
                    case "point": terminal.Points.Add(((byte)Number(parts[1]), (byte)Number(parts[2]), parts[3].ToLowerInvariant() == "on")); break;
                    case "hr":
                    case "ir":
                        var table = parts[0].ToLowerInvariant() == "hr" ? terminal._holding : terminal._input;
                        var address = Number(parts[1]);
                        for (var i = 2; i < parts.Length; i++) table[address++] = (ushort)Number(parts[i]);
                        break;
                    default: throw new FormatException("Unknown line in " + path + ": " + line);
                }
            }
            if (terminal.Units.Count == 0) terminal.Units.Add(1);
            return terminal;
        }

        /// <summary>
        /// Report-slave-ID data laid out as a terminal's identity block (what the Gate decodes as
        /// a terminal record; offsets count from the byte count that precedes the data):
        /// configuration name at 1, then from 14: functional code at +1,
        /// caption at +5, name at +37, number (2 bytes, high first) at +57, half at +59, version
        /// at +60, protected object at +68. Fields are key=value separated by '|'.
        /// </summary>
        public static byte[] TermInfoBlock(string fields)
        {
            var map = fields.Split('|').Select(f => f.Split(new[] { '=' }, 2))
                .ToDictionary(f => f[0].Trim(), f => f.Length > 1 ? f[1].Trim() : string.Empty);
            Func<string, string> get = key => map.ContainsKey(key) ? map[key] : string.Empty;
            const int at = 13; // the byte count sent before the data is offset 0
            var block = new byte[at + 80];
            Action<string, int, int> put = (text, offset, max) =>
            {
                var bytes = Encoding.ASCII.GetBytes(text);
                Array.Copy(bytes, 0, block, offset, Math.Min(bytes.Length, max - 1));
            };
            put(get("czg"), 0, at);
            block[at + 1] = (byte)Number(get("func") == string.Empty ? "0" : get("func"));
            put(get("caption"), at + 5, 32);
            put(get("name"), at + 37, 20);
            var num = Number(get("num") == string.Empty ? "0" : get("num"));
            block[at + 57] = (byte)(num >> 8);
            block[at + 58] = (byte)(num & 0xFF);
            block[at + 59] = (byte)Number(get("half") == string.Empty ? "0" : get("half"));
            put(get("version"), at + 60, 8);
            put(get("object"), at + 68, 12);
            return block;
        }

        private static uint Number(string text)
        {
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? uint.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : uint.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Answer PDU (function code and data) to a request PDU for a unit; null when the unit is
        /// not here (a real line stays silent then).
        /// </summary>
        public byte[] Answer(byte unit, byte[] pdu)
        {
            if (!Units.Contains(unit) || pdu.Length == 0) return null;
            var function = pdu[0];
            lock (_lock)
            {
                switch (function)
                {
                    case 0x03:
                    case 0x04:
                        return Read(function, function == 0x03 ? _holding : _input, Word(pdu, 1), Word(pdu, 3));
                    case 0x44:
                        return Read(function, _holding, ((uint)Word(pdu, 1) << 16) | Word(pdu, 3), Word(pdu, 5));
                    case 0x06:
                        if (!_holding.ContainsKey(Word(pdu, 1))) return Error(function, 2);
                        _holding[Word(pdu, 1)] = Word(pdu, 3);
                        AfterWrite(Word(pdu, 1), 1);
                        return pdu.Take(5).ToArray();
                    case 0x10:
                        return Write(pdu, Word(pdu, 1), Word(pdu, 3), 6, 5);
                    case 0x45:
                        return Write(pdu, ((uint)Word(pdu, 1) << 16) | Word(pdu, 3), Word(pdu, 5), 8, 7);
                    case 0x11:
                        return new[] { function, (byte)SlaveId.Length }.Concat(SlaveId).ToArray();
                    case 0x43:
                        return FileFunction(pdu);
                    default:
                        return Error(function, 1);
                }
            }
        }

        private byte[] Read(byte function, Dictionary<uint, ushort> table, uint start, int count)
        {
            if (count < 1 || count > 125) return Error(function, 3);
            var answer = new List<byte> { function, (byte)(count * 2) };
            for (uint i = 0; i < count; i++)
            {
                ushort value;
                if (!table.TryGetValue(start + i, out value)) return Error(function, 2);
                answer.Add((byte)(value >> 8));
                answer.Add((byte)(value & 0xFF));
            }
            return answer.ToArray();
        }

        private byte[] Write(byte[] pdu, uint start, int count, int dataAt, int headerLength)
        {
            if (count < 1 || pdu.Length < dataAt + count * 2) return Error(pdu[0], 3);
            for (uint i = 0; i < count; i++)
                if (!_holding.ContainsKey(start + i)) return Error(pdu[0], 2);
            for (var i = 0; i < count; i++) _holding[start + (uint)i] = Word(pdu, dataAt + i * 2);
            AfterWrite(start, count);
            return pdu.Take(headerLength).ToArray();
        }

        /// <summary>
        /// The settings re-init: 1 written to the first register of the re-init block starts it, and
        /// that register, the block's status word (byte 4 of the read's answer, after its 4-byte
        /// address, which the workstation's SettingsWriterObject polls), turns to 2, settings applied.
        /// </summary>
        private void AfterWrite(uint start, int count)
        {
            if (ReinitRegister is uint reinit && reinit >= start && reinit < start + count && _holding[reinit] == 1)
                _holding[reinit] = 2;
            // the workstation's identification (command, version, user, computer, address) written
            // from the block's start is accepted: its first word, read back, is 1
            if (IdentRegister is uint ident && ident == start) _holding[ident] = 1;
        }

        private static ushort Word(byte[] data, int at)
        {
            return (ushort)((data[at] << 8) | data[at + 1]);
        }

        private static byte[] Error(byte function, byte code)
        {
            return new[] { (byte)(function | 0x80), code };
        }
    }
}
