// Part of Syrotec.AltFXtension, the maker's own library, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syrotec.AltFXtension
{
    /// <summary>
    /// Helpers on sequences and collections.
    /// </summary>
    public static class EnumerableExtension
    {
        /// <summary>Calls <paramref name="action"/> on every item, in order.</summary>
        public static void Each<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }

        /// <summary>Calls the items in order until one returns false; true when all returned true.</summary>
        public static bool EachUntil<T>(this IEnumerable<T> source, Func<T, bool> func)
        {
            foreach (var item in source)
                if (!func(item)) return false;
            return true;
        }

        /// <summary>True when the sequence has no items.</summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        public static bool IsNotEmpty<T>(this IEnumerable<T> source)
        {
            return source.Any();
        }

        /// <summary>True when the sequence has more than <paramref name="count"/> items.</summary>
        public static bool CountGreater<T>(this IEnumerable<T> source, int count)
        {
            return source.Skip(count).Any();
        }

        /// <summary>Adds the items to the collection; a null sequence adds nothing.</summary>
        public static void AddItems<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var item in items.ToList()) collection.Add(item);
        }

        public static void AddItems<T>(this ICollection<T> collection, params T[] items)
        {
            collection.AddItems((IEnumerable<T>)items);
        }

        /// <summary>Removes the items from the collection; a null sequence removes nothing.</summary>
        public static void RemoveItems<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var item in items.ToList()) collection.Remove(item);
        }

        /// <summary>Adds the items that are not null or empty strings.</summary>
        public static void AddIfNotEmptyItemRange(this ICollection<string> collection, IEnumerable<string> items)
        {
            if (items == null) return;
            foreach (var item in items)
                if (!string.IsNullOrEmpty(item)) collection.Add(item);
        }

        /// <summary>Clears the collection and adds the items.</summary>
        public static void Fill<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            collection.AddItems(items);
        }

        /// <summary>The item at <paramref name="index"/>, or <paramref name="defaultValue"/> when the index is outside the list.</summary>
        public static T ItemAtOrDefault<T>(this IList<T> list, int index, T defaultValue = default(T))
        {
            return list != null && index >= 0 && index < list.Count ? list[index] : defaultValue;
        }

        /// <summary>The last item, or default when the list is empty.</summary>
        public static T LastItem<T>(this IList<T> list)
        {
            return list.Count > 0 ? list[list.Count - 1] : default(T);
        }

        /// <summary>The largest selected value, or default (0 for numbers) when the sequence is empty.</summary>
        public static TResult Maxn<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
        {
            var values = source.Select(selector).ToList();
            return values.Count == 0 ? default(TResult) : values.Max();
        }

        /// <summary>The items with distinct keys, each first occurrence kept in order.</summary>
        public static IEnumerable<T> DistinctByField<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
                if (seen.Add(keySelector(item))) yield return item;
        }

        /// <summary>The items except those at the given positions.</summary>
        public static IEnumerable<T> ExceptByIndexes<T>(this IEnumerable<T> source, params int[] indexes)
        {
            return source.Where((item, index) => !indexes.Contains(index));
        }

        /// <summary>A one-item list holding the object.</summary>
        public static List<T> ToCollection<T>(this T item)
        {
            return new List<T> { item };
        }
    }
}
