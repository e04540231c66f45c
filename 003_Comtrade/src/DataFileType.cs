namespace Comtrade
{
    using System;

    /// <summary>
    /// Класс представляющий тип комтрейдного файла конфигурации [3].
    /// </summary>
    public class DataFileType
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFileType"/> class.
        /// </summary>
        public DataFileType()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFileType"/> class.
        /// </summary>
        /// <param name="cfgLine">Строка из конфигурационного файла с типом файла осциллограмм.</param>
        public DataFileType(string cfgLine)
        {
            // An unrecognised type string leaves Ft at its default enum value instead of throwing.
            FileType type;
            if (Enum.TryParse(cfgLine.Trim(), true, out type))
            {
                Ft = type;
            }
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Тип файла осциллограмм (ASCII, BINARY).
        /// </summary>
        /// <remarks>
        /// Variable number of analog and status channels data sample values and sample numbers in ASCII format. The
        /// file must terminate with an end-of-line.
        /// </remarks>
        public FileType Ft { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a string represent the type of file.
        /// </summary>
        /// <returns>A string representation of <see cref="DataFileType.Ft"/> property.</returns>
        public override string ToString()
        {
            // Example: FileType.Binary is written as "BINARY".
            return Ft.ToString().ToUpper() + "\r\n";
        }
        #endregion Methods
    }
}
