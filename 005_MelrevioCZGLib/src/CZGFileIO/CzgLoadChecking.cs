using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.CZGLib.CZGFileIO
{
    /// <summary>
    /// Range checks used while reading configuration parameters.
    /// </summary>
    internal static class CZGLoadChecking
    {
        /// <summary>
        /// Проверяет если в указанном параметре есть ошибки, выдает исключение с указанным сообщением
        /// </summary>
        /// <param name="etalParameter"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="errorMessage"></param>
        /// <returns>Возвращает etalParameter</returns>
        public static IETALParameterReader WithCheckingInRange(this IETALParameterReader etalParameter, int min, int max, string errorMessage)
        {
            int value = etalParameter.AsInt(0);
            if (value < min || value > max)
            {
                // The exception takes the element and parameter index from the reader so the
                // message can show where the error is.
                throw new CzgElementParameterOutOfRangeLoadExcepton(etalParameter, errorMessage);
            }
            return etalParameter;
        }
    }
}
