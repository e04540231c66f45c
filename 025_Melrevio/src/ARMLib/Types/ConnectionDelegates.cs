namespace Melrevio.ARMLib
{
    // Moved here from TCPConnection.cs: the Gate and Events.cs use these handlers, while TCPConnection
    // itself waits on the Terminal cycle (through Connection and BeforeSendEventArgs).
    public delegate void PacketEventHandler(object sender, PacketHandleEventArgs e);
    public delegate void ConnectEventHandler(object sender, ConnectEventArgs e);

    public delegate void DisconnectEventHandler(object sender, DisconnectEventArgs e);
}
