/*
 * Builds and reads a URI-like command-line argument that carries a TCP terminal's address and port
 * and, optionally, a gate's address and port. CreateParam writes the prefix, then "address:port",
 * then "/gate/address:port" when a gate is used. Parse finds that argument among the process
 * arguments, splits it at the gate marker and checks each part through ParseIpAndPort.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Arm4.Model;
using Cfg.Properties;

namespace Arm4.View
{
    class EcmcspParam
    {
        #region Consts

        const string ProtocolName = "ecmcsp://devices/";
        const string GateParam = "/gate/";

        #endregion

        #region Methods

        public static string CreateParam(TermDescription termDescr)
        {
            if (termDescr.ConnectionType != Melrevio.Base.ConnectionType.Tcp)
                return string.Empty;

            return termDescr.HasGate
                ? $"{ProtocolName}{termDescr.Address}:{termDescr.Port}{GateParam}{termDescr.GateIpAddress}:{termDescr.GatePort}" 
                : $"{ProtocolName}{termDescr.Address}:{termDescr.Port}";
        }

        /// <summary>
        /// All out values are set first, so each false return still leaves defaults, and the
        /// terminal port stays 502 when the argument omits it. The method returns false when no
        /// argument matches, when a part fails validation, or when an exception is thrown;
        /// exceptions are logged.
        /// </summary>
        public static bool Parse(out string terminalIp, out int terminalPort, out bool hasGate, out string gateIp, out int gatePort)
        {
            terminalIp = null;
            terminalPort = 502;
            hasGate = false;
            gateIp = null;
            gatePort = 502;

            var cmdArgs = Environment.GetCommandLineArgs();
            var cmdArg = cmdArgs.FirstOrDefault(s => s?.IndexOf(ProtocolName) != -1);
            if (cmdArg == null) return false;

            try
            {
                var param = cmdArg.Remove(0, ProtocolName.Length);

                var gateIndex = param.IndexOf(GateParam, StringComparison.Ordinal);
                string terminalParam = param;
                if (gateIndex != -1)
                {
                    hasGate = true;
                    terminalParam = param.Substring(0, gateIndex);
                    // Everything after the marker is the gate part, which must carry an explicit
                    // port, unlike the terminal part.
                    var gateParam = param.Substring(gateIndex + GateParam.Length, param.Length - gateIndex - GateParam.Length);
                    if (!ParseIpAndPort(gateParam, true, out gateIp, out _, out gatePort)) return false;
                }

                if (!ParseIpAndPort(terminalParam, false, out terminalIp, out var hasPort, out var port)) return false;
                if (hasPort) terminalPort = port;
            }
            catch (Exception ex)
            {
                Logging.Error(string.Format(Resources.ErrorParsingThePathSwitchOptions, ProtocolName), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Splits at the first colon, and the text after it must pass TcpPortViewModel.Validation
        /// before int.Parse runs. With no colon, the whole string is the address, which is allowed
        /// only when the port is optional. The result is the address validation, so "A:1" passes
        /// only if A is a valid address.
        /// </summary>
        static bool ParseIpAndPort(string data, bool isRequiredPortParameter, out string ipAddress, out bool hasPort, out int port)
        {
            hasPort = false;
            port = 0;
            ipAddress = null;

            int index = data.IndexOf(':');
            if (index != -1)
            {
                ipAddress = data.Substring(0, index);
                var portStr = data.Substring(index + 1, data.Length - index - 1);
                if (!TcpPortViewModel.Validation(portStr)) return false;
                port = int.Parse(portStr);
                hasPort = true;
            }
            else
            {
                if (isRequiredPortParameter) return false;
                ipAddress = data;
            }

            return IpAddressViewModel.Validation(ipAddress);
        }

        #endregion
    }
}
