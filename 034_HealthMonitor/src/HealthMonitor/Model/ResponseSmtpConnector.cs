/*
 * Two SMTP helpers. Check drives a short raw dialogue through an SSL or plain connector: greeting
 * 220, EHLO 250, then optionally AUTH LOGIN with base64 login and password expecting 334, 334 and
 * 235. It stops at the first unexpected code with a localized message, or at the first exception
 * with its message. SendMail sends one plain-text message through SmtpClient with an optional
 * attachment. Check encodes the password as passed, while SendMail first passes a non-empty
 * password through AesEncryptor.DecryptData.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using Cfg.Properties;
using Arm4.Model;

namespace HealthMonitor.Model
{
    internal static class ResponseSmtpConnector
	{
        public static bool Check(bool isSsl, string smtpAddress, int smtpPort, bool hasAuthentication, string login, string password, out string errorMsg)
        {
            SmtpConnectorBase connector = null;
            try
            {
                if (isSsl)
                    connector = new SmtpConnectorWithSsl(smtpAddress, smtpPort);
                else
                    connector = new SmtpConnectorWithoutSsl(smtpAddress, smtpPort);
                // Name resolution, connect and TLS errors all throw here and are turned into
                // errorMsg by the catch below.
                connector.Connect();
                if (!connector.CheckResponse(220))
                {
                    errorMsg = Resources.ServerNotAvailable;
                    return false;
                }

                // The greeting must be read first, because CheckResponse consumes the next reply
                // on the connection.
                connector.SendData(string.Format("EHLO {0}{1}", Dns.GetHostName(), SmtpConnectorBase.EOF));
                if (!connector.CheckResponse(250))
                {
                    errorMsg = Resources.ServerNotAvailable;
                    return false;
                }
                if (hasAuthentication)
                {
                    // A 334 here means the server accepts LOGIN and asks for the user name.
                    connector.SendData(string.Format("AUTH LOGIN{0}", SmtpConnectorBase.EOF));
                    if (!connector.CheckResponse(334))
                    {
                        errorMsg = Resources.AuthenticationError;
                        return false;
                    }
                    // The credential is UTF-8 encoded, then base64 encoded: "user" is sent as
                    // "dXNlcg==".
                    connector.SendData(Convert.ToBase64String(Encoding.UTF8.GetBytes(login)) + SmtpConnectorBase.EOF);
                    if (!connector.CheckResponse(334))
                    {
                        errorMsg = Resources.AuthenticationErrorWrongUsernameOrPassword;
                        return false;
                    }
                    connector.SendData(Convert.ToBase64String(Encoding.UTF8.GetBytes(password)) + SmtpConnectorBase.EOF);
                    // 235 is the only code accepted as a successful login.
                    if (!connector.CheckResponse(235))
                    {
                        errorMsg = Resources.AuthenticationErrorWrongUsernameOrPassword;
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // An inner exception's message is appended after a space, so socket errors wrapped
                // by higher-level exceptions still show.
                errorMsg = ex.Message;
                if (ex.InnerException != null)
                    errorMsg += " " + ex.InnerException.Message;
                return false;
            }
            finally
            {
                // Also runs after each early return above, so the connection is closed on every
                // path.
                if (connector != null)
                    connector.Dispose();
            }
            // Reached only when every step returned its expected code.
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// No exceptions are caught here; address, connection and authentication failures reach the
        /// caller.
        /// </summary>
        public static void SendMail(bool isSsl, string smtpAddress, int smtpPort, bool hasAuthentication,
                                    string login, string password,
                                    string subject, string body,
                                    string attachFile,
                                    string oscEmailFrom, string oscEmailTo)
        {
            using (var client = new SmtpClient())
            {
                client.DeliveryMethod = SmtpDeliveryMethod.Network;

                client.Host = smtpAddress;
                client.Port = smtpPort;

                client.UseDefaultCredentials = false;
                
                // setup Smtp authentication
                if (hasAuthentication)
                    client.Credentials = new NetworkCredential(login, string.IsNullOrEmpty(password) ? string.Empty : AesEncryptor.DecryptData(password));
                // SmtpClient applies EnableSsl by upgrading the plain connection with STARTTLS.
                client.EnableSsl = isSsl;


                using (MailMessage message = new MailMessage())
                {
                    
                    message.IsBodyHtml = false;
                    message.Subject = subject;
                    message.Body = body;
                    // MailAddress throws FormatException for a malformed sender; To.Add also
                    // accepts a comma-separated list of recipients.
                    message.From = new MailAddress(oscEmailFrom);
                    message.To.Add(oscEmailTo);

                    // An empty or null path means no attachment; the Attachment opens the file,
                    // and disposing the message releases it.
                    if(!string.IsNullOrEmpty(attachFile))    
                        message.Attachments.Add(new Attachment(attachFile));

                    client.Send(message);
                }
            }
        }
	}
}
