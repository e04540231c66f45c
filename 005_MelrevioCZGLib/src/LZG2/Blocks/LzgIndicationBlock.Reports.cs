namespace Melrevio.CZGLib.LZG2.Blocks
{
    // Panel layout the terminal's settings report (015 DocxSettingReportCreator) reads.
    public class LzgIndicationSubBlock
    {
        public int GroupSize { get; set; }
        public int SubGroupSize { get; set; }
    }

    public partial class LzgIndicationBlock
    {
        public LzgIndicationSubBlock[] SubBlocks { get; set; } = new LzgIndicationSubBlock[0];
        public int RowCount { get; set; }

        /// <summary>Номер входного сигнала блока для номера сигнала строки панели.</summary>
        public int GetInputSignalIndex(int rowSignalIndex)
        {
            return rowSignalIndex;
        }
    }
}
