namespace Melrevio.CZGLib.LZG2
{

    using Melrevio.CZGLib.LZG;

    /// <summary>
    /// One service signal: its type flag, ARM visibility and order.
    /// </summary>
    [System.Serializable]
    public class LzgService : LzgElement<LzgServiceList>
    {
        /// <summary>
        /// Type Of Signal
        /// </summary>
        public bool TypeOfSignal;

        /// <summary>
        /// VisibleInArm
        /// </summary>
        public bool VisibleInArm;

        /// <summary>
        /// Order Of Signal
        /// </summary>
        public int OrderOfSignal;
    }
}
