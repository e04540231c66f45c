using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Melrevio.Gate.Forms;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>013 Melrevio.Gate: the parts of the gateway that are in the build.</summary>
    public class GateTests
    {
        /// <summary>
        /// Mailing of oscillograms talks to the SMTP server through SmtpConnectorWithoutSsl: the
        /// greeting is taken, a command goes out, and a reply code other than the expected one is
        /// reported as false. The server is a listener on 127.0.0.1 run by the test.
        /// </summary>
        [Fact]
        public void SmtpConnectorChecksReplyCodesOfTheServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var greeting = Encoding.ASCII.GetBytes("220 relay ready\r\n");
                    stream.Write(greeting, 0, greeting.Length);
                    var command = reader.ReadLine();
                    var reply = Encoding.ASCII.GetBytes("550 refused\r\n");
                    stream.Write(reply, 0, reply.Length);
                    return command;
                }
            });
            using (var connector = new SmtpConnectorWithoutSsl("127.0.0.1", port))
            {
                connector.Connect();
                Assert.True(connector.CheckResponse(220));
                connector.SendData("EHLO gate" + SmtpConnectorBase.EOF);
                Assert.False(connector.CheckResponse(250));
            }
            Assert.Equal("EHLO gate", server.Result);
            listener.Stop();
        }
    }
}
