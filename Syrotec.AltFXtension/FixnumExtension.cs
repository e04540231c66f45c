// Part of Syrotec.AltFXtension, the maker's own library, written from its callers.
using System;
using System.Collections.Generic;

namespace Syrotec.AltFXtension
{
    /// <summary>
    /// Counting helpers on integers and characters.
    /// </summary>
    public static class FixnumExtension
    {
        /// <summary>The numbers from <paramref name="from"/> to <paramref name="to"/>, both included; none when to is below from.</summary>
        public static IEnumerable<int> UpTo(this int from, int to)
        {
            for (var i = from; i <= to; i++) yield return i;
        }

        /// <summary>The characters from <paramref name="from"/> to <paramref name="to"/>, both included.</summary>
        public static IEnumerable<char> UpTo(this char from, char to)
        {
            for (var c = from; c <= to; c++) yield return c;
        }

        /// <summary><paramref name="count"/> numbers starting at <paramref name="from"/>.</summary>
        public static IEnumerable<int> UpByCount(this int from, int count)
        {
            for (var i = 0; i < count; i++) yield return from + i;
        }

        /// <summary>Calls <paramref name="action"/> <paramref name="count"/> times.</summary>
        public static void Times(this int count, Action action)
        {
            for (var i = 0; i < count; i++) action();
        }

        /// <summary>True when min &lt;= value &lt;= max.</summary>
        public static bool InRange(this int value, int min, int max)
        {
            return value >= min && value <= max;
        }

        public static bool NotInRange(this int value, int min, int max)
        {
            return !value.InRange(min, max);
        }
    }
}
