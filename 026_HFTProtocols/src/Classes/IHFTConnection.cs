/*
 * Protocol-independent contract used by HFTModbusCommand: send a whole packet, read an exact
 * number of bytes, and manage connection state, role and password.
 */
using Melrevio.Base;
using System;
using static HFTProtocols.Enums;

namespace HFTProtocols.Classes
{
    public interface IHFTConnection : IConnection, IDisposable
    {
        ConnectionType Type { get; }
        UserRoles UserRole { get; set; }
        ushort Password { get; set; }
        bool Send(byte[] data);
        byte[] Receive(int count);
        bool Connect();
        bool Connected { get; }
        void Disconnect();
        string Address { get; }
    }
}
