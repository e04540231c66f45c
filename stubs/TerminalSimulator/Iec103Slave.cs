// Stand-in for a relay-protection terminal: an IEC 60870-5-103 slave over TCP, as the Gate's IEC 103
// line talks to it (DeviceConnectionObj builds a TCPPort for it; 002's TransportLayer and
// ApplicationLayer frame the requests). FT1.2 frames with a one-byte link address: reset, line
// status, user data with reply, class 1 and class 2 polls. Answers go out as class 1 data: the
// generic read (ASDU 21) is answered with generic data (ASDU 10) from the data file's gin and gin16 lines,
// a general interrogation (ASDU 7) with the data file's points (ASDU 1) and its termination (ASDU 8).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TerminalSimulator
{
    public partial class Terminal
    {
        /// <summary>Generic data by GIN (group, entry) answered to a generic read (gin key).</summary>
        public readonly Dictionary<(byte, byte), string> GenericData = new Dictionary<(byte, byte), string>();
        /// <summary>Generic data by GIN answered as a 16-bit unsigned integer (gin16 key).</summary>
        public readonly Dictionary<(byte, byte), ushort> GenericNumbers = new Dictionary<(byte, byte), ushort>();
        /// <summary>Double-point signals (function type, information number, on) sent in a general interrogation (point key).</summary>
        public readonly List<(byte, byte, bool)> Points = new List<(byte, byte, bool)>();
    }

    public static class Iec103Slave
    {
        private const byte Broadcast = 0xFF;

        /// <summary>Answers FT1.2 frames on one connection until the client closes it.</summary>
        public static void Serve(TcpClient client, Terminal terminal)
        {
            Console.WriteLine("IEC 103 client {0} connected", client.Client.RemoteEndPoint);
            var class1 = terminal.Units.ToDictionary(u => u, u => new Queue<byte[]>());
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        var start = stream.ReadByte();
                        if (start < 0) break;
                        byte control, address;
                        byte[] asdu = null;
                        if (start == 0x10)
                        {
                            var rest = Read(stream, 4);
                            if (rest == null) break;
                            if (rest[3] != 0x16 || (byte)(rest[0] + rest[1]) != rest[2]) continue;
                            control = rest[0];
                            address = rest[1];
                        }
                        else if (start == 0x68)
                        {
                            var head = Read(stream, 3);
                            if (head == null) break;
                            var body = Read(stream, head[0] + 2);
                            if (body == null) break;
                            if (head[1] != head[0] || head[2] != 0x68 || body[body.Length - 1] != 0x16 || head[0] < 2 ||
                                body.Take(head[0]).Aggregate((byte)0, (sum, b) => (byte)(sum + b)) != body[head[0]])
                                continue;
                            control = body[0];
                            address = body[1];
                            asdu = body.Skip(2).Take(head[0] - 2).ToArray();
                        }
                        else continue; // single characters and noise are not answered
                        if ((control & 0x40) == 0) continue; // only frames of a primary station
                        var answer = Answer(terminal, class1, control & 0x0F, address, asdu);
                        if (answer == null) continue;
                        // answered after the time a 9600-baud line (11 bits a byte) carries both frames
                        Thread.Sleep(((asdu?.Length ?? 0) + 6 + answer.Length) * 11 * 1000 / 9600);
                        stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (IOException) { }
            }
            Console.WriteLine("IEC 103 client disconnected");
        }

        /// <summary>The secondary frame answering one primary frame; null when none is due.</summary>
        private static byte[] Answer(Terminal terminal, Dictionary<byte, Queue<byte[]>> class1, int function, byte address, byte[] asdu)
        {
            if (function == 4 && address == Broadcast) // broadcast user data: taken, not answered
            {
                if (asdu != null)
                    foreach (var unit in class1.Keys) Take(terminal, class1[unit], unit, asdu);
                return null;
            }
            Queue<byte[]> queue;
            if (!class1.TryGetValue(address, out queue)) return null;
            lock (queue)
            {
                switch (function)
                {
                    case 0: // reset of the communication unit
                        queue.Clear();
                        return Fixed(0x00, address);
                    case 9: // request status of link
                        return Fixed(Acd(0x0B, queue), address);
                    case 3: // user data with reply: confirm, the answers wait as class 1 data
                        if (asdu != null) Take(terminal, queue, address, asdu);
                        return Fixed(Acd(0x00, queue), address);
                    case 10: // class 1 poll
                        if (queue.Count == 0) return Fixed(0x09, address);
                        var data = queue.Dequeue();
                        return Variable(Acd(0x08, queue), address, data);
                    case 11: // class 2 poll: no cyclic data in the data file
                        return Fixed(Acd(0x09, queue), address);
                    default:
                        return null;
                }
            }
        }

        /// <summary>Takes one ASDU of the control direction and queues what answers it.</summary>
        private static void Take(Terminal terminal, Queue<byte[]> queue, byte address, byte[] asdu)
        {
            if (asdu.Length < 6) return;
            switch (asdu[0])
            {
                case 21: // generic command; read of the values of the GINs asked for
                {
                    var units = new List<byte>();
                    var known = true;
                    var count = asdu.Length > 7 ? asdu[7] : 0;
                    for (var i = 0; i < count && 8 + i * 3 + 2 < asdu.Length; i++)
                    {
                        var gin = (asdu[8 + i * 3], asdu[9 + i * 3]);
                        units.Add(gin.Item1);
                        units.Add(gin.Item2);
                        if (terminal.GenericData.TryGetValue(gin, out var text))
                        {
                            var bytes = Encoding.ASCII.GetBytes(text);
                            units.AddRange(new byte[] { 1, 1, (byte)bytes.Length, 1 }); // actual value, string of bytes.Length, one
                            units.AddRange(bytes);
                        }
                        else if (terminal.GenericNumbers.TryGetValue(gin, out var number))
                            units.AddRange(new byte[] { 1, 3, 2, 1, (byte)number, (byte)(number >> 8) }); // actual value, unsigned integer of 2 bytes, one
                        else
                        {
                            known = false;
                            units.AddRange(new byte[] { 1, 0, 0, 0 }); // no data
                        }
                    }
                    // generic data: cause 42 valid (43 invalid) data to a generic read, RII echoed
                    queue.Enqueue(new byte[] { 10, 0x81, (byte)(known ? 42 : 43), address, 254, asdu[5], asdu.Length > 6 ? asdu[6] : (byte)0, (byte)count }
                        .Concat(units).ToArray());
                    break;
                }
                case 7: // general interrogation: the points (cause 9), then its termination (cause 10)
                {
                    var scan = asdu.Length > 6 ? asdu[6] : (byte)0;
                    var now = DateTime.Now;
                    var ms = (ushort)(now.Second * 1000 + now.Millisecond);
                    foreach (var point in terminal.Points)
                        queue.Enqueue(new byte[] { 1, 0x81, 9, address, point.Item1, point.Item2, (byte)(point.Item3 ? 2 : 1),
                            (byte)ms, (byte)(ms >> 8), (byte)now.Minute, (byte)now.Hour, scan });
                    queue.Enqueue(new byte[] { 8, 0x81, 10, address, 255, 0, scan });
                    break;
                }
            }
        }

        private static byte Acd(byte control, Queue<byte[]> queue)
        {
            return (byte)(queue.Count > 0 ? control | 0x20 : control);
        }

        private static byte[] Fixed(byte control, byte address)
        {
            return new byte[] { 0x10, control, address, (byte)(control + address), 0x16 };
        }

        private static byte[] Variable(byte control, byte address, byte[] asdu)
        {
            var length = (byte)(asdu.Length + 2);
            var sum = asdu.Aggregate((byte)(control + address), (s, b) => (byte)(s + b));
            return new byte[] { 0x68, length, length, 0x68, control, address }.Concat(asdu).Concat(new byte[] { sum, 0x16 }).ToArray();
        }

        private static byte[] Read(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int done = 0, n; done < count; done += n)
                if ((n = stream.Read(buffer, done, count - done)) == 0) return null;
            return buffer;
        }
    }
}
