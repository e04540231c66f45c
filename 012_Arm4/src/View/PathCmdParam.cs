/*
 * Builds and reads a "-path" command-line switch carrying the terminal address, the port, a gate
 * flag, an optional gate address and port, and a menu index path joined with '|'. CreatePathParam
 * writes space-separated tokens, and Parse reads the tokens after the switch by fixed offsets, so
 * both sides must use the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Arm4.Model;
using Cfg.Properties;

namespace Arm4.View
{
    internal class PathCmdParam
    {
        #region Consts

        /// <summary>
        /// Имя параметра, добавляемого на стартовой оболочке и обрабатываемого при запуске дочернего приложения
        /// </summary>
        const string CmdName = "-path";

        #endregion

        #region Methods

        /// <summary>
        /// Example: address A, port 1, no gate and path [2,0] give " -path A 1 False 2|0". With a
        /// gate, the gate address and port come before the path. The leading space lets the text be
        /// appended to other arguments.
        /// </summary>
        public static string CreatePathParam(TermDescription termDescr, List<int> path)
        {
            var indexPath = string.Join("|", path.Select(index => index.ToString()).ToList());
            return termDescr.HasGate
                ? string.Join(" ", $" {CmdName}", termDescr.Address, termDescr.Port, termDescr.HasGate, termDescr.GateIpAddress, termDescr.GatePort, indexPath)
                : string.Join(" ", $" {CmdName}", termDescr.Address, termDescr.Port, termDescr.HasGate, indexPath);
        }

        /// <summary>
        /// All out values get defaults first. The method returns false when the switch is absent or
        /// when any later token is missing or unparsable; such failures throw inside the try block
        /// and are logged.
        /// </summary>
        public static bool Parse(out string terminalIp, out int terminalPort, out bool hasGate, out string gateIp, out int gatePort, out List<int> indexPath)
        {
            terminalIp = null;
            indexPath = null;
            gateIp = null;
            gatePort = 0;
            hasGate = false;
            terminalPort = 502;
            if (!HasPathParam()) return false;

            try
            {
                // Индекс названия запускного-параметра и параметра-параметров            
                var cmdNameIndex = Array.IndexOf(Environment.GetCommandLineArgs(), CmdName);
                var arguments = Environment.GetCommandLineArgs();

                terminalIp = arguments[cmdNameIndex + 1];
                terminalPort = int.Parse(arguments[cmdNameIndex + 2]);

                // Reads the bool text written by CreatePathParam ("True" or "False"), ignoring
                // case. This flag decides whether the path sits at offset 6 or offset 4.
                hasGate = string.Equals(arguments[cmdNameIndex + 3], bool.TrueString,
                    StringComparison.InvariantCultureIgnoreCase);
                string indexPathString;
                if (hasGate)
                {
                    gateIp = arguments[cmdNameIndex + 4];
                    gatePort = int.Parse(arguments[cmdNameIndex + 5]);
                    indexPathString = arguments[cmdNameIndex + 6];
                }
                else
                {
                    indexPathString = arguments[cmdNameIndex + 4];
                }

                // "2|0" becomes [2,0]. An empty or non-numeric piece throws and the parse fails.
                indexPath = indexPathString.Split('|').Select(int.Parse).ToList();
            }
            catch (Exception ex)
            {
                Logging.Error(string.Format(Resources.ErrorParsingThePathSwitchOptions, CmdName), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches only an argument that is exactly "-path", compared case-sensitively.
        /// </summary>
        public static bool HasPathParam()
        {
            var hasArg = Array.IndexOf(Environment.GetCommandLineArgs(), CmdName);
            return hasArg != -1;
        }

        #endregion
    }
}
