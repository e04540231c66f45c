/*
 * Contract for the raw SMTP dialogue used by ResponseSmtpConnector.Check. Construct it with the
 * server and port, Connect, alternate SendData and CheckResponse, then Dispose.
 */
namespace HealthMonitor.Model
{
    internal abstract class SmtpConnectorBase : System.IDisposable
    {
        public const string EOF = "\r\n";

        protected string SmtpServerAddress { get; set; }

        protected int Port { get; set; }

        protected SmtpConnectorBase(string smtpServerAddress, int port)
        {
            SmtpServerAddress = smtpServerAddress;
            Port = port;
        }

        public abstract bool CheckResponse(int expectedCode);

        public abstract void SendData(string data);

        public abstract void Connect();

        public abstract void Dispose();
    }
}
