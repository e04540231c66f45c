/*
 * Flag and value enums for drawing options. DrawPart and Property values are single bits, so they
 * can be combined with bitwise OR.
 */
using System;

namespace Melrevio.ARM.ARMGraph
{
    [Flags]
    public enum DrawPart
    {
        None = 0,
        ClearBack = 1,
        Axis = 2,
        Labels = 4,
        Graph = 8,
        /// <summary>
        /// 15 = 1 | 2 | 4 | 8, covering ClearBack, Axis, Labels and Graph.
        /// </summary>
        All = 15
    }

    public enum LineType
    {
        PolyGon = 0,
        PolyLine = 1,
        Spline = 2
    }

    public enum LocusType
    {
        Protect = 0,
        User = 1
    }

    [Flags]
    public enum Property
    {
        /// <summary>
        /// None is the zero value, with every bit cleared.
        /// </summary>
        None = 0,
        MinX = 1,
        MaxX = 2,
        MinY = 4,
        MaxY = 8,
        PropNegX = 16,
        PropNegY = 32
    }

    public enum VectEndType
    {
        Arrow = 0,
        Point = 1
    }
}
