/*
 * Lists the values of an enumeration by reading every public static field of a type through
 * reflection, which for an enum type are exactly its named members.
 */
using System;
using System.Reflection;


namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Вспомогательный класс для работы с типами перечислений <see cref="Enum"/>.
    /// </summary>
    public static class AuxEnum
    {
        /// <summary>
        /// Получает все возможные значения типа элементов перечисления.
        /// </summary>
        /// <param name="type">Тип элементов перечисления.</param>
        /// <returns>Возможные значения типа элементов перечисления.</returns>
        public static object[] GetValues(Type type)
        {
            // Works on any type, not only enums: the value of every public static field is boxed
            // into the result.
            var infos = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            var ret = new object[infos.Length];
            for (var i = 0; i < infos.Length; i++)
                ret[i] = infos[i].GetValue(null);
            return ret;
        }

        /// <summary>
        /// Получает все возможные значения типа элементов перечисления.
        /// </summary>
        /// <returns>Возможные значения типа элементов перечисления.</returns>
        public static T[] GetValues<T>()
        {
            var infos = typeof(T).GetFields(BindingFlags.Static | BindingFlags.Public);
            var ret = new T[infos.Length];
            // Each field value is cast to T, so T must be the type of all of its public static
            // fields or the cast throws InvalidCastException.
            for (var i = 0; i < infos.Length; i++)
                ret[i] = (T)(infos[i].GetValue(null));
            return ret;
        }
    }
}
