/*
 * Authorizes a user on a terminal by writing fixed-size login and password blocks into terminal
 * memory, then reading back a one-register status word. The constructor reads seven memory
 * addresses from the child elements of an XML element, matching each by its "name" attribute.
 * SetConnection must be called before either authorization method, because both use the stored
 * connection. Each method writes its blocks in order and stops with errorAnswer at the first
 * failed write. GetResultName turns a result into a localized message, and Dispose only drops the
 * connection reference.
 */
using Cfg.Modbus;
using Cfg.Properties;
using Melrevio.CZGLib;
using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace Arm4.Model.Mini
{
    class AuthBuffer : IDisposable
    {
        TermConnection _termConnection;
        
        int _sessionLoginAddr;
        int _sessionPassAddr;
        int _sessionAuthStatusAddr;

        int _operationLoginAddr;
        int _operationPassAddr;
        int _operationPermissionAddr;
        int _operationPermissionStatusAddr;

        /// <summary>
        /// Block length in bytes for each login and password field. Shorter strings are padded with
        /// zeros up to this length.
        /// </summary>
        const int size = 64;

        public AuthBuffer(XmlElement element)
        {
            // Each address comes from the first child element whose "name" attribute matches.
            // First throws if there is no such child, and int.Parse throws if "addr" is not
            // numeric.
            _sessionLoginAddr = int.Parse(element.OfType<XmlElement>().First(x => x.Attributes["name"].Value == "sessionLogin").Attributes["addr"].Value);
            _sessionPassAddr = int.Parse(element.OfType<XmlElement>().First(x => x.Attributes["name"].Value == "sessionPass").Attributes["addr"].Value);
            _sessionAuthStatusAddr = int.Parse(element.OfType<XmlElement>().First(x => x.Attributes["name"].Value == "sessionAuthStatus").Attributes["addr"].Value);

            _operationLoginAddr = int.Parse(element.OfType<XmlElement>().First(x => x.Attributes["name"].Value == "operationLogin").Attributes["addr"].Value);
            _operationPassAddr = int.Parse(element.OfType<XmlElement>().First(x => x.Attributes["name"].Value == "operationPass").Attributes["addr"].Value);
            _operationPermissionAddr = int.Parse(element.OfType<XmlElement>().First(x => x.Attributes["name"].Value == "operationPermission").Attributes["addr"].Value);
            _operationPermissionStatusAddr = int.Parse(element.OfType<XmlElement>().First(x => x.Attributes["name"].Value == "operationPermissionStatus").Attributes["addr"].Value);
        }

        internal void SetConnection(TermConnection connection)
        {
            _termConnection = connection;
        }

        public AuthBufferResult SessionAuthorization(string login, string password)
        {
            var loginBytes = ConvertStringToArrayBytes(login);

            // The length is checked after UTF-8 encoding, so it counts bytes, not characters. For
            // example, 40 Cyrillic letters encode to 80 bytes and return loginLong.
            if (loginBytes.Length > size)
                return AuthBufferResult.loginLong;

            var passBytes = ConvertStringToArrayBytes(password);

            if (passBytes.Length > size)
                return AuthBufferResult.passLong;

            // The login is written before the password, and the status register is read only after
            // both writes succeed.
            if (!_termConnection.WriteMemory(_sessionLoginAddr, loginBytes))
                return AuthBufferResult.errorAnswer;

            if (!_termConnection.WriteMemory(_sessionPassAddr, passBytes))
                return AuthBufferResult.errorAnswer;

            // Reads one register. A reply shorter than two bytes counts as a failed request, since
            // the status is read as a 16-bit value.
            var result = _termConnection.Client.ReadMemory((ushort)_sessionAuthStatusAddr, 1);
            if (result == null || result.Length < 2)
                return AuthBufferResult.errorAnswer;

            // Only a status of exactly 1 is success. Any other value is reported as wrongPass.
            return BitConv.GetUInt16(result, 0) == 1 ? AuthBufferResult.success : AuthBufferResult.wrongPass;
        }

        /// <summary>
        /// Encodes as UTF-8 and appends zero bytes one at a time until the length reaches 64. For
        /// example, "admin" gives 5 bytes plus 59 zeros. Input that is already longer is returned
        /// unchanged, not truncated.
        /// </summary>
        private static byte[] ConvertStringToArrayBytes(string data)
        {
            var buffer = Encoding.UTF8.GetBytes(data);

            while (buffer.Length < size)            
                buffer = buffer.Concat(new byte[1]).ToArray();            

            return buffer;
        }

        /// <summary>
        /// No length check is made here, so the user's name and password are written at whatever
        /// length ConvertStringToArrayBytes returns.
        /// </summary>
        public AuthBufferResult OperationAuthorization(short operationPermission, UserTerminal user)
        {
            if (!_termConnection.WriteMemory(_operationLoginAddr, ConvertStringToArrayBytes(user.Name)))
                return AuthBufferResult.errorAnswer;
            
            if (!_termConnection.WriteMemory(_operationPassAddr, ConvertStringToArrayBytes(user.Password)))
                return AuthBufferResult.errorAnswer;
            
            // The permission code is written as the two bytes BitConverter produces, in the host
            // machine's byte order.
            if (!_termConnection.WriteMemory(_operationPermissionAddr, BitConverter.GetBytes(operationPermission)))
                return AuthBufferResult.errorAnswer;              

            var result = _termConnection.Client.ReadMemory((ushort)_operationPermissionStatusAddr, 1);
            if (result == null || result.Length < 2)
                return AuthBufferResult.errorAnswer;

            // A status of 1 grants the operation. Any other value becomes noAccess.
            return BitConv.GetUInt16(result, 0) == 1 ? AuthBufferResult.success : AuthBufferResult.noAccess;            
        }

        /// <summary>
        /// success has no case, so it yields an empty string, as does any other unlisted value.
        /// </summary>
        public static string GetResultName(AuthBufferResult result)
        {
            string res = string.Empty;
            switch (result)
            {
                case AuthBufferResult.loginLong:
                    res = Resources.LongLogin;
                    break;
                case AuthBufferResult.passLong:
                    res = Resources.LongPassword;
                    break;
                case AuthBufferResult.wrongPass:
                    res = Resources.InvalidUsernameAndPassword;
                    break;
                case AuthBufferResult.errorAnswer:
                    res = Resources.TheRequestFailed;
                    break;
                case AuthBufferResult.noAccess:
                    res = Resources.NoAccess;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Only clears the reference; the connection object is not closed here.
        /// </summary>
        public void Dispose()
        {
            _termConnection = null;
        }
    }
}
