/*
 * Flag bits for drawing steps; All combines the four bits into 0x0F.
 */
using System;

namespace Arm4.View
{
    [Flags]
    public enum DrawPart
    {
        None = 0,
        ClearBack = 0x01,
        Axis = 0x02,
        Labels = 0x04,
        Graph = 0x08,

        All = ClearBack | Axis | Labels | Graph
    }
}
