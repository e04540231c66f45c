/*
 * Holds a number, a name, a one-byte value and a separate UserName string, filled either field by
 * field or through the three-value constructor.
 */
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib.CZG;
using Melrevio.Switch;
using Melrevio.Common;
using Melrevio.ARMLib.Properties;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
	/// <summary>
	/// TerminalUserTerminalNames
	/// </summary>
	public class UserTerminalName
    {
        public ushort NUM_;
        public string NAME_;
        public byte HALF_;

        public string UserName { get; set; }

        public UserTerminalName() { }

        /// <summary>
        /// Copies the three values into the same-named fields; UserName stays unset.
        /// </summary>
        public UserTerminalName(ushort NUM_, string NAME_, byte HALF_)
        {
            this.NUM_ = NUM_;
            this.NAME_ = NAME_;
            this.HALF_ = HALF_;
        }
    }
}
