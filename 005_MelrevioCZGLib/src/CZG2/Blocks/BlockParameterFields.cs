namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Parameter positions of a block element in the configuration file.
    /// </summary>
    public enum BlockParameterFields
    {
        /// <summary>
        /// Block check flag, present from version 4.2.0.0 (CzgBlocksSaveAlgorithm_4_2_0_0 writes it
        /// at parameter 6).
        /// </summary>
        CheckBlockStatus = 6
    }
}
