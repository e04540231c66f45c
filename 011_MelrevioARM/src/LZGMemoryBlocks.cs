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
    /// and the passive external signals screen is pruned (MainForm.TerminalMenu prunes it for every terminal anyway).
    /// </summary>
    public static class MemMapRange
    {
        public const int eExtInput = int.MaxValue;
    }

    /// <summary>
    /// Memory-map blocks ProtectsForm (old series) reads: the output relay bits (the block the sibling
    /// screens read outputs from, MemMapManager[4]), the vector block (26, as AnalogueMeasuresForm and
    /// VectorsForm read it). No file shows the number of the protection counters block, so it lies past
    /// any map and reads as absent (ProtectsForm then skips it).
    /// </summary>
    public static class Item
    {
        public const int OutputRelay = 4;
        public const int Vectors = 26;
        public const int PortProtectCounters = int.MaxValue;
    }
}
