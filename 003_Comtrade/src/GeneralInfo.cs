namespace Comtrade
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Класс представляющий общую информацию.
    /// </summary>
    public class GeneralInfo
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralInfo"/> class.
        /// </summary>
        public GeneralInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralInfo"/> class.
        /// </summary>
        /// <param name="cfgLine">str[0-2]. Строка из конфигурационного файла с информацией об общих сведениях.</param>
        public GeneralInfo(string cfgLine)
        {
            var parts = cfgLine.Split(',');

            // string.Split always returns at least one element, so this check is always true.
            if (parts.Length > 0)
            {
                StationName = parts[0].Trim();
            }

            if (parts.Length > 1)
            {
                RecDevId = parts[1].Trim();
            }

            // This check runs after the station and device fields are assigned, so a bad line
            // throws only once those two properties hold their values.
            if (parts.Length < 2 || parts.Length > 3)
            {
                throw new InvalidOperationException(Properties.Resources.InvalidOperation_ExpectedPartsLength2Or3);
            }

            // A missing year field means the 1991 revision.
            RevYear = 1991;
            if (parts.Length > 2)
            {
                int revYear;
                if (!int.TryParse(parts[2].Trim(), out revYear))
                {
                    // A year field that is present but non-numeric also falls back to 1991.
                    revYear = 1991;
                }

                RevYear = revYear;
            }
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Идентификация станции (п. 8.2.1-[1]).
        /// </summary>
        /// <remarks>
        /// Station name "station_name".
        /// </remarks>
        public string StationName { get; set; }

        /// <summary>
        /// Идентификатор регистратора (п. 8.2.1-[2]).
        /// </summary>
        /// <remarks>
        /// Recording device identification "rec_dev_id".
        /// </remarks>
        public string RecDevId { get; set; }

        /// <summary>
        /// Указание на версию CFF файла, 1991, 1999 или 201X (п. 8.5.4.1-[3b]).
        /// </summary>
        /// <remarks>
        /// Revision year (COMTRADE standard revision year).
        /// </remarks>
        public int RevYear { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Возвращает строку, которая представляет текущий объект, со строкой конца.
        /// </summary>
        /// <returns>A string that represents the configuration class.</returns>
        public override string ToString()
        {
            // The year is written only for 1999 and later, so a 1991 record round-trips as two
            // fields.
            return StationName + "," + RecDevId + (RevYear >= 1999 ? "," + RevYear.ToString(CultureInfo.InvariantCulture) : string.Empty) +
                "\r\n";
        }

        /// <summary>
        /// Проверяет равенство двух объектов <see cref="GeneralInfo"/>.
        /// </summary>
        /// <param name="obj">Объект, с которым сравнивается текущий объект.</param>
        /// <returns>Значение true, если параметр obj является объектом <see cref="GeneralInfo"/>
        /// и его значение эквивалентно значению данного объекта; в противном случае — значение false.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as GeneralInfo;
            if (other == null)
            {
                return false;
            }

            return StationName == other.StationName && RecDevId == other.RecDevId && RevYear == other.RevYear;
        }
        #endregion Methods
    }
}
