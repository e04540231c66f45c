using System;
using System.Globalization;
using System.Text;
using Comtrade;

namespace Melrevio.Comtrade.DataModels.Inf
{
    /// <summary>
    /// Модель входного аналогового сигнала, содержащая данные, 
    /// для которых требуется проводить казуальную обработку.
    /// </summary>
    public class PublicAnalogChannel
    {
        /// <summary>
        /// One-based position of this channel in the configuration, used only to number the section
        /// header.
        /// </summary>
        private readonly int _number;
        /// <summary>
        /// Copies the configuration values once; the model never reads the source channel again, so
        /// later changes to it are not seen.
        /// </summary>
        public PublicAnalogChannel(AnalogChannel channel, int number)
        {
            if (channel == null)
                throw new ArgumentNullException("channel");

            _number = number;

            ChannelId = channel.ChId;
            PhaseId = channel.Ph;
            MonitoredComponent = channel.Ccbm;
            ChannelUnits = channel.Uu;
            ChannelMultiplier = channel.A;
            ChannelOffset = channel.B;
            ChannelSkew = channel.Skew;

            RangeMaximumLimitValue = channel.Max;
            RangeMinimumLimitValue = channel.Min;
            ChannelRatioPrimary = channel.Primary;
            ChannelRatioSecondary = channel.Secondary;
            DataPrimarySecondary = channel.Ps;
        }
        /// <summary>
        /// Ид.текстового реквизита аналогового сигнала
        /// </summary>
        public string ChannelId { get; private set; }

        /// <summary>
        /// Ид.фазы, соответствующей этому аналоговому сигналу
        /// </summary>
        public string PhaseId { get; private set; }

        /// <summary>
        /// Описание контролируемого компонента
        /// </summary>
        public string MonitoredComponent { get; private set; }

        /// <summary>
        /// Единицы измерения этого сигнала
        /// </summary>
        public string ChannelUnits { get; private set; }

        /// <summary>
        /// Мультипликативный масштабный коэффициент
        /// </summary>
        public double ChannelMultiplier { get; private set; }

        /// <summary>
        /// Аддитивное смещение в выражении масштабирования
        /// </summary>
        public double ChannelOffset { get; private set; }

        /// <summary>
        /// Смещения по времени этого сигнала относительно точки синхронизации в мкс.
        /// </summary>
        public double ChannelSkew { get; private set; }

        /// <summary>
        /// Нижний предел измерений регистратора аналогового сигнала
        /// </summary>
        public double RangeMinimumLimitValue { get; private set; }

        /// <summary>
        /// Верхний предел измерений регистратора аналогового сигнала
        /// </summary>
        public double RangeMaximumLimitValue { get; private set; }

        /// <summary>
        /// Первичное трансформаторное отношение
        /// </summary>
        public double ChannelRatioPrimary { get; private set; }

        /// <summary>
        /// Вторичное трансформаторное отношение
        /// </summary>
        public double ChannelRatioSecondary { get; private set; }

        /// <summary>
        /// Текст файла данных (первичные или вторичные значения)
        /// </summary>
        public char DataPrimarySecondary { get; private set; }

        /// <summary>
        /// Writes one analog-channel section: a numbered header followed by one key=value line per
        /// field, in a fixed order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            // The extra CultureInfo argument is just an unused format argument here, not a format
            // provider; the header number is formatted with the current culture.
            result.AppendLine(
                    string.Format(InfConstants.PublicAnalogChannelHeader, _number, CultureInfo.InvariantCulture));

            // Text fields are written as they stand; a null value gives an empty value after the
            // equals sign.
            result.AppendLine(string.Format("Channel_ID={0}", ChannelId));

            result.AppendLine(string.Format("Phase_ID={0}", PhaseId));

            result.AppendLine(string.Format("Monitored_Component={0}", MonitoredComponent));

            result.AppendLine(string.Format("Channel_Units={0}", ChannelUnits));

            // Numeric fields use the invariant culture so the decimal separator is always a point,
            // e.g. 0.001 rather than 0,001 under a Russian culture.
            result.AppendLine(
                string.Format("Channel_Multiplier={0}", ChannelMultiplier.ToString(CultureInfo.InvariantCulture)));

            result.AppendLine(string.Format("Channel_Offset={0}", ChannelOffset.ToString(CultureInfo.InvariantCulture)));

            result.AppendLine(
                string.Format("Channel_Skew={0}", ChannelSkew.ToString(CultureInfo.InvariantCulture)));

            result.AppendLine(
                string.Format(
                    "Range_Minimum_Limit_Value={0}",
                    RangeMinimumLimitValue.ToString(CultureInfo.InvariantCulture)));

            result.AppendLine(
                string.Format(
                    "Range_Maximum_Limit_Value={0}",
                    RangeMaximumLimitValue.ToString(CultureInfo.InvariantCulture)));

            result.AppendLine(
                string.Format(
                    "Channel_Ratio_Primary={0}",
                    ChannelRatioPrimary.ToString(CultureInfo.InvariantCulture)));

            result.AppendLine(
                string.Format(
                    "Channel_Ratio_Secondary={0}",
                    ChannelRatioSecondary.ToString(CultureInfo.InvariantCulture)));

            // A char is written as is, so the field holds the single character copied from the
            // channel.
            result.AppendLine(string.Format("Data_Primary_Secondary={0}", DataPrimarySecondary));

            return result.ToString();
        }
    }
}
