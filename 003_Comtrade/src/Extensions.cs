namespace Comtrade
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Extensions methods for comtrade library.
    /// </summary>
    public static class Extensions
    {
        #region Methods

        /// <summary>
        /// Indicates whether the specified file name is not empty and has the specified extension.
        /// </summary>
        /// <param name="fileName">The string to fileName.</param>
        /// <param name="extension">The string checking for extension.</param>
        /// <returns>true if the value is not empty and contains the specified extension; otherwise, false.</returns>
        public static bool HasExtension(this string fileName, string extension)
        {
            // Path.GetExtension includes the leading dot, so extension must be passed as ".cfg",
            // not "cfg".
            return !string.IsNullOrWhiteSpace(fileName) && !string.IsNullOrWhiteSpace(extension) &&
                   string.Equals(Path.GetExtension(fileName), extension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets the portion of the data at the specified index to specified length from an array.
        /// </summary>
        /// <param name="source">The source data.</param>
        /// <param name="index">The index.</param>
        /// <param name="length">The length.</param>
        /// <typeparam name="T">The type of the source array.</typeparam>
        /// <returns>A new from source array.</returns>
        public static T[] Slice<T>(this T[] source, int index, int length)
        {
            var slice = new T[length];
            // Array.Copy throws when index + length goes past the end of the source.
            Array.Copy(source, index, slice, 0, length);
            return slice;
        }

        /// <summary>
        /// Returns a value in short from a bit array.
        /// </summary>
        /// <param name="bits">A bit array.</param>
        /// <exception cref="ArgumentException">The length array bigger 16.</exception>
        /// <returns>A value in short format.</returns>
        public static short ToShort(this bool[] bits)
        {
            // The result only has 16 bits, so longer arrays are refused rather than truncated.
            if (bits.Length > 16)
            {
                throw new ArgumentException(Properties.Resources.Argument_BadArrayLength16);
            }

            int ret = 0;
            for (int i = 0; i < bits.Length; i++)
            {
                if (bits[i])
                {
                    // The first element is the most significant bit. Example: {true, false, true}
                    // gives 0b101 = 5.
                    ret |= 1 << (bits.Length - 1 - i);
                }
            }

            // With 16 bits where the first is set, the cast wraps to a negative value.
            return (short)ret;
        }

        /// <summary>
        /// Determines whether a string is a valid path.
        /// </summary>
        /// <param name="path">String containing a route for validation.</param>
        /// <returns>True if a path is correct otherwise false.</returns>
        public static bool IsPathValid(string path)
        {
            try
            {
                var fullPath = Path.GetFullPath(path);
                // Only paths that are already absolute and normalized pass; relative paths fail.
                return fullPath == path;
            }
            catch
            {
                // Any exception from GetFullPath, including one for a null argument, counts as an
                // invalid path.
                return false;
            }
        }

        /// <summary>
        /// Indicates whether the specified collection is <see langword="null"/> or empty.
        /// </summary>
        /// <typeparam name="T">The type of the element.</typeparam>
        /// <param name="array">An object to test as empty.</param>
        /// <returns>true if the parameter is <see langword="null"/>, have no elements or only <see langword="null"/> elements; otherwise, false.</returns>
        public static bool IsNullOrEmpty<T>(this T[] array) where T : class
        {
            if (array == null || array.Length == 0)
            {
                return true;
            }

            // A collection that holds only nulls is also treated as empty.
            return array.All(item => item == null);
        }

        /// <summary>
        /// Indicates whether the specified collection is <see langword="null"/> or empty.
        /// </summary>
        /// <typeparam name="T">The type of the element.</typeparam>
        /// <param name="collection">An object to test as empty.</param>
        /// <returns>true if the parameter is <see langword="null"/>, have no elements or only <see langword="null"/> elements; otherwise, false.</returns>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection) where T : class
        {
            if (collection == null || !collection.Any())
            {
                return true;
            }

            // Any() followed by All() enumerates the sequence twice.
            return collection.All(item => item == null);
        }

        /// <summary>
        /// Converts the number of basic units of time to specified count of seconds.
        /// </summary>
        /// <param name="timestamp">The value in the basic units of time.</param>
        /// <param name="unit">The value indicating whether count microseconds in second, and specified value. TUNIT = 'MICRO' -> 1000000 or TUNIT = 'NANO' -> 1000000000.</param>
        /// <returns>The time value in seconds.</returns>
        public static decimal ToSeconds(this long timestamp, BasicTimeUnit unit)
        {
            // Example: 1500 microseconds gives 0.0015 s. Any unit other than Microseconds is
            // divided as nanoseconds. Using decimal avoids binary rounding of the fraction.
            return unit == BasicTimeUnit.Microseconds ? (decimal)timestamp / 1000000 : (decimal)timestamp / 1000000000;
        }

        /// <summary>
        /// Prepares the specified string for use as a digital channel name.
        /// </summary>
        /// <remarks>
        /// Commas and dots are replaced with spaces.
        /// </remarks>
        /// <param name="imosName">Source string.</param>
        /// <returns>A string safe for writing to a file.</returns>
        public static string ToDigitalChannelName(this string imosName)
        {
            // Commas would split the configuration field; dots are replaced as well.
            return string.IsNullOrEmpty(imosName) ? imosName : imosName.Replace(',', ' ').Replace('.', ' ').Trim();
        }

        /// <summary>
        /// Prepares the specified string for use as an analog channel name.
        /// </summary>
        /// <remarks>
        /// Commas are replaced with spaces.
        /// </remarks>
        /// <param name="chainName">Source string.</param>
        /// <returns>A string safe for writing to a file.</returns>
        public static string ToAnalogChannelName(this string chainName)
        {
            // Only commas are replaced here; dots are kept in analog names.
            return string.IsNullOrEmpty(chainName) ? chainName : chainName.Replace(',', ' ').Trim();
        }
        #endregion Methods
    }
}
