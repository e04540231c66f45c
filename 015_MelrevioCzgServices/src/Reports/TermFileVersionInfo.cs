/*
 * Value-type record of a name, version, modification time and unsigned size.
 */
using System;

namespace Melrevio.CzgServices.Reports
{
    public struct TermFileVersionInfo
    {
        public string Name;
        public string Version;
        public DateTime ModifyTime;
        public uint Size;
    }
}
