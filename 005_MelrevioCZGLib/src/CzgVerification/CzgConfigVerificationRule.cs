using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CzgVerification
{
    /// <summary>
    /// Единичное правило, проверяющее конфигурацию.
    /// </summary>
    public abstract class CzgConfigVerificationRule
    {
        /// <summary>
        /// Проверка конфигурации, результат проверки помещается в объект verificationResult
        /// </summary>
        /// <param name="czgConfig">Конфигурация</param>
        /// <param name="verificationResult">Результат проверки</param>
        public abstract void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult);

        /// <summary>
        /// Получить строку со всеми элементами через запятую из списка без повторений
        /// </summary>
        /// <param name="list">Список элементов</param>
        /// <returns> строка со всеми элементами через запятую из списка без повторений</returns>
        protected static string GetJoinString(List<string> list)
        {
            // Both null and an empty list give an empty string, so a message built from it just
            // has nothing listed.
            if (list == null || !list.Any()) return string.Empty;
            // Duplicates are removed and each item is put in double quotes; for example "A", "B",
            // "A" gives "A", "B" with the quotes kept.
            return string.Join(", ", list.Distinct().Select(chainName => "\"" + chainName + "\""));
        }

        /// <summary>
        /// Получить строку со всеми элементами через запятую из списка без повторений
        /// </summary>
        /// <param name="list">Список элементов</param>
        /// <returns>строка со всеми элементами через запятую из списка без повторений</returns>
        protected static string GetJoinString(IEnumerable<string> list)
        {
            // A null sequence is not let through to the null check above, because ToList is called
            // on it first.
            return GetJoinString(list.ToList());
        }
    }
}
