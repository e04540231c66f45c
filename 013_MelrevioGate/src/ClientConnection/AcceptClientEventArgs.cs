/*
 * Carries a TcpClient that ListenService has just accepted to the subscribers of its
 * AcceptClientHandler event.
 */
using System;
using System.Net.Sockets;

namespace Melrevio.Gate.ClientConnection
{
    class AcceptClientEventArgs : EventArgs
    {
        public TcpClient Client;

        public AcceptClientEventArgs(TcpClient client)
        {
            Client = client;
        }
    }
}
