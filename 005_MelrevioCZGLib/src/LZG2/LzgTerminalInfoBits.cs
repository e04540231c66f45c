namespace Melrevio.CZGLib.LZG2
{
    using Melrevio.CZGLib.LZG;

    /// <summary>
    /// One info bit: its buffer type flag and its signal number.
    /// </summary>
    [System.Serializable]
    public class LzgTerminalInfoBits : LzgElement<LzgTerminalInfoBitsList>
    {
        /// <summary>
        /// Type Of Buffer
        /// </summary>
        public bool TypeOfBuffer;

        /// <summary>
        /// Number Of Signal
        /// </summary>
        public int NumberOfSignal;
    }
}
