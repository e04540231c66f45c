/*
 * Describes the communication diagnostics of one CZG interface: its name, copied from the
 * interface when one is given, and four counter bits that start at zero and all share bit index 0.
 */
using System;
using System.Drawing;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG;

namespace Melrevio.ARM.Diagnostic
{
    public class CommDiag
    {
        public DiagCommBitInfo[] Bits;
        public const int Count = 4;
        public CZGInterface Interface;
        private String m_Name = String.Empty;

        public CommDiag(CZGInterface czginterface)
        {
            Interface = czginterface;
            // A null interface is accepted, and Name then stays empty until set.
            if (Interface != null)
                Name = Interface.Name;
            Bits = new[]
                {
                    new DiagCommBitInfo(Resources.Melrevio_ARM_CommBit1, Color.Red, Color.Maroon, 0, 0),
                    new DiagCommBitInfo(Resources.Melrevio_ARM_CommBit2, Color.Red, Color.Maroon, 0, 0),
                    new DiagCommBitInfo(Resources.Melrevio_ARM_CommBit3, Color.Red, Color.Maroon, 0, 0),
                    new DiagCommBitInfo(Resources.Melrevio_ARM_CommBit4, Color.Red, Color.Maroon, 0, 0)
                };
        }

        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }
}
