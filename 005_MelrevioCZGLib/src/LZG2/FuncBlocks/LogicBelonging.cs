namespace Melrevio.CZGLib.LZG2.FuncBlocks
{
    /// <summary>
    /// All (3) has the bit values of FP (1) and CP (2) combined, but the enum has no Flags
    /// attribute.
    /// </summary>
    public enum LogicBelonging
    {
        None=0, //не используется
        FP = 1, //предварительная
        CP = 2, //панельная 
        All = 3, //для применения в месте к выражениях ЛС защит например
        // named by 019 LogicEditor; only a name is known
        Binary = 4,
        Nonbinary = 5,
    }
}
