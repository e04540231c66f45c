using System.Collections.Generic;
using Melrevio.ARMLib.Debug;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.ARMForms.Controls
{
    /// <summary>
    /// Класс сравнения блоков по именам
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BlockComparerByName<T> : IComparer<T>
    {
        /// <summary>
        /// Orders blocks by name, as the other block comparers do: a non-block is logged and
        /// treated as equal.
        /// </summary>
        int IComparer<T>.Compare(T a, T b)
        {
            if (!(a is CZGBlock) || !(b is CZGBlock))
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SPTypeError + "CZGBlocks.", DebugLevel.Error);
                return 0;
            }
            return string.Compare((a as CZGBlock).Name, (b as CZGBlock).Name, System.StringComparison.CurrentCulture);
        }
    }
}
