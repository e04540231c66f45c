/*
 * SMTP connector that wraps a TcpClient stream in SslStream and authenticates as client against
 * the server name before any SMTP data. CheckResponse reads until a CRLF appears and compares the
 * first three characters with the expected code. Dispose closes the stream, then the client.
 */
using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using Arm4.Model;

namespace HealthMonitor.Model
{
    internal class SmtpConnectorWithSsl : SmtpConnectorBase
    {
        private SslStream _sslStream;
        private TcpClient _client;

        public SmtpConnectorWithSsl(string smtpServerAddress, int port)
            : base(smtpServerAddress, port)
        {
        }

        /// <summary>
        /// Each resource is closed in its own try, so a failure on the stream still lets the client
        /// close. Nulling the fields makes a second Dispose do nothing.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                if (_sslStream != null)
                {
                    _sslStream.Close();
                    _sslStream.Dispose();
                    _sslStream = null;
                }
            }
            catch (Exception ex)
            {

                Logging.Error(ex);
            }
            try
            {
                if (_client != null)
                {
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }
        
        public override void Connect()
        {
            var client = new TcpClient(SmtpServerAddress, Port);
            _client = client;
            _sslStream = new SslStream(client.GetStream());
            // TLS starts at once using SmtpServerAddress as the target name; a handshake or
            // certificate failure throws and ends Check.
            _sslStream.AuthenticateAsClient(SmtpServerAddress);
        }

        public override bool CheckResponse(int expectedCode)
        {
            // Returns false if Connect has not run.
            if (_sslStream == null)
            {
                return false;
            }
            var respose = ReadMessageFromStream(_sslStream);
            int responseCode;
            // "250 OK" yields 250. A reply shorter than three characters makes Substring throw,
            // which Check turns into an error message.
            if (int.TryParse(respose.Substring(0, 3), out responseCode))
            {
                if (responseCode == expectedCode)
                {
                    return true;
                }
            }
            return false;
        }

        public override void SendData(string data)
        {
            var byteArray = Encoding.UTF8.GetBytes(data);
            _sslStream.Write(byteArray);
            _sslStream.Flush();
        }        

        /// <summary>
        /// Reads in chunks of up to 2048 bytes and stops once the text gathered so far contains
        /// CRLF, or when Read returns 0 because the server closed the connection.
        /// </summary>
        private static string ReadMessageFromStream(SslStream stream)
        {
            var buffer = new byte[2048];
            var messageData = new StringBuilder();
            int bytes = -1;
            do
            {
                bytes = stream.Read(buffer, 0, buffer.Length);
                // Добавляем полученный фрагмент к сообщению.
                Decoder decoder = Encoding.UTF8.GetDecoder();
                var chars = new char[decoder.GetCharCount(buffer, 0, bytes)];
                decoder.GetChars(buffer, 0, bytes, chars, 0);
                messageData.Append(chars);
                // Проверяем не достигнут ли конец сообщения
                if (messageData.ToString().IndexOf(EOF) != -1)
                {
                    break;
                }
            } while (bytes != 0);

            return messageData.ToString();
        }
    }
}
