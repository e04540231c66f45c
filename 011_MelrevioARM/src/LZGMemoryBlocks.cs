namespace Melrevio.ARM
{
    /// <summary>
    /// Indexes of memory-map blocks (MemMapManager[...]) that OscRecordsForm reads by name; the same
    /// numbers the sibling screens take (OscRecordsForm2 reads the oscillogram start/state block as 9).
    /// </summary>
    public static class LZGMemoryBlocks
    {
        public const int Oscillogr = 9;
    }

    /// <summary>
    /// Memory-map areas HodographForm reads by name; the same block the sibling CZG screens read the
    /// vector measures from (AnalogueMeasuresForm and VectorsForm take MemMapManager[26]).
    /// </summary>
    public static class LogicMemoryMapAreaID
    {
        public const int FixMeasure = 26;
    }

    /// <summary>
    /// Memory-map ranges MainForm's menu pruning asks MemMapManager for. No file shows the number of the
    /// external-inputs block, so it lies past any map: MemMapManager[eExtInput] reports it absent (null)
    /// and the passive external signals screen is pruned (MainForm.8 prunes it for every terminal anyway).
    /// </summary>
    public static class MemMapRange
    {
        public const int eExtInput = int.MaxValue;
    }
}
