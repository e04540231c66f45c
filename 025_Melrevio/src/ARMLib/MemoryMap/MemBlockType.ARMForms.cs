// Memory-map blocks the ARM's E3 screens (035) name through MemBlockType.
namespace Melrevio.ARMLib.MemoryMap
{
    public static class MemBlockType
    {
        /// <summary>
        /// Block faults of the E3 terminal (possible and false operations per circuit, read by
        /// DiagnosticBlocksForm into TermDiagnostic.HandleBlockData). No file shows its number, so it
        /// is NotShown: MemMapManager reports it absent (null).
        /// </summary>
        public const int Diagnostic = MemMapIndex.NotShown;
    }
}
