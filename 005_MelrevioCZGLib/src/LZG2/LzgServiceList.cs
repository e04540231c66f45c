/*
 * A list component for the ServiceSignalsList section, holding LzgService entries owned by a
 * LzgConfig2.
 */
namespace Melrevio.CZGLib.LZG2
{
    using Melrevio.CZGLib.LZG;

    [System.Serializable]
    public class LzgServiceList : LzgElementListComponent2<LzgService>
    {
        /// <summary>
        /// The section name the loader passes to the reader.
        /// </summary>
        private const string _componentName = "ServiceSignalsList";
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

        public LzgServiceList(LzgConfig2 owner)
            : base(owner)
        {
        }
    }
}
