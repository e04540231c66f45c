namespace Arm4.View
{
    /// <summary>
    /// PolyGon is 0, the default.
    /// </summary>
    public enum LineType
    {
        PolyGon,
        /// <summary>
        /// ломанная линия
        /// </summary>
        PolyLine,
        /// <summary>
        /// сплайн
        /// </summary>
        Spline,
    }
}
