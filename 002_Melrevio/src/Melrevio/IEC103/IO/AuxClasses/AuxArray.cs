/*
 * Static helpers that copy, slice and compare indexed lists element by element, always building
 * new List<T> or T[] results; element values are copied, so reference-type elements are still
 * shared with the input. The range overload of IsEqualLists reports bad bounds as false instead of
 * throwing, which lets AuxIPAddress compare an address against bytes at any offset of a longer
 * byte list.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Вспомогательный класс для работы с массивом (List`1).
    /// </summary>
    public static partial class AuxArray
    {
        /// <summary>
        /// Формирует новый массив (List`1) из существующих.
        /// </summary>
        /// <typeparam name="T">
        /// Тип элементов массива.
        /// </typeparam>
        /// <param name="arrays">
        /// Массивы (List`1), из которых необходимо сформировать новый.
        /// </param>
        /// <returns>
        /// Новый массив.
        /// </returns>
        public static List<T> Concat<T>(params IEnumerable<T>[] arrays)
        {
            // Input order is kept and duplicates are not removed: Concat({1,2},{2,3}) gives
            // {1,2,2,3}. A null element in arrays makes AddRange throw.
            var arr = new List<T>();

            foreach (IEnumerable<T> tmp in arrays)
                arr.AddRange(tmp);

            return arr;
        }

        /// <summary>
        /// Возвращает подмножество данные из массива (List`1).
        /// </summary>
        /// <typeparam name="T">
        /// Тип элементов массива.
        /// </typeparam>
        /// <param name="list">
        /// Массив (List`1), из которых необходимо вернуть подмножество.
        /// </param>
        /// <param name="index">
        /// Смещение, с которого начинается подмножество.
        /// </param>
        /// <param name="count">
        /// Количество элементов подмножества.
        /// </param>
        /// <returns>
        /// Массив (List`1), содержащий подмножество данных.
        /// </returns>
        public static List<T> GetSubList<T>(IList<T> list, int index, int count)
        {
            // Capacity is preset to count; a negative count makes this constructor throw, and
            // count 0 yields an empty list.
            var arr = new List<T>(count);
            // Reads list[index] to list[index+count-1], so the whole range must lie inside the
            // list or the indexer throws; for {a,b,c,d} with index 1 and count 2 the result is
            // {b,c}.
            for (var i = 0; i < count; i++)
                arr.Add(list[index + i]);
            return arr;
        }

        /// <summary>
        /// Возвращает подмножество данные из массива (IList`1).
        /// </summary>
        /// <typeparam name="T">
        /// Тип элементов массива.
        /// </typeparam>
        /// <param name="list">
        /// Массив (IList`1), из которых необходимо вернуть подмножество.
        /// </param>
        /// <param name="index">
        /// Смещение, с которого начинается подмножество.
        /// </param>
        /// <param name="count">
        /// Количество элементов подмножества.
        /// </param>
        /// <returns>
        /// Массив, содержащий подмножество данных.
        /// </returns>
        public static T[] GetSubArray<T>(this IList<T> list, int index, int count)
        {
            // Same slicing as GetSubList but into a fixed-size array, and callable as
            // list.GetSubArray(index, count) since it is an extension method; a negative count
            // makes the array creation throw OverflowException.
            var arr = new T[count];
            for (var i = 0; i < count; i++)
                arr[i] = list[index + i];
            return arr;
        }

        /// <summary>
        /// Возвращает подмножество данные из массива (IList`1).
        /// </summary>
        /// <typeparam name="T">
        /// Тип элементов массива.
        /// </typeparam>
        /// <param name="list">
        /// Массив (IList`1), из которых необходимо вернуть подмножество.
        /// </param>
        /// <returns>
        /// Массив, содержащий подмножество данных.
        /// </returns>
        public static T[] GetArray<T>(IList<T> list)
        {
            // Copies the whole list through CopyTo into an array sized to list.Count, so an empty
            // list yields an empty array.
            var arr = new T[list.Count];
            list.CopyTo(arr, 0);
            return arr;
        }

        /// <summary>
        /// Проверяет на равенство двух массивов (IList`1) элементы, которых можно сравнить с помощью
        /// <see cref="Object.Equals(Object)"/>.
        /// </summary>
        /// <typeparam name="T">
        /// Тип элементов массива.
        /// </typeparam>
        /// <param name="list1">
        /// Первый массив для сравнения.
        /// </param>
        /// <param name="list2">
        /// Второй массив для сравнения.
        /// </param>
        /// <returns>
        /// true, если length и все элементы первого массива равны элементам второго массива; в противном случае false.
        /// </returns>
        public static bool IsEqualLists<T>(IList<T> list1, IList<T> list2)
        {
            // Two null lists count as equal and one null list as unequal; after that the lengths
            // must match before any element is compared.
            if (list1 == null)
                return list2 == null;
            if (list2 == null)
                return false;
            if (list1.Count != list2.Count)
                return false;
            for (var i = 0; i < list1.Count; i++)
            {
                // Uses the virtual Equals of the element from list1, so the element type's own
                // equality decides, for example value equality for bytes.
                if (!list1[i].Equals(list2[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Проверяет на равенство count элементов двух массивов (IList`1), начиная с заданных индексов.
        /// </summary>
        /// <returns>
        /// true, если оба диапазона существуют и их элементы попарно равны; в противном случае false.
        /// </returns>
        public static bool IsEqualLists<T>(IList<T> list1, int index1, IList<T> list2, int index2, int count)
        {
            // Unlike the other overload, a null list always gives false here, even when both are
            // null.
            if (list1 == null || list2 == null)
                return false;
            // Both ranges must fit or the answer is false rather than an exception: for list1 of
            // length 4 with index1 2 and count 3, 2 + 3 > 4, so false is returned.
            if (index1 < 0 || index2 < 0 || index1 + count > list1.Count || index2 + count > list2.Count)
                return false;
            for (var i = 0; i < count; i++)
            {
                if (!list1[index1 + i].Equals(list2[index2 + i]))
                    return false;
            }
            return true;
        }
    }
}
