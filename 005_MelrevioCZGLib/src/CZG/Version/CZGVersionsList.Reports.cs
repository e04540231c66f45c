namespace Melrevio.CZGLib.CZG.Version
{
    // Numeric versions the terminal's settings report (015 DocxSettingReportCreator) prints and compares.
    public partial class CZGVersionsList
    {
        /// <summary>Версия CZG числом (38 = версия 3.8).</summary>
        public int Czg { get; set; }
        /// <summary>Версия CZG для блоков 33 числом.</summary>
        public int Czg33 { get; set; }
        /// <summary>Версия LZG числом.</summary>
        public int Lzg { get; set; }

        public bool IsLzg3VersionOrHigher
        {
            get { return GetVersion(CZGVersionType.LZG).Major >= 3; }
        }
    }
}
