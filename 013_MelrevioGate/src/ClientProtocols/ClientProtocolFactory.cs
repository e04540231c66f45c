/*
 * Gives each TcpClient a new E3Protocol instance bound to it, which then serves as the exchange
 * protocol for that connection.
 */
using System.Net.Sockets;
using Melrevio.Gate.ClientProtocols.E3Protocol;

namespace Melrevio.Gate.ClientProtocols
{
    /// <summary>
    /// Статическая фабрика протоколов обмена
    /// </summary>
    static class ClientProtocolFactory
    {
        public static IClientProtocol GetProtocol(TcpClient client)
        {
            return new E3Protocol.E3Protocol(client);
        }
    }
}
