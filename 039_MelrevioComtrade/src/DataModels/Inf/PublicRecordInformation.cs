/*
 * Summarizes recording conditions: a fixed source name, empty record information, an unknown
 * location, the RMS extremes of the current and voltage channels, and one placeholder event entry.
 * The constructor picks current and voltage channels by their unit text and asks the layout for
 * the minimum and maximum RMS over each group. ToString writes these as key=value lines, using a
 * number format in which NaN prints as nothing. The event list is counted in the output, but its
 * entries are not written here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Comtrade;

namespace Melrevio.Comtrade.DataModels.Inf
{
    /// <summary>
    /// Модель, содержащая данные по условиям работы
    /// регистратора
    /// </summary>
    public class PublicRecordInformation
    {
        /// <summary>
        /// A writable copy of the invariant format whose NaN symbol is empty. ToString uses it for
        /// the location and for the current and voltage values.
        /// </summary>
        private readonly NumberFormatInfo _numberFormatInfo;
        private readonly char[] _currentUnits;
        private readonly char[] _voltageUnits;

        public PublicRecordInformation(CfgLayout cfgLayout)
        {
            if (cfgLayout == null)
                throw new ArgumentNullException("cfgLayout");

            Source = InfConstants.DalbezaName;
            RecordInformation = string.Empty;
            // NaN marks an unknown location; with the format set up below, it is written as an
            // empty value, giving "Location=".
            Location = double.NaN;

            // Latin and Cyrillic letters are both listed, in upper and lower case. The first entry
            // of each array is the Latin capital that ToString prints as the unit.
            _currentUnits = new[] {'A', 'a', 'А', 'а'};
            _voltageUnits = new[] {'V', 'v', 'В', 'в'};

            // A channel counts as current when its unit text is non-empty and contains any of
            // these letters anywhere, so "kA" matches. A unit such as "VA" matches both the
            // current and the voltage filter. Item1 of the result is the minimum and Item2 the
            // maximum.
            Tuple<double, double> currents =
                cfgLayout.CalculateAnalogMinAndMaxRmsValues(
                    a => !string.IsNullOrEmpty(a.Uu) && _currentUnits.Any(unit => a.Uu.Contains(unit)));

            MinCurrent = currents.Item1;
            MaxCurrent = currents.Item2;

            Tuple<double, double> voltages =
                cfgLayout.CalculateAnalogMinAndMaxRmsValues(
                    a => !string.IsNullOrEmpty(a.Uu) && _voltageUnits.Any(unit => a.Uu.Contains(unit)));

            MinVoltage = voltages.Item1;
            MaxVoltage = voltages.Item2;

            // A single placeholder event built without a channel, so all its values are null and
            // EventNoteCount is 1.
            EventInformations = new List<PublicEventInformation>();
            EventInformations.Add(new PublicEventInformation(1));
            EventNoteCount = EventInformations.Count;

            // InvariantInfo is read-only, so it is cloned before NaNSymbol is changed; setting the
            // symbol on the shared instance would throw.
            _numberFormatInfo = (NumberFormatInfo) NumberFormatInfo.InvariantInfo.Clone();
            _numberFormatInfo.NaNSymbol = string.Empty;
        }

        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        public string Source { get; private set; }

        /// <summary>
        /// Условия формирования экземпляра осциллограммы(например формат сигнала, уставка)
        /// </summary>
        public string RecordInformation { get; private set; }

        /// <summary>
        /// Расстояние при дуговом замыкании в км, DATA, если нет информации,
        /// должно быть пустым полем
        /// </summary>
        public double Location { get; private set; }

        /// <summary>
        /// Абсолютное значение максимального тока при замыкании
        /// </summary>
        public double MaxCurrent { get; private set; }

        /// <summary>
        /// Абсолютное значение минимального тока при замыкании
        /// </summary>
        public double MinCurrent { get; private set; }

        /// <summary>
        /// Абсолютное значение максимального напряжения при замыкании
        /// </summary>
        public double MaxVoltage { get; private set; }

        /// <summary>
        /// Абсолютное значение минимального напряжения при замыкании
        /// </summary>
        public double MinVoltage { get; private set; }

        /// <summary>
        /// Информация о событии
        /// </summary>
        public ICollection<PublicEventInformation> EventInformations { get; private set; }

        /// <summary>
        /// Число событий
        /// </summary>
        public int EventNoteCount { get; private set; }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            result.AppendLine(InfConstants.PublicRecordInformationHeader);

            result.AppendLine(string.Format("Source={0}", Source));

            result.AppendLine(string.Format("Record_Information={0}", RecordInformation));

            result.AppendLine(string.Format("Location={0}", Location.ToString(_numberFormatInfo)));

            // F1 rounds to one decimal, so 1234.567 prints as "max_current=1234.6 A". A NaN value
            // leaves only the unit after the space.
            result.AppendLine(string.Format(
                "max_current={0} {1}",
                MaxCurrent.ToString("F1", _numberFormatInfo),
                _currentUnits[0]));

            result.AppendLine(string.Format(
                "min_current={0} {1}",
                MinCurrent.ToString("F1", _numberFormatInfo),
                _currentUnits[0]));

            result.AppendLine(string.Format(
                "max_voltage={0} {1}",
                MaxVoltage.ToString("F1", _numberFormatInfo),
                _voltageUnits[0]));

            result.AppendLine(string.Format(
                "min_voltage={0} {1}",
                MinVoltage.ToString("F1", _numberFormatInfo),
                _voltageUnits[0]));

            result.AppendLine(string.Format("EventNoteCount={0}", EventNoteCount));

            return result.ToString();
        }
    }
}
