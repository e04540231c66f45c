namespace Melrevio.CZGLib.CZG.Matrix
{
    // Output width and bit the terminal's settings report (015 DocxSettingReportCreator) prints.
    public partial class CZGOffMatrixOutput
    {
        public enum OffMatrixOutputType
        {
            OutputType16 = 0,
            OutputType24 = 1
        }

        public OffMatrixOutputType Type { get; set; }
        /// <summary>Бит выхода в слове маски (0..63).</summary>
        public int BitIndex { get; set; }
    }
}
