/*
 * Small shared helpers: a delay task driven by a timer, a mapping from the SupportedEncodings
 * option to a .NET Encoding, and a string extension that strips line breaks.
 */
using System;
using System.Text;
using AutoUnionOscilCore.Model;

namespace AutoUnionOscilCore
{
    public static class Helper
    {
        static Helper()
        {
        }

        /// <summary>
        /// The returned task completes once, after the given number of milliseconds, because a
        /// period of -1 makes the timer fire a single time; it takes no cancellation token.
        /// </summary>
        public static System.Threading.Tasks.Task Delay(int milliseconds)
        {
            var tcs = new System.Threading.Tasks.TaskCompletionSource<object>();
            // This constructor makes the timer its own callback state, so the runtime's timer queue
            // holds it until it fires.
            new System.Threading.Timer(_ => tcs.SetResult(null)).Change(milliseconds, -1);
           
            return tcs.Task;
        }

        public static Encoding GetEncoding(SupportedEncodings encoding)
        {
            switch (encoding)
            {
                case SupportedEncodings.OEM866:
                    return Encoding.GetEncoding(866);
                case SupportedEncodings.Windows1251:
                    return Encoding.GetEncoding(1251);
                case SupportedEncodings.UTF8:
                case SupportedEncodings.Default:
                default:
                    // UTF8, Default and any value without its own case all map to UTF-8 without a
                    // byte-order mark.
                    return new UTF8Encoding(false);
            }
        }

        public static String RemoveCRLF(this String pString)
        {

            // Null and empty input both return an empty string, so callers never get null back;
            // for example "a\r\nb" becomes "ab".
            if (string.IsNullOrEmpty(pString))
                return string.Empty;
            else
                return pString.Replace("\n", string.Empty).Replace("\r",string.Empty);
        }
    }
}
