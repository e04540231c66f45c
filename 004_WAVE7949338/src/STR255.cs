using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8
{
    using System.Runtime.InteropServices;
  
    /// <summary>
    /// Строковый тип данных и количеством символов 255 (52F245CD-BFE6-47C1-A072-72300B216F08)
    /// </summary>
    [System.Serializable]
    [StructLayout(LayoutKind.Explicit, Size = 255)]
    public sealed class STR255
    {
        /// <summary>
        /// Only the first byte is a declared field. The 255-byte size comes from StructLayout, not
        /// from the members.
        /// </summary>
        [FieldOffset(0)]
        public System.Byte Item;
        public STR255()
        {
        }
    }
    
}
