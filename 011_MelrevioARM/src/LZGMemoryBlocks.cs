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
}
