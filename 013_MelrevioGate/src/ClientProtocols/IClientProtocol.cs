/*
 * Contract ClientConnectionObj uses for a client over a TcpClient: packet and disconnect events,
 * send, open, close, and turning a packet into a BaseTask.
 */
using System.Net.Sockets;
using Melrevio.ARMLib;
using Melrevio.Gate.ClientConnection;

namespace Melrevio.Gate.ClientProtocols
{
    interface IClientProtocol
    {
        TcpClient Client { get; set; }

        event PacketEventHandler PacketHandler;
        event DisconnectEventHandler DisconnectHandler;

        void Send(byte[] data, int count);
        void Recieve(ref byte[] data, int count);

        void Open();
        void Close();

        BaseTask ParsePacketToTask(byte[] packet, ClientConnectionObj connection);
    }
}
