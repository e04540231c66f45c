// Part of Syrotec.AltFXtension, the maker's own library, written from its callers (012 SmartMonitor).
using System;

namespace Syrotec.AltFXtension
{
    /// <summary>
    /// Use of an object in one call (set-up, or use and dispose), and the null-or-empty test as a call on the string.
    /// </summary>
    public static class UseExtension
    {
        /// <summary>Runs the action on the object and disposes it afterwards (as a using block).</summary>
        public static void Using<T>(this T obj, Action<T> action) where T : IDisposable
        {
            using (obj)
                action(obj);
        }

        /// <summary>Runs the action on the object and returns the object (for set-up inside an expression).</summary>
        public static T With<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
