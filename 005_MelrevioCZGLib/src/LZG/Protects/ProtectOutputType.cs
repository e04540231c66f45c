using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG.Protects
{
    /// <summary>
    /// Whether the output is computed or real.
    /// </summary>
    public enum ProtectOutputType
    {
        /// <summary>
        /// Вычисляемый параметр
        /// </summary>
        Computed = 0,

        /// <summary>
        /// Реальный параметр
        /// </summary>
        Real = 1,
        // named by 019 LogicEditor; only a name is known
        SIGNALLING = 2,
    }
}
