// Part of Syrotec.AltFXtension, the maker's own library, written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Syrotec.AltFXtension
{
    public static class StringExtension
    {
        /// <summary>True when the string is null or "".</summary>
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>True when the string starts with one of <paramref name="prefixes"/>.</summary>
        public static bool StartsWithAny(this string value, IEnumerable<string> prefixes, StringComparison comparison)
        {
            return value != null && prefixes.Any(prefix => value.StartsWith(prefix, comparison));
        }

        /// <summary>string.Format with the current culture.</summary>
        public static string ToFormat(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>string.Format with the invariant culture.</summary>
        public static string ToInvariantFormat(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>The string's bytes in <paramref name="encoding"/>.</summary>
        public static byte[] GetBytes(this string value, Encoding encoding)
        {
            return encoding.GetBytes(value);
        }
    }
}
