namespace Melrevio.CZGLib.LZG2
{
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.LZG;
    using Melrevio.CZGLib.ETAL;

    /// <summary>
    /// Список информации о производителе
    /// </summary>
    [System.Serializable]
    public class LzgManufactureInformationList : LzgElementListComponent2<LzgManufactureInformation>
    {
        /// <summary>
        /// Manufacturer information section of the configuration, keyed by the section name below.
        /// </summary>
        public LzgManufactureInformationList(LzgConfig2 owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Имя соответствующей секции в *.lzg файле
        /// </summary>
        public override string ComponentName
        {
            get
            {
                // This must match the section name in the file exactly, including its spelling, or
                // no records are found.
                return "ManufacterInformation";
            }
        }
    }
}
