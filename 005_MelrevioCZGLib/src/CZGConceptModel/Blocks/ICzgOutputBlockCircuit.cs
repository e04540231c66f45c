namespace Melrevio.CZGLib.CZGConceptModel.Blocks
{
    /// <summary>
    /// Выходная цепь цифрового блока.
    /// </summary>
    public interface ICzgOutputBlockCircuit : ICzgBlockCircuit
    {
        /// <summary>
        /// Whether this output takes part in the matrix links.
        /// </summary>
        bool OutputEnabled { get; }
    }
}
