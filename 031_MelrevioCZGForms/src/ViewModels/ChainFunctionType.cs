namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// Chain functions the calculated-chain view model tells apart, by their LzgFunction.Index
    /// (the indexes the chain save/load algorithms and ChainsView2 name).
    /// </summary>
    public enum ChainFunctionType
    {
        /// <summary>Index 8: Формула; operand 1 is the coefficient ("Умножить на коэффициент").</summary>
        FIO = 8,
        /// <summary>Index 20: ДФРИПУ, the reaction function of actuating devices; its operands name an ИМОС.</summary>
        IMOS = 20,
    }
}
