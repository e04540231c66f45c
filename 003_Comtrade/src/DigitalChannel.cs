namespace Comtrade
{
    using global::Comtrade.Properties;

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Канал цифровой информации [2.6] ГОСТ Р 8.971-2011, п.2.7 IEEE C37.111 (2013).
    /// </summary>
    public class DigitalChannel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalChannel"/> class.
        /// </summary>
        /// <param name="version">Версия формата файла конфигурации.</param>
        public DigitalChannel(int version)
        {
            // Assigning through the Version setter enforces the 1991..9999 range, so an
            // out-of-range version throws before any configuration line is parsed.
            Version = version;
            // A new list starts empty, so a channel parsed from a configuration line has no sample
            // values until they are filled in from the data file.
            DValues = new List<bool?>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalChannel"/> class.
        /// </summary>
        /// <param name="cfgLine">Строка из конфигурационного файла с информацией о цифровом канале.</param>
        /// <param name="version">Версия формата файла конфигурации.</param>
        /// <exception cref="InvalidOperationException">Отсутствует обязательный параметр.</exception>
        public DigitalChannel(string cfgLine, int version) : this(version)
        {
            var parts = cfgLine.Split(',');
            // Three fields is the short form (number, identifier, normal state); five fields adds
            // phase and circuit component. Any other count is rejected.
            if (parts.Length != 3 && parts.Length != 5)
            {
                throw new InvalidOperationException(
                    string.Format(
                        Properties.Resources.InvalidOperation_InvalidDigitalChannelSampleLength,
                        parts.Length,
                        Environment.NewLine,
                        cfgLine));
            }

            // In the five-field form the normal state is the fifth field, so Ph and Ccbm must be
            // read from positions 2 and 3 before it.
            if (parts.Length == 5)
            {
                Dn = int.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
                ChId = parts[1];
                Ph = parts[2];
                Ccbm = parts[3];
                // Any integer other than 1 (for example 0 or 2) gives false; a non-numeric field
                // makes int.Parse throw FormatException.
                Y = int.Parse(parts[4].Trim(), CultureInfo.InvariantCulture) == 1;
                return;
            }

            Dn = int.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
            ChId = parts[1];
            // In the three-field form Ph and Ccbm are never assigned, so they stay null rather
            // than empty.
            Y = int.Parse(parts[2].Trim(), CultureInfo.InvariantCulture) == 1;
        }
        #endregion Constructors

        #region Data

        #region Properties

        /// <summary>
        /// Порядковый номер цифрового канала (1...50000).
        /// </summary>
        /// <remarks>
        /// Для файлов ASCII формата номер канала должен принадлежать диапазону чисел от 1 до 99999, т.е. имя
        /// dat-файла может быть расширено до 5-символов. Порядковые номера цифровых каналов начинаются с 1 (п. 5.2.2
        /// ГОСТ и п. 7.3.2.2 IEEE C37.111).
        /// </remarks>
        public int Dn { get; set; }

        /// <summary>
        /// Обозначение цифрового канала (power-circuit breaker), присвоенное фирмой-изготовителем (п. 5.2.2 ГОСТ и
        /// п. 7.3.2.2 IEEE C37.111).
        /// </summary>
        /// <remarks>
        /// Обязательный параметр. В стандарте Individual device channel identifier (optional) (with a maximum length
        /// of 131 characters (STA : ch_id). "STA" is the maximum 64 character name of the reporting device station
        /// such as a substation (recommended non-unique, but unique reporting device identifier recommended).
        /// "ch_id" is the maximum 64 character name of the analog or digital measured channel obtained from the
        /// individual reporting device (recommended non-unique, but unique measured channel identifier
        /// recommended).
        /// </remarks>
        public string ChId
        {
            get
            {
                // With no station name the whole identifier reads as null, even when a channel
                // name is set.
                if (string.IsNullOrEmpty(_stationName))
                {
                    return null;
                }

                if (!string.IsNullOrEmpty(_channelName))
                {
                    // Example: station "SUB1" and channel "CB5" give "SUB1:CB5".
                    return string.Format("{0}:{1}", _stationName, _channelName);
                }

                return _stationName;
            }

            set
            {
                // Only exactly one colon splits the value into station and channel. With none or
                // several colons the whole value goes to the station name and the channel name
                // keeps its old value.
                var parts = value.Split(':');
                if (parts.Length == 2)
                {
                    _stationName = parts[0].Trim();
                    _channelName = parts[1].Trim();
                }
                else
                {
                    // Unlike the two-part branch, this value is stored untrimmed.
                    _stationName = value;
                }
            }
        }

        /// <summary>
        /// Фаза присоединения, к которому относится данный канал (может состоять из 2 символов)
        /// (п. 5.2.2 ГОСТ и п. 7.3.2.2 IEEE C37.111).
        /// </summary>
        /// <remarks>
        /// Не является обязательным, если параметр отсутствует, по умолчанию считается пустой строкой.
        /// </remarks>
        public string Ph
        {
            get
            {
                return _ph;
            }

            set
            {
                // Null or whitespace becomes an empty string, so Ph is never null after it has
                // been set.
                _ph = string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
                if (_ph.Length > 2)
                {
                    // Anything past two characters is silently dropped: "ABC" is stored as "AB".
                    _ph = _ph.Substring(0, 2);
                }
            }
        }

        /// <summary>
        /// Описание цифрового канала (может состоять до 64 символов) (п. 5.2.2 ГОСТ и п. 7.3.2.2 IEEE C37.111).
        /// </summary>
        public string Ccbm
        {
            get
            {
                return _ccbm;
            }

            set
            {
                _ccbm = string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
                if (_ccbm.Length > 64)
                {
                    // Anything past 64 characters is silently dropped rather than rejected.
                    _ccbm = _ccbm.Substring(0, 64);
                }
            }
        }

        /// <summary>
        /// Нормальное состояние цифрового входа вторичной аппаратуры, к которому подключен цифровой канал
        /// (п. 5.2.2 ГОСТ и п. 7.3.2.2 IEEE C37.111).
        /// </summary>
        /// <remarks>
        /// В файле конфигурации записывается как 0 или 1.
        /// </remarks>
        public bool Y { get; set; }

        /// <summary>
        /// Версия формата файла конфигурации comtrade.
        /// </summary>
        public int Version
        {
            get
            {
                return _version;
            }

            set
            {
                if (value < 1991)
                {
                    throw new ArgumentOutOfRangeException(
                        "value",
                        string.Format(Resources.ArgumentOutOfRange_ComtradeVersionLessThenMin, 1991));
                }

                if (value > 9999)
                {
                    throw new ArgumentOutOfRangeException(
                        "value",
                        string.Format(Resources.ArgumentOutOfRange_ComtradeVersionMoreThenMax, 9999));
                }

                _version = value;
            }
        }

        /// <summary>
        /// Имя станции или регистрирующего устройства. Часть свойства <see cref="ChId"/>.
        /// </summary>
        public string StationName
        {
            get
            {
                return _stationName;
            }

            set
            {
                // Colons become underscores so that ChId can later be split back into station and
                // channel unambiguously.
                _stationName = value.Replace(":", "_").Trim();
            }
        }

        /// <summary>
        /// Имя канала станции или регистрирующего устройства. Часть свойства <see cref="ChId"/>.
        /// </summary>
        public string ChannelName
        {
            get
            {
                return _channelName;
            }

            set
            {
                // This throws NullReferenceException on null; a colon is replaced so it cannot be
                // mistaken for the ChId separator.
                _channelName = value.Replace(":", "_").Trim();
            }
        }

        /// <summary>
        /// Дискретные значения из файла осциллограмм.
        /// </summary>
        public IList<bool?> DValues { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Возвращает строку в виде [Номер цифрового канала];[Условное обозначение цифрового канала];[Фаза
        /// присоединения];[СССВ];[Нормальное состояние цифрового канала]. Разные версии имеют разные варианты представления.
        /// </summary>
        /// <returns>Строку из конфигурационного файла.</returns>
        public override string ToString()
        {
            var cfgLine = new List<string>();
            cfgLine.Add(Dn.ToString(CultureInfo.InvariantCulture));  // Номер цифрового канала
            cfgLine.Add(ChId);
            // The 1991 layout has no phase or circuit component fields, so only three fields are
            // written for it.
            if (Version >= 1999)
            {
                cfgLine.Add(Ph);  // Фаза присоединения
                cfgLine.Add(Ccbm);  // СССВ
            }

            cfgLine.Add(Y ? "1" : "0");  // Нормальное состояние цифрового канала

            // Each line ends with CRLF whatever the host platform's newline is.
            return string.Join(",", cfgLine) + "\r\n";
        }

        /// <summary>
        /// Проверяет равенство двух объектов <see cref="DigitalChannel"/>.
        /// </summary>
        /// <param name="obj">Объект, с которым сравнивается текущий объект.</param>
        /// <returns>Значение true, если параметр obj является объектом <see cref="DigitalChannel"/>
        /// и его значение эквивалентно значению данного объекта; в противном случае — значение false.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as DigitalChannel;
            // Two channels with no station name never compare equal, even to themselves.
            if (other == null || ChId == null)
            {
                return false;
            }

            // Ph or Ccbm may be null here (the three-field form), so they are compared with the
            // static string.Equals. GetHashCode is not overridden to match.
            return Dn.Equals(other.Dn) && ChId.Equals(other.ChId) && string.Equals(Ph, other.Ph) &&
                string.Equals(Ccbm, other.Ccbm) && Y.Equals(other.Y);
        }
        #endregion Methods

        #endregion Data

        #region Fields
        private int _version;
        private string _stationName;
        private string _channelName;
        private string _ccbm;
        private string _ph;
        #endregion Fields
    }
}
