/*
 * A record of a terminal hash, its storage file name and its oscillogram entries.
 */
using System.Collections.Generic;

namespace Melrevio.Gate.OscManager
{
    public class OscillInfo
    {
        public string TerminalInfoHash;
        public string FileName;
        public Dictionary<string, OscillParams> OscillPathsList = new Dictionary<string, OscillParams>();
    }
}
