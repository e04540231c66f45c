/*
 * Holds one row of a COMTRADE data file: sample number, optional timestamp, analog values and
 * digital states. The text constructor parses a comma-separated row, and ToString writes the same
 * layout back. Empty fields become NaN or null when read and empty text when written.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using Comtrade.Properties;

namespace Comtrade
{
    /// <summary>
    /// Класс для представления семпла данных
    /// </summary>
    public class DataSample
    {
        long _n;
        /// <summary>
        /// Номер семпла
        /// </summary>
        public long N
        {
            get { return _n; }
            set
            {
                // Valid sample numbers run from 1 to 9999999999; anything else throws before the
                // field changes.
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value", String.Format(Resources.ArgumentOutOfRange_SampleNumberLessThen, 1));
                if (value > 9999999999)
                    throw new ArgumentOutOfRangeException("value", String.Format(Resources.ArgumentOutOfRange_SampleNumberMoreThen, 9999999999));

                _n = value;
            }
        }

        /// <summary>
        /// Временная метка семпла
        /// </summary>
        public Nullable<Int64> Timestamp { get; set; }

        /// <summary>
        /// Значения аналоговых каналов
        /// </summary>
        public double[] AValues { get; set; }

        /// <summary>
        /// Значения дискретных каналов
        /// </summary>
        public bool?[] DValues { get; set; }

        /// <summary>
        /// Создает новый экземпляр семпла
        /// </summary>
        /// <param name="countA">Колличество аналоговых каналов</param>
        /// <param name="countD">Колличество дискретных каналов</param>
        public DataSample(int countA, int countD)
        {
            AValues = new double[countA];
            DValues = new bool?[countD];
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="countA">Колличество аналоговых каналов</param>
        /// <param name="countD">Колличество дискретных каналов</param>
        /// <param name="datLine">Строка файла Dat</param>
        public DataSample(int countA, int countD, string datLine)
            : this(countA, countD)
        {
            // A row must hold exactly countA + countD + 2 fields: number, timestamp, then analog
            // and digital values. With countA 2 and countD 1, "1,0,1.5,2.0,1" has the required 5.
            string[] parts = datLine.Split(',');

            var valueLength = countA + countD + 2;

            if (parts.Length != valueLength)
                throw new System.InvalidOperationException(String.Format(Resources.InvalidOperation_InvalidSampleLength2, valueLength, parts.Length, Environment.NewLine ));

            if (string.IsNullOrWhiteSpace(parts[0]))
                throw new InvalidOperationException(String.Format(Resources.InvalidOperation_SampleNumberCannotBeEmpty, datLine));
            N = long.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);

            // A blank timestamp is stored as null rather than zero.
            Timestamp = string.IsNullOrWhiteSpace(parts[1]) ? null : new Nullable<long>(long.Parse(parts[1].Trim()));

            var i = 2;
            for (int j = 0; j < AValues.Length; j++, i++)
            {
                // Blank analog fields become NaN, so gaps survive and are written back as empty by
                // ToString.
                AValues[j] = string.IsNullOrWhiteSpace(parts[i]) ? double.NaN : double.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
            }

            for (int j = 0; j < DValues.Length; j++, i++)
            {
                // A blank digital field becomes null; otherwise only the text "1" is true, and "0"
                // or any other text is false.
                DValues[j] = string.IsNullOrWhiteSpace(parts[i]) ? null : new Nullable<bool>(parts[i].Trim() == "1");
            }
        }

        /// <summary>
        /// Строка файла Dat
        /// </summary>
        /// <returns>Строка файла Dat</returns>
        public override string ToString()
        {
            var result = new List<string>();

            result.Add(N.ToString(CultureInfo.InvariantCulture));
            result.Add(Timestamp.HasValue ? Timestamp.Value.ToString(CultureInfo.InvariantCulture) : string.Empty);

            // Analog values are written with 12 significant digits in invariant culture, and NaN
            // is written as an empty field. Each row ends with a CRLF line break.
            result.AddRange(AValues.Select(t => !double.IsNaN(t) ? t.ToString("G12", CultureInfo.InvariantCulture) : string.Empty));
            result.AddRange(DValues.Select(value => value.HasValue ? value.Value ? "1" : "0" : string.Empty));

            return String.Join(",", result) + "\r\n";
        }
    }
}
