/*
 * TCP implementation of the device link. Connect opens the socket and asks the device which cipher
 * to use, keyed by the current Password; Send frames each packet as role byte, two-byte length and
 * encrypted body; Receive reads a length-prefixed answer, decrypts it and serves bytes from
 * receiveQueue so one answer can be read in several calls. Disconnect swaps in a fresh socket so
 * the object can connect again.
 */
using Melrevio.Base;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ToolsAndServices;
using static HFTProtocols.Enums;

namespace HFTProtocols.Classes
{
    /// <summary>
    /// Соединение с терминалом по следующему протоколу:
    /// 1) Открываем соединение по tcp ipv4
    /// 2) К любому пакету добавляем первым байтом роль пользователя
    /// 3) Для остальных пакетов, отправляемых и по назначению и от назначения,
    /// добавляем в начале два байта - длину пакета, CRC не нужен, т.к. используется
    /// tcp.
    /// </summary>
    public class HFT_TCP_Connection : HFTConnection
    {
        private enum ServiceCommand : byte
        {
            None = 0,
            GetCryptAlgorithm = 0x01
        }

        public new ConnectionType Type { get; } = ConnectionType.Ethernet;
        protected IPAddress IpAddress;
        protected int Port;
        protected Socket sender;

        public override bool Connected { get => sender != null && sender.Connected; }
        public override string Address { get => IpAddress.ToString(); }

        /// <summary>
        /// Parse throws FormatException on a malformed address; the 3 s ReceiveTimeout makes a
        /// silent device end Receive with a SocketException that reaches the caller.
        /// </summary>
        public void InitConnnection(string ip, int port)
        {
            Disconnect();
            IpAddress = IPAddress.Parse(ip);
            Port = port;
            sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
            {
                ReceiveTimeout = 3 * 1000,
                SendBufferSize = 10000
            };
        }

        public void SetAuthData(UserRoles role, ushort passwd)
        {
            UserRole = role;
            Password = passwd;
        }

        private IDataCrypter Crypter = NoneDataCrypter.GetInstance();

        public HFT_TCP_Connection(string ip, int port) : base(ConnectionType.Ethernet)
        {
            InitConnnection(ip, port);
        }

        private readonly List<byte> receiveQueue = new List<byte>();

        public override bool Send(byte[] data)
        {
            try
            {
                // Connect's result is not checked here; if it failed, the socket Send below throws
                // and the method returns false.
                if(!Connected) Connect();
                List<byte> dataToSend = new List<byte>();
                dataToSend.Add((byte)UserRole);
                //Шифруем данные, len(двухбайтовый) кладем перед ними
                byte[] criptedData = Crypter.Encrypt(data);
                // The length counts the encrypted bytes, is written by BitConverter in the
                // machine's byte order, and the ushort cast keeps only its low 16 bits.
                dataToSend.AddRange(BitConverter.GetBytes((ushort)criptedData.Length));
                dataToSend.AddRange(criptedData);
                sender.Send(dataToSend.ToArray());
                // Leftover bytes of the previous answer are dropped so the next Receive reads the
                // reply to this packet.
                receiveQueue.Clear();
            }
            catch(Exception e)
            {
                LogService.LogError(e);
                return false;
            }
            return true;
        }

        public override byte[] Receive(int count)
        {
            // While part of an earlier answer remains, it is served without touching the socket; a
            // new frame is read only once the queue is empty.
            if(receiveQueue.Any()) return receiveQueue.Dequeue(count).ToArray();
            byte[] len = new byte[2];//длина из первых двух байт
            sender.Receive(len);
            ushort dataLen = BitConverter.ToUInt16(len, 0);
            byte[] buf = new byte[dataLen];
            int rx = 0;
            while(rx < dataLen)
            {
                int n = sender.Receive(buf, rx, dataLen - rx, SocketFlags.None);
                // A return of 0 means the peer closed the connection; reading stops and the unread
                // tail of buf stays zero.
                if(n == 0) break;
                rx += n;
            }
            buf = Crypter.Decrypt(buf);
            receiveQueue.Enqueue(buf);
            return receiveQueue.Dequeue(count).ToArray();
        }

        public override bool Connect()
        {
            LogService.LogInfo(string.Format(CultureInfo.CurrentUICulture, "Подключение к {0}:{1}", IpAddress, Port));
            try
            {
                if(!Connected)
                    sender.Connect(IpAddress, Port);
                // The handshake runs on every Connect, even when already connected: one service
                // byte 0x01 goes out and one algorithm byte comes back. The key is Password as
                // decimal text, e.g. 1234 gives "1234", so SetAuthData must run first; an
                // unrecognised byte keeps the previous crypter.
                sender.Send(new byte[] { (byte)ServiceCommand.GetCryptAlgorithm });
                var buf = new byte[1];
                sender.Receive(buf);
                switch((CryptAlgorithm)buf[0])
                {
                    case CryptAlgorithm.DES:
                        Crypter = DESDataCrypter.GetInstance(Password.ToString());
                        break;
                    case CryptAlgorithm.GammaStream:
                        Crypter = GammaDataCrypter.GetInstance(Password.ToString());
                        break;
                    case CryptAlgorithm.None:
                        Crypter = NoneDataCrypter.GetInstance();
                        break;
                    default:
                        break;
                }
            }
            catch(Exception e)
            {
                LogService.LogError(e);
                return false;
            }
            return true;
        }

        public override void Dispose()
        {
            Disconnect();
            sender?.Dispose();
            sender = null;
        }

        public override void Disconnect()
        {
            if(sender != null && sender.Connected)
            {
                sender.Disconnect(false);
                // A disconnected socket cannot Connect again, so a new one takes its place.
                sender.Close();
                // InitConnnection calls Disconnect again, but the old socket is closed and reports
                // not connected, so that inner call does nothing.
                InitConnnection(IpAddress.ToString(), Port);
            }
        }
    }
}
