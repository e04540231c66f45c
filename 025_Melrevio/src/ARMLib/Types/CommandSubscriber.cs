namespace Melrevio.ARMLib
{
    /// <summary>
    /// A form or object that gets the server's answer to a command task it sent.
    /// </summary>
    public interface ICommandSubscriber
    {
        void HandleResponse(TCPConnection connection, ARMTask task, GetModBusPacket packet);
    }
}
