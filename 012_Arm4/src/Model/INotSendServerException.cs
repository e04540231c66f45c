namespace Arm4.Model
{
    /// <summary>
    /// Marks exceptions that are shown to the user and logged but not sent to the server.
    /// </summary>
    public interface INotSendServerException
    {
    }
}
