/*
 * A list component for the TerminalInfoBitsForArm section, holding LzgTerminalInfoBits entries
 * owned by a LzgConfig2.
 */
namespace Melrevio.CZGLib.LZG2
{
    using Melrevio.CZGLib.LZG;

    [System.Serializable]
    public class LzgTerminalInfoBitsList : LzgElementListComponent2<LzgTerminalInfoBits>
    {
        /// <summary>
        /// The section name the loader passes to the reader.
        /// </summary>
        private const string _componentName = "TerminalInfoBitsForArm";

        /// <summary>
        /// Gets the lzg component name.
        /// </summary>
        public override string ComponentName
        {
            get
            {
                return _componentName;
            }
        }


        public LzgTerminalInfoBitsList(LzgConfig2 owner)
            : base(owner)
        {
        }
    }
}
