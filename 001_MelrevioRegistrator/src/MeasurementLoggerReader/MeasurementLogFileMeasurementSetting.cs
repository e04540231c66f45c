namespace Melrevio.Registrator.MeasurementLoggerReader
{
    /// <summary>
    /// Настройки записываемых измерений
    /// </summary>
    public class MeasurementLogFileMeasurementSetting
    {
        /// <summary>
        /// Индекс журнала
        /// </summary>
        public int JournalIndex { get; }
        /// <summary>
        /// Индекс данных про измерения в конфигурационном файле
        /// </summary>
        public int MeasIndexInCzg { get; }
        /// <summary>
        /// Тип измерения
        /// </summary>
        public int Type { get; }
        /// <summary>
        /// Единица измерения
        /// </summary>
        public int Unit { get; }

        /// <summary>
        /// Values are unsigned bytes read from the file, so each is in 0..255.
        /// </summary>
        public MeasurementLogFileMeasurementSetting(int journalIndex, int measIndexInCzg, int type, int unit)
        {
            JournalIndex = journalIndex;
            MeasIndexInCzg = measIndexInCzg;
            Type = type;
            Unit = unit;
        }
    }
}
