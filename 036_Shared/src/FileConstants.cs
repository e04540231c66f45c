/*
 * Holds shared file extensions, wildcard search patterns and one numeric tolerance as static
 * values that other code reads and never changes.
 */
namespace Shared
{
    public static class FileConstants
    {
        /// <summary>
        /// These extensions include the leading dot, while the filters below also start with an
        /// asterisk.
        /// </summary>
        public static readonly string TxtFileExtension = ".txt";
        public static readonly string CffFileExtension = ".cff";
        public static readonly string DatFileExtension = ".dat";
        public static readonly string CfgFileExtension = ".cfg";
        public static readonly string InfFileExtension = ".inf";
        public static readonly string HdrFileExtension = ".hdr";
        public static readonly string DNumberFileExtension = ".d00";
        public static readonly string CzgFileExtension = ".czg";
        public static readonly string LogFileExtension = ".log";

        /// <summary>
        /// The pattern matches any extension beginning with "d", so it covers ".dat" as well as
        /// ".d00".
        /// </summary>
        public static readonly string AllDNumberFilter = "*.d*";
        public static readonly string AllDatFileExtension = "*.dat";
        public static readonly string AllHdrFileExtension = "*.hdr";
        public static readonly string AllCfgFileExtension = "*.cfg";

        public static readonly string ComtradeString = "Comtrade";

        /// <summary>
        /// The value is 1e-9, a fixed amount.
        /// </summary>
        public const double ComtradeDoubleAbsoluteError = 0.000000001;
    }
}
