/*
 * Gathers a recording's configuration from a CfgLayout into flat properties and writes them as one
 * key=value section. The constructor copies the general info and wraps every analog and digital
 * channel in a numbered PublicAnalogChannel or PublicStatusChannel. It also builds numbered
 * SampleRate entries and converts the start and trigger points to DateTime. ToString then writes
 * those values in a fixed order, with each SampleRate supplying its own two lines. All properties
 * are set once, in the constructor.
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
    /// Модель, содержащая данные по конфигурации сигналов
    /// </summary>
    public class PublicFileDescription
    {
        public PublicFileDescription(CfgLayout cfgLayout)
        {
            if (cfgLayout == null)
                throw new ArgumentNullException("cfgLayout");
            StationName = cfgLayout.GeneralInfo.StationName;
            RecordingDeviceId = cfgLayout.GeneralInfo.RecDevId;
            RevisionYear = cfgLayout.GeneralInfo.RevYear;
            // The total is copied from the layout rather than computed, so it need not equal
            // AnalogChannelCount plus StatusChannelCount.
            TotalChannelCount = cfgLayout.TotalChannels.Tt;
            AnalogChannels = new List<PublicAnalogChannel>();
            // Channels are numbered from 1 by their position in the layout, so the third analog
            // channel gets number 3, which becomes its section header number. The count on the
            // next line is taken from the built list.
            AnalogChannels.AddRange(cfgLayout.AnalogChannels.Select((ch, index)=> new PublicAnalogChannel(ch, index + 1)));
            AnalogChannelCount = AnalogChannels.Count;
            StatusChannels = new List<PublicStatusChannel>();
            StatusChannels.AddRange(cfgLayout.DigitalChannels.Select((ch, index) => new PublicStatusChannel(ch, index + 1)));
            StatusChannelCount = StatusChannels.Count;
            LineFrequency = cfgLayout.LineFrequency.Lf;
            // SampleRateCount is copied from NRates as is, but the list is filled only when NRates
            // is above zero. With NRates 0 the list stays empty whatever Samplings holds.
            // Otherwise it gets one entry per item of Samplings, numbered from 1.
            SampleRateCount = cfgLayout.SamplingFrequency.NRates;
            SampleRates = new List<SampleRate>();
            if (cfgLayout.SamplingFrequency.NRates > 0)
            {
                SampleRates.AddRange(cfgLayout.SamplingFrequency.Samplings.Select((sampling, index) => new SampleRate(index+1)
                {
                    SampleFrequency = sampling.Samp,
                    EndSampleRate = sampling.EndSamp
                }));
            }
            FileStartTime = cfgLayout.StartPoint.ToDateTime();
            TriggerTime = cfgLayout.TriggerPoint.ToDateTime();
            // The data file type's name is upper-cased, so File_Type is always written in
            // capitals.
            FileType = cfgLayout.DataFileType.Ft.ToString().ToUpper();
            TimeMultiplier = cfgLayout.TimestampMultiplicationFactor.Timemult;
        }

        /// <summary>
        /// Идентификатор ПФ
        /// </summary>
        public string StationName { get; private set; }

        /// <summary>
        /// Идентификатор регистратора
        /// </summary>
        public string RecordingDeviceId { get; private set; }

        /// <summary>
        /// Версия COMTRADE
        /// </summary>
        public int RevisionYear { get; private set; }

        /// <summary>
        /// Общее число каналов
        /// </summary>
        public int TotalChannelCount { get; private set; }

        /// <summary>
        /// Модели аналоговых сигналов
        /// </summary>
        public List<PublicAnalogChannel> AnalogChannels { get; private set; }

        /// <summary>
        /// Число аналоговыйх каналов
        /// </summary>
        public int AnalogChannelCount { get; private set; }

        /// <summary>
        /// Модели статусных сигналов
        /// </summary>
        public List<PublicStatusChannel> StatusChannels { get; private set; }

        /// <summary>
        /// Число статусных каналов
        /// </summary>
        public int StatusChannelCount { get; private set; }

        /// <summary>
        /// Номинальная частота
        /// </summary>
        public double LineFrequency { get; private set; }

        /// <summary>
        /// Число значений выборки
        /// </summary>
        public int SampleRateCount { get; private set; }

        /// <summary>
        /// Частоты выборки
        /// </summary>
        public List<SampleRate> SampleRates { get; private set; }

        /// <summary>
        /// Локальное время экземпляра (первые данные)
        /// </summary>
        public DateTime FileStartTime { get; private set; }

        /// <summary>
        /// Время в месте установки датчика
        /// </summary>
        public DateTime TriggerTime { get; private set; }

        /// <summary>
        /// Формат сигнала
        /// </summary>
        public string FileType { get; private set; }

        /// <summary>
        /// Значение множителя коэффициента в ms
        /// </summary>
        public decimal TimeMultiplier { get; private set; }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            result.AppendLine(InfConstants.PublicFileDescriptionHeader);

            result.AppendLine(string.Format("Station_Name={0}", StationName));

            result.AppendLine(string.Format("Recording_Device_ID={0}", RecordingDeviceId));

            result.AppendLine(string.Format("Revision_Year={0}", RevisionYear));

            result.AppendLine(string.Format("Total_Channel_Count={0}", TotalChannelCount));

            // Only the channel counts go into this section; the channel models are not written by
            // this method.
            result.AppendLine(string.Format("Analog_Channel_Count={0}", AnalogChannelCount));

            result.AppendLine(string.Format("Status_Channel_Count={0}", StatusChannelCount));

            // Frequency and time multiplier use the invariant culture, so a fractional value such
            // as 16.7 is written with a point in any locale.
            result.AppendLine(string.Format(CultureInfo.InvariantCulture, "Line_Frequency={0}", LineFrequency));

            result.AppendLine(string.Format("Sample_Rate_Count={0}", SampleRateCount));

            // Append is used instead of AppendLine because each SampleRate's text already ends
            // both of its lines with a line break. AppendLine would add a blank line after each
            // rate.
            foreach (var sampleRate in SampleRates)
            {
                result.Append(sampleRate);
            }

            // The pattern gives a two-digit day, two-digit month and four-digit year, then a comma
            // and a 24-hour time with milliseconds. The invariant culture keeps the separators as
            // slashes and colons.
            result.AppendLine(string.Format("File_Start_Time={0}", FileStartTime.ToString("dd/MM/yyyy,HH:mm:ss.fff", CultureInfo.InvariantCulture)));

            result.AppendLine(string.Format("Trigger_Time={0}", TriggerTime.ToString("dd/MM/yyyy,HH:mm:ss.fff", CultureInfo.InvariantCulture)));

            result.AppendLine(string.Format("File_Type={0}", FileType));

            result.AppendLine(string.Format(CultureInfo.InvariantCulture, "Time_Multiplier={0}", TimeMultiplier));
            
            return result.ToString();
        }
    }
}
