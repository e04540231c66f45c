/*
 * Shared format constants for ETAL text: the comment prefix, the ';' parameter delimiter as char
 * and string, one ETALEncoding instance and invariant number formatting.
 */
using System.Globalization;
using System.Text;

namespace Melrevio.CZGLib.ETAL
{
    internal static class ETALFormatInfo
    {
        public const string CommentPrefix = "#";
        public const char ParametersDelimeter = ';';
        public const string ParametersDelimeterString = ";";
        public static Encoding Encoding {
            get {
                return m_Encoding;
            }
        }
        private static readonly Encoding m_Encoding = new ETALEncoding();
        public static readonly NumberFormatInfo NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
    }
}
