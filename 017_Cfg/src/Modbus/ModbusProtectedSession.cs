/*
 * Adds authentication on top of Modbus by sending MODBUS_PDU100 packets through the delegate given
 * to the constructor. InitSession exchanges hellos and keeps the realm, server nonce, uid, level
 * and blocking delay. ExecuteProtectedRequest starts the session lazily, signs each request with a
 * MAC over the credentials, both nonces and a counter, and checks reply MACs at High level. Server
 * and MAC errors reach every feedback callback, and a stored non-Ok code refuses requests until
 * InitSession is called directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Melrevio.Common;

namespace Cfg.Modbus
{
    public class ModbusProtectedSession : IDisposable
    {
        string UserName, Password;
        public ModbusProtectLevel Qop { get; private set; }
        ClientHello ClientHello;
        uint Nonce_count;
        byte[] CNonce = new byte[4];
        byte[] Realm;
        byte[] Nonce;
        byte Uid;
        int BlockingDelay;

        ClientMsgResultCodes ErrorCode = ClientMsgResultCodes.Ok;
        /// <summary>
        /// Feedback callbacks, newest at index 0; CallFeedback invokes all of them, not just the
        /// top one.
        /// </summary>
        readonly List<ProtectedSessionDelegate> FeedbackStack = new List<ProtectedSessionDelegate>();
        bool sessionStarted = false;

        public ModbusProtectedSession(ModbusClient.ExecCmd func, string userName, string pass, ModbusProtectLevel qop)
        {
            execCmdDelegate = func;
            UserName = userName;
            Password = pass;
            Qop = qop;
        }

        public void PushFeedbackFunc(ProtectedSessionDelegate func)
        {
            // Null callbacks are never stored, so ClearStack can stop at the first null pop.
            if (func == null) return;
            FeedbackStack.Insert(0, func);
        }

        public ProtectedSessionDelegate PopFeedbackFunc(bool remove = true)
        {
            // On an empty stack this yields null and removes nothing; with remove false it only
            // peeks.
            var func = FeedbackStack.FirstOrDefault();
            if (remove) FeedbackStack.Remove(func);
            return func;
        }

        public void ClearStack()
        {
            while(PopFeedbackFunc(true) != null){}
        }

        byte[] ExecuteCommand(ModbusCommands cmd, byte[] packet)
        {
            if (execCmdDelegate == null) return null;
            return execCmdDelegate(cmd, packet);
        }

        ModbusClient.ExecCmd execCmdDelegate;

        public void Dispose()
        {
            execCmdDelegate = null;
        }

        public bool InitSession(ModbusProtectLevel qop = ModbusProtectLevel.Low)
        {
            // Cleared first so that any failed step below leaves the session unstarted.
            sessionStarted = false;
            Qop = qop;
            // Four random bytes, refilled in place; the ClientHello and every later MAC use this
            // same array.
            using (var rng = new RNGCryptoServiceProvider())
                rng.GetBytes(CNonce);
            ClientHello = new ClientHello() {UserName = UserName, Version = 1, Qop = Qop, Cnonce = CNonce };
            var hbytes = Pdu100.GetPdu100Bytes(ClientHello);
            var serverHelloBytes = ExecuteCommand(ModbusCommands.MODBUS_PDU100, hbytes);

            if (serverHelloBytes == null) return false;
            //посылки с данными протокола
            int offset = 0;
            // The reply is an outer length, the 0xA1 tag, then the hello's own length; the outer
            // length only moves the offset.
            int lenth = Pdu100.GetFieldLenght(serverHelloBytes, ref offset);
            //ищем мессадж HELLO
            if (serverHelloBytes[offset] != 0xA1) return false;
            offset++;
            //читаем его данные, создаем сервермессадж
            lenth = Pdu100.GetFieldLenght(serverHelloBytes, ref offset);

            var serverHello = ServerHello.FromBytes(serverHelloBytes, lenth, offset);
            if (serverHello == null) return false;
            Realm = serverHello.Realm;
            Nonce = serverHello.Nonce;
            Uid = serverHello.Uid;
            Nonce_count = 0;
            // Asking for High fails if the server offers less; otherwise the server's level
            // replaces the requested one. Realm, nonce and uid are already taken over when this
            // check fails.
            if (qop == ModbusProtectLevel.High && serverHello.Qop != ModbusProtectLevel.High) return false;
            Qop = serverHello.Qop;
            ErrorCode = serverHello.ErrorCode;
            BlockingDelay = serverHello.BlockDelay;
            // The server's error code is kept even when not Ok, so ExecuteProtectedRequest refuses
            // later calls.
            sessionStarted = ErrorCode == ClientMsgResultCodes.Ok;
            return sessionStarted;
        }

        void CallFeedback(ClientMsgResultCodes code, object obj = null)
        {
            ErrorCode = code;
            FeedbackStack.ForEach(x => x(code, obj));
        }

        //выполнение защищенного запроса
        //или null -> запрос не выполнен
        public byte[] ExecuteProtectedRequest(ModbusCommands cmd, byte[] payload)
        {
            // A stored error refuses the request without contacting the server; an unstarted
            // session first runs the handshake at the current level. The blocking delay goes to
            // the callbacks as their object.
            if (ErrorCode != ClientMsgResultCodes.Ok || (!sessionStarted && !InitSession(Qop)))
            {
                CallFeedback(ErrorCode, BlockingDelay);
                return null;
            }
            byte[] serverMessageBytes;
            ServerMsg serverMes;
            // The command code is sent as the first payload byte, so the MAC covers it as well.
            var pl = new List<byte>() { (byte)cmd };
            pl.AddRange(payload);
            var pl2 = pl.ToArray();

            // Passing true bumps the request counter before hashing, so the first request after a
            // handshake or nonce change uses count 1.
            var msg = new ClientMsg() { Uid = Uid, Payload = pl2, Mac = CalculateMac(pl2, true), Qop = Qop };
            var bytes = Pdu100.GetPdu100Bytes(msg);
            serverMessageBytes = ExecuteCommand(ModbusCommands.MODBUS_PDU100, bytes);
            if (serverMessageBytes == null) return null;

            var msgC = Pdu100.GetMsgFromBytes(serverMessageBytes);
            var serverhello = msgC as ServerHello;
            if (serverhello != null && serverhello.ErrorCode != ClientMsgResultCodes.Ok)
            {
                CallFeedback(serverhello.ErrorCode, BlockingDelay);
                return null;
            }
            serverMes = msgC as ServerMsg;
            if (serverMes == null) return null;

            // The reply MAC is rebuilt with this request's counter, left unchanged by passing
            // false; at Low level replies are not checked.
            if (Qop == ModbusProtectLevel.High)
                if (serverMes.Mac == null || serverMes.Payload == null
                    || !Pdu100.ArraysAreEqual(serverMes.Mac, CalculateMac(serverMes.Payload, false)))
                {
                    CallFeedback(ClientMsgResultCodes.MacError, BlockingDelay);
                    return null;
                }
            if (serverMes.NextNonce != null)
            {
                Nonce = serverMes.NextNonce.ToArray();
                Nonce_count = 0;
            }
            return serverMes.Payload;
        }

        /// <summary>
        /// Inner hash H1 covers the UTF-8 user name, realm and password bytes. The MAC hashes H1,
        /// server nonce, the 4-byte counter in BitConverter order, client nonce, the level byte
        /// and, for a non-empty payload, its hash. CRC32 is used at Low and MD5 at any other level.
        /// </summary>
        byte[] CalculateMac(byte[] payload, bool incNonceCnt)
        {
            if (incNonceCnt) Nonce_count++;
            var temp = Encoding.UTF8.GetBytes(UserName).ToList();
            temp.AddRange(Realm.ToList());
            temp.AddRange(GetBytes(Password).ToList());
            var alg = Qop == ModbusProtectLevel.Low ? HashAlg.CRC32 : HashAlg.MD5;

            var plBuffer = new List<byte>();
            if (payload != null)
                plBuffer.AddRange(payload);

            var macAlgInp = new List<byte>();
            macAlgInp.AddRange(CalcHash(temp.ToArray(), alg));
            macAlgInp.AddRange(Nonce);
            macAlgInp.AddRange(BitConverter.GetBytes(Nonce_count));
            macAlgInp.AddRange(CNonce);
            macAlgInp.Add((byte)Qop);
            if(plBuffer.Any())
                macAlgInp.AddRange(CalcHash(plBuffer.ToArray(), alg));
            var macAlgInputBytes = macAlgInp.ToArray();
            var res = CalcHash(macAlgInputBytes, alg);
            return res;
        }

        /// <summary>
        /// Each character keeps only its low 8 bits, unlike the UTF-8 user name: U+00E9 gives the
        /// single byte 0xE9.
        /// </summary>
        byte[] GetBytes(string password)
        {
            var result = new byte[password.Length];
            int index = 0;
            foreach (var ch in password)
                result[index++] = (byte)ch;
            return result;
        }

        byte[] CalcHash(byte[] bytes, HashAlg alg)
        {
            switch (alg)
            {
                case HashAlg.CRC32:
                    return Crc32.Calculate(bytes);
                case HashAlg.MD5:
                    using (var md5 = MD5.Create())
                        return md5.ComputeHash(bytes);
            }
            return null;
        }
    }


}
